/*
 * Reply to a logon-award query, with a result code at tag 1 and a day number at tag 2. Both are
 * varints marked required, so zero values are still sent rather than left out.
 */
using System;
using ProtoBuf;
namespace NetMsg
{
    [Serializable, ProtoContract(Name = @"GS2CLoadLogonAwardReturnData")]
  public class GS2CLoadLogonAwardReturnData : IExtensible
  {
    
    private int _ret;
    [ProtoMember(1, IsRequired = true, Name = @"ret", DataFormat = DataFormat.TwosComplement)]
    public int ret
    {
      get { return _ret; }
      set { _ret = value; }
    }
    private int _day;
    [ProtoMember(2, IsRequired = true, Name = @"day", DataFormat = DataFormat.TwosComplement)]
    public int day
    {
      get { return _day; }
      set { _day = value; }
    }
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
