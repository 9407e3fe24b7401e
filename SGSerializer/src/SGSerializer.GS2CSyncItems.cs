/*
 * Hand-written protobuf-net readers and writers for a set of NetMsg message types, written as
 * static overloads on a TypeModel subclass. Each Write first rejects any runtime subtype. It then
 * emits the known fields in ascending field-number order: int32 fields always, string fields only
 * when non-null. Last, it appends any extension data saved by an earlier read. Each Read loops
 * over field headers and routes them by field number into the target object, creating it only when
 * needed. Unknown field numbers go into extension data, so a read followed by a write carries them
 * through.
 */
using System;
using ProtoBuf;
using ProtoBuf.Meta;

public sealed partial class SGSerializer : TypeModel
{
	/// <summary>
	/// Fills a GS2CSyncItemData from the reader. Field numbers map as follows: 1 TotalCount, 2
	/// curIndex, 3 dbid, 4 pid (string), 5 count, 6 level, 7 type, 8 savetime (string), 9 version.
	/// A non-null obj passed in is merged into rather than replaced, so its fields that are absent
	/// from the input keep their current values.
	/// </summary>
	private static NetMsg.GS2CSyncItemData Read(NetMsg.GS2CSyncItemData obj, ProtoReader reader)
	{
		// ReadFieldHeader returns the next field number and returns 0 when the message ends, which
		// stops the loop. The nested if chain acts as a switch on that number, so fields may
		// arrive in any order. If a number repeats, the last value wins: two field-5 entries
		// holding 3 then 7 leave count at 7.
		for (int i; (i = reader.ReadFieldHeader()) > 0;)
		{
			if (i != 1)
			{
				if (i != 2)
				{
					if (i != 3)
					{
						if (i != 4)
						{
							if (i != 5)
							{
								if (i != 6)
								{
									if (i != 7)
									{
										if (i != 8)
										{
											if (i != 9)
											{
												// Any field number outside 1 to 9 lands here.
												// AppendExtensionData consumes the field's payload
												// from the reader and keeps it on the object, so the
												// stream stays aligned and the field can be written
												// out again.
												if (obj == null)
												{
													obj = new NetMsg.GS2CSyncItemData();
													// Every branch uses the same lazy-create pattern:
													// build the instance on the first field that needs
													// it and register it with the reader at once through
													// NoteObject.
													ProtoReader.NoteObject(obj, reader);
												}
												reader.AppendExtensionData(obj);
											}
											else
											{
												if (obj == null)
												{
													obj = new NetMsg.GS2CSyncItemData();
													ProtoReader.NoteObject(obj, reader);
												}
												// ReadInt32 decodes according to the wire type in
												// the header just read, so Variant input is handled
												// here.
												obj.version = reader.ReadInt32();
											}
										}
										else
										{
											if (obj == null)
											{
												obj = new NetMsg.GS2CSyncItemData();
												ProtoReader.NoteObject(obj, reader);
											}
											NetMsg.GS2CSyncItemData message = obj;
											string text = reader.ReadString();
											// Only a non-null result is assigned, which leaves
											// savetime unchanged otherwise. An empty string is a
											// real value and is stored.
											if (text != null)
											{
												message.savetime = text;
											}
										}
									}
									else
									{
										if (obj == null)
										{
											obj = new NetMsg.GS2CSyncItemData();
											ProtoReader.NoteObject(obj, reader);
										}
										obj.type = reader.ReadInt32();
									}
								}
								else
								{
									if (obj == null)
									{
										obj = new NetMsg.GS2CSyncItemData();
										ProtoReader.NoteObject(obj, reader);
									}
									obj.level = reader.ReadInt32();
								}
							}
							else
							{
								if (obj == null)
								{
									obj = new NetMsg.GS2CSyncItemData();
									ProtoReader.NoteObject(obj, reader);
								}
								obj.count = reader.ReadInt32();
							}
						}
						else
						{
							if (obj == null)
							{
								obj = new NetMsg.GS2CSyncItemData();
								ProtoReader.NoteObject(obj, reader);
							}
							NetMsg.GS2CSyncItemData message = obj;
							string text = reader.ReadString();
							// The same null guard as for savetime. pid arrives as field 4 with the
							// String wire type.
							if (text != null)
							{
								message.pid = text;
							}
						}
					}
					else
					{
						if (obj == null)
						{
							obj = new NetMsg.GS2CSyncItemData();
							ProtoReader.NoteObject(obj, reader);
						}
						obj.dbid = reader.ReadInt32();
					}
				}
				else
				{
					if (obj == null)
					{
						obj = new NetMsg.GS2CSyncItemData();
						ProtoReader.NoteObject(obj, reader);
					}
					obj.curIndex = reader.ReadInt32();
				}
			}
			else
			{
				if (obj == null)
				{
					obj = new NetMsg.GS2CSyncItemData();
					ProtoReader.NoteObject(obj, reader);
				}
				obj.TotalCount = reader.ReadInt32();
			}
		}
		// With empty input the loop body never runs. Without this block a caller passing null
		// would get null back; here it receives a fresh default instance.
		if (obj == null)
		{
			obj = new NetMsg.GS2CSyncItemData();
			ProtoReader.NoteObject(obj, reader);
		}
		return obj;
	}

