/*
 * Protobuf-net contract carrying one required long, mailid, at tag 1.
 */
using System;
using ProtoBuf;
namespace NetMsg
{
    [Serializable, ProtoContract(Name = @"C2GSGetMailData")]
  public class C2GSGetMailData : IExtensible
  {
    
    private long _mailid;
    /// <summary>
    /// A long varint spans up to ten bytes, while 300 encodes as just 0xAC 0x02.
    /// </summary>
    [ProtoMember(1, IsRequired = true, Name = @"mailid", DataFormat = DataFormat.TwosComplement)]
    public long mailid
    {
      get { return _mailid; }
      set { _mailid = value; }
    }
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
