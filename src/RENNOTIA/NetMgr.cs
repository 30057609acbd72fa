using System;
using System.Collections.Generic;
using System.Net;
using UnityEngine;

namespace RENNOTIA
{
    public delegate void MsgHandler(MsgData msg);

    /// <summary>
    /// The client's network manager (CoreEntry.netMgr). One connection is open at a time: the login
    /// server, then the actor server, then the game server, each opened by connect, which drops the
    /// one before. Messages are keyed by their system (group) byte and their message byte: a
    /// received message is decoded with the type registered for its key and handed to the handler
    /// bound for it; one with no handler or no registered type is dropped. The connection's
    /// outcomes and messages reach the bound callbacks on the main thread, in Update.
    /// </summary>
    public class NetMgr : MonoBehaviour
    {
        private NetClientThread mClient;
        private NetReconnect mReconnect;
        private int mNode;
        private string mHost;
        private int mPort;
        private int mAccountId;
        private int mActorId;
        private bool mTypesRegistered;

        private Action<bool, IPEndPoint> mOnConnect;
        private Action<int> mOnConnectError;
        private Action mOnConnectClose;

        private readonly Dictionary<long, Type> mMsgTypes = new Dictionary<long, Type>();
        private readonly Dictionary<long, MsgHandler> mHandlers = new Dictionary<long, MsgHandler>();
        private readonly List<Action> mMainThreadFuns = new List<Action>();
        private readonly List<Action> mRunning = new List<Action>();

        public NetReconnect Reconnect
        {
            get
            {
                if (mReconnect == null)
                {
                    mReconnect = new NetReconnect(this);
                }
                mReconnect.netClientThread = mClient;
                return mReconnect;
            }
        }

        void Start()
        {
            registerMsgTypes();
        }

        /// <summary>
        /// Login and actor replies, then the game's table (registerMsgType_game).
        /// </summary>
        public void registerMsgTypes()
        {
            if (mTypesRegistered)
            {
                return;
            }
            mTypesRegistered = true;
            registerMsgType((int)eNetNode.LoginServer, (int)LoginMsgType.LM_USERLOGIN, typeof(MsgData_sUserLogin));
            registerMsgType((int)eNetNode.LoginServer, (int)LoginMsgType.LM_SELECTSERVER, typeof(MsgData_sSelectServerAck));
            registerMsgType((int)eNetNode.LoginServer, (int)LoginMsgType.LM_CREATEACCOUNT, typeof(MsgData_sCreateAccount));
            registerMsgType((int)MsgGroup.MsgGroup_User, (int)MsgUserId.sActorList, typeof(MsgData_sActorList));
            registerMsgType((int)MsgGroup.MsgGroup_User, (int)MsgUserId.sRandomName, typeof(MsgData_sRandomName));
            registerMsgType((int)MsgGroup.MsgGroup_User, (int)MsgUserId.sCreateActor, typeof(MsgData_sCreateActor));
            registerMsgType((int)MsgGroup.MsgGroup_User, (int)MsgUserId.sEnterGame, typeof(MsgData_sEnterGame));
            registerMsgType_game.init();
        }

        private static long key(int group, long type)
        {
            return ((long)group << 32) | (uint)type;
        }

        public void connect(eNetNode node, string host, int port)
        {
            connect((int)node, host, port);
        }

        /// <summary>
        /// Closes the open connection without a close callback and opens a new one; the outcome
        /// reaches the callbacks bound by then, on the main thread.
        /// </summary>
        public void connect(int node, string host, int port)
        {
            disconnect();
            mNode = node;
            mHost = host;
            mPort = port;
            NetClientThread client = new NetClientThread();
            client.onConnected = (ok, remote) => AddToMainThreadFun(() => { if (mClient == client && mOnConnect != null) mOnConnect(ok, remote); });
            client.onError = code => AddToMainThreadFun(() => { if (mClient == client && mOnConnectError != null) mOnConnectError(code); });
            client.onClosed = () => AddToMainThreadFun(() => { if (mClient == client && mOnConnectClose != null) mOnConnectClose(); });
            client.onMessage = (group, type, body) => AddToMainThreadFun(() => { if (mClient == client) dispatch(group, type, body); });
            mClient = client;
            client.Connect(host, port);
        }

