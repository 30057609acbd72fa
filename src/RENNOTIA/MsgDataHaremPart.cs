/*
 * Defines message bodies for a client-server protocol, one class per message, covering harem
 * challenges, partner skills, item swaps, activities, rankings, world and guild bosses, and a
 * treasure event. Each class packs its public fields into a NetWriteBuf, unpacks them from a
 * NetReadBuf, or, in one case, does both. Every class has the same two-step shape: the
 * parameterless pack() or the byte-range unpack builds a fresh buffer object and passes it to the
 * overload that takes a buffer, which does the field-by-field work. The order of reads and writes
 * in those overloads is the wire layout, so reordering or retyping a field changes what the peer
 * sees. Variable-length parts are a count field followed by that many elements, and nested element
 * types share the same buffer object so they continue in sequence.
 */
using System.Collections.Generic;

namespace RENNOTIA
{
    //这个文件内容为自动生成
     public class MsgData_sHaremList : MsgData
    {
        /// <summary>
        /// Received list of harem entries; the loop adds exactly count MsgData_HaremOne records, so
        /// once unpacking completes list.Count equals count.
        /// </summary>
        public ushort count;  //花瓣数量
        public List<MsgData_HaremOne> list;
        public MsgData_sHaremList() { }
        /// <summary>
        /// Wraps the byte range that starts at index and runs len bytes in a new NetReadBuf, then
        /// defers to the reader overload, so both entry points decode identically.
        /// </summary>
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);

