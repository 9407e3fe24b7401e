using System;
using ProtoBuf;
namespace NetMsg
{
    /// <summary>
    /// Result code carried in the ret field of a reply: 0 is success, as GSNet reads it.
    /// </summary>
    [ProtoContract(Name = @"MsgRst")]
  public enum MsgRst
  {
    [ProtoEnum(Name = @"MsgRst_OK", Value = 0)]
    MsgRst_OK = 0
  }
}
