/*
 * Reads and writes a set of network message types in the protobuf wire format, one Write and one
 * Read routine per type, picked by overload on the message type. A Write first rejects subclasses.
 * It then emits each known field as a header plus a value, in ascending field-number order, and
 * finishes by appending any stored extension data. A Read loops over field headers until the
 * reader reports none left. It assigns known field numbers to members and stores unknown ones as
 * extension data. Unknown fields that were read can therefore be written back out by the matching
 * Write. A Read either merges into the instance it is given or creates one lazily, and it returns
 * an object even for empty input.
 */
using ProtoBuf.Meta;
using System;
using ProtoBuf;

#pragma warning disable 1591

public sealed partial class SGSerializer : TypeModel
{
    /// <summary>
    /// Merges the encoded message into the given instance, or into a new one when it is null.
    /// Fields may arrive in any order, and a repeated field number overwrites the earlier value.
    /// For example, field 2 sent twice as 3 and then 7 leaves version at 7.
    /// </summary>
    private static NetMsg.C2GSSaveShopItemInfoData Read(NetMsg.C2GSSaveShopItemInfoData instance, ProtoBuf.ProtoReader source)
    {
        // ReadFieldHeader returns the next field number and returns zero or less at the end of the
        // message. That ends the loop. A zero field number is not valid in protobuf, so it cannot
        // collide with a real field.
        int fieldNumber; while((fieldNumber = source.ReadFieldHeader()) > 0) { switch(fieldNumber) {
                case 1:
                    // The instance is created only when the first field actually arrives.
                    // NoteObject hands the new object to the reader before any member is stored,
                    // so the reader knows which object the rest of the fields belong to.
                    if(instance == null) {ProtoBuf.ProtoReader.NoteObject(instance = new NetMsg.C2GSSaveShopItemInfoData(), source); }
                    {NetMsg.C2GSSaveShopItemInfoData __typed = instance;
                    string __val = source.ReadString();
                    // A null from ReadString leaves the current value in place, so merging into an
                    // existing instance keeps its old info.
                    if(__val != null) {__typed.info = __val;} }
                    continue;
                case 2:
                    if(instance == null) {ProtoBuf.ProtoReader.NoteObject(instance = new NetMsg.C2GSSaveShopItemInfoData(), source); }
                    // ReadInt32 decodes a varint. Negative values come back from the 10-byte
                    // sign-extended form that WriteInt32 produces.
                    instance.version = source.ReadInt32();
                    continue;
                default:
                    if(instance == null) {ProtoBuf.ProtoReader.NoteObject(instance = new NetMsg.C2GSSaveShopItemInfoData(), source); }
                    // Unrecognised field numbers are not dropped. They are kept on the instance,
                    // and the AppendExtensionData call in a Write for that instance can emit them
                    // again.
                    source.AppendExtensionData(instance);
                    continue;
            } }
        // Empty input never enters the loop body, so a caller that passed null still gets a
        // default-constructed object rather than null.
        if(instance == null) {ProtoBuf.ProtoReader.NoteObject(instance = new NetMsg.C2GSSaveShopItemInfoData(), source); }
        return instance;
    }

