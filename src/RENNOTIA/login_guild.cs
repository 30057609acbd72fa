/*
 * Defines the binary messages exchanged with the server for guilds, guild wars, guild skills,
 * camps, level prizes, funds and cumulative recharge rewards. Request classes override pack:
 * pack() creates a new NetWriteBuf and passes it to pack(buf), which writes the fields in
 * declaration order and returns getBuf. Reply classes override unpack: the byte-array overload
 * wraps bytes, index and len in a NetReadBuf and hands it to the reader overload, which reads each
 * field with a fixed width and order. List replies read a count first and then unpack that many
 * item objects from the same reader. Field order and width form the wire contract, so changing
 * either on one side misaligns every field after it.
 */
using System.Collections.Generic;
using UnityEngine;

namespace RENNOTIA
{
    // 行会升级消息
    public class MsgData_sGuildLevelUp : MsgData
    {
        /// <summary>
        /// Read from a single unsigned byte, so the reported guild level can only be 0 to 255. The
        /// boom and rank values that follow are 32-bit.
        /// </summary>
        public byte level; //等级
        public uint boom;
        public uint rank; //排名

        public MsgData_sGuildLevelUp()
        {

        }
        /// <summary>
        /// Wraps the received slice, starting at index and running for len bytes, in a reader and
        /// delegates to the reader overload. This keeps the field order in one place. Every reply
        /// class here repeats this same two-overload pattern.
        /// </summary>
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }

