/*
 * Reply to a weekday progress-award claim: a string pid at tag 1 and a varint count at tag 2. Both
 * are required, so a count of 0 is still written.
 */
using System;
using ProtoBuf;
namespace NetMsg
{
    [Serializable, ProtoContract(Name = @"GS2CGetWeekdayProgressAwardReturnData")]
  public class GS2CGetWeekdayProgressAwardReturnData : IExtensible
  {
    
    private string _pid;
    [ProtoMember(1, IsRequired = true, Name = @"pid", DataFormat = DataFormat.Default)]
    public string pid
    {
      get { return _pid; }
      set { _pid = value; }
    }
    /// <summary>
    /// A negative count is sign-extended to a ten-byte varint.
    /// </summary>
    private int _count;
    [ProtoMember(2, IsRequired = true, Name = @"count", DataFormat = DataFormat.TwosComplement)]
    public int count
    {
      get { return _count; }
      set { _count = value; }
    }
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
