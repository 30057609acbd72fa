/*
 * Encodes and decodes binary network messages about daily activity, achievements and guilds. Each
 * class derives from MsgData and either packs its public fields into a NetWriteBuf or unpacks them
 * from a NetReadBuf; MsgData_sModifyNotice and MsgData_sModifyJoinCondition do both. The
 * parameterless pack() and the byte-array unpack() overloads wrap a fresh buffer and delegate to
 * the buffer overloads, so both entry points share one layout. Fields are written and read in
 * declaration order, and lists are preceded by a count that bounds the read loop. Nested item
 * types unpack from the parent's reader, so they advance the same read position.
 */
using System;
using System.Collections.Generic;

namespace RENNOTIA
{
    //请求每日活跃度
    public class MsgData_sGetEveryDayActivityInfo : MsgData
    {

        /// <summary>
        /// On the wire this byte comes first and sets how many flag bytes follow; being a byte, it
        /// caps flag at 255 entries.
        /// </summary>
        public byte count; //请求每日活跃度
        /// <summary>
        /// Holds exactly count bytes once unpack has run; it stays null on a freshly constructed
        /// object until then.
        /// </summary>
        public List<byte> flag;
        public byte getawardcount;//领取过的活跃奖励
        public List<byte> getaward;
        /// <summary>
        /// Length prefix for finishcntlist, read only after the whole getaward block has been
        /// consumed.
        /// </summary>
        public byte typecnt;
        public List<byte> finishcntlist;//每种玩法完成的次数
        /// <summary>
        /// huoyue and huoyueaward are the only fixed-width 4-byte unsigned fields here, and they
        /// sit between the third and fourth lists.
        /// </summary>
        public uint huoyue;//当前活跃度
        public uint huoyueaward;//总共能领的奖励
        public byte countreceive;//已领取的任务
        public List<byte> receive;//已领取的任务


        public MsgData_sGetEveryDayActivityInfo()
        {


        }


