/*
 * Describes one item entry as nine required protobuf-net fields: two identifiers, a count, a
 * level, a type, a save time, a version, and the total and index counters. No field is repeated,
 * so each message holds a single entry. The class does nothing beyond storing what protobuf-net
 * decodes.
 */
using System;
using ProtoBuf;
namespace NetMsg
{
    [Serializable, ProtoContract(Name = @"GS2CSyncItemData")]
  public class GS2CSyncItemData : IExtensible
  {
    
    private int _TotalCount;
    [ProtoMember(1, IsRequired = true, Name = @"TotalCount", DataFormat = DataFormat.TwosComplement)]
    public int TotalCount
    {
      get { return _TotalCount; }
      set { _TotalCount = value; }
    }
    private int _curIndex;
    [ProtoMember(2, IsRequired = true, Name = @"curIndex", DataFormat = DataFormat.TwosComplement)]
    public int curIndex
    {
      get { return _curIndex; }
      set { _curIndex = value; }
    }
    private int _dbid;
    [ProtoMember(3, IsRequired = true, Name = @"dbid", DataFormat = DataFormat.TwosComplement)]
    public int dbid
    {
      get { return _dbid; }
      set { _dbid = value; }
    }
    private string _pid;
    /// <summary>
    /// pid is a string while dbid is an int, so the two identifiers are encoded differently on the
    /// wire: one is length-prefixed, the other a varint.
    /// </summary>
    [ProtoMember(4, IsRequired = true, Name = @"pid", DataFormat = DataFormat.Default)]
    public string pid
    {
      get { return _pid; }
      set { _pid = value; }
    }
    private int _count;
    /// <summary>
    /// count is encoded as a varint, so a count of 1 takes a single byte after its tag byte (5
    /// &lt;&lt; 3) | 0 = 40.
    /// </summary>
    [ProtoMember(5, IsRequired = true, Name = @"count", DataFormat = DataFormat.TwosComplement)]
    public int count
    {
      get { return _count; }
      set { _count = value; }
    }
    private int _level;
    [ProtoMember(6, IsRequired = true, Name = @"level", DataFormat = DataFormat.TwosComplement)]
    public int level
    {
      get { return _level; }
      set { _level = value; }
    }
    private int _type;
    /// <summary>
    /// type is a raw int; this contract does not define what each number means.
    /// </summary>
    [ProtoMember(7, IsRequired = true, Name = @"type", DataFormat = DataFormat.TwosComplement)]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }
    private string _savetime;
    [ProtoMember(8, IsRequired = true, Name = @"savetime", DataFormat = DataFormat.Default)]
    public string savetime
    {
      get { return _savetime; }
      set { _savetime = value; }
    }
    private int _version;
    [ProtoMember(9, IsRequired = true, Name = @"version", DataFormat = DataFormat.TwosComplement)]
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
