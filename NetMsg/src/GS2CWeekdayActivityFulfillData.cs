/*
 * Carries one weekday activity update as four required protobuf-net fields: an activity id, an
 * integer progress, a title and content text. The class only stores these values, and protobuf-net
 * reads and writes them through the properties.
 */
using System;
using ProtoBuf;
namespace NetMsg
{
    [Serializable, ProtoContract(Name = @"GS2CWeekdayActivityFulfillData")]
  public class GS2CWeekdayActivityFulfillData : IExtensible
  {
    
    private string _activityid;
    [ProtoMember(1, IsRequired = true, Name = @"activityid", DataFormat = DataFormat.Default)]
    public string activityid
    {
      get { return _activityid; }
      set { _activityid = value; }
    }
    private int _progress;
    /// <summary>
    /// progress is a single int with no total beside it, so any percentage must come from data
    /// outside this message.
    /// </summary>
    [ProtoMember(2, IsRequired = true, Name = @"progress", DataFormat = DataFormat.TwosComplement)]
    public int progress
    {
      get { return _progress; }
      set { _progress = value; }
    }
    private string _title;
    [ProtoMember(3, IsRequired = true, Name = @"title", DataFormat = DataFormat.Default)]
    public string title
    {
      get { return _title; }
      set { _title = value; }
    }
    private string _content;
    [ProtoMember(4, IsRequired = true, Name = @"content", DataFormat = DataFormat.Default)]
    public string content
    {
      get { return _content; }
      set { _content = value; }
    }
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
