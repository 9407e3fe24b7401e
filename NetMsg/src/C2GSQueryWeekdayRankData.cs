/*
 * Protobuf-net contract sending string activityid at tag 1 and int acttype at tag 2. The same two
 * tags open C2GSSubmitWeekdayData.
 */
using System;
using ProtoBuf;
namespace NetMsg
{
    [Serializable, ProtoContract(Name = @"C2GSQueryWeekdayRankData")]
  public class C2GSQueryWeekdayRankData : IExtensible
  {
    
    private string _activityid;
    [ProtoMember(1, IsRequired = true, Name = @"activityid", DataFormat = DataFormat.Default)]
    public string activityid
    {
      get { return _activityid; }
      set { _activityid = value; }
    }
    private int _acttype;
    /// <summary>
    /// acttype is a plain varint, so non-negative values up to 127 take one byte and negatives take
    /// ten.
    /// </summary>
    [ProtoMember(2, IsRequired = true, Name = @"acttype", DataFormat = DataFormat.TwosComplement)]
    public int acttype
    {
      get { return _acttype; }
      set { _acttype = value; }
    }
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
