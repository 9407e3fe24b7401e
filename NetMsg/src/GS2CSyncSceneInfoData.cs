/*
 * Returns a result code, a string payload, a save time and a version number as four required
 * protobuf-net fields. It uses the same numbers and wire types as the other ret, info, savetime
 * and version messages here, so the same bytes decode into any of them.
 */
using System;
using ProtoBuf;
namespace NetMsg
{
    [Serializable, ProtoContract(Name = @"GS2CSyncSceneInfoData")]
  public class GS2CSyncSceneInfoData : IExtensible
  {
    
    private int _ret;
    /// <summary>
    /// Under TwosComplement, a negative ret is encoded in ten bytes, while values 0 to 127 take
    /// one.
    /// </summary>
    [ProtoMember(1, IsRequired = true, Name = @"ret", DataFormat = DataFormat.TwosComplement)]
    public int ret
    {
      get { return _ret; }
      set { _ret = value; }
    }
    private string _info;
    [ProtoMember(2, IsRequired = true, Name = @"info", DataFormat = DataFormat.Default)]
    public string info
    {
      get { return _info; }
      set { _info = value; }
    }
    private string _savetime;
    [ProtoMember(3, IsRequired = true, Name = @"savetime", DataFormat = DataFormat.Default)]
    public string savetime
    {
      get { return _savetime; }
      set { _savetime = value; }
    }
    private int _version;
    [ProtoMember(4, IsRequired = true, Name = @"version", DataFormat = DataFormat.TwosComplement)]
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
