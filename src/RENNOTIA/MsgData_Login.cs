/*
 * Defines the login-server messages: the login request and its reply, server selection and its
 * acknowledgement, and account creation and its reply. Requests append their fields to a
 * NetWriteBuf and return its bytes. Replies read their fields from a NetReadBuf in arrival order.
 * Each write order here must therefore match what the login server expects, and each read order
 * must match what it sends.
 */
#region Header
#endregion
namespace RENNOTIA
{
    public class MsgData_cLogin : MsgData
    {
        public MsgData_cLogin()
        {
        }
        public override byte[] pack()
        {
            NetWriteBuf buf = new NetWriteBuf();
            return pack(buf);
        }

        public override byte[] pack(NetWriteBuf buf)
        {
            // logintype is written first as an unsigned 16-bit value, ahead of the two strings and
            // the 32-bit server id.
            buf.writeUInt16(logintype);
            buf.writeString(username);
            buf.writeString(password);
            buf.writeInt32(serverid);
            return buf.getBuf();
        }

        public ushort logintype;
        public string username;
        public string password;
        public int serverid;
    }// end
    public class MsgData_sUserLogin : MsgData
    {
        public MsgData_sUserLogin()
        {
        }
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }
        public override void unpack(NetReadBuf readBuf)
        {
            // result is read before accountid and msg. The login handler uses accountid only when
            // result is 0.
            readBuf.readInt8(out result);
            readBuf.readInt32(out accountid);
            readBuf.readString(out msg);
        }

        public sbyte result;
        public int accountid;
        public string msg;
    }// end
    public class MsgData_cSelectServer : MsgData
    {
        public MsgData_cSelectServer()
        {
        }
        public override byte[] pack()
        {
            NetWriteBuf buf = new NetWriteBuf();
            return pack(buf);
        }

        public override byte[] pack(NetWriteBuf buf)
        {
            // Both ids are written as 32-bit ints, with raw_serverid first.
            buf.writeInt32(raw_serverid);
            buf.writeInt32(serverid);
            return buf.getBuf();
        }

        public int raw_serverid;
        public int serverid;
    }// end
    public class MsgData_sSelectServerAck : MsgData
    {
        public MsgData_sSelectServerAck()
        {
        }
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }
        public override void unpack(NetReadBuf readBuf)
        {
            // The reply is a result code, a host, a port and a lastIP string. The select-server
            // handler connects to host and port only when result is 0.
            readBuf.readInt8(out result);
            readBuf.readString(out host);
            readBuf.readInt16(out port);
            readBuf.readString(out lastIP);
        }

        public sbyte result;
        public string host;
        public short port;
        public string lastIP;
    }// end
    public class MsgData_cCreateAccount : MsgData
    {
        public MsgData_cCreateAccount()
        {
        }
        public override byte[] pack()
        {
            NetWriteBuf buf = new NetWriteBuf();
            return pack(buf);
        }

        public override byte[] pack(NetWriteBuf buf)
        {
            // Three strings go out before the 32-bit server id, in the order name, passwd,
            // identity.
            buf.writeString(name);
            buf.writeString(passwd);
            buf.writeString(identity);
            buf.writeInt32(serverid);
            return buf.getBuf();
        }

        public string name;
        public string passwd;
        public string identity;
        public int serverid;
    }// end
    public class MsgData_sCreateAccount : MsgData
    {
        public MsgData_sCreateAccount()
        {
        }
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }
        public override void unpack(NetReadBuf readBuf)
        {
            // result comes before accountid, and the account-creation handler checks only result.
            readBuf.readInt8(out result);
            readBuf.readInt32(out accountid);
        }

        public sbyte result;
        public int accountid;
    }// end
}// namespace
