/*
 * Defines the fixed binary layouts of the draw, points-exchange and store messages exchanged with
 * the server. The four request types only override pack, writing their public fields into a
 * NetWriteBuf, while the other eleven only override unpack, filling their fields from a
 * NetReadBuf. Each byte-array unpack wraps the slice in a NetReadBuf and passes it to the reader
 * overload. Container messages call that same reader overload on their element types, so one
 * buffer is consumed front to back across nested records. The order of the read and write calls is
 * the wire layout, so reordering or retyping any call shifts every field after it.
 */
using System;
using System.Collections.Generic;

namespace RENNOTIA
{
   /// <summary>
   /// Reply to MsgData_cReqOpenBox: a three-byte header (result, ntype, count) followed by count
   /// MsgData_stLotteryItem records.
   /// </summary>
   public class MsgData_sOpenBoxResult : MsgData
    {
        public byte result;    //结果(0表示成功，1已经抽过了，2抽奖结果已经发放过了,3次数不够)
	    public byte ntype;//1-免费，3-钻石
	    public byte count;//抽奖结果
	    /// <summary>
	    /// Rebuilt by each unpack call, so after unpacking its Count equals count.
	    /// </summary>
	    public List<MsgData_stLotteryItem> szItemList;//抽奖结果

	    // 无参构造函数
        public MsgData_sOpenBoxResult()
         {
         }

        /// <summary>
        /// 解析，反序列化函数，传入byte数组的binary序列，会自动解析到数据成员中
        /// </summary>
        public override void unpack(byte[] bytes, int index, int len)
         {
             // The slice starting at index with length len becomes the read source, and all real
             // parsing lives in the NetReadBuf overload. Nested records reuse that overload on the
             // same reader.
             NetReadBuf readBuf = new NetReadBuf(bytes,index,len);
             this.unpack(readBuf);
         }
        
         /// <summary>
         /// 解析，反序列化函数，传入byte数组的binary序列，会自动解析到数据成员中
         /// </summary>
         public override void unpack( NetReadBuf readBuf )
         {
            // Header bytes are read in declaration order. The third byte is the item count that
            // controls the loop below.
            readBuf.readUInt8(out result);
            readBuf.readUInt8(out ntype);
            readBuf.readUInt8(out count);
            // A fresh list is assigned instead of clearing the old one, so reusing an instance
            // never appends to an earlier result.
            szItemList = new List<MsgData_stLotteryItem>();
            // count is a byte, so at most 255 items follow. With count = 0 the list stays empty
            // and nothing more is read. Each item's unpack consumes its own fields from readBuf
            // before the next one starts.
            for (int i = 0; i < count; ++i) {
                MsgData_stLotteryItem data = new MsgData_stLotteryItem();
                data.unpack( readBuf );
                szItemList.Add(data);
            }
         }

    }// class 

   /// <summary>
   /// One entry of MsgData_sLotteryMsgList. Because a string sits second, the record has no fixed
   /// size and the fields after it follow wherever the string ends.
   /// </summary>
   public class MsgData_stLotteryMsg : MsgData
    {
	    public Int32 actorid;
	    public string actorname;
	    public UInt16 itemid;
	    public Int16 itemcount;
	    public sbyte type;//类型(1-白卡，2-普通抽卡，3-中级抽卡，4-高级抽卡)

	    // 无参构造函数
        public MsgData_stLotteryMsg()
         {
         }

        /// <summary>
        /// 解析，反序列化函数，传入byte数组的binary序列，会自动解析到数据成员中
        /// </summary>
        public override void unpack(byte[] bytes, int index, int len)
         {
             NetReadBuf readBuf = new NetReadBuf(bytes,index,len);
             this.unpack(readBuf);
         }
        
         /// <summary>
         /// 解析，反序列化函数，传入byte数组的binary序列，会自动解析到数据成员中
         /// </summary>
         public override void unpack( NetReadBuf readBuf )
         {
			readBuf.readInt32(out actorid);
			// The string is read between two fixed-width fields. itemid and itemcount are taken
			// from the bytes right after it, so the string encoding must match the sender's
			// exactly.
			readBuf.readString(out actorname);
			readBuf.readUInt16(out itemid);
			readBuf.readInt16(out itemcount);
			readBuf.readInt8(out type);
         }

    }// class 

