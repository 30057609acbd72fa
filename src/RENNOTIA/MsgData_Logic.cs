/*
 * Covers the character-selection stage of the protocol: fetching an account's actor list,
 * creating, deleting and randomly naming a character, and asking to enter the game. Client
 * messages write their fields to a NetWriteBuf in a fixed order. Server messages read their fields
 * back from a NetReadBuf in the order they arrive. The actor list reply hands the same reader to
 * one entry decoder per actor and then reads one trailing byte, so each entry must consume exactly
 * its own bytes or that byte is misread.
 */
#region Header
using System.Collections.Generic;
#endregion
namespace RENNOTIA
{
    public class MsgData_cActorList : MsgData
    {
        public MsgData_cActorList()
        {
        }
        public override byte[] pack()
        {
            NetWriteBuf buf = new NetWriteBuf();
            return pack(buf);
        }

        public override byte[] pack(NetWriteBuf buf)
        {
            // The whole request body is the account id, written as one 32-bit int.
            buf.writeInt32(accountid);
            return buf.getBuf();
        }

        public int accountid;
    }// end
    public class MsgData_sActorListItem : MsgData
    {
        public MsgData_sActorListItem()
        {
        }
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }
        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readInt32(out actorid);
            // name is read with the buffer's string reader, so where every later field starts
            // depends on how many bytes that string took.
            readBuf.readString(out name);
            readBuf.readInt8(out icon);
            readBuf.readInt8(out sex);
            readBuf.readInt8(out level);
            readBuf.readInt8(out job);
            readBuf.readInt32(out modelid);
            readBuf.readInt32(out weapon);
            readBuf.readInt8(out status);
        }

        public int actorid;
        public string name;
        public sbyte icon;
        public sbyte sex;
        public sbyte level;
        public sbyte job;
        public int modelid;
        public int weapon;
        public sbyte status;
    }// end
    public class MsgData_sActorList : MsgData
    {
        public MsgData_sActorList()
        {
        }
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }
        public override void unpack(NetReadBuf readBuf)
        {
            // Reads the account id, error code and count, then count entries, then lastidx. With a
            // count of 2, two actor entries are decoded before lastidx.
            readBuf.readInt32(out accountid);
            readBuf.readUInt8(out errcode);
            readBuf.readUInt8(out count);
            items = new System.Collections.Generic.List<MsgData_sActorListItem>();
            // count is a byte, so the list holds at most 255 entries. A count of 0 leaves items
            // empty, and lastidx is read directly after count.
            for (int i = 0; i < count; ++i)
            {
                MsgData_sActorListItem data = new MsgData_sActorListItem();
                data.unpack(readBuf);
                items.Add(data);
            }
            readBuf.readUInt8(out lastidx);
        }

        public int accountid;
        public byte errcode;
        public byte count;
        public System.Collections.Generic.List<MsgData_sActorListItem> items;
        public byte lastidx;
    }// end
    public class MsgData_cCreateActor : MsgData
    {
        public MsgData_cCreateActor()
        {
        }
        public override byte[] pack()
        {
            NetWriteBuf buf = new NetWriteBuf();
            return pack(buf);
        }

        public override byte[] pack(NetWriteBuf buf)
        {
            // Fields go out in exactly this order: name, sex, job, icon, imei, spid. The three
            // signed bytes sit between the first string and the last two.
            buf.writeString(name);
            buf.writeInt8(sex);
            buf.writeInt8(job);
            buf.writeInt8(icon);
            buf.writeString(imei);
            buf.writeString(spid);
            return buf.getBuf();
        }

        public string name;
        public sbyte sex;
        public sbyte job;
        public sbyte icon;
        public string imei;
        public string spid;
    }// end
    public class MsgData_sCreateActor : MsgData
    {
        public MsgData_sCreateActor()
        {
        }
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }
        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readInt32(out actorid);
            // The reply is an actor id followed by a signed error code.
            readBuf.readInt8(out errcode);
        }

        public int actorid;
        public sbyte errcode;
    }// end
    public class MsgData_cDeleteActor : MsgData
    {
        public MsgData_cDeleteActor()
        {
        }
        public override byte[] pack()
        {
            NetWriteBuf buf = new NetWriteBuf();
            return pack(buf);
        }

        public override byte[] pack(NetWriteBuf buf)
        {
            // Only the actor id is sent.
            buf.writeInt32(actorid);
            return buf.getBuf();
        }

        public int actorid;
    }// end
    public class MsgData_sDeleteActor : MsgData
    {
        public MsgData_sDeleteActor()
        {
        }
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }
        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readInt32(out actorid);
            // Same layout as the create reply: a 32-bit actor id, then a signed error code.
            readBuf.readInt8(out errcode);
        }

        public int actorid;
        public sbyte errcode;
    }// end
    public class MsgData_cRandomName : MsgData
    {
        public MsgData_cRandomName()
        {
        }
        public override byte[] pack()
        {
            NetWriteBuf buf = new NetWriteBuf();
            return pack(buf);
        }

        public override byte[] pack(NetWriteBuf buf)
        {
            // Only sex is sent, as one signed byte, and the reply carries a sex value back before
            // the name.
            buf.writeInt8(sex);
            return buf.getBuf();
        }

        public sbyte sex;
    }// end
    public class MsgData_sRandomName : MsgData
    {
        public MsgData_sRandomName()
        {
        }
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }
        public override void unpack(NetReadBuf readBuf)
        {
            // sex and name are read whatever errcode holds, so the reply always contains all three
            // fields.
            readBuf.readInt8(out errcode);
            readBuf.readInt8(out sex);
            readBuf.readString(out name);
        }

        public sbyte errcode;
        public sbyte sex;
        public string name;
    }// end
    public class MsgData_cEnterGame : MsgData
    {
        public MsgData_cEnterGame()
        {
        }
        public override byte[] pack()
        {
            NetWriteBuf buf = new NetWriteBuf();
            return pack(buf);
        }

        public override byte[] pack(NetWriteBuf buf)
        {
            // The request body is the chosen actor id, one 32-bit int.
            buf.writeInt32(actorid);
            return buf.getBuf();
        }

        public int actorid;
    }// end
    public class MsgData_sEnterGame : MsgData
    {
        public MsgData_sEnterGame()
        {
        }
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }
        public override void unpack(NetReadBuf readBuf)
        {
            // Reads errcode, host, port and isCloseGable in that order. The port arrives as a
            // signed 16-bit value.
            readBuf.readInt8(out errcode);
            readBuf.readString(out host);
            readBuf.readInt16(out port);
            readBuf.readInt8(out isCloseGable);
        }

        public sbyte errcode;
        public string host;
        public short port;
        public sbyte isCloseGable;
    }// end
}// namespace
