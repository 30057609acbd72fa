/*
 * Decodes the bag messages the server sends into public fields, and encodes the item use and item
 * sell requests the client sends. Each decoder reads its fields from a NetReadBuf in the exact
 * order they arrive. The initial bag list, item add and item use result messages pass that same
 * reader into nested item decoders, so reading carries on from where the outer fields stopped.
 * Each encoder appends its fields to a NetWriteBuf and returns that buffer's bytes. The byte-array
 * unpack and parameterless pack overloads only create a fresh buffer and delegate to the buffer
 * overload.
 */
#region Header
using System.Collections.Generic;
#endregion
namespace RENNOTIA
{
    public class MsgData_stBagItemInfo : MsgData
    {
        public MsgData_stBagItemInfo()
        {
        }
        /// <summary>
        /// Wraps the len bytes starting at index in a new reader and decodes from it, so a caller
        /// can pass one slice of a larger packet.
        /// </summary>
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }
        public override void unpack(NetReadBuf readBuf)
        {
            // The order of these reads is the wire layout. Moving a read or changing its width
            // shifts every later field, including the skill list at the end.
            readBuf.readUInt64(out itemguid);
            readBuf.readInt16(out itemid);
            readBuf.readUInt8(out strong);
            readBuf.readUInt8(out level);
            readBuf.readUInt8(out quality);
            readBuf.readUInt16(out dura);
            readBuf.readUInt32(out duraMax);
            readBuf.readUInt16(out count);
            readBuf.readUInt8(out flag);
            readBuf.readUInt32(out time);
            readBuf.readUInt8(out deportid);
            // skillcount is a byte, so at most 255 skill ids can follow. For example, a skillcount
            // of 3 makes the loop read three 64-bit values into wingskill.
            readBuf.readUInt8(out skillcount);
            // The list is created before the loop, so a skillcount of 0 leaves wingskill empty
            // rather than null.
            wingskill = new System.Collections.Generic.List<ulong>();
            for (int i = 0; i < skillcount; ++i)
            {
                ulong skill;
                readBuf.readUInt64(out skill);
                wingskill.Add(skill);
            }
        }

        public ulong itemguid;
        public short itemid;
        public byte strong;
        public byte level;
        public byte quality;
        public ushort dura;
        public uint duraMax;
        public ushort count;
        public byte flag;
        public uint time;
        public byte deportid;
        public byte skillcount;
        public System.Collections.Generic.List<ulong> wingskill;
    }// end
    public class MsgData_sInitBagItem : MsgData
    {
        public MsgData_sInitBagItem()
        {
        }
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }
        public override void unpack(NetReadBuf readBuf)
        {
            // cnt is a signed 16-bit value. Zero or a negative value runs the loop no times and
            // leaves items empty.
            readBuf.readInt16(out cnt);
            items = new System.Collections.Generic.List<MsgData_stBagItemInfo>();
            for (int i = 0; i < cnt; ++i)
            {
                MsgData_stBagItemInfo iteminfo = new MsgData_stBagItemInfo();
                // Every entry decodes from the shared reader, so the second entry starts right
                // where the first entry's skill list ended.
                iteminfo.unpack(readBuf);
                items.Add(iteminfo);
            }
        }

        public short cnt;
        public System.Collections.Generic.List<MsgData_stBagItemInfo> items;
    }// end
    public class MsgData_cUseItem : MsgData
    {
        public MsgData_cUseItem()
        {
        }
        public override byte[] pack()
        {
            NetWriteBuf buf = new NetWriteBuf();
            return pack(buf);
        }

        public override byte[] pack(NetWriteBuf buf)
        {
            // Writes the 64-bit series and then the 32-bit use count, and the receiver must read
            // them in this same order.
            buf.writeUInt64(series);
            buf.writeInt32(useCnt);
            return buf.getBuf();
        }

        public ulong series;
        public int useCnt;
    }// end
    public class MsgData_sUseItemResult : MsgData
    {
        public MsgData_sUseItemResult()
        {
        }
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }
        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readInt32(out id);
            // result is signed and cnt is unsigned, and the award list is read only after both. A
            // cnt of 2 decodes two award entries.
            readBuf.readInt8(out result);
            readBuf.readUInt8(out cnt);
            items = new System.Collections.Generic.List<MsgData_sAwardItem>();
            for (int i = 0; i < cnt; ++i)
            {
                MsgData_sAwardItem item = new MsgData_sAwardItem();
                item.unpack(readBuf);
                items.Add(item);
            }
        }

        public int id;
        public sbyte result;
        public byte cnt;
        public System.Collections.Generic.List<MsgData_sAwardItem> items;
    }// end
    public class MsgData_sAddItem : MsgData
    {
        public MsgData_sAddItem()
        {
        }
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }
        public override void unpack(NetReadBuf readBuf)
        {
            // The whole payload is a single bag item with the same layout as one entry of the
            // initial bag list.
            item = new MsgData_stBagItemInfo();
            item.unpack(readBuf);
        }

        public MsgData_stBagItemInfo item;
    }// end
    public class MsgData_sDelItem : MsgData
    {
        public MsgData_sDelItem()
        {
        }
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }
        public override void unpack(NetReadBuf readBuf)
        {
            // The only payload is one 64-bit item guid.
            readBuf.readUInt64(out itemguid);
        }

        public ulong itemguid;
    }// end
    public class MsgData_cSellItem : MsgData
    {
        public MsgData_cSellItem()
        {
        }
        public override byte[] pack()
        {
            NetWriteBuf buf = new NetWriteBuf();
            return pack(buf);
        }

        public override byte[] pack(NetWriteBuf buf)
        {
            // Writes the guid before the count, the same layout as the item guid and count pair
            // type.
            buf.writeUInt64(itemguid);
            buf.writeInt32(itemcnt);
            return buf.getBuf();
        }

        public ulong itemguid;
        public int itemcnt;
    }// end
}// namespace
