/*
 * Reply to a character-name change: a protobuf contract with a result code at tag 1 and the echoed
 * name at tag 2. Both are marked required, so protobuf-net writes them even when ret is 0.
 */
using System;
using ProtoBuf;
namespace NetMsg
{
    [Serializable, ProtoContract(Name = @"GS2CChangeCharNameData")]
  public class GS2CChangeCharNameData : IExtensible
  {
    
    private int _ret;
    [ProtoMember(1, IsRequired = true, Name = @"ret", DataFormat = DataFormat.TwosComplement)]
    public int ret
    {
      get { return _ret; }
      set { _ret = value; }
    }
    private string _username;
    [ProtoMember(2, IsRequired = true, Name = @"username", DataFormat = DataFormat.Default)]
    public string username
    {
      get { return _username; }
      set { _username = value; }
    }
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
