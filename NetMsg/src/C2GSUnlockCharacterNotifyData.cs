/*
 * Protobuf-net contract holding one required string, roleid, at tag 1.
 */
using System;
using ProtoBuf;
namespace NetMsg
{
    [Serializable, ProtoContract(Name = @"C2GSUnlockCharacterNotifyData")]
  public class C2GSUnlockCharacterNotifyData : IExtensible
  {
    
    private string _roleid;
    /// <summary>
    /// Encoded as key 0x0A, a varint byte length, then the UTF-8 bytes.
    /// </summary>
    [ProtoMember(1, IsRequired = true, Name = @"roleid", DataFormat = DataFormat.Default)]
    public string roleid
    {
      get { return _roleid; }
      set { _roleid = value; }
    }
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
