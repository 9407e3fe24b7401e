/*
 * Converts a set of NetMsg message classes to and from the protobuf wire format, as static Read
 * and Write overloads on the partial SGSerializer type model. Each Write first requires the
 * object's runtime type to match the declared class exactly. It then emits each field as a header
 * plus value in ascending field-number order, skips null strings, always writes int fields, and
 * finally appends any stored extension data. Each Read loops over field headers, creates its
 * target object the first time it needs one and passes it to NoteObject, and assigns the fields it
 * knows. Unknown fields go to AppendExtensionData so that Write can emit them again.
 */
using System;
using NetMsg;
public sealed partial class SGSerializer : ProtoBuf.Meta.TypeModel
{
/// <summary>
/// Reads field 1 as the activityid string and field 2 as the acttype int. If the caller passes an
/// existing object, the fields are merged into it. If the caller passes null, a new object is
/// created.
/// </summary>
static private NetMsg.C2GSQueryWeekdayRankData Read(NetMsg.C2GSQueryWeekdayRankData obj, ProtoBuf.ProtoReader reader)
{
int field;
// ReadFieldHeader yields the next field number, and a result of zero or less ends the loop at the
// end of the message. Fields may arrive in any order, and a repeated field number simply
// overwrites the earlier value.
while((field=reader.ReadFieldHeader())>0)
{
switch (field)
{
case 1:
{
// The object is created only when a field is actually seen. It is passed to NoteObject before any
// value is assigned.
if((object)(obj)==null)
global::ProtoBuf.ProtoReader.NoteObject(obj=new NetMsg.C2GSQueryWeekdayRankData(), reader);
string value;
value = reader.ReadString();
// A null string leaves activityid unchanged, so merging into an existing object keeps its previous
// value.
if(value == null) {}
else obj.activityid = value;
// continue goes straight to the next header, skipping the extension-data fallback after the
// switch.
continue;
}
case 2:
{
if((object)(obj)==null)
global::ProtoBuf.ProtoReader.NoteObject(obj=new NetMsg.C2GSQueryWeekdayRankData(), reader);
obj.acttype = reader.ReadInt32();
continue;
}
}
// Reached only for a field number with no case. For example, a field 3 on this message is stored
// as extension data instead of being dropped.
if((object)(obj)==null)
global::ProtoBuf.ProtoReader.NoteObject(obj=new NetMsg.C2GSQueryWeekdayRankData(), reader);
reader.AppendExtensionData(obj);
}
// For an empty payload the loop body never runs, and this creates the object. As a result, Read
// never returns null.
if((object)(obj)==null)
global::ProtoBuf.ProtoReader.NoteObject(obj=new NetMsg.C2GSQueryWeekdayRankData(), reader);
return obj;
}
/// <summary>
/// Writes the single int field nCount as field 1.
/// </summary>
static private void Write(NetMsg.C2GSRunGoldOnceNotifyData obj, ProtoBuf.ProtoWriter writer)
{
// The two Type references are compared for identity, so an instance of a derived class throws
// instead of being written as this class.
if((object)obj.GetType()!=(object)typeof(NetMsg.C2GSRunGoldOnceNotifyData))ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(NetMsg.C2GSRunGoldOnceNotifyData),obj.GetType());
int nCount = (int)obj.nCount;
// The int is written even when it is zero. For example, nCount 0 encodes as header byte 8, which
// is field 1 shifted left by 3 with Variant wire type 0, followed by a 0 byte.
ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
ProtoBuf.ProtoWriter.WriteInt32(nCount, writer);
// Re-emits any unknown fields that Read collected, so a read-then-write round trip keeps fields
// this code does not map.
ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
}
/// <summary>
/// Mirrors the Write above: field 1 becomes nCount, and every other field number goes to extension
/// data.
/// </summary>
static private NetMsg.C2GSRunGoldOnceNotifyData Read(NetMsg.C2GSRunGoldOnceNotifyData obj, ProtoBuf.ProtoReader reader)
{
int field;
while((field=reader.ReadFieldHeader())>0)
{
switch (field)
{
case 1:
{
if((object)(obj)==null)
global::ProtoBuf.ProtoReader.NoteObject(obj=new NetMsg.C2GSRunGoldOnceNotifyData(), reader);
// Each new field-1 value overwrites nCount, so if the field appears twice, the last value wins.
obj.nCount = reader.ReadInt32();
continue;
}
}
if((object)(obj)==null)
global::ProtoBuf.ProtoReader.NoteObject(obj=new NetMsg.C2GSRunGoldOnceNotifyData(), reader);
reader.AppendExtensionData(obj);
}
if((object)(obj)==null)
global::ProtoBuf.ProtoReader.NoteObject(obj=new NetMsg.C2GSRunGoldOnceNotifyData(), reader);
return obj;
}
/// <summary>
/// Same layout as the gold notification: one int field, nCount, at field 1, always written.
/// </summary>
static private void Write(NetMsg.C2GSRunMeterOnceNotifyData obj, ProtoBuf.ProtoWriter writer)
{
if((object)obj.GetType()!=(object)typeof(NetMsg.C2GSRunMeterOnceNotifyData))ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(NetMsg.C2GSRunMeterOnceNotifyData),obj.GetType());
int nCount = (int)obj.nCount;
ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
ProtoBuf.ProtoWriter.WriteInt32(nCount, writer);
ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
}
/// <summary>
/// Same read loop as the gold notification, differing only in the target type.
/// </summary>
static private NetMsg.C2GSRunMeterOnceNotifyData Read(NetMsg.C2GSRunMeterOnceNotifyData obj, ProtoBuf.ProtoReader reader)
{
int field;
while((field=reader.ReadFieldHeader())>0)
{
switch (field)
{
case 1:
{
if((object)(obj)==null)
global::ProtoBuf.ProtoReader.NoteObject(obj=new NetMsg.C2GSRunMeterOnceNotifyData(), reader);
obj.nCount = reader.ReadInt32();
continue;
}
}
if((object)(obj)==null)
global::ProtoBuf.ProtoReader.NoteObject(obj=new NetMsg.C2GSRunMeterOnceNotifyData(), reader);
reader.AppendExtensionData(obj);
}
if((object)(obj)==null)
global::ProtoBuf.ProtoReader.NoteObject(obj=new NetMsg.C2GSRunMeterOnceNotifyData(), reader);
return obj;
}
/// <summary>
/// Same one-field layout again: nCount as field 1, followed by extension data.
/// </summary>
static private void Write(NetMsg.C2GSRunScoreOnceNotifyData obj, ProtoBuf.ProtoWriter writer)
{
if((object)obj.GetType()!=(object)typeof(NetMsg.C2GSRunScoreOnceNotifyData))ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(NetMsg.C2GSRunScoreOnceNotifyData),obj.GetType());
int nCount = (int)obj.nCount;
ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
ProtoBuf.ProtoWriter.WriteInt32(nCount, writer);
ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
}
/// <summary>
/// Reads field 1 into nCount. Unknown fields are kept as extension data, and an empty payload still
/// returns a new object.
/// </summary>
static private NetMsg.C2GSRunScoreOnceNotifyData Read(NetMsg.C2GSRunScoreOnceNotifyData obj, ProtoBuf.ProtoReader reader)
{
int field;
while((field=reader.ReadFieldHeader())>0)
{
switch (field)
{
case 1:
{
if((object)(obj)==null)
global::ProtoBuf.ProtoReader.NoteObject(obj=new NetMsg.C2GSRunScoreOnceNotifyData(), reader);
obj.nCount = reader.ReadInt32();
continue;
}
}
if((object)(obj)==null)
global::ProtoBuf.ProtoReader.NoteObject(obj=new NetMsg.C2GSRunScoreOnceNotifyData(), reader);
reader.AppendExtensionData(obj);
}
if((object)(obj)==null)
global::ProtoBuf.ProtoReader.NoteObject(obj=new NetMsg.C2GSRunScoreOnceNotifyData(), reader);
return obj;
}
/// <summary>
/// Writes five fields: achieveid as a string at field 1, then curprogress, totalprogress, isget and
/// version as ints at fields 2 to 5.
/// </summary>
static private void Write(NetMsg.C2GSSaveAchievementInfoData obj, ProtoBuf.ProtoWriter writer)
{
if((object)obj.GetType()!=(object)typeof(NetMsg.C2GSSaveAchievementInfoData))ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(NetMsg.C2GSSaveAchievementInfoData),obj.GetType());
string achieveid = obj.achieveid;
// When achieveid is null, field 1 is left out entirely. A later Read then leaves the target's
// achieveid at whatever value it already had.
if(achieveid == null) {}
else
{
ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
ProtoBuf.ProtoWriter.WriteString(achieveid, writer);
}
int curprogress = (int)obj.curprogress;
// From here on every field is written on each call, whatever its value, because only strings are
// skipped.
ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
ProtoBuf.ProtoWriter.WriteInt32(curprogress, writer);
int totalprogress = (int)obj.totalprogress;
ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, writer);
ProtoBuf.ProtoWriter.WriteInt32(totalprogress, writer);
int isget = (int)obj.isget;
ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, writer);
ProtoBuf.ProtoWriter.WriteInt32(isget, writer);
int version = (int)obj.version;
ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, writer);
ProtoBuf.ProtoWriter.WriteInt32(version, writer);
ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
}
/// <summary>
/// The field numbers 1 to 5 here match the Write above, so a written message reads back into the
/// same members.
/// </summary>
static private NetMsg.C2GSSaveAchievementInfoData Read(NetMsg.C2GSSaveAchievementInfoData obj, ProtoBuf.ProtoReader reader)
{
int field;
while((field=reader.ReadFieldHeader())>0)
{
switch (field)
{
case 1:
{
if((object)(obj)==null)
global::ProtoBuf.ProtoReader.NoteObject(obj=new NetMsg.C2GSSaveAchievementInfoData(), reader);
string value;
value = reader.ReadString();
// A null result from ReadString does not overwrite achieveid, which matches how Write omits a null
// value.
if(value == null) {}
else obj.achieveid = value;
continue;
}
case 2:
{
if((object)(obj)==null)
global::ProtoBuf.ProtoReader.NoteObject(obj=new NetMsg.C2GSSaveAchievementInfoData(), reader);
obj.curprogress = reader.ReadInt32();
continue;
}
case 3:
{
if((object)(obj)==null)
global::ProtoBuf.ProtoReader.NoteObject(obj=new NetMsg.C2GSSaveAchievementInfoData(), reader);
obj.totalprogress = reader.ReadInt32();
continue;
}
case 4:
{
if((object)(obj)==null)
global::ProtoBuf.ProtoReader.NoteObject(obj=new NetMsg.C2GSSaveAchievementInfoData(), reader);
obj.isget = reader.ReadInt32();
continue;
}
case 5:
{
if((object)(obj)==null)
global::ProtoBuf.ProtoReader.NoteObject(obj=new NetMsg.C2GSSaveAchievementInfoData(), reader);
obj.version = reader.ReadInt32();
continue;
}
}
if((object)(obj)==null)
global::ProtoBuf.ProtoReader.NoteObject(obj=new NetMsg.C2GSSaveAchievementInfoData(), reader);
reader.AppendExtensionData(obj);
}
if((object)(obj)==null)
global::ProtoBuf.ProtoReader.NoteObject(obj=new NetMsg.C2GSSaveAchievementInfoData(), reader);
return obj;
}
/// <summary>
/// Writes info as a string at field 1 and version as an int at field 2.
/// </summary>
static private void Write(NetMsg.C2GSSaveBuyRoleInfoData obj, ProtoBuf.ProtoWriter writer)
{
if((object)obj.GetType()!=(object)typeof(NetMsg.C2GSSaveBuyRoleInfoData))ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(NetMsg.C2GSSaveBuyRoleInfoData),obj.GetType());
string info = obj.info;
if(info == null) {}
else
{
ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
ProtoBuf.ProtoWriter.WriteString(info, writer);
}
int version = (int)obj.version;
ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
ProtoBuf.ProtoWriter.WriteInt32(version, writer);
ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
}
/// <summary>
/// Reads field 1 into info and field 2 into version. Any other field number is kept as extension
/// data.
/// </summary>
static private NetMsg.C2GSSaveBuyRoleInfoData Read(NetMsg.C2GSSaveBuyRoleInfoData obj, ProtoBuf.ProtoReader reader)
{
int field;
while((field=reader.ReadFieldHeader())>0)
{
switch (field)
{
case 1:
{
if((object)(obj)==null)
global::ProtoBuf.ProtoReader.NoteObject(obj=new NetMsg.C2GSSaveBuyRoleInfoData(), reader);
string value;
value = reader.ReadString();
// A null string leaves info untouched, so a merge keeps the earlier value.
if(value == null) {}
else obj.info = value;
continue;
}
case 2:
{
if((object)(obj)==null)
global::ProtoBuf.ProtoReader.NoteObject(obj=new NetMsg.C2GSSaveBuyRoleInfoData(), reader);
obj.version = reader.ReadInt32();
continue;
}
}
if((object)(obj)==null)
global::ProtoBuf.ProtoReader.NoteObject(obj=new NetMsg.C2GSSaveBuyRoleInfoData(), reader);
reader.AppendExtensionData(obj);
}
if((object)(obj)==null)
global::ProtoBuf.ProtoReader.NoteObject(obj=new NetMsg.C2GSSaveBuyRoleInfoData(), reader);
return obj;
}
/// <summary>
/// Writes thirteen fields in ascending order. Fields 1, 10, 11 and 12 are strings, each skipped
/// when null, and all the others are ints that are always written.
/// </summary>
static private void Write(NetMsg.C2GSSaveCharInfoData obj, ProtoBuf.ProtoWriter writer)
{
if((object)obj.GetType()!=(object)typeof(NetMsg.C2GSSaveCharInfoData))ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(NetMsg.C2GSSaveCharInfoData),obj.GetType());
string userid = obj.userid;
if(userid == null) {}
else
{
ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
ProtoBuf.ProtoWriter.WriteString(userid, writer);
}
int dbid = (int)obj.dbid;
ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
ProtoBuf.ProtoWriter.WriteInt32(dbid, writer);
int level = (int)obj.level;
ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, writer);
ProtoBuf.ProtoWriter.WriteInt32(level, writer);
int exp = (int)obj.exp;
ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, writer);
ProtoBuf.ProtoWriter.WriteInt32(exp, writer);
int bestscroe = (int)obj.bestscroe;
ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, writer);
ProtoBuf.ProtoWriter.WriteInt32(bestscroe, writer);
int bestdistance = (int)obj.bestdistance;
ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Variant, writer);
ProtoBuf.ProtoWriter.WriteInt32(bestdistance, writer);
int bestmoney = (int)obj.bestmoney;
ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.Variant, writer);
ProtoBuf.ProtoWriter.WriteInt32(bestmoney, writer);
int gold = (int)obj.gold;
ProtoBuf.ProtoWriter.WriteFieldHeader(8, ProtoBuf.WireType.Variant, writer);
ProtoBuf.ProtoWriter.WriteInt32(gold, writer);
int diamond = (int)obj.diamond;
ProtoBuf.ProtoWriter.WriteFieldHeader(9, ProtoBuf.WireType.Variant, writer);
ProtoBuf.ProtoWriter.WriteInt32(diamond, writer);
// Each of the three string fields 10 to 12 is checked for null on its own, so any subset of them
// may be missing from the output.
string charname = obj.charname;
if(charname == null) {}
else
{
ProtoBuf.ProtoWriter.WriteFieldHeader(10, ProtoBuf.WireType.String, writer);
ProtoBuf.ProtoWriter.WriteString(charname, writer);
}
string currole = obj.currole;
if(currole == null) {}
else
{
ProtoBuf.ProtoWriter.WriteFieldHeader(11, ProtoBuf.WireType.String, writer);
ProtoBuf.ProtoWriter.WriteString(currole, writer);
}
string curscene = obj.curscene;
if(curscene == null) {}
else
{
ProtoBuf.ProtoWriter.WriteFieldHeader(12, ProtoBuf.WireType.String, writer);
ProtoBuf.ProtoWriter.WriteString(curscene, writer);
}
int version = (int)obj.version;
// Field 13 with Variant wire type encodes as header byte 104, which is 13 shifted left by 3. It
// still fits in one byte, because field numbers up to 15 need only a single header byte.
ProtoBuf.ProtoWriter.WriteFieldHeader(13, ProtoBuf.WireType.Variant, writer);
ProtoBuf.ProtoWriter.WriteInt32(version, writer);
ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
}
/// <summary>
/// Reads the thirteen fields written above, using the same field numbers. A field missing from the
/// payload leaves that member at its existing value or its default.
/// </summary>
static private NetMsg.C2GSSaveCharInfoData Read(NetMsg.C2GSSaveCharInfoData obj, ProtoBuf.ProtoReader reader)
{
int field;
while((field=reader.ReadFieldHeader())>0)
{
switch (field)
{
case 1:
{
if((object)(obj)==null)
global::ProtoBuf.ProtoReader.NoteObject(obj=new NetMsg.C2GSSaveCharInfoData(), reader);
string value;
value = reader.ReadString();
if(value == null) {}
else obj.userid = value;
continue;
}
case 2:
{
if((object)(obj)==null)
global::ProtoBuf.ProtoReader.NoteObject(obj=new NetMsg.C2GSSaveCharInfoData(), reader);
obj.dbid = reader.ReadInt32();
continue;
}
case 3:
{
if((object)(obj)==null)
global::ProtoBuf.ProtoReader.NoteObject(obj=new NetMsg.C2GSSaveCharInfoData(), reader);
obj.level = reader.ReadInt32();
continue;
}
case 4:
{
if((object)(obj)==null)
global::ProtoBuf.ProtoReader.NoteObject(obj=new NetMsg.C2GSSaveCharInfoData(), reader);
obj.exp = reader.ReadInt32();
continue;
}
case 5:
{
if((object)(obj)==null)
global::ProtoBuf.ProtoReader.NoteObject(obj=new NetMsg.C2GSSaveCharInfoData(), reader);
obj.bestscroe = reader.ReadInt32();
continue;
}
case 6:
{
if((object)(obj)==null)
global::ProtoBuf.ProtoReader.NoteObject(obj=new NetMsg.C2GSSaveCharInfoData(), reader);
obj.bestdistance = reader.ReadInt32();
continue;
}
case 7:
{
if((object)(obj)==null)
global::ProtoBuf.ProtoReader.NoteObject(obj=new NetMsg.C2GSSaveCharInfoData(), reader);
obj.bestmoney = reader.ReadInt32();
continue;
}
case 8:
{
if((object)(obj)==null)
global::ProtoBuf.ProtoReader.NoteObject(obj=new NetMsg.C2GSSaveCharInfoData(), reader);
obj.gold = reader.ReadInt32();
continue;
}
case 9:
{
if((object)(obj)==null)
global::ProtoBuf.ProtoReader.NoteObject(obj=new NetMsg.C2GSSaveCharInfoData(), reader);
obj.diamond = reader.ReadInt32();
continue;
}
case 10:
{
if((object)(obj)==null)
global::ProtoBuf.ProtoReader.NoteObject(obj=new NetMsg.C2GSSaveCharInfoData(), reader);
// Each case declares its own value local inside its own braces, so the repeated name does not
// clash across cases 1, 10, 11 and 12.
string value;
value = reader.ReadString();
if(value == null) {}
else obj.charname = value;
continue;
}
case 11:
{
if((object)(obj)==null)
global::ProtoBuf.ProtoReader.NoteObject(obj=new NetMsg.C2GSSaveCharInfoData(), reader);
string value;
value = reader.ReadString();
if(value == null) {}
else obj.currole = value;
continue;
}
case 12:
{
if((object)(obj)==null)
global::ProtoBuf.ProtoReader.NoteObject(obj=new NetMsg.C2GSSaveCharInfoData(), reader);
string value;
value = reader.ReadString();
if(value == null) {}
else obj.curscene = value;
continue;
}
case 13:
{
if((object)(obj)==null)
global::ProtoBuf.ProtoReader.NoteObject(obj=new NetMsg.C2GSSaveCharInfoData(), reader);
obj.version = reader.ReadInt32();
continue;
}
}
// For example, a field 14 from a newer sender lands here and is kept as extension data.
if((object)(obj)==null)
global::ProtoBuf.ProtoReader.NoteObject(obj=new NetMsg.C2GSSaveCharInfoData(), reader);
reader.AppendExtensionData(obj);
}
if((object)(obj)==null)
global::ProtoBuf.ProtoReader.NoteObject(obj=new NetMsg.C2GSSaveCharInfoData(), reader);
return obj;
}
/// <summary>
/// Writes pid as a string at field 1, then count, level, type and version as ints at fields 2 to 5.
/// </summary>
static private void Write(NetMsg.C2GSSaveItemData obj, ProtoBuf.ProtoWriter writer)
{
if((object)obj.GetType()!=(object)typeof(NetMsg.C2GSSaveItemData))ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(NetMsg.C2GSSaveItemData),obj.GetType());
string pid = obj.pid;
if(pid == null) {}
else
{
ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
ProtoBuf.ProtoWriter.WriteString(pid, writer);
}
int count = (int)obj.count;
ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
ProtoBuf.ProtoWriter.WriteInt32(count, writer);
int level = (int)obj.level;
ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, writer);
ProtoBuf.ProtoWriter.WriteInt32(level, writer);
int type = (int)obj.type;
ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, writer);
ProtoBuf.ProtoWriter.WriteInt32(type, writer);
int version = (int)obj.version;
ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, writer);
ProtoBuf.ProtoWriter.WriteInt32(version, writer);
ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
}
/// <summary>
/// Reads fields 1 to 5 back into pid, count, level, type and version. Any other field goes to
/// extension data.
/// </summary>
static private NetMsg.C2GSSaveItemData Read(NetMsg.C2GSSaveItemData obj, ProtoBuf.ProtoReader reader)
{
int field;
while((field=reader.ReadFieldHeader())>0)
{
switch (field)
{
case 1:
{
if((object)(obj)==null)
global::ProtoBuf.ProtoReader.NoteObject(obj=new NetMsg.C2GSSaveItemData(), reader);
string value;
value = reader.ReadString();
// A null pid from the reader is ignored, so the existing value stays.
if(value == null) {}
else obj.pid = value;
continue;
}
case 2:
{
if((object)(obj)==null)
global::ProtoBuf.ProtoReader.NoteObject(obj=new NetMsg.C2GSSaveItemData(), reader);
obj.count = reader.ReadInt32();
continue;
}
case 3:
{
if((object)(obj)==null)
global::ProtoBuf.ProtoReader.NoteObject(obj=new NetMsg.C2GSSaveItemData(), reader);
obj.level = reader.ReadInt32();
continue;
}
case 4:
{
if((object)(obj)==null)
global::ProtoBuf.ProtoReader.NoteObject(obj=new NetMsg.C2GSSaveItemData(), reader);
obj.type = reader.ReadInt32();
continue;
}
case 5:
{
if((object)(obj)==null)
global::ProtoBuf.ProtoReader.NoteObject(obj=new NetMsg.C2GSSaveItemData(), reader);
obj.version = reader.ReadInt32();
continue;
}
}
if((object)(obj)==null)
global::ProtoBuf.ProtoReader.NoteObject(obj=new NetMsg.C2GSSaveItemData(), reader);
reader.AppendExtensionData(obj);
}
if((object)(obj)==null)
global::ProtoBuf.ProtoReader.NoteObject(obj=new NetMsg.C2GSSaveItemData(), reader);
return obj;
}
/// <summary>
/// Has the same two-field layout as the buy-role message: info as a string at field 1, and version
/// as an int at field 2.
/// </summary>
static private void Write(NetMsg.C2GSSaveSceneInfoData obj, ProtoBuf.ProtoWriter writer)
{
if((object)obj.GetType()!=(object)typeof(NetMsg.C2GSSaveSceneInfoData))ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(NetMsg.C2GSSaveSceneInfoData),obj.GetType());
string info = obj.info;
if(info == null) {}
else
{
ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
ProtoBuf.ProtoWriter.WriteString(info, writer);
}
int version = (int)obj.version;
ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
ProtoBuf.ProtoWriter.WriteInt32(version, writer);
ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
}
/// <summary>
/// Reads field 1 into info and field 2 into version, and returns a new object if the payload is
/// empty.
/// </summary>
static private NetMsg.C2GSSaveSceneInfoData Read(NetMsg.C2GSSaveSceneInfoData obj, ProtoBuf.ProtoReader reader)
{
int field;
while((field=reader.ReadFieldHeader())>0)
{
switch (field)
{
case 1:
{
if((object)(obj)==null)
global::ProtoBuf.ProtoReader.NoteObject(obj=new NetMsg.C2GSSaveSceneInfoData(), reader);
string value;
value = reader.ReadString();
if(value == null) {}
else obj.info = value;
continue;
}
case 2:
{
if((object)(obj)==null)
global::ProtoBuf.ProtoReader.NoteObject(obj=new NetMsg.C2GSSaveSceneInfoData(), reader);
obj.version = reader.ReadInt32();
continue;
}
}
if((object)(obj)==null)
global::ProtoBuf.ProtoReader.NoteObject(obj=new NetMsg.C2GSSaveSceneInfoData(), reader);
reader.AppendExtensionData(obj);
}
if((object)(obj)==null)
global::ProtoBuf.ProtoReader.NoteObject(obj=new NetMsg.C2GSSaveSceneInfoData(), reader);
return obj;
}
/// <summary>
/// Writes info as a string at field 1, omitted when null, then version as an int at field 2, which
/// is always written.
/// </summary>
static private void Write(NetMsg.C2GSSaveShopItemInfoData obj, ProtoBuf.ProtoWriter writer)
{
if((object)obj.GetType()!=(object)typeof(NetMsg.C2GSSaveShopItemInfoData))ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(NetMsg.C2GSSaveShopItemInfoData),obj.GetType());
string info = obj.info;
if(info == null) {}
else
{
ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
ProtoBuf.ProtoWriter.WriteString(info, writer);
}
int version = (int)obj.version;
ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
ProtoBuf.ProtoWriter.WriteInt32(version, writer);
// Extension data is appended last, after all known fields, matching every other Write here.
ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
}
}
