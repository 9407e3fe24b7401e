/*
 * Carries a value for one dbid within one activity, tied to a serial string sn. activityid and sn
 * are length-delimited strings, dbid and value are varints, and all four tags are required.
 */
using System;
using ProtoBuf;
namespace NetMsg
{
    [Serializable, ProtoContract(Name = @"GS2CLoadWeekdayUpperValueReturnData")]
  public class GS2CLoadWeekdayUpperValueReturnData : IExtensible
  {
    
    private string _activityid;
    [ProtoMember(1, IsRequired = true, Name = @"activityid", DataFormat = DataFormat.Default)]
    public string activityid
    {
      get { return _activityid; }
      set { _activityid = value; }
    }
    private string _sn;
    [ProtoMember(2, IsRequired = true, Name = @"sn", DataFormat = DataFormat.Default)]
    public string sn
    {
      get { return _sn; }
      set { _sn = value; }
    }
    private int _dbid;
    [ProtoMember(3, IsRequired = true, Name = @"dbid", DataFormat = DataFormat.TwosComplement)]
    public int dbid
    {
      get { return _dbid; }
      set { _dbid = value; }
    }
    /// <summary>
    /// The property is named value, but inside its setter the name value still means the implicit
    /// incoming argument, so _value = value stores what the caller passed.
    /// </summary>
    private int _value;
    [ProtoMember(4, IsRequired = true, Name = @"value", DataFormat = DataFormat.TwosComplement)]
    public int value
    {
      get { return _value; }
      set { _value = value; }
    }
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
