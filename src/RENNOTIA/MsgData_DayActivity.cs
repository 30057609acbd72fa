/*
 * Decodes the daily-activity state and its updates, and encodes the request that claims one award.
 * The full-state reply carries three count-prefixed lists back to back, each led by its own
 * one-byte count. The award reply puts result and id ahead of its list. The update message places
 * id and finishcnt after its flag list. Every unpack builds each list anew, so a count of 0 leaves
 * an empty list, not null.
 */
using System;
using System.Collections.Generic;
using RENNOTIA;

namespace RENNOTIA
{
    public class MsgData_sGetEveryDateActivityInfo : MsgData
    {
        public Byte count;
        public List<Byte> flag;
        public Byte getawardcount;
        public List<Byte> getaward;
        public Byte typecnt;
        public List<UInt32> finishcntlist;
        public MsgData_sGetEveryDateActivityInfo()
        {
        }
        public override void unpack(Byte[] bytes, int index, int len)
        {
            NetReadBuf buf= new NetReadBuf(bytes, index, len);
            unpack(buf);
        }
        /// <summary>
        /// Each count is read just before its list, so getawardcount can only be read after all
        /// count flag bytes are consumed. For example, count 2, getawardcount 1 and typecnt 3 read
        /// 2 flag bytes, 1 award byte and 3 UInt32 values, in that order.
        /// </summary>
        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt8(out this.count);
            this.flag = new List<Byte>();
            for(int i=0;i<this.count;i++)
            {
                Byte temp20_2;
                readBuf.readUInt8(out temp20_2);
                this.flag.Add(temp20_2);
            }
            readBuf.readUInt8(out this.getawardcount);
            this.getaward = new List<Byte>();
            for(int i=0;i<this.getawardcount;i++)
            {
                Byte temp19_2;
                readBuf.readUInt8(out temp19_2);
                this.getaward.Add(temp19_2);
            }
            // typecnt is a byte, so finishcntlist holds at most 255 values.
            readBuf.readUInt8(out this.typecnt);
            this.finishcntlist = new List<UInt32>();
            for(int i=0;i<this.typecnt;i++)
            {
                UInt32 temp21_2;
                readBuf.readUInt32(out temp21_2);
                this.finishcntlist.Add(temp21_2);
            }
        }
    }
    public class MsgData_cReqEveryDateActivityGetAward : MsgData
    {
        public Byte id;
        public MsgData_cReqEveryDateActivityGetAward()
        {
        }
        public override Byte[] pack()
        {
            NetWriteBuf buf = new NetWriteBuf();
            return pack(buf);
        }
        public override Byte[] pack(NetWriteBuf buf)
        {
            // The single byte id is the entire body.
            buf.writeUInt8(this.id);
            return buf.getBuf();
        }
    }
    public class MsgData_sGetEveryDateActivityAward : MsgData
    {
        public Byte result;
        public Byte id;
        public Byte getawardcount;
        public List<Byte> getaward;
        public MsgData_sGetEveryDateActivityAward()
        {
        }
        public override void unpack(Byte[] bytes, int index, int len)
        {
            NetReadBuf buf= new NetReadBuf(bytes, index, len);
            unpack(buf);
        }
        public override void unpack(NetReadBuf readBuf)
        {
            // result and id come before the count. getawardcount 0 leaves getaward empty.
            readBuf.readUInt8(out this.result);
            readBuf.readUInt8(out this.id);
            readBuf.readUInt8(out this.getawardcount);
            this.getaward = new List<Byte>();
            for(int i=0;i<this.getawardcount;i++)
            {
                Byte temp20_2;
                readBuf.readUInt8(out temp20_2);
                this.getaward.Add(temp20_2);
            }
        }
    }
    public class MsgData_sEveryDateActivityUpdate : MsgData
    {
        public Byte count;
        public List<Byte> flag;
        public Byte id;
        public UInt32 finishcnt;
        public MsgData_sEveryDateActivityUpdate()
        {
        }
        public override void unpack(Byte[] bytes, int index, int len)
        {
            NetReadBuf buf= new NetReadBuf(bytes, index, len);
            unpack(buf);
        }
        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt8(out this.count);
            this.flag = new List<Byte>();
            for(int i=0;i<this.count;i++)
            {
                Byte temp21_2;
                readBuf.readUInt8(out temp21_2);
                this.flag.Add(temp21_2);
            }
            // id and finishcnt are read only after all count flag bytes, so their position depends
            // on count being right.
            readBuf.readUInt8(out this.id);
            readBuf.readUInt32(out this.finishcnt);
        }
    }
}