    /// <summary>
    /// Writes info as field 1 with wire type String and version as field 2 with wire type Variant.
    /// Example: info "ab" and version 5 encode as header 0x0A, length 2, the two characters, then
    /// header 0x10 and 0x05. A null info writes nothing for field 1. version is written even when
    /// it is 0, as 0x10 0x00.
    /// </summary>
    private static void Write(NetMsg.C2GSSaveTreasureInfoData instance, ProtoBuf.ProtoWriter dest)
    {
        // Only the exact type is accepted. A subclass could carry members this routine would
        // silently leave out, so it raises an error instead.
        if(instance.GetType() != typeof(NetMsg.C2GSSaveTreasureInfoData)) {TypeModel.ThrowUnexpectedSubtype(typeof(NetMsg.C2GSSaveTreasureInfoData), instance.GetType());}
        { string val = instance.info; if(val != null) { ProtoWriter.WriteFieldHeader(1, WireType.String, dest); ProtoWriter.WriteString(val, dest); } }
        { int val = instance.version; ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest); ProtoWriter.WriteInt32(val, dest); }
        // Extension data is written after the known fields. Any unknown fields captured by the
        // matching Read therefore reach the output after field 2.
        ProtoWriter.AppendExtensionData(instance, dest);
    }

    /// <summary>
    /// Same shape as the other readers. Field 1 is stored in info unless the read string is null,
    /// and field 2 in version. Everything else goes to extension data, and an empty input yields a
    /// new default instance.
    /// </summary>
    private static NetMsg.C2GSSaveTreasureInfoData Read(NetMsg.C2GSSaveTreasureInfoData instance, ProtoBuf.ProtoReader source)
    {
        int fieldNumber; while((fieldNumber = source.ReadFieldHeader()) > 0) { switch(fieldNumber) {
                case 1:
                    if(instance == null) {ProtoBuf.ProtoReader.NoteObject(instance = new NetMsg.C2GSSaveTreasureInfoData(), source); }
                    {NetMsg.C2GSSaveTreasureInfoData __typed = instance;
                    string __val = source.ReadString();
                    if(__val != null) {__typed.info = __val;} }
                    continue;
                case 2:
                    if(instance == null) {ProtoBuf.ProtoReader.NoteObject(instance = new NetMsg.C2GSSaveTreasureInfoData(), source); }
                    // A later field 2 replaces an earlier one, so only the last version seen
                    // survives.
                    instance.version = source.ReadInt32();
                    continue;
                default:
                    if(instance == null) {ProtoBuf.ProtoReader.NoteObject(instance = new NetMsg.C2GSSaveTreasureInfoData(), source); }
                    source.AppendExtensionData(instance);
                    continue;
            } }
        if(instance == null) {ProtoBuf.ProtoReader.NoteObject(instance = new NetMsg.C2GSSaveTreasureInfoData(), source); }
        return instance;
    }

    /// <summary>
    /// The message has no known fields of its own. The only bytes written come from extension data,
    /// and with none stored the output for this message is empty.
    /// </summary>
    private static void Write(NetMsg.C2GSShareNotifyData instance, ProtoBuf.ProtoWriter dest)
    {
        if(instance.GetType() != typeof(NetMsg.C2GSShareNotifyData)) {TypeModel.ThrowUnexpectedSubtype(typeof(NetMsg.C2GSShareNotifyData), instance.GetType());}
        // Extension data is the sole content written for this type.
        ProtoWriter.AppendExtensionData(instance, dest);
    }

    /// <summary>
    /// With no known field numbers, every field that arrives falls to the default branch and is
    /// kept as extension data.
    /// </summary>
    private static NetMsg.C2GSShareNotifyData Read(NetMsg.C2GSShareNotifyData instance, ProtoBuf.ProtoReader source)
    {
        int fieldNumber; while((fieldNumber = source.ReadFieldHeader()) > 0) { switch(fieldNumber) {
                default:
                    if(instance == null) {ProtoBuf.ProtoReader.NoteObject(instance = new NetMsg.C2GSShareNotifyData(), source); }
                    source.AppendExtensionData(instance);
                    continue;
            } }
        // Covers a message with no fields at all, which is the normal case for this type. The
        // caller gets a fresh object instead of null.
        if(instance == null) {ProtoBuf.ProtoReader.NoteObject(instance = new NetMsg.C2GSShareNotifyData(), source); }
        return instance;
    }

    /// <summary>
    /// Writes four fields in ascending order: activityid (1), acttype (2), value (3) and roleid
    /// (4). Both strings are skipped when null. Both ints are always written. For example, acttype
    /// -1 is emitted as header 0x10 followed by ten varint bytes, because WriteInt32 sign-extends
    /// negatives to 64 bits.
    /// </summary>
    private static void Write(NetMsg.C2GSSubmitWeekdayData instance, ProtoBuf.ProtoWriter dest)
    {
        // Exact-type check, the same guard as in every Write here.
        if(instance.GetType() != typeof(NetMsg.C2GSSubmitWeekdayData)) {TypeModel.ThrowUnexpectedSubtype(typeof(NetMsg.C2GSSubmitWeekdayData), instance.GetType());}
        { string val = instance.activityid; if(val != null) { ProtoWriter.WriteFieldHeader(1, WireType.String, dest); ProtoWriter.WriteString(val, dest); } }
        { int val = instance.acttype; ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest); ProtoWriter.WriteInt32(val, dest); }
        { int val = instance.value; ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest); ProtoWriter.WriteInt32(val, dest); }
        { string val = instance.roleid; if(val != null) { ProtoWriter.WriteFieldHeader(4, WireType.String, dest); ProtoWriter.WriteString(val, dest); } }
        ProtoWriter.AppendExtensionData(instance, dest);
    }

    /// <summary>
    /// Reads fields 1 to 4 back into activityid, acttype, value and roleid. Because dispatch is by
    /// field number, a sender may put roleid before activityid and the result is the same.
    /// </summary>
    private static NetMsg.C2GSSubmitWeekdayData Read(NetMsg.C2GSSubmitWeekdayData instance, ProtoBuf.ProtoReader source)
    {
        int fieldNumber; while((fieldNumber = source.ReadFieldHeader()) > 0) { switch(fieldNumber) {
                case 1:
                    if(instance == null) {ProtoBuf.ProtoReader.NoteObject(instance = new NetMsg.C2GSSubmitWeekdayData(), source); }
                    {NetMsg.C2GSSubmitWeekdayData __typed = instance;
                    string __val = source.ReadString();
                    // A null read keeps any existing activityid, which matters when merging into a
                    // supplied instance.
                    if(__val != null) {__typed.activityid = __val;} }
                    continue;
                case 2:
                    if(instance == null) {ProtoBuf.ProtoReader.NoteObject(instance = new NetMsg.C2GSSubmitWeekdayData(), source); }
                    instance.acttype = source.ReadInt32();
                    continue;
                case 3:
                    if(instance == null) {ProtoBuf.ProtoReader.NoteObject(instance = new NetMsg.C2GSSubmitWeekdayData(), source); }
                    instance.value = source.ReadInt32();
                    continue;
                case 4:
                    if(instance == null) {ProtoBuf.ProtoReader.NoteObject(instance = new NetMsg.C2GSSubmitWeekdayData(), source); }
                    {NetMsg.C2GSSubmitWeekdayData __typed = instance;
                    string __val = source.ReadString();
                    // Null-guarded the same way as field 1, so a null read does not erase roleid.
                    if(__val != null) {__typed.roleid = __val;} }
                    continue;
                default:
                    if(instance == null) {ProtoBuf.ProtoReader.NoteObject(instance = new NetMsg.C2GSSubmitWeekdayData(), source); }
                    source.AppendExtensionData(instance);
                    continue;
            } }
        if(instance == null) {ProtoBuf.ProtoReader.NoteObject(instance = new NetMsg.C2GSSubmitWeekdayData(), source); }
        return instance;
    }

    /// <summary>
    /// Writes twelve fields, numbered 1 to 12. Eight are ints and are always emitted, zero
    /// included. Four are strings (userid, charname, currole, curscene) and are left out when null.
    /// Every number is below 16, so each header fits in one byte. For example, field 11 with wire
    /// type String is (11 &lt;&lt; 3) | 2 = 90, and field 12 with wire type Variant is 12 &lt;&lt;
    /// 3 = 96.
    /// </summary>
    private static void Write(NetMsg.C2GSSyncClientInfoData instance, ProtoBuf.ProtoWriter dest)
    {
        // Rejects subclasses before any byte is written, so a failed call leaves no partial
        // message in dest.
        if(instance.GetType() != typeof(NetMsg.C2GSSyncClientInfoData)) {TypeModel.ThrowUnexpectedSubtype(typeof(NetMsg.C2GSSyncClientInfoData), instance.GetType());}
        { string val = instance.userid; if(val != null) { ProtoWriter.WriteFieldHeader(1, WireType.String, dest); ProtoWriter.WriteString(val, dest); } }
        { int val = instance.dbid; ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest); ProtoWriter.WriteInt32(val, dest); }
        { int val = instance.level; ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest); ProtoWriter.WriteInt32(val, dest); }
        { int val = instance.bestscroe; ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest); ProtoWriter.WriteInt32(val, dest); }
        { int val = instance.bestdistance; ProtoWriter.WriteFieldHeader(5, WireType.Variant, dest); ProtoWriter.WriteInt32(val, dest); }
        { int val = instance.bestmoney; ProtoWriter.WriteFieldHeader(6, WireType.Variant, dest); ProtoWriter.WriteInt32(val, dest); }
        { int val = instance.gold; ProtoWriter.WriteFieldHeader(7, WireType.Variant, dest); ProtoWriter.WriteInt32(val, dest); }
        { int val = instance.diamond; ProtoWriter.WriteFieldHeader(8, WireType.Variant, dest); ProtoWriter.WriteInt32(val, dest); }
        { string val = instance.charname; if(val != null) { ProtoWriter.WriteFieldHeader(9, WireType.String, dest); ProtoWriter.WriteString(val, dest); } }
        { string val = instance.currole; if(val != null) { ProtoWriter.WriteFieldHeader(10, WireType.String, dest); ProtoWriter.WriteString(val, dest); } }
        { string val = instance.curscene; if(val != null) { ProtoWriter.WriteFieldHeader(11, WireType.String, dest); ProtoWriter.WriteString(val, dest); } }
        { int val = instance.version; ProtoWriter.WriteFieldHeader(12, WireType.Variant, dest); ProtoWriter.WriteInt32(val, dest); }
        // Captured unknown fields follow field 12, keeping the ascending order for the known part.
        ProtoWriter.AppendExtensionData(instance, dest);
    }

    /// <summary>
    /// Maps field numbers 1 to 12 back to the members written above. Changing a number here without
    /// changing it in Write breaks the round trip for that member.
    /// </summary>
    private static NetMsg.C2GSSyncClientInfoData Read(NetMsg.C2GSSyncClientInfoData instance, ProtoBuf.ProtoReader source)
    {
        int fieldNumber; while((fieldNumber = source.ReadFieldHeader()) > 0) { switch(fieldNumber) {
                case 1:
                    if(instance == null) {ProtoBuf.ProtoReader.NoteObject(instance = new NetMsg.C2GSSyncClientInfoData(), source); }
                    {NetMsg.C2GSSyncClientInfoData __typed = instance;
                    string __val = source.ReadString();
                    if(__val != null) {__typed.userid = __val;} }
                    continue;
                case 2:
                    if(instance == null) {ProtoBuf.ProtoReader.NoteObject(instance = new NetMsg.C2GSSyncClientInfoData(), source); }
                    instance.dbid = source.ReadInt32();
                    continue;
                case 3:
                    if(instance == null) {ProtoBuf.ProtoReader.NoteObject(instance = new NetMsg.C2GSSyncClientInfoData(), source); }
                    instance.level = source.ReadInt32();
                    continue;
                case 4:
                    if(instance == null) {ProtoBuf.ProtoReader.NoteObject(instance = new NetMsg.C2GSSyncClientInfoData(), source); }
                    // The member bestscroe receives field 4, matching the number Write uses for
                    // it.
                    instance.bestscroe = source.ReadInt32();
                    continue;
                case 5:
                    if(instance == null) {ProtoBuf.ProtoReader.NoteObject(instance = new NetMsg.C2GSSyncClientInfoData(), source); }
                    instance.bestdistance = source.ReadInt32();
                    continue;
                case 6:
                    if(instance == null) {ProtoBuf.ProtoReader.NoteObject(instance = new NetMsg.C2GSSyncClientInfoData(), source); }
                    instance.bestmoney = source.ReadInt32();
                    continue;
                case 7:
                    if(instance == null) {ProtoBuf.ProtoReader.NoteObject(instance = new NetMsg.C2GSSyncClientInfoData(), source); }
                    instance.gold = source.ReadInt32();
                    continue;
                case 8:
                    if(instance == null) {ProtoBuf.ProtoReader.NoteObject(instance = new NetMsg.C2GSSyncClientInfoData(), source); }
                    instance.diamond = source.ReadInt32();
                    continue;
                case 9:
                    if(instance == null) {ProtoBuf.ProtoReader.NoteObject(instance = new NetMsg.C2GSSyncClientInfoData(), source); }
                    {NetMsg.C2GSSyncClientInfoData __typed = instance;
                    string __val = source.ReadString();
                    // The string cases read into a local first so a null result can be ignored
                    // rather than assigned.
                    if(__val != null) {__typed.charname = __val;} }
                    continue;
                case 10:
                    if(instance == null) {ProtoBuf.ProtoReader.NoteObject(instance = new NetMsg.C2GSSyncClientInfoData(), source); }
                    {NetMsg.C2GSSyncClientInfoData __typed = instance;
                    string __val = source.ReadString();
                    if(__val != null) {__typed.currole = __val;} }
                    continue;
                case 11:
                    if(instance == null) {ProtoBuf.ProtoReader.NoteObject(instance = new NetMsg.C2GSSyncClientInfoData(), source); }
                    {NetMsg.C2GSSyncClientInfoData __typed = instance;
                    string __val = source.ReadString();
                    if(__val != null) {__typed.curscene = __val;} }
                    continue;
                case 12:
                    if(instance == null) {ProtoBuf.ProtoReader.NoteObject(instance = new NetMsg.C2GSSyncClientInfoData(), source); }
                    // version is field 12 in this message, unlike the save messages where it is
                    // field 2.
                    instance.version = source.ReadInt32();
                    continue;
                default:
                    if(instance == null) {ProtoBuf.ProtoReader.NoteObject(instance = new NetMsg.C2GSSyncClientInfoData(), source); }
                    // Any field number above 12, or any other unlisted number, is preserved as
                    // extension data.
                    source.AppendExtensionData(instance);
                    continue;
            } }
        // With no bytes read, every int member keeps its default and every string member stays as
        // the constructor leaves it.
        if(instance == null) {ProtoBuf.ProtoReader.NoteObject(instance = new NetMsg.C2GSSyncClientInfoData(), source); }
        return instance;
    }

    /// <summary>
    /// Writes taskid as field 1 when it is not null, and value as field 2 always. Example: taskid
    /// null and value 4 produces only 0x10 0x04 plus any extension data.
    /// </summary>
    private static void Write(NetMsg.C2GSTaskSubmitData instance, ProtoBuf.ProtoWriter dest)
    {
        if(instance.GetType() != typeof(NetMsg.C2GSTaskSubmitData)) {TypeModel.ThrowUnexpectedSubtype(typeof(NetMsg.C2GSTaskSubmitData), instance.GetType());}
        { string val = instance.taskid; if(val != null) { ProtoWriter.WriteFieldHeader(1, WireType.String, dest); ProtoWriter.WriteString(val, dest); } }
        { int val = instance.value; ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest); ProtoWriter.WriteInt32(val, dest); }
        ProtoWriter.AppendExtensionData(instance, dest);
    }

    /// <summary>
    /// Reads taskid from field 1 and value from field 2. Other numbers become extension data.
    /// </summary>
    private static NetMsg.C2GSTaskSubmitData Read(NetMsg.C2GSTaskSubmitData instance, ProtoBuf.ProtoReader source)
    {
        int fieldNumber; while((fieldNumber = source.ReadFieldHeader()) > 0) { switch(fieldNumber) {
                case 1:
                    if(instance == null) {ProtoBuf.ProtoReader.NoteObject(instance = new NetMsg.C2GSTaskSubmitData(), source); }
                    {NetMsg.C2GSTaskSubmitData __typed = instance;
                    string __val = source.ReadString();
                    // A null read leaves taskid unchanged.
                    if(__val != null) {__typed.taskid = __val;} }
                    continue;
                case 2:
                    if(instance == null) {ProtoBuf.ProtoReader.NoteObject(instance = new NetMsg.C2GSTaskSubmitData(), source); }
                    instance.value = source.ReadInt32();
                    continue;
                default:
                    if(instance == null) {ProtoBuf.ProtoReader.NoteObject(instance = new NetMsg.C2GSTaskSubmitData(), source); }
                    source.AppendExtensionData(instance);
                    continue;
            } }
        if(instance == null) {ProtoBuf.ProtoReader.NoteObject(instance = new NetMsg.C2GSTaskSubmitData(), source); }
        return instance;
    }

    /// <summary>
    /// A single optional string field. When roleid is null and no extension data is stored, the
    /// message encodes to zero bytes.
    /// </summary>
    private static void Write(NetMsg.C2GSUnlockCharacterNotifyData instance, ProtoBuf.ProtoWriter dest)
    {
        if(instance.GetType() != typeof(NetMsg.C2GSUnlockCharacterNotifyData)) {TypeModel.ThrowUnexpectedSubtype(typeof(NetMsg.C2GSUnlockCharacterNotifyData), instance.GetType());}
        { string val = instance.roleid; if(val != null) { ProtoWriter.WriteFieldHeader(1, WireType.String, dest); ProtoWriter.WriteString(val, dest); } }
        ProtoWriter.AppendExtensionData(instance, dest);
    }

    /// <summary>
    /// Field 1 fills roleid. Anything else is kept as extension data.
    /// </summary>
    private static NetMsg.C2GSUnlockCharacterNotifyData Read(NetMsg.C2GSUnlockCharacterNotifyData instance, ProtoBuf.ProtoReader source)
    {
        int fieldNumber; while((fieldNumber = source.ReadFieldHeader()) > 0) { switch(fieldNumber) {
                case 1:
                    if(instance == null) {ProtoBuf.ProtoReader.NoteObject(instance = new NetMsg.C2GSUnlockCharacterNotifyData(), source); }
                    {NetMsg.C2GSUnlockCharacterNotifyData __typed = instance;
                    string __val = source.ReadString();
                    // A null read does not clear an existing roleid.
                    if(__val != null) {__typed.roleid = __val;} }
                    continue;
                default:
                    if(instance == null) {ProtoBuf.ProtoReader.NoteObject(instance = new NetMsg.C2GSUnlockCharacterNotifyData(), source); }
                    source.AppendExtensionData(instance);
                    continue;
            } }
        if(instance == null) {ProtoBuf.ProtoReader.NoteObject(instance = new NetMsg.C2GSUnlockCharacterNotifyData(), source); }
        return instance;
    }

    /// <summary>
    /// Writes pid as field 1 only when it is not null. Example: pid "7" encodes as 0x0A 0x01
    /// followed by the one character.
    /// </summary>
    private static void Write(NetMsg.C2GSUnlockTreasureNotifyData instance, ProtoBuf.ProtoWriter dest)
    {
        if(instance.GetType() != typeof(NetMsg.C2GSUnlockTreasureNotifyData)) {TypeModel.ThrowUnexpectedSubtype(typeof(NetMsg.C2GSUnlockTreasureNotifyData), instance.GetType());}
        { string val = instance.pid; if(val != null) { ProtoWriter.WriteFieldHeader(1, WireType.String, dest); ProtoWriter.WriteString(val, dest); } }
        ProtoWriter.AppendExtensionData(instance, dest);
    }

    /// <summary>
    /// Field 1 fills pid and other numbers go to extension data. An empty input still returns a new
    /// instance.
    /// </summary>
    private static NetMsg.C2GSUnlockTreasureNotifyData Read(NetMsg.C2GSUnlockTreasureNotifyData instance, ProtoBuf.ProtoReader source)
    {
        int fieldNumber; while((fieldNumber = source.ReadFieldHeader()) > 0) { switch(fieldNumber) {
                case 1:
                    if(instance == null) {ProtoBuf.ProtoReader.NoteObject(instance = new NetMsg.C2GSUnlockTreasureNotifyData(), source); }
                    {NetMsg.C2GSUnlockTreasureNotifyData __typed = instance;
                    string __val = source.ReadString();
                    // A null read keeps the current pid.
                    if(__val != null) {__typed.pid = __val;} }
                    continue;
                default:
                    if(instance == null) {ProtoBuf.ProtoReader.NoteObject(instance = new NetMsg.C2GSUnlockTreasureNotifyData(), source); }
                    source.AppendExtensionData(instance);
                    continue;
            } }
        if(instance == null) {ProtoBuf.ProtoReader.NoteObject(instance = new NetMsg.C2GSUnlockTreasureNotifyData(), source); }
        return instance;
    }

    /// <summary>
    /// Writes remain as field 1 with wire type Variant. It is written even when it is 0, as 0x08
    /// 0x00.
    /// </summary>
    private static void Write(NetMsg.ConnectionKeepAliveData instance, ProtoBuf.ProtoWriter dest)
    {
        if(instance.GetType() != typeof(NetMsg.ConnectionKeepAliveData)) {TypeModel.ThrowUnexpectedSubtype(typeof(NetMsg.ConnectionKeepAliveData), instance.GetType());}
        { int val = instance.remain; ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest); ProtoWriter.WriteInt32(val, dest); }
        ProtoWriter.AppendExtensionData(instance, dest);
    }

    /// <summary>
    /// remain is the only known field. A repeated field 1 overwrites, so the last value wins.
    /// </summary>
    private static NetMsg.ConnectionKeepAliveData Read(NetMsg.ConnectionKeepAliveData instance, ProtoBuf.ProtoReader source)
    {
        int fieldNumber; while((fieldNumber = source.ReadFieldHeader()) > 0) { switch(fieldNumber) {
                case 1:
                    if(instance == null) {ProtoBuf.ProtoReader.NoteObject(instance = new NetMsg.ConnectionKeepAliveData(), source); }
                    // ReadInt32 fails if the varint does not fit in 32 bits, so a malformed remain
                    // stops the read rather than being truncated.
                    instance.remain = source.ReadInt32();
                    continue;
                default:
                    if(instance == null) {ProtoBuf.ProtoReader.NoteObject(instance = new NetMsg.ConnectionKeepAliveData(), source); }
                    source.AppendExtensionData(instance);
                    continue;
            } }
        if(instance == null) {ProtoBuf.ProtoReader.NoteObject(instance = new NetMsg.ConnectionKeepAliveData(), source); }
        return instance;
    }

    /// <summary>
    /// Writes ret as field 1, always present, and activitytitle as field 2, skipped when null.
    /// </summary>
    private static void Write(NetMsg.GS2CActivityFulfillData instance, ProtoBuf.ProtoWriter dest)
    {
        // The same exact-type guard as every other Write in this class.
        if(instance.GetType() != typeof(NetMsg.GS2CActivityFulfillData)) {TypeModel.ThrowUnexpectedSubtype(typeof(NetMsg.GS2CActivityFulfillData), instance.GetType());}
        { int val = instance.ret; ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest); ProtoWriter.WriteInt32(val, dest); }
        { string val = instance.activitytitle; if(val != null) { ProtoWriter.WriteFieldHeader(2, WireType.String, dest); ProtoWriter.WriteString(val, dest); } }
        ProtoWriter.AppendExtensionData(instance, dest);
    }

    /// <summary>
    /// Reads ret from field 1 and activitytitle from field 2, tolerating either order.
    /// </summary>
    private static NetMsg.GS2CActivityFulfillData Read(NetMsg.GS2CActivityFulfillData instance, ProtoBuf.ProtoReader source)
    {
        int fieldNumber; while((fieldNumber = source.ReadFieldHeader()) > 0) { switch(fieldNumber) {
                case 1:
                    if(instance == null) {ProtoBuf.ProtoReader.NoteObject(instance = new NetMsg.GS2CActivityFulfillData(), source); }
                    instance.ret = source.ReadInt32();
                    continue;
                case 2:
                    if(instance == null) {ProtoBuf.ProtoReader.NoteObject(instance = new NetMsg.GS2CActivityFulfillData(), source); }
                    {NetMsg.GS2CActivityFulfillData __typed = instance;
                    string __val = source.ReadString();
                    // A null read keeps the current activitytitle.
                    if(__val != null) {__typed.activitytitle = __val;} }
                    continue;
                default:
                    if(instance == null) {ProtoBuf.ProtoReader.NoteObject(instance = new NetMsg.GS2CActivityFulfillData(), source); }
                    source.AppendExtensionData(instance);
                    continue;
            } }
        if(instance == null) {ProtoBuf.ProtoReader.NoteObject(instance = new NetMsg.GS2CActivityFulfillData(), source); }
        return instance;
    }

    /// <summary>
    /// Writes ret (1), day (2) and rewardcount (4) as varints, always. rewardpid (3) is a string
    /// and is skipped when null. With rewardpid null, the output goes straight from field 2 to
    /// field 4, and a reader then sees no field 3.
    /// </summary>
    private static void Write(NetMsg.GS2CApplyLogonAwardReturnData instance, ProtoBuf.ProtoWriter dest)
    {
        if(instance.GetType() != typeof(NetMsg.GS2CApplyLogonAwardReturnData)) {TypeModel.ThrowUnexpectedSubtype(typeof(NetMsg.GS2CApplyLogonAwardReturnData), instance.GetType());}
        { int val = instance.ret; ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest); ProtoWriter.WriteInt32(val, dest); }
        { int val = instance.day; ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest); ProtoWriter.WriteInt32(val, dest); }
        { string val = instance.rewardpid; if(val != null) { ProtoWriter.WriteFieldHeader(3, WireType.String, dest); ProtoWriter.WriteString(val, dest); } }
        { int val = instance.rewardcount; ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest); ProtoWriter.WriteInt32(val, dest); }
        // Extension data is appended last, after field 4.
        ProtoWriter.AppendExtensionData(instance, dest);
    }
}

#pragma warning restore 1591
