/*
 * Protobuf-net contract sending a string activityid at tag 1 together with an int progress at tag
 * 2. Both are required, so the int is written even at 0.
 */
using System;
using ProtoBuf;
namespace NetMsg
{
    [Serializable, ProtoContract(Name = @"C2GSGetWeekdayProgressAwardData")]
  public class C2GSGetWeekdayProgressAwardData : IExtensible
  {
    
    private string _activityid;
    [ProtoMember(1, IsRequired = true, Name = @"activityid", DataFormat = DataFormat.Default)]
    public string activityid
    {
      get { return _activityid; }
      set { _activityid = value; }
    }
    private int _progress;
    /// <summary>
    /// Encoded as a plain varint: a progress of 5 becomes key 0x10 then 0x05, while any negative
    /// value takes ten bytes.
    /// </summary>
    [ProtoMember(2, IsRequired = true, Name = @"progress", DataFormat = DataFormat.TwosComplement)]
    public int progress
    {
      get { return _progress; }
      set { _progress = value; }
    }
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
