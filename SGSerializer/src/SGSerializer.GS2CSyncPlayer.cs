/*
 * Reads and writes protobuf wire data for several server-to-client message types as static members
 * of a protobuf-net TypeModel, with one Read and one Write per type where shown. Each Write checks
 * the exact runtime type, then emits fields in ascending field-number order. Integer fields are
 * always written, string fields only when non-null, and any extension data held on the instance
 * goes last. Each Read loops over field headers until the reader reports none left, creating the
 * target object the first time it needs one and registering it with the reader. It stores known
 * fields by number and copies unknown ones into the instance's extension data, so a Read never
 * returns null and unknown fields survive a Read followed by a Write.
 */
using ProtoBuf;
using ProtoBuf.Meta;
using System;

    #region ProtoGen Auto Code =======
    public sealed partial class SGSerializer : TypeModel
    {
        #region GS2CRunGoldModifyData

        /// <summary>
        /// Decodes a gold-modify message into instance, or into a new object when instance is null.
        /// Fields absent from the stream keep whatever value instance already had, so passing an
        /// existing object merges into it. Fields 1, 2 and 3 are varint integers stored in param,
        /// oldvalue and newvalue. If a number appears twice, the later occurrence wins because each
        /// one assigns again.
        /// </summary>
        private static NetMsg.GS2CRunGoldModifyData Read(NetMsg.GS2CRunGoldModifyData instance, ProtoReader source)
        {
            int num;
            // ReadFieldHeader gives the next field number, and zero or less once the message ends,
            // which stops the loop. Order in the stream does not matter, since each branch is
            // chosen by the number alone.
            while ((num = source.ReadFieldHeader()) > 0)
            {
                if (num == 1)
                {
                    // The object is created only when first needed, so a caller-supplied instance
                    // is filled in place and never replaced.
                    if (instance == null)
                    {
                        NetMsg.GS2CRunGoldModifyData item = new NetMsg.GS2CRunGoldModifyData();
                        // NoteObject registers the new object with the reader before any field is
                        // stored on it, so the reader's record of objects matches the one this
                        // method returns.
                        ProtoReader.NoteObject(item, source);
                        instance = item;
                    }
                    // ReadInt32 decodes a varint, so a value of 300 arrives as the two bytes 0xAC
                    // 0x02 and is stored as 300.
                    instance.param = source.ReadInt32();
                    continue;
                }
                if (num == 2)
                {
                    if (instance == null)
                    {
                        NetMsg.GS2CRunGoldModifyData ret2 = new NetMsg.GS2CRunGoldModifyData();
                        ProtoReader.NoteObject(ret2, source);
                        instance = ret2;
                    }
                    instance.oldvalue = source.ReadInt32();
                    continue;
                }
                if (num == 3)
                {
                    if (instance == null)
                    {
                        NetMsg.GS2CRunGoldModifyData ret3 = new NetMsg.GS2CRunGoldModifyData();
                        ProtoReader.NoteObject(ret3, source);
                        instance = ret3;
                    }
                    instance.newvalue = source.ReadInt32();
                    continue;
                }
                // Any field number other than 1, 2 or 3 lands here. Instead of being dropped, its
                // raw data is copied into the instance's extension data, which is why an instance
                // must exist before the call.
                if (instance == null)
                {
                    NetMsg.GS2CRunGoldModifyData ret4 = new NetMsg.GS2CRunGoldModifyData();
                    ProtoReader.NoteObject(ret4, source);
                    instance = ret4;
                }
                source.AppendExtensionData(instance);
            }
            // An empty message with no fields at all reaches this point with instance still null.
            // Creating a default object here means callers always get a non-null result, with
            // every integer at its default of zero.
            if (instance == null)
            {
                NetMsg.GS2CRunGoldModifyData ret5 = new NetMsg.GS2CRunGoldModifyData();
                ProtoReader.NoteObject(ret5, source);
                instance = ret5;
            }
            return instance;
        }
        #endregion
        #region GS2CSendNoticeData

        /// <summary>
        /// Encodes a notice message. instance must not be null, because GetType on a null reference
        /// throws before anything is written.
        /// </summary>
        private static void Write(NetMsg.GS2CSendNoticeData instance, ProtoWriter dest)
        {
            Type type = instance.GetType();
            // Only the exact type is accepted. A derived object could carry members this writer
            // never emits, so ThrowUnexpectedSubtype stops it rather than letting a partial
            // message be written.
            if (type != typeof(NetMsg.GS2CSendNoticeData))
            {
                TypeModel.ThrowUnexpectedSubtype(typeof(NetMsg.GS2CSendNoticeData), type);
            }
            int totalcount = instance.totalcount;
            // Integer fields are written even when zero. Field 1 holding 5 becomes the header byte
            // 0x08, which is 1 shifted left 3 with wire type 0, followed by 0x05. A negative value
            // takes ten bytes as a varint.
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
            ProtoWriter.WriteInt32(totalcount, dest);
            int curindex = instance.curindex;
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
            ProtoWriter.WriteInt32(curindex, dest);
            string activityid = instance.activityid;
            // A null string is skipped entirely, so a reader sees field 3 as absent. An empty
            // string is different: it is written with a zero length.
            if (activityid != null)
            {
                // Field 3 with wire type String gives the header byte 0x1A, which is (3 << 3) | 2,
                // followed by a varint length and the UTF-8 bytes.
                ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
                ProtoWriter.WriteString(activityid, dest);
            }
            int acttype = instance.acttype;
            ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
            ProtoWriter.WriteInt32(acttype, dest);
            string title = instance.title;
            if (title != null)
            {
                ProtoWriter.WriteFieldHeader(5, WireType.String, dest);
                ProtoWriter.WriteString(title, dest);
            }
            // noticetext, like title and sendtime, follows the same rule: left out of the output
            // when null and written length-prefixed otherwise.
            string noticetext = instance.noticetext;
            if (noticetext != null)
            {
                ProtoWriter.WriteFieldHeader(6, WireType.String, dest);
                ProtoWriter.WriteString(noticetext, dest);
            }
            string sendtime = instance.sendtime;
            if (sendtime != null)
            {
                ProtoWriter.WriteFieldHeader(7, WireType.String, dest);
                ProtoWriter.WriteString(sendtime, dest);
            }
            // Written last, after every known field, so unknown fields captured by an earlier Read
            // are sent back out and the message round-trips. The numbers 1 to 7 above must stay in
            // step with the Read below.
            ProtoWriter.AppendExtensionData(instance, dest);
        }

        /// <summary>
        /// Mirrors the Write above: the same numbers map to the same members, with 1, 2 and 4 read
        /// as integers and 3, 5, 6 and 7 read as strings.
        /// </summary>
        private static NetMsg.GS2CSendNoticeData Read(NetMsg.GS2CSendNoticeData instance, ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                if (num == 1)
                {
                    if (instance == null)
                    {
                        NetMsg.GS2CSendNoticeData item = new NetMsg.GS2CSendNoticeData();
                        ProtoReader.NoteObject(item, source);
                        instance = item;
                    }
                    instance.totalcount = source.ReadInt32();
                    continue;
                }
                if (num == 2)
                {
                    if (instance == null)
                    {
                        NetMsg.GS2CSendNoticeData ret2 = new NetMsg.GS2CSendNoticeData();
                        ProtoReader.NoteObject(ret2, source);
                        instance = ret2;
                    }
                    instance.curindex = source.ReadInt32();
                    continue;
                }
                if (num == 3)
                {
                    if (instance == null)
                    {
                        NetMsg.GS2CSendNoticeData ret3 = new NetMsg.GS2CSendNoticeData();
                        ProtoReader.NoteObject(ret3, source);
                        instance = ret3;
                    }
                    // data is only a second reference to instance, so assigning through it changes
                    // the same object that is returned.
                    NetMsg.GS2CSendNoticeData data = instance;
                    string str = source.ReadString();
                    // The member is assigned only for a non-null result. A null from the reader
                    // leaves the earlier value in place, so a merge target's text is not cleared.
                    if (str != null)
                    {
                        data.activityid = str;
                    }
                    continue;
                }
                if (num == 4)
                {
                    if (instance == null)
                    {
                        NetMsg.GS2CSendNoticeData ret5 = new NetMsg.GS2CSendNoticeData();
                        ProtoReader.NoteObject(ret5, source);
                        instance = ret5;
                    }
                    instance.acttype = source.ReadInt32();
                    continue;
                }
                if (num == 5)
                {
                    if (instance == null)
                    {
                        NetMsg.GS2CSendNoticeData ret6 = new NetMsg.GS2CSendNoticeData();
                        ProtoReader.NoteObject(ret6, source);
                        instance = ret6;
                    }
                    NetMsg.GS2CSendNoticeData data2 = instance;
                    string str2 = source.ReadString();
                    if (str2 != null)
                    {
                        data2.title = str2;
                    }
                    continue;
                }
                if (num == 6)
                {
                    if (instance == null)
                    {
                        NetMsg.GS2CSendNoticeData ret7 = new NetMsg.GS2CSendNoticeData();
                        ProtoReader.NoteObject(ret7, source);
                        instance = ret7;
                    }
                    NetMsg.GS2CSendNoticeData data3 = instance;
                    string str3 = source.ReadString();
                    if (str3 != null)
                    {
                        data3.noticetext = str3;
                    }
                    continue;
                }
                if (num == 7)
                {
                    if (instance == null)
                    {
                        NetMsg.GS2CSendNoticeData ret8 = new NetMsg.GS2CSendNoticeData();
                        ProtoReader.NoteObject(ret8, source);
                        instance = ret8;
                    }
                    NetMsg.GS2CSendNoticeData data4 = instance;
                    string str4 = source.ReadString();
                    if (str4 != null)
                    {
                        data4.sendtime = str4;
                    }
                    continue;
                }
                // Field numbers outside 1 to 7 fall through every check above and are kept as
                // extension data on the instance.
                if (instance == null)
                {
                    NetMsg.GS2CSendNoticeData ret9 = new NetMsg.GS2CSendNoticeData();
                    ProtoReader.NoteObject(ret9, source);
                    instance = ret9;
                }
                source.AppendExtensionData(instance);
            }
            // For a zero-length message, this is the only place the object is created, so the
            // caller still receives an instance with its members at their defaults.
            if (instance == null)
            {
                NetMsg.GS2CSendNoticeData ret10 = new NetMsg.GS2CSendNoticeData();
                ProtoReader.NoteObject(ret10, source);
                instance = ret10;
            }
            return instance;
        }
        #endregion
        #region GS2CSyncAchievementInfoData

        /// <summary>
        /// Encodes achievement info with eight fields. Fields 3 and 7 are the only strings, so they
        /// are the only ones that can be absent from the output.
        /// </summary>
        private static void Write(NetMsg.GS2CSyncAchievementInfoData instance, ProtoWriter dest)
        {
            Type type = instance.GetType();
            if (type != typeof(NetMsg.GS2CSyncAchievementInfoData))
            {
                TypeModel.ThrowUnexpectedSubtype(typeof(NetMsg.GS2CSyncAchievementInfoData), type);
            }
            // The member is spelled TotalCount while the next one is curIndex. The wire only
            // carries the numbers 1 and 2, so renaming a member leaves the bytes unchanged, but
            // renumbering breaks every existing reader.
            int totalCount = instance.TotalCount;
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
            ProtoWriter.WriteInt32(totalCount, dest);
            int curIndex = instance.curIndex;
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
            ProtoWriter.WriteInt32(curIndex, dest);
            string achievementID = instance.AchievementID;
            if (achievementID != null)
            {
                ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
                ProtoWriter.WriteString(achievementID, dest);
            }
            int curProgress = instance.curProgress;
            ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
            ProtoWriter.WriteInt32(curProgress, dest);
            int totalProgress = instance.totalProgress;
            ProtoWriter.WriteFieldHeader(5, WireType.Variant, dest);
            ProtoWriter.WriteInt32(totalProgress, dest);
            // isget is written as a varint integer, like the other counters, not as a bool field.
            int isget = instance.isget;
            ProtoWriter.WriteFieldHeader(6, WireType.Variant, dest);
            ProtoWriter.WriteInt32(isget, dest);
            string savetime = instance.savetime;
            if (savetime != null)
            {
                ProtoWriter.WriteFieldHeader(7, WireType.String, dest);
                ProtoWriter.WriteString(savetime, dest);
            }
            // Field 8 gives the header byte 0x40, which is (8 << 3) | 0. It is written after
            // savetime because writing follows field numbers in ascending order, though the Read
            // accepts them in any order.
            int version = instance.version;
            ProtoWriter.WriteFieldHeader(8, WireType.Variant, dest);
            ProtoWriter.WriteInt32(version, dest);
            // Any extension data stored by a previous Read on this object is re-emitted after the
            // eight known fields.
            ProtoWriter.AppendExtensionData(instance, dest);
        }

        /// <summary>
        /// Reads fields 1 to 8 back into the members the Write above takes them from. On a repeated
        /// field, the last value seen is kept.
        /// </summary>
        private static NetMsg.GS2CSyncAchievementInfoData Read(NetMsg.GS2CSyncAchievementInfoData instance, ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                if (num == 1)
                {
                    if (instance == null)
                    {
                        NetMsg.GS2CSyncAchievementInfoData item = new NetMsg.GS2CSyncAchievementInfoData();
                        ProtoReader.NoteObject(item, source);
                        instance = item;
                    }
                    instance.TotalCount = source.ReadInt32();
                    continue;
                }
                if (num == 2)
                {
                    if (instance == null)
                    {
                        NetMsg.GS2CSyncAchievementInfoData ret2 = new NetMsg.GS2CSyncAchievementInfoData();
                        ProtoReader.NoteObject(ret2, source);
                        instance = ret2;
                    }
                    instance.curIndex = source.ReadInt32();
                    continue;
                }
                if (num == 3)
                {
                    if (instance == null)
                    {
                        NetMsg.GS2CSyncAchievementInfoData ret3 = new NetMsg.GS2CSyncAchievementInfoData();
                        ProtoReader.NoteObject(ret3, source);
                        instance = ret3;
                    }
                    // The string goes through a second reference so the null check can guard the
                    // assignment without touching the member when the reader returns nothing.
                    NetMsg.GS2CSyncAchievementInfoData data = instance;
                    string str = source.ReadString();
                    if (str != null)
                    {
                        data.AchievementID = str;
                    }
                    continue;
                }
                if (num == 4)
                {
                    if (instance == null)
                    {
                        NetMsg.GS2CSyncAchievementInfoData ret5 = new NetMsg.GS2CSyncAchievementInfoData();
                        ProtoReader.NoteObject(ret5, source);
                        instance = ret5;
                    }
                    instance.curProgress = source.ReadInt32();
                    continue;
                }
                if (num == 5)
                {
                    if (instance == null)
                    {
                        NetMsg.GS2CSyncAchievementInfoData ret6 = new NetMsg.GS2CSyncAchievementInfoData();
                        ProtoReader.NoteObject(ret6, source);
                        instance = ret6;
                    }
                    instance.totalProgress = source.ReadInt32();
                    continue;
                }
                if (num == 6)
                {
                    if (instance == null)
                    {
                        NetMsg.GS2CSyncAchievementInfoData ret7 = new NetMsg.GS2CSyncAchievementInfoData();
                        ProtoReader.NoteObject(ret7, source);
                        instance = ret7;
                    }
                    instance.isget = source.ReadInt32();
                    continue;
                }
                if (num == 7)
                {
                    if (instance == null)
                    {
                        NetMsg.GS2CSyncAchievementInfoData ret8 = new NetMsg.GS2CSyncAchievementInfoData();
                        ProtoReader.NoteObject(ret8, source);
                        instance = ret8;
                    }
                    NetMsg.GS2CSyncAchievementInfoData data2 = instance;
                    string str2 = source.ReadString();
                    if (str2 != null)
                    {
                        data2.savetime = str2;
                    }
                    continue;
                }
                if (num == 8)
                {
                    if (instance == null)
                    {
                        NetMsg.GS2CSyncAchievementInfoData ret9 = new NetMsg.GS2CSyncAchievementInfoData();
                        ProtoReader.NoteObject(ret9, source);
                        instance = ret9;
                    }
                    instance.version = source.ReadInt32();
                    continue;
                }
                // Every number not handled above, including any above 8, is kept as extension data
                // rather than discarded.
                if (instance == null)
                {
                    NetMsg.GS2CSyncAchievementInfoData ret10 = new NetMsg.GS2CSyncAchievementInfoData();
                    ProtoReader.NoteObject(ret10, source);
                    instance = ret10;
                }
                source.AppendExtensionData(instance);
            }
            // Reached with null only when the stream held no fields, in which case a default
            // object is returned instead of null.
            if (instance == null)
            {
                NetMsg.GS2CSyncAchievementInfoData ret11 = new NetMsg.GS2CSyncAchievementInfoData();
                ProtoReader.NoteObject(ret11, source);
                instance = ret11;
            }
            return instance;
        }
        #endregion
        #region GS2CSyncBuyRoleInfoData

        /// <summary>
        /// Encodes a buy-role reply with four fields: the integer ret, the strings info and
        /// savetime, and the integer version.
        /// </summary>
        private static void Write(NetMsg.GS2CSyncBuyRoleInfoData instance, ProtoWriter dest)
        {
            Type type = instance.GetType();
            if (type != typeof(NetMsg.GS2CSyncBuyRoleInfoData))
            {
                TypeModel.ThrowUnexpectedSubtype(typeof(NetMsg.GS2CSyncBuyRoleInfoData), type);
            }
            // The local is named num while the member is ret. Only field number 1 ties this write
            // to the Read below.
            int num = instance.ret;
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
            ProtoWriter.WriteInt32(num, dest);
            string info = instance.info;
            // info is left out when null, so the receiving Read keeps whatever info its target
            // already held.
            if (info != null)
            {
                ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
                ProtoWriter.WriteString(info, dest);
            }
            string savetime = instance.savetime;
            if (savetime != null)
            {
                ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
                ProtoWriter.WriteString(savetime, dest);
            }
            int version = instance.version;
            ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
            ProtoWriter.WriteInt32(version, dest);
            // Extension data is appended after field 4, keeping unknown fields from an earlier
            // decode.
            ProtoWriter.AppendExtensionData(instance, dest);
        }

        /// <summary>
        /// Decodes the four fields of the buy-role reply. version at field 4 is read as a plain
        /// Int32, just as it was written.
        /// </summary>
        private static NetMsg.GS2CSyncBuyRoleInfoData Read(NetMsg.GS2CSyncBuyRoleInfoData instance, ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                if (num == 1)
                {
                    if (instance == null)
                    {
                        NetMsg.GS2CSyncBuyRoleInfoData item = new NetMsg.GS2CSyncBuyRoleInfoData();
                        ProtoReader.NoteObject(item, source);
                        instance = item;
                    }
                    instance.ret = source.ReadInt32();
                    continue;
                }
                if (num == 2)
                {
                    if (instance == null)
                    {
                        NetMsg.GS2CSyncBuyRoleInfoData ret2 = new NetMsg.GS2CSyncBuyRoleInfoData();
                        ProtoReader.NoteObject(ret2, source);
                        instance = ret2;
                    }
                    NetMsg.GS2CSyncBuyRoleInfoData data = instance;
                    string str = source.ReadString();
                    if (str != null)
                    {
                        data.info = str;
                    }
                    continue;
                }
                if (num == 3)
                {
                    if (instance == null)
                    {
                        NetMsg.GS2CSyncBuyRoleInfoData ret3 = new NetMsg.GS2CSyncBuyRoleInfoData();
                        ProtoReader.NoteObject(ret3, source);
                        instance = ret3;
                    }
                    NetMsg.GS2CSyncBuyRoleInfoData data2 = instance;
                    string str2 = source.ReadString();
                    if (str2 != null)
                    {
                        data2.savetime = str2;
                    }
                    continue;
                }
                if (num == 4)
                {
                    if (instance == null)
                    {
                        NetMsg.GS2CSyncBuyRoleInfoData ret5 = new NetMsg.GS2CSyncBuyRoleInfoData();
                        ProtoReader.NoteObject(ret5, source);
                        instance = ret5;
                    }
                    instance.version = source.ReadInt32();
                    continue;
                }
                // Numbers other than 1 to 4 end up here and are copied into extension data, so a
                // newer sender's extra fields are not lost if this object is written again.
                if (instance == null)
                {
                    NetMsg.GS2CSyncBuyRoleInfoData ret6 = new NetMsg.GS2CSyncBuyRoleInfoData();
                    ProtoReader.NoteObject(ret6, source);
                    instance = ret6;
                }
                source.AppendExtensionData(instance);
            }
            // An empty payload still yields a fresh object with ret and version at zero and both
            // strings at their defaults.
            if (instance == null)
            {
                NetMsg.GS2CSyncBuyRoleInfoData ret7 = new NetMsg.GS2CSyncBuyRoleInfoData();
                ProtoReader.NoteObject(ret7, source);
                instance = ret7;
            }
            return instance;
        }
        #endregion
        #region GS2CSyncCharInfoData

        /// <summary>
        /// Encodes the largest message here, with thirteen fields: eight integers, four strings,
        /// then version. Every field number fits in a one-byte header, since 13 shifted left 3 is
        /// 104, below 128.
        /// </summary>
        private static void Write(NetMsg.GS2CSyncCharInfoData instance, ProtoWriter dest)
        {
            Type type = instance.GetType();
            if (type != typeof(NetMsg.GS2CSyncCharInfoData))
            {
                TypeModel.ThrowUnexpectedSubtype(typeof(NetMsg.GS2CSyncCharInfoData), type);
            }
            // ret is field 1 and dbid field 2. Both are always present on the wire, even when
            // zero, because integer fields are never skipped here.
            int num = instance.ret;
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
            ProtoWriter.WriteInt32(num, dest);
            int dbid = instance.dbid;
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
            ProtoWriter.WriteInt32(dbid, dest);
            int level = instance.level;
            ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
            ProtoWriter.WriteInt32(level, dest);
            int exp = instance.exp;
            ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
            ProtoWriter.WriteInt32(exp, dest);
            int bestscore = instance.bestscore;
            ProtoWriter.WriteFieldHeader(5, WireType.Variant, dest);
            ProtoWriter.WriteInt32(bestscore, dest);
            int bestdistance = instance.bestdistance;
            ProtoWriter.WriteFieldHeader(6, WireType.Variant, dest);
            ProtoWriter.WriteInt32(bestdistance, dest);
            int gold = instance.gold;
            ProtoWriter.WriteFieldHeader(7, WireType.Variant, dest);
            ProtoWriter.WriteInt32(gold, dest);
            int diamond = instance.diamond;
            ProtoWriter.WriteFieldHeader(8, WireType.Variant, dest);
            ProtoWriter.WriteInt32(diamond, dest);
            // charname, curroleid, cursceneid and savetime are each left out when null. A receiver
            // that merges into an existing object therefore keeps its own earlier value for any of
            // them.
            string charname = instance.charname;
            if (charname != null)
            {
                ProtoWriter.WriteFieldHeader(9, WireType.String, dest);
                ProtoWriter.WriteString(charname, dest);
            }
            string curroleid = instance.curroleid;
            if (curroleid != null)
            {
                ProtoWriter.WriteFieldHeader(10, WireType.String, dest);
                ProtoWriter.WriteString(curroleid, dest);
            }
            string cursceneid = instance.cursceneid;
            if (cursceneid != null)
            {
                ProtoWriter.WriteFieldHeader(11, WireType.String, dest);
                ProtoWriter.WriteString(cursceneid, dest);
            }
            string savetime = instance.savetime;
            if (savetime != null)
            {
                ProtoWriter.WriteFieldHeader(12, WireType.String, dest);
                ProtoWriter.WriteString(savetime, dest);
            }
            // Field 13 gives the header byte 0x68, which is (13 << 3) | 0. It comes after the four
            // string fields because output follows ascending field numbers.
            int version = instance.version;
            ProtoWriter.WriteFieldHeader(13, WireType.Variant, dest);
            ProtoWriter.WriteInt32(version, dest);
            // Unknown fields collected by Read are appended after field 13.
            ProtoWriter.AppendExtensionData(instance, dest);
        }

        /// <summary>
        /// Decodes all thirteen fields. The number-to-member mapping must match the Write above one
        /// for one. Since eight of the integer fields share the same wire type, a swapped number
        /// would put values in the wrong member without any error.
        /// </summary>
        private static NetMsg.GS2CSyncCharInfoData Read(NetMsg.GS2CSyncCharInfoData instance, ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                if (num == 1)
                {
                    if (instance == null)
                    {
                        NetMsg.GS2CSyncCharInfoData item = new NetMsg.GS2CSyncCharInfoData();
                        ProtoReader.NoteObject(item, source);
                        instance = item;
                    }
                    // A repeated field 1 overwrites ret, so only the last occurrence in the stream
                    // counts.
                    instance.ret = source.ReadInt32();
                    continue;
                }
                if (num == 2)
                {
                    if (instance == null)
                    {
                        NetMsg.GS2CSyncCharInfoData ret2 = new NetMsg.GS2CSyncCharInfoData();
                        ProtoReader.NoteObject(ret2, source);
                        instance = ret2;
                    }
                    instance.dbid = source.ReadInt32();
                    continue;
                }
                if (num == 3)
                {
                    if (instance == null)
                    {
                        NetMsg.GS2CSyncCharInfoData ret3 = new NetMsg.GS2CSyncCharInfoData();
                        ProtoReader.NoteObject(ret3, source);
                        instance = ret3;
                    }
                    instance.level = source.ReadInt32();
                    continue;
                }
                if (num == 4)
                {
                    if (instance == null)
                    {
                        NetMsg.GS2CSyncCharInfoData ret5 = new NetMsg.GS2CSyncCharInfoData();
                        ProtoReader.NoteObject(ret5, source);
                        instance = ret5;
                    }
                    instance.exp = source.ReadInt32();
                    continue;
                }
                if (num == 5)
                {
                    if (instance == null)
                    {
                        NetMsg.GS2CSyncCharInfoData ret6 = new NetMsg.GS2CSyncCharInfoData();
                        ProtoReader.NoteObject(ret6, source);
                        instance = ret6;
                    }
                    instance.bestscore = source.ReadInt32();
                    continue;
                }
                if (num == 6)
                {
                    if (instance == null)
                    {
                        NetMsg.GS2CSyncCharInfoData ret7 = new NetMsg.GS2CSyncCharInfoData();
                        ProtoReader.NoteObject(ret7, source);
                        instance = ret7;
                    }
                    instance.bestdistance = source.ReadInt32();
                    continue;
                }
                if (num == 7)
                {
                    if (instance == null)
                    {
                        NetMsg.GS2CSyncCharInfoData ret8 = new NetMsg.GS2CSyncCharInfoData();
                        ProtoReader.NoteObject(ret8, source);
                        instance = ret8;
                    }
                    instance.gold = source.ReadInt32();
                    continue;
                }
                if (num == 8)
                {
                    if (instance == null)
                    {
                        NetMsg.GS2CSyncCharInfoData ret9 = new NetMsg.GS2CSyncCharInfoData();
                        ProtoReader.NoteObject(ret9, source);
                        instance = ret9;
                    }
                    instance.diamond = source.ReadInt32();
                    continue;
                }
                if (num == 9)
                {
                    if (instance == null)
                    {
                        NetMsg.GS2CSyncCharInfoData ret10 = new NetMsg.GS2CSyncCharInfoData();
                        ProtoReader.NoteObject(ret10, source);
                        instance = ret10;
                    }
                    // Strings are stored only when non-null. An absent or null value leaves
                    // charname as it was on a caller-supplied instance.
                    NetMsg.GS2CSyncCharInfoData data = instance;
                    string str = source.ReadString();
                    if (str != null)
                    {
                        data.charname = str;
                    }
                    continue;
                }
                if (num == 10)
                {
                    if (instance == null)
                    {
                        NetMsg.GS2CSyncCharInfoData ret11 = new NetMsg.GS2CSyncCharInfoData();
                        ProtoReader.NoteObject(ret11, source);
                        instance = ret11;
                    }
                    NetMsg.GS2CSyncCharInfoData data2 = instance;
                    string str2 = source.ReadString();
                    if (str2 != null)
                    {
                        data2.curroleid = str2;
                    }
                    continue;
                }
                if (num == 11)
                {
                    if (instance == null)
                    {
                        NetMsg.GS2CSyncCharInfoData ret12 = new NetMsg.GS2CSyncCharInfoData();
                        ProtoReader.NoteObject(ret12, source);
                        instance = ret12;
                    }
                    NetMsg.GS2CSyncCharInfoData data3 = instance;
                    string str3 = source.ReadString();
                    if (str3 != null)
                    {
                        data3.cursceneid = str3;
                    }
                    continue;
                }
                if (num == 12)
                {
                    if (instance == null)
                    {
                        NetMsg.GS2CSyncCharInfoData ret13 = new NetMsg.GS2CSyncCharInfoData();
                        ProtoReader.NoteObject(ret13, source);
                        instance = ret13;
                    }
                    NetMsg.GS2CSyncCharInfoData data4 = instance;
                    string str4 = source.ReadString();
                    if (str4 != null)
                    {
                        data4.savetime = str4;
                    }
                    continue;
                }
                if (num == 13)
                {
                    if (instance == null)
                    {
                        NetMsg.GS2CSyncCharInfoData ret14 = new NetMsg.GS2CSyncCharInfoData();
                        ProtoReader.NoteObject(ret14, source);
                        instance = ret14;
                    }
                    instance.version = source.ReadInt32();
                    continue;
                }
                // Any field number other than 1 to 13 is copied into the instance's extension data
                // here.
                if (instance == null)
                {
                    NetMsg.GS2CSyncCharInfoData ret15 = new NetMsg.GS2CSyncCharInfoData();
                    ProtoReader.NoteObject(ret15, source);
                    instance = ret15;
                }
                source.AppendExtensionData(instance);
            }
            // For a message with no fields, this creates the default object, so the method never
            // returns null.
            if (instance == null)
            {
                NetMsg.GS2CSyncCharInfoData ret16 = new NetMsg.GS2CSyncCharInfoData();
                ProtoReader.NoteObject(ret16, source);
                instance = ret16;
            }
            return instance;
        }
        #endregion
        #region GS2CSyncItemData

        /// <summary>
        /// Encodes an item sync message of nine fields. pid and savetime are the only ones that can
        /// be omitted, and only when null.
        /// </summary>
        private static void Write(NetMsg.GS2CSyncItemData instance, ProtoWriter dest)
        {
            Type type = instance.GetType();
            if (type != typeof(NetMsg.GS2CSyncItemData))
            {
                TypeModel.ThrowUnexpectedSubtype(typeof(NetMsg.GS2CSyncItemData), type);
            }
            // Fields 1 and 2 repeat the TotalCount and curIndex pair also written by the
            // achievement message, again as plain varints.
            int totalCount = instance.TotalCount;
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
            ProtoWriter.WriteInt32(totalCount, dest);
            int curIndex = instance.curIndex;
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
            ProtoWriter.WriteInt32(curIndex, dest);
            int dbid = instance.dbid;
            ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
            ProtoWriter.WriteInt32(dbid, dest);
            string pid = instance.pid;
            if (pid != null)
            {
                ProtoWriter.WriteFieldHeader(4, WireType.String, dest);
                ProtoWriter.WriteString(pid, dest);
            }
            int count = instance.count;
            ProtoWriter.WriteFieldHeader(5, WireType.Variant, dest);
            ProtoWriter.WriteInt32(count, dest);
            int level = instance.level;
            ProtoWriter.WriteFieldHeader(6, WireType.Variant, dest);
            ProtoWriter.WriteInt32(level, dest);
            // type1 holds the member named type. The local has a different name because type
            // already holds the runtime Type checked above.
            int type1 = instance.type;
            ProtoWriter.WriteFieldHeader(7, WireType.Variant, dest);
            ProtoWriter.WriteInt32(type1, dest);
            string savetime = instance.savetime;
            if (savetime != null)
            {
                ProtoWriter.WriteFieldHeader(8, WireType.String, dest);
                ProtoWriter.WriteString(savetime, dest);
            }
            // version is field 9, with header byte 0x48, which is (9 << 3) | 0, and is always
            // written.
            int version = instance.version;
            ProtoWriter.WriteFieldHeader(9, WireType.Variant, dest);
            ProtoWriter.WriteInt32(version, dest);
            // Unknown fields kept from an earlier Read are written after field 9, so they
            // round-trip with this message.
            ProtoWriter.AppendExtensionData(instance, dest);
        }
        #endregion
    }
    #endregion