        /// <summary>
        /// The read order must match what the sender wrote: one byte for level, then boom, then
        /// rank as 32-bit values. Swapping two reads would silently exchange their values, with no
        /// error raised.
        /// </summary>
        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt8(out level);
            readBuf.readUInt32(out boom);
            readBuf.readUInt32(out rank);
        }
    }
    
    // 请求捐献
    public class MsgData_cReqDonate : MsgData
    {
        /// <summary>
        /// This byte is the whole request body. pack sends whatever value is stored and does not
        /// map or check it against the listed tiers.
        /// </summary>
        public byte ntype; //捐献类型:0---初级 1---中级 2--高级

        public MsgData_cReqDonate()
        {

        }
        /// <summary>
        /// Starts a fresh writer so the body holds only this message's fields, then delegates to
        /// the overload that writes them. The request classes below all follow this pattern.
        /// </summary>
        public override byte[] pack()
        {
            NetWriteBuf writeBuf = new NetWriteBuf();
            return pack(writeBuf);
        }

        /// <summary>
        /// Writes into the buffer the caller supplies and returns that buffer's getBuf result, so a
        /// caller can supply its own writer instead of using pack().
        /// </summary>
        public override byte[] pack(NetWriteBuf buf)
        {
            buf.writeUInt8(ntype);
            return buf.getBuf();
        }
    }
    
    // 捐献返回
    public class MsgData_sDonate : MsgData
    {
        /// <summary>
        /// The three reply values arrive as unsigned 32-bit numbers in the order boom, gx,
        /// juntuanbi. That order is fixed by the reads in unpack below.
        /// </summary>
        public uint boom; //当前经验池
        public uint gx; //当前进度 贡献
        public uint juntuanbi; //个人军团币

        public MsgData_sDonate()
        {

        }
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }

        /// <summary>
        /// Three consecutive 32-bit reads with no count or string. The message therefore has a
        /// fixed size, and a reordering here would swap values silently.
        /// </summary>
        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt32(out boom);
            readBuf.readUInt32(out gx);
            readBuf.readUInt32(out juntuanbi);
        }
    }
    
    // 行会成员贡献更新
    public class MsgData_sMemberGXUpdate : MsgData
    {
        /// <summary>
        /// Sent together with contribute as a pair, so one message updates exactly one member's
        /// value.
        /// </summary>
        public uint actorid; //行会成员id
        public uint contribute; //贡献度

        public MsgData_sMemberGXUpdate()
        {

        }
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }

        public override void unpack(NetReadBuf readBuf)
        {
            // actorid is read before contribute. Both are unsigned 32-bit, so swapping them would
            // be silent and would produce wrong data rather than an error.
            readBuf.readUInt32(out actorid);
            readBuf.readUInt32(out contribute);
        }
    }
    
    // 行会经验池更新
    public class MsgData_sBoomUpdate : MsgData
    {
        /// <summary>
        /// The wire order here is rank before boom. This is the reverse of the level-up message,
        /// where boom comes first. Copying reads between the two classes would swap the values.
        /// </summary>
        public uint rank; //排名
        public uint boom; //经验池

        public MsgData_sBoomUpdate()
        {

        }
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }

        /// <summary>
        /// Two unsigned 32-bit reads, rank first and then boom.
        /// </summary>
        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt32(out rank);
            readBuf.readUInt32(out boom);
        }
    }
    
    // 军团事件info
    public class MsgData_sGetGuildEventInfo : MsgData
    {
        /// <summary>
        /// The event kind, as a single byte. The three numeric params and two string params after
        /// it are read for every event, whatever its id, so every event has the same field layout.
        /// </summary>
        public byte nEventId; //event id
        public uint utime; //时间戳
        public uint nParam1;
        public uint nParam2;
        public uint nParam3;
        public string szParam4;
        public string szParam5;

        public MsgData_sGetGuildEventInfo()
        {

        }
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }

        /// <summary>
        /// Events in the list are read back to back from one shared reader. These seven reads
        /// therefore decide where the next event begins, so adding, removing or reordering a read
        /// here shifts every later event.
        /// </summary>
        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt8(out nEventId);
            readBuf.readUInt32(out utime);
            readBuf.readUInt32(out nParam1);
            readBuf.readUInt32(out nParam2);
            readBuf.readUInt32(out nParam3);
            readBuf.readString(out szParam4);
            readBuf.readString(out szParam5);
        }
    }
    
    // 军团事件list
    public class MsgData_sGetGuildEventList : MsgData
    {
        /// <summary>
        /// A single-byte count, so one list message carries at most 255 events.
        /// </summary>
        public byte count; //count
        public List<MsgData_sGetGuildEventInfo> items;

        public MsgData_sGetGuildEventList()
        {

        }
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }

        /// <summary>
        /// Reads the count, then creates and unpacks that many events in sequence from the same
        /// reader. The code relies on each item's reads advancing the reader past that item.
        /// </summary>
        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt8(out count);
            // A new list is built on every call. A repeated unpack therefore replaces the earlier
            // events instead of appending to them, and a count of 0 leaves an empty list rather
            // than null.
            items = new List<MsgData_sGetGuildEventInfo>();
            for (int i = 0; i < count; i++)
            {
                MsgData_sGetGuildEventInfo item = new MsgData_sGetGuildEventInfo();
                item.unpack(readBuf);
                items.Add(item);
            }
        }
    }

    // 请求行会战基地信息        
    public class MsgData_cReqGuildWarBaseInfo : MsgData
    {
        public MsgData_cReqGuildWarBaseInfo()
        {

        }
        public override byte[] pack()
        {
            NetWriteBuf writeBuf = new NetWriteBuf();
            return pack(writeBuf);
        }

        /// <summary>
        /// The request has no payload fields. Through pack(), the result is the getBuf output of a
        /// writer that was never written to.
        /// </summary>
        public override byte[] pack(NetWriteBuf buf)
        {
            return buf.getBuf();
        }
    }
    
    // 返回行会战基地信息
    public class MsgData_sRetGuildWarBaseInfo : MsgData
    {
        /// <summary>
        /// Although state is read as a full 32-bit value, only the three listed stages are named.
        /// The prize flag that follows is a single byte.
        /// </summary>
        public uint state; //阶段状态:0--报名阶段 1--城战阶段 2--炸弹交换阶段
        public byte prize; //奖励标示:0--已发放奖励 1--可领取 2--未领取
        public uint score; //行会战积分
        public uint score_state; //行会战积分奖励标示:0--可领取 1--已领取
        /// <summary>
        /// Unsigned 32-bit, read after score_state and before the city count.
        /// </summary>
        public uint exchargenum; //军团粮草剩余数量
        public byte count; //城市数量
        /// <summary>
        /// Filled from count 32-bit city ids. It is rebuilt on each unpack, so it never holds ids
        /// from an earlier message.
        /// </summary>
        public List<uint> id; //城市ID

        public MsgData_sRetGuildWarBaseInfo()
        {

        }
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }

        /// <summary>
        /// Reads a fixed header first: state, score, score_state and exchargenum as 32-bit values,
        /// with prize as one byte between state and score. Then comes a one-byte city count
        /// followed by that many 32-bit ids. Example: count 2 followed by ids 3 and 7 gives id =
        /// [3, 7]. With count 0 the loop is skipped and id is empty.
        /// </summary>
        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt32(out state);
            readBuf.readUInt8(out prize);
            readBuf.readUInt32(out score);
            readBuf.readUInt32(out score_state);
            readBuf.readUInt32(out exchargenum);
            readBuf.readUInt8(out count);
            id = new List<uint>();
            for (int i = 0; i < count; i++)
            {
                uint item;
                readBuf.readUInt32(out item); 
                id.Add(item);
            }
        }
    }
            
    // 请求城池行会信息             
    public class MsgData_cReqGuildTroopsInfo : MsgData
    {
        public MsgData_cReqGuildTroopsInfo()
        {

        }
        public override byte[] pack()
        {
            NetWriteBuf writeBuf = new NetWriteBuf();
            return pack(writeBuf);
        }

        /// <summary>
        /// As with the war base-info request, no fields are written, so the body through pack() is
        /// an untouched writer's buffer.
        /// </summary>
        public override byte[] pack(NetWriteBuf buf)
        {
            return buf.getBuf();
        }
    }
    
    // 行会城战内库信息
    public class MsgData_stGuildTroopsInfoItem : MsgData
    {
        public uint cityid; //城池ID
        public uint id; //行会ID
        /// <summary>
        /// This string sits between two numeric fields, and lastname sits between days and state.
        /// Item boundaries in the troops list can therefore only be found by reading each field in
        /// order.
        /// </summary>
        public string guildname; //行会名字
        public uint power; //行会战斗力
        public uint days; //驻军天数
        public string lastname; //上一城池名字
        public byte state; //行会状态:0--正常 1--战败

        public MsgData_stGuildTroopsInfoItem()
        {

        }
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }

        /// <summary>
        /// Seven reads in a fixed order: city id, guild id, name, power, days, previous city name,
        /// state. The troops list reads items back to back, so this order sets where each following
        /// item starts.
        /// </summary>
        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt32(out cityid);
            readBuf.readUInt32(out id);
            readBuf.readString(out guildname);
            readBuf.readUInt32(out power);
            readBuf.readUInt32(out days);
            readBuf.readString(out lastname);
            readBuf.readUInt8(out state);
        }
    }
        
    // 返回城池行会信息             
    public class MsgData_sRetGuildTroopsInfo : MsgData
    {
        /// <summary>
        /// A single-byte count, so at most 255 garrison entries can arrive in one reply.
        /// </summary>
        public byte count; //行会战内库信息数量
        public List<MsgData_stGuildTroopsInfoItem> info;

        public MsgData_sRetGuildTroopsInfo()
        {

        }
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }

        /// <summary>
        /// Reads the count, then unpacks that many garrison items from the shared reader. A wrong
        /// read order in the item type would therefore misalign every item after the first.
        /// </summary>
        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt8(out count);
            info = new List<MsgData_stGuildTroopsInfoItem>();
            for (int i = 0; i < count; i++)
            {
                MsgData_stGuildTroopsInfoItem item = new MsgData_stGuildTroopsInfoItem();
                item.unpack(readBuf);
                info.Add(item);
            }
        }
    }        
    
    // 请求报名列表
    public class MsgData_cGuildWarSignUpList : MsgData
    {
        /// <summary>
        /// The city whose sign-up list is requested, sent as unsigned 32-bit. The reply also begins
        /// with a city id.
        /// </summary>
        public uint id; //城池ID

        public MsgData_cGuildWarSignUpList()
        {

        }
        public override byte[] pack()
        {
            NetWriteBuf writeBuf = new NetWriteBuf();
            return pack(writeBuf);
        }

        public override byte[] pack(NetWriteBuf buf)
        {
            // The city id is the only field written.
            buf.writeUInt32(id);
            return buf.getBuf();
        }
    }
    
    // 行会报名信息
    public class MsgData_stCitySignUpInfo : MsgData
    {
        public uint id; //行会id
        public string guildname; //行会名字
        public uint food; //粮草值

        public MsgData_stCitySignUpInfo()
        {

        }
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }

        /// <summary>
        /// Order is id, then guildname, then food. The food value comes after the variable string,
        /// so it has no fixed offset within the item.
        /// </summary>
        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt32(out id);
            readBuf.readString(out guildname);
            readBuf.readUInt32(out food);
        }
    }
    
    // 返回报名列表
    public class MsgData_sRetGuildWarSignUpList : MsgData
    {
        public uint id; //城池ID
        public byte count; //行会信息数量
        public List<MsgData_stCitySignUpInfo> info;

        public MsgData_sRetGuildWarSignUpList()
        {

        }
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }

        /// <summary>
        /// Reads the city id before the count. The reply therefore identifies its city even when
        /// count is 0 and info is empty.
        /// </summary>
        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt32(out id);
            readBuf.readUInt8(out count);
            // Rebuilt on each call and filled with count sign-up entries, each read in sequence
            // from the shared reader.
            info = new List<MsgData_stCitySignUpInfo>();
            for (int i = 0; i < count; i++)
            {
                MsgData_stCitySignUpInfo item = new MsgData_stCitySignUpInfo();
                item.unpack(readBuf);
                info.Add(item);
            }
        }
    }           
    
    // 请求行会战城池报名             
    public class MsgData_cGuildWarSignUp : MsgData
    {
        /// <summary>
        /// The layout is identical to the sign-up list request: one 32-bit city id. Only the
        /// message class tells the two apart.
        /// </summary>
        public uint id; //城池ID

        public MsgData_cGuildWarSignUp()
        {

        }
        public override byte[] pack()
        {
            NetWriteBuf writeBuf = new NetWriteBuf();
            return pack(writeBuf);
        }

        public override byte[] pack(NetWriteBuf buf)
        {
            buf.writeUInt32(id);
            return buf.getBuf();
        }
    }
    
    // 行会战报名结果
    public class MsgData_sGuildWarSignUpResult : MsgData
    {
        public byte result; //Result
        public uint id; //城池ID

        public MsgData_sGuildWarSignUpResult()
        {

        }
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }

        public override void unpack(NetReadBuf readBuf)
        {
            // The one-byte result comes first, then the 32-bit city id it refers to.
            readBuf.readUInt8(out result);
            readBuf.readUInt32(out id);
        }
    }
    
    // 请求行会战城池竞价
    public class MsgData_cGuildWarBid : MsgData
    {
        /// <summary>
        /// The bid amount as an unsigned 32-bit value. No city id is sent with the bid.
        /// </summary>
        public uint num; //粮草数量

        public MsgData_cGuildWarBid()
        {

        }
        public override byte[] pack()
        {
            NetWriteBuf writeBuf = new NetWriteBuf();
            return pack(writeBuf);
        }

        public override byte[] pack(NetWriteBuf buf)
        {
            // Only the amount is written.
            buf.writeUInt32(num);
            return buf.getBuf();
        }
    }
    
    // 行会战积分竞价结果
    public class MsgData_sGuildWarBidResult : MsgData
    {
        public byte result; //竞价结果

        public MsgData_sGuildWarBidResult()
        {

        }
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }

        public override void unpack(NetReadBuf readBuf)
        {
            // The whole reply is one byte.
            readBuf.readUInt8(out result);
        }
    }
    
    // 玩家发送兑换积分请求
    public class MsgData_cGuildFoodExchange : MsgData
    {
        /// <summary>
        /// The amount to exchange, as an unsigned 32-bit value. The matching reply class carries
        /// only a one-byte result.
        /// </summary>
        public uint num; //兑换的积分数量

        public MsgData_cGuildFoodExchange()
        {

        }
        public override byte[] pack()
        {
            NetWriteBuf writeBuf = new NetWriteBuf();
            return pack(writeBuf);
        }

        public override byte[] pack(NetWriteBuf buf)
        {
            // Only the amount is written.
            buf.writeUInt32(num);
            return buf.getBuf();
        }
    }
    
    // 兑换积分返回结果
    public class MsgData_sGuildFoodExchangeReuslt : MsgData
    {
        public byte result;

        public MsgData_sGuildFoodExchangeReuslt()
        {

        }
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }

        public override void unpack(NetReadBuf readBuf)
        {
            // The reply body is this single byte. It carries no new totals.
            readBuf.readUInt8(out result);
        }
    }
    
    // 玩家我方行会成员请求
    public class MsgData_cMyGuildMemberList : MsgData
    {
        public MsgData_cMyGuildMemberList()
        {

        }
        public override byte[] pack()
        {
            NetWriteBuf writeBuf = new NetWriteBuf();
            return pack(writeBuf);
        }

        /// <summary>
        /// No fields are written. The body is an empty writer's buffer.
        /// </summary>
        public override byte[] pack(NetWriteBuf buf)
        {
            return buf.getBuf();
        }
    }
    
    // 行会战我方行会成员信息
    public class MsgData_stGuildWarMyMemberItem : MsgData
    {
        public uint actorid; //玩家id
        public string actorname; //玩家名字
        public uint level; //玩家等级
        public byte sex; //玩家性别
        public uint power; //战斗力
        public uint score; //积分
        public byte winnum; //连胜场次

        public MsgData_stGuildWarMyMemberItem()
        {

        }
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }

        /// <summary>
        /// Seven reads in order. level, power and score are 32-bit, while sex and winnum are single
        /// bytes, so winnum can be at most 255.
        /// </summary>
        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt32(out actorid);
            readBuf.readString(out actorname);
            readBuf.readUInt32(out level);
            readBuf.readUInt8(out sex);
            readBuf.readUInt32(out power);
            readBuf.readUInt32(out score);
            readBuf.readUInt8(out winnum);
        }
    }
    
    // 行会战我方行会成员列表返回
    public class MsgData_sReMyGuildMemberList : MsgData
    {
        public uint selfstar; //本方城池积分
        public uint cd; //挑战cd
        /// <summary>
        /// A one-byte count of member items, so at most 255 members fit in one reply.
        /// </summary>
        public byte count; //行会列表
        public List<MsgData_stGuildWarMyMemberItem> item;

        public MsgData_sReMyGuildMemberList()
        {

        }
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }

        /// <summary>
        /// Reads two 32-bit header values, selfstar and cd, then the count, then that many member
        /// items from the same reader.
        /// </summary>
        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt32(out selfstar);
            readBuf.readUInt32(out cd);
            readBuf.readUInt8(out count);
            item = new List<MsgData_stGuildWarMyMemberItem>();
            for (int i = 0; i < count; i++)
            {
                // The local variable item hides the list field of the same name. The add below
                // therefore has to use this.item to reach the list.
                MsgData_stGuildWarMyMemberItem item = new MsgData_stGuildWarMyMemberItem();
                item.unpack(readBuf);
                this.item.Add(item);
            }
        }
    }
    
    // 玩家对方行会成员请求
    public class MsgData_cTarGuildMemberList : MsgData
    {
        public MsgData_cTarGuildMemberList()
        {

        }
        public override byte[] pack()
        {
            NetWriteBuf writeBuf = new NetWriteBuf();
            return pack(writeBuf);
        }

        public override byte[] pack(NetWriteBuf buf)
        {
            // No fields are written, the same as the own-side member request.
            return buf.getBuf();
        }
    }
    
    // 行会战对方行会成员信息
    public class MsgData_stGuildWarTarMemberItem : MsgData
    {
        public uint actorid; //玩家id
        public string actorname; //玩家名字
        public uint level; //玩家等级
        public byte sex; //玩家性别
        public uint power; //战斗力

        public MsgData_stGuildWarTarMemberItem()
        {

        }
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }

        /// <summary>
        /// The same first five fields, in the same order, as the own-side member item, but without
        /// score and winnum. The two item types are therefore not interchangeable when read from
        /// the same bytes.
        /// </summary>
        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt32(out actorid);
            readBuf.readString(out actorname);
            readBuf.readUInt32(out level);
            readBuf.readUInt8(out sex);
            readBuf.readUInt32(out power);
        }
    }
    
    // 行会战对方行会成员列表返回
    public class MsgData_sReTarGuildMemberList : MsgData
    {
        public uint star; //目标城池积分
        public string guildname; //军团名字
        /// <summary>
        /// A one-byte count, read after the 32-bit star value and the guild name string.
        /// </summary>
        public byte count; //列表
        public List<MsgData_stGuildWarTarMemberItem> item;

        public MsgData_sReTarGuildMemberList()
        {

        }
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }

        /// <summary>
        /// Reads star and guildname before the count, then the member items. As in the own-side
        /// list, the local item hides the field, so the list is reached through this.item.
        /// </summary>
        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt32(out star);
            readBuf.readString(out guildname);
            readBuf.readUInt8(out count);
            item = new List<MsgData_stGuildWarTarMemberItem>();
            for (int i = 0; i < count; i++)
            {
                MsgData_stGuildWarTarMemberItem item = new MsgData_stGuildWarTarMemberItem();
                item.unpack(readBuf);
                this.item.Add(item);
            }
        }
    }
    
    // 请求行会战挑战目标
    public class MsgData_cReqGuildChallengeTar : MsgData
    {
        public uint taractorid; //目标id

        public MsgData_cReqGuildChallengeTar()
        {

        }
        public override byte[] pack()
        {
            NetWriteBuf writeBuf = new NetWriteBuf();
            return pack(writeBuf);
        }

        public override byte[] pack(NetWriteBuf buf)
        {
            // The target id is the only field written.
            buf.writeUInt32(taractorid);
            return buf.getBuf();
        }
    }
    
    // 返回行会战挑战目标
    public class MsgData_sRetGuildChallengeTar : MsgData
    {
        public byte result; //result
        public uint taractorid; //目标id

        public MsgData_sRetGuildChallengeTar()
        {

        }
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }

        public override void unpack(NetReadBuf readBuf)
        {
            // The one-byte result is read first, then the 32-bit target id it refers to.
            readBuf.readUInt8(out result);
            readBuf.readUInt32(out taractorid);
        }
    }
    
    // 请求行会战挑战结果
    public class MsgData_cGuildChallengeResult : MsgData
    {
        public byte result; //挑战结果：0胜利,1失败
        public uint taractorid; //目标id

        public MsgData_cGuildChallengeResult()
        {

        }
        public override byte[] pack()
        {
            NetWriteBuf writeBuf = new NetWriteBuf();
            return pack(writeBuf);
        }

        /// <summary>
        /// The order of these two writes is the wire order: the one-byte result, then the 32-bit
        /// target id. Swapping the writes would change the bytes sent.
        /// </summary>
        public override byte[] pack(NetWriteBuf buf)
        {
            buf.writeUInt8(result);
            buf.writeUInt32(taractorid);
            return buf.getBuf();
        }
    }
    
    // 返回行会战挑战结果
    public class MsgData_sRetGuildChallengeResult : MsgData
    {
        public byte result; //挑战结果返回：0胜利,1失败
        public uint score; //获得的积分结果

        public MsgData_sRetGuildChallengeResult()
        {

        }
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }

        public override void unpack(NetReadBuf readBuf)
        {
            // The one-byte result, then the 32-bit score.
            readBuf.readUInt8(out result);
            readBuf.readUInt32(out score);
        }
    }
    
    
    // 请求清除行会战冷却时间
    public class MsgData_cGuildWarClearCD : MsgData
    {
        public MsgData_cGuildWarClearCD()
        {

        }
        public override byte[] pack()
        {
            NetWriteBuf writeBuf = new NetWriteBuf();
            return pack(writeBuf);
        }

        public override byte[] pack(NetWriteBuf buf)
        {
            // No fields are written.
            return buf.getBuf();
        }
    }
    
    // 返回行会战清除冷却结果
    public class MsgData_sRetGuildWarClearCD : MsgData
    {
        public byte result; //结果：0成功清除，1清除失败

        public MsgData_sRetGuildWarClearCD()
        {

        }
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }

        public override void unpack(NetReadBuf readBuf)
        {
            // The only field in this reply.
            readBuf.readUInt8(out result);
        }
    }
    
    // 请求玩家领取积分奖励
    public class MsgData_cGetGuildWarPrize : MsgData
    {
        public MsgData_cGetGuildWarPrize()
        {

        }
        public override byte[] pack()
        {
            NetWriteBuf writeBuf = new NetWriteBuf();
            return pack(writeBuf);
        }

        public override byte[] pack(NetWriteBuf buf)
        {
            return buf.getBuf();
        }
    }
    
    // 行会战积分奖励领取结果返回
    public class MsgData_sRetGetGuildWarPrizeResult : MsgData
    {
        public byte result; //领取结果:0成功领取 1领取失败
        public byte cnt; //奖励道具个数
        public List<MsgData_sAwardItem> items; //items

        public MsgData_sRetGetGuildWarPrizeResult()
        {

        }
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }

        /// <summary>
        /// result and cnt are both single bytes. cnt award items then unpack themselves from the
        /// same reader. The items are read whatever result holds, and a cnt of 0 leaves an empty
        /// list.
        /// </summary>
        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt8(out result);
            readBuf.readUInt8(out cnt);
            items = new List<MsgData_sAwardItem>();
            for (int i = 0; i < cnt; i++)
            {
                MsgData_sAwardItem item = new MsgData_sAwardItem();
                item.unpack(readBuf);
                items.Add(item);
            }
        }
    }
    
    // 行会战粮草更新返回   
    public class MsgData_sGuildFoodUpdate : MsgData
    {
        /// <summary>
        /// Although other replies keep their result in one byte, this one is read as an unsigned
        /// 32-bit value.
        /// </summary>
        public uint result; //行会粮草更新结果

        public MsgData_sGuildFoodUpdate()
        {

        }
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }

        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt32(out result);
        }
    }
    
    // 行会战结束界面返回
    public class MsgData_sGuildWarClosingAccount : MsgData
    {
        public byte result; //0 胜利  1失败
        public uint selfstar; //城池积分
        public uint tarstar; //敌方城池积分
        public string tarname;

        public MsgData_sGuildWarClosingAccount()
        {

        }
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }

        /// <summary>
        /// The one-byte result, then two 32-bit star values, then the enemy name string last.
        /// </summary>
        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt8(out result);
            readBuf.readUInt32(out selfstar);
            readBuf.readUInt32(out tarstar);
            readBuf.readString(out tarname);
        }
    }
    
    // 玩家请求踢出成员
    public class MsgData_cGuildWarkickoutMember : MsgData
    {
        public uint taractorid; //被踢成员actorid

        public MsgData_cGuildWarkickoutMember()
        {

        }
        public override byte[] pack()
        {
            NetWriteBuf writeBuf = new NetWriteBuf();
            return pack(writeBuf);
        }

        public override byte[] pack(NetWriteBuf buf)
        {
            // The target actor id is the only field written.
            buf.writeUInt32(taractorid);
            return buf.getBuf();
        }
    }
    
    // 返回踢出成员
    public class MsgData_sRetGuildWarKickoutMember : MsgData
    {
        public byte result; //结果： 0 成功 1失败
        public uint taractorid; //被踢成员

        public MsgData_sRetGuildWarKickoutMember()
        {

        }
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }

        public override void unpack(NetReadBuf readBuf)
        {
            // The one-byte result, then the 32-bit id of the member it refers to.
            readBuf.readUInt8(out result);
            readBuf.readUInt32(out taractorid);
        }
    }
    
    // 行会战每场战斗结果
    public class MsgData_sRetGuildWarScore : MsgData
    {
        public uint score; //军团积分
        public byte result; //挑战结果返回：0胜利,1失败
        public byte winnum; //玩家连胜场次


        public uint actorid; //发起方玩家id
        public string actorname; //发起方玩家名字
        public string guildname; //自己行会名字

        public uint taractorid; //目标id
        public string taractorname; //目标玩家名字
        public string targuildname; //目标玩家行会名字

        public MsgData_sRetGuildWarScore()
        {

        }
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }

        /// <summary>
        /// Nine reads. First come score, then result and winnum as single bytes. Then the
        /// initiating player's id, name and guild name follow, and finally the target's id, name
        /// and guild name. Each group of three is read id first, then two strings.
        /// </summary>
        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt32(out score);
            readBuf.readUInt8(out result);
            readBuf.readUInt8(out winnum);
            readBuf.readUInt32(out actorid);
            readBuf.readString(out actorname);
            readBuf.readString(out guildname);
            readBuf.readUInt32(out taractorid);
            readBuf.readString(out taractorname);
            readBuf.readString(out targuildname);
        }
    }
    
    // 请求行会战积分奖励
    public class MsgData_cGuildWarScoreAward : MsgData
    {
        /// <summary>
        /// A one-byte tier id, so at most 256 distinct reward tiers can be addressed.
        /// </summary>
        public byte nID; //奖励等级ID

        public MsgData_cGuildWarScoreAward()
        {

        }
        public override byte[] pack()
        {
            NetWriteBuf writeBuf = new NetWriteBuf();
            return pack(writeBuf);
        }

        public override byte[] pack(NetWriteBuf buf)
        {
            // The tier id is the only field written.
            buf.writeUInt8(nID);
            return buf.getBuf();
        }
    }
    
    // 行会战积分奖励领取返回
    public class MsgData_sRetGuildWarScoreAward : MsgData
    {
        public byte result; //返回结果：0 成功 1失败
        public uint state; //奖励状态： 0 可领取 1已领取
        public byte cnt; //奖励道具个数
        public List<MsgData_sAwardItem> items; //items

        public MsgData_sRetGuildWarScoreAward()
        {

        }
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }

        /// <summary>
        /// Reads a one-byte result, a 32-bit state, a one-byte cnt, then cnt award items. The state
        /// is wider than the result, so these widths must be kept exactly.
        /// </summary>
        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt8(out result);
            readBuf.readUInt32(out state);
            readBuf.readUInt8(out cnt);
            items = new List<MsgData_sAwardItem>();
            for (int i = 0; i < cnt; i++)
            {
                MsgData_sAwardItem item = new MsgData_sAwardItem();
                item.unpack(readBuf);
                items.Add(item);
            }
        }
    }
    
    // 请求行会技能信息
    public class MsgData_cGuildSkillInfo : MsgData
    {
        public MsgData_cGuildSkillInfo()
        {

        }
        public override byte[] pack()
        {
            NetWriteBuf writeBuf = new NetWriteBuf();
            return pack(writeBuf);
        }

        public override byte[] pack(NetWriteBuf buf)
        {
            // No fields are written.
            return buf.getBuf();
        }
    }
    
    // 行会技能信息内容
    public class MsgData_stGuildSkillInfo : MsgData
    {
        public uint skillid; // 技能ID
        public uint level; //技能等级

        public MsgData_stGuildSkillInfo()
        {

        }
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }

        /// <summary>
        /// Two unsigned 32-bit reads, skill id first and then level.
        /// </summary>
        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt32(out skillid);
            readBuf.readUInt32(out level);
        }
    }
    
    // 请求行会技能信息返回      
    public class MsgData_sRetGuildSkillInfo : MsgData
    {
        public byte cnt; //技能个数
        public List<MsgData_stGuildSkillInfo> items; //items

        public MsgData_sRetGuildSkillInfo()
        {

        }
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }

        /// <summary>
        /// A one-byte cnt, then that many skill entries of 8 bytes each, read in sequence. The list
        /// is rebuilt on each call.
        /// </summary>
        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt8(out cnt);
            items = new List<MsgData_stGuildSkillInfo>();
            for (int i = 0; i < cnt; i++)
            {
                MsgData_stGuildSkillInfo item = new MsgData_stGuildSkillInfo();
                item.unpack(readBuf);
                items.Add(item);
            }
        }
    }
    
    // 请求行会技能升级
    public class MsgData_cGuildSkillUpgrade : MsgData
    {
        public uint skillid; //技能ID

        public MsgData_cGuildSkillUpgrade()
        {

        }
        public override byte[] pack()
        {
            NetWriteBuf writeBuf = new NetWriteBuf();
            return pack(writeBuf);
        }

        public override byte[] pack(NetWriteBuf buf)
        {
            // The skill id is the only field written.
            buf.writeUInt32(skillid);
            return buf.getBuf();
        }
    }
    
    // 请求行会技能升级返回
    public class MsgData_cRetGuildSkillUpgrade : MsgData
    {
        public byte result; //升级结果:0 成功1 失败 2 行会贡献不足3 行会资金不足 4 技能达到上限 5 行会等级不足
        public uint skillid; //技能ID
        public uint level; //等级
        public uint gx; //消耗的行会贡献

        public MsgData_cRetGuildSkillUpgrade()
        {

        }
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }

        /// <summary>
        /// Four reads: a one-byte result, then skillid, level and gx as 32-bit values. All four are
        /// read whatever result holds.
        /// </summary>
        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt8(out result);
            readBuf.readUInt32(out skillid);
            readBuf.readUInt32(out level);
            readBuf.readUInt32(out gx);
        }
    }
    
    
    
    // 加入阵营请求
    
    public class MsgData_cJoinCamp : MsgData
    {
        /// <summary>
        /// Both pack and unpack handle this one byte, so the same class can be sent as a request
        /// and also filled from received bytes.
        /// </summary>
        public byte campid;

        public MsgData_cJoinCamp()
        {
        }
        
        public override byte[] pack()
        {
            NetWriteBuf writeBuf = new NetWriteBuf();
            return pack(writeBuf);
        }

        public override byte[] pack(NetWriteBuf buf)
        {
            // The camp id is the only field written.
            buf.writeUInt8(campid);
            return buf.getBuf();
        }
        
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }

        public override void unpack(NetReadBuf readBuf)
        {
            // Reads back the same single byte that pack writes.
            readBuf.readUInt8(out campid);
        }
    }
    
    // 领取玩家等级奖励  
    public class MsgData_cReqLevelPrizeList : MsgData
    {
        public MsgData_cReqLevelPrizeList()
        {

        }
        public override byte[] pack()
        {
            NetWriteBuf writeBuf = new NetWriteBuf();
            return pack(writeBuf);
        }

        public override byte[] pack(NetWriteBuf buf)
        {
            // No fields are written.
            return buf.getBuf();
        }
    }
    
    // 领取玩家等级奖励 
    public class MsgData_cReqLevelPrize : MsgData
    {
        /// <summary>
        /// Sent as unsigned 16-bit. This is wider than the one-byte levels in the guild messages
        /// and matches the 16-bit entries in the prize-list reply.
        /// </summary>
        public ushort level;

        public MsgData_cReqLevelPrize()
        {
        }
        
        public override byte[] pack()
        {
            NetWriteBuf writeBuf = new NetWriteBuf();
            return pack(writeBuf);
        }

        public override byte[] pack(NetWriteBuf buf)
        {
            // The level is the only field written.
            buf.writeUInt16(level);
            return buf.getBuf();
        }
    }
    
    // 已领取奖励列表
    public class MsgData_sLevelPrizeList : MsgData
    {
        public byte count;
        public List<ushort> level;

        public MsgData_sLevelPrizeList()
        {
        }
        
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }

        /// <summary>
        /// A one-byte count, followed by count 16-bit levels. Example: count 2 followed by 10 and
        /// 20 gives level = [10, 20]. A count of 0 leaves an empty list.
        /// </summary>
        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt8(out count);
            level = new List<ushort>();
            for (int i = 0; i < count; i++)
            {
                ushort item;
                readBuf.readUInt16(out item);
                level.Add(item);
            }
        }
    }
    
    // 道具奖励信息
    public class MsgData_stLevelPrizeItem : MsgData
    {
        /// <summary>
        /// itemid is read as signed 32-bit and count as unsigned 16-bit, unlike most ids in this
        /// file, which are read as unsigned.
        /// </summary>
        public int itemid;
        public ushort count;

        public MsgData_stLevelPrizeItem()
        {
        }
        
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }

        public override void unpack(NetReadBuf readBuf)
        {
            // The id is read before the count. Each item takes one 32-bit read and one 16-bit
            // read.
            readBuf.readInt32(out itemid);
            readBuf.readUInt16(out count);
        }
    }
    
    // 领取玩家等级奖励结果 
    public class MsgData_sLevelPrize : MsgData
    {
        public byte result; //领取结果
        public ushort level; //领取等级的奖品
        /// <summary>
        /// Unlike the other counts in this file, this one is 16-bit, so up to 65535 prize items can
        /// follow.
        /// </summary>
        public ushort count; //道具列表
        public List<MsgData_stLevelPrizeItem> items;

        public MsgData_sLevelPrize()
        {
        }
        
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }

        /// <summary>
        /// Reads the one-byte result, the 16-bit level and the 16-bit count, then that many prize
        /// items from the same reader. The items are read whatever result holds.
        /// </summary>
        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt8(out result);
            readBuf.readUInt16(out level);
            readBuf.readUInt16(out count);
            items = new List<MsgData_stLevelPrizeItem>();
            for (int i = 0; i < count; i++)
            {
                MsgData_stLevelPrizeItem item = new MsgData_stLevelPrizeItem();
                item.unpack(readBuf);
                items.Add(item);
            }
        }
    }
    
    // 请求基金已领取等级  
    public class MsgData_cReqFundLevelList : MsgData
    {
        public MsgData_cReqFundLevelList()
        {

        }
        public override byte[] pack()
        {
            NetWriteBuf writeBuf = new NetWriteBuf();
            return pack(writeBuf);
        }

        public override byte[] pack(NetWriteBuf buf)
        {
            // No fields are written.
            return buf.getBuf();
        }
    }
    
    // 领取基金
    public class MsgData_cReqGetFund : MsgData
    {
        /// <summary>
        /// The fund level to claim, sent as unsigned 16-bit like the level prize request.
        /// </summary>
        public ushort level;

        public MsgData_cReqGetFund()
        {
        }
        
        public override byte[] pack()
        {
            NetWriteBuf writeBuf = new NetWriteBuf();
            return pack(writeBuf);
        }

        public override byte[] pack(NetWriteBuf buf)
        {
            // The level is the only field written.
            buf.writeUInt16(level);
            return buf.getBuf();
        }
    }
    
    // 购买基金
    public class MsgData_cReqBuyFund : MsgData
    {

        public MsgData_cReqBuyFund()
        {
        }
        
        public override byte[] pack()
        {
            NetWriteBuf writeBuf = new NetWriteBuf();
            return pack(writeBuf);
        }

        public override byte[] pack(NetWriteBuf buf)
        {
            // The buy request has no fields, so only the message class distinguishes it from the
            // other empty requests.
            return buf.getBuf();
        }
    }
    
    // 已领取基金列表
    public class MsgData_sFundLevelList : MsgData
    {
        public byte count;
        public List<ushort> level;

        public MsgData_sFundLevelList()
        {
        }
        
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }

        /// <summary>
        /// The same layout as the level prize list: a one-byte count, then count 16-bit levels,
        /// with a new list on every call.
        /// </summary>
        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt8(out count);
            level = new List<ushort>();
            for (int i = 0; i < count; i++)
            {
                ushort item;
                readBuf.readUInt16(out item);
                level.Add(item);
            }
        }
    }
    
    // 领取基金结果
    public class MsgData_sGetFundResult : MsgData
    {
        public byte result;
        public ushort level;
        public int yuanbao;

        public MsgData_sGetFundResult()
        {
        }
        
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }

        /// <summary>
        /// The one-byte result, then the 16-bit level, then the signed 32-bit yuanbao amount last.
        /// </summary>
        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt8(out result);
            readBuf.readUInt16(out level);
            readBuf.readInt32(out yuanbao);
        }
    }
    
    // 请求累计充值列表
    public class MsgData_cReqRechargeList : MsgData
    {
        public MsgData_cReqRechargeList()
        {

        }
        public override byte[] pack()
        {
            NetWriteBuf writeBuf = new NetWriteBuf();
            return pack(writeBuf);
        }

        public override byte[] pack(NetWriteBuf buf)
        {
            // No fields are written.
            return buf.getBuf();
        }
    }

    // 领取累计充值奖励
    public class MsgData_cReqRecharge : MsgData
    {
        /// <summary>
        /// The reward entry to claim, sent as unsigned 16-bit.
        /// </summary>
        public ushort id;

        public MsgData_cReqRecharge()
        {

        }
        public override byte[] pack()
        {
            NetWriteBuf writeBuf = new NetWriteBuf();
            return pack(writeBuf);
        }

        public override byte[] pack(NetWriteBuf buf)
        {
            // The id is the only field written.
            buf.writeUInt16(id);
            return buf.getBuf();
        }
    }
        
    // 累计充值列表
    public class MsgData_sRechargeList : MsgData
    {
        public int state; //02 2未领取条件不满足 1已领取 2未领取条件满足
        public uint value; //累计充值总额
    
        public MsgData_sRechargeList()
        {
        }
        
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }

        public override void unpack(NetReadBuf readBuf)
        {
            // state is read as a signed 32-bit value and value as unsigned 32-bit. The message
            // holds one state and one total, with no list of entries.
            readBuf.readInt32(out state);
            readBuf.readUInt32(out value);
        }
    }

    // 道具奖励信息
    public class MsgData_stRechargeItem : MsgData
    {
        public int itemid;
        public ushort count;
    
        public MsgData_stRechargeItem()
        {
        }
    
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }
    
        /// <summary>
        /// The same layout as the level prize item: a signed 32-bit id, then an unsigned 16-bit
        /// count, read in that order.
        /// </summary>
        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readInt32(out itemid);
            readBuf.readUInt16(out count);
        }
    }

}
