/*
 * Protobuf-net contract carrying a single required string pid at tag 1, with the same wire layout
 * as C2GSUnlockCharacterNotifyData.
 */
using System;
using ProtoBuf;
namespace NetMsg
{
    [Serializable, ProtoContract(Name = @"C2GSUnlockTreasureNotifyData")]
  public class C2GSUnlockTreasureNotifyData : IExtensible
  {
    
    private string _pid;
    [ProtoMember(1, IsRequired = true, Name = @"pid", DataFormat = DataFormat.Default)]
    public string pid
    {
      get { return _pid; }
      set { _pid = value; }
    }
    private IExtension extensionObject;
    /// <summary>
    /// Created only when asked for with createIfMissing set or when unknown fields are read;
    /// otherwise it stays null.
    /// </summary>
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
