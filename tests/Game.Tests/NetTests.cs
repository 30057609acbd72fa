/*
 * Drives NetMgr against a real loopback TCP listener whose accepted socket plays the server, so
 * framing, dispatch, close and connect failure all run over actual sockets. Each test opens its
 * listener on port 0 to get a free port. Connect builds a NetMgr, registers the login reply type,
 * connects and accepts the socket, and Pump calls Update until a callback's flag flips.
 * UserLoginPacket builds a login-server message byte by byte, so a test can send whole, split or
 * unhandled messages.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using RENNOTIA;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("Engine")]
    public class NetTests
    {
        /// <summary>
        /// Runs NetMgr's Update, as the frame loop does, until done holds or five seconds pass.
        /// </summary>
        internal static void Pump(NetMgr net, Func<bool> done)
        {
            // Waits up to twenty seconds, sleeping 5 ms between updates; the final assert fails
            // the test if the condition never held in that time.
            DateTime end = DateTime.Now.AddSeconds(20);
            while (!done() && DateTime.Now < end)
            {
                net.Update();
                Thread.Sleep(5);
            }
            Assert.True(done());
        }

        private static byte[] UserLoginPacket(int type, int accountid)
        {
            NetWriteBuf buf = new NetWriteBuf();
            // Two-byte length slot, filled in once the whole packet's size is known.
            buf.writeUInt16(0);
            buf.writeUInt8((byte)eNetNode.LoginServer);
            buf.writeUInt8((byte)type);
            // The header ends with the node byte, the message type byte and a zero byte; the body
            // is the account id and the text the receiving test checks.
            buf.writeInt8(0);
            buf.writeInt32(accountid);
            buf.writeString("ok");
            byte[] packet = buf.getBuf();
            // Overwrites the leading slot with the total length, header included, in the host's
            // byte order as BitConverter gives it.
            BitConverter.GetBytes((ushort)packet.Length).CopyTo(packet, 0);
            return packet;
        }

        private static NetMgr Connect(TcpListener listener, out Socket server)
        {
            NetMgr net = new GameObject("net").AddComponent<NetMgr>();
            // Without this registration the client has no type to decode LM_USERLOGIN bodies into,
            // and the bound handler would never receive a MsgData_sUserLogin.
            net.registerMsgType((int)eNetNode.LoginServer, (int)LoginMsgType.LM_USERLOGIN, typeof(MsgData_sUserLogin));
            bool connected = false;
            net.connect(eNetNode.LoginServer, "127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port);
            net.bindConnect((ok, remote) => connected = ok);
            // Blocks until the client's connection arrives; Pump then runs Update until the bound
            // connect callback has reported success.
            server = listener.AcceptSocket();
            Pump(net, () => connected);
            return net;
        }

        [Fact]
        public void MessageSplitAcrossTwoReadsIsReassembledAndUnboundOnesAreDropped()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Socket server;
            NetMgr net = Connect(listener, out server);
            List<MsgData_sUserLogin> got = new List<MsgData_sUserLogin>();
            net.bindMsgHandler(eNetNode.LoginServer, (uint)LoginMsgType.LM_USERLOGIN, msg => got.Add((MsgData_sUserLogin)msg));

            // LM_SELECTSERVER has neither handler nor type here: dropped, and the stream goes on.
            server.Send(UserLoginPacket((int)LoginMsgType.LM_SELECTSERVER, 7));
            byte[] packet = UserLoginPacket((int)LoginMsgType.LM_USERLOGIN, 42);
            // Only three bytes go first: the length and the node byte. The Update after it sees an
            // incomplete header, so it must keep those bytes rather than dispatch anything.
            server.Send(packet, 0, 3, SocketFlags.None);
            Thread.Sleep(100);
            net.Update();
            Assert.Empty(got);
            // The remaining bytes complete the packet. Exactly one message arriving shows that the
            // dropped LM_SELECTSERVER packet was skipped by its full length.
            server.Send(packet, 3, packet.Length - 3, SocketFlags.None);
            Pump(net, () => got.Count == 1);
            Assert.Equal(42, got[0].accountid);
            Assert.Equal("ok", got[0].msg);

            net.disconnect();
            server.Close();
            listener.Stop();
        }

        [Fact]
        public void ServerClosingRaisesTheCloseCallbackAndSendingAfterIsRefused()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Socket server;
            NetMgr net = Connect(listener, out server);
            bool closed = false;
            net.bindConnectClose(() => closed = true);
            server.Close();
            Pump(net, () => closed);
            // Once the close callback has run, send reports false instead of writing to the closed
            // connection.
            Assert.False(net.send(eNetNode.LoginServer, (uint)LoginMsgType.LM_LOGIN, new MsgData_cLogin { username = "a", password = "b" }));
            listener.Stop();
        }

        [Fact]
        public void ConnectToAClosedPortRaisesTheErrorCallback()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            // Stopping the listener leaves the port with nothing listening, so the connect attempt
            // fails.
            listener.Stop();
            NetMgr net = new GameObject("net").AddComponent<NetMgr>();
            int error = 0;
            bool? connected = null;
            net.connect(eNetNode.LoginServer, "127.0.0.1", port);
            net.bindConnect((ok, remote) => connected = ok);
            net.bindConnectError(code => error = code);
            Pump(net, () => error != 0);
            // Assert.False on a bool? passes only for false, so the connect callback must have
            // been called with ok false, not merely left unset.
            Assert.False(connected);
        }
    }
}
