/*
 * Protobuf-net contract carrying one required int nCount at tag 1, with the same wire layout as
 * C2GSRunGoldOnceNotifyData.
 */
using System;
using ProtoBuf;
namespace NetMsg
{
    [Serializable, ProtoContract(Name = @"C2GSRunMeterOnceNotifyData")]
  public class C2GSRunMeterOnceNotifyData : IExtensible
  {
    
    private int _nCount;
    /// <summary>
    /// Values above 127 need two varint bytes, so 200 is sent as 0xC8 0x01.
    /// </summary>
    [ProtoMember(1, IsRequired = true, Name = @"nCount", DataFormat = DataFormat.TwosComplement)]
    public int nCount
    {
      get { return _nCount; }
      set { _nCount = value; }
    }
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
