/*
 * Encodes the requests that fetch a randomized shop and buy one of its items, and decodes their
 * replies. The shop reply is a one-byte count followed by that many seven-field item records, all
 * read in sequence from one NetReadBuf. The buy request and reply each carry only a single-byte
 * index.
 */
using System;
using System.Collections.Generic;
using RENNOTIA;

namespace RENNOTIA
{
    public class MsgData_creqGetRandShopInfo : MsgData
    {
        public Byte bttype;
        public MsgData_creqGetRandShopInfo()
        {
        }
        public override Byte[] pack()
        {
            NetWriteBuf buf = new NetWriteBuf();
            return pack(buf);
        }
        public override Byte[] pack(NetWriteBuf buf)
        {
            // bttype is the whole body, written as one byte.
            buf.writeUInt8(this.bttype);
            return buf.getBuf();
        }
    }
    public class MsgData_RandShopItem : MsgData
    {
        public UInt32 nindex;
        public UInt32 itemid;
        public UInt32 ncnt;
        public UInt32 costid;
        public UInt32 price;
        public UInt32 discount;
        public Byte bttype;
        public MsgData_RandShopItem()
        {
        }
        public override void unpack(Byte[] bytes, int index, int len)
        {
            NetReadBuf buf= new NetReadBuf(bytes, index, len);
            unpack(buf);
        }
        public override void unpack(NetReadBuf readBuf)
        {
            // Six UInt32 fields come first and a single bttype byte last. An entry in a list reads
            // all seven before the next entry begins.
            readBuf.readUInt32(out this.nindex);
            readBuf.readUInt32(out this.itemid);
            readBuf.readUInt32(out this.ncnt);
            readBuf.readUInt32(out this.costid);
            readBuf.readUInt32(out this.price);
            readBuf.readUInt32(out this.discount);
            readBuf.readUInt8(out this.bttype);
        }
    }
    public class MsgData_sGetRandShopInfo : MsgData
    {
        public Byte ncnt;
        public List<MsgData_RandShopItem> items;
        public MsgData_sGetRandShopInfo()
        {
        }
        public override void unpack(Byte[] bytes, int index, int len)
        {
            NetReadBuf buf= new NetReadBuf(bytes, index, len);
            unpack(buf);
        }
        public override void unpack(NetReadBuf readBuf)
        {
            // ncnt is a byte, so at most 255 shop entries are read, and each new unpack replaces
            // the list.
            readBuf.readUInt8(out this.ncnt);
            this.items = new List<MsgData_RandShopItem>();
            for(int i=0;i<this.ncnt;i++)
            {
                MsgData_RandShopItem temp19_2 = new MsgData_RandShopItem();
                temp19_2.unpack(readBuf);
                this.items.Add(temp19_2);
            }
        }
    }
    public class MsgData_creqBuyRandShopItem : MsgData
    {
        public Byte nindex;
        public MsgData_creqBuyRandShopItem()
        {
        }
        public override Byte[] pack()
        {
            NetWriteBuf buf = new NetWriteBuf();
            return pack(buf);
        }
        public override Byte[] pack(NetWriteBuf buf)
        {
            // nindex is sent as one byte, narrower than the UInt32 nindex in each shop entry, so
            // only values 0 through 255 fit.
            buf.writeUInt8(this.nindex);
            return buf.getBuf();
        }
    }
    public class MsgData_sBuyRandShopItem : MsgData
    {
        public Byte nindex;
        public MsgData_sBuyRandShopItem()
        {
        }
        public override void unpack(Byte[] bytes, int index, int len)
        {
            NetReadBuf buf= new NetReadBuf(bytes, index, len);
            unpack(buf);
        }
        public override void unpack(NetReadBuf readBuf)
        {
            // Only the one-byte nindex is read.
            readBuf.readUInt8(out this.nindex);
        }
    }
}
