/*
 * Parses the TongYong item list reply, packs the one-byte request that selects an entry by index,
 * and parses the purchase reply's ItemInfo list. All three use the same pack and unpack delegation
 * as the other message classes in this namespace.
 */
using UnityEngine;
using System.Collections.Generic;

namespace RENNOTIA
{
    /// <summary>
    /// Reply of a one-byte index, a one-byte count num and num TongYongItemInfo records, so info
    /// holds at most 255 entries.
    /// </summary>
    public class MsgData_sTongYongItemRet : MsgData
    {
        public byte index;
        public byte num;
        public List<TongYongItemInfo> info;

        public MsgData_sTongYongItemRet()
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
            readBuf.readUInt8(out this.index);
            readBuf.readUInt8(out this.num);
            // info is rebuilt on every unpack, and a count of 0 leaves it empty rather than null.
            info = new List<TongYongItemInfo>();
            for (int i = 0; i < this.num; i++)
            {
                TongYongItemInfo data = new TongYongItemInfo();
                data.unpack(readBuf);
                info.Add(data);
            }
        }
    }

    /// <summary>
    /// Request that packs index as a single byte through writeUInt8, matching the byte field.
    /// </summary>
    public class MsgData_cBuyTongYongItemReq : MsgData
    {
        public byte index;

        public MsgData_cBuyTongYongItemReq()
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
            buf.writeUInt8(index);

            return buf.getBuf();
        }
    }

    /// <summary>
    /// Reply of a one-byte index, a one-byte count num and num ItemInfo records; index is read
    /// first, so it is the first byte of the payload.
    /// </summary>
    public class MsgData_sBuyTongYongItemRet : MsgData
    {
        public byte index;
        public byte num;
        public List<ItemInfo> BuyIteminfo;
        public MsgData_sBuyTongYongItemRet()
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
            readBuf.readUInt8(out this.index);
            readBuf.readUInt8(out this.num);
            BuyIteminfo = new List<ItemInfo>();
            for (int i = 0; i < this.num; i++)
            {
                ItemInfo item = new ItemInfo();
                item.unpack(readBuf);
                BuyIteminfo.Add(item);
            }

        }
    }

}
