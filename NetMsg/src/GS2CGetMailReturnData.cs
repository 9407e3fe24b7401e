/*
 * Reply to a mail-claim request. It carries the mail's id, the reward type and the reward value as
 * text at tags 1 to 3. Unknown tags read from the wire are kept in extensionObject and written
 * back out when the object is serialized again.
 */
using System;
using ProtoBuf;
namespace NetMsg
{
    [Serializable, ProtoContract(Name = @"GS2CGetMailReturnData")]
  public class GS2CGetMailReturnData : IExtensible
  {
    
    /// <summary>
    /// TwosComplement makes a plain varint, so a negative id such as -1 is sign-extended and costs
    /// ten bytes.
    /// </summary>
    private long _mailid;
    [ProtoMember(1, IsRequired = true, Name = @"mailid", DataFormat = DataFormat.TwosComplement)]
    public long mailid
    {
      get { return _mailid; }
      set { _mailid = value; }
    }
    private int _rewardtype;
    [ProtoMember(2, IsRequired = true, Name = @"rewardtype", DataFormat = DataFormat.TwosComplement)]
    public int rewardtype
    {
      get { return _rewardtype; }
      set { _rewardtype = value; }
    }
    private string _rewardvalue;
    [ProtoMember(3, IsRequired = true, Name = @"rewardvalue", DataFormat = DataFormat.Default)]
    public string rewardvalue
    {
      get { return _rewardvalue; }
      set { _rewardvalue = value; }
    }
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
