/*
 * Protobuf-net contract carrying a single required string, charname, at tag 1 as length-prefixed
 * UTF-8.
 */
using System;
using ProtoBuf;
namespace NetMsg
{
    [Serializable, ProtoContract(Name = @"C2GSChangeCharNameData")]
  public class C2GSChangeCharNameData : IExtensible
  {
    
    private string _charname;
    /// <summary>
    /// Renaming the property keeps wire compatibility, but changing tag number 1 does not.
    /// </summary>
    [ProtoMember(1, IsRequired = true, Name = @"charname", DataFormat = DataFormat.Default)]
    public string charname
    {
      get { return _charname; }
      set { _charname = value; }
    }
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
