/*
 * Describes one mail as a protobuf message. With no list field, a batch of mails goes out as
 * separate messages that each repeat totalcount. The ints and the long id are varints, the four
 * strings are length-delimited, and all seven tags are required. Tags 1 to 7 fit in one-byte keys:
 * title at tag 3 gets key (3 << 3) | 2 = 26.
 */
using System;
using ProtoBuf;
namespace NetMsg
{
    [Serializable, ProtoContract(Name = @"GS2CLoadMailReturnData")]
  public class GS2CLoadMailReturnData : IExtensible
  {
    
    private int _totalcount;
    [ProtoMember(1, IsRequired = true, Name = @"totalcount", DataFormat = DataFormat.TwosComplement)]
    public int totalcount
    {
      get { return _totalcount; }
      set { _totalcount = value; }
    }
    private long _mailid;
    [ProtoMember(2, IsRequired = true, Name = @"mailid", DataFormat = DataFormat.TwosComplement)]
    public long mailid
    {
      get { return _mailid; }
      set { _mailid = value; }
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
    private int _rewardtype;
    [ProtoMember(5, IsRequired = true, Name = @"rewardtype", DataFormat = DataFormat.TwosComplement)]
    public int rewardtype
    {
      get { return _rewardtype; }
      set { _rewardtype = value; }
    }
    private string _rewardvalue;
    [ProtoMember(6, IsRequired = true, Name = @"rewardvalue", DataFormat = DataFormat.Default)]
    public string rewardvalue
    {
      get { return _rewardvalue; }
      set { _rewardvalue = value; }
    }
    /// <summary>
    /// The send time travels as text, not as a number, so its format is whatever the sender writes.
    /// </summary>
    private string _sendtime;
    [ProtoMember(7, IsRequired = true, Name = @"sendtime", DataFormat = DataFormat.Default)]
    public string sendtime
    {
      get { return _sendtime; }
      set { _sendtime = value; }
    }
    /// <summary>
    /// Created on demand by Extensible.GetExtensionObject when createIfMissing is true; it holds
    /// tags this class does not know.
    /// </summary>
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
