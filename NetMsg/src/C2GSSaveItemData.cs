/*
 * Protobuf-net contract holding a string pid at tag 1 and four required ints at tags 2 to 5, each
 * sent even at 0.
 */
using System;
using ProtoBuf;
namespace NetMsg
{
    [Serializable, ProtoContract(Name = @"C2GSSaveItemData")]
  public class C2GSSaveItemData : IExtensible
  {
    
    private string _pid;
    [ProtoMember(1, IsRequired = true, Name = @"pid", DataFormat = DataFormat.Default)]
    public string pid
    {
      get { return _pid; }
      set { _pid = value; }
    }
    private int _count;
    /// <summary>
    /// A count of 3 encodes as 0x10 0x03, and the default 0 still yields 0x10 0x00 because the
    /// field is required.
    /// </summary>
    [ProtoMember(2, IsRequired = true, Name = @"count", DataFormat = DataFormat.TwosComplement)]
    public int count
    {
      get { return _count; }
      set { _count = value; }
    }
    private int _level;
    [ProtoMember(3, IsRequired = true, Name = @"level", DataFormat = DataFormat.TwosComplement)]
    public int level
    {
      get { return _level; }
      set { _level = value; }
    }
    private int _type;
    /// <summary>
    /// type is a bare int, so whatever number is set is carried unchanged; the key for tag 4 is
    /// 0x20.
    /// </summary>
    [ProtoMember(4, IsRequired = true, Name = @"type", DataFormat = DataFormat.TwosComplement)]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }
    private int _version;
    /// <summary>
    /// version closes the message at tag 5, with key 0x28.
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
