/*
 * Protobuf-net contract with the same tag layout as C2GSBuyItemNotifyData: string pid at tag 1 and
 * int nCount at tag 2.
 */
using System;
using ProtoBuf;
namespace NetMsg
{
    [Serializable, ProtoContract(Name = @"C2GSConsumeItemNotifyData")]
  public class C2GSConsumeItemNotifyData : IExtensible
  {
    
    private string _pid;
    [ProtoMember(1, IsRequired = true, Name = @"pid", DataFormat = DataFormat.Default)]
    public string pid
    {
      get { return _pid; }
      set { _pid = value; }
    }
    private int _nCount;
    /// <summary>
    /// Because it is required, an nCount of 0 is still sent, as bytes 0x10 0x00.
    /// </summary>
    [ProtoMember(2, IsRequired = true, Name = @"nCount", DataFormat = DataFormat.TwosComplement)]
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
