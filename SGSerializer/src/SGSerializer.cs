public sealed partial class SGSerializer : ProtoBuf.Meta.TypeModel
{
  /// <summary>
  /// Lookup table from each registered message type to a distinct integer, numbered 0 through 55 in
  /// the order the static constructor adds them; it is static, so every SGSerializer instance
  /// shares the one table.
  /// </summary>
  private static readonly System.Collections.Generic.Dictionary<System.Type, int> knownTypes;
  /// <summary>
  /// Sets up no per-instance state: the type table is static and the Write and Read methods are
  /// static, so any number of instances behave the same.
  /// </summary>
  public SGSerializer() { }
  
	/// <summary>
	/// Runs once, before first use of the class, and fills the table. Dictionary.Add throws
	/// ArgumentException on a repeated key, so listing a type twice here would make type
	/// initialization fail and leave the class unusable.
	/// </summary>
	static SGSerializer()
	{
		// The capacity of 56 equals the 56 entries added below (indices 0 to 55), so filling the
		// table never forces a resize. Adding a type means raising this number and giving it the
		// next free index.
		knownTypes = new System.Collections.Generic.Dictionary<System.Type, int>(56);
		// Each index follows the order of these Add calls. Inserting a type in the middle would
		// shift the numbers of every type after it, so new entries go at the end with the next
		// number.
		knownTypes.Add(typeof(NetMsg.C2GSApplyLogonAwardData), 0);
		knownTypes.Add(typeof(NetMsg.C2GSBuyItemNotifyData), 1);
		knownTypes.Add(typeof(NetMsg.C2GSChangeCharNameData), 2);
		knownTypes.Add(typeof(NetMsg.C2GSConsumeItemNotifyData), 3);
		knownTypes.Add(typeof(NetMsg.C2GSGetMailData), 4);
		knownTypes.Add(typeof(NetMsg.C2GSGetWeekdayProgressAwardData), 5);
		knownTypes.Add(typeof(NetMsg.C2GSLoadLogonAwardData), 6);
		knownTypes.Add(typeof(NetMsg.C2GSLoadMailData), 7);
		knownTypes.Add(typeof(NetMsg.C2GSLoginData), 8);
		knownTypes.Add(typeof(NetMsg.C2GSQueryWeekdayActivityData), 9);
		knownTypes.Add(typeof(NetMsg.C2GSQueryWeekdayPlayerInfoData), 10);
		knownTypes.Add(typeof(NetMsg.C2GSQueryWeekdayRankData), 11);
		knownTypes.Add(typeof(NetMsg.C2GSRunGoldOnceNotifyData), 12);
		knownTypes.Add(typeof(NetMsg.C2GSRunMeterOnceNotifyData), 13);
		knownTypes.Add(typeof(NetMsg.C2GSRunScoreOnceNotifyData), 14);
		knownTypes.Add(typeof(NetMsg.C2GSSaveAchievementInfoData), 15);
		knownTypes.Add(typeof(NetMsg.C2GSSaveBuyRoleInfoData), 16);
		knownTypes.Add(typeof(NetMsg.C2GSSaveCharInfoData), 17);
		knownTypes.Add(typeof(NetMsg.C2GSSaveItemData), 18);
		knownTypes.Add(typeof(NetMsg.C2GSSaveSceneInfoData), 19);
		knownTypes.Add(typeof(NetMsg.C2GSSaveShopItemInfoData), 20);
		knownTypes.Add(typeof(NetMsg.C2GSSaveTreasureInfoData), 21);
		knownTypes.Add(typeof(NetMsg.C2GSShareNotifyData), 22);
		knownTypes.Add(typeof(NetMsg.C2GSSubmitWeekdayData), 23);
		knownTypes.Add(typeof(NetMsg.C2GSSyncClientInfoData), 24);
		knownTypes.Add(typeof(NetMsg.C2GSTaskSubmitData), 25);
		knownTypes.Add(typeof(NetMsg.C2GSUnlockCharacterNotifyData), 26);
		knownTypes.Add(typeof(NetMsg.C2GSUnlockTreasureNotifyData), 27);
		knownTypes.Add(typeof(NetMsg.ConnectionKeepAliveData), 28);
		knownTypes.Add(typeof(NetMsg.GS2CActivityFulfillData), 29);
		knownTypes.Add(typeof(NetMsg.GS2CApplyLogonAwardReturnData), 30);
		knownTypes.Add(typeof(NetMsg.GS2CChangeCharNameData), 31);
		knownTypes.Add(typeof(NetMsg.GS2CGetMailReturnData), 32);
		knownTypes.Add(typeof(NetMsg.GS2CGetWeekdayProgressAwardReturnData), 33);
		knownTypes.Add(typeof(NetMsg.GS2CLoadLogonAwardReturnData), 34);
		knownTypes.Add(typeof(NetMsg.GS2CLoadMailReturnData), 35);
		knownTypes.Add(typeof(NetMsg.GS2CLoadWeekdayUpperValueReturnData), 36);
		knownTypes.Add(typeof(NetMsg.GS2CMyWeekdayDataNotifyData), 37);
		knownTypes.Add(typeof(NetMsg.GS2CQueryWeekdayActivityReturnData), 38);
		knownTypes.Add(typeof(NetMsg.GS2CQueryWeekdayPlayerInfoReturnData), 39);
		knownTypes.Add(typeof(NetMsg.GS2CQueryWeekdayRankReturnData), 40);
		knownTypes.Add(typeof(NetMsg.GS2CRunGoldModifyData), 41);
		knownTypes.Add(typeof(NetMsg.GS2CSendNoticeData), 42);
		knownTypes.Add(typeof(NetMsg.GS2CSyncAchievementInfoData), 43);
		knownTypes.Add(typeof(NetMsg.GS2CSyncBuyRoleInfoData), 44);
		knownTypes.Add(typeof(NetMsg.GS2CSyncCharInfoData), 45);
		knownTypes.Add(typeof(NetMsg.GS2CSyncItemData), 46);
		knownTypes.Add(typeof(NetMsg.GS2CSyncSceneInfoData), 47);
		knownTypes.Add(typeof(NetMsg.GS2CSyncShopItemInfoData), 48);
		knownTypes.Add(typeof(NetMsg.GS2CSyncTreasureInfoData), 49);
		knownTypes.Add(typeof(NetMsg.GS2CSystemNoticeNotifyData), 50);
		knownTypes.Add(typeof(NetMsg.GS2CTaskSubmitReturnData), 51);
		knownTypes.Add(typeof(NetMsg.GS2CWeekdayActivityFulfillData), 52);
		knownTypes.Add(typeof(NetMsg.MsgHeaderData), 53);
		knownTypes.Add(typeof(NetMsg.MsgType), 54);
		// Last entry, index 55. With this line the table holds 56 types and matches the capacity
		// given above.
		knownTypes.Add(typeof(NetMsg.S2CLoginReturnData), 55);
	}
  /// <summary>
  /// Encodes one C2GSApplyLogonAwardData as protobuf field 1 (varint dbid), followed by any
  /// preserved unknown fields.
  /// </summary>
  private static void Write(NetMsg.C2GSApplyLogonAwardData message, ProtoBuf.ProtoWriter writer)
  {
    // Compares the exact runtime type, so an instance of a derived class is rejected through
    // ThrowUnexpectedSubtype and not written with only the base fields. A null message fails
    // earlier, with NullReferenceException, on the GetType call.
    if(((object)message).GetType() != typeof(NetMsg.C2GSApplyLogonAwardData)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(NetMsg.C2GSApplyLogonAwardData), ((object)message).GetType());
    int dbid = message.dbid;
    // dbid is always written, even when it is 0. The header byte is 0x08 (field 1 shifted left 3,
    // wire type 0), so dbid = 5 is emitted as bytes 08 05. Under varint rules a negative int32
    // takes ten bytes.
    ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
    ProtoBuf.ProtoWriter.WriteInt32(dbid, writer);
    // Writes back any unrecognized fields that Read stored on this message, after the known
    // fields, so a value that passes through Read and then Write keeps data this code does not
    // model.
    ProtoBuf.ProtoWriter.AppendExtensionData((ProtoBuf.IExtensible)message, writer);
  }
  /// <summary>
  /// Decodes fields into the given message, or into a new instance when message is null, and
  /// returns that instance. A caller that passes an existing object gets it back, with only the
  /// fields present in the input overwritten.
  /// </summary>
  private static NetMsg.C2GSApplyLogonAwardData Read(NetMsg.C2GSApplyLogonAwardData message, ProtoBuf.ProtoReader reader)
  {
    int num;
    // ReadFieldHeader returns 0 at the end of the message, which ends the loop. Each branch must
    // consume the payload of its field, or the next header would be read from the middle of a
    // value.
    while((num = reader.ReadFieldHeader()) > 0)
      if(num != 1)
      {
        // The instance is created lazily, on the first field. NoteObject registers it with the
        // reader before any field is assigned, and the same create-and-register step is repeated
        // in every branch so whichever field arrives first triggers it.
        if(message == null)
        {
          NetMsg.C2GSApplyLogonAwardData created = new NetMsg.C2GSApplyLogonAwardData();
          ProtoBuf.ProtoReader.NoteObject((object) created, reader);
          message = created;
        }
        // A field number other than 1 is not dropped. It is kept in the message's extension data,
        // and the Write method emits it again.
        reader.AppendExtensionData((ProtoBuf.IExtensible) message);
      }
      else
      {
        if(message == null)
        {
          NetMsg.C2GSApplyLogonAwardData created = new NetMsg.C2GSApplyLogonAwardData();
          ProtoBuf.ProtoReader.NoteObject((object) created, reader);
          message = created;
        }
        // If field 1 appears more than once in the input, each read overwrites dbid, so the last
        // occurrence wins.
        message.dbid = reader.ReadInt32();
      }
    // An empty payload never enters the loop. This step then yields a fresh default instance, so
    // the method does not return null for a null message. If a message was passed in, it is
    // returned unchanged.
    if(message == null)
    {
      NetMsg.C2GSApplyLogonAwardData created = new NetMsg.C2GSApplyLogonAwardData();
      ProtoBuf.ProtoReader.NoteObject((object) created, reader);
      message = created;
    }
    return message;
  }
  /// <summary>
  /// Encodes C2GSBuyItemNotifyData: pid as string field 1, nCount as varint field 2, then the
  /// extension data.
  /// </summary>
  private static void Write(NetMsg.C2GSBuyItemNotifyData message, ProtoBuf.ProtoWriter writer)
  {
    if(((object)message).GetType() != typeof(NetMsg.C2GSBuyItemNotifyData)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(NetMsg.C2GSBuyItemNotifyData), ((object)message).GetType());
    string pid = message.pid;
    // A null pid is left out of the output entirely. An empty string is still written, as header
    // 0x0A (field 1, wire type 2) followed by length 0. Read keeps the two cases apart only in
    // that a missing field leaves pid untouched.
    if(pid != null)
    {
      ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
      ProtoBuf.ProtoWriter.WriteString(pid, writer);
    }
    // nCount is written even when zero. Its header is 0x10 (field 2, varint), so nCount = 3
    // becomes 10 03.
    int nCount = message.nCount;
    ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
    ProtoBuf.ProtoWriter.WriteInt32(nCount, writer);
    ProtoBuf.ProtoWriter.AppendExtensionData((ProtoBuf.IExtensible)message, writer);
  }
  /// <summary>
  /// Uses the same merge-or-create pattern as the other Read methods, with a two-level field-number
  /// test: 1 is pid, 2 is nCount, anything else goes to extension data.
  /// </summary>
  private static NetMsg.C2GSBuyItemNotifyData Read(NetMsg.C2GSBuyItemNotifyData message, ProtoBuf.ProtoReader reader)
  {
    int num;
    while((num = reader.ReadFieldHeader()) > 0)
      if(num != 1)
      {
        // Field numbers are matched in a nested chain. Input order does not matter, so fields 2
        // then 1 decode the same as 1 then 2.
        if(num != 2)
        {
          if(message == null)
          {
            NetMsg.C2GSBuyItemNotifyData created = new NetMsg.C2GSBuyItemNotifyData();
            ProtoBuf.ProtoReader.NoteObject((object) created, reader);
            message = created;
          }
          reader.AppendExtensionData((ProtoBuf.IExtensible) message);
        }
        else
        {
          if(message == null)
          {
            NetMsg.C2GSBuyItemNotifyData created = new NetMsg.C2GSBuyItemNotifyData();
            ProtoBuf.ProtoReader.NoteObject((object) created, reader);
            message = created;
          }
          message.nCount = reader.ReadInt32();
        }
      }
      else
      {
        if(message == null)
        {
          NetMsg.C2GSBuyItemNotifyData created = new NetMsg.C2GSBuyItemNotifyData();
          ProtoBuf.ProtoReader.NoteObject((object) created, reader);
          message = created;
        }
        // The string is read before the assignment decision. When ReadString returns null, the
        // earlier value of pid on a merged message is left as it was.
        NetMsg.C2GSBuyItemNotifyData target = message;
        string text = reader.ReadString();
        if(text != null) target.pid = text;
      }
    // Covers input with no fields at all, giving back a default C2GSBuyItemNotifyData with pid
    // unset and nCount 0.
    if(message == null)
    {
      NetMsg.C2GSBuyItemNotifyData created = new NetMsg.C2GSBuyItemNotifyData();
      ProtoBuf.ProtoReader.NoteObject((object) created, reader);
      message = created;
    }
    return message;
  }
  /// <summary>
  /// Encodes C2GSChangeCharNameData, which has a single known field: charname as string field 1.
  /// </summary>
  private static void Write(NetMsg.C2GSChangeCharNameData message, ProtoBuf.ProtoWriter writer)
  {
    if(((object)message).GetType() != typeof(NetMsg.C2GSChangeCharNameData)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(NetMsg.C2GSChangeCharNameData), ((object)message).GetType());
    string charname = message.charname;
    // When charname is null, no known field is written and only extension data, if any, reaches
    // the output.
    if(charname != null)
    {
      ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
      ProtoBuf.ProtoWriter.WriteString(charname, writer);
    }
    ProtoBuf.ProtoWriter.AppendExtensionData((ProtoBuf.IExtensible)message, writer);
  }
  /// <summary>
  /// A missing field 1 leaves charname at whatever the passed-in or newly created message holds. It
  /// is not cleared.
  /// </summary>
  private static NetMsg.C2GSChangeCharNameData Read(NetMsg.C2GSChangeCharNameData message, ProtoBuf.ProtoReader reader)
  {
    int num;
    while((num = reader.ReadFieldHeader()) > 0)
      if(num != 1)
      {
        if(message == null)
        {
          NetMsg.C2GSChangeCharNameData created = new NetMsg.C2GSChangeCharNameData();
          ProtoBuf.ProtoReader.NoteObject((object) created, reader);
          message = created;
        }
        reader.AppendExtensionData((ProtoBuf.IExtensible) message);
      }
      else
      {
        if(message == null)
        {
          NetMsg.C2GSChangeCharNameData created = new NetMsg.C2GSChangeCharNameData();
          ProtoBuf.ProtoReader.NoteObject((object) created, reader);
          message = created;
        }
        NetMsg.C2GSChangeCharNameData target = message;
        string text = reader.ReadString();
        // A repeated field 1 replaces charname each time it is read; strings are not concatenated.
        if(text != null) target.charname = text;
      }
    if(message == null)
    {
      NetMsg.C2GSChangeCharNameData created = new NetMsg.C2GSChangeCharNameData();
      ProtoBuf.ProtoReader.NoteObject((object) created, reader);
      message = created;
    }
    return message;
  }
  /// <summary>
  /// Uses the same wire layout as C2GSBuyItemNotifyData: pid in field 1 (string) and nCount in
  /// field 2 (varint). The two types differ only in the class written.
  /// </summary>
  private static void Write(NetMsg.C2GSConsumeItemNotifyData message, ProtoBuf.ProtoWriter writer)
  {
    if(((object)message).GetType() != typeof(NetMsg.C2GSConsumeItemNotifyData)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(NetMsg.C2GSConsumeItemNotifyData), ((object)message).GetType());
    string pid = message.pid;
    if(pid != null)
    {
      ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
      ProtoBuf.ProtoWriter.WriteString(pid, writer);
    }
    int nCount = message.nCount;
    ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
    ProtoBuf.ProtoWriter.WriteInt32(nCount, writer);
    // Unknown fields picked up by the matching Read are appended last, after field 2.
    ProtoBuf.ProtoWriter.AppendExtensionData((ProtoBuf.IExtensible)message, writer);
  }
  /// <summary>
  /// Field 1 fills pid, field 2 fills nCount, other numbers go to extension data; an empty input
  /// yields a default instance.
  /// </summary>
  private static NetMsg.C2GSConsumeItemNotifyData Read(NetMsg.C2GSConsumeItemNotifyData message, ProtoBuf.ProtoReader reader)
  {
    int num;
    while((num = reader.ReadFieldHeader()) > 0)
      if(num != 1)
      {
        if(num != 2)
        {
          if(message == null)
          {
            NetMsg.C2GSConsumeItemNotifyData created = new NetMsg.C2GSConsumeItemNotifyData();
            ProtoBuf.ProtoReader.NoteObject((object) created, reader);
            message = created;
          }
          reader.AppendExtensionData((ProtoBuf.IExtensible) message);
        }
        else
        {
          if(message == null)
          {
            NetMsg.C2GSConsumeItemNotifyData created = new NetMsg.C2GSConsumeItemNotifyData();
            ProtoBuf.ProtoReader.NoteObject((object) created, reader);
            message = created;
          }
          message.nCount = reader.ReadInt32();
        }
      }
      else
      {
        if(message == null)
        {
          NetMsg.C2GSConsumeItemNotifyData created = new NetMsg.C2GSConsumeItemNotifyData();
          ProtoBuf.ProtoReader.NoteObject((object) created, reader);
          message = created;
        }
        NetMsg.C2GSConsumeItemNotifyData target = message;
        string text = reader.ReadString();
        if(text != null) target.pid = text;
      }
    if(message == null)
    {
      NetMsg.C2GSConsumeItemNotifyData created = new NetMsg.C2GSConsumeItemNotifyData();
      ProtoBuf.ProtoReader.NoteObject((object) created, reader);
      message = created;
    }
    return message;
  }
  /// <summary>
  /// Encodes C2GSGetMailData with a 64-bit mail identifier in field 1.
  /// </summary>
  private static void Write(NetMsg.C2GSGetMailData message, ProtoBuf.ProtoWriter writer)
  {
    if(((object)message).GetType() != typeof(NetMsg.C2GSGetMailData)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(NetMsg.C2GSGetMailData), ((object)message).GetType());
    long mailid = message.mailid;
    ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
    // mailid is written as a varint through WriteInt64 and is always emitted. For mailid = 300 the
    // bytes are 08 AC 02: the low seven bits 0x2C with the continuation bit set give 0xAC, and 300
    // >> 7 gives 0x02.
    ProtoBuf.ProtoWriter.WriteInt64(mailid, writer);
    ProtoBuf.ProtoWriter.AppendExtensionData((ProtoBuf.IExtensible)message, writer);
  }
  /// <summary>
  /// Reads mailid with ReadInt64 to match the writer. Other field numbers are saved as extension
  /// data.
  /// </summary>
  private static NetMsg.C2GSGetMailData Read(NetMsg.C2GSGetMailData message, ProtoBuf.ProtoReader reader)
  {
    int num;
    while((num = reader.ReadFieldHeader()) > 0)
      if(num != 1)
      {
        if(message == null)
        {
          NetMsg.C2GSGetMailData created = new NetMsg.C2GSGetMailData();
          ProtoBuf.ProtoReader.NoteObject((object) created, reader);
          message = created;
        }
        reader.AppendExtensionData((ProtoBuf.IExtensible) message);
      }
      else
      {
        if(message == null)
        {
          NetMsg.C2GSGetMailData created = new NetMsg.C2GSGetMailData();
          ProtoBuf.ProtoReader.NoteObject((object) created, reader);
          message = created;
        }
        // The value is read as a full 64-bit integer, so identifiers beyond the int32 range
        // round-trip intact.
        message.mailid = reader.ReadInt64();
      }
    if(message == null)
    {
      NetMsg.C2GSGetMailData created = new NetMsg.C2GSGetMailData();
      ProtoBuf.ProtoReader.NoteObject((object) created, reader);
      message = created;
    }
    return message;
  }
  /// <summary>
  /// Encodes C2GSGetWeekdayProgressAwardData: activityid as string field 1 when not null, then
  /// progress as varint field 2.
  /// </summary>
  private static void Write(NetMsg.C2GSGetWeekdayProgressAwardData message, ProtoBuf.ProtoWriter writer)
  {
    if(((object)message).GetType() != typeof(NetMsg.C2GSGetWeekdayProgressAwardData)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(NetMsg.C2GSGetWeekdayProgressAwardData), ((object)message).GetType());
    string activityid = message.activityid;
    if(activityid != null)
    {
      ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
      ProtoBuf.ProtoWriter.WriteString(activityid, writer);
    }
    // progress is always written, with header 0x10; progress = 0 still costs two bytes, 10 00.
    int progress = message.progress;
    ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
    ProtoBuf.ProtoWriter.WriteInt32(progress, writer);
    ProtoBuf.ProtoWriter.AppendExtensionData((ProtoBuf.IExtensible)message, writer);
  }
  /// <summary>
  /// Decodes activityid from field 1 and progress from field 2. The merge-or-create rules are the
  /// same as for the other message types.
  /// </summary>
  private static NetMsg.C2GSGetWeekdayProgressAwardData Read(NetMsg.C2GSGetWeekdayProgressAwardData message, ProtoBuf.ProtoReader reader)
  {
    int num;
    while((num = reader.ReadFieldHeader()) > 0)
      if(num != 1)
      {
        if(num != 2)
        {
          if(message == null)
          {
            NetMsg.C2GSGetWeekdayProgressAwardData created = new NetMsg.C2GSGetWeekdayProgressAwardData();
            ProtoBuf.ProtoReader.NoteObject((object) created, reader);
            message = created;
          }
          reader.AppendExtensionData((ProtoBuf.IExtensible) message);
        }
        else
        {
          if(message == null)
          {
            NetMsg.C2GSGetWeekdayProgressAwardData created = new NetMsg.C2GSGetWeekdayProgressAwardData();
            ProtoBuf.ProtoReader.NoteObject((object) created, reader);
            message = created;
          }
          message.progress = reader.ReadInt32();
        }
      }
      else
      {
        if(message == null)
        {
          NetMsg.C2GSGetWeekdayProgressAwardData created = new NetMsg.C2GSGetWeekdayProgressAwardData();
          ProtoBuf.ProtoReader.NoteObject((object) created, reader);
          message = created;
        }
        NetMsg.C2GSGetWeekdayProgressAwardData target = message;
        string text = reader.ReadString();
        // A null string from the reader leaves activityid unchanged.
        if(text != null) target.activityid = text;
      }
    if(message == null)
    {
      NetMsg.C2GSGetWeekdayProgressAwardData created = new NetMsg.C2GSGetWeekdayProgressAwardData();
      ProtoBuf.ProtoReader.NoteObject((object) created, reader);
      message = created;
    }
    return message;
  }
  /// <summary>
  /// Has the same layout as C2GSApplyLogonAwardData, a single varint dbid in field 1, so the same
  /// bytes decode as either type depending on which Read is called.
  /// </summary>
  private static void Write(NetMsg.C2GSLoadLogonAwardData message, ProtoBuf.ProtoWriter writer)
  {
    if(((object)message).GetType() != typeof(NetMsg.C2GSLoadLogonAwardData)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(NetMsg.C2GSLoadLogonAwardData), ((object)message).GetType());
    int dbid = message.dbid;
    ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
    ProtoBuf.ProtoWriter.WriteInt32(dbid, writer);
    ProtoBuf.ProtoWriter.AppendExtensionData((ProtoBuf.IExtensible)message, writer);
  }
  /// <summary>
  /// Field 1 sets dbid and every other field is kept as extension data; the returned instance is
  /// never null.
  /// </summary>
  private static NetMsg.C2GSLoadLogonAwardData Read(NetMsg.C2GSLoadLogonAwardData message, ProtoBuf.ProtoReader reader)
  {
    int num;
    while((num = reader.ReadFieldHeader()) > 0)
      if(num != 1)
      {
        if(message == null)
        {
          NetMsg.C2GSLoadLogonAwardData created = new NetMsg.C2GSLoadLogonAwardData();
          ProtoBuf.ProtoReader.NoteObject((object) created, reader);
          message = created;
        }
        reader.AppendExtensionData((ProtoBuf.IExtensible) message);
      }
      else
      {
        if(message == null)
        {
          NetMsg.C2GSLoadLogonAwardData created = new NetMsg.C2GSLoadLogonAwardData();
          ProtoBuf.ProtoReader.NoteObject((object) created, reader);
          message = created;
        }
        message.dbid = reader.ReadInt32();
      }
    if(message == null)
    {
      NetMsg.C2GSLoadLogonAwardData created = new NetMsg.C2GSLoadLogonAwardData();
      ProtoBuf.ProtoReader.NoteObject((object) created, reader);
      message = created;
    }
    return message;
  }
  /// <summary>
  /// Encodes C2GSLoadMailData as a single always-present varint dbid in field 1, plus extension
  /// data.
  /// </summary>
  private static void Write(NetMsg.C2GSLoadMailData message, ProtoBuf.ProtoWriter writer)
  {
    if(((object)message).GetType() != typeof(NetMsg.C2GSLoadMailData)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(NetMsg.C2GSLoadMailData), ((object)message).GetType());
    int dbid = message.dbid;
    ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
    ProtoBuf.ProtoWriter.WriteInt32(dbid, writer);
    ProtoBuf.ProtoWriter.AppendExtensionData((ProtoBuf.IExtensible)message, writer);
  }
  /// <summary>
  /// The last field-1 value wins, and input without fields returns a default instance.
  /// </summary>
  private static NetMsg.C2GSLoadMailData Read(NetMsg.C2GSLoadMailData message, ProtoBuf.ProtoReader reader)
  {
    int num;
    while((num = reader.ReadFieldHeader()) > 0)
      if(num != 1)
      {
        if(message == null)
        {
          NetMsg.C2GSLoadMailData created = new NetMsg.C2GSLoadMailData();
          ProtoBuf.ProtoReader.NoteObject((object) created, reader);
          message = created;
        }
        reader.AppendExtensionData((ProtoBuf.IExtensible) message);
      }
      else
      {
        if(message == null)
        {
          NetMsg.C2GSLoadMailData created = new NetMsg.C2GSLoadMailData();
          ProtoBuf.ProtoReader.NoteObject((object) created, reader);
          message = created;
        }
        message.dbid = reader.ReadInt32();
      }
    if(message == null)
    {
      NetMsg.C2GSLoadMailData created = new NetMsg.C2GSLoadMailData();
      ProtoBuf.ProtoReader.NoteObject((object) created, reader);
      message = created;
    }
    return message;
  }
  /// <summary>
  /// Encodes C2GSLoginData with four fields in ascending number order: userid (1, string), os (2,
  /// varint), equipid (3, string), channel (4, string).
  /// </summary>
  private static void Write(NetMsg.C2GSLoginData message, ProtoBuf.ProtoWriter writer)
  {
    if(((object)message).GetType() != typeof(NetMsg.C2GSLoginData)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(NetMsg.C2GSLoginData), ((object)message).GetType());
    string userid = message.userid;
    if(userid != null)
    {
      ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
      ProtoBuf.ProtoWriter.WriteString(userid, writer);
    }
    // os is the only non-string field, and it is always written, even when 0. The three string
    // fields are skipped when null.
    int os = message.os;
    ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
    ProtoBuf.ProtoWriter.WriteInt32(os, writer);
    // equipid uses header 0x1A (field 3, wire type 2). A null value writes nothing, and on read
    // the target keeps its previous equipid.
    string equipid = message.equipid;
    if(equipid != null)
    {
      ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, writer);
      ProtoBuf.ProtoWriter.WriteString(equipid, writer);
    }
    // channel uses header 0x22 (field 4, wire type 2). It is written last among the known fields.
    string channel = message.channel;
    if(channel != null)
    {
      ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.String, writer);
      ProtoBuf.ProtoWriter.WriteString(channel, writer);
    }
    // Unknown fields go out after field 4, so field order in the output is always 1 to 4 followed
    // by extensions.
    ProtoBuf.ProtoWriter.AppendExtensionData((ProtoBuf.IExtensible)message, writer);
  }
  /// <summary>
  /// Decodes the four login fields through a four-level chain of field-number tests. Any number
  /// outside 1 to 4 is stored as extension data rather than rejected.
  /// </summary>
  private static NetMsg.C2GSLoginData Read(NetMsg.C2GSLoginData message, ProtoBuf.ProtoReader reader)
  {
    int num;
    while((num = reader.ReadFieldHeader()) > 0)
      if(num != 1)
      {
        if(num != 2)
        {
          if(num != 3)
          {
            // Reaching this test means the field number is not 1, 2 or 3. Only 4 maps to channel;
            // everything else is unknown.
            if(num != 4)
            {
              if(message == null)
              {
                NetMsg.C2GSLoginData created = new NetMsg.C2GSLoginData();
                ProtoBuf.ProtoReader.NoteObject((object) created, reader);
                message = created;
              }
              reader.AppendExtensionData((ProtoBuf.IExtensible) message);
            }
            else
            {
              if(message == null)
              {
                NetMsg.C2GSLoginData created = new NetMsg.C2GSLoginData();
                ProtoBuf.ProtoReader.NoteObject((object) created, reader);
                message = created;
              }
              NetMsg.C2GSLoginData target = message;
              string text = reader.ReadString();
              // As with the other strings, a null read leaves channel as it was on a merged
              // message.
              if(text != null) target.channel = text;
            }
          }
          else
          {
            if(message == null)
            {
              NetMsg.C2GSLoginData created = new NetMsg.C2GSLoginData();
              ProtoBuf.ProtoReader.NoteObject((object) created, reader);
              message = created;
            }
            NetMsg.C2GSLoginData target = message;
            string text = reader.ReadString();
            if(text != null) target.equipid = text;
          }
        }
        else
        {
          if(message == null)
          {
            NetMsg.C2GSLoginData created = new NetMsg.C2GSLoginData();
            ProtoBuf.ProtoReader.NoteObject((object) created, reader);
            message = created;
          }
          // os is read as a plain int32, so a negative value written as a ten-byte varint decodes
          // back to the same number.
          message.os = reader.ReadInt32();
        }
      }
      else
      {
        if(message == null)
        {
          NetMsg.C2GSLoginData created = new NetMsg.C2GSLoginData();
          ProtoBuf.ProtoReader.NoteObject((object) created, reader);
          message = created;
        }
        NetMsg.C2GSLoginData target = message;
        string text = reader.ReadString();
        if(text != null) target.userid = text;
      }
    // An empty login payload yields a C2GSLoginData with null strings and os 0, unless an existing
    // message was supplied.
    if(message == null)
    {
      NetMsg.C2GSLoginData created = new NetMsg.C2GSLoginData();
      ProtoBuf.ProtoReader.NoteObject((object) created, reader);
      message = created;
    }
    return message;
  }
  /// <summary>
  /// Encodes C2GSQueryWeekdayActivityData as a lone varint dbid in field 1.
  /// </summary>
  private static void Write(NetMsg.C2GSQueryWeekdayActivityData message, ProtoBuf.ProtoWriter writer)
  {
    if(((object)message).GetType() != typeof(NetMsg.C2GSQueryWeekdayActivityData)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(NetMsg.C2GSQueryWeekdayActivityData), ((object)message).GetType());
    int dbid = message.dbid;
    ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
    ProtoBuf.ProtoWriter.WriteInt32(dbid, writer);
    ProtoBuf.ProtoWriter.AppendExtensionData((ProtoBuf.IExtensible)message, writer);
  }
  /// <summary>
  /// Reads dbid from field 1 and routes any other field to extension data.
  /// </summary>
  private static NetMsg.C2GSQueryWeekdayActivityData Read(NetMsg.C2GSQueryWeekdayActivityData message, ProtoBuf.ProtoReader reader)
  {
    int num;
    while((num = reader.ReadFieldHeader()) > 0)
      if(num != 1)
      {
        if(message == null)
        {
          NetMsg.C2GSQueryWeekdayActivityData created = new NetMsg.C2GSQueryWeekdayActivityData();
          ProtoBuf.ProtoReader.NoteObject((object) created, reader);
          message = created;
        }
        reader.AppendExtensionData((ProtoBuf.IExtensible) message);
      }
      else
      {
        if(message == null)
        {
          NetMsg.C2GSQueryWeekdayActivityData created = new NetMsg.C2GSQueryWeekdayActivityData();
          ProtoBuf.ProtoReader.NoteObject((object) created, reader);
          message = created;
        }
        message.dbid = reader.ReadInt32();
      }
    if(message == null)
    {
      NetMsg.C2GSQueryWeekdayActivityData created = new NetMsg.C2GSQueryWeekdayActivityData();
      ProtoBuf.ProtoReader.NoteObject((object) created, reader);
      message = created;
    }
    return message;
  }
  /// <summary>
  /// Encodes C2GSQueryWeekdayPlayerInfoData with dbid first (field 1, varint) and activityid second
  /// (field 2, string, header 0x12), so the numeric field comes first here, unlike the
  /// activity-award and rank messages.
  /// </summary>
  private static void Write(NetMsg.C2GSQueryWeekdayPlayerInfoData message, ProtoBuf.ProtoWriter writer)
  {
    if(((object)message).GetType() != typeof(NetMsg.C2GSQueryWeekdayPlayerInfoData)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(NetMsg.C2GSQueryWeekdayPlayerInfoData), ((object)message).GetType());
    int dbid = message.dbid;
    ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
    ProtoBuf.ProtoWriter.WriteInt32(dbid, writer);
    // activityid is optional on the wire: with a null value the message carries only dbid and
    // extension data.
    string activityid = message.activityid;
    if(activityid != null)
    {
      ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
      ProtoBuf.ProtoWriter.WriteString(activityid, writer);
    }
    ProtoBuf.ProtoWriter.AppendExtensionData((ProtoBuf.IExtensible)message, writer);
  }
  /// <summary>
  /// Field 1 is dbid (int32) and field 2 is activityid (string). Reading a different type's bytes
  /// with the same field numbers would misinterpret the wire types, so the caller must pick the
  /// Read method that matches the writer.
  /// </summary>
  private static NetMsg.C2GSQueryWeekdayPlayerInfoData Read(NetMsg.C2GSQueryWeekdayPlayerInfoData message, ProtoBuf.ProtoReader reader)
  {
    int num;
    while((num = reader.ReadFieldHeader()) > 0)
      if(num != 1)
      {
        if(num != 2)
        {
          if(message == null)
          {
            NetMsg.C2GSQueryWeekdayPlayerInfoData created = new NetMsg.C2GSQueryWeekdayPlayerInfoData();
            ProtoBuf.ProtoReader.NoteObject((object) created, reader);
            message = created;
          }
          reader.AppendExtensionData((ProtoBuf.IExtensible) message);
        }
        else
        {
          if(message == null)
          {
            NetMsg.C2GSQueryWeekdayPlayerInfoData created = new NetMsg.C2GSQueryWeekdayPlayerInfoData();
            ProtoBuf.ProtoReader.NoteObject((object) created, reader);
            message = created;
          }
          NetMsg.C2GSQueryWeekdayPlayerInfoData target = message;
          string text = reader.ReadString();
          if(text != null) target.activityid = text;
        }
      }
      else
      {
        if(message == null)
        {
          NetMsg.C2GSQueryWeekdayPlayerInfoData created = new NetMsg.C2GSQueryWeekdayPlayerInfoData();
          ProtoBuf.ProtoReader.NoteObject((object) created, reader);
          message = created;
        }
        // dbid is assigned on every occurrence of field 1, so the last one in the input wins.
        message.dbid = reader.ReadInt32();
      }
    if(message == null)
    {
      NetMsg.C2GSQueryWeekdayPlayerInfoData created = new NetMsg.C2GSQueryWeekdayPlayerInfoData();
      ProtoBuf.ProtoReader.NoteObject((object) created, reader);
      message = created;
    }
    return message;
  }
  /// <summary>
  /// Encodes C2GSQueryWeekdayRankData: activityid as string field 1 when not null, then acttype as
  /// varint field 2, which is always written.
  /// </summary>
  private static void Write(NetMsg.C2GSQueryWeekdayRankData message, ProtoBuf.ProtoWriter writer)
  {
    if(((object)message).GetType() != typeof(NetMsg.C2GSQueryWeekdayRankData)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(NetMsg.C2GSQueryWeekdayRankData), ((object)message).GetType());
    string activityid = message.activityid;
    if(activityid != null)
    {
      ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
      ProtoBuf.ProtoWriter.WriteString(activityid, writer);
    }
    // acttype has header 0x10, so acttype = 2 produces bytes 10 02 after the optional activityid.
    int acttype = message.acttype;
    ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
    ProtoBuf.ProtoWriter.WriteInt32(acttype, writer);
    // Unrecognized fields held on the message are appended after acttype, matching the layout of
    // the other Write methods.
    ProtoBuf.ProtoWriter.AppendExtensionData((ProtoBuf.IExtensible)message, writer);
  }
}
