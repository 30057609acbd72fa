/*
 * Drives the character stage of login, from connecting to the actor server to handing off to the
 * game server. connectActor opens the connection and registers callbacks. On success,
 * onConnectedActor binds the four reply handlers and requests the actor list. A non-empty list
 * selects the first actor and sends enter-game. An empty list asks for a random name and raises
 * the create-actor event, and a successful creation requests the list again so the same path leads
 * into the game. The enter-game reply passes the host and port to NetLogicGame.
 */
using System;
using System.Net;
using UnityEngine;


namespace RENNOTIA
{
    public class NetLogicActor
    {
        /// <summary>
        /// Filled by onRandomName before GE_RANDOMNAME fires, so listeners of that event can read
        /// the suggested name here; stays empty until the first reply.
        /// </summary>
        public string m_actorRandomName = string.Empty;
        
        /// <summary>
        /// Created on first read of Instance, with no locking around the null check.
        /// </summary>
        private static NetLogicActor mInstance;

        public static NetLogicActor Instance
        {
            get
            {
                if(mInstance == null)
                {
                    mInstance = new NetLogicActor();
                }
                return mInstance;
            }
        }

        /// <summary>
        /// The reply reaches onActorList only after onConnectedActor has bound the handlers.
        /// </summary>
        public void sendActorList()
        {
            MsgData_cActorList msg = new MsgData_cActorList();
            msg.accountid = CoreEntry.netMgr.getAccountId();

            LogMgr.UnityLog("sendActorList!");
            CoreEntry.netMgr.send((int)MsgGroup.MsgGroup_User, (int)MsgUserId.cActorList, msg);
        }

		/// <summary>
		/// Job is always sent as 0. When analytics still needs an account, the name is kept so
		/// onCreateActor can report it after the server confirms.
		/// </summary>
		public void sendCreateActor(sbyte icon, string name,sbyte sex = 0)
        {
            MsgData_cCreateActor msg = new MsgData_cCreateActor();
            msg.name = name;
            msg.sex = sex;
            msg.job = 0;
            msg.icon = icon;
            msg.imei = SystemInfo.deviceUniqueIdentifier;
            msg.spid = "dev";
            if (DataAnalyser.instance.NeedCreateAccount)
            {
                DataAnalyser.instance.SetRoleName(name);
            }

			LogMgr.UnityLog(string.Format("sendCreateActor! icon:{0} name:{1} sex:{2}",icon,name,sex));
            CoreEntry.netMgr.send((int)MsgGroup.MsgGroup_User, (int)MsgUserId.cCreateActor, msg);
        }

        /// <summary>
        /// The answer arrives in onRandomName.
        /// </summary>
        public void sendRandomName(sbyte sex = 0)
        {
            MsgData_cRandomName msg = new MsgData_cRandomName();
            msg.sex = sex;
            LogMgr.UnityLog(string.Format("sendRandomName! sex:{0}",sex));
            CoreEntry.netMgr.send((int)MsgGroup.MsgGroup_User, (int)MsgUserId.cRandomName, msg);
        }

        /// <summary>
        /// Sends the actor id stored earlier by setActorId in onActorList or onCreateActor.
        /// </summary>
        public void sendEnterGame()
        {
            MsgData_cEnterGame msg = new MsgData_cEnterGame();
            msg.actorid = CoreEntry.netMgr.getActorId();

            LogMgr.UnityLog("sendEnterGame! actorid:" + msg.actorid);
            CoreEntry.netMgr.send((int)MsgGroup.MsgGroup_User, (int)MsgUserId.cEnterGame, msg);
        }

