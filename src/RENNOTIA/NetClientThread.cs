using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace RENNOTIA
{
    /// <summary>
    /// One TCP connection to a server. A packet is laid out as NetWriteBuf writes it: a UInt16
    /// length that counts the whole packet (this header included), the system (group) byte, the
    /// message byte within that system, then the body that MsgData.pack writes. The connect, the
    /// reads and the reassembly of split packets run on this object's own thread; every outcome is
    /// handed to the callbacks, which NetMgr queues for the main thread.
    /// </summary>
    public class NetClientThread
    {
        public const int HeadSize = 4;

        public Action<bool, IPEndPoint> onConnected;
        public Action<int> onError;
        public Action onClosed;
        public Action<byte, byte, byte[]> onMessage;

        private Socket mSocket;
        private Thread mThread;
        private volatile bool mClosed;
        private volatile bool mConnected;

        public bool IsConnectted()
        {
            return mConnected && !mClosed;
        }

        public void Connect(string host, int port)
        {
            mThread = new Thread(() => Run(host, port));
            mThread.IsBackground = true;
            mThread.Start();
        }

        /// <summary>
        /// Closes the socket; a close asked for here raises no close callback.
        /// </summary>
        public void Close()
        {
            mClosed = true;
            mConnected = false;
            Socket socket = mSocket;
            if (socket != null)
            {
                try { socket.Shutdown(SocketShutdown.Both); } catch (Exception) { }
                socket.Close();
            }
        }

        public bool Send(byte[] packet)
        {
            Socket socket = mSocket;
            if (!IsConnectted() || socket == null)
            {
                return false;
            }
            try
            {
                lock (this)
                {
                    socket.Send(packet);
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Puts the header before the body and writes the packet's total length into it.
        /// </summary>
        public static byte[] MakePacket(int group, int type, MsgData msg)
        {
            NetWriteBuf buf = new NetWriteBuf();
            buf.writeUInt16(0);
            buf.writeUInt8((byte)group);
            buf.writeUInt8((byte)type);
            byte[] packet = msg != null ? msg.pack(buf) : null;
            if (packet == null)
            {
                byte[] body = msg != null ? msg.pack() : null;
                if (body != null)
                {
                    buf.writeBytes(body);
                }
                packet = buf.getBuf();
            }
            BitConverter.GetBytes((UInt16)packet.Length).CopyTo(packet, 0);
            return packet;
        }

        /// <summary>
        /// Hands on every whole packet among the first count bytes of data and returns how many
        /// bytes they took; the rest is the start of a packet still arriving. A length shorter
        /// than the header cannot be framed and throws.
        /// </summary>
        public static int ReadPackets(byte[] data, int count, Action<byte, byte, byte[]> handler)
        {
            int pos = 0;
            while (count - pos >= HeadSize)
            {
                NetReadBuf head = new NetReadBuf(data, pos, HeadSize);
                UInt16 len;
                byte group;
                byte type;
                head.readUInt16(out len);
                head.readUInt8(out group);
                head.readUInt8(out type);
                if (len < HeadSize)
                {
                    throw new InvalidOperationException("bad packet length " + len);
                }
                if (count - pos < len)
                {
                    break;
                }
                byte[] body = new byte[len - HeadSize];
                Array.Copy(data, pos + HeadSize, body, 0, body.Length);
                pos += len;
                handler(group, type, body);
            }
            return pos;
        }

        private void Run(string host, int port)
        {
            IPEndPoint remote = null;
            try
            {
                IPAddress address;
                if (!IPAddress.TryParse(host, out address))
                {
                    address = Dns.GetHostAddresses(host)[0];
                }
                remote = new IPEndPoint(address, port);
                mSocket = new Socket(address.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
                mSocket.NoDelay = true;
                mSocket.Connect(remote);
                mConnected = true;
            }
            catch (Exception ex)
            {
                if (mClosed)
                {
                    return;
                }
                SocketException sex = ex as SocketException;
                if (onConnected != null) onConnected(false, remote);
                if (onError != null) onError(sex != null ? sex.ErrorCode : -1);
                return;
            }
            if (mClosed)
            {
                mSocket.Close();
                return;
            }
            if (onConnected != null) onConnected(true, remote);

            byte[] data = new byte[64 * 1024];
            int count = 0;
            int error = 0;
            try
            {
                while (!mClosed)
                {
                    int n = mSocket.Receive(data, count, data.Length - count, SocketFlags.None);
                    if (n <= 0)
                    {
                        break;
                    }
                    count += n;
                    int used = ReadPackets(data, count, onMessage);
                    Array.Copy(data, used, data, 0, count - used);
                    count -= used;
                }
            }
            catch (Exception ex)
            {
                SocketException sex = ex as SocketException;
                error = sex != null ? sex.ErrorCode : -1;
            }
            if (mClosed)
            {
                return;
            }
            Close();
            if (error != 0)
            {
                if (onError != null) onError(error);
            }
            else if (onClosed != null)
            {
                onClosed();
            }
        }
    }
}
