/*
 * Encodes two pet requests that each send one petid byte, and decodes their replies. Both reply
 * classes share one layout: petid, then a one-byte count, then that many UInt16 values collected
 * in juexingprop. A fresh NetWriteBuf or a NetReadBuf over the given slice backs each message.
 */
using System;
using System.Collections.Generic;
using RENNOTIA;

namespace RENNOTIA
{
    public class MsgData_cReqAptRand : MsgData
    {
        public Byte petid;
        public MsgData_cReqAptRand()
        {
        }
        public override Byte[] pack()
        {
            NetWriteBuf buf = new NetWriteBuf();
            return pack(buf);
        }
        public override Byte[] pack(NetWriteBuf buf)
        {
            // petid is the whole body, one byte wide, so ids above 255 cannot be sent.
            buf.writeUInt8(this.petid);
            return buf.getBuf();
        }
    }
    public class MsgData_sAptRand : MsgData
    {
        public Byte petid;
        public Byte count;
        public List<UInt16> juexingprop;
        public MsgData_sAptRand()
        {
        }
        public override void unpack(Byte[] bytes, int index, int len)
        {
            NetReadBuf buf= new NetReadBuf(bytes, index, len);
            unpack(buf);
        }
        /// <summary>
        /// petid is read before count. For example, count 3 reads three UInt16 values into a new
        /// list, and count 0 leaves the list empty.
        /// </summary>
        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt8(out this.petid);
            readBuf.readUInt8(out this.count);
            this.juexingprop = new List<UInt16>();
            for(int i=0;i<this.count;i++)
            {
                UInt16 temp12_2;
                readBuf.readUInt16(out temp12_2);
                this.juexingprop.Add(temp12_2);
            }
        }
    }
    public class MsgData_cReqAptRandSave : MsgData
    {
        public Byte petid;
        public MsgData_cReqAptRandSave()
        {
        }
        public override Byte[] pack()
        {
            NetWriteBuf buf = new NetWriteBuf();
            return pack(buf);
        }
        public override Byte[] pack(NetWriteBuf buf)
        {
            // The layout is the same as MsgData_cReqAptRand: a single petid byte.
            buf.writeUInt8(this.petid);
            return buf.getBuf();
        }
    }
    public class MsgData_sAptRandSave : MsgData
    {
        public Byte petid;
        public Byte count;
        public List<UInt16> juexingprop;
        public MsgData_sAptRandSave()
        {
        }
        public override void unpack(Byte[] bytes, int index, int len)
        {
            NetReadBuf buf= new NetReadBuf(bytes, index, len);
            unpack(buf);
        }
        public override void unpack(NetReadBuf readBuf)
        {
            // The order matches MsgData_sAptRand: petid, count, then count UInt16 values.
            readBuf.readUInt8(out this.petid);
            readBuf.readUInt8(out this.count);
            this.juexingprop = new List<UInt16>();
            for(int i=0;i<this.count;i++)
            {
                UInt16 temp12_2;
                readBuf.readUInt16(out temp12_2);
                this.juexingprop.Add(temp12_2);
            }
        }
    }
}
