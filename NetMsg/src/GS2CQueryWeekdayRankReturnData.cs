/*
 * Carries a single weekday ranking entry, together with a total count and a current index, as
 * required protobuf-net fields numbered 1 to 9. No field is repeated, so one message holds one
 * entry, and the two counters travel with it. The class only stores values, and protobuf-net works
 * through the property accessors.
 */
using System;
using ProtoBuf;
namespace NetMsg
{
    [Serializable, ProtoContract(Name = @"GS2CQueryWeekdayRankReturnData")]
  public class GS2CQueryWeekdayRankReturnData : IExtensible
  {
    
    private int _totalcount;
    [ProtoMember(1, IsRequired = true, Name = @"totalcount", DataFormat = DataFormat.TwosComplement)]
    public int totalcount
    {
      get { return _totalcount; }
      set { _totalcount = value; }
    }
    private int _curindex;
    /// <summary>
    /// TwosComplement encodes an int as a plain varint. A value of 300 takes two bytes, but any
    /// negative index takes ten.
    /// </summary>
    [ProtoMember(2, IsRequired = true, Name = @"curindex", DataFormat = DataFormat.TwosComplement)]
    public int curindex
    {
      get { return _curindex; }
      set { _curindex = value; }
    }
    private string _activityid;
    [ProtoMember(3, IsRequired = true, Name = @"activityid", DataFormat = DataFormat.Default)]
    public string activityid
    {
      get { return _activityid; }
      set { _activityid = value; }
    }
    private int _acttype;
    [ProtoMember(4, IsRequired = true, Name = @"acttype", DataFormat = DataFormat.TwosComplement)]
    public int acttype
    {
      get { return _acttype; }
      set { _acttype = value; }
    }
    private string _roleid;
    [ProtoMember(5, IsRequired = true, Name = @"roleid", DataFormat = DataFormat.Default)]
    public string roleid
    {
      get { return _roleid; }
      set { _roleid = value; }
    }
    private string _charname;
    [ProtoMember(6, IsRequired = true, Name = @"charname", DataFormat = DataFormat.Default)]
    public string charname
    {
      get { return _charname; }
      set { _charname = value; }
    }
    private int _dbid;
    [ProtoMember(7, IsRequired = true, Name = @"dbid", DataFormat = DataFormat.TwosComplement)]
    public int dbid
    {
      get { return _dbid; }
      set { _dbid = value; }
    }
    private int _rank;
    [ProtoMember(8, IsRequired = true, Name = @"rank", DataFormat = DataFormat.TwosComplement)]
    public int rank
    {
      get { return _rank; }
      set { _rank = value; }
    }
    private int _value;
    [ProtoMember(9, IsRequired = true, Name = @"value", DataFormat = DataFormat.TwosComplement)]
    public int value
    {
      get { return _value; }
      // Inside the setter, value is the implicit parameter, so _value = value assigns the incoming
      // argument, not the property.
      set { _value = value; }
    }
    /// <summary>
    /// Holds stream fields that match no ProtoMember here, so they survive a decode and re-encode
    /// instead of being dropped.
    /// </summary>
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
