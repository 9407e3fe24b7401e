/*
 * Describes one achievement's progress as eight required protobuf-net fields. These are the
 * current and total progress, an integer flag isget, a save time, a version, and the total and
 * index counters. Each message carries one achievement record. The type holds data only, and the
 * serializer works through its properties.
 */
using System;
using ProtoBuf;
namespace NetMsg
{
    [Serializable, ProtoContract(Name = @"GS2CSyncAchievementInfoData")]
  public class GS2CSyncAchievementInfoData : IExtensible
  {
    
    private int _TotalCount;
    /// <summary>
    /// The Name strings keep the mixed casing of the properties (TotalCount, curIndex). They matter
    /// for schema export; the wire carries only the numbers.
    /// </summary>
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
    private string _AchievementID;
    [ProtoMember(3, IsRequired = true, Name = @"AchievementID", DataFormat = DataFormat.Default)]
    public string AchievementID
    {
      get { return _AchievementID; }
      set { _AchievementID = value; }
    }
    private int _curProgress;
    [ProtoMember(4, IsRequired = true, Name = @"curProgress", DataFormat = DataFormat.TwosComplement)]
    public int curProgress
    {
      get { return _curProgress; }
      set { _curProgress = value; }
    }
    private int _totalProgress;
    /// <summary>
    /// Progress is two plain ints, so the reader must compute a ratio such as 3 of 10. Nothing here
    /// bounds curProgress by totalProgress.
    /// </summary>
    [ProtoMember(5, IsRequired = true, Name = @"totalProgress", DataFormat = DataFormat.TwosComplement)]
    public int totalProgress
    {
      get { return _totalProgress; }
      set { _totalProgress = value; }
    }
    private int _isget;
    /// <summary>
    /// isget is an int, not a bool, so it is written as a varint like any other number. Because the
    /// member is required, 0 is still sent.
    /// </summary>
    [ProtoMember(6, IsRequired = true, Name = @"isget", DataFormat = DataFormat.TwosComplement)]
    public int isget
    {
      get { return _isget; }
      set { _isget = value; }
    }
    private string _savetime;
    [ProtoMember(7, IsRequired = true, Name = @"savetime", DataFormat = DataFormat.Default)]
    public string savetime
    {
      get { return _savetime; }
      set { _savetime = value; }
    }
    private int _version;
    [ProtoMember(8, IsRequired = true, Name = @"version", DataFormat = DataFormat.TwosComplement)]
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
