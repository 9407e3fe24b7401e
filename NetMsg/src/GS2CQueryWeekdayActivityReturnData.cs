/*
 * Describes one weekday activity as a flat protobuf message of 22 required fields. It holds
 * identity and display text (activityid, acttype, startscene, title, desc), three goal thresholds
 * each paired with a reward string, three range thresholds each paired with a range reward string,
 * two second counts and a state. With no repeated fields, several activities arrive as separate
 * messages whose totalcount and curindex place each one. Conditions are ints and rewards are
 * strings, so each pair mixes a varint and a length-delimited field.
 */
using System;
using ProtoBuf;
namespace NetMsg
{
    [Serializable, ProtoContract(Name = @"GS2CQueryWeekdayActivityReturnData")]
  public class GS2CQueryWeekdayActivityReturnData : IExtensible
  {
    
    /// <summary>
    /// totalcount is required like every other field, so a count of 0 is still written, and a
    /// single message can report an empty batch.
    /// </summary>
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
    private string _startscene;
    [ProtoMember(5, IsRequired = true, Name = @"startscene", DataFormat = DataFormat.Default)]
    public string startscene
    {
      get { return _startscene; }
      set { _startscene = value; }
    }
    private string _title;
    [ProtoMember(6, IsRequired = true, Name = @"title", DataFormat = DataFormat.Default)]
    public string title
    {
      get { return _title; }
      set { _title = value; }
    }
    private string _desc;
    [ProtoMember(7, IsRequired = true, Name = @"desc", DataFormat = DataFormat.Default)]
    public string desc
    {
      get { return _desc; }
      set { _desc = value; }
    }
    /// <summary>
    /// Conditions and rewards interleave by tag (8 and 9, 10 and 11, 12 and 13), so each condition
    /// is written just before its reward in tag order.
    /// </summary>
    private int _condition1;
    [ProtoMember(8, IsRequired = true, Name = @"condition1", DataFormat = DataFormat.TwosComplement)]
    public int condition1
    {
      get { return _condition1; }
      set { _condition1 = value; }
    }
    private string _reward1;
    [ProtoMember(9, IsRequired = true, Name = @"reward1", DataFormat = DataFormat.Default)]
    public string reward1
    {
      get { return _reward1; }
      set { _reward1 = value; }
    }
    private int _condition2;
    [ProtoMember(10, IsRequired = true, Name = @"condition2", DataFormat = DataFormat.TwosComplement)]
    public int condition2
    {
      get { return _condition2; }
      set { _condition2 = value; }
    }
    private string _reward2;
    [ProtoMember(11, IsRequired = true, Name = @"reward2", DataFormat = DataFormat.Default)]
    public string reward2
    {
      get { return _reward2; }
      set { _reward2 = value; }
    }
    private int _condition3;
    [ProtoMember(12, IsRequired = true, Name = @"condition3", DataFormat = DataFormat.TwosComplement)]
    public int condition3
    {
      get { return _condition3; }
      set { _condition3 = value; }
    }
    private string _reward3;
    [ProtoMember(13, IsRequired = true, Name = @"reward3", DataFormat = DataFormat.Default)]
    public string reward3
    {
      get { return _reward3; }
      set { _reward3 = value; }
    }
    private int _rangecondition1;
    [ProtoMember(14, IsRequired = true, Name = @"rangecondition1", DataFormat = DataFormat.TwosComplement)]
    public int rangecondition1
    {
      get { return _rangecondition1; }
      set { _rangecondition1 = value; }
    }
    private string _rangereward1;
    [ProtoMember(15, IsRequired = true, Name = @"rangereward1", DataFormat = DataFormat.Default)]
    public string rangereward1
    {
      get { return _rangereward1; }
      set { _rangereward1 = value; }
    }
    /// <summary>
    /// From tag 16 on, each field key needs two varint bytes: rangecondition2 at tag 16 has key (16
    /// &lt;&lt; 3) | 0 = 128, encoded as 0x80 0x01.
    /// </summary>
    private int _rangecondition2;
    [ProtoMember(16, IsRequired = true, Name = @"rangecondition2", DataFormat = DataFormat.TwosComplement)]
    public int rangecondition2
    {
      get { return _rangecondition2; }
      set { _rangecondition2 = value; }
    }
    private string _rangereward2;
    [ProtoMember(17, IsRequired = true, Name = @"rangereward2", DataFormat = DataFormat.Default)]
    public string rangereward2
    {
      get { return _rangereward2; }
      set { _rangereward2 = value; }
    }
    private int _rangecondition3;
    [ProtoMember(18, IsRequired = true, Name = @"rangecondition3", DataFormat = DataFormat.TwosComplement)]
    public int rangecondition3
    {
      get { return _rangecondition3; }
      set { _rangecondition3 = value; }
    }
    private string _rangereward3;
    [ProtoMember(19, IsRequired = true, Name = @"rangereward3", DataFormat = DataFormat.Default)]
    public string rangereward3
    {
      get { return _rangereward3; }
      set { _rangereward3 = value; }
    }
    /// <summary>
    /// secondtoend and secondtotal are Int32 varints: a negative value is still accepted and sent
    /// as ten bytes, and nothing above int.MaxValue fits.
    /// </summary>
    private int _secondtoend;
    [ProtoMember(20, IsRequired = true, Name = @"secondtoend", DataFormat = DataFormat.TwosComplement)]
    public int secondtoend
    {
      get { return _secondtoend; }
      set { _secondtoend = value; }
    }
    private int _secondtotal;
    [ProtoMember(21, IsRequired = true, Name = @"secondtotal", DataFormat = DataFormat.TwosComplement)]
    public int secondtotal
    {
      get { return _secondtotal; }
      set { _secondtotal = value; }
    }
    /// <summary>
    /// state is a bare int with no enum behind it, so its values are not checked on read or on
    /// write.
    /// </summary>
    private int _state;
    [ProtoMember(22, IsRequired = true, Name = @"state", DataFormat = DataFormat.TwosComplement)]
    public int state
    {
      get { return _state; }
      set { _state = value; }
    }
    /// <summary>
    /// Holds tags this class does not declare, so a newer sender's extra fields survive a decode
    /// and re-encode here.
    /// </summary>
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
