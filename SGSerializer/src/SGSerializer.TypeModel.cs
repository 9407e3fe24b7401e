/*
 * Converts the message-type enum and the login-return record to and from the protobuf wire format,
 * and routes the model's serialize and deserialize calls by an integer key to typed Write and Read
 * overloads. GetKeyImpl maps a runtime type to its key through the knownTypes lookup, and
 * Serialize and Deserialize then switch on that same key, so the three must agree. The enum
 * travels as a fixed table of wire numbers, matched case by case between its Write and Read. The
 * login-return record is written field by field and read back by a loop over field headers, with
 * unknown fields kept as extension data.
 */
using NetMsg;
public sealed partial class SGSerializer : ProtoBuf.Meta.TypeModel
{
    /// <summary>
    /// Writes the enum as field 1 with varint wire type, translating each named member to a fixed
    /// wire number instead of using the enum's own numeric value. Each case here must have a
    /// partner in Read with the same number, or a written value will not read back: C2GS_SAVE_ITEM
    /// goes out as 156, and Read turns 156 back into C2GS_SAVE_ITEM.
    /// </summary>
    private static void Write(NetMsg.MsgType value, ProtoBuf.ProtoWriter dest)
    {
        // The field header is emitted before the switch picks a number, so a listed member, even
        // INVALID_MSG, produces a header followed by its number.
        ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
        switch (value)
        {
            // Wire numbers 0 to 127 fit in one varint byte, while larger ones such as 156 or 10003
            // take two.
            case MsgType.INVALID_MSG:
                ProtoBuf.ProtoWriter.WriteInt32(0, dest);
                break;
            case MsgType.C2GS_CHANGE_CHAR_NAME:
                ProtoBuf.ProtoWriter.WriteInt32(1, dest);
                break;
            case MsgType.GS2C_CHANGE_CHAR_NAME_RETURN:
                ProtoBuf.ProtoWriter.WriteInt32(2, dest);
                break;
            case MsgType.C2GS_SYNC_CLIENT_INFO:
                // The table is not contiguous: after 2 it jumps to 6, so 3 to 5 have no member,
                // cannot be written, and are rejected by Read.
                ProtoBuf.ProtoWriter.WriteInt32(6, dest);
                break;
            case MsgType.C2GS_LOAD_MAIL:
                // Wire numbers run in blocks with gaps between them: 100 to 106, 110 to 116, 120
                // to 135, then 140, 145, 150 to 156, 160 to 166 and 10000 to 10003; a new member
                // needs an unused number and matching cases both here and in Read.
                ProtoBuf.ProtoWriter.WriteInt32(100, dest);
                break;
            case MsgType.GS2C_LOAD_MAIL_RETURN:
                ProtoBuf.ProtoWriter.WriteInt32(101, dest);
                break;
            case MsgType.C2GS_GET_MAIL:
                ProtoBuf.ProtoWriter.WriteInt32(102, dest);
                break;
            case MsgType.GS2C_GET_MAIL_RETURN:
                ProtoBuf.ProtoWriter.WriteInt32(103, dest);
                break;
            case MsgType.C2GS_TASK_SUBMIT:
                ProtoBuf.ProtoWriter.WriteInt32(104, dest);
                break;
            case MsgType.GS2C_TASK_SUBMIT_RETURN:
                ProtoBuf.ProtoWriter.WriteInt32(105, dest);
                break;
            case MsgType.GS2C_RUNGOLD_MODIFY:
                ProtoBuf.ProtoWriter.WriteInt32(106, dest);
                break;
            case MsgType.C2GS_BUY_ITEM_NOTIFY:
                ProtoBuf.ProtoWriter.WriteInt32(110, dest);
                break;
            case MsgType.C2GS_UNLICK_ROLE_NOTIFY:
                ProtoBuf.ProtoWriter.WriteInt32(111, dest);
                break;
            case MsgType.C2GS_UNLICK_TREASURE_NOTIFY:
                ProtoBuf.ProtoWriter.WriteInt32(112, dest);
                break;
            case MsgType.C2GS_COUSUME_ITEM_NOTIFY:
                ProtoBuf.ProtoWriter.WriteInt32(113, dest);
                break;
            case MsgType.C2GS_RUNONCE_METER_NOTIFY:
                ProtoBuf.ProtoWriter.WriteInt32(114, dest);
                break;
            case MsgType.C2GS_RUNONCE_GOLD_NOTIFY:
                ProtoBuf.ProtoWriter.WriteInt32(115, dest);
                break;
            case MsgType.C2GS_RUNONCE_SCORE_NOTIFY:
                ProtoBuf.ProtoWriter.WriteInt32(116, dest);
                break;
            case MsgType.C2GS_LOAD_LOGON_AWARD:
                ProtoBuf.ProtoWriter.WriteInt32(120, dest);
                break;
            case MsgType.GS2C_LOAD_LOGON_AWARD_RETURN:
                ProtoBuf.ProtoWriter.WriteInt32(121, dest);
                break;
            case MsgType.C2GS_APPLY_LOGON_AWARD:
                ProtoBuf.ProtoWriter.WriteInt32(122, dest);
                break;
            case MsgType.GS2C_APPLY_LOGON_AWARD_RETURN:
                ProtoBuf.ProtoWriter.WriteInt32(123, dest);
                break;
            case MsgType.GS2C_SENDNOTICE:
                ProtoBuf.ProtoWriter.WriteInt32(124, dest);
                break;
            case MsgType.GS2C_ACTIVITYFULFILL:
                ProtoBuf.ProtoWriter.WriteInt32(125, dest);
                break;
            case MsgType.C2GS_QUERY_WEEKDAY_ACTIVITY:
                ProtoBuf.ProtoWriter.WriteInt32(126, dest);
                break;
            case MsgType.GS2C_QUERY_WEEKDAY_ACTIVITY_RETURN:
                ProtoBuf.ProtoWriter.WriteInt32(127, dest);
                break;
            case MsgType.C2GS_SUBMIT_WEEKDAY_DATA:
                ProtoBuf.ProtoWriter.WriteInt32(128, dest);
                break;
            case MsgType.C2GS_QUERY_WEEKDAY_RANK:
                ProtoBuf.ProtoWriter.WriteInt32(129, dest);
                break;
            case MsgType.GS2C_QUERY_WEEKDAY_RANK_RETURN:
                ProtoBuf.ProtoWriter.WriteInt32(130, dest);
                break;
            case MsgType.GS2C_MYWEEKDAY_DATA_NOTIFY:
                ProtoBuf.ProtoWriter.WriteInt32(131, dest);
                break;
            case MsgType.GS2C_WEEKDAY_FULLFILL_NOTIFY:
                ProtoBuf.ProtoWriter.WriteInt32(132, dest);
                break;
            case MsgType.C2GS_QUERY_WEEKDAY_PLAYER_INFO:
                ProtoBuf.ProtoWriter.WriteInt32(133, dest);
                break;
            case MsgType.GS2C_QUERY_WEEKDAY_PLAYER_INFO_RETURN:
                ProtoBuf.ProtoWriter.WriteInt32(134, dest);
                break;
            case MsgType.GS2C_WEEKDAY_LOAD_UP_ONE_VALUE:
                ProtoBuf.ProtoWriter.WriteInt32(135, dest);
                break;
            case MsgType.C2GS_SHARE_NOTIFY:
                ProtoBuf.ProtoWriter.WriteInt32(140, dest);
                break;
            case MsgType.GS2C_SYSTEM_NOTICE_NOTIFY:
                ProtoBuf.ProtoWriter.WriteInt32(145, dest);
                break;
            case MsgType.C2GS_SAVE_CHARINFO:
                ProtoBuf.ProtoWriter.WriteInt32(150, dest);
                break;
            case MsgType.C2GS_SAVE_ACHIEVEMENTINFO:
                ProtoBuf.ProtoWriter.WriteInt32(151, dest);
                break;
            case MsgType.C2GS_SAVE_BUYROLEINFO:
                ProtoBuf.ProtoWriter.WriteInt32(152, dest);
                break;
            case MsgType.C2GS_SAVE_SCENEINFO:
                ProtoBuf.ProtoWriter.WriteInt32(153, dest);
                break;
            case MsgType.C2GS_SAVE_SHOPITEMINFO:
                ProtoBuf.ProtoWriter.WriteInt32(154, dest);
                break;
            case MsgType.C2GS_SAVE_TREASUREINFO:
                ProtoBuf.ProtoWriter.WriteInt32(155, dest);
                break;
            case MsgType.C2GS_SAVE_ITEM:
                ProtoBuf.ProtoWriter.WriteInt32(156, dest);
                break;
            case MsgType.GS2C_SYNC_CHARINFO:
                ProtoBuf.ProtoWriter.WriteInt32(160, dest);
                break;
            case MsgType.GS2C_SYNC_ACHIEVEMENTINFO:
                ProtoBuf.ProtoWriter.WriteInt32(161, dest);
                break;
            case MsgType.GS2C_SYNC_BUYROLEINFO:
                ProtoBuf.ProtoWriter.WriteInt32(162, dest);
                break;
            case MsgType.GS2C_SYNC_SCENEINFO:
                ProtoBuf.ProtoWriter.WriteInt32(163, dest);
                break;
            case MsgType.GS2C_SYNC_SHOPITEMINFO:
                ProtoBuf.ProtoWriter.WriteInt32(164, dest);
                break;
            case MsgType.GS2C_SYNC_TREASUREINFO:
                ProtoBuf.ProtoWriter.WriteInt32(165, dest);
                break;
            case MsgType.GS2C_SYNC_ITEM:
                ProtoBuf.ProtoWriter.WriteInt32(166, dest);
                break;
            case MsgType.PLAYER_MSG_END:
                // PLAYER_MSG_END and the three members after it use numbers from 10000 upward, far
                // above the 166 of the last block.
                ProtoBuf.ProtoWriter.WriteInt32(10000, dest);
                break;
            case MsgType.CONNECT_KEEP_ALIVE:
                ProtoBuf.ProtoWriter.WriteInt32(10001, dest);
                break;
            case MsgType.C2GS_USER_LOGIN:
                ProtoBuf.ProtoWriter.WriteInt32(10002, dest);
                break;
            case MsgType.GS2C_USER_LOGIN_RETURN:
                ProtoBuf.ProtoWriter.WriteInt32(10003, dest);
                break;
            // An enum value with no case, such as an integer cast to MsgType that names no member,
            // reaches ThrowEnumException instead of being written as a number.
            default:
                ProtoBuf.ProtoWriter.ThrowEnumException(dest, value);
                break;
        }
    }
    /// <summary>
    /// Reads one varint from the current position and maps it back through the same table Write
    /// uses; no field header is read here, so the reader must already sit on the value. An input of
    /// 10002 returns C2GS_USER_LOGIN, while 3 or 107 reaches the default branch.
    /// </summary>
    private static NetMsg.MsgType Read(NetMsg.MsgType value, ProtoBuf.ProtoReader source)
    {
        // Starting from the enum default keeps result definitely assigned on every path, the
        // default branch included.
        NetMsg.MsgType result = default(NetMsg.MsgType);
        // A negative or out-of-table number still decodes as an int here but matches no case
        // below.
        int num = source.ReadInt32();
        switch (num)
        {
            case 0:
                result = NetMsg.MsgType.INVALID_MSG;
                break;
            case 1:
                result = NetMsg.MsgType.C2GS_CHANGE_CHAR_NAME;
                break;
            case 2:
                result = NetMsg.MsgType.GS2C_CHANGE_CHAR_NAME_RETURN;
                break;
            case 6:
                result = NetMsg.MsgType.C2GS_SYNC_CLIENT_INFO;
                break;
            case 100:
                result = NetMsg.MsgType.C2GS_LOAD_MAIL;
                break;
            case 101:
                result = NetMsg.MsgType.GS2C_LOAD_MAIL_RETURN;
                break;
            case 102:
                result = NetMsg.MsgType.C2GS_GET_MAIL;
                break;
            case 103:
                result = NetMsg.MsgType.GS2C_GET_MAIL_RETURN;
                break;
            case 104:
                result = NetMsg.MsgType.C2GS_TASK_SUBMIT;
                break;
            case 105:
                result = NetMsg.MsgType.GS2C_TASK_SUBMIT_RETURN;
                break;
            case 106:
                result = NetMsg.MsgType.GS2C_RUNGOLD_MODIFY;
                break;
            case 110:
                result = NetMsg.MsgType.C2GS_BUY_ITEM_NOTIFY;
                break;
            case 111:
                result = NetMsg.MsgType.C2GS_UNLICK_ROLE_NOTIFY;
                break;
            case 112:
                result = NetMsg.MsgType.C2GS_UNLICK_TREASURE_NOTIFY;
                break;
            case 113:
                result = NetMsg.MsgType.C2GS_COUSUME_ITEM_NOTIFY;
                break;
            case 114:
                result = NetMsg.MsgType.C2GS_RUNONCE_METER_NOTIFY;
                break;
            case 115:
                result = NetMsg.MsgType.C2GS_RUNONCE_GOLD_NOTIFY;
                break;
            case 116:
                result = NetMsg.MsgType.C2GS_RUNONCE_SCORE_NOTIFY;
                break;
            case 120:
                result = NetMsg.MsgType.C2GS_LOAD_LOGON_AWARD;
                break;
            case 121:
                result = NetMsg.MsgType.GS2C_LOAD_LOGON_AWARD_RETURN;
                break;
            case 122:
                result = NetMsg.MsgType.C2GS_APPLY_LOGON_AWARD;
                break;
            case 123:
                result = NetMsg.MsgType.GS2C_APPLY_LOGON_AWARD_RETURN;
                break;
            case 124:
                result = NetMsg.MsgType.GS2C_SENDNOTICE;
                break;
            case 125:
                result = NetMsg.MsgType.GS2C_ACTIVITYFULFILL;
                break;
            case 126:
                result = NetMsg.MsgType.C2GS_QUERY_WEEKDAY_ACTIVITY;
                break;
            case 127:
                result = NetMsg.MsgType.GS2C_QUERY_WEEKDAY_ACTIVITY_RETURN;
                break;
            case 128:
                result = NetMsg.MsgType.C2GS_SUBMIT_WEEKDAY_DATA;
                break;
            case 129:
                result = NetMsg.MsgType.C2GS_QUERY_WEEKDAY_RANK;
                break;
            case 130:
                result = NetMsg.MsgType.GS2C_QUERY_WEEKDAY_RANK_RETURN;
                break;
            case 131:
                result = NetMsg.MsgType.GS2C_MYWEEKDAY_DATA_NOTIFY;
                break;
            case 132:
                result = NetMsg.MsgType.GS2C_WEEKDAY_FULLFILL_NOTIFY;
                break;
            case 133:
                result = NetMsg.MsgType.C2GS_QUERY_WEEKDAY_PLAYER_INFO;
                break;
            case 134:
                result = NetMsg.MsgType.GS2C_QUERY_WEEKDAY_PLAYER_INFO_RETURN;
                break;
            case 135:
                result = NetMsg.MsgType.GS2C_WEEKDAY_LOAD_UP_ONE_VALUE;
                break;
            case 140:
                result = NetMsg.MsgType.C2GS_SHARE_NOTIFY;
                break;
            case 145:
                result = NetMsg.MsgType.GS2C_SYSTEM_NOTICE_NOTIFY;
                break;
            case 150:
                result = NetMsg.MsgType.C2GS_SAVE_CHARINFO;
                break;
            case 151:
                result = NetMsg.MsgType.C2GS_SAVE_ACHIEVEMENTINFO;
                break;
            case 152:
                result = NetMsg.MsgType.C2GS_SAVE_BUYROLEINFO;
                break;
            case 153:
                result = NetMsg.MsgType.C2GS_SAVE_SCENEINFO;
                break;
            case 154:
                result = NetMsg.MsgType.C2GS_SAVE_SHOPITEMINFO;
                break;
            case 155:
                result = NetMsg.MsgType.C2GS_SAVE_TREASUREINFO;
                break;
            case 156:
                result = NetMsg.MsgType.C2GS_SAVE_ITEM;
                break;
            case 160:
                result = NetMsg.MsgType.GS2C_SYNC_CHARINFO;
                break;
            case 161:
                result = NetMsg.MsgType.GS2C_SYNC_ACHIEVEMENTINFO;
                break;
            case 162:
                result = NetMsg.MsgType.GS2C_SYNC_BUYROLEINFO;
                break;
            case 163:
                result = NetMsg.MsgType.GS2C_SYNC_SCENEINFO;
                break;
            case 164:
                result = NetMsg.MsgType.GS2C_SYNC_SHOPITEMINFO;
                break;
            case 165:
                result = NetMsg.MsgType.GS2C_SYNC_TREASUREINFO;
                break;
            case 166:
                result = NetMsg.MsgType.GS2C_SYNC_ITEM;
                break;
            // These four cases must stay in step with the last four cases of Write, which emit the
            // same numbers 10000 to 10003.
            case 10000:
                result = NetMsg.MsgType.PLAYER_MSG_END;
                break;
            case 10001:
                result = NetMsg.MsgType.CONNECT_KEEP_ALIVE;
                break;
            case 10002:
                result = NetMsg.MsgType.C2GS_USER_LOGIN;
                break;
            case 10003:
                result = NetMsg.MsgType.GS2C_USER_LOGIN_RETURN;
                break;
            // A value from a peer with a newer table lands here and throws instead of falling back
            // to INVALID_MSG.
            default:
                source.ThrowEnumException(typeof(NetMsg.MsgType), num);
                break;
        }
        // Only one case runs per call, so result holds the member for the single number just read.
        return result;
    }
    /// <summary>
    /// Writes the login-return record as up to two protobuf fields followed by any stored extension
    /// data.
    /// </summary>
    private static void Write(NetMsg.S2CLoginReturnData obj, ProtoBuf.ProtoWriter writer)
    {
        // The runtime type is compared for equality, not assignability, so only an object whose
        // type is exactly S2CLoginReturnData passes; a derived instance goes to
        // ThrowUnexpectedSubtype instead of being written in the base shape.
        if (obj.GetType() != typeof(NetMsg.S2CLoginReturnData)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(NetMsg.S2CLoginReturnData), obj.GetType());
        // userid is optional on the wire: a null string writes nothing, and on reading, the
        // target's userid is then left as it was. An empty string is not null and goes out as
        // field 1 with length 0.
        if ((obj.userid) != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(obj.userid, writer);
        }
        {
            // dbid has no default check, so it is written every time, even when 0; a record with
            // userid null and dbid 0 still yields field 2 with value 0. As a protobuf int32
            // varint, a negative dbid takes ten bytes.
            int val = obj.dbid;
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(val, writer);
        }
        // Unknown fields that Read stored on the object are written back after the known ones, so
        // a record passed on by this side keeps fields it has no members for.
        ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
    }
    /// <summary>
    /// Reads fields until ReadFieldHeader returns 0, which marks the end of the message, and merges
    /// them into obj. A passed-in obj is updated in place; when obj is null, a new instance is made
    /// on the first field or, for an empty message, after the loop, so a normal return always
    /// carries a non-null object.
    /// </summary>
    private static NetMsg.S2CLoginReturnData Read(NetMsg.S2CLoginReturnData obj, ProtoBuf.ProtoReader reader)
    {
        int fieldNumber;
        // Fields may arrive in any order and may repeat; each pass handles one header, so for a
        // repeated field 2 the last value wins.
        while ((fieldNumber = reader.ReadFieldHeader()) > 0)
        {
            switch (fieldNumber)
            {
                case 1:
                    {
                        // Creation waits until a field arrives; the same block is repeated in each
                        // case and after the loop so obj is set before any member is touched.
                        if (obj == null)
                        {
                            NetMsg.S2CLoginReturnData ___obj = new NetMsg.S2CLoginReturnData();
                            // The new instance is registered with the reader before its members
                            // are filled, so the reader knows which object is being built.
                            ProtoBuf.ProtoReader.NoteObject(___obj, reader);
                            obj = ___obj;
                        }
                        // __obj is only another reference to obj; assigning through it changes the
                        // same instance that is returned.
                        NetMsg.S2CLoginReturnData __obj = obj;
                        {
                            string tmp = reader.ReadString();
                            // A null string from the reader leaves userid unchanged, so merging
                            // into an existing object keeps its earlier value in that case.
                            if (tmp != null) __obj.userid = tmp;
                        }
                    }
                    break;
                case 2:
                    {
                        if (obj == null)
                        {
                            NetMsg.S2CLoginReturnData ___obj = new NetMsg.S2CLoginReturnData();
                            ProtoBuf.ProtoReader.NoteObject(___obj, reader);
                            obj = ___obj;
                        }
                        // dbid takes whatever ReadInt32 decodes with no range check, and a later
                        // field 2 replaces an earlier one.
                        obj.dbid = reader.ReadInt32();
                    }
                    break;
                // An unknown field number is not dropped: it is copied into the object's extension
                // store, which Write emits again after the known fields.
                default:
                    if (obj == null)
                    {
                        NetMsg.S2CLoginReturnData ___obj = new NetMsg.S2CLoginReturnData();
                        ProtoBuf.ProtoReader.NoteObject(___obj, reader);
                        obj = ___obj;
                    }
                    reader.AppendExtensionData(obj);
                    break;
            }
        }
        // Reached when no field at all was read and no object was passed in; an empty message
        // therefore gives a new instance with members at their defaults rather than null.
        if (obj == null)
        {
            NetMsg.S2CLoginReturnData ___obj = new NetMsg.S2CLoginReturnData();
            ProtoBuf.ProtoReader.NoteObject(___obj, reader);
            obj = ___obj;
        }
        return obj;
    }
    /// <summary>
    /// Maps a runtime type to the integer key that Serialize and Deserialize switch on. A type not
    /// found in knownTypes gives -1, which tells the base model this type has no key here.
    /// </summary>
    protected override int GetKeyImpl(System.Type type)
    {
        int key;
        if (knownTypes.TryGetValue(type, out key))
        {
            return key;
        }
        return -1;
    }
    /// <summary>
    /// Casts value to the type owning key and calls its Write overload. The 56 keys, 0 to 55, run
    /// in ordinal order of the type names, from the C2GS types through ConnectionKeepAliveData and
    /// the GS2C types to MsgHeaderData, MsgType and S2CLoginReturnData; pairing a key with the
    /// wrong type makes the cast throw InvalidCastException.
    /// </summary>
    protected override void Serialize(int key, object value, ProtoBuf.ProtoWriter dest)
    {
        switch (key)
        {
            case 0:
                // The cast fixes which Write overload is bound at compile time, independent of any
                // later change to value's runtime type.
                Write((NetMsg.C2GSApplyLogonAwardData)value, dest);
                break;
            case 1:
                Write((NetMsg.C2GSBuyItemNotifyData)value, dest);
                break;
            case 2:
                Write((NetMsg.C2GSChangeCharNameData)value, dest);
                break;
            case 3:
                Write((NetMsg.C2GSConsumeItemNotifyData)value, dest);
                break;
            case 4:
                Write((NetMsg.C2GSGetMailData)value, dest);
                break;
            case 5:
                Write((NetMsg.C2GSGetWeekdayProgressAwardData)value, dest);
                break;
            case 6:
                Write((NetMsg.C2GSLoadLogonAwardData)value, dest);
                break;
            case 7:
                Write((NetMsg.C2GSLoadMailData)value, dest);
                break;
            case 8:
                Write((NetMsg.C2GSLoginData)value, dest);
                break;
            case 9:
                Write((NetMsg.C2GSQueryWeekdayActivityData)value, dest);
                break;
            case 10:
                Write((NetMsg.C2GSQueryWeekdayPlayerInfoData)value, dest);
                break;
            case 11:
                Write((NetMsg.C2GSQueryWeekdayRankData)value, dest);
                break;
            case 12:
                Write((NetMsg.C2GSRunGoldOnceNotifyData)value, dest);
                break;
            case 13:
                Write((NetMsg.C2GSRunMeterOnceNotifyData)value, dest);
                break;
            case 14:
                Write((NetMsg.C2GSRunScoreOnceNotifyData)value, dest);
                break;
            case 15:
                Write((NetMsg.C2GSSaveAchievementInfoData)value, dest);
                break;
            case 16:
                Write((NetMsg.C2GSSaveBuyRoleInfoData)value, dest);
                break;
            case 17:
                Write((NetMsg.C2GSSaveCharInfoData)value, dest);
                break;
            case 18:
                Write((NetMsg.C2GSSaveItemData)value, dest);
                break;
            case 19:
                Write((NetMsg.C2GSSaveSceneInfoData)value, dest);
                break;
            case 20:
                Write((NetMsg.C2GSSaveShopItemInfoData)value, dest);
                break;
            case 21:
                Write((NetMsg.C2GSSaveTreasureInfoData)value, dest);
                break;
            case 22:
                Write((NetMsg.C2GSShareNotifyData)value, dest);
                break;
            case 23:
                Write((NetMsg.C2GSSubmitWeekdayData)value, dest);
                break;
            case 24:
                Write((NetMsg.C2GSSyncClientInfoData)value, dest);
                break;
            case 25:
                Write((NetMsg.C2GSTaskSubmitData)value, dest);
                break;
            case 26:
                Write((NetMsg.C2GSUnlockCharacterNotifyData)value, dest);
                break;
            case 27:
                Write((NetMsg.C2GSUnlockTreasureNotifyData)value, dest);
                break;
            case 28:
                Write((NetMsg.ConnectionKeepAliveData)value, dest);
                break;
            case 29:
                Write((NetMsg.GS2CActivityFulfillData)value, dest);
                break;
            case 30:
                Write((NetMsg.GS2CApplyLogonAwardReturnData)value, dest);
                break;
            case 31:
                Write((NetMsg.GS2CChangeCharNameData)value, dest);
                break;
            case 32:
                Write((NetMsg.GS2CGetMailReturnData)value, dest);
                break;
            case 33:
                Write((NetMsg.GS2CGetWeekdayProgressAwardReturnData)value, dest);
                break;
            case 34:
                Write((NetMsg.GS2CLoadLogonAwardReturnData)value, dest);
                break;
            case 35:
                Write((NetMsg.GS2CLoadMailReturnData)value, dest);
                break;
            case 36:
                Write((NetMsg.GS2CLoadWeekdayUpperValueReturnData)value, dest);
                break;
            case 37:
                Write((NetMsg.GS2CMyWeekdayDataNotifyData)value, dest);
                break;
            case 38:
                Write((NetMsg.GS2CQueryWeekdayActivityReturnData)value, dest);
                break;
            case 39:
                Write((NetMsg.GS2CQueryWeekdayPlayerInfoReturnData)value, dest);
                break;
            case 40:
                Write((NetMsg.GS2CQueryWeekdayRankReturnData)value, dest);
                break;
            case 41:
                Write((NetMsg.GS2CRunGoldModifyData)value, dest);
                break;
            case 42:
                Write((NetMsg.GS2CSendNoticeData)value, dest);
                break;
            case 43:
                Write((NetMsg.GS2CSyncAchievementInfoData)value, dest);
                break;
            case 44:
                Write((NetMsg.GS2CSyncBuyRoleInfoData)value, dest);
                break;
            case 45:
                Write((NetMsg.GS2CSyncCharInfoData)value, dest);
                break;
            case 46:
                Write((NetMsg.GS2CSyncItemData)value, dest);
                break;
            case 47:
                Write((NetMsg.GS2CSyncSceneInfoData)value, dest);
                break;
            case 48:
                Write((NetMsg.GS2CSyncShopItemInfoData)value, dest);
                break;
            case 49:
                Write((NetMsg.GS2CSyncTreasureInfoData)value, dest);
                break;
            case 50:
                Write((NetMsg.GS2CSystemNoticeNotifyData)value, dest);
                break;
            case 51:
                Write((NetMsg.GS2CTaskSubmitReturnData)value, dest);
                break;
            case 52:
                Write((NetMsg.GS2CWeekdayActivityFulfillData)value, dest);
                break;
            case 53:
                Write((NetMsg.MsgHeaderData)value, dest);
                break;
            case 54:
                // The cast unboxes value, which must hold a MsgType; null cannot be unboxed to
                // this value type.
                Write((NetMsg.MsgType)value, dest);
                break;
            case 55:
                // Key 55 reaches the Write above, whose own exact-type check also rejects
                // subclasses.
                Write((NetMsg.S2CLoginReturnData)value, dest);
                break;
            // An unlisted key writes nothing and raises no error, so the output simply lacks that
            // object.
            default:
                break;
        }
    }
    /// <summary>
    /// Mirrors Serialize: the same 56 keys select a Read overload, passing value as the object to
    /// merge into, which may be null, and returning whatever that Read produced, boxed when it is
    /// the enum.
    /// </summary>
    protected override object Deserialize(int key, object value, ProtoBuf.ProtoReader source)
    {
        switch (key)
        {
            case 0:
                return Read((NetMsg.C2GSApplyLogonAwardData)value, source);
            case 1:
                return Read((NetMsg.C2GSBuyItemNotifyData)value, source);
            case 2:
                return Read((NetMsg.C2GSChangeCharNameData)value, source);
            case 3:
                return Read((NetMsg.C2GSConsumeItemNotifyData)value, source);
            case 4:
                return Read((NetMsg.C2GSGetMailData)value, source);
            case 5:
                return Read((NetMsg.C2GSGetWeekdayProgressAwardData)value, source);
            case 6:
                return Read((NetMsg.C2GSLoadLogonAwardData)value, source);
            case 7:
                return Read((NetMsg.C2GSLoadMailData)value, source);
            case 8:
                return Read((NetMsg.C2GSLoginData)value, source);
            case 9:
                return Read((NetMsg.C2GSQueryWeekdayActivityData)value, source);
            case 10:
                return Read((NetMsg.C2GSQueryWeekdayPlayerInfoData)value, source);
            case 11:
                return Read((NetMsg.C2GSQueryWeekdayRankData)value, source);
            case 12:
                return Read((NetMsg.C2GSRunGoldOnceNotifyData)value, source);
            case 13:
                return Read((NetMsg.C2GSRunMeterOnceNotifyData)value, source);
            case 14:
                return Read((NetMsg.C2GSRunScoreOnceNotifyData)value, source);
            case 15:
                return Read((NetMsg.C2GSSaveAchievementInfoData)value, source);
            case 16:
                return Read((NetMsg.C2GSSaveBuyRoleInfoData)value, source);
            case 17:
                return Read((NetMsg.C2GSSaveCharInfoData)value, source);
            case 18:
                return Read((NetMsg.C2GSSaveItemData)value, source);
            case 19:
                return Read((NetMsg.C2GSSaveSceneInfoData)value, source);
            case 20:
                return Read((NetMsg.C2GSSaveShopItemInfoData)value, source);
            case 21:
                return Read((NetMsg.C2GSSaveTreasureInfoData)value, source);
            case 22:
                return Read((NetMsg.C2GSShareNotifyData)value, source);
            case 23:
                return Read((NetMsg.C2GSSubmitWeekdayData)value, source);
            case 24:
                return Read((NetMsg.C2GSSyncClientInfoData)value, source);
            case 25:
                return Read((NetMsg.C2GSTaskSubmitData)value, source);
            case 26:
                return Read((NetMsg.C2GSUnlockCharacterNotifyData)value, source);
            case 27:
                return Read((NetMsg.C2GSUnlockTreasureNotifyData)value, source);
            case 28:
                return Read((NetMsg.ConnectionKeepAliveData)value, source);
            case 29:
                return Read((NetMsg.GS2CActivityFulfillData)value, source);
            case 30:
                return Read((NetMsg.GS2CApplyLogonAwardReturnData)value, source);
            case 31:
                return Read((NetMsg.GS2CChangeCharNameData)value, source);
            case 32:
                return Read((NetMsg.GS2CGetMailReturnData)value, source);
            case 33:
                return Read((NetMsg.GS2CGetWeekdayProgressAwardReturnData)value, source);
            case 34:
                return Read((NetMsg.GS2CLoadLogonAwardReturnData)value, source);
            case 35:
                return Read((NetMsg.GS2CLoadMailReturnData)value, source);
            case 36:
                return Read((NetMsg.GS2CLoadWeekdayUpperValueReturnData)value, source);
            case 37:
                return Read((NetMsg.GS2CMyWeekdayDataNotifyData)value, source);
            case 38:
                return Read((NetMsg.GS2CQueryWeekdayActivityReturnData)value, source);
            case 39:
                return Read((NetMsg.GS2CQueryWeekdayPlayerInfoReturnData)value, source);
            case 40:
                return Read((NetMsg.GS2CQueryWeekdayRankReturnData)value, source);
            case 41:
                return Read((NetMsg.GS2CRunGoldModifyData)value, source);
            case 42:
                return Read((NetMsg.GS2CSendNoticeData)value, source);
            case 43:
                return Read((NetMsg.GS2CSyncAchievementInfoData)value, source);
            case 44:
                return Read((NetMsg.GS2CSyncBuyRoleInfoData)value, source);
            case 45:
                return Read((NetMsg.GS2CSyncCharInfoData)value, source);
            case 46:
                return Read((NetMsg.GS2CSyncItemData)value, source);
            case 47:
                return Read((NetMsg.GS2CSyncSceneInfoData)value, source);
            case 48:
                return Read((NetMsg.GS2CSyncShopItemInfoData)value, source);
            case 49:
                return Read((NetMsg.GS2CSyncTreasureInfoData)value, source);
            case 50:
                return Read((NetMsg.GS2CSystemNoticeNotifyData)value, source);
            case 51:
                return Read((NetMsg.GS2CTaskSubmitReturnData)value, source);
            case 52:
                return Read((NetMsg.GS2CWeekdayActivityFulfillData)value, source);
            case 53:
                return Read((NetMsg.MsgHeaderData)value, source);
            case 54:
                // Key 54 goes through ReadBoxedMsgType rather than a direct cast, because unboxing
                // a null object to the value type MsgType would throw.
                return ReadBoxedMsgType(value, source);
            case 55:
                // A null value arrives as null, and Read then builds a fresh S2CLoginReturnData; a
                // non-null value is filled in place.
                return Read((NetMsg.S2CLoginReturnData)value, source);
            default:
                // Unknown keys return null rather than throwing.
                return null;
        }
    }
    /// <summary>
    /// Unboxes value when one is given and otherwise supplies default(MsgType), then returns Read's
    /// enum result boxed as an object for Deserialize.
    /// </summary>
    internal static object ReadBoxedMsgType(object value, ProtoBuf.ProtoReader source)
    {
        if (value != null)
        {
            return Read((NetMsg.MsgType)value, source);
        }
        // With no existing value the enum default is passed in; the number decoded from the stream
        // alone decides which member comes back.
        return Read(default(NetMsg.MsgType), source);
    }
}
