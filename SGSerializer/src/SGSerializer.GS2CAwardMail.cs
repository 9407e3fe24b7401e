/*
 * Converts NetMsg message objects to and from the protocol buffers wire format inside the
 * SGSerializer type model, through static Write and Read overloads chosen by the message type.
 * Write emits each member under a fixed field number in ascending order, then re-emits any
 * extension data stored on the object. Read walks field headers until the reader reports none
 * left, sends each known number to its member and keeps unknown numbers as extension data, so they
 * survive a read-then-write round trip. Read either merges into a caller-supplied instance or,
 * given null, creates and registers one on demand, so it never returns null.
 */
using System;
using ProtoBuf;
using ProtoBuf.Meta;

public sealed partial class SGSerializer : TypeModel
{
	/// <summary>
	/// Decodes field 1 to ret, 2 to day, 3 to rewardpid and 4 to rewardcount, merging into obj when
	/// one is passed. Members whose fields are absent from the stream keep their prior values, or
	/// their defaults on a fresh instance. If a field number repeats, the last occurrence wins
	/// because each read simply overwrites the member.
	/// </summary>
	private static NetMsg.GS2CApplyLogonAwardReturnData Read(NetMsg.GS2CApplyLogonAwardReturnData obj, ProtoBuf.ProtoReader reader)
	{
		int num;
		// ReadFieldHeader returns the field number of the next tag and a non-positive value at the
		// end of the current message. For example, the tag byte 0x08 decodes as field 1 with wire
		// type varint, and 0x1A decodes as field 3 with wire type length-delimited.
		while ((num = reader.ReadFieldHeader()) > 0)
		{
			if (num == 1)
			{
				// The instance is created lazily, inside each branch, so that it exists before the
				// first member is assigned. NoteObject registers the new object with the reader
				// straight after construction, before any of its members are filled in.
				if (obj == null) { object obj2 = new NetMsg.GS2CApplyLogonAwardReturnData(); ProtoReader.NoteObject(obj2, reader); obj = (NetMsg.GS2CApplyLogonAwardReturnData) (obj2); }
				obj.ret = reader.ReadInt32();
			}
			else if (num == 2)
			{
				if (obj == null) { object obj2 = new NetMsg.GS2CApplyLogonAwardReturnData(); ProtoReader.NoteObject(obj2, reader); obj = (NetMsg.GS2CApplyLogonAwardReturnData) (obj2); }
				obj.day = reader.ReadInt32();
			}
			else if (num == 3)
			{
				if (obj == null) { object obj2 = new NetMsg.GS2CApplyLogonAwardReturnData(); ProtoReader.NoteObject(obj2, reader); obj = (NetMsg.GS2CApplyLogonAwardReturnData) (obj2); }
				// A null result from ReadString leaves the previous rewardpid in place instead of
				// clearing it. An empty string is still assigned.
				string tmpstring2 = reader.ReadString(); if (tmpstring2 != null) obj.rewardpid = tmpstring2;
			}
			else if (num == 4)
			{
				if (obj == null) { object obj2 = new NetMsg.GS2CApplyLogonAwardReturnData(); ProtoReader.NoteObject(obj2, reader); obj = (NetMsg.GS2CApplyLogonAwardReturnData) (obj2); }
				obj.rewardcount = reader.ReadInt32();
			}
			else
			{
				if (obj == null) { object obj2 = new NetMsg.GS2CApplyLogonAwardReturnData(); ProtoReader.NoteObject(obj2, reader); obj = (NetMsg.GS2CApplyLogonAwardReturnData) (obj2); }
				// Any field number other than 1 to 4 is handed to the object's extension storage
				// instead of being dropped. A Write for the same type that calls
				// AppendExtensionData can then emit it again unchanged.
				reader.AppendExtensionData(obj);
			}
		}
		// For an empty message the loop body never runs, so this creates a default instance and
		// keeps the result non-null for callers.
		if (obj == null) { object obj2 = new NetMsg.GS2CApplyLogonAwardReturnData(); ProtoReader.NoteObject(obj2, reader); obj = (NetMsg.GS2CApplyLogonAwardReturnData) (obj2); }
		return (NetMsg.GS2CApplyLogonAwardReturnData) obj;
	}