        public void onActorList(MsgData msg)
        {
			// Tells listeners the flow has moved past the ACTOR stage announced in connectActor.
			CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_CONNECTINFO, new EventParameter(HostServerType.WORLD));
			MsgData_sActorList pMsg = msg as MsgData_sActorList;
			LogMgr.UnityLog("actor cnt:" + pMsg.count);
			LogMgr.UnityLog("actor items cnt:" + pMsg.items.Count);
			// Expects items to hold at least one entry whenever count is positive. With a count of
			// 2, for example, the actor at index 0 is the one that enters the game.
			if (pMsg.count > 0)
			{
				foreach (MsgData_sActorListItem item in pMsg.items)
				{
					LogMgr.UnityLog(string.Format("actor id:{0},name:{1}", item.actorid, item.name));
				}

				CoreEntry.netMgr.setActorId(pMsg.items[0].actorid);
				sendEnterGame();
			}
			else
			{
				// No characters exist yet, so a name suggestion is requested and the creation
				// screen is signalled.
				sendRandomName();
				CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_CREATEACTOR, null);
			}
        }

        public void onRandomName(MsgData msg)
        {
			MsgData_sRandomName pMsg = msg as MsgData_sRandomName;
			LogMgr.UnityLog("onRandomName:" + pMsg.name);
            // Stored before the event fires so handlers see the new value.
            m_actorRandomName = pMsg.name;
			CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_RANDOMNAME, null);
        }

        public void onCreateActor(MsgData msg)
        {
			MsgData_sCreateActor pMsg = msg as MsgData_sCreateActor;
			LogMgr.UnityLog("onCreateActor:" + pMsg.actorid);

			// A positive id means success; any other value is treated as a failure carrying
			// errcode.
			if(pMsg.actorid > 0)
			{
				CoreEntry.netMgr.setActorId(pMsg.actorid);
				// Asking for the list again makes onActorList find the new actor and send
				// enter-game.
				sendActorList();
                if (DataAnalyser.instance.NeedCreateAccount)
                {
                    // The flag is cleared before reporting, so the analytics account is created
                    // once.
                    DataAnalyser.instance.NeedCreateAccount = false;
                    DataAnalyser.instance.CreateAccount(DataAnalyser.instance.AccountId,
                                                        ThirdPartyEntry.AccountType,
                                                        DAGender.DA_MALE, 
                                                        -1, 
                                                        CoreEntry.netMgr.getAccountId().ToString(),
                                                        DataAnalyser.instance.RoleName);
                    CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_CREATE_ROLE, null);
                }
			}else{
			    LogMgr.UnityWarning(string.Format("onCreateActor Failed! error:{0}",pMsg.errcode));
                CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_CREATEACTOR_FAILED, null);
			}
        }

        public void onEnterGame(MsgData msg)
        {
			MsgData_sEnterGame pMsg = msg as MsgData_sEnterGame;
            // The actor server's part ends here, and the game server connection takes over.
            NetLogicGame.Instance.connectGame(pMsg.host, pMsg.port);
        }

        public void onConnectedActor(bool isSuccessfull, IPEndPoint remote)
        {
            if(isSuccessfull)
            {
                // Handlers are bound before sendActorList so its reply is not missed.
                CoreEntry.netMgr.bindMsgHandler((int)MsgGroup.MsgGroup_User, (int)MsgUserId.sActorList, onActorList);
                CoreEntry.netMgr.bindMsgHandler((int)MsgGroup.MsgGroup_User, (int)MsgUserId.sRandomName, onRandomName);
                CoreEntry.netMgr.bindMsgHandler((int)MsgGroup.MsgGroup_User, (int)MsgUserId.sCreateActor, onCreateActor);
                CoreEntry.netMgr.bindMsgHandler((int)MsgGroup.MsgGroup_User, (int)MsgUserId.sEnterGame, onEnterGame);
                this.sendActorList();
            }
            else
            {
                // A failed connect is only logged; no event is raised.
                LogMgr.UnityError("connect actor server failed!");
            }
        }

        public void connectActor(string host, short port)
        {
			CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_CONNECTINFO, new EventParameter(HostServerType.ACTOR));
            LogMgr.UnityLog("connectActor...");
            CoreEntry.netMgr.connect((int)NetConnect.NetWork, host, port);
            CoreEntry.netMgr.bindConnect(onConnectedActor);
            CoreEntry.netMgr.bindConnectClose(onConnectedCloseGame);
            CoreEntry.netMgr.bindConnectError(onConnectedError);
        }

        public void onConnectedCloseGame()
        {
            LogMgr.UnityWarning("connection close! please reconnect!");
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_CONNECT_CLOSE, null);
        }

        public void onConnectedError(int errorCode)
        {
            // The error code is ignored, and errors are reported with the same event as a normal
            // close.
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_CONNECT_CLOSE, null);
        }
    }

}
