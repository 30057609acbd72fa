/*
 * Builds outgoing request payloads and parses incoming reply payloads for the JieRi login, task,
 * item and recharge exchanges, for activity on/off and configuration tables, and for the Harem
 * comfort action. Each request class (c prefix) has a parameterless pack that creates a new
 * NetWriteBuf and passes it to pack(buf). That method appends the request's fields in order and
 * returns buf.getBuf(). Each reply or record class has an unpack over a byte range that wraps the
 * range in a NetReadBuf and delegates to unpack(readBuf). That method reads fields in the exact
 * order they sit on the wire. Lists are count-prefixed: the count is read first, then that many
 * nested records are unpacked from the same reader, so each nested unpack moves the shared read
 * position forward for whatever follows.
 */
using System.Collections.Generic;
using UnityEngine;

namespace RENNOTIA
{
    /// <summary>
    /// Request with no fields of its own: pack(buf) appends nothing and only returns what getBuf
    /// yields for the buffer it was given.
    /// </summary>
    public class MsgData_cJieRiLoginReq : MsgData
    {
        public MsgData_cJieRiLoginReq()
        {
        }
        /// <summary>
        /// Convenience overload: callers that have no buffer of their own get a new one built for
        /// this single message.
        /// </summary>
        public override byte[] pack()
        {
            // A new buffer per call means repeated pack() calls on the same object never carry
            // over bytes written by an earlier call.
            NetWriteBuf writeBuf = new NetWriteBuf();
            return pack(writeBuf);
        }
        /// <summary>
        /// Passing an existing buffer lets a caller place this message after bytes it already
        /// wrote; the return value is whatever getBuf yields for that shared buffer.
        /// </summary>
        public override byte[] pack(NetWriteBuf buf)
        {
            return buf.getBuf();
        }
    }

    /// <summary>
    /// Reply layout is day then state, two 4-byte unsigned values, 8 bytes in all.
    /// </summary>
    public class MsgData_sJieRiLoginRet : MsgData
    {
        public uint day;
        /// <summary>
        /// Both fields stay at their default of 0 until unpack has run.
        /// </summary>
        public uint state;
        public MsgData_sJieRiLoginRet()
        {
        }
        public override void unpack(byte[] bytes, int index, int len)
        {
            // The reader covers only len bytes starting at index in the given array, which lets a
            // message be parsed from a slice of a larger array.
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }
        public override void unpack(NetReadBuf readBuf)
        {
            // Read order must match the sender's field order; swapping these two reads would
            // silently exchange day and state because both have the same width.
            readBuf.readUInt32(out this.day);
            readBuf.readUInt32(out this.state);
        }
    }

    /// <summary>
    /// Sends id as one 4-byte value, so pack adds exactly 4 bytes to the buffer.
    /// </summary>
    public class MsgData_cGetJieRiLoginRewardReq : MsgData
    {
        public uint id;
        public MsgData_cGetJieRiLoginRewardReq()
        {
        }
        public override byte[] pack()
        {
            NetWriteBuf writeBuf = new NetWriteBuf();
            return pack(writeBuf);
        }
        public override byte[] pack(NetWriteBuf buf)
        {
            // writeUInt32 matches the uint type of id; writing a narrower or wider value would
            // change the payload length the receiver expects.
            buf.writeUInt32(id);
            return buf.getBuf();
        }
    }

