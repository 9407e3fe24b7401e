/*
 * Protobuf-net contract carrying four strings and eight ints under tags 1 to 12, all required, so
 * each int is written even at 0. It has the fields of C2GSSaveCharInfoData except exp. From
 * bestscroe onward its tags are one lower, so the two messages cannot be decoded as each other.
 */
using System;
using ProtoBuf;
namespace NetMsg
{
    [Serializable, ProtoContract(Name = @"C2GSSyncClientInfoData")]
  public class C2GSSyncClientInfoData : IExtensible
  {
    
    private string _userid;
    [ProtoMember(1, IsRequired = true, Name = @"userid", DataFormat = DataFormat.Default)]
    public string userid
    {
      get { return _userid; }
      set { _userid = value; }
    }
    private int _dbid;
    /// <summary>
    /// dbid at tag 2 uses key 0x10, and because it is required, 0 is still sent.
    /// </summary>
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
    private int _bestscroe;
    /// <summary>
    /// Tag 4 here holds bestscroe, whereas tag 4 in C2GSSaveCharInfoData is exp.
    /// </summary>
    [ProtoMember(4, IsRequired = true, Name = @"bestscroe", DataFormat = DataFormat.TwosComplement)]
    public int bestscroe
    {
      get { return _bestscroe; }
      set { _bestscroe = value; }
    }
    private int _bestdistance;
    [ProtoMember(5, IsRequired = true, Name = @"bestdistance", DataFormat = DataFormat.TwosComplement)]
    public int bestdistance
    {
      get { return _bestdistance; }
      set { _bestdistance = value; }
    }
    private int _bestmoney;
    [ProtoMember(6, IsRequired = true, Name = @"bestmoney", DataFormat = DataFormat.TwosComplement)]
    public int bestmoney
    {
      get { return _bestmoney; }
      set { _bestmoney = value; }
    }
    private int _gold;
    /// <summary>
    /// gold and diamond are signed varints: 1000 encodes as 0xE8 0x07, and a negative value takes
    /// ten bytes.
    /// </summary>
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
    /// <summary>
    /// charname, currole and curscene sit at tags 9 to 11, with keys 0x4A, 0x52 and 0x5A.
    /// </summary>
    [ProtoMember(9, IsRequired = true, Name = @"charname", DataFormat = DataFormat.Default)]
    public string charname
    {
      get { return _charname; }
      set { _charname = value; }
    }
    private string _currole;
    [ProtoMember(10, IsRequired = true, Name = @"currole", DataFormat = DataFormat.Default)]
    public string currole
    {
      get { return _currole; }
      set { _currole = value; }
    }
    private string _curscene;
    [ProtoMember(11, IsRequired = true, Name = @"curscene", DataFormat = DataFormat.Default)]
    public string curscene
    {
      get { return _curscene; }
      set { _curscene = value; }
    }
    private int _version;
    /// <summary>
    /// version is the last tag, 12, with key 0x60.
    /// </summary>
    [ProtoMember(12, IsRequired = true, Name = @"version", DataFormat = DataFormat.TwosComplement)]
    public int version
    {
      get { return _version; }
      set { _version = value; }
    }
    private IExtension extensionObject;
    /// <summary>
    /// Created on demand when createIfMissing is true, it keeps unknown fields so they round-trip
    /// through re-serialization.
    /// </summary>
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
