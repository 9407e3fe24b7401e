/*
 * Protobuf-net contract sending two strings and two ints under tags 1 to 4, all required. Its
 * first two tags match C2GSQueryWeekdayRankData, and the ints are written even at 0.
 */
using System;
using ProtoBuf;
namespace NetMsg
{
    [Serializable, ProtoContract(Name = @"C2GSSubmitWeekdayData")]
  public class C2GSSubmitWeekdayData : IExtensible
  {
    
    private string _activityid;
    [ProtoMember(1, IsRequired = true, Name = @"activityid", DataFormat = DataFormat.Default)]
    public string activityid
    {
      get { return _activityid; }
      set { _activityid = value; }
    }
    private int _acttype;
    [ProtoMember(2, IsRequired = true, Name = @"acttype", DataFormat = DataFormat.TwosComplement)]
    public int acttype
    {
      get { return _acttype; }
      set { _acttype = value; }
    }
    private int _value;
    /// <summary>
    /// The property is itself named value; inside the setter, value means the incoming argument, so
    /// the assignment stores the new number in the field.
    /// </summary>
    [ProtoMember(3, IsRequired = true, Name = @"value", DataFormat = DataFormat.TwosComplement)]
    public int value
    {
      get { return _value; }
      set { _value = value; }
    }
    private string _roleid;
    /// <summary>
    /// roleid at tag 4 uses key 0x22 as a length-delimited string.
    /// </summary>
    [ProtoMember(4, IsRequired = true, Name = @"roleid", DataFormat = DataFormat.Default)]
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