	/// <summary>
	/// Writes a GS2CSyncSceneInfoData as four fields: ret (1, int), info (2, string), savetime (3,
	/// string), version (4, int).
	/// </summary>
	private static void Write(NetMsg.GS2CSyncSceneInfoData obj, ProtoWriter writer)
	{
		// Only the exact type is accepted. An instance of a derived class would carry members this
		// writer does not know, so ThrowUnexpectedSubtype throws instead of writing a partial
		// message.
		if (obj.GetType() != typeof(NetMsg.GS2CSyncSceneInfoData))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(NetMsg.GS2CSyncSceneInfoData), obj.GetType());
		}
		// ret is written even when it is 0. With ret = 0 the output starts with header byte 8,
		// which is (1 << 3) | 0 for field 1 Variant, followed by the value byte 0.
		int ret = obj.ret;
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
		ProtoWriter.WriteInt32(ret, writer);
		string text = obj.info;
		// A null info is skipped entirely, so the reader leaves that field untouched. An empty
		// string is still written as a zero-length field.
		if (text != null)
		{
			ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
			ProtoWriter.WriteString(text, writer);
		}
		string text2 = obj.savetime;
		if (text2 != null)
		{
			ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
			ProtoWriter.WriteString(text2, writer);
		}
		// version is always written, like ret. This puts the int fields on the wire even at their
		// default value of 0.
		int version = obj.version;
		ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
		ProtoWriter.WriteInt32(version, writer);
		// Extension data goes last, after all known fields. This re-emits any unknown fields that
		// Read collected.
		ProtoWriter.AppendExtensionData(obj, writer);
	}

	/// <summary>
	/// Mirror of the SceneInfo writer: field 1 goes to ret, 2 to info, 3 to savetime and 4 to
	/// version, and any other number goes to extension data.
	/// </summary>
	private static NetMsg.GS2CSyncSceneInfoData Read(NetMsg.GS2CSyncSceneInfoData obj, ProtoReader reader)
	{
		for (int i; (i = reader.ReadFieldHeader()) > 0;)
		{
			if (i != 1)
			{
				if (i != 2)
				{
					if (i != 3)
					{
						if (i != 4)
						{
							if (obj == null)
							{
								obj = new NetMsg.GS2CSyncSceneInfoData();
								ProtoReader.NoteObject(obj, reader);
							}
							// Unknown fields are consumed here, which keeps the header loop
							// aligned with the next field.
							reader.AppendExtensionData(obj);
						}
						else
						{
							if (obj == null)
							{
								obj = new NetMsg.GS2CSyncSceneInfoData();
								ProtoReader.NoteObject(obj, reader);
							}
							obj.version = reader.ReadInt32();
						}
					}
					else
					{
						if (obj == null)
						{
							obj = new NetMsg.GS2CSyncSceneInfoData();
							ProtoReader.NoteObject(obj, reader);
						}
						NetMsg.GS2CSyncSceneInfoData message = obj;
						string text = reader.ReadString();
						if (text != null)
						{
							message.savetime = text;
						}
					}
				}
				else
				{
					if (obj == null)
					{
						obj = new NetMsg.GS2CSyncSceneInfoData();
						ProtoReader.NoteObject(obj, reader);
					}
					NetMsg.GS2CSyncSceneInfoData message = obj;
					string text = reader.ReadString();
					if (text != null)
					{
						message.info = text;
					}
				}
			}
			else
			{
				if (obj == null)
				{
					obj = new NetMsg.GS2CSyncSceneInfoData();
					ProtoReader.NoteObject(obj, reader);
				}
				obj.ret = reader.ReadInt32();
			}
		}
		// Guarantees a non-null result even when the input held no fields and no obj was supplied.
		if (obj == null)
		{
			obj = new NetMsg.GS2CSyncSceneInfoData();
			ProtoReader.NoteObject(obj, reader);
		}
		return obj;
	}

	/// <summary>
	/// Uses the same field layout as the SceneInfo writer: ret 1 and version 4 always, info 2 and
	/// savetime 3 only when non-null, then extension data.
	/// </summary>
	private static void Write(NetMsg.GS2CSyncShopItemInfoData obj, ProtoWriter writer)
	{
		if (obj.GetType() != typeof(NetMsg.GS2CSyncShopItemInfoData))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(NetMsg.GS2CSyncShopItemInfoData), obj.GetType());
		}
		int ret = obj.ret;
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
		ProtoWriter.WriteInt32(ret, writer);
		string text = obj.info;
		if (text != null)
		{
			ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
			ProtoWriter.WriteString(text, writer);
		}
		string text2 = obj.savetime;
		if (text2 != null)
		{
			ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
			ProtoWriter.WriteString(text2, writer);
		}
		int version = obj.version;
		ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
		ProtoWriter.WriteInt32(version, writer);
		ProtoWriter.AppendExtensionData(obj, writer);
	}

	/// <summary>
	/// Reads the four ShopItemInfo fields by number into ret, info, savetime and version. Numbers
	/// outside 1 to 4 are kept as extension data.
	/// </summary>
	private static NetMsg.GS2CSyncShopItemInfoData Read(NetMsg.GS2CSyncShopItemInfoData obj, ProtoReader reader)
	{
		for (int i; (i = reader.ReadFieldHeader()) > 0;)
		{
			if (i != 1)
			{
				if (i != 2)
				{
					if (i != 3)
					{
						if (i != 4)
						{
							if (obj == null)
							{
								obj = new NetMsg.GS2CSyncShopItemInfoData();
								ProtoReader.NoteObject(obj, reader);
							}
							reader.AppendExtensionData(obj);
						}
						else
						{
							if (obj == null)
							{
								obj = new NetMsg.GS2CSyncShopItemInfoData();
								ProtoReader.NoteObject(obj, reader);
							}
							obj.version = reader.ReadInt32();
						}
					}
					else
					{
						if (obj == null)
						{
							obj = new NetMsg.GS2CSyncShopItemInfoData();
							ProtoReader.NoteObject(obj, reader);
						}
						NetMsg.GS2CSyncShopItemInfoData message = obj;
						string text = reader.ReadString();
						// A null string result leaves savetime at its existing value. This matters
						// when merging into a supplied obj.
						if (text != null)
						{
							message.savetime = text;
						}
					}
				}
				else
				{
					if (obj == null)
					{
						obj = new NetMsg.GS2CSyncShopItemInfoData();
						ProtoReader.NoteObject(obj, reader);
					}
					NetMsg.GS2CSyncShopItemInfoData message = obj;
					string text = reader.ReadString();
					if (text != null)
					{
						message.info = text;
					}
				}
			}
			else
			{
				if (obj == null)
				{
					obj = new NetMsg.GS2CSyncShopItemInfoData();
					ProtoReader.NoteObject(obj, reader);
				}
				obj.ret = reader.ReadInt32();
			}
		}
		if (obj == null)
		{
			obj = new NetMsg.GS2CSyncShopItemInfoData();
			ProtoReader.NoteObject(obj, reader);
		}
		return obj;
	}

	/// <summary>
	/// Writes the treasure info message in the same four-field layout as the two writers above it,
	/// with the exact-type check first.
	/// </summary>
	private static void Write(NetMsg.GS2CSyncTreasureInfoData obj, ProtoWriter writer)
	{
		if (obj.GetType() != typeof(NetMsg.GS2CSyncTreasureInfoData))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(NetMsg.GS2CSyncTreasureInfoData), obj.GetType());
		}
		int ret = obj.ret;
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
		ProtoWriter.WriteInt32(ret, writer);
		string text = obj.info;
		if (text != null)
		{
			ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
			ProtoWriter.WriteString(text, writer);
		}
		string text2 = obj.savetime;
		if (text2 != null)
		{
			ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
			ProtoWriter.WriteString(text2, writer);
		}
		int version = obj.version;
		ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
		ProtoWriter.WriteInt32(version, writer);
		ProtoWriter.AppendExtensionData(obj, writer);
	}

	/// <summary>
	/// Reads the treasure info message with the same numbering its writer uses. A supplied obj is
	/// merged into rather than replaced.
	/// </summary>
	private static NetMsg.GS2CSyncTreasureInfoData Read(NetMsg.GS2CSyncTreasureInfoData obj, ProtoReader reader)
	{
		for (int i; (i = reader.ReadFieldHeader()) > 0;)
		{
			if (i != 1)
			{
				if (i != 2)
				{
					if (i != 3)
					{
						if (i != 4)
						{
							if (obj == null)
							{
								obj = new NetMsg.GS2CSyncTreasureInfoData();
								ProtoReader.NoteObject(obj, reader);
							}
							reader.AppendExtensionData(obj);
						}
						else
						{
							if (obj == null)
							{
								obj = new NetMsg.GS2CSyncTreasureInfoData();
								ProtoReader.NoteObject(obj, reader);
							}
							obj.version = reader.ReadInt32();
						}
					}
					else
					{
						if (obj == null)
						{
							obj = new NetMsg.GS2CSyncTreasureInfoData();
							ProtoReader.NoteObject(obj, reader);
						}
						NetMsg.GS2CSyncTreasureInfoData message = obj;
						string text = reader.ReadString();
						if (text != null)
						{
							message.savetime = text;
						}
					}
				}
				else
				{
					if (obj == null)
					{
						obj = new NetMsg.GS2CSyncTreasureInfoData();
						ProtoReader.NoteObject(obj, reader);
					}
					NetMsg.GS2CSyncTreasureInfoData message = obj;
					string text = reader.ReadString();
					if (text != null)
					{
						message.info = text;
					}
				}
			}
			else
			{
				if (obj == null)
				{
					obj = new NetMsg.GS2CSyncTreasureInfoData();
					ProtoReader.NoteObject(obj, reader);
				}
				obj.ret = reader.ReadInt32();
			}
		}
		// Covers empty input, so the method never returns null.
		if (obj == null)
		{
			obj = new NetMsg.GS2CSyncTreasureInfoData();
			ProtoReader.NoteObject(obj, reader);
		}
		return obj;
	}

	/// <summary>
	/// Writes the notice message. count, index and id go as ints in fields 1 to 3 and are always
	/// present. title, content and sendtime go as strings in fields 4 to 6, each only when
	/// non-null.
	/// </summary>
	private static void Write(NetMsg.GS2CSystemNoticeNotifyData obj, ProtoWriter writer)
	{
		if (obj.GetType() != typeof(NetMsg.GS2CSystemNoticeNotifyData))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(NetMsg.GS2CSystemNoticeNotifyData), obj.GetType());
		}
		// All three ints are written even at 0. A notice with count 0, index 0 and id 0 therefore
		// still costs six bytes: a header byte and a value byte for each.
		int count = obj.count;
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
		ProtoWriter.WriteInt32(count, writer);
		int index = obj.index;
		ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
		ProtoWriter.WriteInt32(index, writer);
		int id = obj.id;
		ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
		ProtoWriter.WriteInt32(id, writer);
		string text = obj.title;
		if (text != null)
		{
			ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
			ProtoWriter.WriteString(text, writer);
		}
		string text2 = obj.content;
		if (text2 != null)
		{
			ProtoWriter.WriteFieldHeader(5, WireType.String, writer);
			ProtoWriter.WriteString(text2, writer);
		}
		string text3 = obj.sendtime;
		if (text3 != null)
		{
			ProtoWriter.WriteFieldHeader(6, WireType.String, writer);
			ProtoWriter.WriteString(text3, writer);
		}
		// Unknown fields read earlier are re-emitted after field 6.
		ProtoWriter.AppendExtensionData(obj, writer);
	}

	/// <summary>
	/// Maps fields 1 to 6 back to count, index, id, title, content and sendtime, matching the
	/// writer above. Higher numbers go to extension data.
	/// </summary>
	private static NetMsg.GS2CSystemNoticeNotifyData Read(NetMsg.GS2CSystemNoticeNotifyData obj, ProtoReader reader)
	{
		for (int i; (i = reader.ReadFieldHeader()) > 0;)
		{
			if (i != 1)
			{
				if (i != 2)
				{
					if (i != 3)
					{
						if (i != 4)
						{
							if (i != 5)
							{
								if (i != 6)
								{
									if (obj == null)
									{
										obj = new NetMsg.GS2CSystemNoticeNotifyData();
										ProtoReader.NoteObject(obj, reader);
									}
									reader.AppendExtensionData(obj);
								}
								else
								{
									if (obj == null)
									{
										obj = new NetMsg.GS2CSystemNoticeNotifyData();
										ProtoReader.NoteObject(obj, reader);
									}
									NetMsg.GS2CSystemNoticeNotifyData message = obj;
									string text = reader.ReadString();
									// The null guard keeps sendtime unchanged unless the reader
									// produced a string.
									if (text != null)
									{
										message.sendtime = text;
									}
								}
							}
							else
							{
								if (obj == null)
								{
									obj = new NetMsg.GS2CSystemNoticeNotifyData();
									ProtoReader.NoteObject(obj, reader);
								}
								NetMsg.GS2CSystemNoticeNotifyData message = obj;
								string text = reader.ReadString();
								if (text != null)
								{
									message.content = text;
								}
							}
						}
						else
						{
							if (obj == null)
							{
								obj = new NetMsg.GS2CSystemNoticeNotifyData();
								ProtoReader.NoteObject(obj, reader);
							}
							NetMsg.GS2CSystemNoticeNotifyData message = obj;
							string text = reader.ReadString();
							if (text != null)
							{
								message.title = text;
							}
						}
					}
					else
					{
						if (obj == null)
						{
							obj = new NetMsg.GS2CSystemNoticeNotifyData();
							ProtoReader.NoteObject(obj, reader);
						}
						obj.id = reader.ReadInt32();
					}
				}
				else
				{
					if (obj == null)
					{
						obj = new NetMsg.GS2CSystemNoticeNotifyData();
						ProtoReader.NoteObject(obj, reader);
					}
					obj.index = reader.ReadInt32();
				}
			}
			else
			{
				if (obj == null)
				{
					obj = new NetMsg.GS2CSystemNoticeNotifyData();
					ProtoReader.NoteObject(obj, reader);
				}
				obj.count = reader.ReadInt32();
			}
		}
		// Returns a default instance when the input was empty and no obj was given.
		if (obj == null)
		{
			obj = new NetMsg.GS2CSystemNoticeNotifyData();
			ProtoReader.NoteObject(obj, reader);
		}
		return obj;
	}

	/// <summary>
	/// Writes the task submit result. Unlike the other writers here, a string comes first: taskid
	/// in field 1, only when non-null. param, oldvalue and newvalue follow as always-written ints
	/// in fields 2 to 4.
	/// </summary>
	private static void Write(NetMsg.GS2CTaskSubmitReturnData obj, ProtoWriter writer)
	{
		if (obj.GetType() != typeof(NetMsg.GS2CTaskSubmitReturnData))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(NetMsg.GS2CTaskSubmitReturnData), obj.GetType());
		}
		// When taskid is null, no field 1 is emitted at all, and the output begins with the param
		// field.
		string text = obj.taskid;
		if (text != null)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
			ProtoWriter.WriteString(text, writer);
		}
		int param = obj.param;
		ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
		ProtoWriter.WriteInt32(param, writer);
		int oldValue = obj.oldvalue;
		ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
		ProtoWriter.WriteInt32(oldValue, writer);
		int newValue = obj.newvalue;
		ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
		ProtoWriter.WriteInt32(newValue, writer);
		ProtoWriter.AppendExtensionData(obj, writer);
	}

	/// <summary>
	/// Reads taskid (1, string), param (2), oldvalue (3) and newvalue (4). Fields absent from the
	/// input keep whatever value the supplied or default object holds.
	/// </summary>
	private static NetMsg.GS2CTaskSubmitReturnData Read(NetMsg.GS2CTaskSubmitReturnData obj, ProtoReader reader)
	{
		for (int i; (i = reader.ReadFieldHeader()) > 0;)
		{
			if (i != 1)
			{
				if (i != 2)
				{
					if (i != 3)
					{
						if (i != 4)
						{
							if (obj == null)
							{
								obj = new NetMsg.GS2CTaskSubmitReturnData();
								ProtoReader.NoteObject(obj, reader);
							}
							reader.AppendExtensionData(obj);
						}
						else
						{
							if (obj == null)
							{
								obj = new NetMsg.GS2CTaskSubmitReturnData();
								ProtoReader.NoteObject(obj, reader);
							}
							obj.newvalue = reader.ReadInt32();
						}
					}
					else
					{
						if (obj == null)
						{
							obj = new NetMsg.GS2CTaskSubmitReturnData();
							ProtoReader.NoteObject(obj, reader);
						}
						obj.oldvalue = reader.ReadInt32();
					}
				}
				else
				{
					if (obj == null)
					{
						obj = new NetMsg.GS2CTaskSubmitReturnData();
						ProtoReader.NoteObject(obj, reader);
					}
					obj.param = reader.ReadInt32();
				}
			}
			else
			{
				if (obj == null)
				{
					obj = new NetMsg.GS2CTaskSubmitReturnData();
					ProtoReader.NoteObject(obj, reader);
				}
				// The string is assigned only when non-null, so merging into an existing obj
				// preserves taskid otherwise.
				NetMsg.GS2CTaskSubmitReturnData message = obj;
				string text = reader.ReadString();
				if (text != null)
				{
					message.taskid = text;
				}
			}
		}
		if (obj == null)
		{
			obj = new NetMsg.GS2CTaskSubmitReturnData();
			ProtoReader.NoteObject(obj, reader);
		}
		return obj;
	}

	/// <summary>
	/// Writes the weekday activity message: activityid (1, string), progress (2, int, always
	/// written), title (3, string) and content (4, string). The strings are skipped when null.
	/// </summary>
	private static void Write(NetMsg.GS2CWeekdayActivityFulfillData obj, ProtoWriter writer)
	{
		if (obj.GetType() != typeof(NetMsg.GS2CWeekdayActivityFulfillData))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(NetMsg.GS2CWeekdayActivityFulfillData), obj.GetType());
		}
		string text = obj.activityid;
		if (text != null)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
			ProtoWriter.WriteString(text, writer);
		}
		int progress = obj.progress;
		ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
		ProtoWriter.WriteInt32(progress, writer);
		string text2 = obj.title;
		if (text2 != null)
		{
			ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
			ProtoWriter.WriteString(text2, writer);
		}
		string text3 = obj.content;
		if (text3 != null)
		{
			ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
			ProtoWriter.WriteString(text3, writer);
		}
		ProtoWriter.AppendExtensionData(obj, writer);
	}

	/// <summary>
	/// Reads fields 1 to 4 into activityid, progress, title and content. Other numbers are stored
	/// as extension data for a later write.
	/// </summary>
	private static NetMsg.GS2CWeekdayActivityFulfillData Read(NetMsg.GS2CWeekdayActivityFulfillData obj, ProtoReader reader)
	{
		for (int i; (i = reader.ReadFieldHeader()) > 0;)
		{
			if (i != 1)
			{
				if (i != 2)
				{
					if (i != 3)
					{
						if (i != 4)
						{
							if (obj == null)
							{
								obj = new NetMsg.GS2CWeekdayActivityFulfillData();
								ProtoReader.NoteObject(obj, reader);
							}
							reader.AppendExtensionData(obj);
						}
						else
						{
							if (obj == null)
							{
								obj = new NetMsg.GS2CWeekdayActivityFulfillData();
								ProtoReader.NoteObject(obj, reader);
							}
							NetMsg.GS2CWeekdayActivityFulfillData message = obj;
							string text = reader.ReadString();
							if (text != null)
							{
								message.content = text;
							}
						}
					}
					else
					{
						if (obj == null)
						{
							obj = new NetMsg.GS2CWeekdayActivityFulfillData();
							ProtoReader.NoteObject(obj, reader);
						}
						NetMsg.GS2CWeekdayActivityFulfillData message = obj;
						string text = reader.ReadString();
						if (text != null)
						{
							message.title = text;
						}
					}
				}
				else
				{
					if (obj == null)
					{
						obj = new NetMsg.GS2CWeekdayActivityFulfillData();
						ProtoReader.NoteObject(obj, reader);
					}
					obj.progress = reader.ReadInt32();
				}
			}
			else
			{
				if (obj == null)
				{
					obj = new NetMsg.GS2CWeekdayActivityFulfillData();
					ProtoReader.NoteObject(obj, reader);
				}
				NetMsg.GS2CWeekdayActivityFulfillData message = obj;
				string text = reader.ReadString();
				if (text != null)
				{
					message.activityid = text;
				}
			}
		}
		// Ensures a non-null return for empty input.
		if (obj == null)
		{
			obj = new NetMsg.GS2CWeekdayActivityFulfillData();
			ProtoReader.NoteObject(obj, reader);
		}
		return obj;
	}

	/// <summary>
	/// Writes the message header. All three ints use the Fixed32 wire type, so each takes exactly
	/// four value bytes whatever the number. Without extension data the output is always 15 bytes,
	/// three times a one-byte header plus four bytes.
	/// </summary>
	private static void Write(NetMsg.MsgHeaderData obj, ProtoWriter writer)
	{
		if (obj.GetType() != typeof(NetMsg.MsgHeaderData))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(NetMsg.MsgHeaderData), obj.GetType());
		}
		int msgType = obj.msg_type;
		// The header byte for field 1 with Fixed32 is (1 << 3) | 5 = 13. A negative msg_type still
		// costs four bytes, where a Variant encoding of a negative int32 would take ten.
		ProtoWriter.WriteFieldHeader(1, WireType.Fixed32, writer);
		ProtoWriter.WriteInt32(msgType, writer);
		int msgSize = obj.msg_size;
		ProtoWriter.WriteFieldHeader(2, WireType.Fixed32, writer);
		ProtoWriter.WriteInt32(msgSize, writer);
		int msgStamp = obj.msg_stamp;
		ProtoWriter.WriteFieldHeader(3, WireType.Fixed32, writer);
		ProtoWriter.WriteInt32(msgStamp, writer);
		// Extension data follows the fixed 15 bytes, so the header's size can grow only if unknown
		// fields were captured on a previous read.
		ProtoWriter.AppendExtensionData(obj, writer);
	}

	/// <summary>
	/// Reads msg_type (1), msg_size (2) and msg_stamp (3). ReadInt32 follows the wire type recorded
	/// in each header, so it decodes the Fixed32 values that Write produces.
	/// </summary>
	private static NetMsg.MsgHeaderData Read(NetMsg.MsgHeaderData obj, ProtoReader reader)
	{
		for (int i; (i = reader.ReadFieldHeader()) > 0;)
		{
			if (i != 1)
			{
				if (i != 2)
				{
					if (i != 3)
					{
						if (obj == null)
						{
							obj = new NetMsg.MsgHeaderData();
							ProtoReader.NoteObject(obj, reader);
						}
						// Field numbers other than 1 to 3 are preserved as extension data rather
						// than dropped.
						reader.AppendExtensionData(obj);
					}
					else
					{
						if (obj == null)
						{
							obj = new NetMsg.MsgHeaderData();
							ProtoReader.NoteObject(obj, reader);
						}
						obj.msg_stamp = reader.ReadInt32();
					}
				}
				else
				{
					if (obj == null)
					{
						obj = new NetMsg.MsgHeaderData();
						ProtoReader.NoteObject(obj, reader);
					}
					obj.msg_size = reader.ReadInt32();
				}
			}
			else
			{
				if (obj == null)
				{
					obj = new NetMsg.MsgHeaderData();
					ProtoReader.NoteObject(obj, reader);
				}
				obj.msg_type = reader.ReadInt32();
			}
		}
		// With no fields in the input, the caller still receives a header object whose three
		// values are at their defaults.
		if (obj == null)
		{
			obj = new NetMsg.MsgHeaderData();
			ProtoReader.NoteObject(obj, reader);
		}
		return obj;
	}
}
