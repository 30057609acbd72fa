/*
 * Defines message payloads that derive from MsgData and either turn their fields into bytes for
 * sending or fill their fields from received bytes. Classes that override pack write their fields
 * into a NetWriteBuf, in declaration order, and return buf.getBuf(). Classes that override unpack
 * wrap a byte slice in a NetReadBuf and read their fields back in a fixed order. Lists are sent as
 * a count field followed by that many elements. Nested records, such as the st-prefixed classes
 * and MsgData_sAwardItem, read from the same NetReadBuf, so the read position carries from one to
 * the next. The order and width of each read or write is the wire layout, so reordering or
 * retyping one field shifts every field after it.
 */
using System.Collections.Generic;
using UnityEngine;

namespace RENNOTIA
{
	/// <summary>
	/// An outgoing message with no fields, so its packed form is whatever the buffer already holds.
	/// </summary>
	public class MsgData_cGetBushidoTeamInfo : MsgData
	{
		public MsgData_cGetBushidoTeamInfo()
        {

        }

        /// <summary>
        /// Starts from a new, empty NetWriteBuf and hands it to the overload below, so a standalone
        /// call sends no payload bytes at all.
        /// </summary>
        public override byte[] pack()
        {
            NetWriteBuf writeBuf = new NetWriteBuf();
            return pack(writeBuf);
        }

        /// <summary>
        /// Writes nothing and returns the caller's buffer contents unchanged. This lets the message
        /// be appended to a buffer that another message is already filling.
        /// </summary>
        public override byte[] pack(NetWriteBuf buf)
        {
			return buf.getBuf();
        }
	}
	/// <summary>
	/// Incoming list of MsgData_sS2CBushidoTeamInfo records, prefixed by a one-byte count, so it
	/// holds at most 255 entries.
	/// </summary>
	public class MsgData_sBushidoTeamList : MsgData
	{
		public byte cnt;
		public List<MsgData_sS2CBushidoTeamInfo> items = null;
		public MsgData_sBushidoTeamList()
        {

        }

		public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
 			unpack(readBuf);
		}

