public sealed partial class SGSerializer : ProtoBuf.Meta.TypeModel {
    /// <summary>
    /// Serializes a weekday-activity reply as protobuf fields 1 through 22 in ascending order.
    /// Every int field is written even when it is zero, while each string field is skipped when
    /// null. Unknown fields kept from an earlier Read are appended at the end. The message must not
    /// be null, because GetType is called on it first.
    /// </summary>
    private static void Write(NetMsg.GS2CQueryWeekdayActivityReturnData message, ProtoBuf.ProtoWriter writer) {
        // Only the exact declared type is accepted. A derived instance could carry members this
        // method would silently drop, so the expected and actual types are handed to
        // ThrowUnexpectedSubtype instead of writing a partial message.
        if (message.GetType() != typeof(NetMsg.GS2CQueryWeekdayActivityReturnData)) {
            ThrowUnexpectedSubtype(typeof(NetMsg.GS2CQueryWeekdayActivityReturnData), message.GetType());
        }
        // Int fields use varint wire type 0, and the header is (field << 3) | 0. For example,
        // totalcount 5 goes out as the bytes 0x08 0x05. Under the protobuf int32 encoding, a
        // negative value sign-extends to ten bytes.
        int totalcount = message.totalcount;
        ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
        ProtoBuf.ProtoWriter.WriteInt32(totalcount, writer);
        int curindex = message.curindex;
        ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
        ProtoBuf.ProtoWriter.WriteInt32(curindex, writer);
        // A null string writes nothing, so the reader leaves that member at whatever it already
        // held. An empty string is still written, as a length-delimited field of length zero.
        // Field 3 with wire type 2 gives the header byte (3 << 3) | 2 = 0x1A.
        string activityid = message.activityid;
        if (activityid != null) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(activityid, writer);
        }
        // Field numbers must stay identical to the matching Read branches. Swapping acttype to
        // another number would make a peer decode it into a different member without any error.
        int acttype = message.acttype;
        ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, writer);
        ProtoBuf.ProtoWriter.WriteInt32(acttype, writer);
        string startscene = message.startscene;
        if (startscene != null) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(startscene, writer);
        }
        string title = message.title;
        if (title != null) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(title, writer);
        }
        string desc = message.desc;
        if (desc != null) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(desc, writer);
        }
        // Fields 8 to 13 alternate between an int condition and a string reward:
        // condition1/reward1 use 8/9, condition2/reward2 use 10/11, and condition3/reward3 use
        // 12/13. Each reward is skipped when null, but its condition is always sent.
        int condition1 = message.condition1;
        ProtoBuf.ProtoWriter.WriteFieldHeader(8, ProtoBuf.WireType.Variant, writer);
        ProtoBuf.ProtoWriter.WriteInt32(condition1, writer);
        string reward1 = message.reward1;
        if (reward1 != null) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(9, ProtoBuf.WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(reward1, writer);
        }
        int condition2 = message.condition2;
        ProtoBuf.ProtoWriter.WriteFieldHeader(10, ProtoBuf.WireType.Variant, writer);
        ProtoBuf.ProtoWriter.WriteInt32(condition2, writer);
        string reward2 = message.reward2;
        if (reward2 != null) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(11, ProtoBuf.WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(reward2, writer);
        }
        int condition3 = message.condition3;
        ProtoBuf.ProtoWriter.WriteFieldHeader(12, ProtoBuf.WireType.Variant, writer);
        ProtoBuf.ProtoWriter.WriteInt32(condition3, writer);
        string reward3 = message.reward3;
        if (reward3 != null) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(13, ProtoBuf.WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(reward3, writer);
        }
        // The range pairs follow the same pattern on fields 14 to 19. The ints are on the even
        // numbers 14, 16 and 18, and the strings are on the odd numbers 15, 17 and 19.
        int rangecondition1 = message.rangecondition1;
        ProtoBuf.ProtoWriter.WriteFieldHeader(14, ProtoBuf.WireType.Variant, writer);
        ProtoBuf.ProtoWriter.WriteInt32(rangecondition1, writer);
        string rangereward1 = message.rangereward1;
        if (rangereward1 != null) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(15, ProtoBuf.WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(rangereward1, writer);
        }
        int rangecondition2 = message.rangecondition2;
        ProtoBuf.ProtoWriter.WriteFieldHeader(16, ProtoBuf.WireType.Variant, writer);
        ProtoBuf.ProtoWriter.WriteInt32(rangecondition2, writer);
        string rangereward2 = message.rangereward2;
        if (rangereward2 != null) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(17, ProtoBuf.WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(rangereward2, writer);
        }
        int rangecondition3 = message.rangecondition3;
        ProtoBuf.ProtoWriter.WriteFieldHeader(18, ProtoBuf.WireType.Variant, writer);
        ProtoBuf.ProtoWriter.WriteInt32(rangecondition3, writer);
        string rangereward3 = message.rangereward3;
        if (rangereward3 != null) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(19, ProtoBuf.WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(rangereward3, writer);
        }
        // From field 16 upward, the header itself needs two varint bytes. Field 20 as a varint
        // gives (20 << 3) = 160, which is encoded as 0xA0 0x01 before the value.
        int secondtoend = message.secondtoend;
        ProtoBuf.ProtoWriter.WriteFieldHeader(20, ProtoBuf.WireType.Variant, writer);
        ProtoBuf.ProtoWriter.WriteInt32(secondtoend, writer);
        int secondtotal = message.secondtotal;
        ProtoBuf.ProtoWriter.WriteFieldHeader(21, ProtoBuf.WireType.Variant, writer);
        ProtoBuf.ProtoWriter.WriteInt32(secondtotal, writer);
        int state = message.state;
        ProtoBuf.ProtoWriter.WriteFieldHeader(22, ProtoBuf.WireType.Variant, writer);
        ProtoBuf.ProtoWriter.WriteInt32(state, writer);
        // Re-emits any unrecognised fields that Read stored on this instance, so a message decoded
        // and re-encoded keeps fields this schema does not know. The cast requires the type to
        // implement IExtensible; otherwise an InvalidCastException is raised here.
        ProtoBuf.ProtoWriter.AppendExtensionData((ProtoBuf.IExtensible)message, writer);
    }
    /// <summary>
    /// Deserializes the activity reply field by field until ReadFieldHeader returns zero at the end
    /// of the message. A non-null message argument is filled in place, which merges into its
    /// current values. A null argument causes an instance to be created lazily on the first field
    /// read. When a field number repeats, the last occurrence wins because each branch simply
    /// assigns.
    /// </summary>
    private static NetMsg.GS2CQueryWeekdayActivityReturnData Read(NetMsg.GS2CQueryWeekdayActivityReturnData message, ProtoBuf.ProtoReader reader) {
        int field;
        // Each iteration consumes one field header and must then consume exactly that field's
        // payload. That is why every branch ends in a typed read or AppendExtensionData before it
        // continues.
        while ((field = reader.ReadFieldHeader()) > 0) {
            if (field == 1) {
                // Creation sits inside every branch because any field can arrive first. The new
                // instance is passed to NoteObject right after construction, before any member is
                // assigned.
                if (message == null) {
                    NetMsg.GS2CQueryWeekdayActivityReturnData created = new NetMsg.GS2CQueryWeekdayActivityReturnData();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    message = created;
                }
                // The value read replaces totalcount outright; it is not added to any earlier
                // value.
                message.totalcount = reader.ReadInt32();
                continue;
            }
            if (field == 2) {
                if (message == null) {
                    NetMsg.GS2CQueryWeekdayActivityReturnData created = new NetMsg.GS2CQueryWeekdayActivityReturnData();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    message = created;
                }
                message.curindex = reader.ReadInt32();
                continue;
            }
            if (field == 3) {
                if (message == null) {
                    NetMsg.GS2CQueryWeekdayActivityReturnData created = new NetMsg.GS2CQueryWeekdayActivityReturnData();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    message = created;
                }
                // The string is only assigned when non-null, so a null from the reader keeps the
                // member's previous value instead of clearing it.
                string activityid = reader.ReadString();
                if (activityid != null) {
                    message.activityid = activityid;
                }
                continue;
            }
            if (field == 4) {
                if (message == null) {
                    NetMsg.GS2CQueryWeekdayActivityReturnData created = new NetMsg.GS2CQueryWeekdayActivityReturnData();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    message = created;
                }
                // The number is 4 here, matching the Write side, and the value lands in acttype.
                message.acttype = reader.ReadInt32();
                continue;
            }
            if (field == 5) {
                if (message == null) {
                    NetMsg.GS2CQueryWeekdayActivityReturnData created = new NetMsg.GS2CQueryWeekdayActivityReturnData();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    message = created;
                }
                string startscene = reader.ReadString();
                if (startscene != null) {
                    message.startscene = startscene;
                }
                continue;
            }
            if (field == 6) {
                if (message == null) {
                    NetMsg.GS2CQueryWeekdayActivityReturnData created = new NetMsg.GS2CQueryWeekdayActivityReturnData();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    message = created;
                }
                string title = reader.ReadString();
                if (title != null) {
                    message.title = title;
                }
                continue;
            }
            if (field == 7) {
                if (message == null) {
                    NetMsg.GS2CQueryWeekdayActivityReturnData created = new NetMsg.GS2CQueryWeekdayActivityReturnData();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    message = created;
                }
                string desc = reader.ReadString();
                if (desc != null) {
                    message.desc = desc;
                }
                continue;
            }
            if (field == 8) {
                if (message == null) {
                    NetMsg.GS2CQueryWeekdayActivityReturnData created = new NetMsg.GS2CQueryWeekdayActivityReturnData();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    message = created;
                }
                // Conditions arrive on 8, 10 and 12 and rewards on 9, 11 and 13. The order on the
                // wire does not matter, because each header is dispatched independently.
                message.condition1 = reader.ReadInt32();
                continue;
            }
            if (field == 9) {
                if (message == null) {
                    NetMsg.GS2CQueryWeekdayActivityReturnData created = new NetMsg.GS2CQueryWeekdayActivityReturnData();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    message = created;
                }
                string reward1 = reader.ReadString();
                if (reward1 != null) {
                    message.reward1 = reward1;
                }
                continue;
            }
            if (field == 10) {
                if (message == null) {
                    NetMsg.GS2CQueryWeekdayActivityReturnData created = new NetMsg.GS2CQueryWeekdayActivityReturnData();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    message = created;
                }
                message.condition2 = reader.ReadInt32();
                continue;
            }
            if (field == 11) {
                if (message == null) {
                    NetMsg.GS2CQueryWeekdayActivityReturnData created = new NetMsg.GS2CQueryWeekdayActivityReturnData();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    message = created;
                }
                string reward2 = reader.ReadString();
                if (reward2 != null) {
                    message.reward2 = reward2;
                }
                continue;
            }
            if (field == 12) {
                if (message == null) {
                    NetMsg.GS2CQueryWeekdayActivityReturnData created = new NetMsg.GS2CQueryWeekdayActivityReturnData();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    message = created;
                }
                message.condition3 = reader.ReadInt32();
                continue;
            }
            if (field == 13) {
                if (message == null) {
                    NetMsg.GS2CQueryWeekdayActivityReturnData created = new NetMsg.GS2CQueryWeekdayActivityReturnData();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    message = created;
                }
                string reward3 = reader.ReadString();
                if (reward3 != null) {
                    message.reward3 = reward3;
                }
                continue;
            }
            if (field == 14) {
                if (message == null) {
                    NetMsg.GS2CQueryWeekdayActivityReturnData created = new NetMsg.GS2CQueryWeekdayActivityReturnData();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    message = created;
                }
                // The range members are decoded from fields 14 to 19 in the same int/string
                // alternation that Write uses.
                message.rangecondition1 = reader.ReadInt32();
                continue;
            }
            if (field == 15) {
                if (message == null) {
                    NetMsg.GS2CQueryWeekdayActivityReturnData created = new NetMsg.GS2CQueryWeekdayActivityReturnData();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    message = created;
                }
                string rangereward1 = reader.ReadString();
                if (rangereward1 != null) {
                    message.rangereward1 = rangereward1;
                }
                continue;
            }
            if (field == 16) {
                if (message == null) {
                    NetMsg.GS2CQueryWeekdayActivityReturnData created = new NetMsg.GS2CQueryWeekdayActivityReturnData();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    message = created;
                }
                message.rangecondition2 = reader.ReadInt32();
                continue;
            }
            if (field == 17) {
                if (message == null) {
                    NetMsg.GS2CQueryWeekdayActivityReturnData created = new NetMsg.GS2CQueryWeekdayActivityReturnData();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    message = created;
                }
                string rangereward2 = reader.ReadString();
                if (rangereward2 != null) {
                    message.rangereward2 = rangereward2;
                }
                continue;
            }
            if (field == 18) {
                if (message == null) {
                    NetMsg.GS2CQueryWeekdayActivityReturnData created = new NetMsg.GS2CQueryWeekdayActivityReturnData();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    message = created;
                }
                message.rangecondition3 = reader.ReadInt32();
                continue;
            }
            if (field == 19) {
                if (message == null) {
                    NetMsg.GS2CQueryWeekdayActivityReturnData created = new NetMsg.GS2CQueryWeekdayActivityReturnData();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    message = created;
                }
                string rangereward3 = reader.ReadString();
                if (rangereward3 != null) {
                    message.rangereward3 = rangereward3;
                }
                continue;
            }
            if (field == 20) {
                if (message == null) {
                    NetMsg.GS2CQueryWeekdayActivityReturnData created = new NetMsg.GS2CQueryWeekdayActivityReturnData();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    message = created;
                }
                // Fields 20 to 22 are the last known numbers. Anything above 22 falls through to
                // the extension-data path below.
                message.secondtoend = reader.ReadInt32();
                continue;
            }
            if (field == 21) {
                if (message == null) {
                    NetMsg.GS2CQueryWeekdayActivityReturnData created = new NetMsg.GS2CQueryWeekdayActivityReturnData();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    message = created;
                }
                message.secondtotal = reader.ReadInt32();
                continue;
            }
            if (field == 22) {
                if (message == null) {
                    NetMsg.GS2CQueryWeekdayActivityReturnData created = new NetMsg.GS2CQueryWeekdayActivityReturnData();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    message = created;
                }
                message.state = reader.ReadInt32();
                continue;
            }
            // This point is reached for any field number not matched above. Creating the message
            // here as well ensures there is an object to hold the unknown data.
            if (message == null) {
                NetMsg.GS2CQueryWeekdayActivityReturnData created = new NetMsg.GS2CQueryWeekdayActivityReturnData();
                ProtoBuf.ProtoReader.NoteObject(created, reader);
                message = created;
            }
            // Stores the unrecognised field on the message instead of discarding it, which lets
            // the Write overload re-emit it. The cast requires the type to implement IExtensible.
            reader.AppendExtensionData((ProtoBuf.IExtensible)message);
        }
        // An empty payload never enters the loop. The method still returns a fresh default
        // instance rather than null: all ints are 0 and the strings keep their initial values.
        if (message == null) {
            NetMsg.GS2CQueryWeekdayActivityReturnData created = new NetMsg.GS2CQueryWeekdayActivityReturnData();
            ProtoBuf.ProtoReader.NoteObject(created, reader);
            message = created;
        }
        return message;
    }
    /// <summary>
    /// Serializes a player-info reply. Fields 1 to 7 are ints written unconditionally, in the order
    /// dbid, level, bestscore, bestdistance, bestmoney, gold and diamond. Field 8 is charname,
    /// written only when non-null. Any stored unknown fields follow last.
    /// </summary>
    private static void Write(NetMsg.GS2CQueryWeekdayPlayerInfoReturnData message, ProtoBuf.ProtoWriter writer) {
        // The same exact-type guard as the other Write overloads applies, so subclasses are
        // refused instead of being partially serialized.
        if (message.GetType() != typeof(NetMsg.GS2CQueryWeekdayPlayerInfoReturnData)) {
            ThrowUnexpectedSubtype(typeof(NetMsg.GS2CQueryWeekdayPlayerInfoReturnData), message.GetType());
        }
        // Field numbers are local to each message. dbid is field 1 here but field 7 in the rank
        // reply, so the two must not be confused when editing.
        int dbid = message.dbid;
        ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
        ProtoBuf.ProtoWriter.WriteInt32(dbid, writer);
        int level = message.level;
        ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
        ProtoBuf.ProtoWriter.WriteInt32(level, writer);
        int bestscore = message.bestscore;
        ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, writer);
        ProtoBuf.ProtoWriter.WriteInt32(bestscore, writer);
        int bestdistance = message.bestdistance;
        ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, writer);
        ProtoBuf.ProtoWriter.WriteInt32(bestdistance, writer);
        int bestmoney = message.bestmoney;
        ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, writer);
        ProtoBuf.ProtoWriter.WriteInt32(bestmoney, writer);
        int gold = message.gold;
        ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Variant, writer);
        ProtoBuf.ProtoWriter.WriteInt32(gold, writer);
        // diamond on field 7 gives the header byte (7 << 3) | 0 = 0x38.
        int diamond = message.diamond;
        ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.Variant, writer);
        ProtoBuf.ProtoWriter.WriteInt32(diamond, writer);
        // charname is the only string in this message, so it is the only member that can be absent
        // from the output. A null name writes nothing at all.
        string charname = message.charname;
        if (charname != null) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(8, ProtoBuf.WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(charname, writer);
        }
        // Appends stored unknown fields after the eight known ones, preserving data that this
        // schema does not map.
        ProtoBuf.ProtoWriter.AppendExtensionData((ProtoBuf.IExtensible)message, writer);
    }
    /// <summary>
    /// Decodes a player-info reply with the same loop shape as the activity reader. The message is
    /// created lazily on the first field, or the passed instance is filled in place. Numbers 1 to 8
    /// are dispatched, and anything else is kept as extension data.
    /// </summary>
    private static NetMsg.GS2CQueryWeekdayPlayerInfoReturnData Read(NetMsg.GS2CQueryWeekdayPlayerInfoReturnData message, ProtoBuf.ProtoReader reader) {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0) {
            if (field == 1) {
                if (message == null) {
                    NetMsg.GS2CQueryWeekdayPlayerInfoReturnData created = new NetMsg.GS2CQueryWeekdayPlayerInfoReturnData();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    message = created;
                }
                // Each known int branch assigns directly, so a duplicate field 1 on the wire
                // leaves the last dbid read.
                message.dbid = reader.ReadInt32();
                continue;
            }
            if (field == 2) {
                if (message == null) {
                    NetMsg.GS2CQueryWeekdayPlayerInfoReturnData created = new NetMsg.GS2CQueryWeekdayPlayerInfoReturnData();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    message = created;
                }
                message.level = reader.ReadInt32();
                continue;
            }
            if (field == 3) {
                if (message == null) {
                    NetMsg.GS2CQueryWeekdayPlayerInfoReturnData created = new NetMsg.GS2CQueryWeekdayPlayerInfoReturnData();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    message = created;
                }
                message.bestscore = reader.ReadInt32();
                continue;
            }
            if (field == 4) {
                if (message == null) {
                    NetMsg.GS2CQueryWeekdayPlayerInfoReturnData created = new NetMsg.GS2CQueryWeekdayPlayerInfoReturnData();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    message = created;
                }
                message.bestdistance = reader.ReadInt32();
                continue;
            }
            if (field == 5) {
                if (message == null) {
                    NetMsg.GS2CQueryWeekdayPlayerInfoReturnData created = new NetMsg.GS2CQueryWeekdayPlayerInfoReturnData();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    message = created;
                }
                message.bestmoney = reader.ReadInt32();
                continue;
            }
            if (field == 6) {
                if (message == null) {
                    NetMsg.GS2CQueryWeekdayPlayerInfoReturnData created = new NetMsg.GS2CQueryWeekdayPlayerInfoReturnData();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    message = created;
                }
                message.gold = reader.ReadInt32();
                continue;
            }
            if (field == 7) {
                if (message == null) {
                    NetMsg.GS2CQueryWeekdayPlayerInfoReturnData created = new NetMsg.GS2CQueryWeekdayPlayerInfoReturnData();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    message = created;
                }
                message.diamond = reader.ReadInt32();
                continue;
            }
            if (field == 8) {
                if (message == null) {
                    NetMsg.GS2CQueryWeekdayPlayerInfoReturnData created = new NetMsg.GS2CQueryWeekdayPlayerInfoReturnData();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    message = created;
                }
                // A null result leaves charname untouched, which matters when merging into an
                // existing instance that already has a name.
                string charname = reader.ReadString();
                if (charname != null) {
                    message.charname = charname;
                }
                continue;
            }
            // Unknown field numbers still force creation of the message, so the extension data has
            // an owner.
            if (message == null) {
                NetMsg.GS2CQueryWeekdayPlayerInfoReturnData created = new NetMsg.GS2CQueryWeekdayPlayerInfoReturnData();
                ProtoBuf.ProtoReader.NoteObject(created, reader);
                message = created;
            }
            reader.AppendExtensionData((ProtoBuf.IExtensible)message);
        }
        // A zero-length input still yields a default player-info object, and the method never
        // returns null.
        if (message == null) {
            NetMsg.GS2CQueryWeekdayPlayerInfoReturnData created = new NetMsg.GS2CQueryWeekdayPlayerInfoReturnData();
            ProtoBuf.ProtoReader.NoteObject(created, reader);
            message = created;
        }
        return message;
    }
    /// <summary>
    /// Serializes a rank reply. Its first four fields share numbers and types with the activity
    /// reply: totalcount, curindex, activityid and acttype. Fields 5 to 9 then carry roleid,
    /// charname, dbid, rank and value. Strings are skipped when null, and ints are always written.
    /// </summary>
    private static void Write(NetMsg.GS2CQueryWeekdayRankReturnData message, ProtoBuf.ProtoWriter writer) {
        if (message.GetType() != typeof(NetMsg.GS2CQueryWeekdayRankReturnData)) {
            ThrowUnexpectedSubtype(typeof(NetMsg.GS2CQueryWeekdayRankReturnData), message.GetType());
        }
        int totalcount = message.totalcount;
        ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
        ProtoBuf.ProtoWriter.WriteInt32(totalcount, writer);
        int curindex = message.curindex;
        ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
        ProtoBuf.ProtoWriter.WriteInt32(curindex, writer);
        // activityid occupies field 3 with the string wire type, exactly as in the activity reply.
        string activityid = message.activityid;
        if (activityid != null) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(activityid, writer);
        }
        int acttype = message.acttype;
        ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, writer);
        ProtoBuf.ProtoWriter.WriteInt32(acttype, writer);
        // roleid is carried as a string on field 5, whereas dbid is a separate int on field 7. The
        // two are independent members and are both written.
        string roleid = message.roleid;
        if (roleid != null) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(roleid, writer);
        }
        string charname = message.charname;
        if (charname != null) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(charname, writer);
        }
        int dbid = message.dbid;
        ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.Variant, writer);
        ProtoBuf.ProtoWriter.WriteInt32(dbid, writer);
        // rank on field 8 and value on field 9 are always written. A zero rank therefore still
        // appears on the wire, as the bytes 0x40 0x00.
        int rank = message.rank;
        ProtoBuf.ProtoWriter.WriteFieldHeader(8, ProtoBuf.WireType.Variant, writer);
        ProtoBuf.ProtoWriter.WriteInt32(rank, writer);
        int value = message.value;
        ProtoBuf.ProtoWriter.WriteFieldHeader(9, ProtoBuf.WireType.Variant, writer);
        ProtoBuf.ProtoWriter.WriteInt32(value, writer);
        // Known fields end at 9, so any stored extension data is appended after them.
        ProtoBuf.ProtoWriter.AppendExtensionData((ProtoBuf.IExtensible)message, writer);
    }
    /// <summary>
    /// Decodes a rank reply by dispatching field numbers 1 to 9, using the same lazy-creation and
    /// last-wins rules as the other readers.
    /// </summary>
    private static NetMsg.GS2CQueryWeekdayRankReturnData Read(NetMsg.GS2CQueryWeekdayRankReturnData message, ProtoBuf.ProtoReader reader) {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0) {
            if (field == 1) {
                if (message == null) {
                    NetMsg.GS2CQueryWeekdayRankReturnData created = new NetMsg.GS2CQueryWeekdayRankReturnData();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    message = created;
                }
                message.totalcount = reader.ReadInt32();
                continue;
            }
            if (field == 2) {
                if (message == null) {
                    NetMsg.GS2CQueryWeekdayRankReturnData created = new NetMsg.GS2CQueryWeekdayRankReturnData();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    message = created;
                }
                message.curindex = reader.ReadInt32();
                continue;
            }
            if (field == 3) {
                if (message == null) {
                    NetMsg.GS2CQueryWeekdayRankReturnData created = new NetMsg.GS2CQueryWeekdayRankReturnData();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    message = created;
                }
                // As with the other strings, only a non-null read overwrites activityid.
                string activityid = reader.ReadString();
                if (activityid != null) {
                    message.activityid = activityid;
                }
                continue;
            }
            if (field == 4) {
                if (message == null) {
                    NetMsg.GS2CQueryWeekdayRankReturnData created = new NetMsg.GS2CQueryWeekdayRankReturnData();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    message = created;
                }
                message.acttype = reader.ReadInt32();
                continue;
            }
            if (field == 5) {
                if (message == null) {
                    NetMsg.GS2CQueryWeekdayRankReturnData created = new NetMsg.GS2CQueryWeekdayRankReturnData();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    message = created;
                }
                // roleid and charname on fields 5 and 6 keep their prior values when the reader
                // yields null.
                string roleid = reader.ReadString();
                if (roleid != null) {
                    message.roleid = roleid;
                }
                continue;
            }
            if (field == 6) {
                if (message == null) {
                    NetMsg.GS2CQueryWeekdayRankReturnData created = new NetMsg.GS2CQueryWeekdayRankReturnData();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    message = created;
                }
                string charname = reader.ReadString();
                if (charname != null) {
                    message.charname = charname;
                }
                continue;
            }
            if (field == 7) {
                if (message == null) {
                    NetMsg.GS2CQueryWeekdayRankReturnData created = new NetMsg.GS2CQueryWeekdayRankReturnData();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    message = created;
                }
                // The dbid value read into field 7 is unrelated to field 1 of this message, which
                // holds totalcount.
                message.dbid = reader.ReadInt32();
                continue;
            }
            if (field == 8) {
                if (message == null) {
                    NetMsg.GS2CQueryWeekdayRankReturnData created = new NetMsg.GS2CQueryWeekdayRankReturnData();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    message = created;
                }
                message.rank = reader.ReadInt32();
                continue;
            }
            if (field == 9) {
                if (message == null) {
                    NetMsg.GS2CQueryWeekdayRankReturnData created = new NetMsg.GS2CQueryWeekdayRankReturnData();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    message = created;
                }
                message.value = reader.ReadInt32();
                continue;
            }
            // Field numbers outside 1 to 9 reach this fallback. They are stored on the message
            // rather than discarded.
            if (message == null) {
                NetMsg.GS2CQueryWeekdayRankReturnData created = new NetMsg.GS2CQueryWeekdayRankReturnData();
                ProtoBuf.ProtoReader.NoteObject(created, reader);
                message = created;
            }
            reader.AppendExtensionData((ProtoBuf.IExtensible)message);
        }
        // With no fields in the input, a default rank object is created and returned, so callers
        // never receive null.
        if (message == null) {
            NetMsg.GS2CQueryWeekdayRankReturnData created = new NetMsg.GS2CQueryWeekdayRankReturnData();
            ProtoBuf.ProtoReader.NoteObject(created, reader);
            message = created;
        }
        return message;
    }
    /// <summary>
    /// Serializes a gold-modification notice as three always-present varint ints on fields 1 to 3:
    /// param, oldvalue and newvalue. Unknown stored fields are appended after them. For example,
    /// newvalue 300 is written as header 0x18 followed by 0xAC 0x02.
    /// </summary>
    private static void Write(NetMsg.GS2CRunGoldModifyData message, ProtoBuf.ProtoWriter writer) {
        // Non-exact types are refused here as well, so a subclass cannot be written with only
        // these three fields.
        if (message.GetType() != typeof(NetMsg.GS2CRunGoldModifyData)) {
            ThrowUnexpectedSubtype(typeof(NetMsg.GS2CRunGoldModifyData), message.GetType());
        }
        int param = message.param;
        ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
        ProtoBuf.ProtoWriter.WriteInt32(param, writer);
        // oldvalue and newvalue are both always sent, even when they are equal, so a receiver
        // always gets both numbers.
        int oldvalue = message.oldvalue;
        ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
        ProtoBuf.ProtoWriter.WriteInt32(oldvalue, writer);
        int newvalue = message.newvalue;
        ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, writer);
        ProtoBuf.ProtoWriter.WriteInt32(newvalue, writer);
        // The message must implement IExtensible for this cast; otherwise an InvalidCastException
        // is raised after the three fields have already been written.
        ProtoBuf.ProtoWriter.AppendExtensionData((ProtoBuf.IExtensible)message, writer);
    }
}
