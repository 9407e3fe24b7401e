/*
 * Protobuf-net contract carrying three strings and an int under tags 1 to 4, each marked required.
 * Since no names travel on the wire, the peer must use the same tag numbers for each field. The
 * int is serialized even when it is 0.
 */
using System;
using ProtoBuf;
namespace NetMsg
{
    [Serializable, ProtoContract(Name = @"C2GSLoginData")]
  public class C2GSLoginData : IExtensible
  {
    
    private string _userid;
    [ProtoMember(1, IsRequired = true, Name = @"userid", DataFormat = DataFormat.Default)]
    public string userid
    {
      get { return _userid; }
      set { _userid = value; }
    }
    private int _os;
    /// <summary>
    /// os is the varint among the strings: its key byte is 0x10, while the string keys 0x0A, 0x1A
    /// and 0x22 mark length-prefixed data.
    /// </summary>
    [ProtoMember(2, IsRequired = true, Name = @"os", DataFormat = DataFormat.TwosComplement)]
    public int os
    {
      get { return _os; }
      set { _os = value; }
    }
    private string _equipid;
    [ProtoMember(3, IsRequired = true, Name = @"equipid", DataFormat = DataFormat.Default)]
    public string equipid
    {
      get { return _equipid; }
      set { _equipid = value; }
    }
    private string _channel;
    [ProtoMember(4, IsRequired = true, Name = @"channel", DataFormat = DataFormat.Default)]
    public string channel
    {
      get { return _channel; }
      set { _channel = value; }
    }
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
