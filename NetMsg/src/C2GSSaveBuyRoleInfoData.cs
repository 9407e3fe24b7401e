/*
 * Protobuf-net contract pairing a string info at tag 1, whose contents this class does not
 * interpret, with an int version at tag 2.
 */
using System;
using ProtoBuf;
namespace NetMsg
{
    [Serializable, ProtoContract(Name = @"C2GSSaveBuyRoleInfoData")]
  public class C2GSSaveBuyRoleInfoData : IExtensible
  {
    
    private string _info;
    [ProtoMember(1, IsRequired = true, Name = @"info", DataFormat = DataFormat.Default)]
    public string info
    {
      get { return _info; }
      set { _info = value; }
    }
    private int _version;
    /// <summary>
    /// version is written even at 0, as key 0x10 followed by the varint.
    /// </summary>
    [ProtoMember(2, IsRequired = true, Name = @"version", DataFormat = DataFormat.TwosComplement)]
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
