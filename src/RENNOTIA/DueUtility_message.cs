/*
 * Defines the bodies of network messages, each derived from MsgData: some override pack to
 * serialize their public fields, others override unpack to fill them, and MsgData_skillResultUnit
 * does both. Each parameterless pack() creates an empty NetWriteBuf and passes it to
 * pack(NetWriteBuf), which writes the fields in a fixed order and returns buf.getBuf(). Each
 * unpack(bytes, index, len) wraps that slice in a NetReadBuf and passes it to unpack(NetReadBuf),
 * which reads the fields back in the same order. Composite messages pass their own buffer to
 * nested unit or item objects, so the nested fields are appended or consumed in place at the
 * current position. Repeated records are preceded by a count field that decides how many are
 * written or read. The order and width of every call is the wire layout, so any change has to be
 * matched on the other end.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Net.Sockets;

namespace RENNOTIA
{	
	/// <summary>
	/// Request body holding a single count byte; the whole payload is that one unsigned 8-bit
	/// value.
	/// </summary>
	public class MsgData_cReqBuyTiLi:MsgData
	{
		public byte count;

		public MsgData_cReqBuyTiLi()
		{
		}
		
		/// <summary>
		/// Starts from an empty NetWriteBuf so the payload contains only this message's fields,
		/// then returns what the buffer overload returns.
		/// </summary>
		public override byte[] pack()
		{
			NetWriteBuf buf = new NetWriteBuf();
			
			return pack(buf);
		}
		
		/// <summary>
		/// Writes into the caller's buffer instead of a new one, so the same method serves both
		/// standalone use and nesting; the result comes from buf.getBuf() after the write.
		/// </summary>
		public override byte[] pack(NetWriteBuf buf)
		{
			buf.writeUInt8(count);

			return buf.getBuf();
		}
	}

	/// <summary>
	/// Same one-byte layout as MsgData_cReqBuyTiLi, so the payloads alone cannot be told apart and
	/// the message type has to be known by other means.
	/// </summary>
	public class MsgData_cReqHuoLi:MsgData
	{
		public byte count;
		public MsgData_cReqHuoLi()
		{
		}
		
		public override byte[] pack()
		{
			NetWriteBuf buf = new NetWriteBuf();
			
			return pack(buf);
		}
		
		public override byte[] pack(NetWriteBuf buf)
		{
			buf.writeUInt8(count);

			return buf.getBuf();
		}
	}

	/// <summary>
	/// Another one-byte count request with the same layout as the two classes above.
	/// </summary>
	public class MsgData_cReqBuyGold : MsgData
	{
		public byte count;
		public MsgData_cReqBuyGold ()
		{
		}
		
		public override byte[] pack()
		{
			NetWriteBuf buf = new NetWriteBuf();
			
			return pack(buf);
		}
		
		public override byte[] pack(NetWriteBuf buf)
		{
			buf.writeUInt8(count);
			
			return buf.getBuf();
		}
	}






	//buytili
	public class MsgData_sBuyTiliTimes:MsgData
	{
		/// <summary>
		/// Single unsigned byte, the only field this reply carries.
		/// </summary>
		public byte times;

		public MsgData_sBuyTiliTimes()
		{
		}
		
		/// <summary>
		/// Raw-bytes entry point: decoding starts at index and is bounded by len, and it then goes
		/// through the buffer overload so both paths decode identically.
		/// </summary>
		public override void unpack(byte[] bytes, int index, int len)
		{
			NetReadBuf buf = new NetReadBuf(bytes, index, len);	
			unpack(buf);			
		}
		
		/// <summary>
		/// Consumes one byte only, so a caller sharing readBuf continues right after it.
		/// </summary>
		public override void unpack(NetReadBuf readBuf)
		{
			readBuf.readUInt8(out times);
		}
	}

	/// <summary>
	/// Reply decoded as a result byte followed by two signed 32-bit values, yuanbao then value.
	/// </summary>
	public class MsgData_sBuyTili : MsgData
	{
		public byte result;
		public int yuanbao;
		public int value;
		public MsgData_sBuyTili ()
		{
		}
		
		public override void unpack(byte[] bytes, int index, int len)
		{
			NetReadBuf buf = new NetReadBuf(bytes, index, len);	
			unpack(buf);			
		}
		
		public override void unpack(NetReadBuf readBuf)
		{
			// The two int32 reads share a type, so swapping their order would exchange yuanbao and
			// value without any error.
			readBuf.readUInt8(out result);
			readBuf.readInt32(out yuanbao);
			readBuf.readInt32(out value);
		}
	}

	/// <summary>
	/// Decodes exactly like MsgData_sBuyTiliTimes: one byte into times.
	/// </summary>
	public class MsgData_sBuyHuoliTimes:MsgData
	{
		public byte times;
		
		public MsgData_sBuyHuoliTimes()
		{
		}
		
		public override void unpack(byte[] bytes, int index, int len)
		{
			NetReadBuf buf = new NetReadBuf(bytes, index, len);	
			unpack(buf);			
		}
		
		public override void unpack(NetReadBuf readBuf)
		{
			readBuf.readUInt8(out times);
		}
	}

	/// <summary>
	/// Same layout as MsgData_sBuyTili: result byte, then yuanbao and value as int32.
	/// </summary>
	public class MsgData_sBuyHuoli : MsgData
	{
		public byte result;
		public int yuanbao;
		public int value;
		public MsgData_sBuyHuoli ()
		{
		}
		
		public override void unpack(byte[] bytes, int index, int len)
		{
			NetReadBuf buf = new NetReadBuf(bytes, index, len);	
			unpack(buf);			
		}
		
		public override void unpack(NetReadBuf readBuf)
		{
			readBuf.readUInt8(out result);
			readBuf.readInt32(out yuanbao);
			readBuf.readInt32(out value);
		}
	}

	/// <summary>
	/// One-byte times reply, same shape as the other two times messages.
	/// </summary>
	public class MsgData_sBuyGoldTimes : MsgData
	{
		public byte times;
		public MsgData_sBuyGoldTimes()
		{
		}
		
		public override void unpack(byte[] bytes, int index, int len)
		{
			NetReadBuf buf = new NetReadBuf(bytes, index, len);	
			unpack(buf);			
		}
		
		public override void unpack(NetReadBuf readBuf)
		{
			readBuf.readUInt8(out times);
		}
	}

	/// <summary>
	/// Extends the MsgData_sBuyTili layout with one extra trailing field, isbaoji.
	/// </summary>
	public class MsgData_sBuyGold : MsgData
	{
		public byte result;
		public int yuanbao;
		public int value;
		public sbyte isbaoji;
		public MsgData_sBuyGold ()
		{
		}
		
		public override void unpack(byte[] bytes, int index, int len)
		{
			NetReadBuf buf = new NetReadBuf(bytes, index, len);	
			unpack(buf);			
		}
		
		public override void unpack(NetReadBuf readBuf)
		{
			readBuf.readUInt8(out result);
			readBuf.readInt32(out yuanbao);
			readBuf.readInt32(out value);
			// isbaoji is read as a signed byte, unlike result, and it comes last, so it sits after
			// the two int32 fields.
			readBuf.readInt8(out isbaoji);
		}
	}

	//jinnang

	public class MsgData_sJinNangList:MsgData
	{
		/// <summary>
		/// Sent ahead of the list; being a byte, it limits items to 0..255 entries.
		/// </summary>
		public byte count;
		public List<int> items;

		public MsgData_sJinNangList()
		{
		}
		
		public override void unpack(byte[] bytes, int index, int len)
		{
			NetReadBuf buf = new NetReadBuf(bytes, index, len);	
			unpack(buf);			
		}
		
		public override void unpack(NetReadBuf readBuf)
		{
			// The count is read first because it decides how many int32 values follow; for example
			// count = 3 makes the loop below read three int32 values into items.
			readBuf.readUInt8(out count);
			// A new list is created on every unpack, so reusing this object replaces earlier
			// items; with count 0, items is left empty rather than null.
			items = new List<int>();
			for(int i = 0;i<count;i++)
			{
				int temp;
				readBuf.readInt32(out temp);
				
				items.Add(temp);
			}
		}
	}

	/// <summary>
	/// Request carrying an old slot and id and a new slot and id; positions go out as single bytes
	/// and ids as int32, in the order oldpos, oldid, newpos, newid.
	/// </summary>
	public class MsgData_cReqUpdateJinNang:MsgData
	{
		public byte oldpos;
		public int oldid;
		public byte newpos;
		public int newid;

		public MsgData_cReqUpdateJinNang()
		{
		}
		
		public override byte[] pack()
		{
			NetWriteBuf buf = new NetWriteBuf();
			
			return pack(buf);
		}
		
		public override byte[] pack(NetWriteBuf buf)
		{
			buf.writeUInt8(oldpos);
			buf.writeInt32(oldid);
			buf.writeUInt8(newpos);
			buf.writeInt32(newid);
			return buf.getBuf();
		}
	}

	/// <summary>
	/// Reply with a result byte followed by the same four fields, in the same order and widths as
	/// MsgData_cReqUpdateJinNang.
	/// </summary>
	public class MsgData_sUpdateJinNang : MsgData
	{
		public byte result;
		public byte oldpos;
		public int oldid;
		public byte newpos;
		public int newid;
		
		public MsgData_sUpdateJinNang ()
		{
		}
		
		public override void unpack(byte[] bytes, int index, int len)
		{
			NetReadBuf buf = new NetReadBuf(bytes, index, len);	
			unpack(buf);			
		}
		
		public override void unpack(NetReadBuf readBuf)
		{
			// result is read before the slot fields, so it is the first byte of the payload.
			readBuf.readUInt8(out result);
			readBuf.readUInt8(out oldpos);
			readBuf.readInt32(out oldid);
			readBuf.readUInt8(out newpos);
			readBuf.readInt32(out newid);
		}
	}

	//dragonball
	public class MsgData_cReqDragonBallJinjie:MsgData
	{
		/// <summary>
		/// Sent as an unsigned 64-bit value and the only field in this request.
		/// </summary>
		public ulong itemguid;
		public MsgData_cReqDragonBallJinjie()
		{
		}
		
		public override byte[] pack()
		{
			NetWriteBuf buf = new NetWriteBuf();
			
			return pack(buf);
		}
		
		public override byte[] pack(NetWriteBuf buf)
		{
			buf.writeUInt64(itemguid);
			return buf.getBuf();
		}
	}

	/// <summary>
	/// Reply holding a result byte, then olditemid and newitemid as int32.
	/// </summary>
	public class MsgData_sDragonBallJinjie : MsgData
	{
		public byte result;
		public int olditemid;
		public int newitemid;
		public MsgData_sDragonBallJinjie ()
		{
		}
		
		public override void unpack(byte[] bytes, int index, int len)
		{
			NetReadBuf buf = new NetReadBuf(bytes, index, len);	
			unpack(buf);			
		}
		
		public override void unpack(NetReadBuf readBuf)
		{
			readBuf.readUInt8(out result);
			readBuf.readInt32(out olditemid);
			readBuf.readInt32(out newitemid);
		}
	}
	//friend part

	//add friend
	public class MsgData_cReqAddFriend:MsgData
	{
		/// <summary>
		/// Written before name, so the receiver reads a uint32 first and then the string.
		/// </summary>
		public uint actorid;
		public string name;
		public MsgData_cReqAddFriend()
		{
		}
		
		public override byte[] pack()
		{
			NetWriteBuf buf = new NetWriteBuf();
			
			return pack(buf);
		}
		
		public override byte[] pack(NetWriteBuf buf)
		{
			// Put the id first; the string encoding is left to NetWriteBuf.writeString, and the
			// reader must use readString at the same position.
			buf.writeUInt32(actorid);
			buf.writeString(name);
			
			return buf.getBuf();
		}
	}

	//delete friend
	public class MsgData_cReqDelFriend:MsgData
	{
		/// <summary>
		/// Delete request body: just the unsigned 32-bit actor id.
		/// </summary>
		public uint actorid;
		public MsgData_cReqDelFriend()
		{
		}
		
		public override byte[] pack()
		{
			NetWriteBuf buf = new NetWriteBuf();
			
			return pack(buf);
		}
		
		public override byte[] pack(NetWriteBuf buf)
		{
			buf.writeUInt32(actorid);
			
			return buf.getBuf();
		}
	}

	//answer friend ask
	public class MsgData_cReqAddFriendAsk:MsgData
	{
		public uint actorid;
		/// <summary>
		/// One unsigned byte written after actorid, completing the response to an incoming
		/// MsgData_sAddFriendAsk.
		/// </summary>
		public byte ask;
		public MsgData_cReqAddFriendAsk()
		{
		}
		
		public override byte[] pack()
		{
			NetWriteBuf buf = new NetWriteBuf();
			
			return pack(buf);
		}
		
		public override byte[] pack(NetWriteBuf buf)
		{
			buf.writeUInt32(actorid);
			buf.writeUInt8(ask);
			
			return buf.getBuf();
		}
	}

	//other player ask
	public class MsgData_sAddFriendAsk : MsgData
	{
		/// <summary>
		/// Mirrors the MsgData_cReqAddFriend layout: uint32 id then a string.
		/// </summary>
		public uint actorid;
		public string name;
		public MsgData_sAddFriendAsk ()
		{
		}
		
		public override void unpack(byte[] bytes, int index, int len)
		{
			NetReadBuf buf = new NetReadBuf(bytes, index, len);
			unpack(buf);			
		}
		
		public override void unpack(NetReadBuf readBuf)
		{
			readBuf.readUInt32(out actorid);
			readBuf.readString(out name);
		}
	}

	//subitem
	public class MsgData_stFriendItem : MsgData
	{
		/// <summary>
		/// Record nested inside MsgData_sFriendList; its buffer overload reads exactly these eleven
		/// fields, which lets the list reader call it repeatedly on one NetReadBuf.
		/// </summary>
		public uint actorid;
		public byte level;
		public byte job;
		public byte sex;
		public byte camp;
		public uint guild;
		public byte online;
		public string sname;
		public uint logouttime;
		public byte cansendpresent;
		public byte canpickpresent;
		public MsgData_stFriendItem ()
		{
		}
		
		public override void unpack(byte[] bytes, int index, int len)
		{
			NetReadBuf buf = new NetReadBuf(bytes, index, len);		
			unpack(buf);			
		}
		
		/// <summary>
		/// The string sname sits between fixed-width fields, so logouttime and the two present
		/// flags are read only after readString has moved the cursor past the name.
		/// </summary>
		public override void unpack(NetReadBuf readBuf)
		{
			readBuf.readUInt32(out actorid);
			readBuf.readUInt8(out level);
			readBuf.readUInt8(out job);
			readBuf.readUInt8(out sex);
			readBuf.readUInt8(out camp);
			readBuf.readUInt32(out guild);
			readBuf.readUInt8(out online);
			readBuf.readString(out sname);
			readBuf.readUInt32(out logouttime);
			readBuf.readUInt8(out cansendpresent);
			readBuf.readUInt8(out canpickpresent);
		}
	}

	//friend list
public class MsgData_sFriendList : MsgData
	{
		/// <summary>
		/// Each of the two list counts is one byte, so each list holds at most 255 records.
		/// </summary>
		public byte cnt;
		public List<MsgData_stFriendItem> items;
		public byte ivtcnt;
		public List<MsgData_stFriendItem> ivts;
		/// <summary>
		/// Unsigned 16-bit value read after both lists, not tied to either list count.
		/// </summary>
		public ushort counts;
		public MsgData_sFriendList ()
		{
		}
		
		public override void unpack(byte[] bytes, int index, int len)
		{
			NetReadBuf buf = new NetReadBuf(bytes, index, len);
			unpack(buf);			
		}
		
		/// <summary>
		/// Reads two count-prefixed lists back to back from the same buffer, then the trailing
		/// ushort; the second count byte is found in the right place only if every record of the
		/// first list consumed exactly its own fields.
		/// </summary>
		public override void unpack(NetReadBuf readBuf)
		{
			readBuf.readUInt8(out cnt);
			
			items = new List<MsgData_stFriendItem>();
			
			for(int i = 0; i < cnt; i++)
			{
				// A new item is made on each pass so every list entry is a separate object;
				// reusing one instance would make all entries show the last record.
				MsgData_stFriendItem item = new MsgData_stFriendItem();
				
				item.unpack(readBuf);
				
				items.Add(item);
			}
			// ivtcnt directly follows the last record of items; with cnt = 0 it is the second byte
			// of the payload.
			readBuf.readUInt8(out ivtcnt);
			
			ivts = new List<MsgData_stFriendItem>();
			
			for(int i = 0; i < ivtcnt; i++)
			{
				MsgData_stFriendItem item = new MsgData_stFriendItem();
				
				item.unpack(readBuf);
				
				ivts.Add(item);
			}
			// Read last, so its position depends on how many records both loops consumed.
			readBuf.readUInt16(out counts);
		}
	}

	//item recommend friend
	public class MsgData_stFriendRecommendItem : MsgData
	{
		/// <summary>
		/// Shorter record than MsgData_stFriendItem: id, level, job, sex and name, in that order.
		/// </summary>
		public uint actorid;
		public byte level;
		public byte job;
		public byte sex;
		public string sname;
		
		public MsgData_stFriendRecommendItem ()
		{
		}
		
		public override void unpack(byte[] bytes, int index, int len)
		{
			NetReadBuf buf = new NetReadBuf(bytes, index, len);	
			unpack(buf);			
		}
		
		/// <summary>
		/// Consumes only these five fields so that MsgData_sFriendRecommendList can read the next
		/// record from the same buffer.
		/// </summary>
		public override void unpack(NetReadBuf readBuf)
		{
			readBuf.readUInt32(out actorid);
			readBuf.readUInt8(out level);
			readBuf.readUInt8(out job);
			readBuf.readUInt8(out sex);
			readBuf.readString(out sname);
		}
	}

	public class MsgData_sFriendRecommendList:MsgData
	{
		/// <summary>
		/// Byte count, so the recommend list holds at most 255 records.
		/// </summary>
		public byte cnt;
		public List<MsgData_stFriendRecommendItem> items;
		
		public MsgData_sFriendRecommendList ()
		{
		}
		
		public override void unpack(byte[] bytes, int index, int len)
		{
			NetReadBuf buf = new NetReadBuf(bytes, index, len);	
			unpack(buf);			
		}
		
		public override void unpack(NetReadBuf readBuf)
		{
			// With cnt = 0 nothing further is read and items is an empty list.
			readBuf.readUInt8(out cnt);
			
			items = new List<MsgData_stFriendRecommendItem>();
			
			for(int i = 0; i < cnt; i++)
			{
				MsgData_stFriendRecommendItem item = new MsgData_stFriendRecommendItem();
				
				item.unpack(readBuf);
				
				items.Add(item);
			}
		}
	}

	//another add
	public class MsgData_sAddFriend : MsgData
	{
		/// <summary>
		/// Same layout as MsgData_sAddFriendAsk: uint32 id then a string.
		/// </summary>
		public uint actorid;
		public string name;
		public MsgData_sAddFriend ()
		{
		}
		
		public override void unpack(byte[] bytes, int index, int len)
		{
			NetReadBuf buf = new NetReadBuf(bytes, index, len);	
			unpack(buf);			
		}
		
		public override void unpack(NetReadBuf readBuf)
		{
			readBuf.readUInt32(out actorid);
			readBuf.readString(out name);
		}
	}


	//delete
	public class MsgData_sDelFriend : MsgData
	{
		public uint actorid;
		/// <summary>
		/// Single unsigned byte read after the id.
		/// </summary>
		public byte isactivedelete;
		public MsgData_sDelFriend ()
		{
		}
		
		public override void unpack(byte[] bytes, int index, int len)
		{
			NetReadBuf buf = new NetReadBuf(bytes, index, len);	
			unpack(buf);			
		}
		
		public override void unpack(NetReadBuf readBuf)
		{
			readBuf.readUInt32(out actorid);
			readBuf.readUInt8(out isactivedelete);
		}
	}


	/// <summary>
	/// Carries an id, a one-byte prop and an unsigned 32-bit value, read in that order.
	/// </summary>
	public class MsgData_sFriendPropUpdate : MsgData
	{
		public uint actorid;
		public byte prop;
		public uint value;
		
		public MsgData_sFriendPropUpdate ()
		{
		}
		
		public override void unpack(byte[] bytes, int index, int len)
		{
			NetReadBuf buf = new NetReadBuf(bytes, index, len);	
			unpack(buf);			
		}
		
		public override void unpack(NetReadBuf readBuf)
		{
			readBuf.readUInt32(out actorid);
			readBuf.readUInt8(out prop);
			readBuf.readUInt32(out value);
		}
	}

	//friend level up
	public class MsgData_sFriendLevelUp : MsgData
	{
		/// <summary>
		/// Level is a single byte here, between the id and the name.
		/// </summary>
		public uint actorid;
		public byte level;
		public string name;
		public MsgData_sFriendLevelUp ()
		{
		}
		
		public override void unpack(byte[] bytes, int index, int len)
		{
			NetReadBuf buf = new NetReadBuf(bytes, index, len);	
			unpack(buf);			
		}
		
		public override void unpack(NetReadBuf readBuf)
		{
			readBuf.readUInt32(out actorid);
			readBuf.readUInt8(out level);
			readBuf.readString(out name);
		}
	}

	//present physical

	//friend give as physical
	public class MsgData_cReqPresentTili:MsgData
	{
		/// <summary>
		/// Request body with a uint32 id followed by a string name.
		/// </summary>
		public uint actorid;
		public string name;
		public MsgData_cReqPresentTili()
		{
		}
		
		public override byte[] pack()
		{
			NetWriteBuf buf = new NetWriteBuf();
			
			return pack(buf);
		}
		
		/// <summary>
		/// Same write order as MsgData_cReqAddFriend, id then string.
		/// </summary>
		public override byte[] pack(NetWriteBuf buf)
		{
			buf.writeUInt32(actorid);
			buf.writeString(name);
			return buf.getBuf();
		}
	}

	//get present
	public class MsgData_cGetPresnetTiLi:MsgData
	{
		/// <summary>
		/// Same id-then-name layout as MsgData_cReqPresentTili.
		/// </summary>
		public uint actorid;
		public string name;
		public MsgData_cGetPresnetTiLi()
		{
		}
		
		public override byte[] pack()
		{
			NetWriteBuf buf = new NetWriteBuf();
			
			return pack(buf);
		}
		
		public override byte[] pack(NetWriteBuf buf)
		{
			buf.writeUInt32(actorid);
			buf.writeString(name);
			return buf.getBuf();
		}
	}

	//get
	public class MsgData_sGetPresentTili : MsgData
	{
		/// <summary>
		/// tili is read first, ahead of the id and name.
		/// </summary>
		public uint tili;
		public uint actorid;
		public string name;
		
		public MsgData_sGetPresentTili ()
		{
		}
		
		public override void unpack(byte[] bytes, int index, int len)
		{
			NetReadBuf buf = new NetReadBuf(bytes, index, len);
			unpack(buf);			
		}
		
		public override void unpack(NetReadBuf readBuf)
		{
			readBuf.readUInt32(out tili);
			readBuf.readUInt32(out actorid);
			readBuf.readString(out name);
		}
	}

	//give
	public class MsgData_cGiveAsPhysicalAsk:MsgData
	{
		/// <summary>
		/// Another id-then-name request with the same layout as MsgData_cReqPresentTili.
		/// </summary>
		public uint actorid;
		public string name;
		public MsgData_cGiveAsPhysicalAsk()
		{
		}
		
		public override byte[] pack()
		{
			NetWriteBuf buf = new NetWriteBuf();
			
			return pack(buf);
		}
		
		public override byte[] pack(NetWriteBuf buf)
		{
			buf.writeUInt32(actorid);
			buf.writeString(name);
			return buf.getBuf();
		}
	}

	//given
	public class MsgData_sGetTiliResult : MsgData
	{
		/// <summary>
		/// Same layout as MsgData_sGetPresentTili: tili, actorid, name.
		/// </summary>
		public uint tili;
		public uint actorid;
		public string name;
		public MsgData_sGetTiliResult ()
		{
		}
		
		public override void unpack(byte[] bytes, int index, int len)
		{
			NetReadBuf buf = new NetReadBuf(bytes, index, len);
			unpack(buf);			
		}
		
		public override void unpack(NetReadBuf readBuf)
		{
			readBuf.readUInt32(out tili);
			readBuf.readUInt32(out actorid);
			readBuf.readString(out name);
		}
	}

	//present onkey
	public class MsgData_cFriendPresentOnkey:MsgData
	{
		/// <summary>
		/// Request with no fields; only the message type itself carries meaning.
		/// </summary>
		public MsgData_cFriendPresentOnkey()
		{
		}
		
		public override byte[] pack()
		{
			NetWriteBuf buf = new NetWriteBuf();
			
			return pack(buf);
		}
		
		/// <summary>
		/// Writes nothing, so the body is empty and the result is whatever buf.getBuf() returns for
		/// the buffer as it was passed in.
		/// </summary>
		public override byte[] pack(NetWriteBuf buf)
		{			
			return buf.getBuf();
		}
	}

	public class MsgData_sFriendPresentOnkey : MsgData
	{
		/// <summary>
		/// The count is an unsigned 16-bit value here, so up to 65535 ids can follow, unlike the
		/// byte counts used by the list messages above.
		/// </summary>
		public ushort count;
		public List<uint> friendid;
		public MsgData_sFriendPresentOnkey()
		{
		}
		
		public override void unpack(byte[] bytes, int index, int len)
		{
			NetReadBuf buf = new NetReadBuf(bytes, index, len);	
			unpack(buf);			
		}
		
		public override void unpack(NetReadBuf readBuf)
		{
			// For example, count = 2 makes the loop read two uint32 ids; with count 0, friendid
			// ends up an empty list.
			readBuf.readUInt16(out count);
			friendid = new List<uint>();
			for(int i= 0;i<count;i++)
			{
				uint fid;
				readBuf.readUInt32(out fid);
				friendid.Add(fid);
			}
		}
	}
				
	//get present onkey
	public class MsgData_cFriendGetPresentOnkey:MsgData
	{
		public MsgData_cFriendGetPresentOnkey()
		{
		}
		
		public override byte[] pack()
		{
			NetWriteBuf buf = new NetWriteBuf();
			
			return pack(buf);
		}
		
		/// <summary>
		/// Like MsgData_cFriendPresentOnkey, this writes no fields into the buffer.
		/// </summary>
		public override byte[] pack(NetWriteBuf buf)
		{			
			return buf.getBuf();
		}
	}

	/// <summary>
	/// Same layout as MsgData_sFriendPresentOnkey: a ushort count then that many uint32 ids.
	/// </summary>
	public class MsgData_sFriendGetPresentOnkey : MsgData
	{
		public ushort count;
		public List<uint> friendid;
		
		public MsgData_sFriendGetPresentOnkey ()
		{
		}
		
		public override void unpack(byte[] bytes, int index, int len)
		{
			NetReadBuf buf = new NetReadBuf(bytes, index, len);			
			unpack(buf);			
		}
		
		public override void unpack(NetReadBuf readBuf)
		{
			// The list is recreated on each call, so earlier ids are dropped.
			readBuf.readUInt16(out count);
			friendid = new List<uint>();
			for(int i= 0;i<count;i++)
			{
				uint fid;
				readBuf.readUInt32(out fid);
				friendid.Add(fid);
			}
		}
	}



	/// <summary>
	/// Reply with a single unsigned byte, ret.
	/// </summary>
	public class MsgData_sAddFriendFail : MsgData
	{
		public byte ret;
		
		public MsgData_sAddFriendFail ()
		{
		}
		
		public override void unpack(byte[] bytes, int index, int len)
		{
			NetReadBuf buf = new NetReadBuf(bytes, index, len);			
			unpack(buf);			
		}
		
		public override void unpack(NetReadBuf readBuf)
		{
			readBuf.readUInt8(out ret);
		}
	}

	/// <summary>
	/// Four fields in order: state byte, ntime as uint32, then two single-byte values.
	/// </summary>
	public class MsgData_sFeastInfo : MsgData
	{
		public byte state;
		public uint ntime;
		public byte haveeat;
		public byte hadbuychicken;
		
		public MsgData_sFeastInfo ()
		{
		}
		
		public override void unpack(byte[] bytes, int index, int len)
		{
			NetReadBuf buf = new NetReadBuf(bytes, index, len);
			unpack(buf);			
		}
		
		public override void unpack(NetReadBuf readBuf)
		{
			readBuf.readUInt8(out state);
			readBuf.readUInt32(out ntime);
			readBuf.readUInt8(out haveeat);
			readBuf.readUInt8(out hadbuychicken);
		}
	}

	/// <summary>
	/// Reply holding a result byte, then tili as a signed int32.
	/// </summary>
	public class MsgData_sFeastTake : MsgData
	{
		public byte result;
		public int tili;
		public MsgData_sFeastTake ()
		{
		}
		
		public override void unpack(byte[] bytes, int index, int len)
		{
			NetReadBuf buf = new NetReadBuf(bytes, index, len);
			unpack(buf);			
		}
		
		public override void unpack(NetReadBuf readBuf)
		{
			readBuf.readUInt8(out result);
			readBuf.readInt32(out tili);
		}
	}


	/// <summary>
	/// Eight single-byte fields read in declaration order, so the payload is eight unsigned bytes.
	/// </summary>
	public class MsgData_sSignInfo : MsgData
	{
		public byte monthno;
		public byte monthsignedday;
		public byte monthcansignday;
		public byte monthcanbuqianday;
		public byte monthmaxbuqianday;
		public byte monthsignbuqiantimes;
		public byte weeksignedday;
		public byte weekcansignday;
		
		public MsgData_sSignInfo ()
		{
		}
		
		public override void unpack(byte[] bytes, int index, int len)
		{
			NetReadBuf buf = new NetReadBuf(bytes, index, len);
			unpack(buf);			
		}
		
		public override void unpack(NetReadBuf readBuf)
		{
			readBuf.readUInt8(out monthno);
			readBuf.readUInt8(out monthsignedday);
			readBuf.readUInt8(out monthcansignday);
			readBuf.readUInt8(out monthcanbuqianday);
			readBuf.readUInt8(out monthmaxbuqianday);
			readBuf.readUInt8(out monthsignbuqiantimes);
			readBuf.readUInt8(out weeksignedday);
			readBuf.readUInt8(out weekcansignday);
		}
	}

	public class MsgData_cSign : MsgData
	{
		/// <summary>
		/// Both fields are written as single bytes, signtype first.
		/// </summary>
		public byte signtype;
		public byte isbuqian;
		public MsgData_cSign ()
		{
		}
		
		public override byte[] pack()
		{
			NetWriteBuf buf = new NetWriteBuf();
			
			return pack(buf);
		}
		
		public override byte[] pack(NetWriteBuf buf)
		{
			buf.writeUInt8(signtype);
			buf.writeUInt8(isbuqian);
			
			return buf.getBuf();
		}
	}

	public class MsgData_sSignResult : MsgData
	{
		public byte result;
		public byte signtype;
		public byte isbuqian;
		/// <summary>
		/// Byte count of award records, so at most 255 follow.
		/// </summary>
		public byte count;
		
		/// <summary>
		/// Each record is decoded with MsgData_sAwardItem's buffer overload, sharing this reply's
		/// NetReadBuf.
		/// </summary>
		public List<MsgData_sAwardItem> items;
		
		public MsgData_sSignResult ()
		{
		}
		
		public override void unpack(byte[] bytes, int index, int len)
		{
			NetReadBuf buf = new NetReadBuf(bytes, index, len);
			unpack(buf);			
		}
		
		public override void unpack(NetReadBuf readBuf)
		{
			// Four header bytes come first; the award records start right after count.
			readBuf.readUInt8(out result);
			readBuf.readUInt8(out signtype);
			readBuf.readUInt8(out isbuqian);
			readBuf.readUInt8(out count);
			
			items = new List<MsgData_sAwardItem>();
			for(int i = 0; i < count; i++)
			{
				MsgData_sAwardItem item = new MsgData_sAwardItem();
				
				item.unpack(readBuf);
				
				items.Add(item);
			}			
		}
	}

	//new damage
	public class MsgData_damageValidateUnit : MsgData
	{
		/// <summary>
		/// Unit nested inside MsgData_cDamageValidate; it is packed into the caller's buffer, not
		/// sent alone.
		/// </summary>
		public int damage;
		public int skillid;
		public byte attacktype;
		public int attackid;
		public byte behittype;
		public int behitid;
		public int attackbuffid1;
		public int attackbuffid2;
		public int behitbuffid1;
		public int behitbuffid2;
		public MsgData_damageValidateUnit()
		{
		}
		
		public override byte[] pack()
		{
			NetWriteBuf buf = new NetWriteBuf();
			
			return pack(buf);
		}
		
		/// <summary>
		/// Writes ten fields: eight int32 values and two uint8 type bytes, placed right after the
		/// attacker id and the hit target id respectively.
		/// </summary>
		public override byte[] pack(NetWriteBuf buf)
		{
			buf.writeInt32(damage);
			buf.writeInt32(skillid);
			buf.writeUInt8(attacktype);
			buf.writeInt32(attackid);
			buf.writeUInt8(behittype);
			buf.writeInt32(behitid);
			buf.writeInt32(attackbuffid1);
			buf.writeInt32(attackbuffid2);
			buf.writeInt32(behitbuffid1);
			buf.writeInt32(behitbuffid2);
			
			return buf.getBuf();
		}
	}

	//the carry send part
	public class MsgData_cDamageValidate:MsgData
	{
		/// <summary>
		/// Kept separately from items and written as a byte, so at most 255 units can be described.
		/// </summary>
		public byte count;
		public List<MsgData_damageValidateUnit> items;
		
		public MsgData_cDamageValidate()
		{
		}
		
		public override byte[] pack()
		{
			NetWriteBuf buf = new NetWriteBuf();
			
			return pack(buf);
		}
		
		/// <summary>
		/// count, not items.Count, decides how many units are written: it must not exceed
		/// items.Count, and items must be non-null when count &gt; 0; entries past count are left
		/// out. For example, count = 2 with three items writes the count byte and the first two
		/// units.
		/// </summary>
		public override byte[] pack(NetWriteBuf buf)
		{
			buf.writeUInt8(count);
			
			for(int i = 0; i < count;i++)
			{
				MsgData_damageValidateUnit temp = items[i];
				
				// The unit appends into the same buffer and its return value is discarded; only
				// the outer getBuf result is returned.
				temp.pack(buf);
			}
			
			return buf.getBuf();
		}
	}

	//new version for card side
	public class MsgData_cSwitchCard:MsgData
	{
		/// <summary>
		/// The only field, written as one unsigned byte.
		/// </summary>
		public byte petuid;

		public MsgData_cSwitchCard()
		{
		}
		
		public override byte[] pack()
		{
			NetWriteBuf buf = new NetWriteBuf();
			
			return pack(buf);
		}
		
		public override byte[] pack(NetWriteBuf buf)
		{
			buf.writeUInt8(petuid);
			
			return buf.getBuf();
		}
	}

	/// <summary>
	/// Reply with a uint64 handle followed by the petuid byte.
	/// </summary>
	public class MsgData_sSwitchCard : MsgData
	{
		public ulong handle;
		public byte petuid;

		public MsgData_sSwitchCard ()
		{
		}
		
		public override void unpack(byte[] bytes, int index, int len)
		{
			NetReadBuf buf = new NetReadBuf(bytes, index, len);	
			unpack(buf);			
		}
		
		public override void unpack(NetReadBuf readBuf)
		{
			readBuf.readUInt64(out handle);
			readBuf.readUInt8(out petuid);
		}
	}


	//entity property
	public class MsgData_sEntityPropChange : MsgData
	{
		/// <summary>
		/// Built during unpack; it stays null until unpack has run.
		/// </summary>
		public ulong handle;
		public NetPropSet props;
		
		public MsgData_sEntityPropChange ()
		{
		}
		
		public override void unpack(byte[] bytes, int index, int len)
		{
			NetReadBuf buf = new NetReadBuf(bytes, index, len);
			unpack(buf);			
		}
		
		/// <summary>
		/// props is recreated on each call and reads from the same cursor right after the handle,
		/// so NetPropSet decides how much of the rest it consumes.
		/// </summary>
		public override void unpack(NetReadBuf readBuf)
		{
			readBuf.readUInt64(out handle);
			props = new NetPropSet();
			props.unpack(readBuf);
		}
	}

	//entitydisappear
	public class MsgData_sEntityDisappear : MsgData
	{
		/// <summary>
		/// Disappear notice: uint64 handle then uint32 entity id.
		/// </summary>
		public ulong handle;
		public uint entityid;

		public MsgData_sEntityDisappear ()
		{
		}
		
		public override void unpack(byte[] bytes, int index, int len)
		{
			NetReadBuf buf = new NetReadBuf(bytes, index, len);	
			unpack(buf);			
		}
		
		public override void unpack(NetReadBuf readBuf)
		{
			readBuf.readUInt64(out handle);
			readBuf.readUInt32(out entityid);
		}
	}

	//other actor appear
	public class MsgData_sOtherActorAppear : MsgData
	{
		/// <summary>
		/// Position arrives as two floats after the handle and entity id.
		/// </summary>
		public ulong handle;
		public uint entityid;
		public float x;
		public float y;

		public MsgData_sOtherActorAppear ()
		{
		}
		
		public override void unpack(byte[] bytes, int index, int len)
		{
			NetReadBuf buf = new NetReadBuf(bytes, index, len);	
			unpack(buf);			
		}
		
		public override void unpack(NetReadBuf readBuf)
		{
			readBuf.readUInt64(out handle);
			readBuf.readUInt32(out entityid);
			readBuf.readFloat(out x);
			readBuf.readFloat(out y);
		}
	}


	/// <summary>
	/// Largest decoded record in this set; every field is read in strict sequence with no count or
	/// list.
	/// </summary>
	public class MsgData_sEntityAppear : MsgData
	{
		public ulong handle;
		public uint entityid;		
		public int weapon_mid;		
		public string name;		
		public float x;
		public float y;		
		public ushort mid;		
		public byte dir;
		public byte level;
		public uint hp;
		public uint mp;
		public uint hpmax;
		public uint mpmax;
		public ushort movespeed;
		public ushort attackspeed;
		public uint status;
		public uint masterhandle;
		public uint masterentitytype;
		public byte pk;
		public byte campid;
		public byte nIndex;
	
		public MsgData_sEntityAppear ()
		{
		}
		
		public override void unpack(byte[] bytes, int index, int len)
		{
			NetReadBuf buf = new NetReadBuf(bytes, index, len);
			unpack(buf);			
		}
		
		/// <summary>
		/// Reads twenty-one fields in a fixed order; name is the fourth, so everything from x
		/// onward comes after the string.
		/// </summary>
		public override void unpack(NetReadBuf readBuf)
		{
			readBuf.readUInt64(out handle);
			readBuf.readUInt32(out entityid);
			readBuf.readInt32(out weapon_mid);
			readBuf.readString(out name);
			readBuf.readFloat(out x);
			readBuf.readFloat(out y);
			readBuf.readUInt16(out mid);
			readBuf.readUInt8(out dir);
			readBuf.readUInt8(out level);
			readBuf.readUInt32(out hp);
			readBuf.readUInt32(out mp);
			readBuf.readUInt32(out hpmax);
			readBuf.readUInt32(out mpmax);
			readBuf.readUInt16(out movespeed);
			readBuf.readUInt16(out attackspeed);
			readBuf.readUInt32(out status);
					
			// masterhandle is read as a uint32, while handle above is a uint64, so the two are not
			// the same width on the wire.
			readBuf.readUInt32(out masterhandle);
			readBuf.readUInt32(out masterentitytype);		
			readBuf.readUInt8(out pk);			
			readBuf.readUInt8(out campid);		
			readBuf.readUInt8(out nIndex);
		}
	}



//entitymove
	public class MsgData_cMove :MsgData
	{
		/// <summary>
		/// Written as a signed 16-bit value, the first field of the move request.
		/// </summary>
		public short sceneid;
		public float posx;
		public float posy;
		public float dir;		
		public float destx;
		public float desty;
		public sbyte tp;		
		public ulong handle;

		public MsgData_cMove ()
		{
		}
		
		public override byte[] pack()
		{
			NetWriteBuf buf = new NetWriteBuf();
			
			return pack(buf);
		}
		
		/// <summary>
		/// Order is sceneid as int16, five floats, tp as a signed byte, then handle as uint64; the
		/// handle comes last here but first in MsgData_sEntityMove.
		/// </summary>
		public override byte[] pack(NetWriteBuf buf)
		{
			buf.writeInt16(sceneid);
			buf.writeFloat(posx);
			buf.writeFloat(posy);
			buf.writeFloat(dir);
			buf.writeFloat(destx);
			buf.writeFloat(desty);
			buf.writeInt8(tp);
			buf.writeUInt64(handle);
			
			return buf.getBuf();
		}
	}

	/// <summary>
	/// Move broadcast: uint64 handle then five floats, with no sceneid or tp.
	/// </summary>
	public class MsgData_sEntityMove : MsgData
	{
		public ulong handle;
		public float posx;
		public float posy;
		public float dir;		
		public float destx;
		public float desty;
		
		public MsgData_sEntityMove ()
		{
		}
		
		public override void unpack(byte[] bytes, int index, int len)
		{
			NetReadBuf buf = new NetReadBuf(bytes, index, len);
			unpack(buf);			
		}
		
		public override void unpack(NetReadBuf readBuf)
		{
			readBuf.readUInt64(out handle);
			readBuf.readFloat(out posx);
			readBuf.readFloat(out posy);
			readBuf.readFloat(out dir);
			readBuf.readFloat(out destx);
			readBuf.readFloat(out desty);
		}
	}

	//skill result
	//------------card new 
	public class MsgData_skillResultUnit : MsgData
	{
		/// <summary>
		/// Unit used both ways: packed into MsgData_cUseSkill and unpacked inside
		/// MsgData_sSkillResult.
		/// </summary>
		public ulong handle;
		public byte petuid;
		public int hp;
		public int damage;
		public byte damagetype;
		public int petconfigid;
		public MsgData_skillResultUnit()
		{
		}
		
		public override byte[] pack()
		{
			NetWriteBuf buf = new NetWriteBuf();
			
			return pack(buf);
		}
		
		/// <summary>
		/// pack and unpack use the same order and widths, so a unit written here decodes back to
		/// the same values through unpack.
		/// </summary>
		public override byte[] pack(NetWriteBuf buf)
		{
			buf.writeUInt64(handle);
			buf.writeUInt8(petuid);
			buf.writeInt32(hp);
			buf.writeInt32(damage);
			buf.writeUInt8(damagetype);
			buf.writeInt32(petconfigid);
			
			return buf.getBuf();
		}
		
		public override void unpack(byte[] bytes, int index, int len)
		{
			NetReadBuf buf = new NetReadBuf(bytes, index, len);
			
			unpack(buf);
		}
		
		/// <summary>
		/// Reads only the unit's own six fields, which lets MsgData_sSkillResult read units one
		/// after another from a single buffer.
		/// </summary>
		public override void unpack(NetReadBuf readBuf)
		{
			readBuf.readUInt64(out handle);
			readBuf.readUInt8(out petuid);
			readBuf.readInt32(out hp);
			readBuf.readInt32(out damage);
			readBuf.readUInt8(out damagetype);
			readBuf.readInt32(out petconfigid);
		}
	}

	/// <summary>
	/// Header of fixed fields followed by count units of MsgData_skillResultUnit.
	/// </summary>
	public class MsgData_sSkillResult : MsgData
	{
		public ulong handle;
		public ulong attackhandle;
		public byte petuid;				//Pet's ID
		public int skillid;				
		public float posx;					// position x
		public float posy; 				// position y
		public float dir;
		
		public byte count;
		public List<MsgData_skillResultUnit> items;


		public MsgData_sSkillResult ()
		{
		}
		
		public override void unpack(byte[] bytes, int index, int len)
		{
			NetReadBuf buf = new NetReadBuf(bytes, index, len);
			
			unpack(buf);
		}
		
		/// <summary>
		/// The seven header fields must be consumed before count, because the units start right
		/// after the count byte.
		/// </summary>
		public override void unpack(NetReadBuf readBuf)
		{
			readBuf.readUInt64(out handle);
			readBuf.readUInt64(out attackhandle);
			readBuf.readUInt8(out petuid);
			readBuf.readInt32(out skillid);
			readBuf.readFloat(out posx);
			readBuf.readFloat(out posy);
			readBuf.readFloat(out dir);
			readBuf.readUInt8(out count);
			
			items = new List<MsgData_skillResultUnit>();
			
			// For example, count = 2 reads two six-field units in turn; with count 0 items is an
			// empty list.
			for(int i=0; i<count; i++)
			{
				MsgData_skillResultUnit item = new MsgData_skillResultUnit();
				item.unpack(readBuf);
				items.Add(item);
			}
		}
	}

//use skill
public class MsgData_cUseSkill : MsgData
	{
		/// <summary>
		/// Same header as MsgData_sSkillResult minus the leading handle, so attackhandle is the
		/// first field written.
		/// </summary>
		public ulong attackhandle;
		public byte petuid;				//Pet's ID
		public int skillid;				
		public float posx;					// position x
		public float posy; 				// position y
		public float dir;
		
		/// <summary>
		/// Written as a byte and used as the loop bound for units, so it must not exceed
		/// items.Count.
		/// </summary>
		public byte count;
		
		public List<MsgData_skillResultUnit> items;
		
		public MsgData_cUseSkill ()
		{
		}
		
		public override byte[] pack()
		{
			NetWriteBuf buf = new NetWriteBuf();
			
			return pack(buf);
		}
		
		public override byte[] pack(NetWriteBuf buf)
		{			
			buf.writeUInt64(attackhandle);
			buf.writeUInt8(petuid);
			buf.writeInt32(skillid);
			buf.writeFloat(posx);
			buf.writeFloat(posy);
			buf.writeFloat(dir);
			buf.writeUInt8(count);
			
			// Each unit appends into the shared buffer after the count byte; units past count are
			// not written, and a count above items.Count makes items[i] throw.
			for(int i = 0; i < count;i++)
			{
				MsgData_skillResultUnit temp = items[i];
				
				temp.pack(buf);
			}
			
			return buf.getBuf();
		}
	}
}