   /// <summary>
   /// Variable-length list of MsgData_stLotteryMsg records, prefixed by a one-byte count.
   /// </summary>
   public class MsgData_sLotteryMsgList : MsgData
    {
	    public byte count;
	    public List<MsgData_stLotteryMsg> msgList;

	    // 无参构造函数
        public MsgData_sLotteryMsgList()
         {
         }

        /// <summary>
        /// 解析，反序列化函数，传入byte数组的binary序列，会自动解析到数据成员中
        /// </summary>
        public override void unpack(byte[] bytes, int index, int len)
         {
             NetReadBuf readBuf = new NetReadBuf(bytes,index,len);
             this.unpack(readBuf);
         }
        
         /// <summary>
         /// 解析，反序列化函数，传入byte数组的binary序列，会自动解析到数据成员中
         /// </summary>
         public override void unpack( NetReadBuf readBuf )
         {
           // The count byte must be read before the list, since it fixes how many records the loop
           // pulls from readBuf. For example, count = 2 parses exactly two MsgData_stLotteryMsg
           // records and then stops.
           readBuf.readUInt8(out count);
            msgList = new List<MsgData_stLotteryMsg>();
            for (int i = 0; i < count; ++i) {
                MsgData_stLotteryMsg data = new MsgData_stLotteryMsg();
                data.unpack( readBuf );
                msgList.Add(data);
            }
         }

    }// class 

   /// <summary>
   /// Request carrying petuid then itemcnt, each written as an Int32 through the overridden pack.
   /// </summary>
   public class MsgData_cReqPointsExchange : MsgData
    {
	    public int petuid;
	    public int itemcnt;

	    // 无参构造函数
        public MsgData_cReqPointsExchange()
         {
         }

        /// <summary>
        /// 整体打包为byte数组
        /// </summary>
        public override byte[] pack()
         {
              // Convenience overload: it packs into a new, empty NetWriteBuf and returns the
              // resulting bytes.
              NetWriteBuf netbuf = new NetWriteBuf();
              return this.pack(netbuf);
         }

        /// <summary>
        /// 按NetWriteBuf中buff打包
        /// class完整打包成一个byte[]
        /// </summary>
        public override byte[] pack( NetWriteBuf buf )
         {
             // Write order is the layout the receiver parses: petuid first, then itemcnt.
             buf.writeInt32(petuid);
             buf.writeInt32(itemcnt);
             
              // Returns the buffer's getBuf() result, which includes anything the caller had
              // already written to buf.
              return buf.getBuf();
         }

    }// class 

   /// <summary>
   /// Answer to MsgData_cReqPointsExchange. It has a one-byte result followed by four Int32 values,
   /// 17 bytes in all if each Int32 occupies four bytes.
   /// </summary>
   public class MsgData_sPointsExchangeResult : MsgData
    {
        public byte result;    //结果(0表示成功，1积分不足，2兑换次数不足,3数量小于0)
	    public int points;
	    public int exchangetimes;
	    public int itemid;
	    public int itemcnt;

	    // 无参构造函数
        public MsgData_sPointsExchangeResult()
         {
         }

        /// <summary>
        /// 解析，反序列化函数，传入byte数组的binary序列，会自动解析到数据成员中
        /// </summary>
        public override void unpack(byte[] bytes, int index, int len)
         {
             NetReadBuf readBuf = new NetReadBuf(bytes,index,len);
             this.unpack(readBuf);
         }
        
         /// <summary>
         /// 解析，反序列化函数，传入byte数组的binary序列，会自动解析到数据成员中
         /// </summary>
         public override void unpack( NetReadBuf readBuf )
         {
            // Only result is a byte. The four values after it are read as Int32, so the widths
            // here must not drift from the sender's.
            readBuf.readUInt8(out result);
            readBuf.readInt32(out points);
            readBuf.readInt32(out exchangetimes);
            readBuf.readInt32(out itemid);
            readBuf.readInt32(out itemcnt);
         }

    }// class 

