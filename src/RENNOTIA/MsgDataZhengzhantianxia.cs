/*
 * Defines request and reply records for several challenge modes (Zhengzhantianxia, Baguazhen,
 * Nanmanruqin, Wangzhebaye, Richangfuben) and for DuoBao target lookup. Request types override
 * pack and append their fields to a NetWriteBuf in declaration order. Reply and element types
 * override unpack and read the same order back from a NetReadBuf. The list replies read a count
 * first and then loop over that many values or nested records, all drawn from the same reader.
 * Field widths vary between byte, sbyte and Int32 from record to record, and they must match the
 * sender's exactly for the fields that follow to line up.
 */
using System.Collections.Generic;

namespace RENNOTIA
{
   /// <summary>
   /// Challenge request with two Int32 values: actid then mapid. The reply,
   /// MsgData_sZhengzhantianxiaChallengeResult, echoes both after a result byte.
   /// </summary>
   public class MsgData_cReqZhengzhantianxia : MsgData
    {
	    public int actid;
	    public int mapid;

	    // 无参构造函数
        public MsgData_cReqZhengzhantianxia()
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
             // The write order is the wire order. The receiver reads actid from the first four
             // bytes and mapid from the next four.
             buf.writeInt32(actid);
             buf.writeInt32(mapid);
             