        /// <summary>
        /// Connects again to the last node, with the callbacks bound for it.
        /// </summary>
        public void reconnect()
        {
            if (!string.IsNullOrEmpty(mHost))
            {
                Action<bool, IPEndPoint> onConnect = mOnConnect;
                Action<int> onError = mOnConnectError;
                Action onClose = mOnConnectClose;
                connect(mNode, mHost, mPort);
                mOnConnect = onConnect;
                mOnConnectError = onError;
                mOnConnectClose = onClose;
            }
        }

        public void disconnect()
        {
            if (mClient != null)
            {
                mClient.Close();
                mClient = null;
            }
        }

        public bool isConnected()
        {
            return mClient != null && mClient.IsConnectted();
        }

        public void bindConnect(Action<bool, IPEndPoint> handler)
        {
            mOnConnect = handler;
        }

        public void bindConnectError(Action<int> handler)
        {
            mOnConnectError = handler;
        }

        public void bindConnectClose(Action handler)
        {
            mOnConnectClose = handler;
        }

        public void registerMsgType(int group, int type, Type msgType)
        {
            mMsgTypes[key(group, type)] = msgType;
        }

        public void bindMsgHandler(eNetNode node, uint type, MsgHandler handler)
        {
            mHandlers[key((int)node, type)] = handler;
        }

        /// <summary>
        /// A later bind of the same pair replaces the earlier handler.
        /// </summary>
        public void bindMsgHandler(int group, int type, MsgHandler handler)
        {
            mHandlers[key(group, type)] = handler;
        }

        public bool send(eNetNode node, uint type, MsgData msg)
        {
            return send((int)node, (int)type, msg);
        }

        /// <summary>
        /// Sends on the open connection (a request with no body leaves msg out); with none open
        /// the message is dropped and false returned.
        /// </summary>
        public bool send(int group, int type, MsgData msg = null)
        {
            if (mClient == null || !mClient.IsConnectted())
            {
                LogMgr.UnityWarning(string.Format("send {0}:{1} dropped, not connected", group, type));
                return false;
            }
            return mClient.Send(NetClientThread.MakePacket(group, type, msg));
        }

        public int getAccountId()
        {
            return mAccountId;
        }

        public void setAccountId(int accountId)
        {
            mAccountId = accountId;
        }

        public int getActorId()
        {
            return mActorId;
        }

        public void setActorId(int actorId)
        {
            mActorId = actorId;
        }

        /// <summary>
        /// Runs fun on the main thread in the next Update; safe from any thread.
        /// </summary>
        public void AddToMainThreadFun(Action fun)
        {
            lock (mMainThreadFuns)
            {
                mMainThreadFuns.Add(fun);
            }
        }

        public void Update()
        {
            lock (mMainThreadFuns)
            {
                mRunning.AddRange(mMainThreadFuns);
                mMainThreadFuns.Clear();
            }
            for (int i = 0; i < mRunning.Count; i++)
            {
                try
                {
                    mRunning[i]();
                }
                catch (Exception ex)
                {
                    LogMgr.UnityError(ex.ToString());
                }
            }
            mRunning.Clear();
        }

        private void dispatch(byte group, byte type, byte[] body)
        {
            MsgHandler handler;
            Type msgType;
            if (!mHandlers.TryGetValue(key(group, type), out handler) || handler == null)
            {
                LogMgr.UnityWarning(string.Format("no handler for message {0}:{1}, dropped", group, type));
                return;
            }
            if (!mMsgTypes.TryGetValue(key(group, type), out msgType))
            {
                LogMgr.UnityWarning(string.Format("no type registered for message {0}:{1}, dropped", group, type));
                return;
            }
            MsgData msg = (MsgData)Activator.CreateInstance(msgType);
            msg.unpack(body, 0, body.Length);
            handler(msg);
        }
    }
}
