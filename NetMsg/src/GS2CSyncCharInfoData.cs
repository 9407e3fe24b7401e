/*
 * Holds a full character snapshot as thirteen required protobuf-net fields. It runs from the
 * result code and identifiers, through level, experience, best results and currencies, to the
 * current role and scene, plus a save time and version. Unlike the single-entry messages, it has
 * no count or index, so one message carries the whole record. Only accessors are present, and all
 * encoding is left to protobuf-net.
 */
using System;
using ProtoBuf;
namespace NetMsg
{
    [Serializable, ProtoContract(Name = @"GS2CSyncCharInfoData")]
  public class GS2CSyncCharInfoData : IExtensible
  {
    
    private int _ret;
    /// <summary>
    /// Because it is required, ret is emitted even at 0, so field 1 is present on the wire in every
    /// encoded message.
    /// </summary>
    [ProtoMember(1, IsRequired = true, Name = @"ret", DataFormat = DataFormat.TwosComplement)]
    public int ret
    {
      get { return _ret; }
      set { _ret = value; }
    }
    private int _dbid;
    [ProtoMember(2, IsRequired = true, Name = @"dbid", DataFormat = DataFormat.TwosComplement)]
    public int dbid
    {
      get { return _dbid; }
      set { _dbid = value; }
    }
    private int _level;
    [ProtoMember(3, IsRequired = true, Name = @"level", DataFormat = DataFormat.TwosComplement)]
    public int level
    {
      get { return _level; }
      set { _level = value; }
    }
    private int _exp;
    [ProtoMember(4, IsRequired = true, Name = @"exp", DataFormat = DataFormat.TwosComplement)]
    public int exp
    {
      get { return _exp; }
      set { _exp = value; }
    }
    private int _bestscore;
    [ProtoMember(5, IsRequired = true, Name = @"bestscore", DataFormat = DataFormat.TwosComplement)]
    public int bestscore
    {
      get { return _bestscore; }
      set { _bestscore = value; }
    }
    private int _bestdistance;
    /// <summary>
    /// A non-negative int costs one to five bytes as a varint; for example, a best distance of 5000
    /// needs two bytes.
    /// </summary>
    [ProtoMember(6, IsRequired = true, Name = @"bestdistance", DataFormat = DataFormat.TwosComplement)]
    public int bestdistance
    {
      get { return _bestdistance; }
      set { _bestdistance = value; }
    }
    private int _gold;
    [ProtoMember(7, IsRequired = true, Name = @"gold", DataFormat = DataFormat.TwosComplement)]
    public int gold
    {
      get { return _gold; }
      set { _gold = value; }
    }
    private int _diamond;
    [ProtoMember(8, IsRequired = true, Name = @"diamond", DataFormat = DataFormat.TwosComplement)]
    public int diamond
    {
      get { return _diamond; }
      set { _diamond = value; }
    }
    private string _charname;
    [ProtoMember(9, IsRequired = true, Name = @"charname", DataFormat = DataFormat.Default)]
    public string charname
    {
      get { return _charname; }
      set { _charname = value; }
    }
    private string _curroleid;
    /// <summary>
    /// Fields 10 to 13 still fit a one-byte tag; for example, field 10 as a string gives (10
    /// &lt;&lt; 3) | 2 = 82. Field numbers above 15 would need two tag bytes.
    /// </summary>
    [ProtoMember(10, IsRequired = true, Name = @"curroleid", DataFormat = DataFormat.Default)]
    public string curroleid
    {
      get { return _curroleid; }
      set { _curroleid = value; }
    }
    private string _cursceneid;
    [ProtoMember(11, IsRequired = true, Name = @"cursceneid", DataFormat = DataFormat.Default)]
    public string cursceneid
    {
      get { return _cursceneid; }
      set { _cursceneid = value; }
    }
    private string _savetime;
    [ProtoMember(12, IsRequired = true, Name = @"savetime", DataFormat = DataFormat.Default)]
    public string savetime
    {
      get { return _savetime; }
      set { _savetime = value; }
    }
    private int _version;
    /// <summary>
    /// version and savetime are only stored here. Any comparison between snapshots has to happen in
    /// the code that reads this message.
    /// </summary>
    [ProtoMember(13, IsRequired = true, Name = @"version", DataFormat = DataFormat.TwosComplement)]
    public int version
    {
      get { return _version; }
      set { _version = value; }
    }
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
