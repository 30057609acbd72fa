/*
 * Runs the login-server exchange through a shared instance that is created lazily. connectLogin
 * opens the connection. On success, onConnectedLogin binds the reply handlers and sends a login
 * request built from the stored username and password. A login reply with result 0 stores the
 * account id and sends server selection. A selection reply with result 0 passes the returned host
 * and port to the actor connection. At each stage GE_CONNECTINFO is raised with a numeric code for
 * listeners.
 */
#region Header
using System.Net;
using System.Net.Sockets;

#endregion
namespace RENNOTIA
{
    public class NetLogicLogin
    {
        public NetLogicLogin()
        {
        }
        /// <summary>
        /// Created on first access and reused afterwards. Its public fields hold the credentials
        /// and address that the login flow reads.
        /// </summary>
        public static NetLogicLogin Instance
        {
            get
            {
                if (mInstance == null)
                {
                    mInstance = new NetLogicLogin();
                }
                return mInstance;
            }
        }
        /// <summary>
        /// Takes username and password from this instance's fields, so they must be set before the
        /// connection succeeds. logintype is always 1 here.
        /// </summary>
        public void sendLoginMsg()
        {
            MsgData_cLogin msg = new MsgData_cLogin();
            msg.logintype = 1;
            msg.username = username;
            msg.password = password;
            msg.serverid = LoginWndMgr.mSelServerId;

			// Only the username is written to the log.
			LogMgr.UnityLog (string.Format("sendLoginMsg username:{0}", username));
            CoreEntry.netMgr.send(eNetNode.LoginServer, (uint)LoginMsgType.LM_LOGIN, msg);
        }
        public void sendSelectServer()
        { 
            MsgData_cSelectServer msg = new MsgData_cSelectServer();
            // Both ids are taken from the server the player picked in the login window.
            msg.raw_serverid = LoginWndMgr.mSelServerId;
            msg.serverid = LoginWndMgr.mSelServerId;
            LogMgr.UnityLog("sendSelectServer!");
            CoreEntry.netMgr.send(eNetNode.LoginServer, (uint)LoginMsgType.LM_SELECTSERVER, msg);
        }
        public void onSelectServer(MsgData msg)
        {
            MsgData_sSelectServerAck data = msg as MsgData_sSelectServerAck;
            LogMgr.UnityLog(string.Format("onSelectServerAck...{0}:{1}:{2}:{3}", data.result, data.host, data.port, data.lastIP));
            // For a non-zero result this method does nothing further.
            if (data.result == 0)
            {
                NetLogicActor.Instance.connectActor(data.host, data.port);
            }
        }
        public void sendCreateAccount(string name, string passwd, string identity)
        {
            MsgData_cCreateAccount msg = new MsgData_cCreateAccount();
            msg.name = name;
            msg.passwd = passwd;
            msg.identity = identity;
            msg.serverid = LoginWndMgr.mSelServerId;
            LogMgr.UnityLog("sendCreateAccount!");
            CoreEntry.netMgr.send(eNetNode.LoginServer, (uint)LoginMsgType.LM_CREATEACCOUNT, msg);
        }

        public void onCreateAccount(MsgData msg)
        {
            MsgData_sCreateAccount data = msg as MsgData_sCreateAccount;
            // The flag is set only when the reply is of the expected type and result is 0.
            if (data != null && data.result == 0)
            {
                DataAnalyser.instance.NeedCreateAccount = true;
            }
        }
        public void onLogin(MsgData msg)
        {
            MsgData_sUserLogin data = msg as MsgData_sUserLogin;
			// msg is converted with UTF82GBK only for this log line, and data.msg itself is left
			// unchanged.
			LogMgr.UnityLog(string.Format("onLogin...{0} : {1} : {2}", data.result, data.accountid, NetCommon.UTF82GBK(data.msg)));
            if (data.result == 0)
            {
                CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_CONNECTINFO, new EventParameter(1));
                // The account id is stored before the selection request goes out.
                CoreEntry.netMgr.setAccountId(data.accountid);
                sendSelectServer();
            }
            else
            {

                CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_CONNECTINFO, new EventParameter(2));
            }

        }
        public void onConnectedLogin(bool isSuccessfull, IPEndPoint remote)
        {
            if (isSuccessfull)
            {
                // These handlers are bound on every successful connect, including connects started
                // by reconnectLogin.
                CoreEntry.netMgr.bindMsgHandler(eNetNode.LoginServer, (uint)LoginMsgType.LM_USERLOGIN, new MsgHandler(onLogin));
                CoreEntry.netMgr.bindMsgHandler(eNetNode.LoginServer, (uint)LoginMsgType.LM_SELECTSERVER, new MsgHandler(onSelectServer));
                CoreEntry.netMgr.bindMsgHandler(eNetNode.LoginServer, (uint)LoginMsgType.LM_CREATEACCOUNT, new MsgHandler(onCreateAccount));
                CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_CONNECTINFO, new EventParameter(8));
                sendLoginMsg();
            }
            else
            {
                LogMgr.UnityError("connect login server failed!");
            }
        }
        public void onConnectedError(int errorCode)
        {
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_CONNECTINFO, new EventParameter(3));
        }

        public void connectLogin()
        {
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_CONNECTINFO, new EventParameter(0));
            LogMgr.UnityLog("connectLogin...");
            // Connects to the host and port fields, so they must be set before this call.
            CoreEntry.netMgr.connect(eNetNode.LoginServer, host, port);
            CoreEntry.netMgr.bindConnect(onConnectedLogin);
            CoreEntry.netMgr.bindConnectError(onConnectedError);
        }
        public void reconnectLogin()
        {
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_CONNECTINFO, new EventParameter(0));
            // Sets isReconnect and binds only the success callback, not the error callback that
            // connectLogin binds.
            isReconnect = true;
            LogMgr.UnityLog("reconnectLogin...");
            CoreEntry.netMgr.connect(eNetNode.LoginServer, host, port);
            CoreEntry.netMgr.bindConnect(onConnectedLogin);
        }
        private static NetLogicLogin mInstance = null;

        public int usenet = 0;
        public string username = string.Empty;
        public string password = string.Empty;
        public string host = string.Empty;
        public int port = 0;
        public bool isReconnect = false;
    }
}
