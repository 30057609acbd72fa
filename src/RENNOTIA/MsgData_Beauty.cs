/*
 * Encodes client requests and decodes server replies for beauty levels, upgrades, skills,
 * experience, challenges with their records, and travel lists. The parameterless pack starts a new
 * NetWriteBuf and hands it to pack(buf). The array unpack wraps the given slice in a NetReadBuf
 * and calls unpack(readBuf), so both entry points encode or decode the same way. Fields are
 * written or read strictly in declaration order, and that order is the layout the other side
 * expects. Lists arrive as a count followed by that many entries, and nested entries are read from
 * the same buffer in sequence.
 */
using System;
using System.Collections.Generic;
using RENNOTIA;

namespace RENNOTIA
{
    public class MsgData_cReqBeautyInitInfo : MsgData
    {
        /// <summary>
        /// This message has no fields, so pack adds nothing to the buffer; packed from a new
        /// buffer, the message body is empty.
        /// </summary>
        public MsgData_cReqBeautyInitInfo()
        {
        }
        public override Byte[] pack()
        {
            NetWriteBuf buf = new NetWriteBuf();
            return pack(buf);
        }
        public override Byte[] pack(NetWriteBuf buf)
        {
            // Whatever the passed buffer already holds is returned unchanged.
            return buf.getBuf();
        }
    }
    public class MsgData_sRetBeautyInfo : MsgData
    {
        public UInt16 level;
        public UInt32 exp;
        public Int16 skillindex;
        public UInt16 count;
        public List<UInt32> beautyid;
        public MsgData_sRetBeautyInfo()
        {
        }
        public override void unpack(Byte[] bytes, int index, int len)
        {
            NetReadBuf buf= new NetReadBuf(bytes, index, len);
            unpack(buf);
        }
        /// <summary>
        /// The UInt16 count is the fourth value read and sets how many UInt32 ids follow. For
        /// example, count 3 reads three ids, and count 0 leaves beautyid empty. Up to 65535 ids can
        /// be read.
        /// </summary>
        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt16(out this.level);
            readBuf.readUInt32(out this.exp);
            readBuf.readInt16(out this.skillindex);
            readBuf.readUInt16(out this.count);
            // A new list replaces any earlier one, so reusing an instance does not mix ids from an
            // earlier reply.
            this.beautyid = new List<UInt32>();
            for(int i=0;i<this.count;i++)
            {
                UInt32 temp20_2;
                readBuf.readUInt32(out temp20_2);
                this.beautyid.Add(temp20_2);
            }
        }
    }
    public class MsgData_sBeautyStates : MsgData
    {
        public UInt16 haremrob;
        public UInt32 haremid;
        public Int16 flowersnum;
        public MsgData_sBeautyStates()
        {
        }
        public override void unpack(Byte[] bytes, int index, int len)
        {
            NetReadBuf buf= new NetReadBuf(bytes, index, len);
            unpack(buf);
        }
        /// <summary>
        /// Three scalars are read in the order UInt16, UInt32, Int16; flowersnum is signed, so its
        /// type allows negative values.
        /// </summary>
        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt16(out this.haremrob);
            readBuf.readUInt32(out this.haremid);
            readBuf.readInt16(out this.flowersnum);
        }
    }
    public class MsgData_cBeautyUpgrade : MsgData
    {
        public Byte opt;
        public UInt32 itemid;
        public UInt32 beautyid;
        public MsgData_cBeautyUpgrade()
        {
        }
        public override Byte[] pack()
        {
            NetWriteBuf buf = new NetWriteBuf();
            return pack(buf);
        }
        public override Byte[] pack(NetWriteBuf buf)
        {
            // opt is written as one byte ahead of the two UInt32 ids. Reordering these writes
            // changes the layout the receiver reads.
            buf.writeUInt8(this.opt);
            buf.writeUInt32(this.itemid);
            buf.writeUInt32(this.beautyid);
            return buf.getBuf();
        }
    }
    public class MsgData_sBeautyUpgradeResult : MsgData
    {
        public Byte opt;
        public UInt32 itemid;
        public UInt16 level;
        public UInt32 exp;
        public UInt16 count;
        public List<MsgData_sAwardItem> items;
        public MsgData_sBeautyUpgradeResult()
        {
        }
        public override void unpack(Byte[] bytes, int index, int len)
        {
            NetReadBuf buf= new NetReadBuf(bytes, index, len);
            unpack(buf);
        }
        /// <summary>
        /// Five scalars come first, and the UInt16 count comes last, directly before the award
        /// entries it counts. For example, count 2 makes the loop unpack two MsgData_sAwardItem
        /// entries right after it.
        /// </summary>
        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt8(out this.opt);
            readBuf.readUInt32(out this.itemid);
            readBuf.readUInt16(out this.level);
            readBuf.readUInt32(out this.exp);
            readBuf.readUInt16(out this.count);
            this.items = new List<MsgData_sAwardItem>();
            for(int i=0;i<this.count;i++)
            {
                MsgData_sAwardItem temp27_2 = new MsgData_sAwardItem();
                // Each award entry reads from the same buffer, so the next entry starts where this
                // one ended.
                temp27_2.unpack(readBuf);
                this.items.Add(temp27_2);
            }
        }
    }
    public class MsgData_cReqBeChallengerBeauty : MsgData
    {
        public MsgData_cReqBeChallengerBeauty()
        {
        }
        public override Byte[] pack()
        {
            NetWriteBuf buf = new NetWriteBuf();
            return pack(buf);
        }
        /// <summary>
        /// No fields are written, so from a new buffer the packed message is empty.
        /// </summary>
        public override Byte[] pack(NetWriteBuf buf)
        {
            return buf.getBuf();
        }
    }
    public class MsgData_sBeChallengerBeautyInfo : MsgData
    {
        public UInt16 count;
        public List<UInt32> actorid;
        public MsgData_sBeChallengerBeautyInfo()
        {
        }
        public override void unpack(Byte[] bytes, int index, int len)
        {
            NetReadBuf buf= new NetReadBuf(bytes, index, len);
            unpack(buf);
        }
        public override void unpack(NetReadBuf readBuf)
        {
            // count sets how many UInt32 actor ids follow. Each id is read into a local and then
            // appended, so the list keeps the order in which the ids were read.
            readBuf.readUInt16(out this.count);
            this.actorid = new List<UInt32>();
            for(int i=0;i<this.count;i++)
            {
                UInt32 temp21_2;
                readBuf.readUInt32(out temp21_2);
                this.actorid.Add(temp21_2);
            }
        }
    }
    public class MsgData_cReqBeautyBeChallengNotes : MsgData
    {
        public MsgData_cReqBeautyBeChallengNotes()
        {
        }
        public override Byte[] pack()
        {
            NetWriteBuf buf = new NetWriteBuf();
            return pack(buf);
        }
        /// <summary>
        /// This request also carries no fields.
        /// </summary>
        public override Byte[] pack(NetWriteBuf buf)
        {
            return buf.getBuf();
        }
    }
    public class MsgData_stBeautyWarNotes : MsgData
    {
        public UInt32 time;
        public UInt32 taractorid;
        public String tarname;
        public MsgData_stBeautyWarNotes()
        {
        }
        public override void unpack(Byte[] bytes, int index, int len)
        {
            NetReadBuf buf= new NetReadBuf(bytes, index, len);
            unpack(buf);
        }
        /// <summary>
        /// tarname is read after the two UInt32 fields. Records are unpacked back to back from one
        /// buffer, so each record must read exactly its own three fields for the next one to start
        /// in the right place.
        /// </summary>
        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt32(out this.time);
            readBuf.readUInt32(out this.taractorid);
            readBuf.readString(out this.tarname);
        }
    }
    public class MsgData_sRetBeautyBeChallengNotes : MsgData
    {
        public UInt16 count;
        public List<MsgData_stBeautyWarNotes> harem;
        public MsgData_sRetBeautyBeChallengNotes()
        {
        }
        public override void unpack(Byte[] bytes, int index, int len)
        {
            NetReadBuf buf= new NetReadBuf(bytes, index, len);
            unpack(buf);
        }
        public override void unpack(NetReadBuf readBuf)
        {
            // The UInt16 count decides how many records follow. Record n starts where the tarname
            // of record n-1 ended, for example count 2 reads time, taractorid, tarname twice.
            readBuf.readUInt16(out this.count);
            this.harem = new List<MsgData_stBeautyWarNotes>();
            for(int i=0;i<this.count;i++)
            {
                MsgData_stBeautyWarNotes temp22_2 = new MsgData_stBeautyWarNotes();
                temp22_2.unpack(readBuf);
                this.harem.Add(temp22_2);
            }
        }
    }
    public class MsgData_cBeautyWarTar : MsgData
    {
        public Byte wartype;
        public UInt32 taractorid;
        public UInt32 beautyid;
        public MsgData_cBeautyWarTar()
        {
        }
        public override Byte[] pack()
        {
            NetWriteBuf buf = new NetWriteBuf();
            return pack(buf);
        }
        public override Byte[] pack(NetWriteBuf buf)
        {
            // wartype is a single byte and goes before the target actor id and the beauty id.
            buf.writeUInt8(this.wartype);
            buf.writeUInt32(this.taractorid);
            buf.writeUInt32(this.beautyid);
            return buf.getBuf();
        }
    }
    public class MsgData_sBeautyWarResult : MsgData
    {
        public Byte result;
        public Byte wartype;
        public Int32 targetActorID;
        public UInt32 beautyid;
        public MsgData_sBeautyWarResult()
        {
        }
        public override void unpack(Byte[] bytes, int index, int len)
        {
            NetReadBuf buf= new NetReadBuf(bytes, index, len);
            unpack(buf);
        }
        /// <summary>
        /// result and wartype are read as single bytes, then the target id as a signed Int32 and
        /// beautyid as a UInt32.
        /// </summary>
        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt8(out this.result);
            readBuf.readUInt8(out this.wartype);
            readBuf.readInt32(out this.targetActorID);
            readBuf.readUInt32(out this.beautyid);
        }
    }
    public class MsgData_cChallengBeautyResult : MsgData
    {
        public Byte result;
        public Byte wartype;
        public UInt32 taractorid;
        public UInt32 beautyid;
        public MsgData_cChallengBeautyResult()
        {
        }
        public override Byte[] pack()
        {
            NetWriteBuf buf = new NetWriteBuf();
            return pack(buf);
        }
        public override Byte[] pack(NetWriteBuf buf)
        {
            // Four fields are written in this fixed order: result, wartype, taractorid, beautyid.
            buf.writeUInt8(this.result);
            buf.writeUInt8(this.wartype);
            buf.writeUInt32(this.taractorid);
            buf.writeUInt32(this.beautyid);
            return buf.getBuf();
        }
    }
    public class MsgData_sRetChallengBeautyResult : MsgData
    {
        public Byte result;
        public Byte wartype;
        public MsgData_sRetChallengBeautyResult()
        {
        }
        public override void unpack(Byte[] bytes, int index, int len)
        {
            NetReadBuf buf= new NetReadBuf(bytes, index, len);
            unpack(buf);
        }
        public override void unpack(NetReadBuf readBuf)
        {
            // Only two single-byte fields are read, with result first.
            readBuf.readUInt8(out this.result);
            readBuf.readUInt8(out this.wartype);
        }
    }
    public class MsgData_cSelectBeauty : MsgData
    {
        public UInt32 id;
        public MsgData_cSelectBeauty()
        {
        }
        public override Byte[] pack()
        {
            NetWriteBuf buf = new NetWriteBuf();
            return pack(buf);
        }
        public override Byte[] pack(NetWriteBuf buf)
        {
            // A single UInt32 id is the whole message body.
            buf.writeUInt32(this.id);
            return buf.getBuf();
        }
    }
    public class MsgData_sAddNewBeauty : MsgData
    {
        public UInt16 id;
        public MsgData_sAddNewBeauty()
        {
        }
        public override void unpack(Byte[] bytes, int index, int len)
        {
            NetReadBuf buf= new NetReadBuf(bytes, index, len);
            unpack(buf);
        }
        public override void unpack(NetReadBuf readBuf)
        {
            // Only one UInt16 id is read.
            readBuf.readUInt16(out this.id);
        }
    }
    public class MsgData_cBeautySkillUp : MsgData
    {
        public MsgData_cBeautySkillUp()
        {
        }
        public override Byte[] pack()
        {
            NetWriteBuf buf = new NetWriteBuf();
            return pack(buf);
        }
        public override Byte[] pack(NetWriteBuf buf)
        {
            // No fields are written.
            return buf.getBuf();
        }
    }
    public class MsgData_sRetBeautySkillUp : MsgData
    {
        public Byte id;
        public Int16 skillindex;
        public MsgData_sRetBeautySkillUp()
        {
        }
        public override void unpack(Byte[] bytes, int index, int len)
        {
            NetReadBuf buf= new NetReadBuf(bytes, index, len);
            unpack(buf);
        }
        public override void unpack(NetReadBuf readBuf)
        {
            // id is one unsigned byte and skillindex a signed Int16, read in that order.
            readBuf.readUInt8(out this.id);
            readBuf.readInt16(out this.skillindex);
        }
    }
    public class MsgData_cBeautyAddExp : MsgData
    {
        public SByte opt;
        public Int16 exp;
        public MsgData_cBeautyAddExp()
        {
        }
        public override Byte[] pack()
        {
            NetWriteBuf buf = new NetWriteBuf();
            return pack(buf);
        }
        public override Byte[] pack(NetWriteBuf buf)
        {
            // opt goes out through writeInt8 as a signed byte and exp as a signed Int16, so both
            // types allow negative values.
            buf.writeInt8(this.opt);
            buf.writeInt16(this.exp);
            return buf.getBuf();
        }
    }
    public class MsgData_sRetBeautyAddExp : MsgData
    {
        public Byte result;
        public Int16 exp;
        public MsgData_sRetBeautyAddExp()
        {
        }
        public override void unpack(Byte[] bytes, int index, int len)
        {
            NetReadBuf buf= new NetReadBuf(bytes, index, len);
            unpack(buf);
        }
        public override void unpack(NetReadBuf readBuf)
        {
            // result is read as an unsigned byte before the signed exp value.
            readBuf.readUInt8(out this.result);
            readBuf.readInt16(out this.exp);
        }
    }
    public class MsgData_cBeautyTravelInfo : MsgData
    {
        public MsgData_cBeautyTravelInfo()
        {
        }
        public override Byte[] pack()
        {
            NetWriteBuf buf = new NetWriteBuf();
            return pack(buf);
        }
        public override Byte[] pack(NetWriteBuf buf)
        {
            // No fields are written.
            return buf.getBuf();
        }
    }
    public class MsgData_StBeautyTravelData : MsgData
    {
        public Byte timetype;
        public UInt32 beautyid;
        public UInt32 starttime;
        public Byte num;
        public UInt32 power;
        public Byte pos1;
        public Byte pos2;
        public Byte pos3;
        public UInt32 robactorid;
        public UInt32 robtime;
        public String robname;
        public MsgData_StBeautyTravelData()
        {
        }
        public override void unpack(Byte[] bytes, int index, int len)
        {
            NetReadBuf buf= new NetReadBuf(bytes, index, len);
            unpack(buf);
        }
        /// <summary>
        /// Eleven fields are read in a fixed order: mixed UInt8 and UInt32 values, the three pos
        /// bytes back to back, and robname as the final string. A travel list depends on this exact
        /// sequence to find where the next record begins.
        /// </summary>
        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt8(out this.timetype);
            readBuf.readUInt32(out this.beautyid);
            readBuf.readUInt32(out this.starttime);
            readBuf.readUInt8(out this.num);
            readBuf.readUInt32(out this.power);
            readBuf.readUInt8(out this.pos1);
            readBuf.readUInt8(out this.pos2);
            readBuf.readUInt8(out this.pos3);
            readBuf.readUInt32(out this.robactorid);
            readBuf.readUInt32(out this.robtime);
            readBuf.readString(out this.robname);
        }
    }
    public class MsgData_sBeautyTravelList : MsgData
    {
        public UInt16 count;
        public List<MsgData_StBeautyTravelData> items;
        public MsgData_sBeautyTravelList()
        {
        }
        public override void unpack(Byte[] bytes, int index, int len)
        {
            NetReadBuf buf= new NetReadBuf(bytes, index, len);
            unpack(buf);
        }
        public override void unpack(NetReadBuf readBuf)
        {
            // The UInt16 count sets the number of full travel records that follow. For example,
            // count 3 consumes three complete eleven-field records from the same buffer.
            readBuf.readUInt16(out this.count);
            this.items = new List<MsgData_StBeautyTravelData>();
            for(int i=0;i<this.count;i++)
            {
                MsgData_StBeautyTravelData temp23_2 = new MsgData_StBeautyTravelData();
                temp23_2.unpack(readBuf);
                this.items.Add(temp23_2);
            }
        }
    }
    public class MsgData_cBeautyRobList : MsgData
    {
        public MsgData_cBeautyRobList()
        {
        }
        public override Byte[] pack()
        {
            NetWriteBuf buf = new NetWriteBuf();
            return pack(buf);
        }
        public override Byte[] pack(NetWriteBuf buf)
        {
            // No fields are written.
            return buf.getBuf();
        }
    }
}
