/*
 * Reports the outcome of one task submission as a task id plus a parameter with its old and new
 * values, in four required protobuf-net fields. It follows the three-field value-change message
 * but adds taskid first, which moves param, oldvalue and newvalue to numbers 2, 3 and 4.
 */
using System;
using ProtoBuf;
namespace NetMsg
{
    [Serializable, ProtoContract(Name = @"GS2CTaskSubmitReturnData")]
  public class GS2CTaskSubmitReturnData : IExtensible
  {
    
    private string _taskid;
    /// <summary>
    /// Because the numbers differ, bytes from the three-field change message do not decode into the
    /// same properties here.
    /// </summary>
    [ProtoMember(1, IsRequired = true, Name = @"taskid", DataFormat = DataFormat.Default)]
    public string taskid
    {
      get { return _taskid; }
      set { _taskid = value; }
    }
    private int _param;
    [ProtoMember(2, IsRequired = true, Name = @"param", DataFormat = DataFormat.TwosComplement)]
    public int param
    {
      get { return _param; }
      set { _param = value; }
    }
    private int _oldvalue;
    [ProtoMember(3, IsRequired = true, Name = @"oldvalue", DataFormat = DataFormat.TwosComplement)]
    public int oldvalue
    {
      get { return _oldvalue; }
      set { _oldvalue = value; }
    }
    private int _newvalue;
    [ProtoMember(4, IsRequired = true, Name = @"newvalue", DataFormat = DataFormat.TwosComplement)]
    public int newvalue
    {
      get { return _newvalue; }
      set { _newvalue = value; }
    }
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
