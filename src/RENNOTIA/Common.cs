namespace RENNOTIA
{
	/// <summary>
	/// Decodes a server reply laid out as result, id, count and then count MsgData_stRechargeItem
	/// records. Each record is unpacked from the same NetReadBuf right after the header fields, so
	/// the header has to be read first.
	/// </summary>
	public class MsgData_sRechargeResult : MsgData
	{
		public byte result;
		public ushort id;
		public ushort count;
		/// <summary>
		/// Null until unpack runs. Afterwards it is a fresh list whose Count equals count; for
		/// example, count 3 yields three records in the order they appear in the buffer.
		/// </summary>
		public System.Collections.Generic.List<MsgData_stRechargeItem> items;
		public MsgData_sRechargeResult()
			: base()
		{
		}

		/// <summary>
		/// Wraps bytes, index and len in a NetReadBuf and hands it to the buffer overload, so both
		/// entry points share one decoding path.
		/// </summary>
		public override void unpack(byte[] bytes, int index, int len) {
			var readBuf = new NetReadBuf(bytes, index, len);
			unpack(readBuf);
		}
		/// <summary>
		/// The sequence of reads defines the wire layout. Each out argument must match its field's
		/// type exactly, so changing a field's type also forces a different read method here.
		/// </summary>
		public override void unpack(NetReadBuf readBuf) {
			readBuf.readUInt8(out result);
			readBuf.readUInt16(out id);
			readBuf.readUInt16(out count);
			// A new list is created on every call, so unpacking the same object twice replaces the
			// earlier records instead of appending to them.
			items = new System.Collections.Generic.List<MsgData_stRechargeItem>();
			// count is a ushort, so the loop runs 0 to 65535 times. With count 0, items ends up as
			// an empty list rather than null.
			for(int i=0;i<count;i++) {
				var o = new MsgData_stRechargeItem();
				o.unpack(readBuf);
				items.Add(o);
			}
		}
	}



	/// <summary>
	/// A request with no fields: both pack overloads return the buffer without writing anything of
	/// their own.
	/// </summary>
	public class MsgData_cReqDailyRechargeInfo : MsgData
	{
		public MsgData_cReqDailyRechargeInfo()
			: base()
		{
		}

		/// <summary>
		/// The fresh NetWriteBuf means the result holds only what this message writes, which here
		/// is nothing.
		/// </summary>
		public override byte[] pack() {
			var writeBuf = new NetWriteBuf();
			return pack(writeBuf);
		}
		public override byte[] pack(NetWriteBuf buf) {
			return buf.getBuf();
		}
	}

	/// <summary>
	/// Reply with four 32-bit fields read in order: getstate and state as signed int, then yuanbao
	/// and days as unsigned uint.
	/// </summary>
	public class MsgData_sRetDailyRechargeInfo : MsgData
	{
		public int getstate;
		public int state;
		public uint yuanbao;
		public uint days;
		public MsgData_sRetDailyRechargeInfo()
			: base()
		{
		}

		public override void unpack(byte[] bytes, int index, int len) {
			var readBuf = new NetReadBuf(bytes, index, len);
			unpack(readBuf);
		}
		public override void unpack(NetReadBuf readBuf) {
			readBuf.readInt32(out getstate);
			readBuf.readInt32(out state);
			readBuf.readUInt32(out yuanbao);
			readBuf.readUInt32(out days);
		}
	}

	/// <summary>
	/// Request carrying a single id, written as a 16-bit unsigned value.
	/// </summary>
	public class MsgData_cReqGetDailyRechargePrize : MsgData
	{
		public ushort id;
		public MsgData_cReqGetDailyRechargePrize()
			: base()
		{
		}

		public override byte[] pack() {
			var writeBuf = new NetWriteBuf();
			return pack(writeBuf);
		}
		/// <summary>
		/// id is a ushort, so only 0 to 65535 can be sent. The write goes into the given buffer
		/// before getBuf returns its contents.
		/// </summary>
		public override byte[] pack(NetWriteBuf buf) {
			buf.writeUInt16(id);
			return buf.getBuf();
		}
	}

	/// <summary>
	/// Same layout as MsgData_sRechargeResult (result, id, count, records), but the records are
	/// MsgData_sAwardItem, so the two replies are not interchangeable.
	/// </summary>
	public class MsgData_sRetDailyRechargePrizeResult : MsgData
	{
		public byte result;
		public ushort id;
		public ushort count;
		public System.Collections.Generic.List<MsgData_sAwardItem> items;
		public MsgData_sRetDailyRechargePrizeResult()
			: base()
		{
		}

		public override void unpack(byte[] bytes, int index, int len) {
			var readBuf = new NetReadBuf(bytes, index, len);
			unpack(readBuf);
		}
		public override void unpack(NetReadBuf readBuf) {
			readBuf.readUInt8(out result);
			readBuf.readUInt16(out id);
			readBuf.readUInt16(out count);
			items = new System.Collections.Generic.List<MsgData_sAwardItem>();
			// The loop bound is the ushort count just read; count 0 leaves items as an empty list.
			for(int i=0;i<count;i++) {
				var o = new MsgData_sAwardItem();
				o.unpack(readBuf);
				items.Add(o);
			}
		}
	}

	/// <summary>
	/// Request with no payload fields; pack returns the buffer untouched.
	/// </summary>
	public class MsgData_cReqFirstRechargePrize : MsgData
	{
		public MsgData_cReqFirstRechargePrize()
			: base()
		{
		}

		public override byte[] pack() {
			var writeBuf = new NetWriteBuf();
			return pack(writeBuf);
		}
		public override byte[] pack(NetWriteBuf buf) {
			return buf.getBuf();
		}
	}

	/// <summary>
	/// Unlike MsgData_sRechargeResult there is no id between result and count, so the count comes
	/// straight after the one-byte result.
	/// </summary>
	public class MsgData_sRetFirstRechargeResult : MsgData
	{
		public byte result;
		public ushort count;
		public System.Collections.Generic.List<MsgData_stLevelPrizeItem> items;
		public MsgData_sRetFirstRechargeResult()
			: base()
		{
		}

		public override void unpack(byte[] bytes, int index, int len) {
			var readBuf = new NetReadBuf(bytes, index, len);
			unpack(readBuf);
		}
		public override void unpack(NetReadBuf readBuf) {
			readBuf.readUInt8(out result);
			readBuf.readUInt16(out count);
			items = new System.Collections.Generic.List<MsgData_stLevelPrizeItem>();
			// Each MsgData_stLevelPrizeItem reads from the shared readBuf, so each record starts
			// where the one before it finished; count 2 produces two items.
			for(int i=0;i<count;i++) {
				var o = new MsgData_stLevelPrizeItem();
				o.unpack(readBuf);
				items.Add(o);
			}
		}
	}

    /// <summary>
    /// Request without fields; the no-argument pack passes an empty fresh NetWriteBuf to the second
    /// overload.
    /// </summary>
    public class MsgData_cReqSevendayLoginList : MsgData
    {
        public MsgData_cReqSevendayLoginList()
            : base()
        {
        }

        public override byte[] pack()
        {
            var writeBuf = new NetWriteBuf();
            return pack(writeBuf);
        }
        public override byte[] pack(NetWriteBuf buf)
        {
            return buf.getBuf();
        }
    }

    /// <summary>
    /// Request with one field, days, sent as a single unsigned byte.
    /// </summary>
    public class MsgData_cReqSevendayLoginPrize : MsgData
    {
        public byte days;
        public MsgData_cReqSevendayLoginPrize()
            : base()
        {
        }

        public override byte[] pack()
        {
            var writeBuf = new NetWriteBuf();
            return pack(writeBuf);
        }
        public override byte[] pack(NetWriteBuf buf)
        {
            // days is a byte, so the value sent is limited to 0 to 255.
            buf.writeUInt8(days);
            return buf.getBuf();
        }
    }

    /// <summary>
    /// Reply with logindays as an unsigned 32-bit value followed by state as a signed 32-bit value.
    /// </summary>
    public class MsgData_sSevendayLoginList : MsgData
    {
        public uint logindays;
        public int state;
        public MsgData_sSevendayLoginList()
            : base()
        {
        }

        public override void unpack(byte[] bytes, int index, int len)
        {
            var readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }
        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt32(out logindays);
            readBuf.readInt32(out state);
        }
    }

    /// <summary>
    /// Reply of two single bytes, result first and days second.
    /// </summary>
    public class MsgData_sSevendayLoginPrize : MsgData
    {
        public byte result;
        public byte days;
        public MsgData_sSevendayLoginPrize()
            : base()
        {
        }

        public override void unpack(byte[] bytes, int index, int len)
        {
            var readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }
        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt8(out result);
            readBuf.readUInt8(out days);
        }
    }

	/// <summary>
	/// Request carrying one string; how cdkey is encoded on the wire is left to
	/// NetWriteBuf.writeString.
	/// </summary>
	public class MsgData_cReqCDkeyGift : MsgData
	{
		public string cdkey;
		public MsgData_cReqCDkeyGift()
			: base()
		{
		}

		public override byte[] pack() {
			var writeBuf = new NetWriteBuf();
			return pack(writeBuf);
		}
		public override byte[] pack(NetWriteBuf buf) {
			buf.writeString(cdkey);
			return buf.getBuf();
		}
	}



	/// <summary>
	/// Reply of a one-byte result followed by an unsigned 32-bit itemid.
	/// </summary>
	public class MsgData_sCDkeyGiftResult : MsgData
	{
		public byte result;
		public uint itemid;
		public MsgData_sCDkeyGiftResult()
			: base()
		{
		}

		public override void unpack(byte[] bytes, int index, int len) {
			var readBuf = new NetReadBuf(bytes, index, len);
			unpack(readBuf);
		}
		public override void unpack(NetReadBuf readBuf) {
			readBuf.readUInt8(out result);
			readBuf.readUInt32(out itemid);
		}
	}

	/// <summary>
	/// Request with no payload.
	/// </summary>
	public class MsgData_cReqSingleRechargeInfo : MsgData
	{
		public MsgData_cReqSingleRechargeInfo()
			: base()
		{
		}

		public override byte[] pack() {
			var writeBuf = new NetWriteBuf();
			return pack(writeBuf);
		}
		public override byte[] pack(NetWriteBuf buf) {
			return buf.getBuf();
		}
	}

	/// <summary>
	/// Reply of three unsigned 32-bit values, read as state, condition and activityid.
	/// </summary>
	public class MsgData_sRetSingleRechargeInfo : MsgData
	{
		public uint state;
		public uint condition;
		public uint activityid;
		public MsgData_sRetSingleRechargeInfo()
			: base()
		{
		}

		public override void unpack(byte[] bytes, int index, int len) {
			var readBuf = new NetReadBuf(bytes, index, len);
			unpack(readBuf);
		}
		public override void unpack(NetReadBuf readBuf) {
			readBuf.readUInt32(out state);
			readBuf.readUInt32(out condition);
			readBuf.readUInt32(out activityid);
		}
	}



	/// <summary>
	/// Request with a one-byte id (0 to 255), unlike the ushort id used by
	/// MsgData_cReqGetDailyRechargePrize.
	/// </summary>
	public class MsgData_cGetSingleRechargePrize : MsgData
	{
		public byte id;
		public MsgData_cGetSingleRechargePrize()
			: base()
		{
		}

		public override byte[] pack() {
			var writeBuf = new NetWriteBuf();
			return pack(writeBuf);
		}
		public override byte[] pack(NetWriteBuf buf) {
			buf.writeUInt8(id);
			return buf.getBuf();
		}
	}

	/// <summary>
	/// Reply of result, then a ushort count and that many MsgData_sAwardItem records. There is no
	/// id field, so the records begin right after count.
	/// </summary>
	public class MsgData_sRetSingleRechargePrize : MsgData
	{
		public byte result;
		public ushort count;
		public System.Collections.Generic.List<MsgData_sAwardItem> items;
		public MsgData_sRetSingleRechargePrize()
			: base()
		{
		}

		public override void unpack(byte[] bytes, int index, int len) {
			var readBuf = new NetReadBuf(bytes, index, len);
			unpack(readBuf);
		}
		public override void unpack(NetReadBuf readBuf) {
			readBuf.readUInt8(out result);
			readBuf.readUInt16(out count);
			items = new System.Collections.Generic.List<MsgData_sAwardItem>();
			for(int i=0;i<count;i++) {
				var o = new MsgData_sAwardItem();
				o.unpack(readBuf);
				items.Add(o);
			}
		}
	}

	/// <summary>
	/// Element record for MsgData_sRetPowerRankInfo. It has its own unpack so the list reader can
	/// call it on the shared buffer.
	/// </summary>
	public class MsgData_stPowerRankInfo : MsgData
	{
		public int rank;
		public int actorid;
		public string actorname;
		public int power;
		public MsgData_stPowerRankInfo()
			: base()
		{
		}

		public override void unpack(byte[] bytes, int index, int len) {
			var readBuf = new NetReadBuf(bytes, index, len);
			unpack(readBuf);
		}
		public override void unpack(NetReadBuf readBuf) {
			readBuf.readInt32(out rank);
			readBuf.readInt32(out actorid);
			// actorname sits between int reads, so power is read only after readString has
			// consumed the name.
			readBuf.readString(out actorname);
			readBuf.readInt32(out power);
		}
	}
	/// <summary>
	/// Request with no payload.
	/// </summary>
	public class MsgData_cPowerRankInfo : MsgData
	{
		public MsgData_cPowerRankInfo()
			: base()
		{
		}

		public override byte[] pack() {
			var writeBuf = new NetWriteBuf();
			return pack(writeBuf);
		}
		public override byte[] pack(NetWriteBuf buf) {
			return buf.getBuf();
		}
	}

	/// <summary>
	/// Reply whose first field is state rather than result, followed by a ushort count of
	/// MsgData_stPowerRankInfo records.
	/// </summary>
	public class MsgData_sRetPowerRankInfo : MsgData
	{
		public byte state;
		public ushort count;
		public System.Collections.Generic.List<MsgData_stPowerRankInfo> items;
		public MsgData_sRetPowerRankInfo()
			: base()
		{
		}

		public override void unpack(byte[] bytes, int index, int len) {
			var readBuf = new NetReadBuf(bytes, index, len);
			unpack(readBuf);
		}
		public override void unpack(NetReadBuf readBuf) {
			readBuf.readUInt8(out state);
			readBuf.readUInt16(out count);
			items = new System.Collections.Generic.List<MsgData_stPowerRankInfo>();
			// For count 2 the loop reads rank, actorid, actorname and power twice in a row from
			// readBuf.
			for(int i=0;i<count;i++) {
				var o = new MsgData_stPowerRankInfo();
				o.unpack(readBuf);
				items.Add(o);
			}
		}
	}

	/// <summary>
	/// Request with a single byte, type.
	/// </summary>
	public class MsgData_cGetPowerRankPrize : MsgData
	{
		public byte type;
		public MsgData_cGetPowerRankPrize()
			: base()
		{
		}

		public override byte[] pack() {
			var writeBuf = new NetWriteBuf();
			return pack(writeBuf);
		}
		public override byte[] pack(NetWriteBuf buf) {
			buf.writeUInt8(type);
			return buf.getBuf();
		}
	}

	/// <summary>
	/// Reply: a result byte, a type byte, then an unsigned 32-bit itemid.
	/// </summary>
	public class MsgData_sRetPowerRankPrize : MsgData
	{
		public byte result;
		public byte type;
		public uint itemid;
		public MsgData_sRetPowerRankPrize()
			: base()
		{
		}

		public override void unpack(byte[] bytes, int index, int len) {
			var readBuf = new NetReadBuf(bytes, index, len);
			unpack(readBuf);
		}
		public override void unpack(NetReadBuf readBuf) {
			readBuf.readUInt8(out result);
			readBuf.readUInt8(out type);
			readBuf.readUInt32(out itemid);
		}
	}

	/// <summary>
	/// Element record for MsgData_sRetVipPrizeInfo: actorid, a signed one-byte viplevel, then
	/// actorname.
	/// </summary>
	public class MsgData_stVipInfo : MsgData
	{
		public int actorid;
		/// <summary>
		/// sbyte covers -128 to 127, while MsgData_cGetVipPrize.viplevel is an unsigned byte, so
		/// copying one into the other needs an explicit cast.
		/// </summary>
		public sbyte viplevel;
		public string actorname;
		public MsgData_stVipInfo()
			: base()
		{
		}

		public override void unpack(byte[] bytes, int index, int len) {
			var readBuf = new NetReadBuf(bytes, index, len);
			unpack(readBuf);
		}
		public override void unpack(NetReadBuf readBuf) {
			readBuf.readInt32(out actorid);
			readBuf.readInt8(out viplevel);
			readBuf.readString(out actorname);
		}
	}
	/// <summary>
	/// Element record for MsgData_sRetVipPrizeGetState: actorid, a signed one-byte level, then a
	/// signed 32-bit state.
	/// </summary>
	public class MsgData_stGetVipPrizeState : MsgData
	{
		public int actorid;
		public sbyte level;
		public int state;
		public MsgData_stGetVipPrizeState()
			: base()
		{
		}

		public override void unpack(byte[] bytes, int index, int len) {
			var readBuf = new NetReadBuf(bytes, index, len);
			unpack(readBuf);
		}
		public override void unpack(NetReadBuf readBuf) {
			readBuf.readInt32(out actorid);
			readBuf.readInt8(out level);
			readBuf.readInt32(out state);
		}
	}

	/// <summary>
	/// Request with no payload.
	/// </summary>
	public class MsgData_cVipPrizeInfo : MsgData
	{
		public MsgData_cVipPrizeInfo()
			: base()
		{
		}

		public override byte[] pack() {
			var writeBuf = new NetWriteBuf();
			return pack(writeBuf);
		}
		public override byte[] pack(NetWriteBuf buf) {
			return buf.getBuf();
		}
	}

	/// <summary>
	/// Reply that starts directly with a ushort count, with no result byte, followed by count
	/// MsgData_stVipInfo records.
	/// </summary>
	public class MsgData_sRetVipPrizeInfo : MsgData
	{
		public ushort count;
		public System.Collections.Generic.List<MsgData_stVipInfo> items;
		public MsgData_sRetVipPrizeInfo()
			: base()
		{
		}

		public override void unpack(byte[] bytes, int index, int len) {
			var readBuf = new NetReadBuf(bytes, index, len);
			unpack(readBuf);
		}
		public override void unpack(NetReadBuf readBuf) {
			readBuf.readUInt16(out count);
			items = new System.Collections.Generic.List<MsgData_stVipInfo>();
			for(int i=0;i<count;i++) {
				var o = new MsgData_stVipInfo();
				o.unpack(readBuf);
				items.Add(o);
			}
		}
	}

	/// <summary>
	/// Reply with the same shape as MsgData_sRetVipPrizeInfo, but each record is a
	/// MsgData_stGetVipPrizeState.
	/// </summary>
	public class MsgData_sRetVipPrizeGetState : MsgData
	{
		public ushort count;
		public System.Collections.Generic.List<MsgData_stGetVipPrizeState> items;
		public MsgData_sRetVipPrizeGetState()
			: base()
		{
		}

		public override void unpack(byte[] bytes, int index, int len) {
			var readBuf = new NetReadBuf(bytes, index, len);
			unpack(readBuf);
		}
		public override void unpack(NetReadBuf readBuf) {
			readBuf.readUInt16(out count);
			items = new System.Collections.Generic.List<MsgData_stGetVipPrizeState>();
			for(int i=0;i<count;i++) {
				var o = new MsgData_stGetVipPrizeState();
				o.unpack(readBuf);
				items.Add(o);
			}
		}
	}

	/// <summary>
	/// Request whose fields are written in the order roleid, viplevel, id; that write order is the
	/// wire layout.
	/// </summary>
	public class MsgData_cGetVipPrize : MsgData
	{
		public uint roleid;
		public byte viplevel;
		public uint id;
		public MsgData_cGetVipPrize()
			: base()
		{
		}

		public override byte[] pack() {
			var writeBuf = new NetWriteBuf();
			return pack(writeBuf);
		}
		public override byte[] pack(NetWriteBuf buf) {
			buf.writeUInt32(roleid);
			buf.writeUInt8(viplevel);
			// id is written last. Moving this write ahead of viplevel would change the byte layout
			// of the request.
			buf.writeUInt32(id);
			return buf.getBuf();
		}
	}

	/// <summary>
	/// Reply read as result, roleid, viplevel, a signed state, then yuanbao.
	/// </summary>
	public class MsgData_sRetGetVipPrize : MsgData
	{
		public byte result;
		public uint roleid;
		public byte viplevel;
		public int state;
		public uint yuanbao;
		public MsgData_sRetGetVipPrize()
			: base()
		{
		}

		public override void unpack(byte[] bytes, int index, int len) {
			var readBuf = new NetReadBuf(bytes, index, len);
			unpack(readBuf);
		}
		public override void unpack(NetReadBuf readBuf) {
			readBuf.readUInt8(out result);
			readBuf.readUInt32(out roleid);
			readBuf.readUInt8(out viplevel);
			readBuf.readInt32(out state);
			readBuf.readUInt32(out yuanbao);
		}
	}


	/// <summary>
	/// Request with no payload.
	/// </summary>
	public class MsgData_cReqTotalFundInfo : MsgData
	{
		public MsgData_cReqTotalFundInfo()
			: base()
		{
		}

		public override byte[] pack() {
			var writeBuf = new NetWriteBuf();
			return pack(writeBuf);
		}
		public override byte[] pack(NetWriteBuf buf) {
			return buf.getBuf();
		}
	}

	/// <summary>
	/// Reply of two unsigned 32-bit values, state then total.
	/// </summary>
	public class MsgData_sRetTotalFundInfo : MsgData
	{
		public uint state;
		public uint total;
		public MsgData_sRetTotalFundInfo()
			: base()
		{
		}

		public override void unpack(byte[] bytes, int index, int len) {
			var readBuf = new NetReadBuf(bytes, index, len);
			unpack(readBuf);
		}
		public override void unpack(NetReadBuf readBuf) {
			readBuf.readUInt32(out state);
			readBuf.readUInt32(out total);
		}
	}

	/// <summary>
	/// Request with a single one-byte id.
	/// </summary>
	public class MsgData_cGetTotalFundPrize : MsgData
	{
		public byte id;
		public MsgData_cGetTotalFundPrize()
			: base()
		{
		}

		public override byte[] pack() {
			var writeBuf = new NetWriteBuf();
			return pack(writeBuf);
		}
		public override byte[] pack(NetWriteBuf buf) {
			buf.writeUInt8(id);
			return buf.getBuf();
		}
	}



	/// <summary>
	/// Reply: result and id as bytes, then itemid and num as unsigned 32-bit values.
	/// </summary>
	public class MsgData_sRetTotalFundPrize : MsgData
	{
		public byte result;
		public byte id;
		public uint itemid;
		public uint num;
		public MsgData_sRetTotalFundPrize()
			: base()
		{
		}

		public override void unpack(byte[] bytes, int index, int len) {
			var readBuf = new NetReadBuf(bytes, index, len);
			unpack(readBuf);
		}
		public override void unpack(NetReadBuf readBuf) {
			readBuf.readUInt8(out result);
			readBuf.readUInt8(out id);
			readBuf.readUInt32(out itemid);
			readBuf.readUInt32(out num);
		}
	}

	/// <summary>
	/// Request with no payload.
	/// </summary>
	public class MsgData_cReqYuanbaoReturnInfo : MsgData
	{
		public MsgData_cReqYuanbaoReturnInfo()
			: base()
		{
		}

		public override byte[] pack() {
			var writeBuf = new NetWriteBuf();
			return pack(writeBuf);
		}
		public override byte[] pack(NetWriteBuf buf) {
			return buf.getBuf();
		}
	}

	/// <summary>
	/// Reply of seven unsigned 32-bit values: state, followed by the six fields from firstday
	/// through sixthtday in that order.
	/// </summary>
	public class MsgData_sYuanbaoReturnInfo : MsgData
	{
		public uint state;
		public uint firstday;
		public uint secday;
		public uint thirdday;
		public uint fourthday;
		public uint fifthday;
		public uint sixthtday;
		public MsgData_sYuanbaoReturnInfo()
			: base()
		{
		}

		public override void unpack(byte[] bytes, int index, int len) {
			var readBuf = new NetReadBuf(bytes, index, len);
			unpack(readBuf);
		}
		public override void unpack(NetReadBuf readBuf) {
			readBuf.readUInt32(out state);
			readBuf.readUInt32(out firstday);
			readBuf.readUInt32(out secday);
			readBuf.readUInt32(out thirdday);
			readBuf.readUInt32(out fourthday);
			readBuf.readUInt32(out fifthday);
			readBuf.readUInt32(out sixthtday);
		}
	}

	/// <summary>
	/// Request with no payload.
	/// </summary>
	public class MsgData_cGetYuanbaoReturnPrize : MsgData
	{
		public MsgData_cGetYuanbaoReturnPrize()
			: base()
		{
		}

		public override byte[] pack() {
			var writeBuf = new NetWriteBuf();
			return pack(writeBuf);
		}
		public override byte[] pack(NetWriteBuf buf) {
			return buf.getBuf();
		}
	}

	/// <summary>
	/// Reply: a one-byte result, then an unsigned 32-bit yuanbao.
	/// </summary>
	public class MsgData_sYuanbaoReturnPrize : MsgData
	{
		public byte result;
		public uint yuanbao;
		public MsgData_sYuanbaoReturnPrize()
			: base()
		{
		}

		public override void unpack(byte[] bytes, int index, int len) {
			var readBuf = new NetReadBuf(bytes, index, len);
			unpack(readBuf);
		}
		public override void unpack(NetReadBuf readBuf) {
			readBuf.readUInt8(out result);
			readBuf.readUInt32(out yuanbao);
		}
	}

	/// <summary>
	/// Request with no payload.
	/// </summary>
	public class MsgData_cGodCardBoxInfo : MsgData
	{
		public MsgData_cGodCardBoxInfo()
			: base()
		{
		}

		public override byte[] pack() {
			var writeBuf = new NetWriteBuf();
			return pack(writeBuf);
		}
		public override byte[] pack(NetWriteBuf buf) {
			return buf.getBuf();
		}
	}
	/// <summary>
	/// Reply of three unsigned 32-bit values, read as socre, socrestate and selfrank.
	/// </summary>
	public class MsgData_sGodCardBoxInfo : MsgData
	{
		public uint socre;
		public uint socrestate;
		public uint selfrank;
		public MsgData_sGodCardBoxInfo()
			: base()
		{
		}

		public override void unpack(byte[] bytes, int index, int len) {
			var readBuf = new NetReadBuf(bytes, index, len);
			unpack(readBuf);
		}
		public override void unpack(NetReadBuf readBuf) {
			readBuf.readUInt32(out socre);
			readBuf.readUInt32(out socrestate);
			readBuf.readUInt32(out selfrank);
		}
	}

	/// <summary>
	/// Request carrying num as one byte, so at most 255.
	/// </summary>
	public class MsgData_cGodCardBoxOpen : MsgData
	{
		public byte num;
		public MsgData_cGodCardBoxOpen()
			: base()
		{
		}

		public override byte[] pack() {
			var writeBuf = new NetWriteBuf();
			return pack(writeBuf);
		}
		public override byte[] pack(NetWriteBuf buf) {
			buf.writeUInt8(num);
			return buf.getBuf();
		}
	}

	/// <summary>
	/// Reply with a single one-byte result and nothing else.
	/// </summary>
	public class MsgData_sRetGodCardBoxOpen : MsgData
	{
		public byte result;
		public MsgData_sRetGodCardBoxOpen()
			: base()
		{
		}

		public override void unpack(byte[] bytes, int index, int len) {
			var readBuf = new NetReadBuf(bytes, index, len);
			unpack(readBuf);
		}
		public override void unpack(NetReadBuf readBuf) {
			readBuf.readUInt8(out result);
		}
	}

	/// <summary>
	/// Request with a one-byte id.
	/// </summary>
	public class MsgData_cGetGodCardPrize : MsgData
	{
		public byte id;
		public MsgData_cGetGodCardPrize()
			: base()
		{
		}

		public override byte[] pack() {
			var writeBuf = new NetWriteBuf();
			return pack(writeBuf);
		}
		public override byte[] pack(NetWriteBuf buf) {
			buf.writeUInt8(id);
			return buf.getBuf();
		}
	}

	/// <summary>
	/// Reply of result, id and cnt, then cnt MsgData_sAwardItem records.
	/// </summary>
	public class MsgData_sRetGodCardPrize : MsgData
	{
		public byte result;
		public byte id;
		/// <summary>
		/// cnt is a byte read with readUInt8, not a ushort like the counts in the other list
		/// replies here, so this reply holds at most 255 records.
		/// </summary>
		public byte cnt;
		public System.Collections.Generic.List<MsgData_sAwardItem> items;
		public MsgData_sRetGodCardPrize()
			: base()
		{
		}

		public override void unpack(byte[] bytes, int index, int len) {
			var readBuf = new NetReadBuf(bytes, index, len);
			unpack(readBuf);
		}
		public override void unpack(NetReadBuf readBuf) {
			readBuf.readUInt8(out result);
			readBuf.readUInt8(out id);
			readBuf.readUInt8(out cnt);
			items = new System.Collections.Generic.List<MsgData_sAwardItem>();
			for(int i=0;i<cnt;i++) {
				var o = new MsgData_sAwardItem();
				o.unpack(readBuf);
				items.Add(o);
			}
		}
	}

	/// <summary>
	/// Request with no payload.
	/// </summary>
	public class MsgData_cDianJiangTaiInfo : MsgData
	{
		public MsgData_cDianJiangTaiInfo()
			: base()
		{
		}

		public override byte[] pack() {
			var writeBuf = new NetWriteBuf();
			return pack(writeBuf);
		}
		public override byte[] pack(NetWriteBuf buf) {
			return buf.getBuf();
		}
	}

	/// <summary>
	/// Reply of three unsigned 32-bit values (FirstTime, SecondTime, Progress) followed by three
	/// one-byte state fields.
	/// </summary>
	public class MsgData_sDianJiangTaiInfo : MsgData
	{
		public uint FirstTime;
		public uint SecondTime;
		public uint Progress;
		public byte ProgressState;
		public byte FirstGiftState;
		public byte SecondGiftState;
		public MsgData_sDianJiangTaiInfo()
			: base()
		{
		}

		public override void unpack(byte[] bytes, int index, int len) {
			var readBuf = new NetReadBuf(bytes, index, len);
			unpack(readBuf);
		}
		public override void unpack(NetReadBuf readBuf) {
			readBuf.readUInt32(out FirstTime);
			readBuf.readUInt32(out SecondTime);
			readBuf.readUInt32(out Progress);
			readBuf.readUInt8(out ProgressState);
			readBuf.readUInt8(out FirstGiftState);
			readBuf.readUInt8(out SecondGiftState);
		}
	}

	/// <summary>
	/// Request with a one-byte num.
	/// </summary>
	public class MsgData_cDianJiangReq : MsgData
	{
		public byte num;
		public MsgData_cDianJiangReq()
			: base()
		{
		}

		public override byte[] pack() {
			var writeBuf = new NetWriteBuf();
			return pack(writeBuf);
		}
		public override byte[] pack(NetWriteBuf buf) {
			buf.writeUInt8(num);
			return buf.getBuf();
		}
	}

	/// <summary>
	/// Reply with only a one-byte result.
	/// </summary>
	public class MsgData_sDianJiangRet : MsgData
	{
		public byte result;
		public MsgData_sDianJiangRet()
			: base()
		{
		}

		public override void unpack(byte[] bytes, int index, int len) {
			var readBuf = new NetReadBuf(bytes, index, len);
			unpack(readBuf);
		}
		public override void unpack(NetReadBuf readBuf) {
			readBuf.readUInt8(out result);
		}
	}


	/// <summary>
	/// Request with a one-byte progress.
	/// </summary>
	public class MsgData_cGetProgressRewardReq : MsgData
	{
		public byte progress;
		public MsgData_cGetProgressRewardReq()
			: base()
		{
		}

		public override byte[] pack() {
			var writeBuf = new NetWriteBuf();
			return pack(writeBuf);
		}
		public override byte[] pack(NetWriteBuf buf) {
			buf.writeUInt8(progress);
			return buf.getBuf();
		}
	}

	/// <summary>
	/// Reply: a result byte, then itemid and count as unsigned 32-bit values. Here count is a plain
	/// value, not a list length.
	/// </summary>
	public class MsgData_sGetProgressRewardRet : MsgData
	{
		public byte result;
		public uint itemid;
		public uint count;
		public MsgData_sGetProgressRewardRet()
			: base()
		{
		}

		public override void unpack(byte[] bytes, int index, int len) {
			var readBuf = new NetReadBuf(bytes, index, len);
			unpack(readBuf);
		}
		public override void unpack(NetReadBuf readBuf) {
			readBuf.readUInt8(out result);
			readBuf.readUInt32(out itemid);
			readBuf.readUInt32(out count);
		}
	}

	/// <summary>
	/// Request with a one-byte num.
	/// </summary>
	public class MsgData_cBuyDianJiangGiftReq : MsgData
	{
		public byte num;
		public MsgData_cBuyDianJiangGiftReq()
			: base()
		{
		}

		public override byte[] pack() {
			var writeBuf = new NetWriteBuf();
			return pack(writeBuf);
		}
		public override byte[] pack(NetWriteBuf buf) {
			buf.writeUInt8(num);
			return buf.getBuf();
		}
	}

	/// <summary>
	/// Reply with only a one-byte result.
	/// </summary>
	public class MsgData_sBuyDianJiangGiftRet : MsgData
	{
		public byte result;
		public MsgData_sBuyDianJiangGiftRet()
			: base()
		{
		}

		public override void unpack(byte[] bytes, int index, int len) {
			var readBuf = new NetReadBuf(bytes, index, len);
			unpack(readBuf);
		}
		public override void unpack(NetReadBuf readBuf) {
			readBuf.readUInt8(out result);
		}
	}

	/// <summary>
	/// Request with no payload.
	/// </summary>
	public class MsgData_cTongYongLoginReq : MsgData
	{
		public MsgData_cTongYongLoginReq()
			: base()
		{
		}

		public override byte[] pack() {
			var writeBuf = new NetWriteBuf();
			return pack(writeBuf);
		}
		public override byte[] pack(NetWriteBuf buf) {
			return buf.getBuf();
		}
	}

	/// <summary>
	/// Reply of two unsigned 32-bit values, days then state.
	/// </summary>
	public class MsgData_sTongYongLoginRet : MsgData
	{
		public uint days;
		public uint state;
		public MsgData_sTongYongLoginRet()
			: base()
		{
		}

		public override void unpack(byte[] bytes, int index, int len) {
			var readBuf = new NetReadBuf(bytes, index, len);
			unpack(readBuf);
		}
		public override void unpack(NetReadBuf readBuf) {
			readBuf.readUInt32(out days);
			readBuf.readUInt32(out state);
		}
	}

	/// <summary>
	/// Request with id as an unsigned 32-bit value, wider than the byte or ushort ids used by
	/// several other requests here.
	/// </summary>
	public class MsgData_cGetTongYongLoginRewardReq : MsgData
	{
		public uint id;
		public MsgData_cGetTongYongLoginRewardReq()
			: base()
		{
		}

		public override byte[] pack() {
			var writeBuf = new NetWriteBuf();
			return pack(writeBuf);
		}
		public override byte[] pack(NetWriteBuf buf) {
			buf.writeUInt32(id);
			return buf.getBuf();
		}
	}

	/// <summary>
	/// Reply with no result byte: it starts with id, then itemid and num, all unsigned 32-bit.
	/// </summary>
	public class MsgData_sGetTongYongLoginRewardRet : MsgData
	{
		public uint id;
		public uint itemid;
		public uint num;
		public MsgData_sGetTongYongLoginRewardRet()
			: base()
		{
		}

		public override void unpack(byte[] bytes, int index, int len) {
			var readBuf = new NetReadBuf(bytes, index, len);
			unpack(readBuf);
		}
		public override void unpack(NetReadBuf readBuf) {
			readBuf.readUInt32(out id);
			readBuf.readUInt32(out itemid);
			readBuf.readUInt32(out num);
		}
	}

	/// <summary>
	/// Element record for MsgData_sTongYongTaskRet.data: a one-byte type followed by an unsigned
	/// 32-bit times.
	/// </summary>
	public class TaskData : MsgData
	{
		public byte type;
		public uint times;
		public TaskData()
			: base()
		{
		}

		public override void unpack(byte[] bytes, int index, int len) {
			var readBuf = new NetReadBuf(bytes, index, len);
			unpack(readBuf);
		}
		public override void unpack(NetReadBuf readBuf) {
			readBuf.readUInt8(out type);
			readBuf.readUInt32(out times);
		}
	}

	/// <summary>
	/// Element record for MsgData_sTongYongTaskRet.state: an unsigned 32-bit index followed by a
	/// one-byte State.
	/// </summary>
	public class TaskState : MsgData
	{
		public uint index;
		public byte State;
		public TaskState()
			: base()
		{
		}

		/// <summary>
		/// Inside this overload the parameter index hides the index field, so the value passed to
		/// NetReadBuf is the argument, not the field.
		/// </summary>
		public override void unpack(byte[] bytes, int index, int len) {
			var readBuf = new NetReadBuf(bytes, index, len);
			unpack(readBuf);
		}
		public override void unpack(NetReadBuf readBuf) {
			readBuf.readUInt32(out index);
			readBuf.readUInt8(out State);
		}
	}

	/// <summary>
	/// Request with no payload.
	/// </summary>
	public class MsgData_cTongYongTaskReq : MsgData
	{
		public MsgData_cTongYongTaskReq()
			: base()
		{
		}

		public override byte[] pack() {
			var writeBuf = new NetWriteBuf();
			return pack(writeBuf);
		}
		public override byte[] pack(NetWriteBuf buf) {
			return buf.getBuf();
		}
	}

	/// <summary>
	/// Reply holding two lists back to back: id, datanum and datanum TaskData records, then
	/// statenum and statenum TaskState records.
	/// </summary>
	public class MsgData_sTongYongTaskRet : MsgData
	{
		public uint id;
		public byte datanum;
		public System.Collections.Generic.List<TaskData> data;
		public byte statenum;
		public System.Collections.Generic.List<TaskState> state;
		public MsgData_sTongYongTaskRet()
			: base()
		{
		}

		public override void unpack(byte[] bytes, int index, int len) {
			var readBuf = new NetReadBuf(bytes, index, len);
			unpack(readBuf);
		}
		public override void unpack(NetReadBuf readBuf) {
			readBuf.readUInt32(out id);
			readBuf.readUInt8(out datanum);
			data = new System.Collections.Generic.List<TaskData>();
			for(int i=0;i<datanum;i++) {
				var o = new TaskData();
				o.unpack(readBuf);
				data.Add(o);
			}
			// statenum comes after all TaskData records, so it can only be read once the first
			// loop has finished. With datanum 2 and statenum 3 the reads are id, datanum, two
			// TaskData, statenum, then three TaskState.
			readBuf.readUInt8(out statenum);
			state = new System.Collections.Generic.List<TaskState>();
			for(int i=0;i<statenum;i++) {
				var o = new TaskState();
				o.unpack(readBuf);
				state.Add(o);
			}
		}
	}

	/// <summary>
	/// Element record for MsgData_sGetTongYongTaskRewardRet.rewardinfo: itemid then num, both
	/// unsigned 32-bit.
	/// </summary>
	public class ItemInfo : MsgData
	{
		public uint itemid;
		public uint num;
		public ItemInfo()
			: base()
		{
		}

		public override void unpack(byte[] bytes, int index, int len) {
			var readBuf = new NetReadBuf(bytes, index, len);
			unpack(readBuf);
		}
		public override void unpack(NetReadBuf readBuf) {
			readBuf.readUInt32(out itemid);
			readBuf.readUInt32(out num);
		}
	}

	/// <summary>
	/// Request with a one-byte index.
	/// </summary>
	public class MsgData_cGetTongYongTaskRewardReq : MsgData
	{
		public byte index;
		public MsgData_cGetTongYongTaskRewardReq()
			: base()
		{
		}

		public override byte[] pack() {
			var writeBuf = new NetWriteBuf();
			return pack(writeBuf);
		}
		public override byte[] pack(NetWriteBuf buf) {
			buf.writeUInt8(index);
			return buf.getBuf();
		}
	}

	/// <summary>
	/// Reply of a one-byte index and a one-byte num, then num ItemInfo records.
	/// </summary>
	public class MsgData_sGetTongYongTaskRewardRet : MsgData
	{
		public byte index;
		public byte num;
		public System.Collections.Generic.List<ItemInfo> rewardinfo;
		public MsgData_sGetTongYongTaskRewardRet()
			: base()
		{
		}

		/// <summary>
		/// Here too the index parameter hides the index field; the NetReadBuf call below uses the
		/// argument.
		/// </summary>
		public override void unpack(byte[] bytes, int index, int len) {
			var readBuf = new NetReadBuf(bytes, index, len);
			unpack(readBuf);
		}
		public override void unpack(NetReadBuf readBuf) {
			readBuf.readUInt8(out index);
			readBuf.readUInt8(out num);
			rewardinfo = new System.Collections.Generic.List<ItemInfo>();
			// num is a byte, so this loop runs 0 to 255 times; num 0 leaves rewardinfo empty but
			// not null.
			for(int i=0;i<num;i++) {
				var o = new ItemInfo();
				o.unpack(readBuf);
				rewardinfo.Add(o);
			}
		}
	}

	/// <summary>
	/// Record of two one-byte values, index then times.
	/// </summary>
	public class TongYongItemInfo : MsgData
	{
		public byte index;
		public byte times;
		public TongYongItemInfo()
			: base()
		{
		}

		/// <summary>
		/// The parameter index hides the index field in this overload, so NetReadBuf receives the
		/// argument.
		/// </summary>
		public override void unpack(byte[] bytes, int index, int len) {
			var readBuf = new NetReadBuf(bytes, index, len);
			unpack(readBuf);
		}
		public override void unpack(NetReadBuf readBuf) {
			readBuf.readUInt8(out index);
			readBuf.readUInt8(out times);
		}
	}
	/// <summary>
	/// Request with no payload; both pack overloads return the buffer without writing to it.
	/// </summary>
	public class MsgData_cTongYongItemReq : MsgData
	{
		public MsgData_cTongYongItemReq()
			: base()
		{
		}

		public override byte[] pack() {
			var writeBuf = new NetWriteBuf();
			return pack(writeBuf);
		}
		public override byte[] pack(NetWriteBuf buf) {
			return buf.getBuf();
		}
	}
}
