/*
 * Declares the wire payloads for several activity features, one class per message, each holding
 * public fields plus a pack or unpack method. Types that override pack write their fields into a
 * NetWriteBuf. Types that override unpack read them back from a NetReadBuf. Each byte-array
 * overload only builds a fresh buffer and delegates to the buffer overload, so nested records and
 * list elements share one read or write position. Variable-length parts are count-prefixed: a
 * count is read or written first, then that many elements follow. The order of statements in each
 * method is the wire order.
 */
using System.Collections.Generic;
using UnityEngine;

namespace RENNOTIA
{
    /// <summary>
    /// Decodes a one-byte count followed by that many MsgData_stDuoBaoTargetInfo records read back
    /// to back; after unpack, count equals items.Count.
    /// </summary>
    public class MsgData_sDuoBaoTarget : MsgData
    {
        /// <summary>
        /// Held as a byte, so the list can carry at most 255 entries; a wire count of 3 yields
        /// exactly three records.
        /// </summary>
        public byte count;
        public List<MsgData_stDuoBaoTargetInfo> items;
        public MsgData_sDuoBaoTarget()
        {
        }
        /// <summary>
        /// Wraps the given slice in a new NetReadBuf positioned at index and delegates, so decoding
        /// is identical whether the message arrives as raw bytes or embedded in a larger buffer.
        /// </summary>
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }
        public override void unpack(NetReadBuf readBuf)
        {
            // The count has to come first because it decides how many records follow; reading any
            // field out of this order would misalign every later read.
            readBuf.readUInt8(out this.count);
            // A new list is created on each call, so unpacking the same object twice replaces the
            // earlier items rather than appending to them.
            this.items = new List<MsgData_stDuoBaoTargetInfo>();
			for(int i = 0; i < this.count; i++)
			{
				MsgData_stDuoBaoTargetInfo _item = new MsgData_stDuoBaoTargetInfo();
				// Each element reads from the shared readBuf, so the next element begins exactly
				// where this one's fields ended.
				_item.unpack(readBuf);
				items.Add(_item);
			}
        }
    }
    /// <summary>
    /// Serializes two 32-bit integers, itemid first and targetActorID second; a reader on the other
    /// side has to use the same order.
    /// </summary>
    public class MsgData_cReqDuoBao : MsgData
    {
        public int itemid;
        public int targetActorID;
        public MsgData_cReqDuoBao()
        {
        }
        /// <summary>
        /// Starts from a new, empty NetWriteBuf, so the returned bytes hold only this message's
        /// fields.
        /// </summary>
        public override byte[] pack()
        {
            NetWriteBuf buf = new NetWriteBuf();
            return pack(buf);
        }
        /// <summary>
        /// Appends to whatever buf already contains and returns buf.getBuf(), which lets a caller
        /// place this payload after other data in one buffer.
        /// </summary>
        public override byte[] pack(NetWriteBuf buf)
        {
            buf.writeInt32(this.itemid);
            buf.writeInt32(this.targetActorID);
            return buf.getBuf();
        }
    }
    /// <summary>
    /// Reads a result byte (0–255) and then a 32-bit targetActorID, in that order.
    /// </summary>
    public class MsgData_sDuoBaoStartResult : MsgData
    {
        public byte result;
        public int targetActorID;
        public MsgData_sDuoBaoStartResult()
        {
        }
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }
        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt8(out this.result);
            readBuf.readInt32(out this.targetActorID);
        }
    }
    /// <summary>
    /// Carries a single unsigned 8-bit value; any byte from 0 to 255 is written unchanged.
    /// </summary>
    public class MsgData_cReqDuoBaoFinish : MsgData
    {
        public byte iswin;
        public MsgData_cReqDuoBaoFinish()
        {
        }
        public override byte[] pack()
        {
            NetWriteBuf buf = new NetWriteBuf();
            return pack(buf);
        }
        public override byte[] pack(NetWriteBuf buf)
        {
            buf.writeUInt8(this.iswin);
            return buf.getBuf();
        }
    }
    /// <summary>
    /// Same layout as MsgData_cReqDuoBao, itemid then targetActorID as 32-bit integers; only the
    /// class type tells the two requests apart.
    /// </summary>
    public class MsgData_cReqDuoBaoSweep : MsgData
    {
        public int itemid;
        public int targetActorID;
        public MsgData_cReqDuoBaoSweep()
        {
        }
        public override byte[] pack()
        {
            NetWriteBuf buf = new NetWriteBuf();
            return pack(buf);
        }
        public override byte[] pack(NetWriteBuf buf)
        {
            buf.writeInt32(this.itemid);
            buf.writeInt32(this.targetActorID);
            return buf.getBuf();
        }
    }
    /// <summary>
    /// Three fixed 32-bit integers with no count prefix, so the payload has a constant shape.
    /// </summary>
    public class MsgData_sDuoBaoData : MsgData
    {
        public int notwarlefttime;
        public int jifenAwardInfo;
        public int jifen;
        public MsgData_sDuoBaoData()
        {
        }
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }
        /// <summary>
        /// Field order here is the wire order: notwarlefttime, then jifenAwardInfo, then jifen.
        /// </summary>
        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readInt32(out this.notwarlefttime);
            readBuf.readInt32(out this.jifenAwardInfo);
            readBuf.readInt32(out this.jifen);
        }
    }
    /// <summary>
    /// Both fields are written as 32-bit integers whatever value type holds, so itemid is always
    /// part of the payload.
    /// </summary>
    public class MsgData_cReqDuoBaoNotWarItem : MsgData
    {
        public int type;//1请求刷新可挑战玩家列表，2请求刷新普通随机物品，3.。。
        public int itemid;
        public MsgData_cReqDuoBaoNotWarItem()
        {
        }
        public override byte[] pack()
        {
            NetWriteBuf buf = new NetWriteBuf();
            return pack(buf);
        }
        public override byte[] pack(NetWriteBuf buf)
        {
            buf.writeInt32(this.type);
            buf.writeInt32(this.itemid);
            return buf.getBuf();
        }
    }
    /// <summary>
    /// Reads a result byte followed by type and itemid, using the same two integer fields and the
    /// same order as MsgData_cReqDuoBaoNotWarItem.
    /// </summary>
    public class MsgData_sDuoBaoNotWarItem : MsgData
    {
        public byte result;
        public int type;
        public int itemid;
        public MsgData_sDuoBaoNotWarItem()
        {
        }
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }
        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt8(out this.result);
            readBuf.readInt32(out this.type);
            readBuf.readInt32(out this.itemid);
        }
    }
    /// <summary>
    /// Decodes a fixed header, then exactly one nested award record, then a count-prefixed list of
    /// further award records.
    /// </summary>
    public class MsgData_sDuoBaoResult : MsgData
    {
        public byte iswin;
        public byte result;
        public int itemid;
        public int targetActorID;
        public int exp;
        public int gold;
        /// <summary>
        /// No presence flag precedes this record, so one MsgData_sAwardItem is decoded on every
        /// unpack.
        /// </summary>
        public MsgData_sAwardItem getitem;
        public byte count;
        public List<MsgData_sAwardItem> notgetitem;
        public MsgData_sDuoBaoResult()
        {
        }
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }
        public override void unpack(NetReadBuf readBuf)
        {
            // iswin and result are both single bytes read before any of the 32-bit fields.
            readBuf.readUInt8(out this.iswin);
            readBuf.readUInt8(out this.result);
            readBuf.readInt32(out this.itemid);
            readBuf.readInt32(out this.targetActorID);
            readBuf.readInt32(out this.exp);
            readBuf.readInt32(out this.gold);
            // getitem consumes its bytes from the same readBuf, so the count byte read next sits
            // right after getitem's last field.
            getitem = new MsgData_sAwardItem();
            getitem.unpack(readBuf);
            // With a count of 0 the loop does not run and notgetitem stays an empty list rather
            // than null.
            readBuf.readUInt8(out this.count);
            this.notgetitem = new List<MsgData_sAwardItem>();
			for (int i = 0; i < this.count; i++)
			{
                MsgData_sAwardItem item = new MsgData_sAwardItem();
				item.unpack(readBuf);
                this.notgetitem.Add(item);
			}
        }
    }
    /// <summary>
    /// Carries one 32-bit integer, baowuitemid, and nothing else.
    /// </summary>
    public class MsgData_cReqDuoBaoComposeItem : MsgData
    {
        public int baowuitemid;
        public MsgData_cReqDuoBaoComposeItem()
        {
        }
        public override byte[] pack()
        {
            NetWriteBuf buf = new NetWriteBuf();
            return pack(buf);
        }
        public override byte[] pack(NetWriteBuf buf)
        {
            buf.writeInt32(this.baowuitemid);
            return buf.getBuf();
        }
    }
    /// <summary>
    /// Reads a result byte then the 32-bit baowuitemid.
    /// </summary>
    public class MsgData_sDuoBaoComposeItem : MsgData
    {
        public byte result;
        public int baowuitemid;
        public MsgData_sDuoBaoComposeItem()
        {
        }
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }
        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt8(out this.result);
            readBuf.readInt32(out this.baowuitemid);
        }
    }
    /// <summary>
    /// Describes one battle record; MsgData_sDuoBaoBattleList uses the buffer overload on it, and
    /// the byte-array overload lets it decode on its own.
    /// </summary>
    public class MsgData_stDuoBaoBattle : MsgData
    {
        public byte iswin;
        public byte type;
        public int itemid;
        public int targetActorID;
        public string targetname;
        public int time;
        public MsgData_stDuoBaoBattle()
        {
        }
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }
        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt8(out this.iswin);
            readBuf.readUInt8(out this.type);
            readBuf.readInt32(out this.itemid);
            readBuf.readInt32(out this.targetActorID);
            // The string's byte length is decided inside readString, so where time starts depends
            // on how many bytes the name used.
            readBuf.readString(out this.targetname);
            readBuf.readInt32(out this.time);
        }
    }
    /// <summary>
    /// Decodes a one-byte count followed by that many battle records, so at most 255 per message.
    /// </summary>
    public class MsgData_sDuoBaoBattleList : MsgData
    {
        public byte count;
        public List<MsgData_stDuoBaoBattle> items;
        public MsgData_sDuoBaoBattleList()
        {
        }
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }
        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt8(out this.count);
            this.items = new List<MsgData_stDuoBaoBattle>();
			// Each record holds a variable-length name, so element boundaries are found only by
			// decoding in sequence; there is no fixed stride to jump ahead with.
			for (int i = 0; i < this.count; i++)
			{
                MsgData_stDuoBaoBattle item = new MsgData_stDuoBaoBattle();
				item.unpack(readBuf);
                this.items.Add(item);
			}
        }
    }
    /// <summary>
    /// Carries a single 32-bit nIndex.
    /// </summary>
    public class MsgData_cReqDouBaojifenAward : MsgData
    {
        public int nIndex;
        public MsgData_cReqDouBaojifenAward()
        {
        }
        public override byte[] pack()
        {
            NetWriteBuf buf = new NetWriteBuf();
            return pack(buf);
        }
        public override byte[] pack(NetWriteBuf buf)
        {
            buf.writeInt32(this.nIndex);
            return buf.getBuf();
        }
    }
    /// <summary>
    /// Unlike most lists here, this count is a 32-bit integer rather than a byte.
    /// </summary>
    public class MsgData_sDouBaojifenAward : MsgData
    {
        public int count;
        public List<int> nIndexs;
        public MsgData_sDouBaojifenAward()
        {
        }
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }
        public override void unpack(NetReadBuf readBuf)
        {
            // If count is zero or negative, the loop condition fails at once and nIndexs stays
            // empty.
            readBuf.readInt32(out this.count);
            this.nIndexs = new List<int>();
			// For a count of 2, two more 32-bit integers are read and added in wire order.
			for (int i = 0; i < this.count; i++)
			{
                int _nIndex;
                readBuf.readInt32(out _nIndex);
                this.nIndexs.Add(_nIndex);
			}
        }
    }
    /// <summary>
    /// Carries one unsigned byte, so challengeid is limited to 0–255.
    /// </summary>
    public class MsgData_cReqYuanZhengChallenge : MsgData
    {
        public byte challengeid;
        public MsgData_cReqYuanZhengChallenge()
        {
        }
        public override byte[] pack()
        {
            NetWriteBuf buf = new NetWriteBuf();
            return pack(buf);
        }
        public override byte[] pack(NetWriteBuf buf)
        {
            buf.writeUInt8(this.challengeid);
            return buf.getBuf();
        }
    }
    /// <summary>
    /// Same single-byte layout as MsgData_cReqYuanZhengChallenge; only the type differs.
    /// </summary>
    public class MsgData_cReqZhanchangChallenge : MsgData
    {
        public byte challengeid;
        public MsgData_cReqZhanchangChallenge()
        {
        }
        public override byte[] pack()
        {
            NetWriteBuf buf = new NetWriteBuf();
            return pack(buf);
        }
        public override byte[] pack(NetWriteBuf buf)
        {
            buf.writeUInt8(this.challengeid);
            return buf.getBuf();
        }
    }
    /// <summary>
    /// Reads two bytes in order, result and then challengeid.
    /// </summary>
    public class MsgData_sYuanZhengChallenge : MsgData
    {
        public byte result;
        public byte challengeid;
        public MsgData_sYuanZhengChallenge()
        {
        }
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }
        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt8(out this.result);
            readBuf.readUInt8(out this.challengeid);
        }
    }
    /// <summary>
    /// Carries one unsigned byte, awardid.
    /// </summary>
    public class MsgData_cReqYuanZhengGetAward : MsgData
    {
        public byte awardid;
        public MsgData_cReqYuanZhengGetAward()
        {
        }
        public override byte[] pack()
        {
            NetWriteBuf buf = new NetWriteBuf();
            return pack(buf);
        }
        public override byte[] pack(NetWriteBuf buf)
        {
            buf.writeUInt8(this.awardid);
            return buf.getBuf();
        }
    }
    /// <summary>
    /// Reads a result byte followed by four 32-bit integers in fixed order.
    /// </summary>
    public class MsgData_sYuanZhengGetAward : MsgData
    {
        public byte result;
        public int gold;
        public int xiyubi;
        public int itemid;
        public int itemcnt;
        public MsgData_sYuanZhengGetAward()
        {
        }
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }
        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt8(out this.result);
            readBuf.readInt32(out this.gold);
            readBuf.readInt32(out this.xiyubi);
            readBuf.readInt32(out this.itemid);
            readBuf.readInt32(out this.itemcnt);
        }
    }
    /// <summary>
    /// Both packs and unpacks the same two fields in the same order, petuid byte then hp as a
    /// 32-bit integer; those two orders have to stay identical for a round trip to work.
    /// </summary>
    public class MsgData_cardhp : MsgData
    {
        public byte petuid;
        public int hp;
        public MsgData_cardhp()
        {
        }
        public override byte[] pack()
        {
            NetWriteBuf buf = new NetWriteBuf();
            return pack(buf);
        }
        /// <summary>
        /// When called from a list owner's pack, this appends to that owner's buffer and the
        /// returned array is ignored by the caller.
        /// </summary>
        public override byte[] pack(NetWriteBuf buf)
        {
            buf.writeUInt8(this.petuid);
            buf.writeInt32(this.hp);
            return buf.getBuf();
        }
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }
        /// <summary>
        /// Used as the element type of the hp lists in MsgData_sYuanZhengData, reading from the
        /// parent's shared buffer.
        /// </summary>
        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt8(out this.petuid);
            readBuf.readInt32(out this.hp);
        }
    }
    /// <summary>
    /// Writes iswin, then two count-prefixed lists of MsgData_cardhp: target entries first, own
    /// entries second.
    /// </summary>
    public class MsgData_cReqYuanZhengFinish : MsgData
    {
        public byte iswin;
        /// <summary>
        /// The loop below is driven by this count, not by targethplist.Count. It must not exceed
        /// the list length or indexing throws ArgumentOutOfRangeException, and list entries beyond
        /// the count are not sent.
        /// </summary>
        public byte targethpcount;
        public List<MsgData_cardhp> targethplist;
        public byte selfhpcount;
        public List<MsgData_cardhp> selfhplist;
        public MsgData_cReqYuanZhengFinish()
        {
        }
        public override byte[] pack()
        {
            NetWriteBuf buf = new NetWriteBuf();
            return pack(buf);
        }
        public override byte[] pack(NetWriteBuf buf)
        {
            buf.writeUInt8(this.iswin);
            buf.writeUInt8(this.targethpcount);
            // Each element writes into the same buf. With a target count of 2 and a self count of
            // 1, the output is iswin, byte 2, two petuid/hp pairs, byte 1, one pair.
            for(int i = 0; i < this.targethpcount; i++)
            {
                MsgData_cardhp temp = targethplist[i];
                temp.pack(buf);
            }
            // The self count is written immediately after the last target element, so a reader
            // needs the target count to know where it starts.
            buf.writeUInt8(this.selfhpcount);
            for(int j = 0; j < this.selfhpcount; j++)
            {
                MsgData_cardhp temp = selfhplist[j];
                temp.pack(buf);
            }
            // getBuf is called once, after both lists have been appended.
            return buf.getBuf();
        }
    }
    /// <summary>
    /// Reads a single byte, iswin.
    /// </summary>
    public class MsgData_sYuanZhengFinish : MsgData
    {
        public byte iswin;
        public MsgData_sYuanZhengFinish()
        {
        }
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }
        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt8(out this.iswin);
        }
    }
    /// <summary>
    /// Decodes the largest layout here: four count-prefixed lists interleaved with fixed
    /// single-byte fields and a trailing 32-bit value.
    /// </summary>
    public class MsgData_sYuanZhengData : MsgData
    {
        public byte resettime;
        /// <summary>
        /// Every count in this message is a byte, so each list holds at most 255 entries.
        /// </summary>
        public byte targetcount;
        public List<int> targetlist;
        public byte targethpcount;
        public List<MsgData_cardhp> targethplist;
        public byte selfhpcount;
        public List<MsgData_cardhp> selfhplist;
        public byte fubenprogress;
        public byte awardprogress;
        public byte buffcount;
        public List<int> bufflist;
        public int buffrefreshtimes;
        public MsgData_sYuanZhengData()
        {
        }
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }
        public override void unpack(NetReadBuf readBuf)
        {
            // resettime is the first byte; the target id count follows immediately.
            readBuf.readUInt8(out this.resettime);
            readBuf.readUInt8(out this.targetcount);
            this.targetlist = new List<int>();
            // Each target entry is one 32-bit integer; with targetcount 0 the list is empty and
            // the next byte read is targethpcount.
            for(int i = 0; i < this.targetcount; i++)
            {
                int temp;
                readBuf.readInt32(out temp);
                this.targetlist.Add(temp);
            }
            // This count is read only after all targetlist entries, so its position depends on
            // targetcount.
            readBuf.readUInt8(out this.targethpcount);
            this.targethplist = new List<MsgData_cardhp>();
            for(int j = 0; j < this.targethpcount; j++)
            {
                // Each hp entry is a petuid byte plus a 32-bit hp, decoded by MsgData_cardhp on
                // this shared buffer.
                MsgData_cardhp temp = new MsgData_cardhp();
                temp.unpack(readBuf);
                this.targethplist.Add(temp);
            }
            // The self list follows the target hp list directly, in the same element format.
            readBuf.readUInt8(out this.selfhpcount);
            this.selfhplist = new List<MsgData_cardhp>();
            for(int k = 0; k < this.selfhpcount; k++)
            {
                MsgData_cardhp temp = new MsgData_cardhp();
                temp.unpack(readBuf);
                this.selfhplist.Add(temp);
            }
            // Two fixed bytes sit between the self hp list and the buff list.
            readBuf.readUInt8(out this.fubenprogress);
            readBuf.readUInt8(out this.awardprogress);
            readBuf.readUInt8(out this.buffcount);
            this.bufflist = new List<int>();
            // Buff entries are 32-bit integers, buffcount of them.
            for(int l = 0; l < this.buffcount; l++)
            {
                int temp;
                readBuf.readInt32(out temp);
                this.bufflist.Add(temp);
            }
            // Read last, after every list, so any misread count earlier shifts this value too.
            readBuf.readInt32(out this.buffrefreshtimes);
        }
    }
    /// <summary>
    /// Reads buffcount, that many 32-bit buff ids, then buffrefreshtimes; this is the same sequence
    /// that ends MsgData_sYuanZhengData.
    /// </summary>
    public class MsgData_sYuanZhengBuffRefresh : MsgData
    {
        public byte buffcount;
        public List<int> bufflist;
        public int buffrefreshtimes;
        public MsgData_sYuanZhengBuffRefresh()
        {
        }
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }
        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt8(out this.buffcount);
            this.bufflist = new List<int>();
            for(int i = 0; i < this.buffcount; i++)
            {
                int temp;
                readBuf.readInt32(out temp);
                this.bufflist.Add(temp);
            }
            readBuf.readInt32(out this.buffrefreshtimes);
        }
    }
    /// <summary>
    /// Reads a byte times, then an unsigned 32-bit victory, which keeps the full range 0 to
    /// 4294967295.
    /// </summary>
    public class MsgData_sZhanchangData : MsgData
    {
        public byte times;
        public uint victory;
        public MsgData_sZhanchangData()
        {
        }
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }
        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt8(out this.times);
            readBuf.readUInt32(out this.victory);
        }
    }
    /// <summary>
    /// Reads a result byte then a 32-bit targetActorId.
    /// </summary>
    public class MsgData_sZhanchangChallenge : MsgData
    {
        public byte result;
        public int targetActorId;
        public MsgData_sZhanchangChallenge()
        {
        }
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }
        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt8(out this.result);
            readBuf.readInt32(out this.targetActorId);
        }
    }
    /// <summary>
    /// Carries a single byte, iswin.
    /// </summary>
    public class MsgData_cReqZhanchangFinish : MsgData
    {
        public byte iswin;
        public MsgData_cReqZhanchangFinish()
        {
        }
        public override byte[] pack()
        {
            NetWriteBuf buf = new NetWriteBuf();
            return pack(buf);
        }
        public override byte[] pack(NetWriteBuf buf)
        {
            buf.writeUInt8(this.iswin);
            return buf.getBuf();
        }
    }
    /// <summary>
    /// Reads iswin, a 32-bit award count, that many award records, and finally gongchengpoint.
    /// </summary>
    public class MsgData_sZhanchangFinish : MsgData
    {
        public byte iswin;
        public int count;
        public List<MsgData_sAwardItem> items;
        public int gongchengpoint;
        public MsgData_sZhanchangFinish()
        {
        }
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }
        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt8(out this.iswin);
            // The count is 32-bit; a value of zero or below leaves items empty.
            readBuf.readInt32(out this.count);
            this.items = new List<MsgData_sAwardItem>();
			for(int i = 0; i < this.count; i++)
			{
				MsgData_sAwardItem _item = new MsgData_sAwardItem();
				_item.unpack(readBuf);
				items.Add(_item);
			}
            // Read only after every award record, so its offset varies with the list length and
            // with each record's size.
            readBuf.readInt32(out this.gongchengpoint);
        }
    }
    /// <summary>
    /// Reads three 32-bit integers, then a one-byte hero count and that many unsigned 64-bit
    /// handles.
    /// </summary>
    public class MsgData_1v1TargetItemInfo : MsgData
    {
        public int targetactorid;
        public int isrot;//0不是机器人 1是机器人
        public int camp;//targetactorid的阵营
        public byte Herocount;
        public List<ulong> handle;//阵上英雄
    
        public MsgData_1v1TargetItemInfo()
        {
        }
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }
        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readInt32(out this.targetactorid);
            readBuf.readInt32(out this.isrot);
            readBuf.readInt32(out this.camp);
            readBuf.readUInt8(out this.Herocount);
            this.handle = new List<ulong>();
            // Handles are read as unsigned 64-bit values; with Herocount 0 the list is empty and
            // decoding ends.
            for (int i = 0; i < this.Herocount; i++)
            {
                ulong _handle;
                readBuf.readUInt64(out _handle);
                this.handle.Add(_handle);
            }
        }
    }
    /// <summary>
    /// Reads the player's camp and hero handles, then a 32-bit count of target records, each
    /// carrying its own hero list, so the total length varies.
    /// </summary>
    public class MsgData_sRealTimePK1v1TargetInfo : MsgData
    {
        public int selfcamp;//自己的阵营
        public byte Herocount;
        public List<ulong> handle;//阵上英雄
        public int count;
        public List<MsgData_1v1TargetItemInfo> items;
        public MsgData_sRealTimePK1v1TargetInfo()
        {
        }
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }
        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readInt32(out this.selfcamp);
            readBuf.readUInt8(out this.Herocount);
            this.handle = new List<ulong>();
            // The handle loop and the items loop each declare their own i; they are separate
            // scopes.
            for (int i = 0; i < this.Herocount; i++)
            {
                ulong _handle;
                readBuf.readUInt64(out _handle);
                this.handle.Add(_handle);
            }
            // This count is 32-bit even though each hero count is a byte.
            readBuf.readInt32(out this.count);
            this.items = new List<MsgData_1v1TargetItemInfo>();
			for(int i = 0; i < this.count; i++)
			{
				// Each target unpacks from the shared buffer; a target with 3 heroes consumes its
				// three ints, the count byte, and three 64-bit handles before the next target
				// starts.
				MsgData_1v1TargetItemInfo _item = new MsgData_1v1TargetItemInfo();
				_item.unpack(readBuf);
				items.Add(_item);
			}
        }
    }
    /// <summary>
    /// Carries a single byte, iswin.
    /// </summary>
    public class MsgData_cReqRealTimePKRotFinish : MsgData
    {
        public byte iswin;
        public MsgData_cReqRealTimePKRotFinish()
        {
        }
        public override byte[] pack()
        {
            NetWriteBuf buf = new NetWriteBuf();
            return pack(buf);
        }
        public override byte[] pack(NetWriteBuf buf)
        {
            buf.writeUInt8(this.iswin);
            return buf.getBuf();
        }
    }
    /// <summary>
    /// Reads iswin, targetActorId, a string name, a 32-bit award count with its records, and
    /// finally nType.
    /// </summary>
    public class MsgData_sRealTimePK1v1Finish : MsgData
    {
        public byte iswin;
        public int targetActorId;
        public string targetActorName;
        public int count;
        public List<MsgData_sAwardItem> items;
        public int nType;//1 挑战  2 扫荡
        public MsgData_sRealTimePK1v1Finish()
        {
        }
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }
        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt8(out this.iswin);
            readBuf.readInt32(out this.targetActorId);
            readBuf.readString(out this.targetActorName);
            readBuf.readInt32(out this.count);
            this.items = new List<MsgData_sAwardItem>();
			for(int i = 0; i < this.count; i++)
			{
				MsgData_sAwardItem _item = new MsgData_sAwardItem();
				_item.unpack(readBuf);
				items.Add(_item);
			}
            // nType comes after the variable-length award list, so it is read only after the list
            // is fully decoded.
            readBuf.readInt32(out this.nType);
        }
    }
    /// <summary>
    /// Writes mapid, then a byte count, then that many MsgData_cCheckProp entries packed into the
    /// same buffer.
    /// </summary>
    public class MsgData_cReqRealTimePK1v1Challenge : MsgData
    {
        public int mapid;
        public byte count;
        public List<MsgData_cCheckProp> items;//成员的阵上英雄每个英雄的idhandle和属性(后台用的，战斗时玩家不传属性)
        public MsgData_cReqRealTimePK1v1Challenge()
        {
        }
        public override byte[] pack()
        {
            NetWriteBuf buf = new NetWriteBuf();
            return pack(buf);
        }
        public override byte[] pack(NetWriteBuf buf)
        {
            buf.writeInt32(this.mapid);
            buf.writeUInt8(this.count);
            // The loop uses count, not items.Count. count must not exceed the list length or
            // items[i] throws ArgumentOutOfRangeException, and entries beyond count are not
            // written.
            for(int i = 0; i < this.count; i++)
            {
                MsgData_cCheckProp temp = items[i];
                temp.pack(buf);
            }
            return buf.getBuf();
        }
    }
    /// <summary>
    /// Carries a single 32-bit mapid.
    /// </summary>
    public class MsgData_cReqCancelRealTimePK1v1Challenge : MsgData
    {
        public int mapid;
        public MsgData_cReqCancelRealTimePK1v1Challenge()
        {
        }
        public override byte[] pack()
        {
            NetWriteBuf buf = new NetWriteBuf();
            return pack(buf);
        }
        public override byte[] pack(NetWriteBuf buf)
        {
            buf.writeInt32(this.mapid);
            return buf.getBuf();
        }
    }
    /// <summary>
    /// Reads a 32-bit times, a byte isopen, then an unsigned 32-bit victory.
    /// </summary>
    public class MsgData_sRealTimePK1v1Data : MsgData
    {
        public int times;
        public byte isopen;
        public uint victory;
        public MsgData_sRealTimePK1v1Data()
        {
        }
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }
        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readInt32(out this.times);
            readBuf.readUInt8(out this.isopen);
            readBuf.readUInt32(out this.victory);
        }
    }
    /// <summary>
    /// Reads three bytes, four strings back to back, then one more byte.
    /// </summary>
    public class MsgData_sTeamBossFinish : MsgData
    {
        public byte iswin;
        public byte ntype; //0 普通 1 困难
        public byte rank; //stMsgTeamBossSelfInfo
        public string name1;
        public string name2;
        public string name3;
        public string namelast; //不符合要求的玩家
        public byte ExtraAwrd; //1 额外奖励
        public MsgData_sTeamBossFinish()
        {
        }
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }
        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt8(out this.iswin);
            readBuf.readUInt8(out this.ntype);
            readBuf.readUInt8(out this.rank);
            // Each string's length is set by readString, so the name fields and ExtraAwrd start
            // wherever the previous string ended.
            readBuf.readString(out this.name1);
            readBuf.readString(out this.name2);
            readBuf.readString(out this.name3);
            readBuf.readString(out this.namelast);
            readBuf.readUInt8(out this.ExtraAwrd);
        }
    }
    /// <summary>
    /// Carries a single 32-bit mapid.
    /// </summary>
    public class MsgData_cReqTeamBossChallenge : MsgData
    {
        public int mapid;
        public MsgData_cReqTeamBossChallenge()
        {
        }
        public override byte[] pack()
        {
            NetWriteBuf buf = new NetWriteBuf();
            return pack(buf);
        }
        public override byte[] pack(NetWriteBuf buf)
        {
            buf.writeInt32(this.mapid);
            return buf.getBuf();
        }
    }
    /// <summary>
    /// Same layout as MsgData_cReqTeamBossChallenge: one 32-bit mapid.
    /// </summary>
    public class MsgData_cReqCancelTeamBossChallenge : MsgData
    {
        public int mapid;
        public MsgData_cReqCancelTeamBossChallenge()
        {
        }
        public override byte[] pack()
        {
            NetWriteBuf buf = new NetWriteBuf();
            return pack(buf);
        }
        public override byte[] pack(NetWriteBuf buf)
        {
            buf.writeInt32(this.mapid);
            return buf.getBuf();
        }
    }
    /// <summary>
    /// Reads a 32-bit times then a byte isopen.
    /// </summary>
    public class MsgData_sTeamBossData : MsgData
    {
        public int times;
        public byte isopen;
        public MsgData_sTeamBossData()
        {
        }
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }
        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readInt32(out this.times);
            readBuf.readUInt8(out this.isopen);
        }
    }
    /// <summary>
    /// Reads a single 32-bit flag.
    /// </summary>
    public class MsgData_sRechargeAwardResult : MsgData
    {
        public int flag;
        public MsgData_sRechargeAwardResult()
        {
        }
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }
        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readInt32(out this.flag);
        }
    }
    /// <summary>
    /// Reads a single result byte.
    /// </summary>
    public class MsgData_sTakeMonthDailyAwardResult : MsgData
    {
        public byte result;
        public MsgData_sTakeMonthDailyAwardResult()
        {
        }
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }
        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt8(out this.result);
        }
    }
    /// <summary>
    /// Reads a single result byte.
    /// </summary>
    public class MsgData_sTakeFirstRechargeAwardResult : MsgData
    {
        public byte result;
        public MsgData_sTakeFirstRechargeAwardResult()
        {
        }
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }
        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt8(out this.result);
        }
    }
    /// <summary>
    /// Reads a single result byte.
    /// </summary>
    public class MsgData_sVIPBagResult : MsgData
    {
        public byte result;
        public MsgData_sVIPBagResult()
        {
        }
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }
        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt8(out this.result);
        }
    }
    /// <summary>
    /// Reads vipbag as an unsigned 32-bit value, so no bit pattern is read as negative.
    /// </summary>
    public class MsgData_sVIPBagInfo : MsgData
    {
        public uint vipbag;
        public MsgData_sVIPBagInfo()
        {
        }
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }
        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt32(out this.vipbag);
        }
    }
    /// <summary>
    /// Carries one unsigned byte, viplevel.
    /// </summary>
    public class MsgData_cReqTakeVipLevelBag : MsgData
    {
        public byte viplevel;
        public MsgData_cReqTakeVipLevelBag()
        {
        }
        public override byte[] pack()
        {
            NetWriteBuf buf = new NetWriteBuf();
            return pack(buf);
        }
        public override byte[] pack(NetWriteBuf buf)
        {
            buf.writeUInt8(this.viplevel);
            return buf.getBuf();
        }
    }
    /// <summary>
    /// The three flags are read with readInt8 into sbyte fields, so unlike the other bytes here
    /// their range is -128 to 127.
    /// </summary>
    public class MsgData_sSevenDayResult : MsgData
    {
        public sbyte dayFlag;//领取第几天可购买奖励
        public sbyte payFlag;//领取第几天可充值奖励
        public sbyte buyFlag;//领取第几天可直购奖励
        public int today;
        public byte days;
        public List<uint> dailyrechange;
        public MsgData_sSevenDayResult()
        {
        }
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }
        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readInt8(out this.dayFlag);
            readBuf.readInt8(out this.payFlag);
            readBuf.readInt8(out this.buyFlag);
            readBuf.readInt32(out this.today);
            // days is a byte count; that many unsigned 32-bit dailyrechange values follow, so at
            // most 255.
            readBuf.readUInt8(out this.days);
            this.dailyrechange = new List<uint>();
            for (int i = 0; i < this.days; i++)
            {
                uint _dailyrechange;
                readBuf.readUInt32(out _dailyrechange);
                this.dailyrechange.Add(_dailyrechange);
            }
        }
    }
    /// <summary>
    /// Carries one byte, day.
    /// </summary>
    public class MsgData_cReqTakeSevenDayAward : MsgData
    {
        public byte day;
        public MsgData_cReqTakeSevenDayAward()
        {
        }
        public override byte[] pack()
        {
            NetWriteBuf buf = new NetWriteBuf();
            return pack(buf);
        }
        public override byte[] pack(NetWriteBuf buf)
        {
            buf.writeUInt8(this.day);
            return buf.getBuf();
        }
    }
    /// <summary>
    /// Reads day before result; the other two seven-day replies below use the same order.
    /// </summary>
    public class MsgData_sTakeSevenDayAwardResult : MsgData
    {
        public byte day;
        public byte result;
        public MsgData_sTakeSevenDayAwardResult()
        {
        }
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }
        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt8(out this.day);
            readBuf.readUInt8(out this.result);
        }
    }
    /// <summary>
    /// Same one-byte day layout as MsgData_cReqTakeSevenDayAward.
    /// </summary>
    public class MsgData_cReqTakeSevenDayPay : MsgData
    {
        public byte day;
        public MsgData_cReqTakeSevenDayPay()
        {
        }
        public override byte[] pack()
        {
            NetWriteBuf buf = new NetWriteBuf();
            return pack(buf);
        }
        public override byte[] pack(NetWriteBuf buf)
        {
            buf.writeUInt8(this.day);
            return buf.getBuf();
        }
    }
    /// <summary>
    /// Reads day then result, two bytes.
    /// </summary>
    public class MsgData_sTakeSevenDayPayResult : MsgData
    {
        public byte day;
        public byte result;
        public MsgData_sTakeSevenDayPayResult()
        {
        }
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }
        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt8(out this.day);
            readBuf.readUInt8(out this.result);
        }
    }
    /// <summary>
    /// Same one-byte day layout as the other seven-day requests.
    /// </summary>
    public class MsgData_cReqTakeSevenDayBuy : MsgData
    {
        public byte day;
        public MsgData_cReqTakeSevenDayBuy()
        {
        }
        public override byte[] pack()
        {
            NetWriteBuf buf = new NetWriteBuf();
            return pack(buf);
        }
        public override byte[] pack(NetWriteBuf buf)
        {
            buf.writeUInt8(this.day);
            return buf.getBuf();
        }
    }
    /// <summary>
    /// Reads day then result, two bytes.
    /// </summary>
    public class MsgData_sTakeSevenDayBuyResult : MsgData
    {
        public byte day;
        public byte result;
        public MsgData_sTakeSevenDayBuyResult()
        {
        }
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }
        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt8(out this.day);
            readBuf.readUInt8(out this.result);
        }
    }
    /// <summary>
    /// Reads four 32-bit integers in fixed order: notfirst, then the three yueke values.
    /// </summary>
    public class MsgData_sRechargeInfo : MsgData
    {
        public int notfirst;
        public int yueke1;//适配月卡1
        public int yueke2;//适配月卡2
        public int yueke3;//适配月卡3
        public MsgData_sRechargeInfo()
        {
        }
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }
        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readInt32(out this.notfirst);
            readBuf.readInt32(out this.yueke1);
            readBuf.readInt32(out this.yueke2);
            readBuf.readInt32(out this.yueke3);
        }
    }
    /// <summary>
    /// Reads configid byte, 32-bit yuanbao, firstrecharge byte, then two strings, channel before
    /// orderid.
    /// </summary>
    public class MsgData_sRechargeSuccess : MsgData
    {
        public byte configid;
        public int yuanbao;
        public byte firstrecharge;
        public string channel;
        public string orderid;
        public MsgData_sRechargeSuccess()
        {
        }
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }
        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt8(out this.configid);
            readBuf.readInt32(out this.yuanbao);
            readBuf.readUInt8(out this.firstrecharge);
            readBuf.readString(out this.channel);
            readBuf.readString(out this.orderid);
        }
    }
}
