/*
 * Defines the mailbox messages: page, body and delete requests, an item-claim request, and sending
 * a private mail, plus the server records returned for them. Request types override pack and write
 * their fields into a NetWriteBuf. Reply types override unpack and read the same fields, in
 * declaration order, from a NetReadBuf. MsgData_sMailPage nests MsgData_stMailItem records, which
 * in turn nest MsgData_sAwardItem records. A single reader is therefore passed down two levels,
 * and each count must be read before the records it sizes.
 */
using System;
using System.Collections.Generic;

namespace RENNOTIA
{
   /// <summary>
   /// Two-byte page request. Both fields are unsigned bytes, so page ranges from 0 to 255.
   /// </summary>
   public class MsgData_cReqMailPage : MsgData
    {
	    public byte page;//第几页
	    public byte type;//邮件类型（0系统邮件，1私聊邮件）

	    // 无参构造函数
        public MsgData_cReqMailPage()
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
             // page is written before type, and the receiver reads them in that order.
             buf.writeUInt8(page);
             buf.writeUInt8(type);
             
              return buf.getBuf();
         }

    }// class 

   /// <summary>
   /// One mail header inside MsgData_sMailPage. Two strings make its length variable, and a
   /// byte-counted list of award items follows them.
   /// </summary>
   public class MsgData_stMailItem : MsgData
    {
	    public Int32 id;
	    public uint ctime;
	    public byte flag;//1为邮拖来签收
	    public Int32 senderid;
	    public string sender;
	    public string title;
	    public byte count;//行囊数量
	    public List<MsgData_sAwardItem> items;//行囊物品

	    // 无参构造函数
        public MsgData_stMailItem()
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
			// The fixed-width fields come first, then the two strings. Their encoded lengths
			// decide where count and the item list begin.
			readBuf.readInt32(out id);
			readBuf.readUInt32(out ctime);
			readBuf.readUInt8(out flag);
			readBuf.readInt32(out senderid);
			readBuf.readString(out sender);
			readBuf.readString(out title);
            // count is a byte, so at most 255 MsgData_sAwardItem entries follow. Each entry is
            // parsed from the same readBuf right after the title.
            readBuf.readUInt8(out count);
            items = new List<MsgData_sAwardItem>();
            for (int i = 0; i < count; ++i) {
                MsgData_sAwardItem data = new MsgData_sAwardItem();
                data.unpack( readBuf );
                items.Add(data);
            }
         }

    }// class 

   /// <summary>
   /// A page of mail headers. totalcnt and newcnt are informational, and only cnt controls how many
   /// MsgData_stMailItem records are parsed.
   /// </summary>
   public class MsgData_sMailPage : MsgData
    {
	    public byte page;
	    public ushort totalcnt;//系统+私聊
	    public byte newcnt;//未读系统+私聊 未签收同理（只报未读）
	    public byte cnt;
        public List<MsgData_stMailItem> items;

	    // 无参构造函数
        public MsgData_sMailPage()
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
            readBuf.readUInt8(out page);
            readBuf.readUInt16(out totalcnt);
            readBuf.readUInt8(out newcnt);
            // cnt is read last in the header, so the loop starts right after it. For example,
            // totalcnt = 40 with cnt = 10 parses ten records, not forty.
            readBuf.readUInt8(out cnt);
            items = new List<MsgData_stMailItem>();
            // Each record reads its own nested award list before the next record starts. A length
            // mismatch in any earlier mail therefore misaligns every later one.
            for (int i = 0; i < cnt; ++i) {
                MsgData_stMailItem data = new MsgData_stMailItem();
                data.unpack( readBuf );
                items.Add(data);
            }
         }

    }// class 

   /// <summary>
   /// Requests the body of one mail by its Int32 id. The body comes back separately in
   /// MsgData_sMailBody.
   /// </summary>
   public class MsgData_cReqMailBody : MsgData
    {
	    public Int32 id;

	    // 无参构造函数
        public MsgData_cReqMailBody()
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
             buf.writeInt32(id);
             
              return buf.getBuf();
         }

    }// class 

   /// <summary>
   /// Body reply: the Int32 id followed by a variable-length string.
   /// </summary>
   public class MsgData_sMailBody : MsgData
    {
	    public Int32 id;
	    public string body;

	    // 无参构造函数
        public MsgData_sMailBody()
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
			readBuf.readInt32(out id);
			readBuf.readString(out body);
         }

    }// class 

   /// <summary>
   /// Claim reply for one mail: the id, a flag byte, and a byte-counted list of MsgData_sAwardItem.
   /// </summary>
   public class MsgData_sGetItem : MsgData
    {
	    public Int32 id;
	    public byte flag;
        public byte count;
        public List<MsgData_sAwardItem> items;

	    // 无参构造函数
        public MsgData_sGetItem()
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
			readBuf.readInt32(out id);
			readBuf.readUInt8(out flag);
            readBuf.readUInt8(out count);
            // The list is rebuilt on every unpack, so after unpacking its Count equals count.
            items = new List<MsgData_sAwardItem>();
            for (int i = 0; i < count; ++i) {
                MsgData_sAwardItem data = new MsgData_sAwardItem();
                data.unpack( readBuf );
                items.Add(data);
            }
         }

    }// class 

   /// <summary>
   /// Delete request for several mails. The wire carries a byte count followed by that many Int32
   /// ids.
   /// </summary>
   public class MsgData_cReqDeleteMail : MsgData
    {
	    public byte count;
        public List<Int32> szId;

	    // 无参构造函数
        public MsgData_cReqDeleteMail()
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
             // count, not szId.Count, decides how many ids are written. szId must hold at least
             // count entries. Any entries beyond count are not sent.
             buf.writeUInt8(count);
            // Example: count = 2 and szId = [7, 9, 11] write the byte 2, then the Int32 values 7
            // and 9.
            for (int i = 0; i < count; ++i) {
               buf.writeInt32(szId[i]);
            }
             
              return buf.getBuf();
         }

    }// class 

   /// <summary>
   /// Delete reply. It has a signed result byte, then a byte count and that many Int32 ids read
   /// back into szId.
   /// </summary>
   public class MsgData_sDeleteMail : MsgData
    {
	    public sbyte result;//0为成功
	    public byte count;
        public List<Int32> szId;

	    // 无参构造函数
        public MsgData_sDeleteMail()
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
			readBuf.readInt8(out result);
            readBuf.readUInt8(out count);
            // The ids are plain Int32 values read one after another, not nested records. With
            // count = 0 the list stays empty.
            szId = new List<Int32>();
            for (int i = 0; i < count; ++i) {
                Int32 temp;
                readBuf.readInt32(out temp);
                szId.Add(temp);
            }
         }

    }// class 

   /// <summary>
   /// Mailbox totals: a ushort total followed by a one-byte new-mail count, three bytes in all.
   /// </summary>
   public class MsgData_sTotalCount : MsgData
    {
	    public ushort totalCnt;
	    public byte newcnt;

	    // 无参构造函数
        public MsgData_sTotalCount()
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
            // totalCnt is two bytes wide, and newcnt is a single byte read right after it.
            readBuf.readUInt16(out totalCnt);
			readBuf.readUInt8(out newcnt);
         }

    }// class 

   /// <summary>
   /// Claim request for one mail id, written as an Int32.
   /// </summary>
   public class MsgData_cReqGetItem : MsgData
    {
	    public Int32 id;

	    // 无参构造函数
        public MsgData_cReqGetItem()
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
             buf.writeInt32(id);
             
              return buf.getBuf();
         }

    }// class 

   /// <summary>
   /// Private-mail request: an Int32 receiver id followed by four strings, which makes the payload
   /// variable-length.
   /// </summary>
   public class MsgData_cSendPrivateMail : MsgData
    {
	    public Int32 reciverid;
	    public string recivername;
	    public string sender;
	    public string title;
	    public string body;

	    // 无参构造函数
        public MsgData_cSendPrivateMail()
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
             // The receiver parses the four strings in this exact order, so swapping title and
             // body on either side would swap their contents.
             buf.writeInt32(reciverid);
			 buf.writeString(recivername);
			 buf.writeString(sender);
			 buf.writeString(title);
			 buf.writeString(body);
             
              return buf.getBuf();
         }

    }// class 

   /// <summary>
   /// Reply to MsgData_cSendPrivateMail, carrying only a signed result byte.
   /// </summary>
   public class MsgData_sSendPrivateMailReturn : MsgData
    {
	    public sbyte ret;

	    // 无参构造函数
        public MsgData_sSendPrivateMailReturn()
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
			readBuf.readInt8(out ret);
         }

    }// class 
} // namespace