		/// <summary>
		/// Reads the count first. It then unpacks each element from the same reader, so every
		/// element starts where the previous one ended. A count of 0 leaves items as an empty list,
		/// not null.
		/// </summary>
		public override void unpack(NetReadBuf readBuf)
        {
			readBuf.readUInt8(out this.cnt);
			// The list is replaced on every unpack, so entries from an earlier unpack on the same
			// object do not build up.
			items = new List<MsgData_sS2CBushidoTeamInfo>();
			for (int i = 0; i < this.cnt; ++i)
			{
				MsgData_sS2CBushidoTeamInfo item0 = new MsgData_sS2CBushidoTeamInfo();
				item0.unpack(readBuf);
				items.Add(item0);
			}
		}
	}
	/// <summary>
	/// Outgoing request carrying one unsigned 32-bit mapid.
	/// </summary>
	public class MsgData_cReqFubenPowerInfo : MsgData
	{
		public uint mapid;
		public MsgData_cReqFubenPowerInfo()
        {

        }

        public override byte[] pack()
        {
            NetWriteBuf writeBuf = new NetWriteBuf();
            return pack(writeBuf);
        }

        public override byte[] pack(NetWriteBuf buf)
        {
			buf.writeUInt32(this.mapid);
			return buf.getBuf();
        }
	}
	/// <summary>
	/// Incoming reply holding two entries of the same shape, first* and mini*, each made of an id,
	/// a power value and a name.
	/// </summary>
	public class MsgData_sRetFubenPowerInfo : MsgData
	{
		public uint mapid;
		public uint firstroleid;
		public uint firstpower;
		public string firstname;
		public uint miniroleid;
		public uint minipower;
		public string mininame;
		public MsgData_sRetFubenPowerInfo()
        {

        }

		public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
 			unpack(readBuf);
		}

		/// <summary>
		/// The two strings sit between fixed-width fields, so every later field depends on
		/// readString consuming exactly the string's bytes. The order is mapid, then the first*
		/// group, then the mini* group.
		/// </summary>
		public override void unpack(NetReadBuf readBuf)
        {
			readBuf.readUInt32(out this.mapid);
			readBuf.readUInt32(out this.firstroleid);
			readBuf.readUInt32(out this.firstpower);
			readBuf.readString(out this.firstname);
			readBuf.readUInt32(out this.miniroleid);
			readBuf.readUInt32(out this.minipower);
			readBuf.readString(out this.mininame);
		}
	}
	/// <summary>
	/// Outgoing chat message. The signed bytes cid and msgnum bracket the 32-bit voicekey, and the
	/// text comes last.
	/// </summary>
	public class MsgData_cSendChat : MsgData
	{
		public sbyte cid;
		public int voicekey;
		public sbyte msgnum;
		public string msg;
		public MsgData_cSendChat()
        {

        }

        public override byte[] pack()
        {
            NetWriteBuf writeBuf = new NetWriteBuf();
            return pack(writeBuf);
        }

        /// <summary>
        /// The write order cid, voicekey, msgnum, msg is the layout the receiver parses, so
        /// reordering these calls changes the message on the wire.
        /// </summary>
        public override byte[] pack(NetWriteBuf buf)
        {
			buf.writeInt8(this.cid);
			buf.writeInt32(this.voicekey);
			buf.writeInt8(this.msgnum);
			buf.writeString(this.msg);
			return buf.getBuf();
        }
	}
	/// <summary>
	/// Incoming chat message. Its field order differs from the outgoing MsgData_cSendChat: both
	/// strings come right after cid, and voicekey and msgnum come last.
	/// </summary>
	public class MsgData_sSendChat : MsgData
	{
		public sbyte cid;
		public string aname;
		public string msg;
		public sbyte sex;
		public sbyte vip;
		public sbyte campid;
		public int voicekey;
		public sbyte msgnum;
		public MsgData_sSendChat()
        {

        }

		public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
 			unpack(readBuf);
		}

		/// <summary>
		/// Reads eight fields in a fixed sequence: three of them are strings and the rest are
		/// signed 8-bit or 32-bit integers.
		/// </summary>
		public override void unpack(NetReadBuf readBuf)
        {
			readBuf.readInt8(out this.cid);
			readBuf.readString(out this.aname);
			readBuf.readString(out this.msg);
			readBuf.readInt8(out this.sex);
			readBuf.readInt8(out this.vip);
			readBuf.readInt8(out this.campid);
			readBuf.readInt32(out this.voicekey);
			readBuf.readInt8(out this.msgnum);
		}
	}
	/// <summary>
	/// Incoming tip carrying an integer id and exactly six string parameters.
	/// </summary>
	public class MsgData_sSendTipmsg : MsgData
	{
		public int id;
		public string param1;
		public string param2;
		public string param3;
		public string param4;
		public string param5;
		public string param6;
		public MsgData_sSendTipmsg()
        {

        }

		public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
 			unpack(readBuf);
		}

		/// <summary>
		/// All six strings are read on every unpack, even if some of them are empty on the sender's
		/// side. A count-based list is not used here.
		/// </summary>
		public override void unpack(NetReadBuf readBuf)
        {
			readBuf.readInt32(out this.id);
			readBuf.readString(out this.param1);
			readBuf.readString(out this.param2);
			readBuf.readString(out this.param3);
			readBuf.readString(out this.param4);
			readBuf.readString(out this.param5);
			readBuf.readString(out this.param6);
		}
	}
	/// <summary>
	/// Incoming tip with two unsigned 32-bit values, a signed 32-bit interval and a trailing text
	/// string.
	/// </summary>
	public class MsgData_sSendTipmsgEx : MsgData
	{
		public int id;
		public uint curtime;
		public uint endtime;
		public int intervaltime;
		public string tips;
		public MsgData_sSendTipmsgEx()
        {

        }

		public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
 			unpack(readBuf);
		}

		/// <summary>
		/// The text is read last, after the four fixed-width fields.
		/// </summary>
		public override void unpack(NetReadBuf readBuf)
        {
			readBuf.readInt32(out this.id);
			readBuf.readUInt32(out this.curtime);
			readBuf.readUInt32(out this.endtime);
			readBuf.readInt32(out this.intervaltime);
			readBuf.readString(out this.tips);
		}
	}
	/// <summary>
	/// Outgoing private chat message. It is addressed by the receiver's name string rather than by
	/// a numeric id.
	/// </summary>
	public class MsgData_cPrivateChat : MsgData
	{
		public string receiversName;
		public int voicekey;
		public sbyte msgnum;
		public string msg;
		public MsgData_cPrivateChat()
        {

        }

        public override byte[] pack()
        {
            NetWriteBuf writeBuf = new NetWriteBuf();
            return pack(writeBuf);
        }

        /// <summary>
        /// Writes the receiver name, voicekey, msgnum and msg, in that order.
        /// </summary>
        public override byte[] pack(NetWriteBuf buf)
        {
			buf.writeString(this.receiversName);
			buf.writeInt32(this.voicekey);
			buf.writeInt8(this.msgnum);
			buf.writeString(this.msg);
			return buf.getBuf();
        }
	}
	/// <summary>
	/// Incoming private chat message: three strings followed by four signed bytes, a 32-bit
	/// voicekey and msgnum.
	/// </summary>
	public class MsgData_sPrivateChat : MsgData
	{
		public string senderName;
		public string receiversName;
		public string msg;
		public sbyte sex;
		public sbyte free;
		public sbyte campid;
		public sbyte warpos;
		public int voicekey;
		public sbyte msgnum;
		public MsgData_sPrivateChat()
        {

        }

		public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
 			unpack(readBuf);
		}

		/// <summary>
		/// Reads the senderName, receiversName and msg strings first. The fixed-width fields follow
		/// in declaration order.
		/// </summary>
		public override void unpack(NetReadBuf readBuf)
        {
			readBuf.readString(out this.senderName);
			readBuf.readString(out this.receiversName);
			readBuf.readString(out this.msg);
			readBuf.readInt8(out this.sex);
			readBuf.readInt8(out this.free);
			readBuf.readInt8(out this.campid);
			readBuf.readInt8(out this.warpos);
			readBuf.readInt32(out this.voicekey);
			readBuf.readInt8(out this.msgnum);
		}
	}
	/// <summary>
	/// Outgoing voice chat message. Its layout matches MsgData_cSendChat except that the second
	/// signed byte is voiceindex.
	/// </summary>
	public class MsgData_cVoiceChat : MsgData
	{
		public sbyte cid;
		public int voicekey;
		public sbyte voiceindex;
		public string msg;
		public MsgData_cVoiceChat()
        {

        }

        public override byte[] pack()
        {
            NetWriteBuf writeBuf = new NetWriteBuf();
            return pack(writeBuf);
        }

        /// <summary>
        /// Writes cid, voicekey, voiceindex and then msg.
        /// </summary>
        public override byte[] pack(NetWriteBuf buf)
        {
			buf.writeInt8(this.cid);
			buf.writeInt32(this.voicekey);
			buf.writeInt8(this.voiceindex);
			buf.writeString(this.msg);
			return buf.getBuf();
        }
	}
	/// <summary>
	/// Outgoing private voice chat message. Its layout matches MsgData_cPrivateChat, with
	/// voiceindex in place of msgnum.
	/// </summary>
	public class MsgData_cVoicePrivateChat : MsgData
	{
		public string receiversName;
		public int voicekey;
		public sbyte voiceindex;
		public string msg;
		public MsgData_cVoicePrivateChat()
        {

        }

        public override byte[] pack()
        {
            NetWriteBuf writeBuf = new NetWriteBuf();
            return pack(writeBuf);
        }

        public override byte[] pack(NetWriteBuf buf)
        {
			buf.writeString(this.receiversName);
			buf.writeInt32(this.voicekey);
			buf.writeInt8(this.voiceindex);
			buf.writeString(this.msg);
			return buf.getBuf();
        }
	}
	/// <summary>
	/// Incoming voice chat message with only voicekey, voiceindex and msg. It carries no sender
	/// fields.
	/// </summary>
	public class MsgData_sVoiceChat : MsgData
	{
		public int voicekey;
		public sbyte voiceindex;
		public string msg;
		public MsgData_sVoiceChat()
        {

        }

		public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
 			unpack(readBuf);
		}

		public override void unpack(NetReadBuf readBuf)
        {
			readBuf.readInt32(out this.voicekey);
			readBuf.readInt8(out this.voiceindex);
			readBuf.readString(out this.msg);
		}
	}
	/// <summary>
	/// Outgoing message whose whole payload is one string.
	/// </summary>
	public class MsgData_cUserFeedBack : MsgData
	{
		public string msg;
		public MsgData_cUserFeedBack()
        {

        }

        public override byte[] pack()
        {
            NetWriteBuf writeBuf = new NetWriteBuf();
            return pack(writeBuf);
        }

        public override byte[] pack(NetWriteBuf buf)
        {
			buf.writeString(this.msg);
			return buf.getBuf();
        }
	}
	/// <summary>
	/// Incoming one-byte result.
	/// </summary>
	public class MsgData_sUserFeedBack : MsgData
	{
		public byte result;
		public MsgData_sUserFeedBack()
        {

        }

		public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
 			unpack(readBuf);
		}

		public override void unpack(NetReadBuf readBuf)
        {
			readBuf.readUInt8(out this.result);
		}
	}
	/// <summary>
	/// Incoming list of single-byte ids, prefixed by a one-byte count.
	/// </summary>
	public class MsgData_sActivityOpenList : MsgData
	{
		public byte count;
		public List<byte> szId = null;
		public MsgData_sActivityOpenList()
        {

        }

		public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
 			unpack(readBuf);
		}

		/// <summary>
		/// For example, a count of 3 makes this read three further bytes into szId. A count of 0
		/// reads nothing more and leaves szId empty.
		/// </summary>
		public override void unpack(NetReadBuf readBuf)
        {
			readBuf.readUInt8(out this.count);
			szId = new List<byte>();
			for (int i = 0; i < this.count; ++i)
			{
				// new byte() is just 0; readUInt8 overwrites it through the out parameter.
				byte item0 = new byte();
				readBuf.readUInt8(out item0);
				szId.Add(item0);
			}
		}
	}
	/// <summary>
	/// Packs a single unsigned 16-bit gid. Unlike the other s-prefixed classes in this file, it
	/// overrides pack and has no unpack.
	/// </summary>
	public class MsgData_sFinishGuide : MsgData
	{
		public ushort gid;
		public MsgData_sFinishGuide()
        {

        }

        public override byte[] pack()
        {
            NetWriteBuf writeBuf = new NetWriteBuf();
            return pack(writeBuf);
        }

        public override byte[] pack(NetWriteBuf buf)
        {
			buf.writeUInt16(this.gid);
			return buf.getBuf();
        }
	}
	/// <summary>
	/// Incoming list of unsigned 16-bit gids, prefixed by a one-byte count.
	/// </summary>
	public class MsgData_sGuideDataAck : MsgData
	{
		public byte count;
		public List<ushort> gids = null;
		public MsgData_sGuideDataAck()
        {

        }

		public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
 			unpack(readBuf);
		}

		/// <summary>
		/// Each loop pass reads one UInt16. For example, a count of 2 consumes two UInt16 values
		/// after the count byte.
		/// </summary>
		public override void unpack(NetReadBuf readBuf)
        {
			readBuf.readUInt8(out this.count);
			gids = new List<ushort>();
			for (int i = 0; i < this.count; ++i)
			{
				ushort item0 = new ushort();
				readBuf.readUInt16(out item0);
				gids.Add(item0);
			}
		}
	}
	/// <summary>
	/// Outgoing request with two signed 32-bit values: configid, then count.
	/// </summary>
	public class MsgData_cSkyLadderExchangeItem : MsgData
	{
		public int configid;
		public int count;
		public MsgData_cSkyLadderExchangeItem()
        {

        }

        public override byte[] pack()
        {
            NetWriteBuf writeBuf = new NetWriteBuf();
            return pack(writeBuf);
        }

        public override byte[] pack(NetWriteBuf buf)
        {
			buf.writeInt32(this.configid);
			buf.writeInt32(this.count);
			return buf.getBuf();
        }
	}
	/// <summary>
	/// List element used by MsgData_sSkyLadderExchangeItemList: two single bytes, configid and
	/// times. Here configid is one byte, while the outgoing request writes it as an Int32.
	/// </summary>
	public class MsgData_stSkyLadderExchangeItem : MsgData
	{
		public byte configid;
		public byte times;
		public MsgData_stSkyLadderExchangeItem()
        {

        }

		public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
 			unpack(readBuf);
		}

		public override void unpack(NetReadBuf readBuf)
        {
			readBuf.readUInt8(out this.configid);
			readBuf.readUInt8(out this.times);
		}
	}
	/// <summary>
	/// Incoming reply: a signed result byte, a byte configid, a 32-bit count and a byte times.
	/// </summary>
	public class MsgData_sSkyLadderExchangeItem : MsgData
	{
		public sbyte result;
		public byte configid;
		public int count;
		public byte times;
		public MsgData_sSkyLadderExchangeItem()
        {

        }

		public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
 			unpack(readBuf);
		}

		public override void unpack(NetReadBuf readBuf)
        {
			readBuf.readInt8(out this.result);
			readBuf.readUInt8(out this.configid);
			readBuf.readInt32(out this.count);
			readBuf.readUInt8(out this.times);
		}
	}
	/// <summary>
	/// Incoming list whose count is a signed byte, unlike the unsigned counts used elsewhere in
	/// this file.
	/// </summary>
	public class MsgData_sSkyLadderExchangeItemList : MsgData
	{
		public sbyte count;
		public List<MsgData_stSkyLadderExchangeItem> items = null;
		public MsgData_sSkyLadderExchangeItemList()
        {

        }

		public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
 			unpack(readBuf);
		}

		public override void unpack(NetReadBuf readBuf)
        {
			// Because the count is an sbyte, a received value of 0x80 or above reads as negative.
			// The loop below then does not run and items stays empty.
			readBuf.readInt8(out this.count);
			items = new List<MsgData_stSkyLadderExchangeItem>();
			// Each element is two bytes, so a count of 4 consumes eight bytes after the count
			// byte.
			for (int i = 0; i < this.count; ++i)
			{
				MsgData_stSkyLadderExchangeItem item0 = new MsgData_stSkyLadderExchangeItem();
				item0.unpack(readBuf);
				items.Add(item0);
			}
		}
	}
	/// <summary>
	/// Incoming one-byte signed result.
	/// </summary>
	public class MsgData_sSkyLadderBuyTimes : MsgData
	{
		public sbyte result;
		public MsgData_sSkyLadderBuyTimes()
        {

        }

		public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
 			unpack(readBuf);
		}

		public override void unpack(NetReadBuf readBuf)
        {
			readBuf.readInt8(out this.result);
		}
	}
	/// <summary>
	/// Incoming one-byte signed result, with the same layout as MsgData_sSkyLadderBuyTimes.
	/// </summary>
	public class MsgData_sSkyLadderCDErase : MsgData
	{
		public sbyte result;
		public MsgData_sSkyLadderCDErase()
        {

        }

		public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
 			unpack(readBuf);
		}

		public override void unpack(NetReadBuf readBuf)
        {
			readBuf.readInt8(out this.result);
		}
	}
	/// <summary>
	/// Outgoing request: actorid and rank as signed 32-bit values, followed by a name string.
	/// </summary>
	public class MsgData_cReqSkyLadderDekaron : MsgData
	{
		public int actorid;
		public int rank;
		public string name;
		public MsgData_cReqSkyLadderDekaron()
        {

        }

        public override byte[] pack()
        {
            NetWriteBuf writeBuf = new NetWriteBuf();
            return pack(writeBuf);
        }

        public override byte[] pack(NetWriteBuf buf)
        {
			buf.writeInt32(this.actorid);
			buf.writeInt32(this.rank);
			buf.writeString(this.name);
			return buf.getBuf();
        }
	}
	/// <summary>
	/// Incoming reply: a signed result byte followed by a 32-bit targetActorID.
	/// </summary>
	public class MsgData_sReqSkyLadderDekaron : MsgData
	{
		public sbyte result;
		public int targetActorID;
		public MsgData_sReqSkyLadderDekaron()
        {

        }

		public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
 			unpack(readBuf);
		}

		public override void unpack(NetReadBuf readBuf)
        {
			readBuf.readInt8(out this.result);
			readBuf.readInt32(out this.targetActorID);
		}
	}
	/// <summary>
	/// Record used as the element type of the rank list and the challenge list. Its name string is
	/// read last.
	/// </summary>
	public class MsgData_stSkyLadderActor : MsgData
	{
		public int index;
		public int actorid;
		public byte level;
		public byte job;
		public byte sex;
		public int power;
		public int fame;
		public string name;
		public MsgData_stSkyLadderActor()
        {

        }

		/// <summary>
		/// The index parameter here is the slice offset for NetReadBuf and hides the index field,
		/// which is filled only by the reader overload below.
		/// </summary>
		public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
 			unpack(readBuf);
		}

		/// <summary>
		/// Eight reads in order: index, actorid, three single bytes, power, fame and name. List
		/// parsers call this directly with their shared reader.
		/// </summary>
		public override void unpack(NetReadBuf readBuf)
        {
			readBuf.readInt32(out this.index);
			readBuf.readInt32(out this.actorid);
			readBuf.readUInt8(out this.level);
			readBuf.readUInt8(out this.job);
			readBuf.readUInt8(out this.sex);
			readBuf.readInt32(out this.power);
			readBuf.readInt32(out this.fame);
			readBuf.readString(out this.name);
		}
	}
	/// <summary>
	/// Incoming list of MsgData_stSkyLadderActor records, prefixed by a one-byte count.
	/// </summary>
	public class MsgData_sSkyLadderRankList : MsgData
	{
		public byte count;
		public List<MsgData_stSkyLadderActor> szActor = null;
		public MsgData_sSkyLadderRankList()
        {

        }

		public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
 			unpack(readBuf);
		}

		public override void unpack(NetReadBuf readBuf)
        {
			readBuf.readUInt8(out this.count);
			szActor = new List<MsgData_stSkyLadderActor>();
			for (int i = 0; i < this.count; ++i)
			{
				MsgData_stSkyLadderActor item0 = new MsgData_stSkyLadderActor();
				item0.unpack(readBuf);
				szActor.Add(item0);
			}
		}
	}
	/// <summary>
	/// Same element list as the rank list, but preceded by a 32-bit index field. The offset
	/// parameter in the byte overload again hides that field.
	/// </summary>
	public class MsgData_sSkyLadderChallengeList : MsgData
	{
		public int index;
		public byte count;
		public List<MsgData_stSkyLadderActor> szActor = null;
		public MsgData_sSkyLadderChallengeList()
        {

        }

		public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
 			unpack(readBuf);
		}

		/// <summary>
		/// index must be read before the count, because the count byte follows it on the wire. For
		/// example, with a count of 5, five actor records are parsed one after another from the
		/// same reader.
		/// </summary>
		public override void unpack(NetReadBuf readBuf)
        {
			readBuf.readInt32(out this.index);
			readBuf.readUInt8(out this.count);
			szActor = new List<MsgData_stSkyLadderActor>();
			for (int i = 0; i < this.count; ++i)
			{
				MsgData_stSkyLadderActor item0 = new MsgData_stSkyLadderActor();
				item0.unpack(readBuf);
				szActor.Add(item0);
			}
		}
	}
	/// <summary>
	/// Battle history record: two flag bytes, four signed 32-bit values and a trailing targetname
	/// string.
	/// </summary>
	public class MsgData_stSLBattleInfo : MsgData
	{
		public byte iswin;
		public byte ntype;
		public int oldindex;
		public int newindex;
		public int fame;
		public int targetactorid;
		public string targetname;
		public MsgData_stSLBattleInfo()
        {

        }

		public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
 			unpack(readBuf);
		}

		public override void unpack(NetReadBuf readBuf)
        {
			readBuf.readUInt8(out this.iswin);
			readBuf.readUInt8(out this.ntype);
			readBuf.readInt32(out this.oldindex);
			readBuf.readInt32(out this.newindex);
			readBuf.readInt32(out this.fame);
			readBuf.readInt32(out this.targetactorid);
			readBuf.readString(out this.targetname);
		}
	}
	/// <summary>
	/// Incoming list of MsgData_stSLBattleInfo, prefixed by a one-byte count.
	/// </summary>
	public class MsgData_sSkyLadderBattleList : MsgData
	{
		public byte count;
		public List<MsgData_stSLBattleInfo> szInfo = null;
		public MsgData_sSkyLadderBattleList()
        {

        }

		public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
 			unpack(readBuf);
		}

		public override void unpack(NetReadBuf readBuf)
        {
			readBuf.readUInt8(out this.count);
			szInfo = new List<MsgData_stSLBattleInfo>();
			for (int i = 0; i < this.count; ++i)
			{
				MsgData_stSLBattleInfo item0 = new MsgData_stSLBattleInfo();
				item0.unpack(readBuf);
				szInfo.Add(item0);
			}
		}
	}
	/// <summary>
	/// Incoming state snapshot: three single bytes followed by four signed 32-bit values, with no
	/// strings or lists.
	/// </summary>
	public class MsgData_sSkyLadderBattleState : MsgData
	{
		public byte state;
		public byte times;
		public byte buytimes;
		public int cdleftsec;
		public int jifenAwardInfo;
		public int jifen;
		public int victory;
		public MsgData_sSkyLadderBattleState()
        {

        }

		public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
 			unpack(readBuf);
		}

		public override void unpack(NetReadBuf readBuf)
        {
			readBuf.readUInt8(out this.state);
			readBuf.readUInt8(out this.times);
			readBuf.readUInt8(out this.buytimes);
			readBuf.readInt32(out this.cdleftsec);
			readBuf.readInt32(out this.jifenAwardInfo);
			readBuf.readInt32(out this.jifen);
			readBuf.readInt32(out this.victory);
		}
	}
	/// <summary>
	/// Outgoing request with one unsigned byte, iswin.
	/// </summary>
	public class MsgData_cReqSkyLadderFinish : MsgData
	{
		public byte iswin;
		public MsgData_cReqSkyLadderFinish()
        {

        }

        public override byte[] pack()
        {
            NetWriteBuf writeBuf = new NetWriteBuf();
            return pack(writeBuf);
        }

        public override byte[] pack(NetWriteBuf buf)
        {
			buf.writeUInt8(this.iswin);
			return buf.getBuf();
        }
	}
	/// <summary>
	/// Outgoing request carrying one signed 32-bit nIndex.
	/// </summary>
	public class MsgData_cReqSkyLadderjifenAward : MsgData
	{
		public int nIndex;
		public MsgData_cReqSkyLadderjifenAward()
        {

        }

        public override byte[] pack()
        {
            NetWriteBuf writeBuf = new NetWriteBuf();
            return pack(writeBuf);
        }

        public override byte[] pack(NetWriteBuf buf)
        {
			buf.writeInt32(this.nIndex);
			return buf.getBuf();
        }
	}
	/// <summary>
	/// Incoming list of 32-bit indexes. Here the count itself is a signed 32-bit value, not a byte.
	/// </summary>
	public class MsgData_sSkyLadderjifenAward : MsgData
	{
		public int count;
		public List<int> nIndexs = null;
		public MsgData_sSkyLadderjifenAward()
        {

        }

		public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
 			unpack(readBuf);
		}

		public override void unpack(NetReadBuf readBuf)
        {
			// With an int count, a negative value skips the loop and leaves nIndexs empty. A count
			// of 2 reads two Int32 values.
			readBuf.readInt32(out this.count);
			nIndexs = new List<int>();
			for (int i = 0; i < this.count; ++i)
			{
				int item0 = new int();
				readBuf.readInt32(out item0);
				nIndexs.Add(item0);
			}
		}
	}
	/// <summary>
	/// Incoming result that mixes fixed fields with one embedded MsgData_sAwardItem and a counted
	/// list of further MsgData_sAwardItem entries.
	/// </summary>
	public class MsgData_sSkyLadderResult : MsgData
	{
		public byte iswin;
		public int oldindex;
		public int newindex;
		public int actorid;
		public string name;
		public int fame;
		public int breakaward;
		public MsgData_sAwardItem getitem;
		public byte count;
		public List<MsgData_sAwardItem> notgetitem = null;
		public MsgData_sSkyLadderResult()
        {

        }

		public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
 			unpack(readBuf);
		}

		/// <summary>
		/// The order is: seven scalar fields, exactly one award item, a one-byte count, then that
		/// many award items. The single item has no count or presence flag, so it is always parsed.
		/// </summary>
		public override void unpack(NetReadBuf readBuf)
        {
			readBuf.readUInt8(out this.iswin);
			readBuf.readInt32(out this.oldindex);
			readBuf.readInt32(out this.newindex);
			readBuf.readInt32(out this.actorid);
			readBuf.readString(out this.name);
			readBuf.readInt32(out this.fame);
			readBuf.readInt32(out this.breakaward);
			{
				// getitem reads from the shared reader, so the count byte below is read from
				// wherever MsgData_sAwardItem finishes.
				getitem = new MsgData_sAwardItem();
				getitem.unpack(readBuf);
			}
			// A count of 0 still gives an empty notgetitem list rather than null.
			readBuf.readUInt8(out this.count);
			notgetitem = new List<MsgData_sAwardItem>();
			for (int i = 0; i < this.count; ++i)
			{
				MsgData_sAwardItem item0 = new MsgData_sAwardItem();
				item0.unpack(readBuf);
				notgetitem.Add(item0);
			}
		}
	}
	/// <summary>
	/// Incoming message with no fields. Its unpack reads nothing, so the message is only a
	/// notification.
	/// </summary>
	public class MsgData_sSkyLadderRankChange : MsgData
	{
		public MsgData_sSkyLadderRankChange()
        {

        }

		public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
 			unpack(readBuf);
		}

		/// <summary>
		/// Consumes no bytes from the reader.
		/// </summary>
		public override void unpack(NetReadBuf readBuf)
        {
		}
	}
	/// <summary>
	/// Incoming record whose index fields have different widths: oldindex is read as UInt16 and
	/// newindex as a single byte. Two strings follow.
	/// </summary>
	public class MsgData_sSkyLadderTopRank : MsgData
	{
		public uint actorid;
		public ushort oldindex;
		public byte newindex;
		public string name;
		public string targetname;
		public MsgData_sSkyLadderTopRank()
        {

        }

		public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
 			unpack(readBuf);
		}

		public override void unpack(NetReadBuf readBuf)
        {
			readBuf.readUInt32(out this.actorid);
			readBuf.readUInt16(out this.oldindex);
			readBuf.readUInt8(out this.newindex);
			readBuf.readString(out this.name);
			readBuf.readString(out this.targetname);
		}
	}
	/// <summary>
	/// Equipment record. It starts with an unsigned 64-bit series and a signed 16-bit id, followed
	/// by three single bytes.
	/// </summary>
	public class MsgData_stActorViewEquip : MsgData
	{
		public ulong series;
		public short id;
		public byte strong;
		public byte level;
		public byte dura;
		public MsgData_stActorViewEquip()
        {

        }

		public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
 			unpack(readBuf);
		}

		public override void unpack(NetReadBuf readBuf)
        {
			readBuf.readUInt64(out this.series);
			readBuf.readInt16(out this.id);
			readBuf.readUInt8(out this.strong);
			readBuf.readUInt8(out this.level);
			readBuf.readUInt8(out this.dura);
		}
	}
	/// <summary>
	/// Record of three unsigned 32-bit values followed by two signed bytes. Unlike most record
	/// classes in this file, no list within this file uses it as an element.
	/// </summary>
	public class MsgData_stShouLingInfo : MsgData
	{
		public uint uid;
		public uint id;
		public uint exp;
		public sbyte islock;
		public sbyte pos;
		public MsgData_stShouLingInfo()
        {

        }

		public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
 			unpack(readBuf);
		}

		public override void unpack(NetReadBuf readBuf)
        {
			readBuf.readUInt32(out this.uid);
			readBuf.readUInt32(out this.id);
			readBuf.readUInt32(out this.exp);
			readBuf.readInt8(out this.islock);
			readBuf.readInt8(out this.pos);
		}
	}
	/// <summary>
	/// Record holding only one unsigned 32-bit id. It is the element type of the harem list in
	/// MsgData_sActorViewActorData.
	/// </summary>
	public class MsgData_stHaremInfo : MsgData
	{
		public uint id;
		public MsgData_stHaremInfo()
        {

        }

		public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
 			unpack(readBuf);
		}

		public override void unpack(NetReadBuf readBuf)
        {
			readBuf.readUInt32(out this.id);
		}
	}
	/// <summary>
	/// Record made of a signed 32-bit skillid, an unsigned 16-bit level and a one-byte star. It is
	/// the element type of the skillja list.
	/// </summary>
	public class MsgData_stSkillJoinAtkInfo : MsgData
	{
		public int skillid;
		public ushort level;
		public byte star;
		public MsgData_stSkillJoinAtkInfo()
        {

        }

		public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
 			unpack(readBuf);
		}

		public override void unpack(NetReadBuf readBuf)
        {
			readBuf.readInt32(out this.skillid);
			readBuf.readUInt16(out this.level);
			readBuf.readUInt8(out this.star);
		}
	}
	/// <summary>
	/// Incoming detailed view of an actor. The fixed header is followed by six counted lists in a
	/// fixed sequence, and each list's count sits directly before its elements.
	/// </summary>
	public class MsgData_sActorViewActorData : MsgData
	{
		public int actorid;
		public byte level;
		public byte viplevel;
		public byte job;
		public byte sex;
		public byte campid;
		public uint guildid;
		public uint model;
		public uint toppower;
		public uint power;
		public uint attackpower;
		public uint maxhp;
		public uint attack;
		public uint skillattack;
		public uint defence;
		public string actorname;
		public string guildname;
		public byte tacticalid;
		public byte taclevel;
		public byte petcnt;
		public List<MsgData_stPetData> pets = null;
		public byte equipcnt;
		public List<MsgData_stActorViewEquip> equip = null;
		public byte haremlevel;
		public uint haremskill;
		public ushort haremcnt;
		public List<MsgData_stHaremInfo> harem = null;
		public uint CurstartCount;
		public ushort skilljacnt;
		public List<MsgData_stSkillJoinAtkInfo> skillja = null;
		public byte cnt;
		public List<MsgData_TeamItem> teams = null;
		public byte teambosscount;
		public List<uint> teambossids = null;
		public MsgData_sActorViewActorData()
        {

        }

		public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
 			unpack(readBuf);
		}

		/// <summary>
		/// The six lists use different count widths: petcnt, equipcnt, cnt and teambosscount are
		/// bytes, while haremcnt and skilljacnt are UInt16. For example, a haremcnt of 300 is valid
		/// here but could not fit a byte count. Because every list follows the one before it,
		/// changing one element layout shifts all the later lists.
		/// </summary>
		public override void unpack(NetReadBuf readBuf)
        {
			readBuf.readInt32(out this.actorid);
			readBuf.readUInt8(out this.level);
			readBuf.readUInt8(out this.viplevel);
			readBuf.readUInt8(out this.job);
			readBuf.readUInt8(out this.sex);
			readBuf.readUInt8(out this.campid);
			readBuf.readUInt32(out this.guildid);
			readBuf.readUInt32(out this.model);
			readBuf.readUInt32(out this.toppower);
			readBuf.readUInt32(out this.power);
			readBuf.readUInt32(out this.attackpower);
			readBuf.readUInt32(out this.maxhp);
			readBuf.readUInt32(out this.attack);
			readBuf.readUInt32(out this.skillattack);
			readBuf.readUInt32(out this.defence);
			readBuf.readString(out this.actorname);
			readBuf.readString(out this.guildname);
			readBuf.readUInt8(out this.tacticalid);
			readBuf.readUInt8(out this.taclevel);
			// The pet elements are MsgData_stPetData, which parses itself from the same reader.
			// How many bytes each one takes is set by that class.
			readBuf.readUInt8(out this.petcnt);
			pets = new List<MsgData_stPetData>();
			for (int i = 0; i < this.petcnt; ++i)
			{
				MsgData_stPetData item0 = new MsgData_stPetData();
				item0.unpack(readBuf);
				pets.Add(item0);
			}
			// The equip count is read only after the last pet record ends.
			readBuf.readUInt8(out this.equipcnt);
			equip = new List<MsgData_stActorViewEquip>();
			for (int i = 0; i < this.equipcnt; ++i)
			{
				MsgData_stActorViewEquip item1 = new MsgData_stActorViewEquip();
				item1.unpack(readBuf);
				equip.Add(item1);
			}
			// haremlevel and haremskill sit between the equipment list and the harem count, so
			// they must be read in this position.
			readBuf.readUInt8(out this.haremlevel);
			readBuf.readUInt32(out this.haremskill);
			readBuf.readUInt16(out this.haremcnt);
			harem = new List<MsgData_stHaremInfo>();
			for (int i = 0; i < this.haremcnt; ++i)
			{
				MsgData_stHaremInfo item2 = new MsgData_stHaremInfo();
				item2.unpack(readBuf);
				harem.Add(item2);
			}
			// CurstartCount is a scalar placed between the harem list and the skill list, not a
			// count for any list here.
			readBuf.readUInt32(out this.CurstartCount);
			readBuf.readUInt16(out this.skilljacnt);
			skillja = new List<MsgData_stSkillJoinAtkInfo>();
			for (int i = 0; i < this.skilljacnt; ++i)
			{
				MsgData_stSkillJoinAtkInfo item3 = new MsgData_stSkillJoinAtkInfo();
				item3.unpack(readBuf);
				skillja.Add(item3);
			}
			// The team list is counted by the field named cnt, and each element parses itself as
			// MsgData_TeamItem.
			readBuf.readUInt8(out this.cnt);
			teams = new List<MsgData_TeamItem>();
			for (int i = 0; i < this.cnt; ++i)
			{
				MsgData_TeamItem item4 = new MsgData_TeamItem();
				item4.unpack(readBuf);
				teams.Add(item4);
			}
			// The last list holds bare UInt32 ids with no record wrapper. For example, a
			// teambosscount of 2 reads two UInt32 values.
			readBuf.readUInt8(out this.teambosscount);
			teambossids = new List<uint>();
			for (int i = 0; i < this.teambosscount; ++i)
			{
				uint item5 = new uint();
				readBuf.readUInt32(out item5);
				teambossids.Add(item5);
			}
		}
	}
	/// <summary>
	/// Short form of the actor view: actorid, name and the pet list only.
	/// </summary>
	public class MsgData_sActorViewActorDataSimple : MsgData
	{
		public int actorid;
		public string name;
		public byte petcnt;
		public List<MsgData_stPetData> pets = null;
		public MsgData_sActorViewActorDataSimple()
        {

        }

		public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
 			unpack(readBuf);
		}

		public override void unpack(NetReadBuf readBuf)
        {
			readBuf.readInt32(out this.actorid);
			readBuf.readString(out this.name);
			readBuf.readUInt8(out this.petcnt);
			pets = new List<MsgData_stPetData>();
			for (int i = 0; i < this.petcnt; ++i)
			{
				MsgData_stPetData item0 = new MsgData_stPetData();
				item0.unpack(readBuf);
				pets.Add(item0);
			}
		}
	}
	/// <summary>
	/// Outgoing request: an unsigned 32-bit actorid followed by a one-byte nType.
	/// </summary>
	public class MsgData_cReqActorViewData : MsgData
	{
		public uint actorid;
		public byte nType;
		public MsgData_cReqActorViewData()
        {

        }

        public override byte[] pack()
        {
            NetWriteBuf writeBuf = new NetWriteBuf();
            return pack(writeBuf);
        }

        public override byte[] pack(NetWriteBuf buf)
        {
			buf.writeUInt32(this.actorid);
			buf.writeUInt8(this.nType);
			return buf.getBuf();
        }
	}
	/// <summary>
	/// Outgoing request with one unsigned byte, ntype.
	/// </summary>
	public class MsgData_cReqLottery : MsgData
	{
		public byte ntype;
		public MsgData_cReqLottery()
        {

        }

        public override byte[] pack()
        {
            NetWriteBuf writeBuf = new NetWriteBuf();
            return pack(writeBuf);
        }

        public override byte[] pack(NetWriteBuf buf)
        {
			buf.writeUInt8(this.ntype);
			return buf.getBuf();
        }
	}
	/// <summary>
	/// Lottery list element: an unsigned itemid, a signed itemcount and an unsigned cardid, each 16
	/// bits wide.
	/// </summary>
	public class MsgData_stLotteryItem : MsgData
	{
		public ushort itemid;
		public short itemcount;
		public ushort cardid;
		public MsgData_stLotteryItem()
        {

        }

		public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
 			unpack(readBuf);
		}

		public override void unpack(NetReadBuf readBuf)
        {
			readBuf.readUInt16(out this.itemid);
			readBuf.readInt16(out this.itemcount);
			readBuf.readUInt16(out this.cardid);
		}
	}
	/// <summary>
	/// Incoming lottery result: result and ntype bytes, then a one-byte count of
	/// MsgData_stLotteryItem entries.
	/// </summary>
	public class MsgData_sLotteryResult : MsgData
	{
		public byte result;
		public byte ntype;
		public byte count;
		public List<MsgData_stLotteryItem> szItemList = null;
		public MsgData_sLotteryResult()
        {

        }

		public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
 			unpack(readBuf);
		}

		/// <summary>
		/// result and ntype are always read before the count, and the list is built even when
		/// result is nonzero. For example, a count of 10 parses ten item records.
		/// </summary>
		public override void unpack(NetReadBuf readBuf)
        {
			readBuf.readUInt8(out this.result);
			readBuf.readUInt8(out this.ntype);
			readBuf.readUInt8(out this.count);
			szItemList = new List<MsgData_stLotteryItem>();
			for (int i = 0; i < this.count; ++i)
			{
				MsgData_stLotteryItem item0 = new MsgData_stLotteryItem();
				item0.unpack(readBuf);
				szItemList.Add(item0);
			}
		}
	}
}