	/// <summary>
	/// Emits ret as field 1 and username as field 2, using the same numbers that the matching Read
	/// expects.
	/// </summary>
	private static void Write(NetMsg.GS2CChangeCharNameData obj, ProtoBuf.ProtoWriter writer)
	{
		// Only the exact type is accepted. A derived instance throws here, before anything reaches
		// the writer, because this method would not know how to serialize the subclass's extra
		// members.
		if (obj.GetType() != typeof(NetMsg.GS2CChangeCharNameData)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(NetMsg.GS2CChangeCharNameData), obj.GetType());
		// Integers are written unconditionally, with no skip for default values. For example, ret
		// = 0 still produces the two bytes 0x08 0x00, and a negative int32 is encoded as a
		// ten-byte varint.
		int tmpret2 = obj.ret; ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer); ProtoWriter.WriteInt32(tmpret2, writer);
		// A null username writes nothing at all, not even a header. When read back, the field is
		// absent and the member keeps whatever value the target already had.
		string tmpusername2 = obj.username; if (tmpusername2 != null) { ProtoWriter.WriteFieldHeader(2, WireType.String, writer); ProtoWriter.WriteString(tmpusername2, writer); }
		// Appended after the known fields, so unknown fields captured by an earlier Read are
		// written back out last.
		ProtoWriter.AppendExtensionData(obj, writer);
	}

	/// <summary>
	/// Field 1 goes to ret and field 2 to username. Everything else is stored as extension data.
	/// </summary>
	private static NetMsg.GS2CChangeCharNameData Read(NetMsg.GS2CChangeCharNameData obj, ProtoBuf.ProtoReader reader)
	{
		int num;
		while ((num = reader.ReadFieldHeader()) > 0)
		{
			if (num == 1)
			{
				if (obj == null) { object obj2 = new NetMsg.GS2CChangeCharNameData(); ProtoReader.NoteObject(obj2, reader); obj = (NetMsg.GS2CChangeCharNameData) (obj2); }
				obj.ret = reader.ReadInt32();
			}
			else if (num == 2)
			{
				if (obj == null) { object obj2 = new NetMsg.GS2CChangeCharNameData(); ProtoReader.NoteObject(obj2, reader); obj = (NetMsg.GS2CChangeCharNameData) (obj2); }
				// A null string from the reader is ignored, so an existing username survives.
				string tmpstring2 = reader.ReadString(); if (tmpstring2 != null) obj.username = tmpstring2;
			}
			else
			{
				if (obj == null) { object obj2 = new NetMsg.GS2CChangeCharNameData(); ProtoReader.NoteObject(obj2, reader); obj = (NetMsg.GS2CChangeCharNameData) (obj2); }
				// Unrecognised numbers, for example a field 3 added to the message later, are kept
				// on the object instead of making the read fail.
				reader.AppendExtensionData(obj);
			}
		}
		// Guarantees a non-null return even when the stream holds no fields.
		if (obj == null) { object obj2 = new NetMsg.GS2CChangeCharNameData(); ProtoReader.NoteObject(obj2, reader); obj = (NetMsg.GS2CChangeCharNameData) (obj2); }
		return (NetMsg.GS2CChangeCharNameData) obj;
	}

	/// <summary>
	/// Field 1 is the 64-bit mailid, field 2 is rewardtype and field 3 is rewardvalue. These must
	/// stay in step with the Read overload below.
	/// </summary>
	private static void Write(NetMsg.GS2CGetMailReturnData obj, ProtoBuf.ProtoWriter writer)
	{
		if (obj.GetType() != typeof(NetMsg.GS2CGetMailReturnData)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(NetMsg.GS2CGetMailReturnData), obj.GetType());
		// mailid uses WriteInt64, so values outside the int32 range are encoded in full. The
		// matching Read must therefore use ReadInt64 for field 1.
		long tmpmailid2 = obj.mailid; ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer); ProtoWriter.WriteInt64(tmpmailid2, writer);
		int tmprewardtype2 = obj.rewardtype; ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer); ProtoWriter.WriteInt32(tmprewardtype2, writer);
		// rewardvalue is optional on the wire and is emitted only when it is non-null.
		string tmprewardvalue2 = obj.rewardvalue; if (tmprewardvalue2 != null) { ProtoWriter.WriteFieldHeader(3, WireType.String, writer); ProtoWriter.WriteString(tmprewardvalue2, writer); }
		ProtoWriter.AppendExtensionData(obj, writer);
	}

	/// <summary>
	/// Merges fields 1 to 3 into obj, creating it on first use. Absent fields leave members
	/// untouched.
	/// </summary>
	private static NetMsg.GS2CGetMailReturnData Read(NetMsg.GS2CGetMailReturnData obj, ProtoBuf.ProtoReader reader)
	{
		int num;
		while ((num = reader.ReadFieldHeader()) > 0)
		{
			if (num == 1)
			{
				if (obj == null) { object obj2 = new NetMsg.GS2CGetMailReturnData(); ProtoReader.NoteObject(obj2, reader); obj = (NetMsg.GS2CGetMailReturnData) (obj2); }
				// Read as a 64-bit varint to match WriteInt64 on the writing side. Narrowing this
				// to ReadInt32 would break mail ids larger than int32.
				obj.mailid = reader.ReadInt64();
			}
			else if (num == 2)
			{
				if (obj == null) { object obj2 = new NetMsg.GS2CGetMailReturnData(); ProtoReader.NoteObject(obj2, reader); obj = (NetMsg.GS2CGetMailReturnData) (obj2); }
				obj.rewardtype = reader.ReadInt32();
			}
			else if (num == 3)
			{
				if (obj == null) { object obj2 = new NetMsg.GS2CGetMailReturnData(); ProtoReader.NoteObject(obj2, reader); obj = (NetMsg.GS2CGetMailReturnData) (obj2); }
				// Keeps the existing rewardvalue when the reader yields null.
				string tmpstring2 = reader.ReadString(); if (tmpstring2 != null) obj.rewardvalue = tmpstring2;
			}
			else
			{
				if (obj == null) { object obj2 = new NetMsg.GS2CGetMailReturnData(); ProtoReader.NoteObject(obj2, reader); obj = (NetMsg.GS2CGetMailReturnData) (obj2); }
				reader.AppendExtensionData(obj);
			}
		}
		if (obj == null) { object obj2 = new NetMsg.GS2CGetMailReturnData(); ProtoReader.NoteObject(obj2, reader); obj = (NetMsg.GS2CGetMailReturnData) (obj2); }
		return (NetMsg.GS2CGetMailReturnData) obj;
	}

	/// <summary>
	/// Field 1 is pid, a string, and field 2 is count, an int32. The order of fields here is the
	/// order they appear on the wire.
	/// </summary>
	private static void Write(NetMsg.GS2CGetWeekdayProgressAwardReturnData obj, ProtoBuf.ProtoWriter writer)
	{
		if (obj.GetType() != typeof(NetMsg.GS2CGetWeekdayProgressAwardReturnData)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(NetMsg.GS2CGetWeekdayProgressAwardReturnData), obj.GetType());
		// Tag byte 0x0A, field 1 with the length-delimited wire type, followed by the length and
		// the string bytes. The whole field is skipped when pid is null.
		string tmppid2 = obj.pid; if (tmppid2 != null) { ProtoWriter.WriteFieldHeader(1, WireType.String, writer); ProtoWriter.WriteString(tmppid2, writer); }
		// count is always emitted, even at zero, so a reader always sees field 2 from this writer.
		int tmpcount2 = obj.count; ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer); ProtoWriter.WriteInt32(tmpcount2, writer);
		ProtoWriter.AppendExtensionData(obj, writer);
	}

	/// <summary>
	/// Mirrors the Write above: field 1 goes to pid and field 2 to count, with unknown fields sent
	/// to extension data.
	/// </summary>
	private static NetMsg.GS2CGetWeekdayProgressAwardReturnData Read(NetMsg.GS2CGetWeekdayProgressAwardReturnData obj, ProtoBuf.ProtoReader reader)
	{
		int num;
		while ((num = reader.ReadFieldHeader()) > 0)
		{
			if (num == 1)
			{
				if (obj == null) { object obj2 = new NetMsg.GS2CGetWeekdayProgressAwardReturnData(); ProtoReader.NoteObject(obj2, reader); obj = (NetMsg.GS2CGetWeekdayProgressAwardReturnData) (obj2); }
				// The null check preserves any pid already present on a supplied instance.
				string tmpstring2 = reader.ReadString(); if (tmpstring2 != null) obj.pid = tmpstring2;
			}
			else if (num == 2)
			{
				if (obj == null) { object obj2 = new NetMsg.GS2CGetWeekdayProgressAwardReturnData(); ProtoReader.NoteObject(obj2, reader); obj = (NetMsg.GS2CGetWeekdayProgressAwardReturnData) (obj2); }
				obj.count = reader.ReadInt32();
			}
			else
			{
				if (obj == null) { object obj2 = new NetMsg.GS2CGetWeekdayProgressAwardReturnData(); ProtoReader.NoteObject(obj2, reader); obj = (NetMsg.GS2CGetWeekdayProgressAwardReturnData) (obj2); }
				reader.AppendExtensionData(obj);
			}
		}
		if (obj == null) { object obj2 = new NetMsg.GS2CGetWeekdayProgressAwardReturnData(); ProtoReader.NoteObject(obj2, reader); obj = (NetMsg.GS2CGetWeekdayProgressAwardReturnData) (obj2); }
		return (NetMsg.GS2CGetWeekdayProgressAwardReturnData) obj;
	}

	/// <summary>
	/// Both members are int32 varints written without a default check, so every call emits fields 1
	/// and 2.
	/// </summary>
	private static void Write(NetMsg.GS2CLoadLogonAwardReturnData obj, ProtoBuf.ProtoWriter writer)
	{
		if (obj.GetType() != typeof(NetMsg.GS2CLoadLogonAwardReturnData)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(NetMsg.GS2CLoadLogonAwardReturnData), obj.GetType());
		// ret and day go under field numbers 1 and 2. These share numbers with the first two
		// fields of the logon-award reply decoded at the top, but each message type has its own
		// overloads.
		int tmpret2 = obj.ret; ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer); ProtoWriter.WriteInt32(tmpret2, writer);
		int tmpday2 = obj.day; ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer); ProtoWriter.WriteInt32(tmpday2, writer);
		ProtoWriter.AppendExtensionData(obj, writer);
	}

	/// <summary>
	/// Field 1 goes to ret and field 2 to day. Any other number is stored as extension data.
	/// </summary>
	private static NetMsg.GS2CLoadLogonAwardReturnData Read(NetMsg.GS2CLoadLogonAwardReturnData obj, ProtoBuf.ProtoReader reader)
	{
		int num;
		while ((num = reader.ReadFieldHeader()) > 0)
		{
			if (num == 1)
			{
				if (obj == null) { object obj2 = new NetMsg.GS2CLoadLogonAwardReturnData(); ProtoReader.NoteObject(obj2, reader); obj = (NetMsg.GS2CLoadLogonAwardReturnData) (obj2); }
				obj.ret = reader.ReadInt32();
			}
			else if (num == 2)
			{
				if (obj == null) { object obj2 = new NetMsg.GS2CLoadLogonAwardReturnData(); ProtoReader.NoteObject(obj2, reader); obj = (NetMsg.GS2CLoadLogonAwardReturnData) (obj2); }
				obj.day = reader.ReadInt32();
			}
			else
			{
				if (obj == null) { object obj2 = new NetMsg.GS2CLoadLogonAwardReturnData(); ProtoReader.NoteObject(obj2, reader); obj = (NetMsg.GS2CLoadLogonAwardReturnData) (obj2); }
				reader.AppendExtensionData(obj);
			}
		}
		if (obj == null) { object obj2 = new NetMsg.GS2CLoadLogonAwardReturnData(); ProtoReader.NoteObject(obj2, reader); obj = (NetMsg.GS2CLoadLogonAwardReturnData) (obj2); }
		return (NetMsg.GS2CLoadLogonAwardReturnData) obj;
	}

	/// <summary>
	/// Writes seven fields in order: totalcount, mailid as 64-bit, title, content, rewardtype,
	/// rewardvalue and sendtime. The four string fields are omitted when null.
	/// </summary>
	private static void Write(NetMsg.GS2CLoadMailReturnData obj, ProtoBuf.ProtoWriter writer)
	{
		if (obj.GetType() != typeof(NetMsg.GS2CLoadMailReturnData)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(NetMsg.GS2CLoadMailReturnData), obj.GetType());
		// totalcount is written as field 1 even when it is zero, so its presence on the wire
		// carries no meaning.
		int tmptotalcount2 = obj.totalcount; ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer); ProtoWriter.WriteInt32(tmptotalcount2, writer);
		long tmpmailid2 = obj.mailid; ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer); ProtoWriter.WriteInt64(tmpmailid2, writer);
		string tmptitle2 = obj.title; if (tmptitle2 != null) { ProtoWriter.WriteFieldHeader(3, WireType.String, writer); ProtoWriter.WriteString(tmptitle2, writer); }
		string tmpcontent2 = obj.content; if (tmpcontent2 != null) { ProtoWriter.WriteFieldHeader(4, WireType.String, writer); ProtoWriter.WriteString(tmpcontent2, writer); }
		int tmprewardtype2 = obj.rewardtype; ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer); ProtoWriter.WriteInt32(tmprewardtype2, writer);
		string tmprewardvalue2 = obj.rewardvalue; if (tmprewardvalue2 != null) { ProtoWriter.WriteFieldHeader(6, WireType.String, writer); ProtoWriter.WriteString(tmprewardvalue2, writer); }
		// sendtime travels as a string, field 7, with no date parsing or formatting done here.
		string tmpsendtime2 = obj.sendtime; if (tmpsendtime2 != null) { ProtoWriter.WriteFieldHeader(7, WireType.String, writer); ProtoWriter.WriteString(tmpsendtime2, writer); }
		ProtoWriter.AppendExtensionData(obj, writer);
	}

	/// <summary>
	/// Decodes the seven mail fields into obj. Field 2 must be read as Int64 to match the writer,
	/// and the string fields 3, 4, 6 and 7 only overwrite members when non-null.
	/// </summary>
	private static NetMsg.GS2CLoadMailReturnData Read(NetMsg.GS2CLoadMailReturnData obj, ProtoBuf.ProtoReader reader)
	{
		int num;
		while ((num = reader.ReadFieldHeader()) > 0)
		{
			if (num == 1)
			{
				if (obj == null) { object obj2 = new NetMsg.GS2CLoadMailReturnData(); ProtoReader.NoteObject(obj2, reader); obj = (NetMsg.GS2CLoadMailReturnData) (obj2); }
				obj.totalcount = reader.ReadInt32();
			}
			else if (num == 2)
			{
				if (obj == null) { object obj2 = new NetMsg.GS2CLoadMailReturnData(); ProtoReader.NoteObject(obj2, reader); obj = (NetMsg.GS2CLoadMailReturnData) (obj2); }
				obj.mailid = reader.ReadInt64();
			}
			else if (num == 3)
			{
				if (obj == null) { object obj2 = new NetMsg.GS2CLoadMailReturnData(); ProtoReader.NoteObject(obj2, reader); obj = (NetMsg.GS2CLoadMailReturnData) (obj2); }
				// A null title from the reader leaves the existing title in place.
				string tmpstring2 = reader.ReadString(); if (tmpstring2 != null) obj.title = tmpstring2;
			}
			else if (num == 4)
			{
				if (obj == null) { object obj2 = new NetMsg.GS2CLoadMailReturnData(); ProtoReader.NoteObject(obj2, reader); obj = (NetMsg.GS2CLoadMailReturnData) (obj2); }
				string tmpstring2 = reader.ReadString(); if (tmpstring2 != null) obj.content = tmpstring2;
			}
			else if (num == 5)
			{
				if (obj == null) { object obj2 = new NetMsg.GS2CLoadMailReturnData(); ProtoReader.NoteObject(obj2, reader); obj = (NetMsg.GS2CLoadMailReturnData) (obj2); }
				obj.rewardtype = reader.ReadInt32();
			}
			else if (num == 6)
			{
				if (obj == null) { object obj2 = new NetMsg.GS2CLoadMailReturnData(); ProtoReader.NoteObject(obj2, reader); obj = (NetMsg.GS2CLoadMailReturnData) (obj2); }
				string tmpstring2 = reader.ReadString(); if (tmpstring2 != null) obj.rewardvalue = tmpstring2;
			}
			else if (num == 7)
			{
				if (obj == null) { object obj2 = new NetMsg.GS2CLoadMailReturnData(); ProtoReader.NoteObject(obj2, reader); obj = (NetMsg.GS2CLoadMailReturnData) (obj2); }
				// sendtime is stored exactly as received.
				string tmpstring2 = reader.ReadString(); if (tmpstring2 != null) obj.sendtime = tmpstring2;
			}
			else
			{
				if (obj == null) { object obj2 = new NetMsg.GS2CLoadMailReturnData(); ProtoReader.NoteObject(obj2, reader); obj = (NetMsg.GS2CLoadMailReturnData) (obj2); }
				reader.AppendExtensionData(obj);
			}
		}
		if (obj == null) { object obj2 = new NetMsg.GS2CLoadMailReturnData(); ProtoReader.NoteObject(obj2, reader); obj = (NetMsg.GS2CLoadMailReturnData) (obj2); }
		return (NetMsg.GS2CLoadMailReturnData) obj;
	}

	/// <summary>
	/// Fields 1 and 2 are strings, activityid and sn, each skipped when null. Fields 3 and 4 are
	/// int32 values, dbid and value, which are always written.
	/// </summary>
	private static void Write(NetMsg.GS2CLoadWeekdayUpperValueReturnData obj, ProtoBuf.ProtoWriter writer)
	{
		if (obj.GetType() != typeof(NetMsg.GS2CLoadWeekdayUpperValueReturnData)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(NetMsg.GS2CLoadWeekdayUpperValueReturnData), obj.GetType());
		// With activityid null and sn non-null, the stream starts with tag 0x12 for field 2. The
		// reader handles this because it dispatches on the number and not on position.
		string tmpactivityid2 = obj.activityid; if (tmpactivityid2 != null) { ProtoWriter.WriteFieldHeader(1, WireType.String, writer); ProtoWriter.WriteString(tmpactivityid2, writer); }
		string tmpsn2 = obj.sn; if (tmpsn2 != null) { ProtoWriter.WriteFieldHeader(2, WireType.String, writer); ProtoWriter.WriteString(tmpsn2, writer); }
		// Tag byte 0x18 encodes field 3 with the varint wire type.
		int tmpdbid2 = obj.dbid; ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer); ProtoWriter.WriteInt32(tmpdbid2, writer);
		int tmpvalue2 = obj.value; ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer); ProtoWriter.WriteInt32(tmpvalue2, writer);
		ProtoWriter.AppendExtensionData(obj, writer);
	}

	/// <summary>
	/// Field 1 goes to activityid, 2 to sn, 3 to dbid and 4 to value. Unknown numbers go to
	/// extension data, and absent ones keep prior values.
	/// </summary>
	private static NetMsg.GS2CLoadWeekdayUpperValueReturnData Read(NetMsg.GS2CLoadWeekdayUpperValueReturnData obj, ProtoBuf.ProtoReader reader)
	{
		int num;
		while ((num = reader.ReadFieldHeader()) > 0)
		{
			if (num == 1)
			{
				if (obj == null) { object obj2 = new NetMsg.GS2CLoadWeekdayUpperValueReturnData(); ProtoReader.NoteObject(obj2, reader); obj = (NetMsg.GS2CLoadWeekdayUpperValueReturnData) (obj2); }
				// Ignores a null string so that a merge target keeps its activityid.
				string tmpstring2 = reader.ReadString(); if (tmpstring2 != null) obj.activityid = tmpstring2;
			}
			else if (num == 2)
			{
				if (obj == null) { object obj2 = new NetMsg.GS2CLoadWeekdayUpperValueReturnData(); ProtoReader.NoteObject(obj2, reader); obj = (NetMsg.GS2CLoadWeekdayUpperValueReturnData) (obj2); }
				string tmpstring2 = reader.ReadString(); if (tmpstring2 != null) obj.sn = tmpstring2;
			}
			else if (num == 3)
			{
				if (obj == null) { object obj2 = new NetMsg.GS2CLoadWeekdayUpperValueReturnData(); ProtoReader.NoteObject(obj2, reader); obj = (NetMsg.GS2CLoadWeekdayUpperValueReturnData) (obj2); }
				obj.dbid = reader.ReadInt32();
			}
			else if (num == 4)
			{
				if (obj == null) { object obj2 = new NetMsg.GS2CLoadWeekdayUpperValueReturnData(); ProtoReader.NoteObject(obj2, reader); obj = (NetMsg.GS2CLoadWeekdayUpperValueReturnData) (obj2); }
				obj.value = reader.ReadInt32();
			}
			else
			{
				if (obj == null) { object obj2 = new NetMsg.GS2CLoadWeekdayUpperValueReturnData(); ProtoReader.NoteObject(obj2, reader); obj = (NetMsg.GS2CLoadWeekdayUpperValueReturnData) (obj2); }
				reader.AppendExtensionData(obj);
			}
		}
		if (obj == null) { object obj2 = new NetMsg.GS2CLoadWeekdayUpperValueReturnData(); ProtoReader.NoteObject(obj2, reader); obj = (NetMsg.GS2CLoadWeekdayUpperValueReturnData) (obj2); }
		return (NetMsg.GS2CLoadWeekdayUpperValueReturnData) obj;
	}

	/// <summary>
	/// Writes eleven fields: totalcount, curindex, activityid, acttype, roleid, value, award1 to
	/// award3, rankaward and rank. Only activityid and roleid can be omitted, when null.
	/// </summary>
	private static void Write(NetMsg.GS2CMyWeekdayDataNotifyData obj, ProtoBuf.ProtoWriter writer)
	{
		if (obj.GetType() != typeof(NetMsg.GS2CMyWeekdayDataNotifyData)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(NetMsg.GS2CMyWeekdayDataNotifyData), obj.GetType());
		// Every int32 here is written without a default check, so a fresh object still produces
		// nine varint fields.
		int tmptotalcount2 = obj.totalcount; ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer); ProtoWriter.WriteInt32(tmptotalcount2, writer);
		int tmpcurindex2 = obj.curindex; ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer); ProtoWriter.WriteInt32(tmpcurindex2, writer);
		string tmpactivityid2 = obj.activityid; if (tmpactivityid2 != null) { ProtoWriter.WriteFieldHeader(3, WireType.String, writer); ProtoWriter.WriteString(tmpactivityid2, writer); }
		int tmpacttype2 = obj.acttype; ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer); ProtoWriter.WriteInt32(tmpacttype2, writer);
		string tmproleid2 = obj.roleid; if (tmproleid2 != null) { ProtoWriter.WriteFieldHeader(5, WireType.String, writer); ProtoWriter.WriteString(tmproleid2, writer); }
		int tmpvalue2 = obj.value; ProtoWriter.WriteFieldHeader(6, WireType.Variant, writer); ProtoWriter.WriteInt32(tmpvalue2, writer);
		int tmpaward12 = obj.award1; ProtoWriter.WriteFieldHeader(7, WireType.Variant, writer); ProtoWriter.WriteInt32(tmpaward12, writer);
		int tmpaward22 = obj.award2; ProtoWriter.WriteFieldHeader(8, WireType.Variant, writer); ProtoWriter.WriteInt32(tmpaward22, writer);
		int tmpaward32 = obj.award3; ProtoWriter.WriteFieldHeader(9, WireType.Variant, writer); ProtoWriter.WriteInt32(tmpaward32, writer);
		// Fields 10 and up still fit a one-byte tag. Field 10 with the varint wire type encodes as
		// 0x50 and field 11 as 0x58; single-byte tags hold field numbers up to 15.
		int tmprankaward2 = obj.rankaward; ProtoWriter.WriteFieldHeader(10, WireType.Variant, writer); ProtoWriter.WriteInt32(tmprankaward2, writer);
		int tmprank2 = obj.rank; ProtoWriter.WriteFieldHeader(11, WireType.Variant, writer); ProtoWriter.WriteInt32(tmprank2, writer);
		ProtoWriter.AppendExtensionData(obj, writer);
	}

	/// <summary>
	/// Dispatches field numbers 1 to 11 to the matching members in the same numbering as Write
	/// above. Numbers outside 1 to 11 become extension data.
	/// </summary>
	private static NetMsg.GS2CMyWeekdayDataNotifyData Read(NetMsg.GS2CMyWeekdayDataNotifyData obj, ProtoBuf.ProtoReader reader)
	{
		int num;
		while ((num = reader.ReadFieldHeader()) > 0)
		{
			if (num == 1)
			{
				if (obj == null) { object obj2 = new NetMsg.GS2CMyWeekdayDataNotifyData(); ProtoReader.NoteObject(obj2, reader); obj = (NetMsg.GS2CMyWeekdayDataNotifyData) (obj2); }
				obj.totalcount = reader.ReadInt32();
			}
			else if (num == 2)
			{
				if (obj == null) { object obj2 = new NetMsg.GS2CMyWeekdayDataNotifyData(); ProtoReader.NoteObject(obj2, reader); obj = (NetMsg.GS2CMyWeekdayDataNotifyData) (obj2); }
				obj.curindex = reader.ReadInt32();
			}
			else if (num == 3)
			{
				if (obj == null) { object obj2 = new NetMsg.GS2CMyWeekdayDataNotifyData(); ProtoReader.NoteObject(obj2, reader); obj = (NetMsg.GS2CMyWeekdayDataNotifyData) (obj2); }
				string tmpstring2 = reader.ReadString(); if (tmpstring2 != null) obj.activityid = tmpstring2;
			}
			else if (num == 4)
			{
				if (obj == null) { object obj2 = new NetMsg.GS2CMyWeekdayDataNotifyData(); ProtoReader.NoteObject(obj2, reader); obj = (NetMsg.GS2CMyWeekdayDataNotifyData) (obj2); }
				obj.acttype = reader.ReadInt32();
			}
			else if (num == 5)
			{
				if (obj == null) { object obj2 = new NetMsg.GS2CMyWeekdayDataNotifyData(); ProtoReader.NoteObject(obj2, reader); obj = (NetMsg.GS2CMyWeekdayDataNotifyData) (obj2); }
				string tmpstring2 = reader.ReadString(); if (tmpstring2 != null) obj.roleid = tmpstring2;
			}
			else if (num == 6)
			{
				if (obj == null) { object obj2 = new NetMsg.GS2CMyWeekdayDataNotifyData(); ProtoReader.NoteObject(obj2, reader); obj = (NetMsg.GS2CMyWeekdayDataNotifyData) (obj2); }
				obj.value = reader.ReadInt32();
			}
			else if (num == 7)
			{
				if (obj == null) { object obj2 = new NetMsg.GS2CMyWeekdayDataNotifyData(); ProtoReader.NoteObject(obj2, reader); obj = (NetMsg.GS2CMyWeekdayDataNotifyData) (obj2); }
				obj.award1 = reader.ReadInt32();
			}
			else if (num == 8)
			{
				if (obj == null) { object obj2 = new NetMsg.GS2CMyWeekdayDataNotifyData(); ProtoReader.NoteObject(obj2, reader); obj = (NetMsg.GS2CMyWeekdayDataNotifyData) (obj2); }
				obj.award2 = reader.ReadInt32();
			}
			else if (num == 9)
			{
				if (obj == null) { object obj2 = new NetMsg.GS2CMyWeekdayDataNotifyData(); ProtoReader.NoteObject(obj2, reader); obj = (NetMsg.GS2CMyWeekdayDataNotifyData) (obj2); }
				obj.award3 = reader.ReadInt32();
			}
			else if (num == 10)
			{
				if (obj == null) { object obj2 = new NetMsg.GS2CMyWeekdayDataNotifyData(); ProtoReader.NoteObject(obj2, reader); obj = (NetMsg.GS2CMyWeekdayDataNotifyData) (obj2); }
				// Field 10 goes to rankaward. If this number and the one in Write drifted apart,
				// values would land in the wrong member or end up in extension data.
				obj.rankaward = reader.ReadInt32();
			}
			else if (num == 11)
			{
				if (obj == null) { object obj2 = new NetMsg.GS2CMyWeekdayDataNotifyData(); ProtoReader.NoteObject(obj2, reader); obj = (NetMsg.GS2CMyWeekdayDataNotifyData) (obj2); }
				obj.rank = reader.ReadInt32();
			}
			else
			{
				if (obj == null) { object obj2 = new NetMsg.GS2CMyWeekdayDataNotifyData(); ProtoReader.NoteObject(obj2, reader); obj = (NetMsg.GS2CMyWeekdayDataNotifyData) (obj2); }
				// Unknown fields are kept so that a later Write of this object reproduces them.
				reader.AppendExtensionData(obj);
			}
		}
		// Creates a default instance when no field was read, so the method never returns null.
		if (obj == null) { object obj2 = new NetMsg.GS2CMyWeekdayDataNotifyData(); ProtoReader.NoteObject(obj2, reader); obj = (NetMsg.GS2CMyWeekdayDataNotifyData) (obj2); }
		return (NetMsg.GS2CMyWeekdayDataNotifyData) obj;
	}
}
