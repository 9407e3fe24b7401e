/*
 * Protobuf-net contract with no declared fields, so an instance serializes to nothing beyond any
 * unknown fields kept in its extension object.
 */
using System;
using ProtoBuf;
namespace NetMsg
{
    [Serializable, ProtoContract(Name = @"C2GSShareNotifyData")]
  public class C2GSShareNotifyData : IExtensible
  {
    
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
