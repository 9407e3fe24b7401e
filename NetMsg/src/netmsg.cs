/*
 * Defines protobuf-net contracts for a message protocol: a header of three fixed-width ints, an
 * enum of numeric message type codes, and a two-field login return payload. Both classes keep any
 * unrecognised wire fields in a lazily created extension object, so those fields survive a
 * read-then-write round trip. The header encodes every field at fixed width, which keeps its
 * serialized size independent of the values. The payload uses the variable-length string and
 * varint encodings instead.
 */
using System;
using System.Net.Sockets;
using ProtoBuf;

namespace NetMsg
{
    #region MsgHeaderData

    /// <summary>
    /// Header contract of three required ints. With no extension data it serializes to 15 bytes
    /// whatever the values. Each field costs one tag byte (0x0D, 0x15 and 0x1D for fields 1 to 3)
    /// plus four little-endian value bytes.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"MsgHeaderData")]
    public class MsgHeaderData : global::ProtoBuf.IExtensible
    {
        private int _msg_type;
        /// <summary>
        /// FixedSize writes fixed32, so msg_type 10001 (0x2711) goes out as 0D 11 27 00 00. A
        /// negative value also takes four bytes, not the ten a plain varint would need.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"msg_type", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        public int msg_type
        {
            get { return _msg_type; }
            set { _msg_type = value; }
        }
        private int _msg_size;
        /// <summary>
        /// IsRequired makes protobuf-net write a zero msg_size instead of omitting it as a default.
        /// Omitting it would shrink the header and break its fixed 15-byte length.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"msg_size", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        public int msg_size
        {
            get { return _msg_size; }
            set { _msg_size = value; }
        }
        private int _msg_stamp;
        /// <summary>
        /// Encoded like the other two fields, so any int, negatives included, still fits in the
        /// same five bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"msg_stamp", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        public int msg_stamp
        {
            get { return _msg_stamp; }
            set { _msg_stamp = value; }
        }

        /// <summary>
        /// Holds wire fields whose numbers match no ProtoMember. It stays null until such data is
        /// read or an extension is requested with createIfMissing set.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            // Returns the existing store, or when createIfMissing is true creates one and assigns
            // it back through the ref. With false it can return null.
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    #endregion
    #region MsgType

