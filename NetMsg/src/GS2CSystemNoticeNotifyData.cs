/*
 * Delivers one system notice as six required protobuf-net fields: a numeric id, a title, content
 * and a send time, plus counters named count and index. Those counters play the role that
 * totalcount and curindex play elsewhere. Each message carries one notice, and the class only
 * stores its values.
 */
using System;
using ProtoBuf;
namespace NetMsg
{
    [Serializable, ProtoContract(Name = @"GS2CSystemNoticeNotifyData")]
  public class GS2CSystemNoticeNotifyData : IExtensible
  {
    
    private int _count;
    [ProtoMember(1, IsRequired = true, Name = @"count", DataFormat = DataFormat.TwosComplement)]
    public int count
    {
      get { return _count; }
      set { _count = value; }
    }
    private int _index;
    [ProtoMember(2, IsRequired = true, Name = @"index", DataFormat = DataFormat.TwosComplement)]
    public int index
    {
      get { return _index; }
      set { _index = value; }
    }
    private int _id;
    /// <summary>
    /// Unlike activityid or taskid, id is numeric, so it travels as a varint rather than as a
    /// string.
    /// </summary>
    [ProtoMember(3, IsRequired = true, Name = @"id", DataFormat = DataFormat.TwosComplement)]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }
    private string _title;
    [ProtoMember(4, IsRequired = true, Name = @"title", DataFormat = DataFormat.Default)]
    public string title
    {
      get { return _title; }
      set { _title = value; }
    }
    private string _content;
    [ProtoMember(5, IsRequired = true, Name = @"content", DataFormat = DataFormat.Default)]
    public string content
    {
      get { return _content; }
      set { _content = value; }
    }
    private string _sendtime;
    [ProtoMember(6, IsRequired = true, Name = @"sendtime", DataFormat = DataFormat.Default)]
    public string sendtime
    {
      get { return _sendtime; }
      set { _sendtime = value; }
    }
    private IExtension extensionObject;
    /// <summary>
    /// Extension data is created only on request, so an instance decoded without unknown fields
    /// keeps extensionObject null.
    /// </summary>
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
