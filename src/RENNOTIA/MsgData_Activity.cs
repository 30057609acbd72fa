/*
 * Builds the request that claims several reward entries and parses the reply that lists the
 * awarded items. The request writes a one-byte count and then that many id/ncnt pairs, all into
 * one shared NetWriteBuf. The reply reads a one-byte count and then unpacks that many
 * MsgData_sAwardItem entries, one after another, from the same NetReadBuf.
 */
using System;
using System.Collections.Generic;
using RENNOTIA;

namespace RENNOTIA
{
    public class MsgData_BaoXiangAwardInfo : MsgData
    {
        public UInt32 id;
        public UInt32 ncnt;
        public MsgData_BaoXiangAwardInfo()
        {
        }
        public override Byte[] pack()
        {
            // A new buffer is started here, so the returned bytes hold only this entry's two
            // fields.
            NetWriteBuf buf = new NetWriteBuf();
            return pack(buf);
        }
        public override Byte[] pack(NetWriteBuf buf)
        {
            buf.writeUInt32(this.id);
            buf.writeUInt32(this.ncnt);
            return buf.getBuf();
        }
    }
    public class MsgData_cReqGetBaoXiangAward : MsgData
    {
        public Byte ncnt;
        public List<MsgData_BaoXiangAwardInfo> items;
        public MsgData_cReqGetBaoXiangAward()
        {
        }
        public override Byte[] pack()
        {
            NetWriteBuf buf = new NetWriteBuf();
            return pack(buf);
        }
        public override Byte[] pack(NetWriteBuf buf)
        {
            // ncnt drives the loop instead of items.Count, so items must hold at least ncnt
            // entries, and any entries past ncnt are not written. For example, ncnt 2 writes the
            // count and then two id/ncnt pairs.
            buf.writeUInt8(this.ncnt);
            for(int i=0;i<this.ncnt;i++)
            {
                MsgData_BaoXiangAwardInfo temp28_1 = this.items[i];
                // Each entry writes into the parent's buffer, and the array it returns is ignored.
                temp28_1.pack(buf);
            }
            return buf.getBuf();
        }
    }
    public class MsgData_sGetBaoXiangAward : MsgData
    {
        public Byte ncnt;
        public List<MsgData_sAwardItem> items;
        public MsgData_sGetBaoXiangAward()
        {
        }
        public override void unpack(Byte[] bytes, int index, int len)
        {
            NetReadBuf buf= new NetReadBuf(bytes, index, len);
            unpack(buf);
        }
        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt8(out this.ncnt);
            // A new list replaces any earlier one, and ncnt 0 leaves it empty rather than null.
            this.items = new List<MsgData_sAwardItem>();
            for(int i=0;i<this.ncnt;i++)
            {
                MsgData_sAwardItem temp28_2 = new MsgData_sAwardItem();
                temp28_2.unpack(readBuf);
                this.items.Add(temp28_2);
            }
        }
    }
}