    /// <summary>
    /// Message type codes, mostly C2GS and GS2C names in the 1 to 166 range bracketed by the BEGIN
    /// and END markers. The keep-alive and login codes sit above the END marker at 10001 to 10003.
    /// Many requests have a return code one higher, e.g. C2GS_LOAD_MAIL 100 and
    /// GS2C_LOAD_MAIL_RETURN 101.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"MsgType")]
    public enum MsgType
    {
        [global::ProtoBuf.ProtoEnum(Name = @"INVALID_MSG", Value = 0)]
        INVALID_MSG = 0,
        /// <summary>
        /// PLAYER_MSG_BEGIN and C2GS_CHANGE_CHAR_NAME share value 1, so they compare equal and are
        /// identical on the wire. Enum.ToString or Enum.GetName for 1 may return either name.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"PLAYER_MSG_BEGIN", Value = 1)]
        PLAYER_MSG_BEGIN = 1,
        [global::ProtoBuf.ProtoEnum(Name = @"C2GS_CHANGE_CHAR_NAME", Value = 1)]
        C2GS_CHANGE_CHAR_NAME = 1,
        [global::ProtoBuf.ProtoEnum(Name = @"GS2C_CHANGE_CHAR_NAME_RETURN", Value = 2)]
        GS2C_CHANGE_CHAR_NAME_RETURN = 2,
        /// <summary>
        /// Values 3 to 5 are unassigned, as are the other gaps in the list, e.g. 107 to 109 and 117
        /// to 119.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"C2GS_SYNC_CLIENT_INFO", Value = 6)]
        C2GS_SYNC_CLIENT_INFO = 6,
        [global::ProtoBuf.ProtoEnum(Name = @"C2GS_LOAD_MAIL", Value = 100)]
        C2GS_LOAD_MAIL = 100,
        [global::ProtoBuf.ProtoEnum(Name = @"GS2C_LOAD_MAIL_RETURN", Value = 101)]
        GS2C_LOAD_MAIL_RETURN = 101,
        [global::ProtoBuf.ProtoEnum(Name = @"C2GS_GET_MAIL", Value = 102)]
        C2GS_GET_MAIL = 102,
        [global::ProtoBuf.ProtoEnum(Name = @"GS2C_GET_MAIL_RETURN", Value = 103)]
        GS2C_GET_MAIL_RETURN = 103,
        [global::ProtoBuf.ProtoEnum(Name = @"C2GS_TASK_SUBMIT", Value = 104)]
        C2GS_TASK_SUBMIT = 104,
        [global::ProtoBuf.ProtoEnum(Name = @"GS2C_TASK_SUBMIT_RETURN", Value = 105)]
        GS2C_TASK_SUBMIT_RETURN = 105,
        [global::ProtoBuf.ProtoEnum(Name = @"GS2C_RUNGOLD_MODIFY", Value = 106)]
        GS2C_RUNGOLD_MODIFY = 106,
        [global::ProtoBuf.ProtoEnum(Name = @"C2GS_BUY_ITEM_NOTIFY", Value = 110)]
        C2GS_BUY_ITEM_NOTIFY = 110,
        [global::ProtoBuf.ProtoEnum(Name = @"C2GS_UNLICK_ROLE_NOTIFY", Value = 111)]
        C2GS_UNLICK_ROLE_NOTIFY = 111,
        [global::ProtoBuf.ProtoEnum(Name = @"C2GS_UNLICK_TREASURE_NOTIFY", Value = 112)]
        C2GS_UNLICK_TREASURE_NOTIFY = 112,
        [global::ProtoBuf.ProtoEnum(Name = @"C2GS_COUSUME_ITEM_NOTIFY", Value = 113)]
        C2GS_COUSUME_ITEM_NOTIFY = 113,
        [global::ProtoBuf.ProtoEnum(Name = @"C2GS_RUNONCE_METER_NOTIFY", Value = 114)]
        C2GS_RUNONCE_METER_NOTIFY = 114,
        [global::ProtoBuf.ProtoEnum(Name = @"C2GS_RUNONCE_GOLD_NOTIFY", Value = 115)]
        C2GS_RUNONCE_GOLD_NOTIFY = 115,
        [global::ProtoBuf.ProtoEnum(Name = @"C2GS_RUNONCE_SCORE_NOTIFY", Value = 116)]
        C2GS_RUNONCE_SCORE_NOTIFY = 116,
        [global::ProtoBuf.ProtoEnum(Name = @"C2GS_LOAD_LOGON_AWARD", Value = 120)]
        C2GS_LOAD_LOGON_AWARD = 120,
        [global::ProtoBuf.ProtoEnum(Name = @"GS2C_LOAD_LOGON_AWARD_RETURN", Value = 121)]
        GS2C_LOAD_LOGON_AWARD_RETURN = 121,
        [global::ProtoBuf.ProtoEnum(Name = @"C2GS_APPLY_LOGON_AWARD", Value = 122)]
        C2GS_APPLY_LOGON_AWARD = 122,
        [global::ProtoBuf.ProtoEnum(Name = @"GS2C_APPLY_LOGON_AWARD_RETURN", Value = 123)]
        GS2C_APPLY_LOGON_AWARD_RETURN = 123,
        [global::ProtoBuf.ProtoEnum(Name = @"GS2C_SENDNOTICE", Value = 124)]
        GS2C_SENDNOTICE = 124,
        [global::ProtoBuf.ProtoEnum(Name = @"GS2C_ACTIVITYFULFILL", Value = 125)]
        GS2C_ACTIVITYFULFILL = 125,
        [global::ProtoBuf.ProtoEnum(Name = @"C2GS_QUERY_WEEKDAY_ACTIVITY", Value = 126)]
        C2GS_QUERY_WEEKDAY_ACTIVITY = 126,
        [global::ProtoBuf.ProtoEnum(Name = @"GS2C_QUERY_WEEKDAY_ACTIVITY_RETURN", Value = 127)]
        GS2C_QUERY_WEEKDAY_ACTIVITY_RETURN = 127,
        [global::ProtoBuf.ProtoEnum(Name = @"C2GS_SUBMIT_WEEKDAY_DATA", Value = 128)]
        C2GS_SUBMIT_WEEKDAY_DATA = 128,
        [global::ProtoBuf.ProtoEnum(Name = @"C2GS_QUERY_WEEKDAY_RANK", Value = 129)]
        C2GS_QUERY_WEEKDAY_RANK = 129,
        [global::ProtoBuf.ProtoEnum(Name = @"GS2C_QUERY_WEEKDAY_RANK_RETURN", Value = 130)]
        GS2C_QUERY_WEEKDAY_RANK_RETURN = 130,
        [global::ProtoBuf.ProtoEnum(Name = @"GS2C_MYWEEKDAY_DATA_NOTIFY", Value = 131)]
        GS2C_MYWEEKDAY_DATA_NOTIFY = 131,
        [global::ProtoBuf.ProtoEnum(Name = @"GS2C_WEEKDAY_FULLFILL_NOTIFY", Value = 132)]
        GS2C_WEEKDAY_FULLFILL_NOTIFY = 132,
        [global::ProtoBuf.ProtoEnum(Name = @"C2GS_QUERY_WEEKDAY_PLAYER_INFO", Value = 133)]
        C2GS_QUERY_WEEKDAY_PLAYER_INFO = 133,
        [global::ProtoBuf.ProtoEnum(Name = @"GS2C_QUERY_WEEKDAY_PLAYER_INFO_RETURN", Value = 134)]
        GS2C_QUERY_WEEKDAY_PLAYER_INFO_RETURN = 134,
        [global::ProtoBuf.ProtoEnum(Name = @"GS2C_WEEKDAY_LOAD_UP_ONE_VALUE", Value = 135)]
        GS2C_WEEKDAY_LOAD_UP_ONE_VALUE = 135,
        [global::ProtoBuf.ProtoEnum(Name = @"C2GS_SHARE_NOTIFY", Value = 140)]
        C2GS_SHARE_NOTIFY = 140,
        [global::ProtoBuf.ProtoEnum(Name = @"GS2C_SYSTEM_NOTICE_NOTIFY", Value = 145)]
        GS2C_SYSTEM_NOTICE_NOTIFY = 145,
        [global::ProtoBuf.ProtoEnum(Name = @"C2GS_SAVE_CHARINFO", Value = 150)]
        C2GS_SAVE_CHARINFO = 150,
        [global::ProtoBuf.ProtoEnum(Name = @"C2GS_SAVE_ACHIEVEMENTINFO", Value = 151)]
        C2GS_SAVE_ACHIEVEMENTINFO = 151,
        [global::ProtoBuf.ProtoEnum(Name = @"C2GS_SAVE_BUYROLEINFO", Value = 152)]
        C2GS_SAVE_BUYROLEINFO = 152,
        [global::ProtoBuf.ProtoEnum(Name = @"C2GS_SAVE_SCENEINFO", Value = 153)]
        C2GS_SAVE_SCENEINFO = 153,
        [global::ProtoBuf.ProtoEnum(Name = @"C2GS_SAVE_SHOPITEMINFO", Value = 154)]
        C2GS_SAVE_SHOPITEMINFO = 154,
        [global::ProtoBuf.ProtoEnum(Name = @"C2GS_SAVE_TREASUREINFO", Value = 155)]
        C2GS_SAVE_TREASUREINFO = 155,
        [global::ProtoBuf.ProtoEnum(Name = @"C2GS_SAVE_ITEM", Value = 156)]
        C2GS_SAVE_ITEM = 156,
        [global::ProtoBuf.ProtoEnum(Name = @"GS2C_SYNC_CHARINFO", Value = 160)]
        GS2C_SYNC_CHARINFO = 160,
        [global::ProtoBuf.ProtoEnum(Name = @"GS2C_SYNC_ACHIEVEMENTINFO", Value = 161)]
        GS2C_SYNC_ACHIEVEMENTINFO = 161,
        [global::ProtoBuf.ProtoEnum(Name = @"GS2C_SYNC_BUYROLEINFO", Value = 162)]
        GS2C_SYNC_BUYROLEINFO = 162,
        [global::ProtoBuf.ProtoEnum(Name = @"GS2C_SYNC_SCENEINFO", Value = 163)]
        GS2C_SYNC_SCENEINFO = 163,
        [global::ProtoBuf.ProtoEnum(Name = @"GS2C_SYNC_SHOPITEMINFO", Value = 164)]
        GS2C_SYNC_SHOPITEMINFO = 164,
        [global::ProtoBuf.ProtoEnum(Name = @"GS2C_SYNC_TREASUREINFO", Value = 165)]
        GS2C_SYNC_TREASUREINFO = 165,
        [global::ProtoBuf.ProtoEnum(Name = @"GS2C_SYNC_ITEM", Value = 166)]
        GS2C_SYNC_ITEM = 166,
        /// <summary>
        /// Marker for the top of the player range; every named code below it is at most 166, so 167
        /// to 9999 are unused.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"PLAYER_MSG_END", Value = 10000)]
        PLAYER_MSG_END = 10000,
        /// <summary>
        /// First code above the END marker, so it falls outside the BEGIN to END range.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"CONNECT_KEEP_ALIVE", Value = 10001)]
        CONNECT_KEEP_ALIVE = 10001,
        [global::ProtoBuf.ProtoEnum(Name = @"C2GS_USER_LOGIN", Value = 10002)]
        C2GS_USER_LOGIN = 10002,
        [global::ProtoBuf.ProtoEnum(Name = @"GS2C_USER_LOGIN_RETURN", Value = 10003)]
        GS2C_USER_LOGIN_RETURN = 10003
    }

    #endregion
    #region S2CLoginReturnData

    /// <summary>
    /// Login return contract with two required fields: a length-prefixed string and a varint int.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"S2CLoginReturnData")]
    public class S2CLoginReturnData : global::ProtoBuf.IExtensible
    {
        private string _userid;
        /// <summary>
        /// Written as tag 0x0A, then the UTF-8 byte length as a varint, then the bytes. For
        /// example, "ab" becomes 0A 02 61 62, and multi-byte characters count by bytes, not chars.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"userid", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string userid
        {
            get { return _userid; }
            set { _userid = value; }
        }
        private int _dbid;
        /// <summary>
        /// TwosComplement is a plain varint, so dbid 300 encodes as tag 0x10 then AC 02. A negative
        /// dbid is sign-extended to 64 bits and takes ten value bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"dbid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int dbid
        {
            get { return _dbid; }
            set { _dbid = value; }
        }

        /// <summary>
        /// Same lazy unknown-field store as in MsgHeaderData, kept per instance.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            // Delegates to Extensible.GetExtensionObject, which may create the store and assign it
            // through the ref when createIfMissing is true.
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    #endregion
}