        /// <summary>
        /// Wraps the slice of bytes that starts at index and runs for len bytes in a new
        /// NetReadBuf, then hands it to the reader overload so both entry points decode the same
        /// layout.
        /// </summary>
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf buf = new NetReadBuf(bytes, index, len);
            unpack(buf);
        }
        /// <summary>
        /// Reads, in order, the flag list, the getaward list, the finishcntlist list, huoyue,
        /// huoyueaward and the receive list. Each count byte is read just before its loop because
        /// it is the loop bound, so reordering any block shifts every later field. Example:
        /// count=2, getawardcount=1, typecnt=0 and countreceive=0 consume 3+2+1+8+1 = 15 bytes.
        /// </summary>
        public override void unpack(NetReadBuf readBuf)
        {
            {
                readBuf.readUInt8(out count);
                // A new list is built on each call, so unpacking the same object twice replaces
                // the earlier data instead of appending to it. A zero count leaves an empty list,
                // not null.
                flag = new List<byte>();
                for (int i = 0; i < count; i++)
                {
                    byte data;
                    readBuf.readUInt8(out data);
                    flag.Add(data);
                }
            }
            {
                readBuf.readUInt8(out getawardcount);
                getaward = new List<byte>();
                for (int i = 0; i < getawardcount; i++)
                {
                    byte data;
                    readBuf.readUInt8(out data);
                    getaward.Add(data);
                }
            }
            {
                readBuf.readUInt8(out typecnt);
                finishcntlist = new List<byte>();
                for (int i = 0; i < typecnt; i++)
                {
                    byte data;
                    readBuf.readUInt8(out data);
                    finishcntlist.Add(data);
                }
            }
            readBuf.readUInt32(out huoyue);
            readBuf.readUInt32(out huoyueaward);
            {
                readBuf.readUInt8(out countreceive);
                receive = new List<byte>();
                for (int i = 0; i < countreceive; i++)
                {
                    byte data;
                    readBuf.readUInt8(out data);
                    receive.Add(data);
                }
            }
        }

    }

    //请求领取每日活跃度奖励请求
    public class MsgData_cReqEveryDayhuoyueGetAward : MsgData
    {

        public byte id;//领取的id


        public MsgData_cReqEveryDayhuoyueGetAward()
        {

        }


        /// <summary>
        /// Starts from an empty NetWriteBuf, so the returned bytes hold only this message's single
        /// id byte.
        /// </summary>
        public override Byte[] pack()
        {
            NetWriteBuf writebuf = new NetWriteBuf();
            return pack(writebuf);
        }

        /// <summary>
        /// Appends id as one byte to the supplied buffer and returns buf.getBuf(); when a caller
        /// passes a buffer that already holds data, the result is whatever getBuf yields after this
        /// write.
        /// </summary>
        public override Byte[] pack(NetWriteBuf buf)
        {
            buf.writeUInt8(id);
            return buf.getBuf();
        }

    }
    //请求领取每日活跃度奖励请求返回
    public class MsgData_sGetEveryDayhuoyueAward : MsgData
    {

        /// <summary>
        /// Wire order is result, id, getaward: 1+1+4 = 6 bytes.
        /// </summary>
        public byte result;//返回
        public byte id;//领取的id
        public uint getaward;//已领取的活跃度奖励


        public MsgData_sGetEveryDayhuoyueAward()
        {

        }


        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf buf = new NetReadBuf(bytes, index, len);
            unpack(buf);
        }
        /// <summary>
        /// Reads a fixed 6-byte layout. Here getaward is a single 4-byte unsigned value, while the
        /// field of the same name in MsgData_sGetEveryDayActivityAward is a byte list.
        /// </summary>
        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt8(out result);
            readBuf.readUInt8(out id);
            readBuf.readUInt32(out getaward);
        }

    }

    //请求领取每日任务活动奖励请求
    public class MsgData_cReqEveryDayActivityGetAward : MsgData
    {

        public byte id;//领取的id


        public MsgData_cReqEveryDayActivityGetAward()
        {

        }


        /// <summary>
        /// Same one-byte layout as MsgData_cReqEveryDayhuoyueGetAward; in the shown code the two
        /// requests differ only in their type.
        /// </summary>
        public override Byte[] pack()
        {
            NetWriteBuf writebuf = new NetWriteBuf();
            return pack(writebuf);
        }

        /// <summary>
        /// Writes id as the message's only byte.
        /// </summary>
        public override Byte[] pack(NetWriteBuf buf)
        {
            buf.writeUInt8(id);
            return buf.getBuf();
        }

    }
    //请求领取每日活动奖励请求返回
    public class MsgData_sGetEveryDayActivityAward : MsgData
    {

        public byte result;//返回
        public byte id;//领取的id
        /// <summary>
        /// Loop bound for getaward, so at most 255 entries can be received.
        /// </summary>
        public byte getawardcount;//已领取的活动奖励数量
        public List<byte> getaward;//已领取的活动奖励


        public MsgData_sGetEveryDayActivityAward()
        {

        }


        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf buf = new NetReadBuf(bytes, index, len);
            unpack(buf);
        }
        /// <summary>
        /// Reads result and id, then a count byte and that many award bytes. With getawardcount=3
        /// this consumes 1+1+1+3 = 6 bytes.
        /// </summary>
        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt8(out result);
            readBuf.readUInt8(out id);
            {
                readBuf.readUInt8(out getawardcount);
                getaward = new List<byte>();
                for (int i = 0; i < getawardcount; i++)
                {
                    byte data;
                    readBuf.readUInt8(out data);
                    getaward.Add(data);
                }
            }
        }

    }
    //每日活动跟新
    public class MsgData_sEveryDayActivityUpdate : MsgData
    {

        /// <summary>
        /// Length prefix for flag, which comes before the id and finishcnt pair on the wire.
        /// </summary>
        public byte count;//每日活动的数量
        public List<byte> flag;
        public byte id;
        public byte finishcnt;


        public MsgData_sEveryDayActivityUpdate()
        {

        }


        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf buf = new NetReadBuf(bytes, index, len);
            unpack(buf);
        }
        /// <summary>
        /// The flag list comes first, followed by a single id byte and a single finishcnt byte. One
        /// update therefore carries the whole flag list but only one id and count pair. Example:
        /// count=4 consumes 1+4+1+1 = 7 bytes.
        /// </summary>
        public override void unpack(NetReadBuf readBuf)
        {
            {
                readBuf.readUInt8(out count);
                flag = new List<byte>();
                for (int i = 0; i < count; i++)
                {
                    byte data;
                    readBuf.readUInt8(out data);
                    flag.Add(data);
                }
            }
            readBuf.readUInt8(out id);
            readBuf.readUInt8(out finishcnt);
        }

    }

    //领取每日任务 cReqReceiveTask
    public class MsgData_cReqReceiveTask : MsgData
    {

        public byte id;//任务id


        public MsgData_cReqReceiveTask()
        {

        }


        /// <summary>
        /// Creates its own empty buffer, so the output is just the one id byte.
        /// </summary>
        public override Byte[] pack()
        {
            NetWriteBuf writebuf = new NetWriteBuf();
            return pack(writebuf);
        }

        public override Byte[] pack(NetWriteBuf buf)
        {
            // The task id is sent as one byte, so ids above 255 cannot be expressed in this
            // request.
            buf.writeUInt8(id);
            return buf.getBuf();
        }

    }
    //领取任务结果通知
    public class MsgData_sReceiveTaskResult : MsgData
    {

        public byte result;//返回0正常1不满足条件2没有这个任务3已经领取过
        public byte countreceive;//返回可以领取的任务的数量
        public List<byte> receive;//返回可以领取的任务


        public MsgData_sReceiveTaskResult()
        {

        }


        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf buf = new NetReadBuf(bytes, index, len);
            unpack(buf);
        }
        /// <summary>
        /// Reads result, then a count byte and that many bytes into receive. The list is read
        /// unconditionally, so it is rebuilt even when result reports a failure.
        /// </summary>
        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt8(out result);
            {
                readBuf.readUInt8(out countreceive);
                receive = new List<byte>();
                for (int i = 0; i < countreceive; i++)
                {
                    byte data;
                    readBuf.readUInt8(out data);
                    receive.Add(data);
                }
            }
        }

    }

    /// <summary>
    /// One achievement entry, decoded from inside MsgData_sGetAchieveData. It takes 3 bytes: a
    /// 2-byte unsigned id, then the baward byte.
    /// </summary>
    public class MsgData_stAchieveItem : MsgData
    {
        public ushort id;
        public byte baward;

        public MsgData_stAchieveItem()
        {
        }

        /// <summary>
        /// Standalone entry point; inside a list the parent calls the reader overload directly, so
        /// the shared read position carries on to the next entry.
        /// </summary>
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }
        public override void unpack(NetReadBuf readBuf)
        {
            // id is read as 2 bytes, so achievement ids here range from 0 to 65535.
            readBuf.readUInt16(out id);
            readBuf.readUInt8(out baward);
        }
    }

    /// <summary>
    /// One statistics entry of 5 bytes, an eventid byte followed by a 4-byte unsigned param, read
    /// from the parent's reader.
    /// </summary>
    public class MsgData_stStatisticsData : MsgData
    {
        public byte eventid;
        public uint param;

        public MsgData_stStatisticsData()
        {
        }

        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }
        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt8(out eventid);
            readBuf.readUInt32(out param);
        }
    }

    /// <summary>
    /// Achievement snapshot: a 2-byte maintaskid, then a byte-counted list of achievement entries,
    /// then a byte-counted list of statistics entries.
    /// </summary>
    public class MsgData_sGetAchieveData : MsgData
    {
        public ushort maintaskid;
        public byte count;
        public List<MsgData_stAchieveItem> items;

        public byte stacnt;
        public List<MsgData_stStatisticsData> statistics;

        public MsgData_sGetAchieveData()
        {
        }

        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }
        /// <summary>
        /// Each nested entry is given the same readBuf, so its reads advance the shared position
        /// and the next entry, or the stacnt byte, starts right after it. Example: count=2 and
        /// stacnt=1 consume 2+1+2*3+1+5 = 15 bytes.
        /// </summary>
        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt16(out maintaskid);
            readBuf.readUInt8(out count);
            items = new List<MsgData_stAchieveItem>();
            for (int i = 0; i < count; ++i)
            {
                MsgData_stAchieveItem item = new MsgData_stAchieveItem();
                item.unpack(readBuf);
                items.Add(item);
            }
            // stacnt can only be read after the last achievement entry, so a wrong item size would
            // misplace this count and the whole statistics list.
            readBuf.readUInt8(out stacnt);
            statistics = new List<MsgData_stStatisticsData>();
            for (int i = 0; i < stacnt; ++i)
            {
                MsgData_stStatisticsData statis = new MsgData_stStatisticsData();
                statis.unpack(readBuf);
                statistics.Add(statis);
            }
        }
    }

    /// <summary>
    /// 9-byte update: an eventid byte, then two signed 4-byte params, whereas the param in
    /// MsgData_stStatisticsData is unsigned.
    /// </summary>
    public class MsgData_sAchieveUpdate : MsgData
    {
        public byte eventid;
        public Int32 param1;
        public Int32 param2;

        public MsgData_sAchieveUpdate()
        {
        }

        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }
        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt8(out eventid);
            readBuf.readInt32(out param1);
            readBuf.readInt32(out param2);
        }
    }

    /// <summary>
    /// Request of 3 bytes: an ntype byte, then a 2-byte id. The reply type MsgData_sGetAchieveAward
    /// reads a result byte between these two fields.
    /// </summary>
    public class MsgData_cGetAchieveAward : MsgData
    {
        public byte ntype;
        public ushort id;

        public MsgData_cGetAchieveAward()
        {
        }

        public override Byte[] pack()
        {
            NetWriteBuf writebuf = new NetWriteBuf();
            return pack(writebuf);
        }
        public override Byte[] pack(NetWriteBuf buf)
        {
            // ntype must be written before id; the reader on the other side takes the first byte
            // as the type.
            buf.writeUInt8(ntype);
            buf.writeUInt16(id);
            return buf.getBuf();
        }
    }

    /// <summary>
    /// Reads 4 bytes in the order ntype, result, id.
    /// </summary>
    public class MsgData_sGetAchieveAward : MsgData
    {
        public byte ntype;
        public byte result;
        public ushort id;

        public MsgData_sGetAchieveAward()
        {
        }

        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }
        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt8(out ntype);
            readBuf.readUInt8(out result);
            readBuf.readUInt16(out id);
        }
    }

    /// <summary>
    /// 9-byte request: two 4-byte unsigned limits, then a single nNeedCheck byte.
    /// </summary>
    public class MsgData_cReqGuildSetting : MsgData
    {
        public uint nLevel;
        public uint nPower;
        public byte nNeedCheck;		// 是否需要审批，1为需要，2为不需要

        public MsgData_cReqGuildSetting()
        {
        }

        public override Byte[] pack()
        {
            NetWriteBuf writebuf = new NetWriteBuf();
            return pack(writebuf);
        }
        /// <summary>
        /// Writes nLevel, nPower and nNeedCheck in that order, matching the declaration order.
        /// </summary>
        public override Byte[] pack(NetWriteBuf buf)
        {
            buf.writeUInt32(nLevel);
            buf.writeUInt32(nPower);
            buf.writeUInt8(nNeedCheck);
            return buf.getBuf();
        }
    }

    /// <summary>
    /// Reply of a single result byte.
    /// </summary>
    public class MsgData_sGuildSetting : MsgData
    {
        public byte result;         // 成功建设置
        public MsgData_sGuildSetting()
        {
            
        }

        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }
        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt8(out result);
        }
    }

    /// <summary>
    /// Sends ntype, then name through writeString, then nNeedCheck. Because nNeedCheck follows the
    /// string, its offset depends on what writeString emits for name.
    /// </summary>
    public class MsgData_cCreateGuild : MsgData
    {
        public byte ntype;//阵营1红色0紫色
        public string name;
        public byte nNeedCheck; // 建立数据1需要审批2不需要审批
        public MsgData_cCreateGuild()
        {
        }

        public override Byte[] pack()
        {
            NetWriteBuf writebuf = new NetWriteBuf();
            return pack(writebuf);
        }

        /// <summary>
        /// The string sits between two bytes, so moving the writeString call changes which byte the
        /// receiver reads as nNeedCheck.
        /// </summary>
        public override Byte[] pack(NetWriteBuf buf)
        {
            buf.writeUInt8(ntype);
            buf.writeString(name);
            buf.writeUInt8(nNeedCheck);
            return buf.getBuf();
        }
    }

    /// <summary>
    /// 5-byte reply: a result byte, then a signed 4-byte guildid.
    /// </summary>
    public class MsgData_sCreateGuild : MsgData
    {
        public byte result;
        public Int32 guildid;
        public MsgData_sCreateGuild()
        {

        }

        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }
        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt8(out result);
            readBuf.readInt32(out guildid);
        }
    }

    /// <summary>
    /// Reply of a single result byte.
    /// </summary>
    public class MsgData_sFastJoin : MsgData
    {
        public byte result;
        public MsgData_sFastJoin()
        {

        }

        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }
        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt8(out result);
        }
    }

    /// <summary>
    /// Three 4-byte fields (12 bytes) are followed by two strings, guildname then leadername.
    /// Swapping the two string reads would swap the names without any error.
    /// </summary>
    public class MsgData_sNewGuild : MsgData
    {
        public Int32 guildid;
        public Int32 leader;
        public uint rank;
        public string guildname;
        public string leadername;
        public MsgData_sNewGuild()
        {

        }

        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }
        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readInt32(out guildid);
            readBuf.readInt32(out leader);
            readBuf.readUInt32(out rank);
            readBuf.readString(out guildname);
            readBuf.readString(out leadername);
        }
    }

    // 请求最近申请过的公会列表，不需要参数
    public class MsgData_cReqGetGuildAppList : MsgData
    {
        public MsgData_cReqGetGuildAppList()
        {
        }

        /// <summary>
        /// The message has no body. pack(buf) writes nothing, so pack() returns the contents of an
        /// empty NetWriteBuf.
        /// </summary>
        public override Byte[] pack()
        {
            NetWriteBuf writebuf = new NetWriteBuf();
            return pack(writebuf);
        }

        /// <summary>
        /// Returns the supplied buffer unchanged, since there are no fields to append.
        /// </summary>
        public override Byte[] pack(NetWriteBuf buf)
        {
            return buf.getBuf();
        }
    }

    /// <summary>
    /// One list entry holding only a signed 4-byte guildid.
    /// </summary>
    public class MsgData_sAppGuildInfo : MsgData
    {
        public Int32 guildid;
        public MsgData_sAppGuildInfo()
        { }

        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }
        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readInt32(out guildid);
        }
    }

    /// <summary>
    /// Reply listing guild ids: a count byte, then that many 4-byte entries.
    /// </summary>
    public class MsgData_sReqGetGuildAppList : MsgData
    {
        public byte count;
        public List<MsgData_sAppGuildInfo> items;

        public MsgData_sReqGetGuildAppList()
        {
        }

        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }
        /// <summary>
        /// Example: count=3 consumes 1+3*4 = 13 bytes. Entries share readBuf, so each one starts
        /// where the previous one ended.
        /// </summary>
        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt8(out count);
            items = new List<MsgData_sAppGuildInfo>();
            for (int i = 0; i < count; ++i)
            {
                MsgData_sAppGuildInfo item = new MsgData_sAppGuildInfo();
                item.unpack(readBuf);
                items.Add(item);
            }
        }
    }

    /// <summary>
    /// Request holding only a 2-byte unsigned page, the same width as page in MsgData_sGuildList.
    /// </summary>
    public class MsgData_cGetGuildList : MsgData
    {
        public ushort page;

        public MsgData_cGetGuildList()
        {
        }

        public override Byte[] pack()
        {
            NetWriteBuf writebuf = new NetWriteBuf();
            return pack(writebuf);
        }
        public override Byte[] pack(NetWriteBuf buf)
        {
            buf.writeUInt16(page);
            return buf.getBuf();
        }
    }

    /// <summary>
    /// Guild list row: 15 fixed bytes (guildid, rank, level, boom, member), then guildname and
    /// leadername, then four 4-byte values (16 bytes). The reads must keep this order because the
    /// trailing values are located only by what follows the strings.
    /// </summary>
    public class MsgData_stGuildItem : MsgData
    {
        public Int32 guildid;
        public UInt32 rank;
        public byte level;
        public UInt32 boom;
        public ushort member;
        public string guildname;
        public string leadername;
        public UInt32 createtime;
        public UInt32 joinpower;
        public UInt32 joinlevel;
        public uint maxpower;

        public MsgData_stGuildItem()
        {

        }

        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }
        /// <summary>
        /// createtime through maxpower are read after the strings, so their offsets depend on the
        /// encoded lengths of both names.
        /// </summary>
        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readInt32(out guildid);
            readBuf.readUInt32(out rank);
            readBuf.readUInt8(out level);
            readBuf.readUInt32(out boom);
            readBuf.readUInt16(out member);
            readBuf.readString(out guildname);
            readBuf.readString(out leadername);
            readBuf.readUInt32(out createtime);
            readBuf.readUInt32(out joinpower);
            readBuf.readUInt32(out joinlevel);
            readBuf.readUInt32(out maxpower);
        }
    }

    /// <summary>
    /// Paged guild list: a 9-byte header (page, total, myrank, count), then count rows.
    /// </summary>
    public class MsgData_sGuildList : MsgData
    {
        public ushort page;		// 当前页数
        public ushort total;	// 总共页数
        public uint myrank;		// 我的排名
        public byte count;
        public List<MsgData_stGuildItem> items;
        public MsgData_sGuildList()
        {

        }

        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }
        /// <summary>
        /// The row count is a byte, so one reply holds at most 255 rows. Each row is read through
        /// the shared readBuf, and its variable-length strings set where the next row starts.
        /// </summary>
        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt16(out page);
            readBuf.readUInt16(out total);
            readBuf.readUInt32(out myrank);
            readBuf.readUInt8(out count);
            items = new List<MsgData_stGuildItem>();
            for (int i = 0; i < count; ++i)
            {
                MsgData_stGuildItem item = new MsgData_stGuildItem();
                item.unpack(readBuf);
                items.Add(item);
            }
        }
    }

    /// <summary>
    /// Request holding only a signed 4-byte guildid.
    /// </summary>
    public class MsgData_cGuildView : MsgData
    {
        public Int32 guildid;
        public MsgData_cGuildView()
        {
        }

        public override Byte[] pack()
        {
            NetWriteBuf writebuf = new NetWriteBuf();
            return pack(writebuf);
        }
        public override Byte[] pack(NetWriteBuf buf)
        {
            buf.writeInt32(guildid);
            return buf.getBuf();
        }
    }

    /// <summary>
    /// Guild detail view: 4+4+1+1+4+2 = 16 fixed bytes, with campid right after level, then
    /// guildname, leadername and notice as strings.
    /// </summary>
    public class MsgData_sGuildView : MsgData
    {
        public Int32 guildid;
        public uint rank;
        public byte level;
        public byte campid;
        public uint boom;
        public ushort member;
        public string guildname;
        public string leadername;
        public string notice;
        public MsgData_sGuildView()
        {

        }

        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }
        /// <summary>
        /// notice is read last, so any field added after it would need to follow the three strings
        /// on the wire.
        /// </summary>
        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readInt32(out guildid);
            readBuf.readUInt32(out rank);
            readBuf.readUInt8(out level);
            readBuf.readUInt8(out campid);
            readBuf.readUInt32(out boom);
            readBuf.readUInt16(out member);
            readBuf.readString(out guildname);
            readBuf.readString(out leadername);
            readBuf.readString(out notice);
        }
    }

    /// <summary>
    /// Full guild state for the member's own guild: a fixed 43-byte prefix, three strings, then a
    /// skill id list and an alliance list.
    /// </summary>
    public class MsgData_sGuildInfo : MsgData
    {
        public Int32 guildid;
        public uint rank;
        public byte level;
        public byte campid;
        public uint boom;		// 繁荣度
        public uint gold;		// 公会旧账
        public ushort member;	// 公会成员
        public uint createtime;	// 创始时间
        public uint joinpower;  // 进入最低战力限制
        public uint joinlevel;  // 进入最低等级限制
        public byte needcheck;  // 是否需要审批，1为需要审批，2为不需要审批
        public uint food;       // 食物
        public byte mypos;	//  我的职位
        public uint mygx;       // 我的贡献
        public byte donatecount;    // 今日捐赠次数
        public string guildname;
        public string leadername;
        public string notice;
        public byte count;
        public List<ushort> skills;

        public byte allicnt;
        public List<uint> alliances;
        public MsgData_sGuildInfo()
        {

        }

        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }
        /// <summary>
        /// The fixed part runs 4+4+1+1+4+4+2+4+4+4+1+4+1+4+1 = 43 bytes, from guildid through
        /// donatecount, before the strings. The two list counts come after the strings. Example:
        /// count=3 and allicnt=2 add 1+3*2+1+2*4 = 16 bytes.
        /// </summary>
        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readInt32(out guildid);
            readBuf.readUInt32(out rank);
            readBuf.readUInt8(out level);
            readBuf.readUInt8(out campid);
            readBuf.readUInt32(out boom);
            readBuf.readUInt32(out gold);
            readBuf.readUInt16(out member);
            readBuf.readUInt32(out createtime);
            readBuf.readUInt32(out joinpower);
            readBuf.readUInt32(out joinlevel);
            readBuf.readUInt8(out needcheck);
            readBuf.readUInt32(out food);
            readBuf.readUInt8(out mypos);
            readBuf.readUInt32(out mygx);
            readBuf.readUInt8(out donatecount);
            readBuf.readString(out guildname);
            readBuf.readString(out leadername);
            readBuf.readString(out notice);
            readBuf.readUInt8(out count);
            // Skill entries are 2-byte unsigned values, and the list is rebuilt on each call.
            skills = new List<ushort>();
            for (int i = 0; i < count; ++i)
            {
                ushort skill;
                readBuf.readUInt16(out skill);
                skills.Add(skill);
            }
            readBuf.readUInt8(out allicnt);
            // Alliance entries are 4-byte unsigned values, while guildid in this class is read as
            // signed.
            alliances = new List<uint>();
            for (int i = 0; i < allicnt; ++i)
            {
                uint guild;
                readBuf.readUInt32(out guild);
                alliances.Add(guild);
            }
        }
    }

    /// <summary>
    /// Member row: 4+1+1+1+1+4+4+4 = 20 fixed bytes, then actorname, then the online byte. online
    /// comes after the name, so its offset depends on the string.
    /// </summary>
    public class MsgData_stGuildMemberInfo : MsgData
    {
        public Int32 actorid;
        public byte sex;
        public byte level;
        public byte job;
        public byte pos;
        public uint contribute; // 贡献
        public uint logoutime;  // 登出时间
        public uint todaygx;    // 今日贡献度
        public string actorname;
        public byte online;     // 是否在线
        public MsgData_stGuildMemberInfo()
        {
        }

        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }
        /// <summary>
        /// Reads fields in declaration order, except that the string comes before the final online
        /// byte.
        /// </summary>
        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readInt32(out actorid);
            readBuf.readUInt8(out sex);
            readBuf.readUInt8(out level);
            readBuf.readUInt8(out job);
            readBuf.readUInt8(out pos);
            readBuf.readUInt32(out contribute);
            readBuf.readUInt32(out logoutime);
            readBuf.readUInt32(out todaygx);
            readBuf.readString(out actorname);
            readBuf.readUInt8(out online);
        }
    }

    /// <summary>
    /// Member list with a 2-byte count, so up to 65535 members can be received, unlike the byte
    /// counts used by the other lists.
    /// </summary>
    public class MsgData_sGuildMember : MsgData
    {
        public ushort count;
        public List<MsgData_stGuildMemberInfo> memberinfo;

        public MsgData_sGuildMember()
        {
        }

        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }
        /// <summary>
        /// Each member row is read from the shared readBuf, so one row's string length decides
        /// where the next row begins.
        /// </summary>
        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt16(out count);
            memberinfo = new List<MsgData_stGuildMemberInfo>();
            for (int i = 0; i < count; ++i)
            {
                MsgData_stGuildMemberInfo mem = new MsgData_stGuildMemberInfo();
                mem.unpack(readBuf);
                memberinfo.Add(mem);
            }
        }
    }

    /// <summary>
    /// 5-byte request: a signed 4-byte guildid, then the ntype byte.
    /// </summary>
    public class MsgData_cJoinApply : MsgData
    {
        public Int32 guildid;
        public byte ntype;	// 操作类型1请求 2 倒计时结束 3 中断请求倒计时

        public MsgData_cJoinApply()
        {
        }

        public override Byte[] pack()
        {
            NetWriteBuf writebuf = new NetWriteBuf();
            return pack(writebuf);
        }
        /// <summary>
        /// guildid is written first; the reply MsgData_sJoinApply reads result before guildid, so
        /// the two layouts are not mirror images.
        /// </summary>
        public override Byte[] pack(NetWriteBuf buf)
        {
            buf.writeInt32(guildid);
            buf.writeUInt8(ntype);
            return buf.getBuf();
        }
    }

    public class MsgData_sJoinApply : MsgData
    {
        public byte result; // 0正常申请 1其他玩家审批中 2等级或战力不满足申请条件 4成功加入公会 5公会人数已满 6未处于申请状态下发起请求 7解散的公会 9申请取消成功
        public Int32 guildid;
        public byte ntype;	// 操作类型1请求 2 倒计时结束 3 客户端主动中断审批倒计时

        public MsgData_sJoinApply()
        {
        }

        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }
        /// <summary>
        /// Reads 6 bytes: result, guildid, then ntype.
        /// </summary>
        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt8(out result);
            readBuf.readInt32(out guildid);
            readBuf.readUInt8(out ntype);
        }
    }

    /// <summary>
    /// Applicant row: 4+1+1+1+4 = 11 fixed bytes, then actorname.
    /// </summary>
    public class MsgData_stOtherApplyItem : MsgData
    {
        public Int32 actorid;
        public byte level;
        public byte job;
        public byte sex;
        public UInt32 power;
        public string actorname;
        public MsgData_stOtherApplyItem()
        {
        }

        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }
        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readInt32(out actorid);
            readBuf.readUInt8(out level);
            readBuf.readUInt8(out job);
            readBuf.readUInt8(out sex);
            readBuf.readUInt32(out power);
            readBuf.readString(out actorname);
        }
    }

    /// <summary>
    /// List of pending applicants: an ntype byte, a 2-byte count, then that many rows.
    /// </summary>
    public class MsgData_sOtherApply : MsgData
    {
        public byte ntype;
        public ushort count;
        public List<MsgData_stOtherApplyItem> items;

        public MsgData_sOtherApply()
        {
        }

        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }
        /// <summary>
        /// count is read as 2 bytes, so up to 65535 applicant rows can be received, each starting
        /// where the previous row's name ended.
        /// </summary>
        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt8(out ntype);
            readBuf.readUInt16(out count);
            items = new List<MsgData_stOtherApplyItem>();
            for (int i = 0; i < count; ++i)
            {
                MsgData_stOtherApplyItem item = new MsgData_stOtherApplyItem();
                item.unpack(readBuf);
                items.Add(item);
            }
        }
    }

    /// <summary>
    /// 5-byte request: a result byte, then the applicant's signed 4-byte actorid.
    /// </summary>
    public class MsgData_cJoinApplyResult : MsgData
    {
        public byte result;
        public Int32 actorid;

        public MsgData_cJoinApplyResult()
        {
        }

        public override Byte[] pack()
        {
            NetWriteBuf writebuf = new NetWriteBuf();
            return pack(writebuf);
        }
        /// <summary>
        /// result goes first, so the receiver reads the decision before the id.
        /// </summary>
        public override Byte[] pack(NetWriteBuf buf)
        {
            buf.writeUInt8(result);
            buf.writeInt32(actorid);
            return buf.getBuf();
        }
    }

    /// <summary>
    /// Reads 5 bytes: a result byte, then a signed applyid.
    /// </summary>
    public class MsgData_sApplyResult : MsgData
    {
        public byte result;
        public Int32 applyid;

        public MsgData_sApplyResult()
        {
        }

        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }
        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt8(out result);
            readBuf.readInt32(out applyid);
        }
    }

    /// <summary>
    /// Holds only a signed 4-byte applyid.
    /// </summary>
    public class MsgData_sDeleteApply : MsgData
    {
        public Int32 applyid;
        public MsgData_sDeleteApply()
        { }

        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }
        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readInt32(out applyid);
        }
    }

    /// <summary>
    /// Sent and received with the same layout: a single string written by writeString and read back
    /// by readString.
    /// </summary>
    public class MsgData_sModifyNotice : MsgData
    {
        public string notice;

        public MsgData_sModifyNotice()
        {
        }

        public override Byte[] pack()
        {
            NetWriteBuf writebuf = new NetWriteBuf();
            return pack(writebuf);
        }

        public override Byte[] pack(NetWriteBuf buf)
        {
            buf.writeString(notice);
            return buf.getBuf();
        }

        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf buf = new NetReadBuf(bytes, index, len);
            unpack(buf);
        }

        /// <summary>
        /// Reads the whole body as one string; nothing follows it.
        /// </summary>
        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readString(out notice);
        }
    }

    /// <summary>
    /// Three signed 4-byte values (12 bytes), used in both directions. MsgData_cReqGuildSetting
    /// sends comparable fields as uint, uint and a byte (9 bytes), so the two messages are not
    /// interchangeable.
    /// </summary>
    public class MsgData_sModifyJoinCondition : MsgData
    {
        public Int32 joinlevel;
        public Int32 joinpower;
        public Int32 needapprove;

        public MsgData_sModifyJoinCondition()
        {
        }

        public override Byte[] pack()
        {
            NetWriteBuf writebuf = new NetWriteBuf();
            return pack(writebuf);
        }

        /// <summary>
        /// Writes joinlevel, joinpower, needapprove in the same order that unpack reads them, so a
        /// pack followed by an unpack returns the same values.
        /// </summary>
        public override Byte[] pack(NetWriteBuf buf)
        {
            buf.writeInt32(joinlevel);
            buf.writeInt32(joinpower);
            buf.writeInt32(needapprove);
            return buf.getBuf();
        }

        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf buf = new NetReadBuf(bytes, index, len);
            unpack(buf);
        }

        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readInt32(out joinlevel);
            readBuf.readInt32(out joinpower);
            readBuf.readInt32(out needapprove);
        }

    }

    /// <summary>
    /// Request holding only the name string.
    /// </summary>
    public class MsgData_cInviteJoin : MsgData
    {

        public string name;

        public MsgData_cInviteJoin()
        {
        }

        public override Byte[] pack()
        {
            NetWriteBuf writebuf = new NetWriteBuf();
            return pack(writebuf);
        }

        public override Byte[] pack(NetWriteBuf buf)
        {
            buf.writeString(name);
            return buf.getBuf();
        }
    }

    /// <summary>
    /// Alternates ids and strings: guildid, guildname, actorid, actorname.
    /// </summary>
    public class MsgData_sNoticeInviteJoin : MsgData
    {
        public Int32 guildid;
        public string guildname;
        public Int32 actorid;
        public string actorname;

        public MsgData_sNoticeInviteJoin()
        { }

        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf buf = new NetReadBuf(bytes, index, len);
            unpack(buf);
        }

        /// <summary>
        /// actorid follows guildname, so its offset depends on the encoded length of that string.
        /// </summary>
        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readInt32(out guildid);
            readBuf.readString(out guildname);
            readBuf.readInt32(out actorid);
            readBuf.readString(out actorname);
        }
    }

    /// <summary>
    /// 9-byte reply: a signed tp byte, then guildid and actorid.
    /// </summary>
    public class MsgData_cInviteJoinResult : MsgData
    {
        public sbyte tp;		// 1 同意 2 拒绝 3下一回合再提醒
        public Int32 guildid;
        public Int32 actorid;

        public MsgData_cInviteJoinResult()
        {
        }

        public override Byte[] pack()
        {
            NetWriteBuf writebuf = new NetWriteBuf();
            return pack(writebuf);
        }

        /// <summary>
        /// tp is an sbyte written with writeInt8; the values 1 to 3 listed on the field fit in that
        /// range.
        /// </summary>
        public override Byte[] pack(NetWriteBuf buf)
        {
            buf.writeInt8(tp);
            buf.writeInt32(guildid);
            buf.writeInt32(actorid);
            return buf.getBuf();
        }
    }

    /// <summary>
    /// Request holding only a signed 4-byte actorid.
    /// </summary>
    public class MsgData_cDeleteMember : MsgData
    {
        public Int32 actorid;

        public MsgData_cDeleteMember()
        {
        }

        public override Byte[] pack()
        {
            NetWriteBuf writebuf = new NetWriteBuf();
            return pack(writebuf);
        }

        public override Byte[] pack(NetWriteBuf buf)
        {
            buf.writeInt32(actorid);
            return buf.getBuf();
        }
    }

    /// <summary>
    /// 4+1+1+1 = 7 fixed bytes, then actorname.
    /// </summary>
    public class MsgData_sGuildAddMember : MsgData
    {
        public Int32 actorid;
        public byte sex;
        public byte level;
        public byte vocation;
        public string actorname;

        public MsgData_sGuildAddMember()
        { }

        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }
        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readInt32(out actorid);
            readBuf.readUInt8(out sex);
            readBuf.readUInt8(out level);
            readBuf.readUInt8(out vocation);
            readBuf.readString(out actorname);
        }
    }


    /// <summary>
    /// Reads actorid, the expel byte, then actorname: 5 fixed bytes followed by the string.
    /// </summary>
    public class MsgData_sGuildDeleteMember : MsgData
    {
        public Int32 actorid;
        public byte expel;	// 是否被逐出
        public string actorname;

        public MsgData_sGuildDeleteMember()
        {

        }

        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }
        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readInt32(out actorid);
            readBuf.readUInt8(out expel);
            readBuf.readString(out actorname);
        }
    }


    /// <summary>
    /// Reply of a single err byte.
    /// </summary>
    public class MsgData_sGuildKick : MsgData
    {
        public byte err;	// 0踢出成功  1无权限  2离开超过1天  3 邦主退出   4未加入任何公会
        public MsgData_sGuildKick()
        {
        }

        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }
        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt8(out err);
        }
    }

    /// <summary>
    /// 5-byte request: a signed actorid, then the pos byte.
    /// </summary>
    public class MsgData_cChangeGuildPos : MsgData
    {
        public Int32 actorid;
        public byte pos;	// 要任命的职位

        public MsgData_cChangeGuildPos()
        {
        }

        public override Byte[] pack()
        {
            NetWriteBuf writebuf = new NetWriteBuf();
            return pack(writebuf);
        }

        public override Byte[] pack(NetWriteBuf buf)
        {
            buf.writeInt32(actorid);
            buf.writeUInt8(pos);
            return buf.getBuf();
        }
    }

    /// <summary>
    /// 4+1+1 = 6 fixed bytes (actorid, oldpos, newpos), then actorname.
    /// </summary>
    public class MsgData_sGuildChangePos : MsgData
    {
        public Int32 actorid;
        public byte oldpos;
        public byte newpos;
        public string actorname;

        public MsgData_sGuildChangePos()
        {
        }

        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }

        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readInt32(out actorid);
            readBuf.readUInt8(out oldpos);
            readBuf.readUInt8(out newpos);
            readBuf.readString(out actorname);
        }
    }

    /// <summary>
    /// 5-byte reply: a result byte, then a signed guildid.
    /// </summary>
    public class MsgData_sGuildDisband : MsgData
    {
        public byte result;
        public Int32 guildid;

        public MsgData_sGuildDisband()
        {
        }

        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }
        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt8(out result);
            readBuf.readInt32(out guildid);
        }
    }

    /// <summary>
    /// Request holding only the signed 4-byte actorid of the member to hand over to.
    /// </summary>
    public class MsgData_cAbdicate : MsgData
    {
        public Int32 actorid;

        public MsgData_cAbdicate()
        {
        }

        public override Byte[] pack()
        {
            NetWriteBuf writebuf = new NetWriteBuf();
            return pack(writebuf);
        }

        public override Byte[] pack(NetWriteBuf buf)
        {
            buf.writeInt32(actorid);
            return buf.getBuf();
        }
    }

    /// <summary>
    /// 5-byte reply: an err byte, then a signed actorid.
    /// </summary>
    public class MsgData_sAbdicate : MsgData
    {
        public byte err;
        public Int32 actorid;
        public MsgData_sAbdicate()
        {
        }

        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }
        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt8(out err);
            readBuf.readInt32(out actorid);
        }
    }

    /// <summary>
    /// Two signed 4-byte ids, then newname and oldname.
    /// </summary>
    public class MsgData_sLeaderChange : MsgData
    {
        public Int32 newleader;
        public Int32 oldleader;
        public string newname;
        public string oldname;

        public MsgData_sLeaderChange()
        {
        }

        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }
        /// <summary>
        /// The ids and the strings are read in new-then-old order; swapping either pair of reads
        /// would silently swap the two leaders.
        /// </summary>
        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readInt32(out newleader);
            readBuf.readInt32(out oldleader);
            readBuf.readString(out newname);
            readBuf.readString(out oldname);
        }
    }
}