              return buf.getBuf();
         }

    }// class 

   /// <summary>
   /// Challenge reply with a fixed nine-byte layout: one unsigned result byte, then actid and mapid
   /// as Int32 values.
   /// </summary>
   public class MsgData_sZhengzhantianxiaChallengeResult : MsgData
    {
	    public byte result;
	    public int actid;
	    public int mapid;

	    // 无参构造函数
        public MsgData_sZhengzhantianxiaChallengeResult()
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
			// result is read with readUInt8, so it is one byte wide. actid starts at the second
			// byte.
			readBuf.readUInt8(out result);
			readBuf.readInt32(out actid);
			readBuf.readInt32(out mapid);
         }

    }// class 

   /// <summary>
   /// Eight Int32 counters: four current counters followed by their four _total counterparts, in
   /// the same mode order.
   /// </summary>
   public class MsgData_sZhengzhantianxiaData : MsgData
    {
	    public int gongchenglueditimes;
	    public int taofaqunxiongtimes;
	    public int yuanzhengliaodongtimes;
	    public int jiguanmizhentimes;
	    public int gongchenglueditimes_total;
	    public int taofaqunxiongtimes_total;
	    public int yuanzhengliaodongtimes_total;
	    public int jiguanmizhentimes_total;

	    // 无参构造函数
        public MsgData_sZhengzhantianxiaData()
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
            // The four current counters are read first, then the four totals in the same sequence.
            // Interleaving them would pair each counter with the wrong total.
            readBuf.readInt32(out gongchenglueditimes);
            readBuf.readInt32(out taofaqunxiongtimes);
            readBuf.readInt32(out yuanzhengliaodongtimes);
            readBuf.readInt32(out jiguanmizhentimes);
			readBuf.readInt32(out gongchenglueditimes_total);
			readBuf.readInt32(out taofaqunxiongtimes_total);
			readBuf.readInt32(out yuanzhengliaodongtimes_total);
			readBuf.readInt32(out jiguanmizhentimes_total);
         }

    }// class 

   /// <summary>
   /// Same two-Int32 layout as MsgData_cReqZhengzhantianxia, sent for the Baguazhen challenge.
   /// </summary>
   public class MsgData_cReqBaguazhenChallenge : MsgData
    {
	    public int actid;
	    public int mapid;

	    // 无参构造函数
        public MsgData_cReqBaguazhenChallenge()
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
             // actid is written before mapid, matching the order in which
             // MsgData_sBaguazhenChallenge echoes them.
             buf.writeInt32(actid);
             buf.writeInt32(mapid);
             
              return buf.getBuf();
         }

    }// class 

   /// <summary>
   /// Reply that echoes the request: a result byte, then actid and mapid as Int32 values.
   /// </summary>
   public class MsgData_sBaguazhenChallenge : MsgData
    {
        public byte result;    //结果(0表示成功，1扣卡失败，2卡不满足)
	    public int actid;
	    public int mapid;

	    // 无参构造函数
        public MsgData_sBaguazhenChallenge()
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
            // Only result is a single byte here. Reading it as Int32 would swallow the first three
            // bytes of actid.
            readBuf.readUInt8(out result);
			readBuf.readInt32(out actid);
			readBuf.readInt32(out mapid);
         }

    }// class 

   /// <summary>
   /// Four Int32 counters read in a fixed order: fengtimes, huotimes, leitimes, bingtimes.
   /// </summary>
   public class MsgData_sBaguazhenData : MsgData
    {
	    public int fengtimes;
	    public int huotimes;
	    public int leitimes;
	    public int bingtimes;

	    // 无参构造函数
        public MsgData_sBaguazhenData()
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
			// There is no count prefix, so the record is exactly four Int32 values. Adding a field
			// on one side only would misalign whatever follows this record in the buffer.
			readBuf.readInt32(out fengtimes);
			readBuf.readInt32(out huotimes);
			readBuf.readInt32(out leitimes);
			readBuf.readInt32(out bingtimes);
         }

    }// class 

   /// <summary>
   /// Challenge request carrying only mapid, with no actid, unlike the Zhengzhantianxia and
   /// Baguazhen requests.
   /// </summary>
   public class MsgData_cNanmanruqinChallenge : MsgData
    {
	    public int mapid;

	    // 无参构造函数
        public MsgData_cNanmanruqinChallenge()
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
             // The whole payload is this one Int32.
             buf.writeInt32(mapid);
             
              return buf.getBuf();
         }

    }// class 

   /// <summary>
   /// Award request made of two unsigned bytes. waveno therefore ranges from 0 to 255.
   /// </summary>
   public class MsgData_cReqNanmanruqinAward : MsgData
    {
	    public byte iswin;//0-失败，1-成功
	    public byte waveno;//波数

	    // 无参构造函数
        public MsgData_cReqNanmanruqinAward()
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
             // iswin is written before waveno. MsgData_sNanmanruqinAward later returns waveno as
             // its first byte.
             buf.writeUInt8(iswin);
             buf.writeUInt8(waveno);
             
              return buf.getBuf();
         }

    }// class 

   /// <summary>
   /// Two Int32 counters, times then buytimes, with no count prefix.
   /// </summary>
   public class MsgData_sNanmanruqinData : MsgData
    {
	    public int times;
	    public int buytimes;

	    // 无参构造函数
        public MsgData_sNanmanruqinData()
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
			readBuf.readInt32(out times);
			readBuf.readInt32(out buytimes);
         }

    }// class 

   /// <summary>
   /// Challenge reply consisting of one unsigned result byte.
   /// </summary>
   public class MsgData_sNanmanruqinChallenge : MsgData
    {
	    public byte result;//0-成功，1-扣卡失败，2-等级不足，3-卡不满足，4次数不足

	    // 无参构造函数
        public MsgData_sNanmanruqinChallenge()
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
			readBuf.readUInt8(out result);
         }

    }// class 

   /// <summary>
   /// Award reply: waveno, result, an Int32 count, and then count MsgData_sAwardItem records.
   /// </summary>
   public class MsgData_sNanmanruqinAward : MsgData
    {
	    public byte waveno;
	    public byte result;//0-成功，1-掉落的数量为0
	    public int count;
        public List<MsgData_sAwardItem> awardlist;

	    // 无参构造函数
        public MsgData_sNanmanruqinAward()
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
			readBuf.readUInt8(out waveno);
			readBuf.readUInt8(out result);
			// Unlike the byte counts in other lists, this count is an Int32. A value of zero or
			// below skips the loop and leaves awardlist empty.
			readBuf.readInt32(out count);
            // awardlist is rebuilt on each unpack. With count = 3, three award records are parsed
            // from readBuf in sequence.
            awardlist = new List<MsgData_sAwardItem>();
            for (int i = 0; i < count; ++i) {
                MsgData_sAwardItem data = new MsgData_sAwardItem();
                data.unpack( readBuf );
                awardlist.Add(data);
            }
         }

    }// class 

   /// <summary>
   /// Request with a single Int32 stateid.
   /// </summary>
   public class MsgData_cReqWangzhebayeChallengeList : MsgData
    {
	    public int stateid;//阶段id

	    // 无参构造函数
        public MsgData_cReqWangzhebayeChallengeList()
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
             buf.writeInt32(stateid);
             
              return buf.getBuf();
         }

    }// class 

   /// <summary>
   /// Reply carrying two independent lists, each with its own Int32 count: Int32 ids first, then
   /// signed-byte values.
   /// </summary>
   public class MsgData_sWangzhebayeChallengeList : MsgData
    {
	    public int count;
        public List<int> challengelist;
	    public int count2;
        public List<sbyte> haveChallenged;

	    // 无参构造函数
        public MsgData_sWangzhebayeChallengeList()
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
            // The first count sizes only challengelist, and its ids are four bytes each.
            readBuf.readInt32(out count);
            challengelist = new List<int>();
            for (int i = 0; i < count; ++i) {
                int temp;
                readBuf.readInt32(out temp);
                challengelist.Add(temp);
            }
			// count2 sits right after the last id, so it can only be located once all count ids
			// have been read. Example: count = 2 and count2 = 2 read an Int32 count, two Int32
			// ids, an Int32 count2, then two single bytes.
			readBuf.readInt32(out count2);
            haveChallenged = new List<sbyte>();
            for (int i = 0; i < count2; ++i) {
                sbyte temp;
                // Each haveChallenged entry is one signed byte read with readInt8, not a full
                // Int32.
                readBuf.readInt8(out temp);
                haveChallenged.Add(temp);
            }
         }

    }// class 

   /// <summary>
   /// Request for one challenge, sent as an Int32 challengeid.
   /// </summary>
   public class MsgData_cReqWangzhebaye : MsgData
    {
	    public int challengeid;

	    // 无参构造函数
        public MsgData_cReqWangzhebaye()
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
             buf.writeInt32(challengeid);
             
              return buf.getBuf();
         }

    }// class 

   /// <summary>
   /// Reply with an unsigned result byte followed by the Int32 challengeid.
   /// </summary>
   public class MsgData_sWangzhebayeChallengeResult : MsgData
    {
	    public byte result;//>=0成功
	    public int challengeid;

	    // 无参构造函数
        public MsgData_sWangzhebayeChallengeResult()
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
			readBuf.readUInt8(out result);
			readBuf.readInt32(out challengeid);
         }

    }// class 

   /// <summary>
   /// Unlike the other replies, this result is a full Int32 read with readInt32, so it occupies
   /// four bytes.
   /// </summary>
   public class MsgData_sWangzhebayeBuyTimes : MsgData
    {
	    public int result;

	    // 无参构造函数
        public MsgData_sWangzhebayeBuyTimes()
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
			readBuf.readInt32(out result);
         }

    }// class 

   /// <summary>
   /// Refresh request with a single Int32 stateid. The layout matches
   /// MsgData_cReqWangzhebayeChallengeList.
   /// </summary>
   public class MsgData_cReqWangzhebayeRefresh : MsgData
    {
	    public int stateid;

	    // 无参构造函数
        public MsgData_cReqWangzhebayeRefresh()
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
             buf.writeInt32(stateid);
             
              return buf.getBuf();
         }

    }// class 

   /// <summary>
   /// Refresh reply consisting of one unsigned result byte.
   /// </summary>
   public class MsgData_sWangzhebayeRefresh : MsgData
    {
	    public byte result;

	    // 无参构造函数
        public MsgData_sWangzhebayeRefresh()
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
			readBuf.readUInt8(out result);
         }

    }// class 

   /// <summary>
   /// Five Int32 values read in declaration order, with no count prefix.
   /// </summary>
   public class MsgData_sWangzhebayeData : MsgData
    {
	    public int times;//已挑战的次数
	    public int buytimes;
	    public int refreshtimes;
	    public int curindex;//刷新消息db索引
	    public int indexrefreshtime;//刷新消息db索引对应的刷新时间

	    // 无参构造函数
        public MsgData_sWangzhebayeData()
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
			// buytimes and refreshtimes are read between times and curindex. Their positions are
			// fixed by this sequence, not by the field names.
			readBuf.readInt32(out times);
			readBuf.readInt32(out buytimes);
			readBuf.readInt32(out refreshtimes);
			readBuf.readInt32(out curindex);
			readBuf.readInt32(out indexrefreshtime);
         }

    }// class 

   /// <summary>
   /// Element of MsgData_sWangzhebayeRefreshMsg. The leading string makes its size variable.
   /// </summary>
   public class MsgData_stWangzhebayeRefreshMsg : MsgData
    {
	    public string actorname;
	    public byte stateid;//阶段id
	    public int challengeid;

	    // 无参构造函数
        public MsgData_stWangzhebayeRefreshMsg()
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
			// The string comes first, so stateid and challengeid are found only after the string
			// has been read. stateid is a single byte here, while the requests send stateid as an
			// Int32.
			readBuf.readString(out actorname);
			readBuf.readUInt8(out stateid);
			readBuf.readInt32(out challengeid);
         }

    }// class 

   /// <summary>
   /// List of refresh messages, prefixed by a byte count, so it holds at most 255 records.
   /// </summary>
   public class MsgData_sWangzhebayeRefreshMsg : MsgData
    {
	    public byte count;
        public List<MsgData_stWangzhebayeRefreshMsg> msglist;

	    // 无参构造函数
        public MsgData_sWangzhebayeRefreshMsg()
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
            // Each MsgData_stWangzhebayeRefreshMsg consumes its own string and fixed fields before
            // the next one. With count = 0, msglist is empty.
            readBuf.readUInt8(out count);
            msglist = new List<MsgData_stWangzhebayeRefreshMsg>();
            for (int i = 0; i < count; ++i) {
                MsgData_stWangzhebayeRefreshMsg data = new MsgData_stWangzhebayeRefreshMsg();
                data.unpack( readBuf );
                msglist.Add(data);
            }
         }

    }// class 

   /// <summary>
   /// A single Int32-counted list of Int32 challenge ids.
   /// </summary>
   public class MsgData_sRichangfubenChallengeList : MsgData
    {
	    public int count;
        public List<int> challengelist;

	    // 无参构造函数
        public MsgData_sRichangfubenChallengeList()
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
            // count is an Int32, so zero or a negative value leaves challengelist empty. Otherwise
            // exactly count four-byte ids are read.
            readBuf.readInt32(out count);
            challengelist = new List<int>();
            for (int i = 0; i < count; ++i) {
                int temp;
                readBuf.readInt32(out temp);
                challengelist.Add(temp);
            }
         }

    }// class 

   /// <summary>
   /// Request for one challenge, sent as an Int32 challengeid.
   /// </summary>
   public class MsgData_cReqRichangfuben : MsgData
    {
	    public int challengeid;

	    // 无参构造函数
        public MsgData_cReqRichangfuben()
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
             buf.writeInt32(challengeid);
             
              return buf.getBuf();
         }

    }// class 

   /// <summary>
   /// Reply with an unsigned result byte followed by the Int32 challengeid.
   /// </summary>
   public class MsgData_sRichangfubenChallengeResult : MsgData
    {
	    public byte result;//>=0成功
	    public int challengeid;

	    // 无参构造函数
        public MsgData_sRichangfubenChallengeResult()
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
			readBuf.readUInt8(out result);
			readBuf.readInt32(out challengeid);
         }

    }// class 

   /// <summary>
   /// Refresh reply consisting of one unsigned result byte.
   /// </summary>
   public class MsgData_sRichangfubenRefresh : MsgData
    {
	    public byte result;

	    // 无参构造函数
        public MsgData_sRichangfubenRefresh()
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
			readBuf.readUInt8(out result);
         }

    }// class 

   /// <summary>
   /// Two Int32 values, times then refreshtimes, with no count prefix.
   /// </summary>
   public class MsgData_sRichangfubenData : MsgData
    {
	    public int times;//已挑战的次数
	    public int refreshtimes;

	    // 无参构造函数
        public MsgData_sRichangfubenData()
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
			readBuf.readInt32(out times);
			readBuf.readInt32(out refreshtimes);
         }

    }// class 

   /// <summary>
   /// Lookup request carrying only an Int32 itemid.
   /// </summary>
   public class MsgData_cReqDuoBaoTarget : MsgData
    {
	    public int itemid;

	    // 无参构造函数
        public MsgData_cReqDuoBaoTarget()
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
             buf.writeInt32(itemid);
             
              return buf.getBuf();
         }

    }// class 

   /// <summary>
   /// Target record: an Int32 actorid, a variable-length name, a signed-byte level, and an Int32
   /// power.
   /// </summary>
   public class MsgData_stDuoBaoTargetInfo : MsgData
    {
	    public int actorid;
	    public string name;
	    public sbyte level;
	    public int power;

	    // 无参构造函数
        public MsgData_stDuoBaoTargetInfo()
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
			readBuf.readString(out name);
			// level is read as a single signed byte, so only values from -128 to 127 fit. power
			// starts at the next byte.
			readBuf.readInt8(out level);
			readBuf.readInt32(out power);
         }

    }// class 
} // namespace