   /// <summary>
   /// Snapshot of draw counters and exchange points. It has a fixed layout of single bytes and
   /// 32-bit values interleaved in declaration order.
   /// </summary>
   public class MsgData_sLotteryData : MsgData
    {
	    public byte normal_freetimes;//普通每日可免费抽取次数
	    public uint normal_freereset;//下次每日重置的时间（time（nullptr））
	    public uint normal_totaltimes;//普通当天已经抽取的次数
	    public byte middle_freetimes;//中级每日可免费抽取次数
	    public uint middle_freereset;//下次每日重置的时间（time（nullptr））
	    public uint middle_totaltimes;//中级当天已经抽取的次数
	    public byte middle_fixtimes;
	    public int points;//兑换积分
	    public int exchangetimes;//兑换次数
	    public uint high_totaltimes;//高级当天已经抽取的次数
	    public byte high_fixtimes;

	    // 无参构造函数
        public MsgData_sLotteryData()
         {
         }

        /// <summary>
        /// 解析，反序列化函数，传入byte数组的binary序列，会自动解析到数据成员中
        /// </summary>
        public override void unpack(byte[] bytes, int index, int len)
         {
             NetReadBuf readBuf = new NetReadBuf(bytes,index,len);
             this.unpack(readBuf);
         }
        
         /// <summary>
         /// 解析，反序列化函数，传入byte数组的binary序列，会自动解析到数据成员中
         /// </summary>
         public override void unpack( NetReadBuf readBuf )
         {
            // Reads alternate between one-byte and four-byte fields: normal tier, middle tier,
            // then points and exchangetimes, then the high tier. Swapping any two lines would
            // misread every field after them.
            readBuf.readUInt8(out normal_freetimes);
            readBuf.readUInt32(out normal_freereset);
            readBuf.readUInt32(out normal_totaltimes);
            readBuf.readUInt8(out middle_freetimes);
            readBuf.readUInt32(out middle_freereset);
            readBuf.readUInt32(out middle_totaltimes);
            readBuf.readUInt8(out middle_fixtimes);
            readBuf.readInt32(out points);
            readBuf.readInt32(out exchangetimes);
            // Unlike the normal and middle tiers, the high tier has no free-times or reset fields
            // on the wire, only totaltimes and fixtimes.
            readBuf.readUInt32(out high_totaltimes);
            readBuf.readUInt8(out high_fixtimes);
         }

    }// class 

   /// <summary>
   /// Element record holding mid and buytimestoday. MsgData_sSendStoreItemList and
   /// MsgData_sSendWeekDayInfo both use it.
   /// </summary>
   public class MsgData_stStoreItemInfo : MsgData
    {
	    public int mid;
	    public uint buytimestoday;

	    // 无参构造函数
        public MsgData_stStoreItemInfo()
         {
         }

        /// <summary>
        /// 解析，反序列化函数，传入byte数组的binary序列，会自动解析到数据成员中
        /// </summary>
        public override void unpack(byte[] bytes, int index, int len)
         {
             NetReadBuf readBuf = new NetReadBuf(bytes,index,len);
             this.unpack(readBuf);
         }
        
         /// <summary>
         /// 解析，反序列化函数，传入byte数组的binary序列，会自动解析到数据成员中
         /// </summary>
         public override void unpack( NetReadBuf readBuf )
         {
            readBuf.readInt32(out mid);
            readBuf.readUInt32(out buytimestoday);
         }

    }// class 

   /// <summary>
   /// Store listing. Its count is a two-byte ushort, unlike the byte counts used by the lottery
   /// lists.
   /// </summary>
   public class MsgData_sSendStoreItemList : MsgData
    {
	    public ushort count;
        public List<MsgData_stStoreItemInfo> items;

	    // 无参构造函数
        public MsgData_sSendStoreItemList()
         {
         }

        /// <summary>
        /// 解析，反序列化函数，传入byte数组的binary序列，会自动解析到数据成员中
        /// </summary>
        public override void unpack(byte[] bytes, int index, int len)
         {
             NetReadBuf readBuf = new NetReadBuf(bytes,index,len);
             this.unpack(readBuf);
         }
        
         /// <summary>
         /// 解析，反序列化函数，传入byte数组的binary序列，会自动解析到数据成员中
         /// </summary>
         public override void unpack( NetReadBuf readBuf )
         {
            // The ushort count allows up to 65535 MsgData_stStoreItemInfo records. Each one
            // consumes an Int32 and a UInt32 from readBuf in turn.
            readBuf.readUInt16(out count);
            items = new List<MsgData_stStoreItemInfo>();
            for (int i = 0; i < count; ++i) {
                MsgData_stStoreItemInfo data = new MsgData_stStoreItemInfo();
                data.unpack( readBuf );
                items.Add(data);
            }
         }

    }// class 

