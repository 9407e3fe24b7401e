/*
 * Protobuf-net contract carrying an int ret at tag 1 and a string activitytitle at tag 2, both
 * required.
 */
using System;
using ProtoBuf;
namespace NetMsg
{
    [Serializable, ProtoContract(Name = @"GS2CActivityFulfillData")]
  public class GS2CActivityFulfillData : IExtensible
  {
    
    private int _ret;
    [ProtoMember(1, IsRequired = true, Name = @"ret", DataFormat = DataFormat.TwosComplement)]
    public int ret
    {
      get { return _ret; }
      set { _ret = value; }
    }
    private string _activitytitle;
    /// <summary>
    /// activitytitle uses key 0x12 and is length-prefixed UTF-8, while the int ret before it uses
    /// key 0x08.
    /// </summary>
    [ProtoMember(2, IsRequired = true, Name = @"activitytitle", DataFormat = DataFormat.Default)]
    public string activitytitle
    {
      get { return _activitytitle; }
      set { _activitytitle = value; }
    }
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
