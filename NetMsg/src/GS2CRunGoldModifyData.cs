/*
 * Reports one change to a numbered parameter as its old and new values, encoded by protobuf-net as
 * three required varint fields. The class only holds data. A receiver works out the difference
 * itself: for example, oldvalue 120 and newvalue 150 give +30.
 */
using System;
using ProtoBuf;
namespace NetMsg
{
    [Serializable, ProtoContract(Name = @"GS2CRunGoldModifyData")]
  public class GS2CRunGoldModifyData : IExtensible
  {
    
    private int _param;
    [ProtoMember(1, IsRequired = true, Name = @"param", DataFormat = DataFormat.TwosComplement)]
    public int param
    {
      get { return _param; }
      set { _param = value; }
    }
    private int _oldvalue;
    [ProtoMember(2, IsRequired = true, Name = @"oldvalue", DataFormat = DataFormat.TwosComplement)]
    public int oldvalue
    {
      get { return _oldvalue; }
      set { _oldvalue = value; }
    }
    private int _newvalue;
    [ProtoMember(3, IsRequired = true, Name = @"newvalue", DataFormat = DataFormat.TwosComplement)]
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
