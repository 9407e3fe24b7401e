/*
 * Reports one player's own standing in a weekday activity as a protobuf message of eleven required
 * fields, with totalcount and curindex placing each message in its batch. Apart from activityid
 * and roleid, which are length-delimited strings, every field is an int sent as a varint. The
 * three award fields and rankaward sit at tags 7 to 10, and rank sits at 11. Every tag is below
 * 16, so each field key stays one byte.
 */
using System;
using ProtoBuf;
namespace NetMsg
{
    [Serializable, ProtoContract(Name = @"GS2CMyWeekdayDataNotifyData")]
  public class GS2CMyWeekdayDataNotifyData : IExtensible
  {
    
    private int _totalcount;
    [ProtoMember(1, IsRequired = true, Name = @"totalcount", DataFormat = DataFormat.TwosComplement)]
    public int totalcount
    {
      get { return _totalcount; }
      set { _totalcount = value; }
    }
    private int _curindex;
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
    /// <summary>
    /// As with any property named value, inside the setter value is the implicit argument, not this
    /// property.
    /// </summary>
    private int _value;
    [ProtoMember(6, IsRequired = true, Name = @"value", DataFormat = DataFormat.TwosComplement)]
    public int value
    {
      get { return _value; }
      set { _value = value; }
    }
    private int _award1;
    [ProtoMember(7, IsRequired = true, Name = @"award1", DataFormat = DataFormat.TwosComplement)]
    public int award1
    {
      get { return _award1; }
      set { _award1 = value; }
    }
    private int _award2;
    [ProtoMember(8, IsRequired = true, Name = @"award2", DataFormat = DataFormat.TwosComplement)]
    public int award2
    {
      get { return _award2; }
      set { _award2 = value; }
    }
    private int _award3;
    [ProtoMember(9, IsRequired = true, Name = @"award3", DataFormat = DataFormat.TwosComplement)]
    public int award3
    {
      get { return _award3; }
      set { _award3 = value; }
    }
    private int _rankaward;
    [ProtoMember(10, IsRequired = true, Name = @"rankaward", DataFormat = DataFormat.TwosComplement)]
    public int rankaward
    {
      get { return _rankaward; }
      set { _rankaward = value; }
    }
    /// <summary>
    /// A negative rank, like any negative int here, is sign-extended and written as ten bytes.
    /// </summary>
    private int _rank;
    [ProtoMember(11, IsRequired = true, Name = @"rank", DataFormat = DataFormat.TwosComplement)]
    public int rank
    {
      get { return _rank; }
      set { _rank = value; }
    }
    /// <summary>
    /// Unknown fields met while decoding are parked here and written back out when the object is
    /// serialized again.
    /// </summary>
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
