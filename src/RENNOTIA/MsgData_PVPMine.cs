/*
 * Encodes requests and decodes replies for mine battles, which refer to a target actor id and a
 * mine index. MsgData_sMineralInfo is the shared record: both list replies unpack it repeatedly
 * from one NetReadBuf, each sizing its loop with a one-byte ncnt. Requests use the usual pattern,
 * where a new NetWriteBuf is passed to pack(buf) and fields are written in declaration order. Most
 * replies after the lists carry a result byte, and several also carry the mine index they refer
 * to.
 */
using System;
using System.Collections.Generic;
using RENNOTIA;

namespace RENNOTIA
{
    public class MsgData_cReqMineralWarcraft : MsgData
    {
        public Byte nPage;
        public Byte ntype;
        public MsgData_cReqMineralWarcraft()
        {
        }
        public override Byte[] pack()
        {
            NetWriteBuf buf = new NetWriteBuf();
            return pack(buf);
        }
        public override Byte[] pack(NetWriteBuf buf)
        {
            // The page byte goes before the type byte.
            buf.writeUInt8(this.nPage);
            buf.writeUInt8(this.ntype);
            return buf.getBuf();
        }
    }
    public class MsgData_sMineralInfo : MsgData
    {
        public UInt32 actorid;
        public String actorname;
        public UInt32 index;
        public Byte state;
        public UInt32 cd;
        public UInt32 guildid;
        public String guildname;
        public Byte isaddtime;
        public UInt32 power;
        public Byte pos1;
        public Byte pos2;
        public Byte pos3;
        public MsgData_sMineralInfo()
        {
        }
        public override void unpack(Byte[] bytes, int index, int len)
        {
            NetReadBuf buf= new NetReadBuf(bytes, index, len);
            unpack(buf);
        }
        /// <summary>
        /// Two strings sit among the fixed-width fields, so one record's extent depends on how
        /// readString consumes the names. List entries are therefore unpacked in sequence rather
        /// than at fixed offsets.
        /// </summary>
        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt32(out this.actorid);
            readBuf.readString(out this.actorname);
            readBuf.readUInt32(out this.index);
            readBuf.readUInt8(out this.state);
            readBuf.readUInt32(out this.cd);
            readBuf.readUInt32(out this.guildid);
            readBuf.readString(out this.guildname);
            readBuf.readUInt8(out this.isaddtime);
            readBuf.readUInt32(out this.power);
            readBuf.readUInt8(out this.pos1);
            readBuf.readUInt8(out this.pos2);
            readBuf.readUInt8(out this.pos3);
        }
    }
    public class MsgData_sRetMineralWarcraft : MsgData
    {
        public Byte nPage;
        public Byte ntype;
        public Byte ncnt;
        public List<MsgData_sMineralInfo> items;
        public MsgData_sRetMineralWarcraft()
        {
        }
        public override void unpack(Byte[] bytes, int index, int len)
        {
            NetReadBuf buf= new NetReadBuf(bytes, index, len);
            unpack(buf);
        }
        public override void unpack(NetReadBuf readBuf)
        {
            // nPage and ntype come before ncnt. Then ncnt records follow, at most 255 of them.
            readBuf.readUInt8(out this.nPage);
            readBuf.readUInt8(out this.ntype);
            readBuf.readUInt8(out this.ncnt);
            this.items = new List<MsgData_sMineralInfo>();
            for(int i=0;i<this.ncnt;i++)
            {
                MsgData_sMineralInfo temp17_2 = new MsgData_sMineralInfo();
                // Each record continues on the same readBuf, so record n begins right after the
                // final pos3 byte of record n-1.
                temp17_2.unpack(readBuf);
                this.items.Add(temp17_2);
            }
        }
    }
    public class MsgData_cReqMineralWarcraftSelf : MsgData
    {
        public MsgData_cReqMineralWarcraftSelf()
        {
        }
        public override Byte[] pack()
        {
            NetWriteBuf buf = new NetWriteBuf();
            return pack(buf);
        }
        public override Byte[] pack(NetWriteBuf buf)
        {
            return buf.getBuf();
        }
    }
    public class MsgData_sRetMineralWarcraftSeft : MsgData
    {
        public Byte warnum;
        public Byte holdnum;
        public UInt32 enemyguildid;
        public UInt32 enemyactorid;
        public Byte ncnt;
        public List<MsgData_sMineralInfo> items;
        public MsgData_sRetMineralWarcraftSeft()
        {
        }
        public override void unpack(Byte[] bytes, int index, int len)
        {
            NetReadBuf buf= new NetReadBuf(bytes, index, len);
            unpack(buf);
        }
        public override void unpack(NetReadBuf readBuf)
        {
            // Four scalars are read before ncnt; two are bytes and two are UInt32 ids.
            readBuf.readUInt8(out this.warnum);
            readBuf.readUInt8(out this.holdnum);
            readBuf.readUInt32(out this.enemyguildid);
            readBuf.readUInt32(out this.enemyactorid);
            readBuf.readUInt8(out this.ncnt);
            // A new list is built on every unpack, and ncnt 0 leaves it empty.
            this.items = new List<MsgData_sMineralInfo>();
            for(int i=0;i<this.ncnt;i++)
            {
                MsgData_sMineralInfo temp18_2 = new MsgData_sMineralInfo();
                temp18_2.unpack(readBuf);
                this.items.Add(temp18_2);
            }
        }
    }
    public class MsgData_cMineralChallengeTar : MsgData
    {
        public UInt32 taractorid;
        public UInt32 index;
        public MsgData_cMineralChallengeTar()
        {
        }
        public override Byte[] pack()
        {
            NetWriteBuf buf = new NetWriteBuf();
            return pack(buf);
        }
        public override Byte[] pack(NetWriteBuf buf)
        {
            // The target actor id goes first, then the mine index.
            buf.writeUInt32(this.taractorid);
            buf.writeUInt32(this.index);
            return buf.getBuf();
        }
    }
    public class MsgData_sMineralIsCanChallenge : MsgData
    {
        public Byte result;
        public Int32 targetActorID;
        public UInt32 index;
        public MsgData_sMineralIsCanChallenge()
        {
        }
        public override void unpack(Byte[] bytes, int index, int len)
        {
            NetReadBuf buf= new NetReadBuf(bytes, index, len);
            unpack(buf);
        }
        public override void unpack(NetReadBuf readBuf)
        {
            // targetActorID is read as a signed Int32, while index is read as a UInt32.
            readBuf.readUInt8(out this.result);
            readBuf.readInt32(out this.targetActorID);
            readBuf.readUInt32(out this.index);
        }
    }
    public class MsgData_cMineralChallengeResult : MsgData
    {
        public Byte result;
        public UInt32 taractorid;
        public UInt32 index;
        public MsgData_cMineralChallengeResult()
        {
        }
        public override Byte[] pack()
        {
            NetWriteBuf buf = new NetWriteBuf();
            return pack(buf);
        }
        public override Byte[] pack(NetWriteBuf buf)
        {
            // The result byte leads, followed by the target id and the index.
            buf.writeUInt8(this.result);
            buf.writeUInt32(this.taractorid);
            buf.writeUInt32(this.index);
            return buf.getBuf();
        }
    }
    public class MsgData_sRetMineralChallengeResult : MsgData
    {
        public Byte result;
        public UInt32 index;
        public UInt32 money;
        public MsgData_sRetMineralChallengeResult()
        {
        }
        public override void unpack(Byte[] bytes, int index, int len)
        {
            NetReadBuf buf= new NetReadBuf(bytes, index, len);
            unpack(buf);
        }
        public override void unpack(NetReadBuf readBuf)
        {
            // The result byte comes before two UInt32 values, the index and then money.
            readBuf.readUInt8(out this.result);
            readBuf.readUInt32(out this.index);
            readBuf.readUInt32(out this.money);
        }
    }
    public class MsgData_cMineralIsHold : MsgData
    {
        public UInt32 taractorid;
        public UInt32 index;
        public Byte ishold;
        public MsgData_cMineralIsHold()
        {
        }
        public override Byte[] pack()
        {
            NetWriteBuf buf = new NetWriteBuf();
            return pack(buf);
        }
        public override Byte[] pack(NetWriteBuf buf)
        {
            buf.writeUInt32(this.taractorid);
            buf.writeUInt32(this.index);
            // ishold is written last, after the two UInt32 ids.
            buf.writeUInt8(this.ishold);
            return buf.getBuf();
        }
    }
    public class MsgData_sRetMineralHoldResult : MsgData
    {
        public Byte result;
        public UInt32 index;
        public MsgData_sRetMineralHoldResult()
        {
        }
        public override void unpack(Byte[] bytes, int index, int len)
        {
            NetReadBuf buf= new NetReadBuf(bytes, index, len);
            unpack(buf);
        }
        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt8(out this.result);
            readBuf.readUInt32(out this.index);
        }
    }
    public class MsgData_cMineralAddTime : MsgData
    {
        public MsgData_cMineralAddTime()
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
    public class MsgData_sRetMineralAddTime : MsgData
    {
        public Byte result;
        public MsgData_sRetMineralAddTime()
        {
        }
        public override void unpack(Byte[] bytes, int index, int len)
        {
            NetReadBuf buf= new NetReadBuf(bytes, index, len);
            unpack(buf);
        }
        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt8(out this.result);
        }
    }
    public class MsgData_cMineralTeamSet : MsgData
    {
        public Byte cnt;
        public List<Byte> items;
        public MsgData_cMineralTeamSet()
        {
        }
        public override Byte[] pack()
        {
            NetWriteBuf buf = new NetWriteBuf();
            return pack(buf);
        }
        public override Byte[] pack(NetWriteBuf buf)
        {
            // cnt drives the loop instead of items.Count, so items must hold at least cnt entries.
            // Each entry is one byte; for example, cnt 3 with items [1,2,3] writes 3, 1, 2, 3.
            buf.writeUInt8(this.cnt);
            for(int i=0;i<this.cnt;i++)
            {
                buf.writeUInt8(this.items[i]);
            }
            return buf.getBuf();
        }
    }
    public class MsgData_sMineralTeamSetResult : MsgData
    {
        public Byte result;
        public MsgData_sMineralTeamSetResult()
        {
        }
        public override void unpack(Byte[] bytes, int index, int len)
        {
            NetReadBuf buf= new NetReadBuf(bytes, index, len);
            unpack(buf);
        }
        public override void unpack(NetReadBuf readBuf)
        {
            // Only the result byte is read.
            readBuf.readUInt8(out this.result);
        }
    }
}