            unpack(readBuf);
        }

        public override void unpack(NetReadBuf readBuf)
        {
            // readUInt16 takes an out ushort, so the field type must match the read call exactly;
            // retyping count without changing the call does not compile.
            readBuf.readUInt16(out count);
            // The list is created before the loop, so a count of 0 leaves an empty list rather
            // than null. Unpacking the same object again replaces the earlier list instead of
            // appending to it.
            list = new List<MsgData_HaremOne>();

            for (int i = 0; i < count; ++i) {
                MsgData_HaremOne msg = new MsgData_HaremOne();
                // Each element reads from the same readBuf and continues where the count or the
                // previous element stopped. For count = 2 the layout is the 16-bit count, then
                // element one's fields, then element two's.
                msg.unpack(readBuf);
                list.Add(msg);
            }
        }
    }

    public class MsgData_sNewHarem : MsgData
    {
        /// <summary>
        /// The id is read as a 16-bit value, narrower than the 32-bit id fields used by the flower,
        /// state and select messages further down.
        /// </summary>
        public ushort id;  //新的花心id
        public MsgData_sNewHarem() { }
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }

        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt16(out id);
        }
    }

    public class MsgData_cReqBeChallengerHarem : MsgData
    {
        /// <summary>
        /// Request with no payload: pack(buf) adds no fields and returns buf.getBuf() unchanged.
        /// </summary>
        public MsgData_cReqBeChallengerHarem() { }
        public override byte[] pack()
        {
            // pack() always starts from a new NetWriteBuf. pack(buf) can also be called directly
            // to append to an existing buffer, as MsgData_cChangeHunItems does for its items.
            NetWriteBuf writeBuf = new NetWriteBuf();
            return pack(writeBuf);
        }

        public override byte[] pack(NetWriteBuf buf)
        {

            return buf.getBuf();
        }
    }

    public class MsgData_sBeChallengerHaremInfo : MsgData
    {
        /// <summary>
        /// count prefixes a list of bare 32-bit actor ids rather than nested messages, so each pass
        /// of the loop reads exactly one uint.
        /// </summary>
        public ushort count;    //返回信息数量
        public List<uint> actorid;  //id列表
        public MsgData_sBeChallengerHaremInfo() { }
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);

            unpack(readBuf);
        }

        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt16(out count);
            actorid = new List<uint>();

            // Example: count = 3 makes three readUInt32 calls and yields an actorid list of three
            // ids in wire order; count = 0 yields an empty list.
            for (int i = 0; i < count; ++i) {
                uint msg;
                readBuf.readUInt32(out msg);
                actorid.Add(msg);
            }
        }
    }
    //查看被挑战记录
    public class MsgData_cReqBeChallengNotes : MsgData
    {
        /// <summary>
        /// Carries no fields, like MsgData_cReqBeChallengerHarem; pack(buf) returns the buffer
        /// unchanged.
        /// </summary>
        public MsgData_cReqBeChallengNotes() { }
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

    public class MsgData_stHaremWarNotes : MsgData
    {
        /// <summary>
        /// Element type decoded inside MsgData_sRetBeChallengNotes' loop. Its fields are read in
        /// the order time, taractorid, tarname.
        /// </summary>
        public uint time;//记录发生时间
        public uint taractorid;     //实施攻击玩家
        public string tarname;    //攻击者玩家角色名字
        public MsgData_stHaremWarNotes() { }
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);

            unpack(readBuf);
        }

        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt32(out time);
            readBuf.readUInt32(out taractorid);
            // readString consumes the name after the two fixed 32-bit fields. Records sit back to
            // back in the enclosing list, so the next record starts wherever this string ends.
            readBuf.readString(out tarname);
        }
    }

    public class MsgData_sRetBeChallengNotes : MsgData
    {
        /// <summary>
        /// Decodes count back-to-back war records into harem. With count = 0 the list is empty and
        /// no record bytes are read.
        /// </summary>
        public ushort count;  //记录数量
        public List<MsgData_stHaremWarNotes> harem;
        public MsgData_sRetBeChallengNotes() { }
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);

            unpack(readBuf);
        }

        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt16(out count);
            harem = new List<MsgData_stHaremWarNotes>();

            for (int i = 0; i < count; ++i) {
                MsgData_stHaremWarNotes msg = new MsgData_stHaremWarNotes();
                msg.unpack(readBuf);
                harem.Add(msg);
            }
        }
    }
    //协议暂定
    public class MsgData_sCompeteResult : MsgData
    {
        public sbyte result;//比武结果  true 赢  false 输
        public MsgData_sCompeteResult() { }
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);

            unpack(readBuf);
        }

        public override void unpack(NetReadBuf readBuf)
        {
            // Read as a signed 8-bit value through readInt8, so result must stay an sbyte to match
            // the out parameter.
            readBuf.readInt8(out result);
        }
    }

    //比武开始
    public class MsgData_cHaremWar : MsgData
    {
        /// <summary>
        /// Outgoing challenge start: writes taractorid and then beautyid, both unsigned 32-bit, so
        /// the receiver must read them in that order.
        /// </summary>
        public uint taractorid; //目标对象actorid
        public uint beautyid;   //攻击角色伴侣id
        public MsgData_cHaremWar() { }
        public override byte[] pack()
        {
            NetWriteBuf writeBuf = new NetWriteBuf();
            return pack(writeBuf);
        }

        public override byte[] pack(NetWriteBuf buf)
        {
            buf.writeUInt32(taractorid);
            buf.writeUInt32(beautyid);
            return buf.getBuf();
        }
    }

    public class MsgData_sHaremWarResult : MsgData
    {
        /// <summary>
        /// The result is read first as an unsigned byte. It is followed by a signed 32-bit
        /// targetActorID and an unsigned 32-bit beautyid, and each field's signedness is tied to
        /// its read call below.
        /// </summary>
        public byte result;        //挑战结果 1 挑战胜利，targetActorID花心挑战者名字    2：挑战失败，targetActorID失败花心名字                  3：挑战成功，但没有花心可以占领
        public int targetActorID;   //对手id
        public uint beautyid;        //失败arctorid对应的伴侣

        public MsgData_sHaremWarResult() { }
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);

            unpack(readBuf);
        }

        public override void unpack(NetReadBuf readBuf)
        {
            // Read order is result, targetActorID, beautyid. Moving a line shifts every later
            // field by the width of the moved one.
            readBuf.readUInt8(out result);
            readBuf.readInt32(out targetActorID);
            readBuf.readUInt32(out beautyid);
        }
    }
    //新版比武
    public class MsgData_cChallengHaremResult : MsgData
    {
        /// <summary>
        /// Client report of the challenge outcome. pack writes result as one byte ahead of
        /// taractorid and beautyid, which is the layout of MsgData_cHaremWar with the result byte
        /// prepended.
        /// </summary>
        public byte result;     //攻击结果  1代表挑战胜利    2代表挑战失败     3代表挑战成功，但没有花心可以占领
        public uint taractorid; //目标对象actorid
        public uint beautyid;   //攻击角色伴侣id
        public MsgData_cChallengHaremResult() { }
        public override byte[] pack()
        {
            NetWriteBuf writeBuf = new NetWriteBuf();
            return pack(writeBuf);
        }

        public override byte[] pack(NetWriteBuf buf)
        {
            // writeUInt8 comes first, so the peer reads a single byte before the two 32-bit ids.
            buf.writeUInt8(result);
            buf.writeUInt32(taractorid);
            buf.writeUInt32(beautyid);
            return buf.getBuf();
        }
    }

    public class MsgData_sRetChallengHaremResult : MsgData
    {
        /// <summary>
        /// Reply carrying only the one unsigned result byte, with no ids.
        /// </summary>
        public byte result;     //攻击结果  1代表挑战胜利    2代表挑战失败     3代表挑战成功，但没有花心可以占领
        public MsgData_sRetChallengHaremResult() { }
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

    //给花心浇水
    public class MsgData_sHaremflowers : MsgData
    {
        /// <summary>
        /// Watering record element used inside MsgData_sHaremStates: a 32-bit id followed by a
        /// signed 16-bit flowersnum.
        /// </summary>
        public uint id; //花心id
        public short flowersnum;//浇水次数
        public MsgData_sHaremflowers() { }
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);

            unpack(readBuf);
        }

        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt32(out id);
            readBuf.readInt16(out flowersnum);
        }
    }

    public class MsgData_sHaremStates : MsgData
    {
        /// <summary>
        /// Three fixed fields come before the variable part: 16-bit haremrob, 32-bit haremid, then
        /// the 16-bit count that sizes yuanbaoflowers.
        /// </summary>
        public ushort haremrob;//选择的抢占方式(0方式1,1 方式2)
        public uint haremid;  //花心id
        public ushort count;  //元宝方式浇花次数
        public List<MsgData_sHaremflowers> yuanbaoflowers;
        public MsgData_sHaremStates() { }
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);

            unpack(readBuf);
        }

        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt16(out haremrob);
            readBuf.readUInt32(out haremid);
            readBuf.readUInt16(out count);
            yuanbaoflowers = new List<MsgData_sHaremflowers>();

            // Example: count = 2 reads two MsgData_sHaremflowers records, each a 32-bit id and a
            // 16-bit flowersnum, and appends them in wire order.
            for (int i = 0; i < count; ++i) {
                MsgData_sHaremflowers msg = new MsgData_sHaremflowers();
                msg.unpack(readBuf);
                yuanbaoflowers.Add(msg);
            }
        }
    }

    //选择世界花心
    public class MsgData_cSelectHarem : MsgData
    {
        /// <summary>
        /// Sends only the chosen id, as an unsigned 32-bit value.
        /// </summary>
        public uint id;
        public MsgData_cSelectHarem() { }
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
    //--------------伴侣技能--------------
    //请求技能战斗列表
    public class MsgData_cReqSkillJoinAtkList : MsgData
    {
        /// <summary>
        /// No payload; pack(buf) adds nothing before returning the buffer.
        /// </summary>
        public MsgData_cReqSkillJoinAtkList() { }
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
    //请求激活技能
    public class MsgData_cReqActiveSkillJA : MsgData
    {
        /// <summary>
        /// skillid is written as a signed 32-bit value, the same width and sign as the skillid
        /// fields read by the skill reply classes below.
        /// </summary>
        public int skillid;//技能ID
        public MsgData_cReqActiveSkillJA() { }
        public override byte[] pack()
        {
            NetWriteBuf writeBuf = new NetWriteBuf();
            return pack(writeBuf);
        }

        public override byte[] pack(NetWriteBuf buf)
        {
            buf.writeInt32(skillid);
            return buf.getBuf();
        }
    }
    //技能升星
    public class MsgData_cReqSkillJAStarUp : MsgData
    {
        /// <summary>
        /// Same single signed 32-bit skillid layout as MsgData_cReqActiveSkillJA, so the two
        /// messages' bodies have the same shape.
        /// </summary>
        public int skillid;//技能ID
        public MsgData_cReqSkillJAStarUp() { }
        public override byte[] pack()
        {
            NetWriteBuf writeBuf = new NetWriteBuf();
            return pack(writeBuf);
        }

        public override byte[] pack(NetWriteBuf buf)
        {
            buf.writeInt32(skillid);
            return buf.getBuf();
        }
    }
    //请求激活了
    public class MsgData_cReqSkillJAAchieve : MsgData
    {
        /// <summary>
        /// neststar goes out as one unsigned byte, while MsgData_sRetSkillJAAchieve reads its
        /// starnum as a signed 32-bit value, so the request and reply widths differ.
        /// </summary>
        public byte neststar;//几重天
        public MsgData_cReqSkillJAAchieve() { }
        public override byte[] pack()
        {
            NetWriteBuf writeBuf = new NetWriteBuf();
            return pack(writeBuf);
        }

        public override byte[] pack(NetWriteBuf buf)
        {
            buf.writeUInt8(neststar);
            return buf.getBuf();
        }
    }
    //发送设置技能
    public class MsgData_cSetSkillJA : MsgData
    {
        /// <summary>
        /// Another single signed 32-bit skillid payload, written with writeInt32.
        /// </summary>
        public int skillid;
        public MsgData_cSetSkillJA() { }
        public override byte[] pack()
        {
            NetWriteBuf writeBuf = new NetWriteBuf();
            return pack(writeBuf);
        }

        public override byte[] pack(NetWriteBuf buf)
        {
            buf.writeInt32(skillid);
            return buf.getBuf();
        }
    }
    //返回技能战斗列表
    public class MsgData_sRetSkillJoinAtkList : MsgData
    {
        /// <summary>
        /// A fixed header of two signed 32-bit values and a 16-bit count, followed by count
        /// MsgData_stSkillJoinAtkInfo records read through the same reader.
        /// </summary>
        public int curskillid;//当前技能ID
        public int curstar;//当前技能星级
        public ushort count;
        public List<MsgData_stSkillJoinAtkInfo> items;
        public MsgData_sRetSkillJoinAtkList() { }
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);

            unpack(readBuf);
        }

        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readInt32(out curskillid);
            readBuf.readInt32(out curstar);
            readBuf.readUInt16(out count);
            // Recreated on every unpack, so items is never null afterwards and holds exactly count
            // entries once the loop finishes.
            items = new List<MsgData_stSkillJoinAtkInfo>();

            for (int i = 0; i < count; ++i) {
                MsgData_stSkillJoinAtkInfo msg = new MsgData_stSkillJoinAtkInfo();
                msg.unpack(readBuf);
                items.Add(msg);
            }
        }
    }
    //返回激活技能
    public class MsgData_sRetActiveSkillJA : MsgData
    {
        /// <summary>
        /// This class and the three replies after it (star-up, achieve and set) read the same
        /// layout: an unsigned result byte followed by a signed 32-bit value.
        /// </summary>
        public byte result;//返回
        public int skillid;
        public MsgData_sRetActiveSkillJA() { }
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);

            unpack(readBuf);
        }

        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt8(out result);
            readBuf.readInt32(out skillid);
        }
    }

    //返回技能升星
    public class MsgData_sRetSkillJAStarUp : MsgData
    {
        /// <summary>
        /// Same byte-then-int32 layout as MsgData_sRetActiveSkillJA; the second value is named
        /// skillid here as well.
        /// </summary>
        public byte result;//返回
        public int skillid;
        public MsgData_sRetSkillJAStarUp() { }
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);

            unpack(readBuf);
        }

        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt8(out result);
            readBuf.readInt32(out skillid);
        }
    }

    //返回激活了预约
    public class MsgData_sRetSkillJAAchieve : MsgData
    {
        /// <summary>
        /// Same layout again, but the 32-bit value lands in starnum instead of a skill id.
        /// </summary>
        public byte result;//返回
        public int starnum;//几重天
        public MsgData_sRetSkillJAAchieve() { }
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);

            unpack(readBuf);
        }

        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt8(out result);
            readBuf.readInt32(out starnum);
        }
    }
    //返回设置技能
    public class MsgData_sRetSetSkillJA : MsgData
    {
        /// <summary>
        /// The last of the four byte-then-int32 replies, identical in shape to
        /// MsgData_sRetActiveSkillJA.
        /// </summary>
        public byte result;//返回
        public int skillid;
        public MsgData_sRetSetSkillJA() { }
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);

            unpack(readBuf);
        }

        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt8(out result);
            readBuf.readInt32(out skillid);
        }
    }
    //开蛋替换道具信息
    public class MsgData_cChangeHunItemInfo : MsgData
    {
        /// <summary>
        /// The only class here that both packs and unpacks, and it uses the same order on each side
        /// (32-bit itemid, then 16-bit count), so a value packed by it reads back field for field.
        /// </summary>
        public uint itemid;//道具ID
        public ushort count;//数量
        public MsgData_cChangeHunItemInfo() { }
        public override byte[] pack()
        {
            NetWriteBuf writeBuf = new NetWriteBuf();
            return pack(writeBuf);
        }

        public override byte[] pack(NetWriteBuf buf)
        {
            buf.writeUInt32(itemid);
            buf.writeUInt16(count);
            return buf.getBuf();
        }
        /// <summary>
        /// Having an unpack side lets MsgData_sRetChangeHun reuse this layout for its reply.
        /// </summary>
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);

            unpack(readBuf);
        }

        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt32(out itemid);
            readBuf.readUInt16(out count);
        }
    }

    public class MsgData_cChangeHunItems : MsgData
    {
        /// <summary>
        /// count is a single byte, so at most 255 items can be described, however long the items
        /// list is.
        /// </summary>
        public byte count;/*道具个数*/
        public List<MsgData_cChangeHunItemInfo> items;
        public MsgData_cChangeHunItems() { }
        public override byte[] pack()
        {
            NetWriteBuf writeBuf = new NetWriteBuf();
            return pack(writeBuf);
        }

        public override byte[] pack(NetWriteBuf buf)
        {
            // The loop is driven by count, not items.Count. items must hold at least count entries
            // or the indexer throws ArgumentOutOfRangeException, and entries past count are not
            // sent. With count = 0, items is never touched and may be null.
            buf.writeUInt8(count);

            for (int i = 0; i < count; ++i) {
                MsgData_cChangeHunItemInfo msg = this.items[i];
                // Each item appends to the shared buf, and the byte[] returned by msg.pack is
                // discarded. Example: count = 2 writes the count byte, then item 0's itemid and
                // count, then item 1's.
                msg.pack(buf);
            }
            return buf.getBuf();
        }
    }
    //返回开魂物品替换
    public class MsgData_sRetChangeHun : MsgData
    {
        /// <summary>
        /// The reply wraps a single MsgData_cChangeHunItemInfo rather than a list.
        /// </summary>
        public MsgData_cChangeHunItemInfo item;
        public MsgData_sRetChangeHun() { }
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);

            unpack(readBuf);
        }

        public override void unpack(NetReadBuf readBuf)
        {
            // A new item object is created on every unpack, so references taken to an earlier item
            // keep their old values.
            item = new MsgData_cChangeHunItemInfo();
            item.unpack(readBuf);
        }
    }
    /*--------活动-----------*/
    public class MsgData_cActivityIsOpen : MsgData
    {
        /// <summary>
        /// ActivityID is sent as one byte. The reply reads its own ActivityID byte before the
        /// result byte.
        /// </summary>
        public byte ActivityID;/*活动枚举*/
        public MsgData_cActivityIsOpen() { }
        public override byte[] pack()
        {
            NetWriteBuf writeBuf = new NetWriteBuf();
            return pack(writeBuf);
        }

        public override byte[] pack(NetWriteBuf buf)
        {
            buf.writeUInt8(ActivityID);
            return buf.getBuf();
        }
    }

    public class MsgData_sActivityIsOpen : MsgData
    {
        public byte ActivityID;/*活动枚举*/
        public byte result;/*0,开启中，1活动未开启，2活动关闭*/
        public MsgData_sActivityIsOpen() { }
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);

            unpack(readBuf);
        }

        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt8(out ActivityID);
            readBuf.readUInt8(out result);
        }
    }
    /*--------排行榜-----------*/
    //请求某类排行榜某一页信息
    public class MsgData_cReqRankingPage : MsgData
    {
        /// <summary>
        /// Two single bytes, type then page, so each is limited to 0–255.
        /// </summary>
        public byte nType;//排行榜类型
        public byte nPage;//请求贝壳排行页号
        public MsgData_cReqRankingPage() { }
        public override byte[] pack()
        {
            NetWriteBuf writeBuf = new NetWriteBuf();
            return pack(writeBuf);
        }

        public override byte[] pack(NetWriteBuf buf)
        {
            buf.writeUInt8(nType);
            buf.writeUInt8(nPage);
            return buf.getBuf();
        }
    }
    public class MsgData_sRankingPageInfo : MsgData
    {
        /// <summary>
        /// Ranking entry shared by MsgData_sRankingPage and MsgData_sRetStatueInfo. Fields are read
        /// as uint32, uint16, uint32, two bytes, uint32 and then two strings, so all fixed-width
        /// values come before the names.
        /// </summary>
        public uint Point; //等级总分
        /// <summary>
        /// In unpack(byte[] bytes, int index, int len) the parameter index hides this field, so
        /// inside that overload index means the byte offset, not the rank.
        /// </summary>
        public ushort index;//排行
        public uint ID;		//id
        public byte level;//等级
        public byte vocation;  //职业
        public uint power;    // 战力
        public string name;   //名字
        public string param5;   //参数5
        public MsgData_sRankingPageInfo() { }
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);

            unpack(readBuf);
        }

        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt32(out Point);
            readBuf.readUInt16(out index);
            readBuf.readUInt32(out ID);
            readBuf.readUInt8(out level);
            readBuf.readUInt8(out vocation);
            readBuf.readUInt32(out power);
            readBuf.readString(out name);
            readBuf.readString(out param5);
        }
    }
    //返回某类型排行榜某页信息
    public class MsgData_sRankingPage : MsgData
    {
        /// <summary>
        /// Only ncnt sets how many entries follow. nCount and nMyRanking are plain values that do
        /// not change how many records are read.
        /// </summary>
        public byte nType;  //排行榜类型
        public byte nPage;   //返回页号
        public ushort nCount; //若是随机数，代表页数
        public ushort nMyRanking;  //自己的排名
        public byte ncnt;
        public List<MsgData_sRankingPageInfo> items;
        public MsgData_sRankingPage() { }
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);

            unpack(readBuf);
        }

        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt8(out nType);
            readBuf.readUInt8(out nPage);
            readBuf.readUInt16(out nCount);
            readBuf.readUInt16(out nMyRanking);
            // ncnt is a byte, so a page holds at most 255 entries. Example: ncnt = 10 reads ten
            // MsgData_sRankingPageInfo records after the five header fields.
            readBuf.readUInt8(out ncnt);
            items = new List<MsgData_sRankingPageInfo>();

            for (int i = 0; i < ncnt; ++i) {
                MsgData_sRankingPageInfo msg = new MsgData_sRankingPageInfo();
                msg.unpack(readBuf);
                items.Add(msg);
            }
        }
    }
    //请求雕像排行榜数据
    public class MsgData_cReqStatueInfo : MsgData
    {
        /// <summary>
        /// No payload; pack(buf) returns the buffer as given.
        /// </summary>
        public MsgData_cReqStatueInfo() { }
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

    public class MsgData_sRetStatueInfo : MsgData
    {
        /// <summary>
        /// Uses the same entry type as ranking pages, but only a byte count precedes the records,
        /// with no type, page or own-rank fields.
        /// </summary>
        public byte ncnt;
        public List<MsgData_sRankingPageInfo> items;
        public MsgData_sRetStatueInfo() { }
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);

            unpack(readBuf);
        }

        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt8(out ncnt);
            items = new List<MsgData_sRankingPageInfo>();

            for (int i = 0; i < ncnt; ++i) {
                MsgData_sRankingPageInfo msg = new MsgData_sRankingPageInfo();
                msg.unpack(readBuf);
                items.Add(msg);
            }
        }
    }
    public class MsgData_sRealTimePK1v1Ready : MsgData
    {
        /// <summary>
        /// Single unsigned 32-bit ID and nothing else.
        /// </summary>
        public uint ID;//生成的对手	
        public MsgData_sRealTimePK1v1Ready() { }
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);

            unpack(readBuf);
        }

        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt32(out ID);
        }
    }
    //世界boss
    public class MsgData_sGetWorldBoss : MsgData
    {
        /// <summary>
        /// Flat record of ten fields. level is 32-bit while id is one byte, and actorname is read
        /// last, so every fixed-width value is consumed before the string.
        /// </summary>
        public byte state;///* 0 表示正在战斗 1 表示等待开始 2 表示战斗结束 */
        public uint hp;     /*剩余血量 */
        public uint times; /*挑战次数*/
        public uint buytimes;/*已经购买的次数*/
        public uint level;    /*boss等级*/
        public byte id;   /*boss ID */
        public uint myhurt; /*伤害 服务器在boss死亡时发送 矩形*/
        public uint honor;  /*荣誉值*/
        public uint awarddata;//本次奖励ID（0，代表没有奖励）
        public string actorname;  /*发送本条记录玩家名*/
        public MsgData_sGetWorldBoss() { }
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);

            unpack(readBuf);
        }

        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt8(out state);
            readBuf.readUInt32(out hp);
            readBuf.readUInt32(out times);
            readBuf.readUInt32(out buytimes);
            readBuf.readUInt32(out level);
            readBuf.readUInt8(out id);
            readBuf.readUInt32(out myhurt);
            readBuf.readUInt32(out honor);
            readBuf.readUInt32(out awarddata);
            readBuf.readString(out actorname);
        }
    }
    //世界boss请求领取排行榜奖励
    public class MsgData_cGetWBaward : MsgData
    {
        /// <summary>
        /// id is an unsigned 16-bit value in both this request and MsgData_sGetWBaward.
        /// </summary>
        public ushort id;
        public MsgData_cGetWBaward() { }
        public override byte[] pack()
        {
            NetWriteBuf writeBuf = new NetWriteBuf();
            return pack(writeBuf);
        }

        public override byte[] pack(NetWriteBuf buf)
        {
            buf.writeUInt16(id);
            return buf.getBuf();
        }
    }
    //世界boss排行榜排名奖励信息
    public class MsgData_sGetWBaward : MsgData
    {
        /// <summary>
        /// Reply body is just the 16-bit id.
        /// </summary>
        public ushort id;/*领取的奖励，传入时为0 */
        public MsgData_sGetWBaward() { }
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);

            unpack(readBuf);
        }

        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt16(out id);
        }
    }
    //开始战斗
    public class MsgData_cFightWorldBoss : MsgData
    {
        /// <summary>
        /// nType is the only byte sent; MsgData_cReqEnterBossFB uses the same one-byte layout.
        /// </summary>
        public byte nType;//0，战斗，1，购买，2鼓舞
        public MsgData_cFightWorldBoss() { }
        public override byte[] pack()
        {
            NetWriteBuf writeBuf = new NetWriteBuf();
            return pack(writeBuf);
        }

        public override byte[] pack(NetWriteBuf buf)
        {
            buf.writeUInt8(nType);
            return buf.getBuf();
        }
    }
    //公会boss战
    public class MsgData_sGuildBossAwardInfo : MsgData
    {
        /// <summary>
        /// Two-byte element (viplevel, count) read inside MsgData_sGuildBossInfo's list.
        /// </summary>
        public byte viplevel;/*VIP等级*/
        public byte count;/*装备数量*/
        public MsgData_sGuildBossAwardInfo() { }
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);

            unpack(readBuf);
        }

        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt8(out viplevel);
            readBuf.readUInt8(out count);
        }
    }

    public class MsgData_sGuildBossInfo : MsgData
    {
        /// <summary>
        /// Seven fixed fields, a byte state and six 32-bit values, come before the byte ncnt that
        /// sizes items.
        /// </summary>
        public byte state;/*状态 0表示正在战斗 1表示冷却 2表示关卡领取状态*/
        public uint hp; /*剩余血量*/
        public uint cd;/*冷却结束时间*/
        public uint id;/*关卡ID*/
        public uint myhurt;/*我的伤害*/
        public uint LastHitID;/*最后击杀BOSSID*/
        public uint guwu;/*鼓舞次数*/
        public byte ncnt;
        public List<MsgData_sGuildBossAwardInfo> items;
        public MsgData_sGuildBossInfo() { }
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);

            unpack(readBuf);
        }

        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt8(out state);
            readBuf.readUInt32(out hp);
            readBuf.readUInt32(out cd);
            readBuf.readUInt32(out id);
            readBuf.readUInt32(out myhurt);
            readBuf.readUInt32(out LastHitID);
            readBuf.readUInt32(out guwu);
            readBuf.readUInt8(out ncnt);
            items = new List<MsgData_sGuildBossAwardInfo>();

            // Example: ncnt = 3 reads three viplevel/count byte pairs; ncnt = 0 leaves items
            // empty.
            for (int i = 0; i < ncnt; ++i) {
                MsgData_sGuildBossAwardInfo msg = new MsgData_sGuildBossAwardInfo();
                msg.unpack(readBuf);
                items.Add(msg);
            }
        }
    }
    public class MsgData_cReqEnterBossFB : MsgData
    {
        /// <summary>
        /// One byte written with writeUInt8, the same layout as MsgData_cFightWorldBoss.
        /// </summary>
        public byte nType; //0，挑战，1,购买，2鼓舞
        public MsgData_cReqEnterBossFB() { }
        public override byte[] pack()
        {
            NetWriteBuf writeBuf = new NetWriteBuf();
            return pack(writeBuf);
        }

        public override byte[] pack(NetWriteBuf buf)
        {
            buf.writeUInt8(nType);

            return buf.getBuf();
        }
    }
    public class MsgData_cReqGBBossAward : MsgData
    {
        /// <summary>
        /// nIndex is sent as one byte, which limits it to 0–255.
        /// </summary>
        public byte nIndex; /*领取领取的是第几个物品*/
        public MsgData_cReqGBBossAward() { }
        public override byte[] pack()
        {
            NetWriteBuf writeBuf = new NetWriteBuf();
            return pack(writeBuf);
        }

        public override byte[] pack(NetWriteBuf buf)
        {
            buf.writeUInt8(nIndex);
            return buf.getBuf();
        }
    }

    public class MsgData_sGBBossAward : MsgData
    {
        /// <summary>
        /// errcode is read last, after itemid and count, so both item fields are always consumed
        /// whatever the code turns out to be.
        /// </summary>
        public uint itemid;
        public uint count;
        public byte errcode; /*0表示成功，1表示剩余个数不足，2表示不能领取*/
        public MsgData_sGBBossAward() { }
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);

            unpack(readBuf);
        }

        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt32(out itemid);
            readBuf.readUInt32(out count);
            readBuf.readUInt8(out errcode);
        }
    }
    public class MsgData_sGBGuwu : MsgData
    {
        /// <summary>
        /// Body is a single unsigned error byte.
        /// </summary>
        public byte errcode;/*0表示成功，1表示钻石不足*/
        public MsgData_sGBGuwu() { }
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);

            unpack(readBuf);
        }

        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt8(out errcode);
        }
    }
    public class MsgData_sGBBossAwardInfoitem : MsgData
    {
        /// <summary>
        /// Element of MsgData_sGBBossAwardInfo: a byte index and two 32-bit values, then the Name
        /// string last.
        /// </summary>
        public byte nIndex;
        public uint itemid;   /*装备ID*/
        public uint count;  /*装备数量*/
        public string Name;/*MAXNAMELEN 挑战成功玩家名（人形szName）*/
        public MsgData_sGBBossAwardInfoitem() { }
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);

            unpack(readBuf);
        }

        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt8(out nIndex);
            readBuf.readUInt32(out itemid);
            readBuf.readUInt32(out count);
            readBuf.readString(out Name);
        }
    }

    public class MsgData_sGBBossAwardInfo : MsgData
    {
        /// <summary>
        /// MyAward comes before the byte ncnt. The entries follow back to back and each ends with a
        /// string, so where an entry starts depends on the length of the previous entry's Name.
        /// </summary>
        public uint MyAward;
        public byte ncnt;
        public List<MsgData_sGBBossAwardInfoitem> items;
        public MsgData_sGBBossAwardInfo() { }
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);

            unpack(readBuf);
        }

        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt32(out MyAward);
            readBuf.readUInt8(out ncnt);
            items = new List<MsgData_sGBBossAwardInfoitem>();

            for (int i = 0; i < ncnt; ++i) {
                MsgData_sGBBossAwardInfoitem msg = new MsgData_sGBBossAwardInfoitem();
                msg.unpack(readBuf);
                items.Add(msg);
            }
        }
    }
    //宝物活动
    public class MsgData_cPetJueXing : MsgData
    {
        /// <summary>
        /// petuid is one byte here, as in MsgData_sPetJueXing and as petid in
        /// MsgData_cPetDoJuexing.
        /// </summary>
        public byte petuid; /*伙伴ID*/
        public MsgData_cPetJueXing() { }
        public override byte[] pack()
        {
            NetWriteBuf writeBuf = new NetWriteBuf();
            return pack(writeBuf);
        }

        public override byte[] pack(NetWriteBuf buf)
        {
            buf.writeUInt8(petuid);
            return buf.getBuf();
        }
    }
    public class MsgData_sPetJueXing : MsgData
    {
        /// <summary>
        /// result is read as a signed byte, unlike the unsigned result bytes elsewhere; the three
        /// fields after it are unsigned bytes.
        /// </summary>
        public sbyte result;   /*结果,//0成功，1道具不足2增加道具失败，3扣除道具失败*/
        public byte petuid; /*伙伴ID*/
        public byte oldstar; /*原有星级*/
        public byte newstar; /*新星级*/
        public MsgData_sPetJueXing() { }
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);

            unpack(readBuf);
        }

        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readInt8(out result);
            readBuf.readUInt8(out petuid);
            readBuf.readUInt8(out oldstar);
            readBuf.readUInt8(out newstar);
        }
    }

    public class MsgData_sGetBaoWuHDInfoItem : MsgData
    {
        /// <summary>
        /// Per-day element with two independent length-prefixed arrays: ncnt sizes taskinfos
        /// (32-bit values) and ncnt1 sizes taskflag (single bytes).
        /// </summary>
        public ushort point;  /*今日积分*/
        public byte bGet;   /*是不是领过积分奖励*/
        public byte BuyTimes;  /*购买的积分点数量*/
        public byte ncnt;
        public List<uint> taskinfos;       /*日常任务 记录当前完成度,0表示还未开始或已经完成，非0表示当前进度*/
        public byte ncnt1;
        public List<byte> taskflag;        /*日常任务奖励是否已经领取*/
        public MsgData_sGetBaoWuHDInfoItem() { }
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);

            unpack(readBuf);
        }

        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt16(out point);
            readBuf.readUInt8(out bGet);
            readBuf.readUInt8(out BuyTimes);
            readBuf.readUInt8(out ncnt);
            // Both lists are recreated on each unpack, so either can be empty but neither is null
            // afterwards.
            taskinfos = new List<uint>();

            for (int i = 0; i < ncnt; ++i) {
                uint msg;
                readBuf.readUInt32(out msg);
                taskinfos.Add(msg);
            }
            // ncnt1 is read only after all ncnt values are consumed. Example: ncnt = 2 and ncnt1 =
            // 3 read two uint32 values, then the byte 3, then three bytes.
            readBuf.readUInt8(out ncnt1);
            taskflag = new List<byte>();

            for (int i = 0; i < ncnt1; ++i) {
                byte msg;
                readBuf.readUInt8(out msg);
                taskflag.Add(msg);
            }
        }
    }

    public class MsgData_sGetBaoWuHDInfo : MsgData
    {
        /// <summary>
        /// count is one byte and sets how many per-day items follow; each item is decoded with its
        /// own two nested arrays.
        /// </summary>
        public byte count;
        public List<MsgData_sGetBaoWuHDInfoItem> Infos;
        public MsgData_sGetBaoWuHDInfo() { }
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);

            unpack(readBuf);
        }

        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt8(out count);
            Infos = new List<MsgData_sGetBaoWuHDInfoItem>();

            for (int i = 0; i < count; ++i) {
                MsgData_sGetBaoWuHDInfoItem msg = new MsgData_sGetBaoWuHDInfoItem();
                msg.unpack(readBuf);
                Infos.Add(msg);
            }
        }
    }
    public class MsgData_cReqBaowuHDBuyPoint : MsgData
    {
        /// <summary>
        /// day goes out as one byte. The reply reads a day byte before its 16-bit point.
        /// </summary>
        public byte day; /*第几天*/
        public MsgData_cReqBaowuHDBuyPoint() { }
        public override byte[] pack()
        {
            NetWriteBuf writeBuf = new NetWriteBuf();
            return pack(writeBuf);
        }

        public override byte[] pack(NetWriteBuf buf)
        {
            buf.writeUInt8(day);
            return buf.getBuf();
        }
    }
    public class MsgData_sBaowuHDBuyPoint : MsgData
    {
        public byte day;       /*第几天*/
        public ushort point;      /*当前购买的积分数量*/
        public MsgData_sBaowuHDBuyPoint() { }
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);

            unpack(readBuf);
        }

        public override void unpack(NetReadBuf readBuf)
        {
            // day is read before point, matching the single-byte day in the request.
            readBuf.readUInt8(out day);
            readBuf.readUInt16(out point);
        }
    }
    public class MsgData_cReqGetBaoWuHD : MsgData
    {
        /// <summary>
        /// Same one-byte day layout as MsgData_cReqBaowuHDBuyPoint.
        /// </summary>
        public byte day; /*第几天*/
        public MsgData_cReqGetBaoWuHD() { }
        public override byte[] pack()
        {
            NetWriteBuf writeBuf = new NetWriteBuf();
            return pack(writeBuf);
        }

        public override byte[] pack(NetWriteBuf buf)
        {
            buf.writeUInt8(day);
            return buf.getBuf();
        }
    }

    public class MsgData_sGetBaoWuHD : MsgData
    {
        public byte day;/*第几天*/
        /// <summary>
        /// The reply reads day, then itemid and count as 32-bit values, in that order.
        /// </summary>
        public uint itemid; /*领取道具ID，0表示所有的道具奖励都已经领取了*/
        public uint count; /*领取道具数量*/
        public MsgData_sGetBaoWuHD() { }
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);

            unpack(readBuf);
        }

        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt8(out day);
            readBuf.readUInt32(out itemid);
            readBuf.readUInt32(out count);
        }
    }
    public class MsgData_cReqBaowuHDFinshTask : MsgData
    {
        /// <summary>
        /// taskindex is the only byte sent.
        /// </summary>
        public byte taskindex;/*任务编号*/
        public MsgData_cReqBaowuHDFinshTask() { }
        public override byte[] pack()
        {
            NetWriteBuf writeBuf = new NetWriteBuf();
            return pack(writeBuf);
        }

        public override byte[] pack(NetWriteBuf buf)
        {
            buf.writeUInt8(taskindex);
            return buf.getBuf();
        }
    }
    public class MsgData_sBaowuHDFinshTask : MsgData
    {
        /// <summary>
        /// The reply reads taskindex before day, each as one byte.
        /// </summary>
        public byte taskindex; /*任务编号*/
        public byte day;    /*第几天*/
        public MsgData_sBaowuHDFinshTask() { }
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);

            unpack(readBuf);
        }

        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt8(out taskindex);
            readBuf.readUInt8(out day);
        }
    }
    // 暴击 不暴击	
    public class MsgData_cPetDoJuexing : MsgData
    {
        /// <summary>
        /// Writes petid (byte), itemid (32-bit) and ntype (byte) in that order.
        /// </summary>
        public byte petid;//伙伴uid
        public uint itemid;//杯子物品ID
        public byte ntype;//1 购买暴击 2 购买不暴击	
        public MsgData_cPetDoJuexing() { }
        public override byte[] pack()
        {
            NetWriteBuf writeBuf = new NetWriteBuf();
            return pack(writeBuf);
        }

        public override byte[] pack(NetWriteBuf buf)
        {
            buf.writeUInt8(petid);
            buf.writeUInt32(itemid);
            buf.writeUInt8(ntype);
            return buf.getBuf();
        }
    }
    //return
    public class MsgData_sPetDoJuexing : MsgData
    {
        /// <summary>
        /// Reads the same three-field layout the request writes, petid, itemid and ntype, so the
        /// field widths on both sides must stay aligned.
        /// </summary>
        public byte petid;//伙伴uid
        public uint itemid;//杯子物品ID
        public byte ntype;
        public MsgData_sPetDoJuexing() { }
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);

            unpack(readBuf);
        }

        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt8(out petid);
            readBuf.readUInt32(out itemid);
            readBuf.readUInt8(out ntype);
        }
    }
}
