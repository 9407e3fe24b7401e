/*
 * Holds one player's weekday-activity record as eight integer and string fields, which
 * protobuf-net reads and writes by their field numbers 1 to 8. The class has no logic of its own.
 * When decoding, the serializer fills the backing fields through the property setters; when
 * encoding, it reads them through the getters. Fields it does not recognise are kept in the
 * extension object.
 */
using System;
using ProtoBuf;
namespace NetMsg
{
    [Serializable, ProtoContract(Name = @"GS2CQueryWeekdayPlayerInfoReturnData")]
  public class GS2CQueryWeekdayPlayerInfoReturnData : IExtensible
  {
    
    private int _dbid;
    /// <summary>
    /// Every member is IsRequired, so its value is written even when it is 0. As a varint, field 1
    /// gets the one-byte tag (1 &lt;&lt; 3) | 0 = 8.
    /// </summary>
    [ProtoMember(1, IsRequired = true, Name = @"dbid", DataFormat = DataFormat.TwosComplement)]
    public int dbid
    {
      get { return _dbid; }
      set { _dbid = value; }
    }
    private int _level;
    [ProtoMember(2, IsRequired = true, Name = @"level", DataFormat = DataFormat.TwosComplement)]
    public int level
    {
      get { return _level; }
      set { _level = value; }
    }
    private int _bestscore;
    [ProtoMember(3, IsRequired = true, Name = @"bestscore", DataFormat = DataFormat.TwosComplement)]
    public int bestscore
    {
      get { return _bestscore; }
      set { _bestscore = value; }
    }
    private int _bestdistance;
    [ProtoMember(4, IsRequired = true, Name = @"bestdistance", DataFormat = DataFormat.TwosComplement)]
    public int bestdistance
    {
      get { return _bestdistance; }
      set { _bestdistance = value; }
    }
    private int _bestmoney;
    [ProtoMember(5, IsRequired = true, Name = @"bestmoney", DataFormat = DataFormat.TwosComplement)]
    public int bestmoney
    {
      get { return _bestmoney; }
      set { _bestmoney = value; }
    }
    private int _gold;
    [ProtoMember(6, IsRequired = true, Name = @"gold", DataFormat = DataFormat.TwosComplement)]
    public int gold
    {
      get { return _gold; }
      set { _gold = value; }
    }
    private int _diamond;
    [ProtoMember(7, IsRequired = true, Name = @"diamond", DataFormat = DataFormat.TwosComplement)]
    public int diamond
    {
      get { return _diamond; }
      set { _diamond = value; }
    }
    private string _charname;
    /// <summary>
    /// Only the number 8 goes on the wire, so renaming the property leaves the format unchanged,
    /// while changing the number breaks peers.
    /// </summary>
    [ProtoMember(8, IsRequired = true, Name = @"charname", DataFormat = DataFormat.Default)]
    public string charname
    {
      get { return _charname; }
      set { _charname = value; }
    }
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
