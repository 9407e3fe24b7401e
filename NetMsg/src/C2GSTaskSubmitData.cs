/*
 * Protobuf-net contract sending a required string taskid at tag 1 with a required int value at tag
 * 2.
 */
using System;
using ProtoBuf;
namespace NetMsg
{
    [Serializable, ProtoContract(Name = @"C2GSTaskSubmitData")]
  public class C2GSTaskSubmitData : IExtensible
  {
    
    private string _taskid;
    [ProtoMember(1, IsRequired = true, Name = @"taskid", DataFormat = DataFormat.Default)]
    public string taskid
    {
      get { return _taskid; }
      set { _taskid = value; }
    }
    private int _value;
    /// <summary>
    /// In the setter, value is the incoming argument rather than this property, so the assignment
    /// stores the new number in the field.
    /// </summary>
    [ProtoMember(2, IsRequired = true, Name = @"value", DataFormat = DataFormat.TwosComplement)]
    public int value
    {
      get { return _value; }
      set { _value = value; }
    }
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
