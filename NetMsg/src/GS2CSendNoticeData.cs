/*
 * Carries one notice entry as seven required protobuf-net fields: its title, text and send time,
 * plus a total count, a current index, an activity id and a type. No field is repeated, so each
 * message holds exactly one notice. The only code is the property accessors, through which
 * protobuf-net fills and reads the backing fields.
 */
using System;
using ProtoBuf;
namespace NetMsg
{
    [Serializable, ProtoContract(Name = @"GS2CSendNoticeData")]
  public class GS2CSendNoticeData : IExtensible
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
    private string _title;
    [ProtoMember(5, IsRequired = true, Name = @"title", DataFormat = DataFormat.Default)]
    public string title
    {
      get { return _title; }
      set { _title = value; }
    }
    private string _noticetext;
    [ProtoMember(6, IsRequired = true, Name = @"noticetext", DataFormat = DataFormat.Default)]
    public string noticetext
    {
      get { return _noticetext; }
      set { _noticetext = value; }
    }
    private string _sendtime;
    /// <summary>
    /// The send time travels as a plain string. Any date format is agreed between sender and
    /// receiver, not by the serializer.
    /// </summary>
    [ProtoMember(7, IsRequired = true, Name = @"sendtime", DataFormat = DataFormat.Default)]
    public string sendtime
    {
      get { return _sendtime; }
      set { _sendtime = value; }
    }
    private IExtension extensionObject;
    /// <summary>
    /// With createIfMissing false, this returns the stored extension, which stays null until
    /// unknown fields arrive. With true, it creates one on demand.
    /// </summary>
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
