/*
 * Protobuf-net contract carrying two ints, a string and another int under tags 1 to 4, all
 * required, so the ints are written even at 0.
 */
using System;
using ProtoBuf;
namespace NetMsg
{
    [Serializable, ProtoContract(Name = @"GS2CApplyLogonAwardReturnData")]
  public class GS2CApplyLogonAwardReturnData : IExtensible
  {
    
    private int _ret;
    [ProtoMember(1, IsRequired = true, Name = @"ret", DataFormat = DataFormat.TwosComplement)]
    public int ret
    {
      get { return _ret; }
      set { _ret = value; }
    }
    private int _day;
    /// <summary>
    /// A day of 7 encodes as 0x10 0x07.
    /// </summary>
    [ProtoMember(2, IsRequired = true, Name = @"day", DataFormat = DataFormat.TwosComplement)]
    public int day
    {
      get { return _day; }
      set { _day = value; }
    }
    private string _rewardpid;
    /// <summary>
    /// rewardpid uses key 0x1A, so a 3-byte string becomes 0x1A 0x03 followed by those bytes.
    /// </summary>
    [ProtoMember(3, IsRequired = true, Name = @"rewardpid", DataFormat = DataFormat.Default)]
    public string rewardpid
    {
      get { return _rewardpid; }
      set { _rewardpid = value; }
    }
    private int _rewardcount;
    /// <summary>
    /// rewardcount at tag 4 uses key 0x20, and a negative count takes ten bytes.
    /// </summary>
    [ProtoMember(4, IsRequired = true, Name = @"rewardcount", DataFormat = DataFormat.TwosComplement)]
    public int rewardcount
    {
      get { return _rewardcount; }
      set { _rewardcount = value; }
    }
    private IExtension extensionObject;
    /// <summary>
    /// Keeps unknown fields read in so they are emitted again when the message is re-serialized.
    /// </summary>
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
