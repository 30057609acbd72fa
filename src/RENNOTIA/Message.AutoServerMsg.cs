/*
 * Holds the message bodies exchanged with the server for beauty raids and travel, team rooms,
 * league matches, rankings, a turntable and team-boss rooms, each derived from MsgData. Types that
 * are received override unpack. The byte-array overload wraps the given bytes in a NetReadBuf and
 * passes it to the NetReadBuf overload, which reads the fields strictly in declaration order.
 * Types that are sent override pack. The parameterless overload creates a NetWriteBuf, and the
 * buffer overload appends the fields in order and returns buf.getBuf(). A repeated section is a
 * count followed by that many elements, and each nested element reads from or writes to its
 * parent's buffer, so one position advances through the whole message.
 */
using System.Collections.Generic;

namespace RENNOTIA
{
    //服务器发送：发送美人擂台战报
    public class MsgData_StBeautyRobData : MsgData
    {
        /// <summary>
        /// The wire order of the fields below matches the reads in unpack, not any grouping of
        /// meaning. Reordering these declarations is harmless, but reordering the reads is not.
        /// </summary>
        public uint robtime;///<对方抢夺此美人的时间
        public uint actorid;///<对方角色的ID
        public string name;///<对方角色的名字
        public uint beautyid;///<抢夺的美人ID
        public uint starttime;///<对方抢夺此美人的时间
        public byte timetype;///<对方抢夺此美人的出征时间类型
        public uint power;///<出战的队伍实力值
        public byte pos1;///<出征队伍的美人1位置ID
        public byte pos2;///<出征队伍的美人2位置ID
        public byte pos3;///<出征队伍的美人3位置ID

        public MsgData_StBeautyRobData()
        {
        }

        /// <summary>
        /// Builds a reader from the bytes, index and len it receives and delegates to the
        /// NetReadBuf overload. The same decoding then serves a standalone message and an element
        /// inside MsgData_sBeautyRobList.
        /// </summary>
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }

        /// <summary>
        /// Reads ten fields in a fixed order. The fixed-width part is 4+4+4+4+1+4+1+1+1 = 24 bytes,
        /// plus whatever readString consumes for name. Because name comes third, a change in how
        /// strings are read moves every field after it.
        /// </summary>
        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt32(out robtime);
            readBuf.readUInt32(out actorid);
            readBuf.readString(out name);
            readBuf.readUInt32(out beautyid);
            readBuf.readUInt32(out starttime);
            readBuf.readUInt8(out timetype);
            readBuf.readUInt32(out power);
            readBuf.readUInt8(out pos1);
            readBuf.readUInt8(out pos2);
            readBuf.readUInt8(out pos3);
        }
    }
    //服务器返回：发送美人擂台战报
    public class MsgData_sBeautyRobList : MsgData
    {
        /// <summary>
        /// The count is 16-bit, so one list carries at most 65535 records.
        /// </summary>
        public ushort count;///<总数量
        public List<MsgData_StBeautyRobData> items;///<发送美人擂台战报

        public MsgData_sBeautyRobList()
        {
        }

        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }

        /// <summary>
        /// Reads the count, then decodes that many records from the same reader. Each record's
        /// unpack advances the shared position, so records sit end to end with no separators. items
        /// is replaced by a new list on every call, so decoding twice does not pile up entries, and
        /// a count of 0 gives an empty list rather than null.
        /// </summary>
        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt16(out count);
            items = new List<MsgData_StBeautyRobData>();
            for (int i = 0; i < count; i++)
            {
                MsgData_StBeautyRobData item = new MsgData_StBeautyRobData();
                item.unpack(readBuf);
                items.Add(item);
            }
        }
    }
    //请求：选择美人出征
    public class MsgData_cSelectBeautyTravel : MsgData
    {
        /// <summary>
        /// timetype decides how many position slots the server uses, according to the comment on
        /// pos1. The encoder writes all three slots anyway.
        /// </summary>
        public byte timetype;///<出征时间类型
        public uint beautyid;///<出征美人ID
        public byte pos1;///<出征美人位置1：如果出征类型是10分钟的，那么就只填这个位置，如果是30分钟的，就再填两个
        public byte pos2;///<出征美人位置2：需要3个人出征的时候填
        public byte pos3;///<出征美人位置3：需要3个人出征的时候填

        public MsgData_cSelectBeautyTravel()
        {
        }

        public override byte[] pack()
        {
            NetWriteBuf buf = new NetWriteBuf();
            return pack(buf);
        }

        /// <summary>
        /// Always writes 8 bytes: timetype (1), beautyid (4), then pos1, pos2 and pos3 (1 each).
        /// Slots the chosen time type does not need still go out, holding their current value,
        /// which is 0 for a new instance.
        /// </summary>
        public override byte[] pack(NetWriteBuf buf)
        {
            buf.writeUInt8(timetype);
            buf.writeUInt32(beautyid);
            buf.writeUInt8(pos1);
            buf.writeUInt8(pos2);
            buf.writeUInt8(pos3);
            return buf.getBuf();
        }
    }
    //服务器发送：选择美人出征返回
    public class MsgData_sSelectBeautyTravelResult : MsgData
    {
        /// 1-- 成功
        public sbyte result;

        public MsgData_sSelectBeautyTravelResult()
        {
        }

        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }

        /// <summary>
        /// result is read as a signed byte, so negative codes decode as negative numbers rather
        /// than as values above 127.
        /// </summary>
        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readInt8(out result);
        }
    }


    //请求：获取出征美人历练奖励
    public class MsgData_cGetBeautyTravelPrize : MsgData
    {
        public uint beautyid;///<出征美人ID

        public MsgData_cGetBeautyTravelPrize()
        {
        }

        public override byte[] pack()
        {
            NetWriteBuf buf = new NetWriteBuf();
            return pack(buf);
        }

        /// <summary>
        /// The body is exactly the 4-byte beautyid, so the server sees nothing else for this
        /// request.
        /// </summary>
        public override byte[] pack(NetWriteBuf buf)
        {
            buf.writeUInt32(beautyid);
            return buf.getBuf();
        }
    }

    //服务器发送：获取出征奖励结果返回
    public class MsgData_sBeautyTravelPrizeResult : MsgData
    {
        public sbyte result;///<返回结果1-- 成功; -1 -- 美人id非法（没有这个美人); -2 -- 奖励不存在; -3 -- 战斗ID不正确;
        public ushort count;///<收到的奖励数量
        public List<MsgData_sAwardItem> items;///<详情类

        public MsgData_sBeautyTravelPrizeResult()
        {
        }

        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }

        /// <summary>
        /// Reads the signed result, the 16-bit count and then count award items from the shared
        /// reader. The award list is read whatever result says, so even a failing reply must carry
        /// a count, for example 0, or the decoding falls out of step.
        /// </summary>
        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readInt8(out result);
            readBuf.readUInt16(out count);
            items = new List<MsgData_sAwardItem>();
            for (int i = 0; i < count; i++)
            {
                MsgData_sAwardItem item = new MsgData_sAwardItem();
                item.unpack(readBuf);
                items.Add(item);
            }
        }
    }


    //请求：获取美人抢夺奖励
    public class MsgData_cGetBeautyRobPrize : MsgData
    {
        /// <summary>
        /// actorid is written first and beautyid second. The server reads them by position, so
        /// swapping the two assignments at the call site swaps their meaning.
        /// </summary>
        public uint actorid;// 对方角色的ID
        public uint beautyid;///<出征美人ID

        public MsgData_cGetBeautyRobPrize()
        {
        }

        public override byte[] pack()
        {
            NetWriteBuf buf = new NetWriteBuf();
            return pack(buf);
        }

        /// <summary>
        /// Writes two 4-byte values, 8 bytes in all, in the order actorid then beautyid.
        /// </summary>
        public override byte[] pack(NetWriteBuf buf)
        {
            buf.writeUInt32(actorid);
            buf.writeUInt32(beautyid);
            return buf.getBuf();
        }
    }
    //服务器发送：获取抢夺奖励结果返回
    public class MsgData_sGetBeautyRobPrizeResult : MsgData
    {
        public sbyte result;///<返回结果1-- 成功; -1 -- 美人id非法（没有这个美人); -2 -- 奖励不存在; -3 -- 战斗ID不正确;
        public ushort count;///<收到的奖励数量
        public List<MsgData_sAwardItem> items;///<详情类

        public MsgData_sGetBeautyRobPrizeResult()
        {
        }

        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }

        /// <summary>
        /// The layout matches MsgData_sBeautyTravelPrizeResult byte for byte: a signed result, a
        /// 16-bit count, then the awards. Both types decode the same bytes in the same way.
        /// </summary>
        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readInt8(out result);
            readBuf.readUInt16(out count);
            items = new List<MsgData_sAwardItem>();
            for (int i = 0; i < count; i++)
            {
                MsgData_sAwardItem item = new MsgData_sAwardItem();
                item.unpack(readBuf);
                items.Add(item);
            }
        }
    }

    //请求：设置美人争霸上一次阵容
    public class MsgData_cSetBeautyRobTeamInfo : MsgData
    {
        //默认为0，只有在战斗结束后切换下一场战斗时，设置为1
        public byte type;
        public uint beautyid;
        /// <summary>
        /// cnt, not items.Count, sets how many entries are sent, so the two must be kept in step by
        /// the caller.
        /// </summary>
        public byte cnt;///<发送美人
        public List<byte> items;///<详情类

        public MsgData_cSetBeautyRobTeamInfo()
        {
        }

        public override byte[] pack()
        {
            NetWriteBuf buf = new NetWriteBuf();
            return pack(buf);
        }

        /// <summary>
        /// Writes type, beautyid and cnt, then cnt single bytes from items. If items holds fewer
        /// than cnt entries, the List indexer throws ArgumentOutOfRangeException, and entries past
        /// cnt are silently left out. For example, cnt = 3 gives 1 + 4 + 1 + 3 = 9 bytes.
        /// </summary>
        public override byte[] pack(NetWriteBuf buf)
        {
            buf.writeUInt8(type);
            buf.writeUInt32(beautyid);
            buf.writeUInt8(cnt);
            for (int i = 0; i < cnt; i++)
            {
                buf.writeUInt8(items[i]);
            }
            return buf.getBuf();
        }
    }

    //服务器发送：设置美人争霸上一次阵容结果返回
    public class MsgData_sSetBeautyRobTeamResult : MsgData
    {
        //返回结果: 1 -- 成功; -1 -- 被抢夺的美人id非法（没有这个美人);
        public sbyte result;

        public MsgData_sSetBeautyRobTeamResult()
        {
        }

        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }

        public override void unpack(NetReadBuf readBuf)
        {
            // A single signed byte carries the result code, so the -1 case decodes as a negative
            // value.
            readBuf.readInt8(out result);
        }
    }

    //请求：创建房间
    public class MsgData_cReqCreateTeam : MsgData
    {
        public uint nindex;///<房间ID
        /// <summary>
        /// teaminfo is encoded by its own pack into this message's buffer, so its layout follows
        /// directly after nindex.
        /// </summary>
        public MsgData_TeamItem teaminfo;///<创建房间请求

        public MsgData_cReqCreateTeam()
        {
        }

        public override byte[] pack()
        {
            NetWriteBuf buf = new NetWriteBuf();
            return pack(buf);
        }

        /// <summary>
        /// Writes nindex, then lets teaminfo append its fields to the same buffer. The return value
        /// of the nested pack is ignored, because the bytes already sit in buf. teaminfo must be
        /// assigned before packing, or the call throws NullReferenceException.
        /// </summary>
        public override byte[] pack(NetWriteBuf buf)
        {
            buf.writeUInt32(nindex);
            teaminfo.pack(buf);
            return buf.getBuf();
        }
    }
    //服务器发送：创建房间返回
    public class MsgData_sCreateTeam : MsgData
    {
        public uint nindex;///<序列号

        public MsgData_sCreateTeam()
        {
        }

        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }

        public override void unpack(NetReadBuf readBuf)
        {
            // The reply is just the 4-byte index.
            readBuf.readUInt32(out nindex);
        }
    }
    /// <summary>
    /// A list element decoded by MsgData_sGetLiansaistep1 from the parent's reader. It has no count
    /// of its own, and its size is the string tarname plus one byte for iswin.
    /// </summary>
    public class MsgData_Notice : MsgData
    {
        public string tarname;///<对手名字
        public byte iswin;///<是否胜利

        public MsgData_Notice()
        {
        }

        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }

        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readString(out tarname);
            readBuf.readUInt8(out iswin);
        }
    }
    /// <summary>
    /// A fixed 9-byte element (1 + 4 + 4) decoded by MsgData_sLiansaiJuesaiInfo after its first
    /// list. Its size must stay fixed, or the parent misreads every later room.
    /// </summary>
    public class MsgData_Room : MsgData
    {
        public byte isGuest;///<是否是客场角色
        public uint zhichicount1;///<1队支持
        public uint zhichicount2;///<2队支持

        public MsgData_Room()
        {
        }

        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }

        /// <summary>
        /// isGuest is a single byte, and the two support counters that follow are 4 bytes each.
        /// </summary>
        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt8(out isGuest);
            readBuf.readUInt32(out zhichicount1);
            readBuf.readUInt32(out zhichicount2);
        }
    }
    //服务器发送：联赛初赛信息返回
    public class MsgData_sGetLiansaistep1 : MsgData
    {
        public byte issign;///<是否报名
        public byte step;///<当前分组步骤，目前1和2有用
        public byte isin16;///<是否在前16
        public ushort count;///<总数量
        public List<MsgData_Notice> Notices;///<详情类

        public MsgData_sGetLiansaistep1()
        {
        }

        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }

        /// <summary>
        /// Reads three one-byte flags, then a 16-bit count, then that many notices. Each notice
        /// consumes a string and a byte, so the notices differ in length and can only be walked in
        /// order.
        /// </summary>
        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt8(out issign);
            readBuf.readUInt8(out step);
            readBuf.readUInt8(out isin16);
            readBuf.readUInt16(out count);
            Notices = new List<MsgData_Notice>();
            for (int i = 0; i < count; i++)
            {
                MsgData_Notice item = new MsgData_Notice();
                item.unpack(readBuf);
                Notices.Add(item);
            }
        }
    }
    /// <summary>
    /// An element of MsgData_sLiansaiJuesaiInfo. sex is a signed byte, and name is read last, so 17
    /// fixed bytes (4+4+4+1+4) come before the string.
    /// </summary>
    public class MsgData_LiansaiJuesaiItem : MsgData
    {
        public uint actorid;///<ID
        public uint power;///<实力
        public uint wincount;///<胜场
        public sbyte sex;///<性别
        public uint level;///<等级
        public string name;///<名字

        public MsgData_LiansaiJuesaiItem()
        {
        }

        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }

        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt32(out actorid);
            readBuf.readUInt32(out power);
            readBuf.readUInt32(out wincount);
            readBuf.readInt8(out sex);
            readBuf.readUInt32(out level);
            readBuf.readString(out name);
        }
    }
    //服务器发送：联赛决赛信息返回
    public class MsgData_sLiansaiJuesaiInfo : MsgData
    {
        /// <summary>
        /// count is a byte, so at most 255 entries. rooms gets its own separate byte count,
        /// roomcount.
        /// </summary>
        public byte count;///<总数量
        //第1算，第2，3，4，5，6算，7 8算
        public List<MsgData_LiansaiJuesaiItem> Notices;///<详情类
        public byte roomcount;///<总数量
        public List<MsgData_Room> rooms;///<详情类

        public MsgData_sLiansaiJuesaiInfo()
        {
        }

        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }

        /// <summary>
        /// Decodes two count-prefixed lists back to back. roomcount is read only after all count
        /// items have been consumed, so any change to an item's layout shifts where roomcount is
        /// found. For example, count = 2 and roomcount = 1 take 1 byte, two items, 1 byte, then 9
        /// bytes for the room.
        /// </summary>
        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt8(out count);
            Notices = new List<MsgData_LiansaiJuesaiItem>();
            for (int i = 0; i < count; i++)
            {
                MsgData_LiansaiJuesaiItem item = new MsgData_LiansaiJuesaiItem();
                item.unpack(readBuf);
                Notices.Add(item);
            }
            readBuf.readUInt8(out roomcount);
            rooms = new List<MsgData_Room>();
            for (int i = 0; i < roomcount; i++)
            {
                MsgData_Room item = new MsgData_Room();
                item.unpack(readBuf);
                rooms.Add(item);
            }
        }
    }
    /// <summary>
    /// Always 9 bytes: isself (1), peiid (4), longtime (4). It is packed as an element of
    /// MsgData_cReqLiansaiJuesaiHuifangInfo, and it can also be packed alone through pack().
    /// </summary>
    public class MsgData_cReqLiansaiJuesaiHuifang : MsgData
    {
        public byte isself;///<是否查看自己的战报
        public uint peiid;///<无所谓
        public uint longtime;///<有效的fighttime

        public MsgData_cReqLiansaiJuesaiHuifang()
        {
        }

        public override byte[] pack()
        {
            NetWriteBuf buf = new NetWriteBuf();
            return pack(buf);
        }

        public override byte[] pack(NetWriteBuf buf)
        {
            buf.writeUInt8(isself);
            buf.writeUInt32(peiid);
            buf.writeUInt32(longtime);
            return buf.getBuf();
        }
    }
    public class MsgData_cReqLiansaiJuesaiHuifangInfo : MsgData
    {
        public byte count;///<查询多少个
        public List<MsgData_cReqLiansaiJuesaiHuifang> items;///<详情类

        public MsgData_cReqLiansaiJuesaiHuifangInfo()
        {
        }

        public override byte[] pack()
        {
            NetWriteBuf buf = new NetWriteBuf();
            return pack(buf);
        }

        /// <summary>
        /// Writes count, then lets each of the first count items append itself to the same buffer.
        /// items needs at least count entries, or the indexer throws.
        /// </summary>
        public override byte[] pack(NetWriteBuf buf)
        {
            buf.writeUInt8(count);
            for (int i = 0; i < count; i++)
            {
                MsgData_cReqLiansaiJuesaiHuifang msg = items[i];
                msg.pack(buf);
            }
            return buf.getBuf();
        }
    }
    /// <summary>
    /// Two sections, each with its own byte count: per-fight result bytes, then a list of
    /// replay-query groups, which are themselves count-prefixed.
    /// </summary>
    public class MsgData_cReqLiansaiJuesairesult : MsgData
    {
        public byte fightcount;
        public List<byte> iswins;///<快速发送
        public byte count;///<查询多少个
        public List<MsgData_cReqLiansaiJuesaiHuifangInfo> infos;///<详情类

        public MsgData_cReqLiansaiJuesairesult()
        {
        }

        public override byte[] pack()
        {
            NetWriteBuf buf = new NetWriteBuf();
            return pack(buf);
        }

        /// <summary>
        /// The sections nest, and every level writes into the one buffer. For example, fightcount =
        /// 2 with two iswins bytes and count = 1, holding one group of 2 entries, gives 1 + 2 + 1 +
        /// (1 + 2×9) = 23 bytes. iswins and infos must each hold at least as many entries as their
        /// counts.
        /// </summary>
        public override byte[] pack(NetWriteBuf buf)
        {
            buf.writeUInt8(fightcount);
            for (int i = 0; i < fightcount; i++)
            {
                buf.writeUInt8(iswins[i]);
            }
            buf.writeUInt8(count);
            for (int i = 0; i < count; i++)
            {
                MsgData_cReqLiansaiJuesaiHuifangInfo msg = infos[i];
                msg.pack(buf);
            }
            return buf.getBuf();
        }
    }
    public class MsgData_sLiansaiJuesaiCanFight : MsgData
    {
        public byte canin;///<1可以挑战；2已经挑战，不能挑战了。
        public uint tarid;///<对手ID

        public MsgData_sLiansaiJuesaiCanFight()
        {
        }

        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }

        /// <summary>
        /// A fixed 5-byte reply: canin (1) and tarid (4).
        /// </summary>
        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt8(out canin);
            readBuf.readUInt32(out tarid);
        }
    }


    /// <summary>
    /// A fixed 2-byte element written into the buffer of MsgData_cReqLiansaiJuesaiJincai. roomid
    /// here is a byte, while MsgData_cReqLiansaiJuesaiRoomInfo sends a 4-byte roomid.
    /// </summary>
    public class MsgData_LiansaiJuesaiJincaiItem : MsgData
    {
        public byte roomid;///<上面显示所有的房间，点击的准备投注的
        public byte whowin;///<押注1 或者 2

        public MsgData_LiansaiJuesaiJincaiItem()
        {
        }

        public override byte[] pack()
        {
            NetWriteBuf buf = new NetWriteBuf();
            return pack(buf);
        }

        public override byte[] pack(NetWriteBuf buf)
        {
            buf.writeUInt8(roomid);
            buf.writeUInt8(whowin);
            return buf.getBuf();
        }
    }
    //请求：联赛决赛竞猜
    public class MsgData_cReqLiansaiJuesaiJincai : MsgData
    {
        public byte count;///<查询多少个
        public List<MsgData_LiansaiJuesaiJincaiItem> jingcaiItem;///<详情类

        public MsgData_cReqLiansaiJuesaiJincai()
        {
        }

        public override byte[] pack()
        {
            NetWriteBuf buf = new NetWriteBuf();
            return pack(buf);
        }

        /// <summary>
        /// Writes count, then 2 bytes per item. For example, count = 3 gives 1 + 3×2 = 7 bytes.
        /// jingcaiItem must hold at least count entries.
        /// </summary>
        public override byte[] pack(NetWriteBuf buf)
        {
            buf.writeUInt8(count);
            for (int i = 0; i < count; i++)
            {
                MsgData_LiansaiJuesaiJincaiItem msg = jingcaiItem[i];
                msg.pack(buf);
            }
            return buf.getBuf();
        }
    }
    public class MsgData_cReqLiansaiJuesaiRoomInfo : MsgData
    {
        public uint roomid;///<房间ID

        public MsgData_cReqLiansaiJuesaiRoomInfo()
        {
        }

        public override byte[] pack()
        {
            NetWriteBuf buf = new NetWriteBuf();
            return pack(buf);
        }

        /// <summary>
        /// The body is the 4-byte roomid alone.
        /// </summary>
        public override byte[] pack(NetWriteBuf buf)
        {
            buf.writeUInt32(roomid);
            return buf.getBuf();
        }
    }
    /// <summary>
    /// A fixed 20-byte element made of five 4-byte fields. deadtime is the only signed one, so it
    /// can carry negative values.
    /// </summary>
    public class MsgData_LiansaiJuesaifightPetInfo : MsgData
    {
        //队伍位置---可能和上面的位置对应不上
        public uint teamid;
        public uint petid;///<id
        public uint level;///<等级
        public uint star;///<星級
        public int deadtime;///<死亡时间

        public MsgData_LiansaiJuesaifightPetInfo()
        {
        }

        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }

        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt32(out teamid);
            readBuf.readUInt32(out petid);
            readBuf.readUInt32(out level);
            readBuf.readUInt32(out star);
            readBuf.readInt32(out deadtime);
        }
    }
    //服务器发送：联赛决赛比赛信息返回
    public class MsgData_LiansaiJuesaifightInfo : MsgData
    {
        public byte whowin;///<谁胜利
        public uint power1;///<一方的实力
        public uint power2;///<二方的实力

        //队伍数量，胜利的队伍，最后排位都是从上到下面
        public byte count;///<1队数量
        public List<MsgData_LiansaiJuesaifightPetInfo> pets;///<详情类

        public MsgData_LiansaiJuesaifightInfo()
        {
        }

        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }

        /// <summary>
        /// Reads a 10-byte header (whowin 1, power1 4, power2 4, count 1), then count pet entries
        /// of 20 bytes each. For example, count = 3 takes 10 + 60 = 70 bytes.
        /// </summary>
        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt8(out whowin);
            readBuf.readUInt32(out power1);
            readBuf.readUInt32(out power2);
            readBuf.readUInt8(out count);
            pets = new List<MsgData_LiansaiJuesaifightPetInfo>();
            for (int i = 0; i < count; i++)
            {
                MsgData_LiansaiJuesaifightPetInfo item = new MsgData_LiansaiJuesaifightPetInfo();
                item.unpack(readBuf);
                pets.Add(item);
            }
        }
    }
    public class MsgData_sLiansaiJuesaiRoomInfo : MsgData
    {
        public byte count;///<房间数量
        public List<MsgData_LiansaiJuesaifightInfo> rooms;///<详情类

        public MsgData_sLiansaiJuesaiRoomInfo()
        {
        }

        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }

        /// <summary>
        /// Each room's own count decides how many pets it reads before the next room begins. Rooms
        /// therefore vary in size, and a room can be found only by decoding every room before it.
        /// </summary>
        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt8(out count);
            rooms = new List<MsgData_LiansaiJuesaifightInfo>();
            for (int i = 0; i < count; i++)
            {
                MsgData_LiansaiJuesaifightInfo item = new MsgData_LiansaiJuesaifightInfo();
                item.unpack(readBuf);
                rooms.Add(item);
            }
        }
    }
    /// <summary>
    /// A fixed 20-byte reply of five unsigned 4-byte counters and ids, read in declaration order.
    /// </summary>
    public class MsgData_sLiansaiMobaiInfo : MsgData
    {
        public uint actorid1;///<膜拜
        public uint actorid2;///<被膜拜
        public uint wincount;///<当前活动此人获胜的场数
        public uint bemobaicount;///<膜拜此人的总数
        public uint selfmobaicount;///<今天膜拜别人的次数

        public MsgData_sLiansaiMobaiInfo()
        {
        }

        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }

        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt32(out actorid1);
            readBuf.readUInt32(out actorid2);
            readBuf.readUInt32(out wincount);
            readBuf.readUInt32(out bemobaicount);
            readBuf.readUInt32(out selfmobaicount);
        }
    }
    /// <summary>
    /// A fixed 8-byte reply: actorid1, then wincount.
    /// </summary>
    public class MsgData_sLiansaiWinActor : MsgData
    {
        public uint actorid1;///<假如servetid等于0，没有获得胜利称号
        public uint wincount;///<当前活动此人获胜的场数

        public MsgData_sLiansaiWinActor()
        {
        }

        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }

        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt32(out actorid1);
            readBuf.readUInt32(out wincount);
        }
    }
    /// <summary>
    /// An element of MsgData_sZCJBInfo. The string name comes first and the 4-byte count second, so
    /// each element's size depends on the name.
    /// </summary>
    public class MsgData_ZCJBItem : MsgData
    {
        public string name;///<名字
        public uint count;///<数量

        public MsgData_ZCJBItem()
        {
        }

        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }

        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readString(out name);
            readBuf.readUInt32(out count);
        }
    }
    //服务器发送：真金榜单返回
    public class MsgData_sZCJBInfo : MsgData
    {
        public uint times;///<是否能领取
        public uint count;///<数量
        public List<MsgData_ZCJBItem> Infos;///<详情类

        public MsgData_sZCJBInfo()
        {
        }

        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }

        /// <summary>
        /// The list count here is a 4-byte uint, unlike the byte or 16-bit counts elsewhere.
        /// Comparing the int loop variable with it promotes both to long, and the list grows one
        /// item at a time.
        /// </summary>
        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt32(out times);
            readBuf.readUInt32(out count);
            Infos = new List<MsgData_ZCJBItem>();
            for (int i = 0; i < count; i++)
            {
                MsgData_ZCJBItem item = new MsgData_ZCJBItem();
                item.unpack(readBuf);
                Infos.Add(item);
            }
        }
    }
    //服务器发送：通知领取奖励返回
    public class MsgData_sZCJBAward : MsgData
    {
        public uint count;///<返回真金排名 大于0才能领取

        public MsgData_sZCJBAward()
        {
        }

        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }

        public override void unpack(NetReadBuf readBuf)
        {
            // The reply is a single 4-byte value.
            readBuf.readUInt32(out count);
        }
    }

    //客户端发送：请求战力排行详细信息
    public class MsgData_cPvpScoreRankInfo : MsgData
    {
        public MsgData_cPvpScoreRankInfo()
        {
        }

        public override byte[] pack()
        {
            NetWriteBuf buf = new NetWriteBuf();
            return pack(buf);
        }

        /// <summary>
        /// The request has no fields, so this writes nothing and returns buf.getBuf() unchanged.
        /// Called through pack(), the body is empty.
        /// </summary>
        public override byte[] pack(NetWriteBuf buf)
        {
            return buf.getBuf();
        }
    }

    //服务器返回：请求战斗力排行详细信息返回
    public class MsgData_sRetPvpScoreRankInfo : MsgData
    {
        public uint rank;///<当前排名 值为0表示当前未上榜
        public uint score;///<当前积分

        public MsgData_sRetPvpScoreRankInfo()
        {
        }

        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }

        /// <summary>
        /// A fixed 8-byte reply: rank, then score.
        /// </summary>
        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt32(out rank);
            readBuf.readUInt32(out score);
        }
    }
    //请求：查询队伍信息
    public class MsgData_cReqGetTeamInfoByIndex : MsgData
    {
        public uint nIndex;///<队伍ID

        public MsgData_cReqGetTeamInfoByIndex()
        {
        }

        public override byte[] pack()
        {
            NetWriteBuf buf = new NetWriteBuf();
            return pack(buf);
        }

        public override byte[] pack(NetWriteBuf buf)
        {
            buf.writeUInt32(nIndex);
            return buf.getBuf();
        }
    }//服务器发送：发送查询结果

    /// <summary>
    /// A fixed 20-byte reply. The three positions are 4-byte values here, while the beauty travel
    /// messages use single-byte positions.
    /// </summary>
    public class MsgData_sGetTeamInfoByIndex : MsgData
    {
        public uint nIndex;///<队伍ID
        public uint pos1;///<位置
        public uint pos2;///<位置
        public uint pos3;///<位置
        public uint power;///<总战斗力

        public MsgData_sGetTeamInfoByIndex()
        {
        }

        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }

        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt32(out nIndex);
            readBuf.readUInt32(out pos1);
            readBuf.readUInt32(out pos2);
            readBuf.readUInt32(out pos3);
            readBuf.readUInt32(out power);
        }
    }
    //服务器发送：转盘信息
    public class MsgData_sGetTurnTableInfo : MsgData
    {
        public uint onecost;///<单抽花费
        public uint morecost;///<五连抽花费
        public byte num;///<数量
        public List<ItemInfo> Iteminfos;///<详情类

        public MsgData_sGetTurnTableInfo()
        {
        }

        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }

        /// <summary>
        /// Reads the two 4-byte costs, then a one-byte num, so at most 255 entries. Each ItemInfo
        /// decodes itself from the shared reader.
        /// </summary>
        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt32(out onecost);
            readBuf.readUInt32(out morecost);
            readBuf.readUInt8(out num);

            Iteminfos = new List<ItemInfo>();
            for (int i = 0; i < num; i++)
            {
                ItemInfo roominfo = new ItemInfo();
                roominfo.unpack(readBuf);
                Iteminfos.Add(roominfo);
            }
        }
    }
    /// 抽取转盘
    public class MsgData_cReqGetTurnTable : MsgData
    {
        public byte ntype;///<ntype==0获取单次，==1获取五次
        public MsgData_cReqGetTurnTable()
        {
        }

        public override byte[] pack()
        {
            NetWriteBuf buf = new NetWriteBuf();
            return pack(buf);
        }

        /// <summary>
        /// The body is one byte, ntype.
        /// </summary>
        public override byte[] pack(NetWriteBuf buf)
        {
            buf.writeUInt8(ntype);
            return buf.getBuf();
        }
    }
    //服务器发送：抽取转盘返回
    public class MsgData_sGetTurnTable : MsgData
    {
        public byte num;///<数量
        public List<byte> indexs;///<抽中的位置列表

        public MsgData_sGetTurnTable()
        {
        }

        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }

        /// <summary>
        /// Reads num, then num single bytes, each read and added in order. A num of 0 leaves indexs
        /// empty rather than null.
        /// </summary>
        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt8(out num);
            indexs = new List<byte>();
            for (int i = 0; i < num; i++)
            {
                byte roominfo;
                readBuf.readUInt8(out roominfo);
                indexs.Add(roominfo);
            }
        }
    }
    //请求：打听地图房间数
    public class MsgData_cReqJoinDaTing : MsgData
    {
        public uint nMapID;///<地图ID

        public MsgData_cReqJoinDaTing()
        {
        }

        public override byte[] pack()
        {
            NetWriteBuf buf = new NetWriteBuf();
            return pack(buf);
        }

        /// <summary>
        /// The body is the 4-byte nMapID.
        /// </summary>
        public override byte[] pack(NetWriteBuf buf)
        {
            buf.writeUInt32(nMapID);
            return buf.getBuf();
        }
    }
    /// <summary>
    /// An element of MsgData_sJoinDaTing. Two strings sit back to back between the 4-byte Roomid
    /// and peoplecnt, so the fixed part is 8 bytes plus both strings.
    /// </summary>
    public class MsgData_RoomInfo : MsgData
    {
        public uint Roomid;///<房间ID
        public string name;///<队长名字
        public string guildname;///<公会名字
        public uint peoplecnt;///<人数

        public MsgData_RoomInfo()
        {
        }

        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }

        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt32(out Roomid);
            readBuf.readString(out name);
            readBuf.readString(out guildname);
            readBuf.readUInt32(out peoplecnt);
        }
    }
    //服务器发送：请求打听地图房间数返回
    public class MsgData_sJoinDaTing : MsgData
    {
        public uint count;///<数量
        public List<MsgData_RoomInfo> Infos;///<详情类

        public MsgData_sJoinDaTing()
        {
        }

        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }

        /// <summary>
        /// Reads a 4-byte count, then that many room entries, each advancing the shared reader past
        /// its two strings.
        /// </summary>
        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt32(out count);
            Infos = new List<MsgData_RoomInfo>();
            for (int i = 0; i < count; i++)
            {
                MsgData_RoomInfo item = new MsgData_RoomInfo();
                item.unpack(readBuf);
                Infos.Add(item);
            }
        }
    }
    //发送：请求队伍详情
    public class MsgData_cReqSetTeamInfoByTeamBoss : MsgData
    {
        public byte count;///<数量
        public List<uint> ids;///<宠物ID列表

        public MsgData_cReqSetTeamInfoByTeamBoss()
        {
        }

        public override byte[] pack()
        {
            NetWriteBuf buf = new NetWriteBuf();
            return pack(buf);
        }

        /// <summary>
        /// Writes a byte count, then that many 4-byte ids. For example, count = 2 gives 1 + 8 = 9
        /// bytes. ids must hold at least count entries.
        /// </summary>
        public override byte[] pack(NetWriteBuf buf)
        {
            buf.writeUInt8(count);
            for (int i = 0; i < count; i++)
            {
                buf.writeUInt32(ids[i]);
            }
            return buf.getBuf();
        }
    }

    //服务器发送：发送请求队伍详情
    public class MsgData_sSetTeamInfoByTeamBoss : MsgData
    {
        public byte count;///<数量
        public List<uint> ids;///<宠物ID列表

        public MsgData_sSetTeamInfoByTeamBoss()
        {
        }

        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }

        /// <summary>
        /// Reads the same layout the request writes: a byte count, then 4-byte ids. count = 0
        /// yields an empty list.
        /// </summary>
        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt8(out count);
            ids = new List<uint>();
            for (int i = 0; i < count; i++)
            {
                uint item;
                readBuf.readUInt32(out item);
                ids.Add(item);
            }
        }
    }
    //服务器发送：团队副本信息返回
    public class MsgData_sGetTeamBossInfo : MsgData
    {
        public uint tbcnt;
        public byte tbjoincnt;//参加团队活动的挑战记录
        public List<int> tbjoins;
        public byte tbfubencnt;
        public List<int> tbfubeninfos;
        public int tbbuytimes;//已购买次数

        public MsgData_sGetTeamBossInfo()
        {
        }

        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }

        /// <summary>
        /// The order is tbcnt (4), tbjoincnt (1) with n×4 bytes, tbfubencnt (1) with m×4 bytes,
        /// then tbbuytimes (4). For example, n = 2 and m = 1 take 4 + 1 + 8 + 1 + 4 + 4 = 22 bytes.
        /// tbbuytimes comes after both lists, so it is read correctly only if both counts match the
        /// data.
        /// </summary>
        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt32(out tbcnt);
            readBuf.readUInt8(out tbjoincnt);
            tbjoins = new List<int>();
            for (int i = 0; i < tbjoincnt; i++)
            {
                int roominfo;
                readBuf.readInt32(out roominfo);
                tbjoins.Add(roominfo);
            }
            readBuf.readUInt8(out tbfubencnt);
            tbfubeninfos = new List<int>();
            for (int i = 0; i < tbfubencnt; i++)
            {
                int roominfo;
                readBuf.readInt32(out roominfo);
                tbfubeninfos.Add(roominfo);
            }
            readBuf.readInt32(out tbbuytimes);
        }
    }
    //发送：请求打副本
    public class MsgData_cReqCreatRoom : MsgData
    {
        public uint nMapID;///<地图ID

        public MsgData_cReqCreatRoom()
        {
        }

        public override byte[] pack()
        {
            NetWriteBuf buf = new NetWriteBuf();
            return pack(buf);
        }

        /// <summary>
        /// The body is the 4-byte nMapID.
        /// </summary>
        public override byte[] pack(NetWriteBuf buf)
        {
            buf.writeUInt32(nMapID);
            return buf.getBuf();
        }
    }

    //服务器发送：发送请求打副本
    public class MsgData_sCreatRoom : MsgData
    {
        public uint roomid;///<房间ID

        public MsgData_sCreatRoom()
        {
        }

        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }

        public override void unpack(NetReadBuf readBuf)
        {
            // The reply is the 4-byte roomid.
            readBuf.readUInt32(out roomid);
        }
    }
    //请求：加入房间
    public class MsgData_cReqEnterRoom : MsgData
    {
        public uint nMapID;///<地图ID
        public uint nRoomID;///<房间ID

        public MsgData_cReqEnterRoom()
        {
        }

        public override byte[] pack()
        {
            NetWriteBuf buf = new NetWriteBuf();
            return pack(buf);
        }

        /// <summary>
        /// Writes nMapID, then nRoomID, 8 bytes in all.
        /// </summary>
        public override byte[] pack(NetWriteBuf buf)
        {
            buf.writeUInt32(nMapID);
            buf.writeUInt32(nRoomID);
            return buf.getBuf();
        }
    }
    //服务器发送：加入房间返回
    public class MsgData_sEnterRoom : MsgData
    {
        public byte ret;///<是否成功
        public byte tbjoincnt;//参加团队活动的挑战记录
        public List<int> tbjoins;

        public MsgData_sEnterRoom()
        {
        }

        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }

        /// <summary>
        /// Reads ret, then a byte-counted list of 4-byte signed values. The list is read even when
        /// ret reports failure, so the reply must still carry tbjoincnt.
        /// </summary>
        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt8(out ret);
            readBuf.readUInt8(out tbjoincnt);
            tbjoins = new List<int>();
            for (int i = 0; i < tbjoincnt; i++)
            {
                int roominfo;
                readBuf.readInt32(out roominfo);
                tbjoins.Add(roominfo);
            }
        }
    }
    //服务器发送：其他人加入房间返回
    public class MsgData_sOtherEnterRoom : MsgData
    {
        /// <summary>
        /// The actor id in this group of room notifications is a signed 4-byte value, while the
        /// league and beauty messages use unsigned actor ids.
        /// </summary>
        public int nActorid;///<角色ID

        public MsgData_sOtherEnterRoom()
        {
        }

        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }

        public override void unpack(NetReadBuf readBuf)
        {
            // The body is a single signed 4-byte value.
            readBuf.readInt32(out nActorid);
        }
    }
    //服务器发送：离开房间返回
    public class MsgData_sLeaveRoom : MsgData
    {
        public byte ret;///<是否成功

        public MsgData_sLeaveRoom()
        {
        }

        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }

        public override void unpack(NetReadBuf readBuf)
        {
            // The body is the one-byte ret alone.
            readBuf.readUInt8(out ret);
        }
    }
    //服务器发送：其他人离开房间返回
    public class MsgData_sOtherLeaveRoom : MsgData
    {
        public int nActorid;///<角色ID

        public MsgData_sOtherLeaveRoom()
        {
        }

        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }

        public override void unpack(NetReadBuf readBuf)
        {
            // Same layout as MsgData_sOtherEnterRoom: one signed 4-byte actor id.
            readBuf.readInt32(out nActorid);
        }
    }
    //服务器发送：转交队长命令返回
    public class MsgData_sChangeLeader : MsgData
    {
        public int nActorid;///<角色ID

        public MsgData_sChangeLeader()
        {
        }

        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }

        public override void unpack(NetReadBuf readBuf)
        {
            // The new leader arrives as one signed 4-byte id, decoded the same way as the room
            // join and leave notices.
            readBuf.readInt32(out nActorid);
        }
    }
    //服务器发送：大厅开始战斗返回
    public class MsgData_sStartFight : MsgData
    {
        public byte ret;///<是否成功

        public MsgData_sStartFight()
        {
        }

        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }

        public override void unpack(NetReadBuf readBuf)
        {
            // The body is the one-byte ret alone.
            readBuf.readUInt8(out ret);
        }
    }

}