   /// <summary>
   /// Purchase request whose pack writes mid then count as Int32 values.
   /// </summary>
   public class MsgData_cBuyStoreItem : MsgData
    {
	    public int mid;
	    public int count;

	    // 无参构造函数
        public MsgData_cBuyStoreItem()
         {
         }

        /// <summary>
        /// 整体打包为byte数组
        /// </summary>
        public override byte[] pack()
         {
              NetWriteBuf netbuf = new NetWriteBuf();
              return this.pack(netbuf);
         }

        /// <summary>
        /// 按NetWriteBuf中buff打包
        /// class完整打包成一个byte[]
        /// </summary>
        public override byte[] pack( NetWriteBuf buf )
         {
             // Written in the same order as MsgData_sSendBuyStoreItem reads them back after its
             // leading result byte.
             buf.writeInt32(mid);
             buf.writeInt32(count);
             
              return buf.getBuf();
         }

    }// class 

   /// <summary>
   /// Two-Int32 element record holding mid and count. It is used as the item type of
   /// MsgData_sSendWeekDayItem.
   /// </summary>
   public class MsgData_sItemInfo : MsgData
    {
	    public int mid;
	    public int count;

	    // 无参构造函数
        public MsgData_sItemInfo()
         {
         }

        /// <summary>
        /// 解析，反序列化函数，传入byte数组的binary序列，会自动解析到数据成员中
        /// </summary>
        public override void unpack(byte[] bytes, int index, int len)
         {
             NetReadBuf readBuf = new NetReadBuf(bytes,index,len);
             this.unpack(readBuf);
         }
        
         /// <summary>
         /// 解析，反序列化函数，传入byte数组的binary序列，会自动解析到数据成员中
         /// </summary>
         public override void unpack( NetReadBuf readBuf )
         {
            readBuf.readInt32(out mid);
            readBuf.readInt32(out count);
         }

    }// class 

   /// <summary>
   /// Purchase reply. Here result is a signed byte read with readInt8, unlike the unsigned result
   /// bytes of the other replies in this file.
   /// </summary>
   public class MsgData_sSendBuyStoreItem : MsgData
    {
	    public sbyte result;
	    public int mid;
	    public int count;

	    // 无参构造函数
        public MsgData_sSendBuyStoreItem()
         {
         }

        /// <summary>
        /// 解析，反序列化函数，传入byte数组的binary序列，会自动解析到数据成员中
        /// </summary>
        public override void unpack(byte[] bytes, int index, int len)
         {
             NetReadBuf readBuf = new NetReadBuf(bytes,index,len);
             this.unpack(readBuf);
         }
        
         /// <summary>
         /// 解析，反序列化函数，传入byte数组的binary序列，会自动解析到数据成员中
         /// </summary>
         public override void unpack( NetReadBuf readBuf )
         {
            // The signed one-byte result comes first, and the echoed mid and count follow as Int32
            // values.
            readBuf.readInt8(out result);
            readBuf.readInt32(out mid);
            readBuf.readInt32(out count);
         }

    }// class 

   /// <summary>
   /// Single-field request. shoptype is an sbyte, so values range from -128 to 127 and occupy one
   /// byte on the wire.
   /// </summary>
   public class MsgData_cReqWeekDayInfo : MsgData
    {
        public sbyte shoptype;//商店类型 0为精英抽卡，1为精英商品 ， 2 为永久商品

	    // 无参构造函数
        public MsgData_cReqWeekDayInfo()
         {
         }

        /// <summary>
        /// 整体打包为byte数组
        /// </summary>
        public override byte[] pack()
         {
              NetWriteBuf netbuf = new NetWriteBuf();
              return this.pack(netbuf);
         }

        /// <summary>
        /// 按NetWriteBuf中buff打包
        /// class完整打包成一个byte[]
        /// </summary>
        public override byte[] pack( NetWriteBuf buf )
         {
             // Written with writeInt8 to match the sbyte field. Using writeUInt8 would need a cast
             // and change the meaning of negative values.
             buf.writeInt8(shoptype);
             
              return buf.getBuf();
         }

    }// class 

