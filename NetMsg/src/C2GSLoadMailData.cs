/*
 * Protobuf-net contract with a single required int dbid at tag 1, byte-identical on the wire to
 * the other one-dbid messages for the same value.
 */
using System;
using ProtoBuf;
namespace NetMsg
{
    [Serializable, ProtoContract(Name = @"C2GSLoadMailData")]
  public class C2GSLoadMailData : IExtensible
  {
    
    private int _dbid;
    [ProtoMember(1, IsRequired = true, Name = @"dbid", DataFormat = DataFormat.TwosComplement)]
    public int dbid
    {
      get { return _dbid; }
      set { _dbid = value; }
    }
    private IExtension extensionObject;
    /// <summary>
    /// Holds fields with unknown tags read during deserialization, so they are written out again
    /// when the message is serialized.
    /// </summary>
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
