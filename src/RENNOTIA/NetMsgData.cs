/*
 * Defines fixed-layout message payloads: request classes named cReq… serialize their fields, and
 * reply classes named s… deserialize theirs. Each request's pack() creates a new NetWriteBuf and
 * hands it to pack(buf), which writes the fields in a set order and returns getBuf(). Each reply's
 * array overload of unpack wraps the given slice in a NetReadBuf and passes it to unpack(readBuf),
 * which fills the public fields in a set order. That order and each field's width form the wire
 * layout, so changing either breaks agreement with the other end.
 */
using System;
using UnityEngine;

namespace RENNOTIA
{
	public class MsgData_cReqTeamBossFuhuo : MsgData
	{
		public byte	nIndex;

		public MsgData_cReqTeamBossFuhuo()
		{
		}

		public override byte[] pack()
		{
			NetWriteBuf buf = new NetWriteBuf();
			return this.pack(buf);
		}

		/// <summary>
		/// Writes into a buffer supplied by the caller. pack() above passes a fresh one, so the
		/// result holds only this message.
		/// </summary>
		public override byte[] pack(NetWriteBuf buf)
		{
			buf.writeUInt8(nIndex);			// nIndex
			return buf.getBuf();
		}
	}

	public class MsgData_sTeamBossFuhuo : MsgData
	{
		public byte	ret;

		public MsgData_sTeamBossFuhuo()
		{
		}

		/// <summary>
		/// index and len mark where this message sits inside a larger byte array. Only that slice
		/// is handed to NetReadBuf.
		/// </summary>
		public override void unpack(byte[] bytes, int index, int len)
		{
			NetReadBuf buf = new NetReadBuf(bytes, index, len);
			unpack(buf);
		}

		public override void unpack(NetReadBuf readBuf)
		{
			readBuf.readUInt8(out ret);    // ret
		}
	}

	public class MsgData_cReqPetWingUpLevel : MsgData
	{
		public UInt64	itemguid;

		public MsgData_cReqPetWingUpLevel()
		{
		}

		public override byte[] pack()
		{
			NetWriteBuf buf = new NetWriteBuf();
			return this.pack(buf);
		}

		public override byte[] pack(NetWriteBuf buf)
		{
			buf.writeUInt64(itemguid);			// itemguid
			return buf.getBuf();
		}
	}

	public class MsgData_sPetWingUpLevel : MsgData
	{
		public UInt64	itemguid;
		public uint		level;
		public uint		exp;
		public byte		isbaoji;

		public MsgData_sPetWingUpLevel()
		{
		}

		public override void unpack(byte[] bytes, int index, int len)
		{
			NetReadBuf buf = new NetReadBuf(bytes, index, len);
			unpack(buf);
		}

		/// <summary>
		/// The read order must match the sender's order exactly, because each read continues where
		/// the previous one stopped. Swapping level and exp would silently exchange their values.
		/// </summary>
		public override void unpack(NetReadBuf readBuf)
		{
			readBuf.readUInt64(out itemguid);    // itemguid
			readBuf.readUInt32(out level);    // level
			readBuf.readUInt32(out exp);    // exp
			readBuf.readUInt8(out isbaoji);    // isbaoji
		}
	}

	public class MsgData_cReqPetWingSkill : MsgData
	{
		public byte		ntype;
		public UInt64	wingguid;
		public UInt64	itemguid;
		public byte		nindex;

		public MsgData_cReqPetWingSkill()
		{
		}

		public override byte[] pack()
		{
			NetWriteBuf buf = new NetWriteBuf();
			return this.pack(buf);
		}

		/// <summary>
		/// The payload is ntype, wingguid, itemguid, nindex. With 1-, 8-, 8- and 1-byte fields that
		/// comes to 18 bytes.
		/// </summary>
		public override byte[] pack(NetWriteBuf buf)
		{
			buf.writeUInt8(ntype);			// ntype
			buf.writeUInt64(wingguid);			// wingguid
			buf.writeUInt64(itemguid);			// itemguid
			buf.writeUInt8(nindex);			// nindex
			return buf.getBuf();
		}
	}

	public class MsgData_sPetWingSkill : MsgData
	{
		public byte		ntype;
		public UInt64	wingguid;
		public UInt64	itemguid;
		public byte		nindex;

		public MsgData_sPetWingSkill()
		{
		}

		public override void unpack(byte[] bytes, int index, int len)
		{
			NetReadBuf buf = new NetReadBuf(bytes, index, len);
			unpack(buf);
		}

		/// <summary>
		/// Reads the same four fields in the same order as the request writes them.
		/// </summary>
		public override void unpack(NetReadBuf readBuf)
		{
			readBuf.readUInt8(out ntype);    // ntype
			readBuf.readUInt64(out wingguid);    // wingguid
			readBuf.readUInt64(out itemguid);    // itemguid
			readBuf.readUInt8(out nindex);    // nindex
		}
	}

	public class MsgData_cReqPetWingReSkill : MsgData
	{
		public UInt64	itemguid;

		public MsgData_cReqPetWingReSkill()
		{
		}

		public override byte[] pack()
		{
			NetWriteBuf buf = new NetWriteBuf();
			return this.pack(buf);
		}

		public override byte[] pack(NetWriteBuf buf)
		{
			buf.writeUInt64(itemguid);			// itemguid
			return buf.getBuf();
		}
	}

	public class MsgData_sPetWingReSkill : MsgData
	{
		public UInt64	itemguid;
		public uint		skillid;

		public MsgData_sPetWingReSkill()
		{
		}

		public override void unpack(byte[] bytes, int index, int len)
		{
			NetReadBuf buf = new NetReadBuf(bytes, index, len);
			unpack(buf);
		}

		/// <summary>
		/// An 8-byte guid comes first, then a 4-byte skillid.
		/// </summary>
		public override void unpack(NetReadBuf readBuf)
		{
			readBuf.readUInt64(out itemguid);    // itemguid
			readBuf.readUInt32(out skillid);    // skillid
		}
	}

	public class MsgData_sBuyTeamBossCount : MsgData
	{
		public byte	result;

		public MsgData_sBuyTeamBossCount()
		{
		}

		public override void unpack(byte[] bytes, int index, int len)
		{
			NetReadBuf buf = new NetReadBuf(bytes, index, len);
			unpack(buf);
		}

		public override void unpack(NetReadBuf readBuf)
		{
			readBuf.readUInt8(out result);    // result
		}
	}

	public class MsgData_sRechargeRet : MsgData
	{
		public int	result;

		public MsgData_sRechargeRet()
		{
		}

		public override void unpack(byte[] bytes, int index, int len)
		{
			NetReadBuf buf = new NetReadBuf(bytes, index, len);
			unpack(buf);
		}

		/// <summary>
		/// Reads a signed 32-bit result, unlike the single-byte results in the other replies, so
		/// negative codes keep their sign.
		/// </summary>
		public override void unpack(NetReadBuf readBuf)
		{
			readBuf.readInt32(out result);    // result
		}
	}
}
