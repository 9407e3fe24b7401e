/*
 * Protobuf-net contract with one required int, remain, at tag 1.
 */
using System;
using ProtoBuf;
namespace NetMsg
{
    [Serializable, ProtoContract(Name = @"ConnectionKeepAliveData")]
  public class ConnectionKeepAliveData : IExtensible
  {
    
    private int _remain;
    /// <summary>
    /// A remain of 0 is still written, as 0x08 0x00, and negative values take ten bytes.
    /// </summary>
    [ProtoMember(1, IsRequired = true, Name = @"remain", DataFormat = DataFormat.TwosComplement)]
    public int remain
    {
      get { return _remain; }
      set { _remain = value; }
    }
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