   /// <summary>
   /// Listing for one shoptype. It reads a signed-byte shoptype, a ushort count, and then count
   /// MsgData_stStoreItemInfo records.
   /// </summary>
   public class MsgData_sSendWeekDayInfo : MsgData
    {
	    public sbyte shoptype;
	    public ushort count;
        public List<MsgData_stStoreItemInfo> items;

	    // 无参构造函数
        public MsgData_sSendWeekDayInfo()
         {
         }

        /// <summary>
        /// 解析，反序列化函数，传入byte数组的binary序列，会自动解析到数据成员中
        /// </summary>
        public override void unpack(byte[] bytes, int index, int len)
         {
             NetReadBuf readBuf = new NetReadBuf(bytes,index,len);
             this.unpack(readBuf);
         }
        
         /// <summary>
         /// 解析，反序列化函数，传入byte数组的binary序列，会自动解析到数据成员中
         /// </summary>
         public override void unpack( NetReadBuf readBuf )
         {
            // shoptype precedes the count, so the list starts one byte later than in
            // MsgData_sSendStoreItemList, which uses the same element type.
            readBuf.readInt8(out shoptype);
            readBuf.readUInt16(out count);
            items = new List<MsgData_stStoreItemInfo>();
            for (int i = 0; i < count; ++i) {
                MsgData_stStoreItemInfo data = new MsgData_stStoreItemInfo();
                data.unpack( readBuf );
                items.Add(data);
            }
         }

    }// class 

   /// <summary>
   /// Purchase request that also carries the shop: an sbyte shoptype followed by mid and count as
   /// Int32 values.
   /// </summary>
   public class MsgData_cBuyWeekDayItem : MsgData
    {
	    public sbyte shoptype;
	    public int mid;
	    public int count;

	    // 无参构造函数
        public MsgData_cBuyWeekDayItem()
         {
         }

        /// <summary>
        /// 整体打包为byte数组
        /// </summary>
        public override byte[] pack()
         {
              NetWriteBuf netbuf = new NetWriteBuf();
              return this.pack(netbuf);
         }

        /// <summary>
        /// 按NetWriteBuf中buff打包
        /// class完整打包成一个byte[]
        /// </summary>
        public override byte[] pack( NetWriteBuf buf )
         {
             // The field order here must match what the server parses: the shoptype byte first,
             // then mid, then count.
             buf.writeInt8(shoptype);
             buf.writeInt32(mid);
             buf.writeInt32(count);
             
              return buf.getBuf();
         }

    }// class 

   /// <summary>
   /// Purchase reply for a shop. It has two signed bytes, an Int32 mid, a ushort count, and count
   /// MsgData_sItemInfo records.
   /// </summary>
   public class MsgData_sSendWeekDayItem : MsgData
    {
	    public sbyte shoptype;
	    public sbyte result;
	    public int mid;
	    public ushort count;
        public List<MsgData_sItemInfo> items;

	    // 无参构造函数
        public MsgData_sSendWeekDayItem()
         {
         }

        /// <summary>
        /// 解析，反序列化函数，传入byte数组的binary序列，会自动解析到数据成员中
        /// </summary>
        public override void unpack(byte[] bytes, int index, int len)
         {
             NetReadBuf readBuf = new NetReadBuf(bytes,index,len);
             this.unpack(readBuf);
         }
        
         /// <summary>
         /// 解析，反序列化函数，传入byte数组的binary序列，会自动解析到数据成员中
         /// </summary>
         public override void unpack( NetReadBuf readBuf )
         {
            // The header is read in order: shoptype, result, mid, then the ushort count that sizes
            // the loop.
            readBuf.readInt8(out shoptype);
            readBuf.readInt8(out result);
            readBuf.readInt32(out mid);
            readBuf.readUInt16(out count);
            // The elements are MsgData_sItemInfo (mid, count), not MsgData_stStoreItemInfo. Each
            // element is therefore two Int32 values rather than an Int32 and a UInt32.
            items = new List<MsgData_sItemInfo>();
            for (int i = 0; i < count; ++i) {
                MsgData_sItemInfo data = new MsgData_sItemInfo();
                data.unpack( readBuf );
                items.Add(data);
            }
         }

    }// class 
} // namespace
