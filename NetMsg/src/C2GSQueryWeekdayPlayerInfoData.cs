/*
 * Protobuf-net contract pairing int dbid at tag 1 with string activityid at tag 2, both required.
 */
using System;
using ProtoBuf;
namespace NetMsg
{
    [Serializable, ProtoContract(Name = @"C2GSQueryWeekdayPlayerInfoData")]
  public class C2GSQueryWeekdayPlayerInfoData : IExtensible
  {
    
    private int _dbid;
    [ProtoMember(1, IsRequired = true, Name = @"dbid", DataFormat = DataFormat.TwosComplement)]
    public int dbid
    {
      get { return _dbid; }
      set { _dbid = value; }
    }
    private string _activityid;
    /// <summary>
    /// Length-delimited UTF-8 at tag 2: key byte 0x12, then the byte length, then the bytes, so
    /// "ab" encodes as 0x12 0x02 0x61 0x62.
    /// </summary>
    [ProtoMember(2, IsRequired = true, Name = @"activityid", DataFormat = DataFormat.Default)]
    public string activityid
    {
      get { return _activityid; }
      set { _activityid = value; }
    }
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
