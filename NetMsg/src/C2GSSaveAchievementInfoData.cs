/*
 * Protobuf-net contract carrying string achieveid at tag 1 plus four required ints under tags 2 to
 * 5. Every field is written on each serialization, including ints that are 0. All tags are below
 * 16, so each key is a single byte.
 */
using System;
using ProtoBuf;
namespace NetMsg
{
    [Serializable, ProtoContract(Name = @"C2GSSaveAchievementInfoData")]
  public class C2GSSaveAchievementInfoData : IExtensible
  {
    
    private string _achieveid;
    [ProtoMember(1, IsRequired = true, Name = @"achieveid", DataFormat = DataFormat.Default)]
    public string achieveid
    {
      get { return _achieveid; }
      set { _achieveid = value; }
    }
    private int _curprogress;
    /// <summary>
    /// curprogress and totalprogress are separate varints at tags 2 and 3. This class carries
    /// whatever pair is set, without relating them.
    /// </summary>
    [ProtoMember(2, IsRequired = true, Name = @"curprogress", DataFormat = DataFormat.TwosComplement)]
    public int curprogress
    {
      get { return _curprogress; }
      set { _curprogress = value; }
    }
    private int _totalprogress;
    [ProtoMember(3, IsRequired = true, Name = @"totalprogress", DataFormat = DataFormat.TwosComplement)]
    public int totalprogress
    {
      get { return _totalprogress; }
      set { _totalprogress = value; }
    }
    private int _isget;
    /// <summary>
    /// isget is an int, not a bool, so any number is carried as set; a value of 1 encodes as key
    /// 0x20 then 0x01.
    /// </summary>
    [ProtoMember(4, IsRequired = true, Name = @"isget", DataFormat = DataFormat.TwosComplement)]
    public int isget
    {
      get { return _isget; }
      set { _isget = value; }
    }
    private int _version;
    /// <summary>
    /// version sits at tag 5, with key byte 0x28.
    /// </summary>
    [ProtoMember(5, IsRequired = true, Name = @"version", DataFormat = DataFormat.TwosComplement)]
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