    /// <summary>
    /// Reply of id, itemid and num, read as three consecutive 4-byte values (12 bytes).
    /// </summary>
    public class MsgData_sGetJieRiLoginRewardRet : MsgData
    {
        public uint id;
        public uint itemid;
        public uint num;
        public MsgData_sGetJieRiLoginRewardRet()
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
            readBuf.readUInt32(out this.itemid);
            readBuf.readUInt32(out this.num);
        }
    }



    /// <summary>
    /// Like the other field-less requests here, pack(buf) writes nothing of its own.
    /// </summary>
    public class MsgData_cJieRiTaskReq : MsgData
    {

        public MsgData_cJieRiTaskReq()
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

    /// <summary>
    /// Reply made of an id followed by two separately counted lists: datanum TaskData records, then
    /// statenum TaskState records. Both counts are single bytes, so each list holds at most 255
    /// entries.
    /// </summary>
    public class MsgData_sJieRiTaskRet : MsgData
    {
        public uint id;
        public byte datanum;
        public List<TaskData> data;
        public byte statenum;
        public List<TaskState> state;
        public MsgData_sJieRiTaskRet()
        {
        }
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }
        public override void unpack(NetReadBuf readBuf)
        {
            // id is the first 4 bytes; everything after it depends on the two counts that follow.
            readBuf.readUInt32(out this.id);
            // The count is read before the list it sizes; the TaskData records follow it directly
            // in the stream.
            readBuf.readUInt8(out this.datanum);
            // A new list is created on every unpack, so reusing the object replaces the old
            // contents instead of appending, and a count of 0 leaves an empty list rather than
            // null.
            this.data = new List<TaskData>();
            for (int i = 0; i < this.datanum; i++)
            {
                // This local named data is distinct from the field this.data, which is why the
                // field is reached through this. inside the loop.
                TaskData data = new TaskData();
                data.unpack(readBuf);
                this.data.Add(data);
            }

            // statenum sits after all TaskData bytes, so it can only be read once every
            // TaskData.unpack has moved the reader past its record.
            readBuf.readUInt8(out this.statenum);
            this.state = new List<TaskState>();
            for (int i = 0; i < this.statenum; i++)
            {
                TaskState data = new TaskState();
                data.unpack(readBuf);
                this.state.Add(data);
            }
        }
    }

    /// <summary>
    /// Sends id as one 4-byte value.
    /// </summary>
    public class MsgData_cGetJieRiTaskRewardReq : MsgData
    {
        public uint id;
        public MsgData_cGetJieRiTaskRewardReq()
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

    /// <summary>
    /// Reply with a 4-byte id, a one-byte count num and that many ItemInfo records in rewardinfo.
    /// </summary>
    public class MsgData_sGetJieRiTaskRewardRet : MsgData
    {
        public uint id;
        public byte num;
        public List<ItemInfo> rewardinfo;
        public MsgData_sGetJieRiTaskRewardRet()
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
            // num caps rewardinfo at 255 entries; with num = 3 the loop runs for i = 0, 1 and 2
            // and adds three records.
            readBuf.readUInt8(out this.num);
            this.rewardinfo = new List<ItemInfo>();
            for (int i = 0; i < this.num; i++)
            {
                ItemInfo item = new ItemInfo();
                item.unpack(readBuf);
                this.rewardinfo.Add(item);
            }
        }
    }
    /// <summary>
    /// Record of id and times, 8 bytes, used as the element of MsgData_sJieRiItemRet.info; there it
    /// is unpacked straight from the parent's reader, not from its own byte range.
    /// </summary>
    public class JieRiItemInfo : MsgData
    {
        public uint id;
        public uint times;
        public JieRiItemInfo()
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
            readBuf.readUInt32(out this.times);
        }
    }
    public class MsgData_cJieRiItemReq : MsgData
    {

        public MsgData_cJieRiItemReq()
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

    /// <summary>
    /// Unlike most lists here, its count num is a full 4-byte value rather than a byte or a short.
    /// </summary>
    public class MsgData_sJieRiItemRet : MsgData
    {
        public uint num;
        public List<JieRiItemInfo> info;
        public MsgData_sJieRiItemRet()
        {
        }
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }
        public override void unpack(NetReadBuf readBuf)
        {
            // The 4-byte count must be read in full before any JieRiItemInfo, because the records
            // start right after it.
            readBuf.readUInt32(out this.num);
            this.info = new List<JieRiItemInfo>();
            // The int loop index is compared with the uint count by widening both to long, so any
            // uint count compares correctly. With num = 3 the reply spans 4 + 3 × 8 = 28 bytes.
            for (int i = 0; i < this.num; i++)
            {
                JieRiItemInfo data = new JieRiItemInfo();
                data.unpack(readBuf);
                this.info.Add(data);
            }
        }
    }

    /// <summary>
    /// Sends id as one 4-byte value.
    /// </summary>
    public class MsgData_cBuyJieRiItemReq : MsgData
    {

        public uint id;

        public MsgData_cBuyJieRiItemReq()
        {
        }

        // 打包
        public override byte[] pack()
        {
            NetWriteBuf writeBuf = new NetWriteBuf();
            return pack(writeBuf);
        }

        // 打包
        public override byte[] pack(NetWriteBuf buf)
        {
            buf.writeUInt32(id);

            return buf.getBuf();
        }
    }

    /// <summary>
    /// Reply of a 4-byte id, a one-byte count num and num ItemInfo records in info.
    /// </summary>
    public class MsgData_sBuyJieRiItemRet : MsgData
    {
        public uint id;
        public byte num;
        public List<ItemInfo> info;
        public MsgData_sBuyJieRiItemRet()
        {
        }

        // 解包
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }

        // 解包
        public override void unpack(NetReadBuf readBuf)
        {
            // id comes before the count, so the ItemInfo records begin at the sixth byte of the
            // payload.
            readBuf.readUInt32(out this.id);
            readBuf.readUInt8(out this.num);
            this.info = new List<ItemInfo>();
            for (int i = 0; i < this.num; i++)
            {
                ItemInfo data = new ItemInfo();
                data.unpack(readBuf);
                this.info.Add(data);
            }
        }
    }

    /// <summary>
    /// Field-less request; pack(buf) adds nothing to the buffer.
    /// </summary>
    public class MsgData_cJieRiRechargeReq : MsgData
    {
        public MsgData_cJieRiRechargeReq()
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

    /// <summary>
    /// Reply of resetyuanbao, addyuanbao and state, three 4-byte values read in that order (12
    /// bytes).
    /// </summary>
    public class MsgData_sJieRiRechargeRet : MsgData
    {
        public uint resetyuanbao;
        public uint addyuanbao;
        public uint state;
        public MsgData_sJieRiRechargeRet()
        {
        }
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }
        public override void unpack(NetReadBuf readBuf)
        {
            // All three values have the same width, so any change to this order would go unnoticed
            // at parse time but put values in the wrong fields.
            readBuf.readUInt32(out this.resetyuanbao);
            readBuf.readUInt32(out this.addyuanbao);
            readBuf.readUInt32(out this.state);
        }
    }
    /// <summary>
    /// Sends id as one 4-byte value.
    /// </summary>
    public class MsgData_cGetJieRiRechargeRewardReq : MsgData
    {
        public uint id;
        public MsgData_cGetJieRiRechargeRewardReq()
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

    /// <summary>
    /// Reply of a 4-byte id followed by a single result byte, 5 bytes in all.
    /// </summary>
    public class MsgData_sGetJieRiRechargeRewardRet : MsgData
    {
        public uint id;
        public byte result;
        public MsgData_sGetJieRiRechargeRewardRet()
        {
        }

        // 解包
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }

        // 解包
        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt32(out this.id);
            // result is read with readUInt8, so it takes one byte; reading it as a wider type
            // would consume bytes beyond this message.
            readBuf.readUInt8(out this.result);
        }
    }

    /// <summary>
    /// Schedule record for one activity: activityid, starttime, endtime and showtime as 4-byte
    /// values, then a 2-byte activitytype, for 18 bytes per record.
    /// </summary>
    public class MsgData_stActivityOnOffCfg : MsgData
    {
        public uint activityid;
        public uint starttime;
        public uint endtime;
        public uint showtime;
        public ushort activitytype;

        public MsgData_stActivityOnOffCfg()
        {
        }

        // 解包
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }

        // 解包
        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt32(out this.activityid);
            readBuf.readUInt32(out this.starttime);
            readBuf.readUInt32(out this.endtime);
            readBuf.readUInt32(out this.showtime);
            // activitytype is the only 2-byte field and comes last; reading it as 4 bytes would
            // shift every following record in MsgData_sRetActivityOnOffCfg by 2 bytes.
            readBuf.readUInt16(out this.activitytype);
        }
    }

    /// <summary>
    /// Field-less request; pack(buf) adds nothing to the buffer.
    /// </summary>
    public class MsgData_cReqActivityOnOffCfg : MsgData
    {
        public MsgData_cReqActivityOnOffCfg()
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

    /// <summary>
    /// Reply holding a 2-byte count num followed by num MsgData_stActivityOnOffCfg records.
    /// </summary>
    public class MsgData_sRetActivityOnOffCfg : MsgData
    {
        public ushort num;
        public List<MsgData_stActivityOnOffCfg> activityinfo;
        public MsgData_sRetActivityOnOffCfg()
        {
        }

        // 解包
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }

        // 解包
        public override void unpack(NetReadBuf readBuf)
        {
            // A 2-byte count allows up to 65535 records.
            readBuf.readUInt16(out this.num);
            this.activityinfo = new List<MsgData_stActivityOnOffCfg>();
            // Each record is parsed from the shared reader in turn; with num = 3 the reply spans 2
            // + 3 × 18 = 56 bytes.
            for (int i = 0; i < num; i++)
            {
                MsgData_stActivityOnOffCfg actInfo = new MsgData_stActivityOnOffCfg();
                actInfo.unpack(readBuf);
                this.activityinfo.Add(actInfo);
            }
        }
    }





    /// <summary>
    /// Request carrying only activitytype, written as 2 bytes with writeUInt16 to match the ushort
    /// field.
    /// </summary>
    public class MsgData_cReqActivityDataCfg : MsgData
    {
        public ushort activitytype;
        public MsgData_cReqActivityDataCfg()
        {
        }
        public override byte[] pack()
        {
            NetWriteBuf writeBuf = new NetWriteBuf();
            return pack(writeBuf);
        }
        public override byte[] pack(NetWriteBuf buf)
        {
            buf.writeUInt16(activitytype);
            return buf.getBuf();
        }
    }


    // 神威卡池
    public class MsgData_stGodCardBoxCfg : MsgData
    {
        /// <summary>
        /// Fields are read in declaration order: four 4-byte values, a one-byte awardnum, then
        /// awardnum MsgData_sAwardItem records, so the fixed part is 17 bytes.
        /// </summary>
        public uint index;
        public uint id;
        public uint activityid;
        public uint score;
        public byte awardnum;
        public List<MsgData_sAwardItem> awarditem;
        public MsgData_stGodCardBoxCfg()
        {

        }

        // 解包
        public override void unpack(byte[] bytes, int index, int len)
        {
            // The index parameter here is a start offset into bytes and is unrelated to the index
            // field, which unpack(readBuf) fills from the stream.
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }

        // 解包
        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt32(out this.index);
            readBuf.readUInt32(out this.id);
            readBuf.readUInt32(out this.activityid);
            readBuf.readUInt32(out this.score);
            readBuf.readUInt8(out this.awardnum);
            this.awarditem = new List<MsgData_sAwardItem>();
            // The award records come last, so the reader ends just past the final award, where the
            // next record in a parent list begins.
            for (int i = 0; i < awardnum; i++)
            {
                MsgData_sAwardItem data = new MsgData_sAwardItem();
                data.unpack(readBuf);
                this.awarditem.Add(data);
            }
        }
    };
    // 神威卡池奖励
    public class MsgData_stGodCardBoxRankCfg : MsgData
    {
        /// <summary>
        /// Same layout as MsgData_stGodCardBoxCfg except that score is replaced by startrank and
        /// endrank, so the fixed part is 21 bytes instead of 17 before the award list.
        /// </summary>
        public uint index;
        public uint id;
        public uint activityid;
        public uint startrank;
        public uint endrank;
        public byte awardnum;
        public List<MsgData_sAwardItem> awarditem;
        public MsgData_stGodCardBoxRankCfg()
        {

        }

        // 解包
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }

        // 解包
        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt32(out this.index);
            readBuf.readUInt32(out this.id);
            readBuf.readUInt32(out this.activityid);
            readBuf.readUInt32(out this.startrank);
            readBuf.readUInt32(out this.endrank);
            readBuf.readUInt8(out this.awardnum);
            this.awarditem = new List<MsgData_sAwardItem>();
            for (int i = 0; i < awardnum; i++)
            {
                MsgData_sAwardItem data = new MsgData_sAwardItem();
                data.unpack(readBuf);
                this.awarditem.Add(data);
            }
        }
    };
    /// <summary>
    /// Reply holding four 4-byte values from GodCardBox1 to GodCardBoxID and two 2-byte counts.
    /// After them come num1 MsgData_stGodCardBoxCfg records, then num2 MsgData_stGodCardBoxRankCfg
    /// records.
    /// </summary>
    public class MsgData_sGodCardBoxCfg : MsgData
    {

        public uint GodCardBox1;
        public uint GodCardBox10;
        public uint GodCardBox50;
        public uint GodCardBoxID;
        public ushort num1;
        public ushort num2;
        public List<MsgData_stGodCardBoxCfg> GodBox;
        public List<MsgData_stGodCardBoxRankCfg> GodBoxRank;
        public MsgData_sGodCardBoxCfg()
        {
        }

        // 解包
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }
        // 解包
        public override void unpack(NetReadBuf readBuf)
        {
            // The three leading values share one width, so their read order alone decides which
            // field each lands in.
            readBuf.readUInt32(out this.GodCardBox1);
            readBuf.readUInt32(out this.GodCardBox10);
            readBuf.readUInt32(out this.GodCardBox50);

            readBuf.readUInt32(out this.GodCardBoxID);
            // Both counts come before both lists: num2 is read here, before any GodBox record, so
            // it must not be moved between the two loops.
            readBuf.readUInt16(out this.num1);
            readBuf.readUInt16(out this.num2);
            this.GodBox = new List<MsgData_stGodCardBoxCfg>();
            // Each GodBox record has a variable length set by its own awardnum, so records can
            // only be found by parsing them in order.
            for (int i = 0; i < num1; i++)
            {
                MsgData_stGodCardBoxCfg data = new MsgData_stGodCardBoxCfg();
                data.unpack(readBuf);
                this.GodBox.Add(data);
            }

            // The rank records start right after the last GodBox record; with num1 = 0 they begin
            // immediately after num2.
            this.GodBoxRank = new List<MsgData_stGodCardBoxRankCfg>();
            for (int i = 0; i < num2; i++)
            {
                MsgData_stGodCardBoxRankCfg data = new MsgData_stGodCardBoxRankCfg();
                data.unpack(readBuf);
                this.GodBoxRank.Add(data);
            }
        }
    };

    /// <summary>
    /// Element of MsgData_stPointSetCfg.prize: libaoid and price, 8 bytes.
    /// </summary>
    public class MsgData_stPointLibaoCfg : MsgData
    {
        public uint libaoid;
        public uint price;
        public MsgData_stPointLibaoCfg()
        {
        }
        // 解包
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }
        // 解包
        public override void unpack(NetReadBuf readBuf)
        {
            // Fixed 8-byte record with no count, so the parent can step over it by unpacking
            // alone.
            readBuf.readUInt32(out this.libaoid);
            readBuf.readUInt32(out this.price);
        }
    }

    /// <summary>
    /// Record of seven 4-byte values from id to Rewardid, a one-byte count num, then num
    /// MsgData_stPointLibaoCfg entries of 8 bytes each.
    /// </summary>
    public class MsgData_stPointSetCfg : MsgData
    {
        public uint id;
        public uint activityid;
        public uint number;
        public uint wujiangid;
        public uint qua;
        public uint freecd;
        public uint Rewardid;
        public byte num;
        public List<MsgData_stPointLibaoCfg> prize;
        public MsgData_stPointSetCfg()
        {
        }

        // 解包
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }

        // 解包
        public override void unpack(NetReadBuf readBuf)
        {
            // The seven fixed values take 28 bytes before the count byte.
            readBuf.readUInt32(out this.id);
            readBuf.readUInt32(out this.activityid);
            readBuf.readUInt32(out this.number);
            readBuf.readUInt32(out this.wujiangid);
            readBuf.readUInt32(out this.qua);
            readBuf.readUInt32(out this.freecd);
            readBuf.readUInt32(out this.Rewardid);
            readBuf.readUInt8(out this.num);
            this.prize = new List<MsgData_stPointLibaoCfg>();
            
                // The record's size is 29 + 8 × num bytes; for num = 2 that is 45 bytes, which is
                // how far the reader advances for this record.
                for (int i = 0; i < this.num; i++)
                {
                    MsgData_stPointLibaoCfg item = new MsgData_stPointLibaoCfg();
                    item.unpack(readBuf);
                    this.prize.Add(item);
                }
        }
    }
    /// <summary>
    /// Fixed-size record of twelve 4-byte values read in declaration order, 48 bytes with no list.
    /// </summary>
    public class MsgData_stPointSetScourseCfg : MsgData
    {
        public uint id;
        public uint activityid;
        public uint process;
        public uint purple;
        public uint orange;
        public uint red;
        public uint purplepoint;
        public uint orangepoint;
        public uint redpoint;
        public uint itemid;
        public uint count;
        public uint kedu;
        public MsgData_stPointSetScourseCfg()
        {
        }

        // 解包
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }

        // 解包
        public override void unpack(NetReadBuf readBuf)
        {
            // Every field is 4 bytes, so a reordered read would still consume 48 bytes but fill
            // the wrong fields.
            readBuf.readUInt32(out this.id);
            readBuf.readUInt32(out this.activityid);
            readBuf.readUInt32(out this.process);
            readBuf.readUInt32(out this.purple);
            readBuf.readUInt32(out this.orange);
            readBuf.readUInt32(out this.red);
            readBuf.readUInt32(out this.purplepoint);
            readBuf.readUInt32(out this.orangepoint);
            readBuf.readUInt32(out this.redpoint);
            readBuf.readUInt32(out this.itemid);
            readBuf.readUInt32(out this.count);
            readBuf.readUInt32(out this.kedu);
        }
    }
    /// <summary>
    /// Reply with two 2-byte counts followed by num1 point-set records and then num2 scourse
    /// records.
    /// </summary>
    public class MsgData_sPointSetCfg : MsgData
    {
        public ushort num1;
        public ushort num2;
        public List<MsgData_stPointSetCfg> pointset;
        public List<MsgData_stPointSetScourseCfg> pointscourse;
        public MsgData_sPointSetCfg()
        {
        }

        // 解包
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }

        // 解包
        public override void unpack(NetReadBuf readBuf)
        {
            // As in MsgData_sGodCardBoxCfg, both counts come before either list, so num2 is known
            // before any point-set record is parsed.
            readBuf.readUInt16(out this.num1);
            readBuf.readUInt16(out this.num2);

            // pointset and pointscourse get new lists on each unpack, so earlier contents never
            // carry over.
            this.pointset = new List<MsgData_stPointSetCfg>();

            for (int i = 0; i < this.num1; i++)
                {
                    MsgData_stPointSetCfg pointCfg = new MsgData_stPointSetCfg();
                    pointCfg.unpack(readBuf);
                    pointset.Add(pointCfg);
                }

            pointscourse = new List<MsgData_stPointSetScourseCfg>();

            // With num1 = 1 (whose record has num = 2 prize entries) and num2 = 2, the reply is 4
            // + 45 + 2 × 48 = 145 bytes.
            for (int i = 0; i < this.num2; i++)
            {
                MsgData_stPointSetScourseCfg pointCfg = new MsgData_stPointSetScourseCfg();
                pointCfg.unpack(readBuf);
                pointscourse.Add(pointCfg);
            }
        }
    }
    /// <summary>
    /// Record of six 4-byte values from index to endyuanbao, a one-byte awardnum and awardnum
    /// MsgData_sAwardItem records, so the fixed part is 25 bytes.
    /// </summary>
    public class MsgData_stSingleRechargeCfg : MsgData
    {
        public uint index;
        public uint id;
        public uint activityid;
        public uint type;
        public uint startyuanbao;
        public uint endyuanbao;
        public byte awardnum;
        public List<MsgData_sAwardItem> awarditem;
        public MsgData_stSingleRechargeCfg()
        {

        }

        // 解包
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }

        // 解包
        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt32(out this.index);
            readBuf.readUInt32(out this.id);
            readBuf.readUInt32(out this.activityid);
            readBuf.readUInt32(out this.type);
            readBuf.readUInt32(out this.startyuanbao);
            readBuf.readUInt32(out this.endyuanbao);
            readBuf.readUInt8(out this.awardnum);
            this.awarditem = new List<MsgData_sAwardItem>();
            for (int i = 0; i < awardnum; i++)
            {
                MsgData_sAwardItem data = new MsgData_sAwardItem();
                data.unpack(readBuf);
                this.awarditem.Add(data);
            }
        }
    }
    /// <summary>
    /// Reply of a 2-byte count num and num MsgData_stSingleRechargeCfg records stored in pointset.
    /// </summary>
    public class MsgData_sSingleRechargeCfg : MsgData
    {
        public ushort num;
        public List<MsgData_stSingleRechargeCfg> pointset;
        public MsgData_sSingleRechargeCfg()
        {
        }

        // 解包
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }

        // 解包
        public override void unpack(NetReadBuf readBuf)
        {
            // A count of 0 still produces an empty pointset list, not null.
            readBuf.readUInt16(out this.num);
            pointset = new List<MsgData_stSingleRechargeCfg>();

            // Each record's length depends on its awardnum, so records must be parsed strictly one
            // after another from the same reader.
            for (int i = 0; i < this.num; i++)
                {
                    MsgData_stSingleRechargeCfg pointCfg = new MsgData_stSingleRechargeCfg();

                    pointCfg.unpack(readBuf);

                    pointset.Add(pointCfg);
                }
        }
    }
    /// <summary>
    /// Record of four 4-byte values, a one-byte awardnum and that many MsgData_sAwardItem records.
    /// </summary>
    public class MsgData_stTotalRechargeCfg : MsgData
    {
        public uint index;
        public uint id;
        public uint activityid;
        public uint totalyuanbao;
        public byte awardnum;
        public List<MsgData_sAwardItem> awarditem;
        public MsgData_stTotalRechargeCfg()
        {

        }

        // 解包
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }

        // 解包
        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt32(out this.index);
            readBuf.readUInt32(out this.id);
            readBuf.readUInt32(out this.activityid);
            readBuf.readUInt32(out this.totalyuanbao);
            readBuf.readUInt8(out this.awardnum);
            this.awarditem = new List<MsgData_sAwardItem>();
            for (int i = 0; i < awardnum; i++)
            {
                MsgData_sAwardItem data = new MsgData_sAwardItem();
                data.unpack(readBuf);
                this.awarditem.Add(data);
            }
        }
    }
    /// <summary>
    /// Reply of a 2-byte count num and num MsgData_stTotalRechargeCfg records in pointset; a count
    /// of 0 yields an empty list.
    /// </summary>
    public class MsgData_sTotalRechargeCfg : MsgData
    {
        public ushort num;
        public List<MsgData_stTotalRechargeCfg> pointset;
        public MsgData_sTotalRechargeCfg()
        {
        }

        // 解包
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }

        // 解包
        public override void unpack(NetReadBuf readBuf)
        {
            // The count must be read first because the records follow it with no separator.
            readBuf.readUInt16(out this.num);
            this.pointset = new List<MsgData_stTotalRechargeCfg>();
            for (int i = 0; i < this.num; i++)
                {
                    MsgData_stTotalRechargeCfg pointCfg = new MsgData_stTotalRechargeCfg();

                    pointCfg.unpack(readBuf);

                    pointset.Add(pointCfg);
                }
        }
    }

    /// <summary>
    /// Record of index, id, activityid and param as 4-byte values, then a one-byte awardnum and
    /// that many MsgData_sAwardItem records.
    /// </summary>
    public class MsgData_stDengluPrizeCfg : MsgData
    {
        public uint index;
        public uint id;
        public uint activityid;
        public uint param;
        public byte awardnum;
        public List<MsgData_sAwardItem> awarditem;
        public MsgData_stDengluPrizeCfg()
        {

        }

        // 解包
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }

        // 解包
        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt32(out this.index);
            readBuf.readUInt32(out this.id);
            readBuf.readUInt32(out this.activityid);
            readBuf.readUInt32(out this.param);
            readBuf.readUInt8(out this.awardnum);
                this.awarditem = new List<MsgData_sAwardItem>();
            for (int i = 0; i < awardnum; i++)
                {
                    MsgData_sAwardItem data = new MsgData_sAwardItem();
                    data.unpack(readBuf);
                    this.awarditem.Add(data);
                }
        }
    }

    /// <summary>
    /// Reply of a 2-byte count num and num MsgData_stDengluPrizeCfg records in pointset.
    /// </summary>
    public class MsgData_sDengluPrizeCfg : MsgData
    {
        public ushort num;
        public List<MsgData_stDengluPrizeCfg> pointset;
        public MsgData_sDengluPrizeCfg()
        {
        }

        // 解包
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }

        // 解包
        public override void unpack(NetReadBuf readBuf)
        {
            // Up to 65535 records, each of variable length because of its award list.
            readBuf.readUInt16(out this.num);
            this.pointset = new List<MsgData_stDengluPrizeCfg>();

            for (int i = 0; i < this.num; i++)
                {
                    MsgData_stDengluPrizeCfg pointCfg = new MsgData_stDengluPrizeCfg();

                    pointCfg.unpack(readBuf);

                    pointset.Add(pointCfg);
                }
        }
    }
    /// <summary>
    /// Record of five 4-byte values from index to param, then a one-byte awardnum and that many
    /// MsgData_sAwardItem records, 21 bytes before the award list.
    /// </summary>
    public class MsgData_stActivityTaskCfg : MsgData
    {
        public uint index;
        public uint id;
        public uint activityid;
        public uint eventid;
        public uint param;
        public byte awardnum;
        public List<MsgData_sAwardItem> awarditem;
        public MsgData_stActivityTaskCfg()
        {

        }

        // 解包
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }

        // 解包
        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt32(out this.index);
            readBuf.readUInt32(out this.id);
            readBuf.readUInt32(out this.activityid);
            readBuf.readUInt32(out this.eventid);
            readBuf.readUInt32(out this.param);
            readBuf.readUInt8(out this.awardnum);
            this.awarditem = new List<MsgData_sAwardItem>();
            for (int i = 0; i < awardnum; i++)
            {
                MsgData_sAwardItem data = new MsgData_sAwardItem();
                data.unpack(readBuf);
                this.awarditem.Add(data);
            }
        }
    }
    /// <summary>
    /// Reply of a 2-byte count num and num MsgData_stActivityTaskCfg records in pointset.
    /// </summary>
    public class MsgData_sActivityTaskCfg : MsgData
    {
        public ushort num;
        public List<MsgData_stActivityTaskCfg> pointset;
        public MsgData_sActivityTaskCfg()
        {
        }

        // 解包
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }

        // 解包
        public override void unpack(NetReadBuf readBuf)
        {
            // The count is read before the list is rebuilt, and the list is replaced on every
            // unpack.
            readBuf.readUInt16(out this.num);
            this.pointset = new List<MsgData_stActivityTaskCfg>();
            for (int i = 0; i < this.num; i++)
            {
                MsgData_stActivityTaskCfg pointCfg = new MsgData_stActivityTaskCfg();
                pointCfg.unpack(readBuf);
                pointset.Add(pointCfg);
            }
        }
    }

    /// <summary>
    /// Record of five 4-byte values in which type comes after totalyuanbao, then a one-byte
    /// awardnum and that many awards; moving the type read would put every later field in the wrong
    /// place.
    /// </summary>
    public class MsgData_stDailyTotalRechargeCfg : MsgData
    {
        public uint index;
        public uint id;
        public uint activityid;
        public uint totalyuanbao;
        public uint type;
        public byte awardnum;
        public List<MsgData_sAwardItem> awarditem;
        public MsgData_stDailyTotalRechargeCfg()
        {

        }

        // 解包
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }

        // 解包
        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt32(out this.index);
            readBuf.readUInt32(out this.id);
            readBuf.readUInt32(out this.activityid);
            readBuf.readUInt32(out this.totalyuanbao);
            readBuf.readUInt32(out this.type);
            readBuf.readUInt8(out this.awardnum);
            this.awarditem = new List<MsgData_sAwardItem>();
            for (int i = 0; i < awardnum; i++)
            {
                MsgData_sAwardItem data = new MsgData_sAwardItem();
                data.unpack(readBuf);
                this.awarditem.Add(data);
            }
        }
    }
    /// <summary>
    /// Reply of a 2-byte count num and num MsgData_stDailyTotalRechargeCfg records in pointset.
    /// </summary>
    public class MsgData_sDailyTotalRechargeCfg : MsgData
    {
        public ushort num;
        public List<MsgData_stDailyTotalRechargeCfg> pointset;
        public MsgData_sDailyTotalRechargeCfg()
        {
        }

        // 解包
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }

        // 解包
        public override void unpack(NetReadBuf readBuf)
        {
            // num decides how many variable-length records follow; nothing else marks where the
            // list ends.
            readBuf.readUInt16(out this.num);
            this.pointset = new List<MsgData_stDailyTotalRechargeCfg>();
            for (int i = 0; i < this.num; i++)
            {
                MsgData_stDailyTotalRechargeCfg pointCfg = new MsgData_stDailyTotalRechargeCfg();

                pointCfg.unpack(readBuf);

                pointset.Add(pointCfg);
            }
        }
    }

    /// <summary>
    /// Record of a 2-byte id, a 2-byte level and a 4-byte exp, 8 bytes, used as the trailing part
    /// of MsgData_sComfortHarem.
    /// </summary>
    public class MsgData_HaremOne : MsgData
    {
        public ushort id;
        public ushort level;
        public uint exp;
        public MsgData_HaremOne()
        {
        }

        // 解包
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }

        // 解包
        public override void unpack(NetReadBuf readBuf)
        {
            // The mixed widths make the order essential: id and level are 2 bytes each, exp is 4.
            readBuf.readUInt16(out this.id);
            readBuf.readUInt16(out this.level);
            readBuf.readUInt32(out this.exp);
        }
    }

    /// <summary>
    /// Request that writes id as 2 bytes and then itemid as 4 bytes, 6 bytes of fields.
    /// </summary>
    public class MsgData_cComforHarem : MsgData
    {
        public ushort id;
        public uint itemid;
        public MsgData_cComforHarem()
        {
        }

        // 打包
        public override byte[] pack()
        {
            NetWriteBuf writeBuf = new NetWriteBuf();
            return pack(writeBuf);
        }

        // 打包
        public override byte[] pack(NetWriteBuf buf)
        {
            // The write widths must match the ushort and uint field types, or the receiver would
            // split the 6 bytes differently.
            buf.writeUInt16(id);
            buf.writeUInt32(itemid);

            return buf.getBuf();
        }
    }
    
    /// <summary>
    /// Element of MsgData_sComfortHarem.items: exp, itemid and num, 12 bytes.
    /// </summary>
    public class MsgData_HaremComforInfo : MsgData
    {
        public uint exp;
        public uint itemid;
        public uint num;
        public MsgData_HaremComforInfo()
        {
        }

        // 解包
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }

        // 解包
        public override void unpack(NetReadBuf readBuf)
        {
            // Three same-width values, so only their order tells them apart.
            readBuf.readUInt32(out this.exp);
            readBuf.readUInt32(out this.itemid);
            readBuf.readUInt32(out this.num);
        }
    }
    /// <summary>
    /// Reply of a 4-byte itemid, a 2-byte count, count MsgData_HaremComforInfo records and finally
    /// one MsgData_HaremOne record.
    /// </summary>
    public class MsgData_sComfortHarem : MsgData
    {
        public uint itemid;
        public ushort count;
        public List<MsgData_HaremComforInfo> items;
        public MsgData_HaremOne harem;

        public MsgData_sComfortHarem()
        {
        }

        // 解包
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }

        // 解包
        public override void unpack(NetReadBuf readBuf)
        {
            // itemid comes first and the count second, so the item list starts at the seventh
            // byte.
            readBuf.readUInt32(out this.itemid);
            readBuf.readUInt16(out this.count);

            this.items = new List<MsgData_HaremComforInfo>();
            for (int i = 0; i < this.count; i++)
            {
                MsgData_HaremComforInfo item = new MsgData_HaremComforInfo();
                item.unpack(readBuf);
                this.items.Add(item);
            }

            // harem is read only after every item because it follows the list in the stream; with
            // count = 2 the reply is 4 + 2 + 2 × 12 + 8 = 38 bytes.
            harem = new MsgData_HaremOne();
            harem.unpack(readBuf);

        }
    }

}
