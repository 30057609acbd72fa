/*
 * Base for the per-mode game managers. Its virtual properties and hooks give defaults that
 * subclasses override, while its static members hold shared state and the flow for entering and
 * leaving a scene. The static constructor registers listeners that cache viewed-actor data in
 * ActorViewDict and that close the exit wait when the fuben enter-scene message arrives.
 * OnEnterScene checks the map's function system against the manager, marks it started and loads
 * the scene. QuitGame ends the manager that owns the current map, sends the exit request and
 * starts a ten-second wait, which either the enter-scene message cancels or a timeout resolves
 * through the reconnect window. A separate per-instance finish timeout runs ProcessFinishTimeOut
 * after a delay unless StopFinishTimeOut cancels it first.
 */
using System;
                             using System.Collections;
                              using System.Collections.Generic;
using Configs;
using UnityEngine;

                             namespace RENNOTIA
{
    /// <summary>
    /// GameMgr基类存储和游戏规则相关的信息 用于处理各种游戏情况依赖该类的GameLogic 临时存储类全部定义为public
    /// 关于默认数据的数组和List应该以属性形式进行访问不允许外部修改  GameLogic不应该知道buff和Actor的概念
    /// </summary>                                  
    public class GameMgr
    {
                                /// <summary>
                                /// Backing field for MapId. OnEnterScene uses it to find the
                                /// MapDesc and copies it to MainRole.
                                /// </summary>
                                private int mapId;

                                /// <summary>
                                /// Static, so every manager shares one cache keyed by int actorid.
                                /// </summary>
                                private static Dictionary<int, MsgData_sActorViewActorData> m_ActorViewDict = new Dictionary<int, MsgData_sActorViewActorData>();

                                /// <summary>
                                /// Set by ReadyToStartGame and cleared by ReadyToEndGame; IsStart
                                /// returns it unless overridden.
                                /// </summary>
                                protected bool isStart;

                                /// <summary>
                                /// The one pending exit-wait coroutine. ConnectStart replaces it
                                /// and ConnectSuccess stops it.
                                /// </summary>
                                private static IEnumerator ConnectCoroutine = null;

                                /// <summary>
                                /// Calling the virtual Initialize here runs a subclass override
                                /// before that subclass's constructor body.
                                /// </summary>
                                public GameMgr()
        {
            Initialize();
        }

                                /// <summary>
                                /// Runs once for the GameMgr type, so the listeners are registered
                                /// once however many managers are created.
                                /// </summary>
                                static GameMgr()
        {
            RegisterNetEvent();
        }

                                /// <summary>
        /// 获取当前Mgr的功能系统
        /// </summary>
        public virtual MapDesc.FunctionSystemEnum FunctionSystem
        {
            // OnEnterScene returns without starting when the map's function system differs from
            // this value.
            get { return MapDesc.FunctionSystemEnum.COMMON; }
        }

                                /// <summary>
        /// 获取当前Mgr处理的游戏的PVP_TYPE
        /// </summary>
        public virtual PVP_TYPE GameType
        {
            // OnEnterScene passes this value to CoreEntry.gGameMgr.PvpType.
            get { return PVP_TYPE.PVP_TYPE_NOPE; }
        }

                                /// <summary>
        /// 在进入游戏前其应该被打开的面板,往往是进入游戏前的入口面板
        /// </summary>
        public virtual string PanelNameBeforeEnterGame
        {
            // Stored into CoreEntry by OnEnterScene. QuitGame later goes back to this panel.
            get { return string.Empty; }
        }

                                /// <summary>
        /// 是否需要加载怪物
        /// </summary>
        public virtual bool IsNeedLoadMonster
        {
            get { return true; }
        }

                                /// <summary>
        /// 是否需要自动打开传送门
        /// </summary>
        public virtual bool IsNeedAutoOpenDoor
        {
            get { return true; }
        }

                                /// <summary>
        /// 地图ID
        /// </summary>
        public int MapId
        {
            get { return this.mapId; }
            set { this.mapId = value; }
        }
        #region 初始化&更新&结算
                                /// <summary>
        /// 初始化游戏数据
        /// </summary>
        protected virtual void Initialize()
        {          
        }

                                private static void RegisterNetEvent()
        {
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_VIEWACTOR, new EventMgr.EventFunction(GE_MSG_VIEWACTOR));
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_FUBEN_ON_ENTER_SCENE, new EventMgr.EventFunction(onEventEnterFuben));
        }

                                /// <summary>
		/// 显示摇杆
		/// </summary>
        public static void ShowJoyStick()
        {
            GameObject go = null;
            // Does nothing when the frame is not found. Otherwise the joystick component is
            // initialised before its object is shown.
            bool result = FrameManager.FM.QueryFrameWithName("PanelFightUI/JoystickBtn", out go);
            if (result)
            {
                JoystickImpl ji = go.GetComponent<JoystickImpl>();
                if (ji != null)
                {
                    ji.InitByCall();
                }
                ji.gameObject.SetActive(true);
            }
        }

                                /// <summary>
		/// 关闭摇杆
		/// </summary>
        public static void HideJoyStick()
        {
            GameObject go = null;
            // Does nothing when the frame is not found.
            bool result = FrameManager.FM.QueryFrameWithName("PanelFightUI/JoystickBtn", out go);
            if (result)
            {
                go.SetActive(false);
            }
        }
        /// <summary>
        /// 公共信息ActorInfo在每次CallPanel时Hide起来, 故存储actorId
        /// </summary>
                                public static Dictionary<int, MsgData_sActorViewActorData> ActorViewDict
        {
            get { return m_ActorViewDict; }
        }

                                /// <summary>
                                /// Listens to the same event as FriendMgr; the latest message for
                                /// an actor id wins.
                                /// </summary>
                                private static void GE_MSG_VIEWACTOR(GameEvent ge, EventParameter paramter)
        {
            MsgData_sActorViewActorData msg = paramter.msgParameter as MsgData_sActorViewActorData;
            if (m_ActorViewDict.ContainsKey(msg.actorid))
            {
                m_ActorViewDict[msg.actorid] = msg;
            }
            else
            {
                m_ActorViewDict.Add(msg.actorid, msg);
            }
        }

                                /// <summary>
                                /// Returns null for an id that has no cached data.
                                /// </summary>
                                public static MsgData_sActorViewActorData GetViewActorData(int id)
        {
            MsgData_sActorViewActorData msg = null;            
            if (m_ActorViewDict.ContainsKey(id))
            {
                return m_ActorViewDict[id];
            }
            return msg;
        }
        #endregion
                                /// <summary>
        /// 至少有两个开始 一个是其他某系统通知进入 例如竞技场对战面板被确认 一个是副本获取消息OnEnterScene
        /// 对不同的GameMgr此函数的内部调用顺序需要进行修正
        /// </summary>
        protected virtual void StartGame()
        {

        }

                                /// <summary>
        /// 其他系统向GameMgr确认进行游戏
        /// </summary>
        public void ReadyToStartGame()
        {
            // isStart is set before StartGame so that an override already sees IsStart() as true.
            isStart = true;
            StartGame();
        }

                                /// <summary>
        /// 其他系统向GameMgr确认不进行游戏
        /// </summary>
        public void ReadyToEndGame()
        {
            // Cleared before EndGame so that an override sees the game as stopped.
            isStart = false;
            EndGame();
        }

                                /// <summary>
        /// 自行处理结束游戏流程
        /// </summary>
        public virtual void EndGame()
        {
        }

                                /// <summary>
        /// 是否处于游戏状态中
        /// </summary>
        public virtual bool IsStart()
        {
            return isStart;
        }

                                /// <summary>
        /// 是否使用的是通用的结算界面
        /// </summary>
        public virtual bool IsUsingDefaultJiesuanBehavior()
        {
            return true;
        }

                                /// <summary>
        /// 获取AI使用普攻的范围
        /// </summary>
        public virtual float GetAgentAttackDist()
        {
            // Returns 30 while started and 0.1 otherwise.
            if (IsStart())
            {
                return 30;
            }
            return 0.1f;
        }

                                #region 各种副本逻辑
                                /// <summary>
        /// 副本模块公用  加载场景
        /// </summary>
        public virtual void OnEnterScene()
        {
            // Returns early, without marking the game started, if the map id has no record or
            // belongs to another function system.
            MapDesc desc = CsvLoader.GetRecordMapDesc(this.MapId);
            if (desc == null || (MapDesc.FunctionSystemEnum)desc.functionSystem != this.FunctionSystem)
            {
                return;
            }
            // The order is: mark started, set the role's map, switch the page, initialise core and
            // fight state, record the return panel, then load the scene.
            ReadyToStartGame();

            MainRole.Instance.mapid = this.MapId;

            CoreEntry.SetGamePage(CoreEntry.GAME_PAGE.GAME);
            CoreEntry.CoreInit();
            CoreEntry.enterFight();
            CoreEntry.PanelNameBeforeEnterGame = PanelNameBeforeEnterGame;
            if (GameType != PVP_TYPE.PVP_TYPE_NONE || GameType != PVP_TYPE.PVP_TYPE_NOPE)
            {
                CoreEntry.gGameMgr.PvpType = GameType;
            }
            //读取场景            
            LoadingWindowImpl.LoadScene(desc.sceneName);
        }

                                private static void onEventEnterFuben(GameEvent ge, EventParameter paramter)
        {
            // Treated as the reply to sendExitFuben: it hides the wait dialog and cancels the
            // pending timeout.
            ConnectSuccess();
        }

                                public static void QuitGame()
        {
            JiesuanMgr.QuitGame();
            if (CoreEntry.gCurrentMapDesc != null)
            {
                // A standalone manager is preferred; the online hub is consulted only when none is
                // found. With no current map, neither manager is ended.
                StandaloneGameMgr standaloneMgr = CoreEntry.gStandaloneGameMgrHub.GetByFunctionSystem(CoreEntry.gCurrentMapDesc.functionSystem);
                if (standaloneMgr != null)
                {
                    standaloneMgr.ReadyToEndGame();
                }
                else
                {
                    OnlineGameMgr onlineMgr = CoreEntry.gOnlineGameMgrHub.GetByFunctionSystem(CoreEntry.gCurrentMapDesc.functionSystem);
                    if (onlineMgr != null)
                    {
                        onlineMgr.ReadyToEndGame();
                    }
                }
            }

            // The exit request goes out before the wait starts; the reply comes back as
            // GE_MSG_FUBEN_ON_ENTER_SCENE.
            NetLogicGame.Instance.sendExitFuben();
            ConnectStart();

            CoreEntry.leaveFight();
            CoreEntry.gGameMgr.resumeGame();
            MainPanelMgr.gotoPanel(CoreEntry.PanelNameBeforeEnterGame);
            // Runs after the panel switch, which is the last step of leaving the fight.
            FrameManager.FM.HideAllUI();
        }
        
                                private static void ConnectStart()
        {
            // Stops any earlier wait so that only one timeout coroutine runs at a time.
            if (ConnectCoroutine != null)
            {
                CoreEntry.Helper.StopCoroutine(ConnectCoroutine);
                ConnectCoroutine = null;
            }

            MainPanelMgr.Instance.ShowDialog("WaitDialog", true, 0);
            ConnectCoroutine = ConnectTimeOut();
            CoreEntry.Helper.StartCoroutine(ConnectCoroutine);
        }

                                private static IEnumerator ConnectTimeOut()
        {
            // 100 waits of 0.1 seconds, about 10 seconds in total, before giving up.
            for (int i = 0; i < 100; i++)
            {
                yield return new WaitForSeconds(0.1f);
            }

            MainPanelMgr.Instance.HideDialog("WaitDialog", true);
            // On the login scene the dialog is only hidden. Otherwise both branches open the
            // reconnect window, and a still-connected client also gets a tip.
            if (Application.loadedLevelName == "LoginUI")
            {
                yield break;
            }
                       
            if (CoreEntry.netMgr.Reconnect != null)
            {
                if (CoreEntry.netMgr.Reconnect.netClientThread != null && CoreEntry.netMgr.Reconnect.netClientThread.IsConnectted())
                {
                    Tips.SetTipsText("退出副本失败,请重新登录!", "ConnectTimeOut");
                    CoreEntry.netMgr.Reconnect.CallReconnectWindow();
                }
                else
                {
                    CoreEntry.netMgr.Reconnect.CallReconnectWindow();
                }
            }
        }

                                private static void ConnectSuccess()
        {
            // Safe to reach with no wait pending: the dialog is hidden and a null handle is
            // skipped.
            MainPanelMgr.Instance.HideDialog("WaitDialog", true);
            if (ConnectCoroutine != null)
            {
                CoreEntry.Helper.StopCoroutine(ConnectCoroutine);
                ConnectCoroutine = null;
            }
        }
        #endregion
                                public virtual bool OnLoadModel(string path, out GameObject obj)
        {
            // Default: supplies no model, leaves obj null and returns false.
            obj = null;
            return false;
        }

                                /// <summary>
        /// 获取Prefab的额外名字如ModelBuilding2对应的名字为"_Building"由于现存的cocoMap效果不好不需要重写此函数
        /// </summary>
        public virtual string GetPrefabExtName()
        {
            return string.Empty;
        }

                                /// <summary>
        /// 在actorBase初始化之后让Mgr做一些事情
        /// </summary>
        public virtual void OnPostActorBaseInit(ActorBase actorBase)
        {

        }

                                /// <summary>
                                /// Kept so that StopFinishTimeOut can cancel the running finish
                                /// timeout.
                                /// </summary>
                                private IEnumerator CheckFinishTimeOutHandler;

                                /// <summary>
                                /// Defaults to 15 seconds and shows the reconnect waiting UI for as
                                /// long as the timer runs.
                                /// </summary>
                                public void StartFinishTimeOut(float waitSeconds = 15.0f)
        {
            CheckFinishTimeOutHandler = CheckFinishTimeOut(waitSeconds);
            CoreEntry.Helper.StartCoroutine(CheckFinishTimeOutHandler);

            if (CoreEntry.netMgr.Reconnect != null)
            {
                CoreEntry.netMgr.Reconnect.ShowWaiting();
            }
        }

                                /// <summary>
                                /// With no timer running, this only hides the waiting UI.
                                /// </summary>
                                public void StopFinishTimeOut()
        {
            if (CheckFinishTimeOutHandler != null)
            {
                CoreEntry.Helper.StopCoroutine(CheckFinishTimeOutHandler);
                CheckFinishTimeOutHandler = null;
            }

            if (CoreEntry.netMgr.Reconnect != null)
            {
                CoreEntry.netMgr.Reconnect.HideWaiting();
            }
        }

                                protected virtual void ProcessFinishTimeOut()
        {
            //玩家网络没有断开 玩家还在战斗场景都有弹强制退出框
            if (CoreEntry.netMgr.Reconnect != null)
            {
                // If still connected, the game is quit only inside a fight scene; outside one
                // nothing happens. Without a connection the reconnect window opens. With no
                // Reconnect object nothing happens at all.
                if (CoreEntry.netMgr.Reconnect.netClientThread != null && CoreEntry.netMgr.Reconnect.netClientThread.IsConnectted())
                {
                    if (CoreEntry.InFightScene)
                    {
                        QuitGame();
                    }
                }
                else//普通网络超时
                {
                    CoreEntry.netMgr.Reconnect.CallReconnectWindow();
                }
            }
        }

                                private IEnumerator CheckFinishTimeOut(float waitSeconds)
        {
            // One wait, then processing. Stopping the coroutine before the wait ends prevents
            // ProcessFinishTimeOut.
            yield return new WaitForSeconds(waitSeconds);

            ProcessFinishTimeOut();
        }

                                public virtual void OnWillLoadNextLevel(MapDesc nextMapDesc)
        {

        }

                                public virtual void OnWillGotoLoginFromReconnect()
        {

        }

                                public virtual bool NeedDestroyModleWhenInDeathState(ActorBase actorBase)
        {
            return true;
        }

                                public virtual void OnActorRevive(ActorBase actorBase)
        {

        }

                                public virtual float GetDelayDestroyModleTime(ActorBase actorBase)
        {
            return 19;
        }

                                public virtual bool NeedLoadMonsterWhenAllDead()
        {
            return true;
        }

                                public virtual void OnPlayerDeath(ActorBase actorBase)
        {

        }

                                public virtual bool IsUsingTaskSystem()
        {
            return true;
        }

                                public virtual bool CanAutoRevive(ActorBase actorBase)
        {
            return true;
        }

                                /// <summary>
        /// 主角被怪物攻击时才有仇恨值怪物被队友一起攻击时无仇恨值如果Monster的moblity是STATE但受到队友攻击则无仇恨值
        /// </summary>
        public virtual bool CanSetAsHateActor(ActorBase damager, IActorObject attackObj)
        {
            return true;
        }

                                /// <summary>
        /// 决定哪个玩家掉落物品 波及到掉落物品的等级
        /// </summary>
        public virtual bool ShouldGetDynamicMonsterLevel(MonsterAttr attr, ref int level)
        {
            return false;
        }


                                /// <summary>
                                /// Starts the delayed check on the shared helper's coroutine runner
                                /// and returns at once.
                                /// </summary>
                                public static void CheckFinishedCondition(System.Action finishHandler)
        {
            
            CoreEntry.Helper.StartCoroutine(DelayCheckFinish(finishHandler));
        }

                                private static IEnumerator DelayCheckFinish(System.Action finishHandler)
        {
            // Waits 3 seconds, then records whether team 1 and team 3 each still have an active
            // hero.
            yield return new WaitForSeconds(3);
            bool team1 = false, team3 = false;
            for (var i = 0; i <CoreEntry.gGameMgr.ActorBaseList.Count; ++i)
            {
                var actor = CoreEntry.gGameMgr.ActorBaseList[i];
                if (actor != null && SkillTargetSelector.IsHero(actor) && actor.gameObject.activeInHierarchy)
                {
                    if (actor.m_TeamType == 1)
                    {
                        team1 = true;
                    }
                    else if (actor.m_TeamType == 3)
                    {
                        team3 = true;
                    }
                }
            }
            // The handler runs when at least one side has no active hero. For example, with heroes
            // only on team 1, team3 stays false and finishHandler is invoked.
            if (!team1 || !team3)
            {
                if (finishHandler != null)
                {
                    finishHandler();
                }
            }
        }

                                public virtual bool NeedFollowMainPlayer()
        {
            return true;
        }

                                public virtual bool ShouldPlayDeathEffect(ActorBase actorBase)
        {
            return true;
        }

                                public virtual void HandleUIWhenStart()
        {
            
        }

                                public virtual void OnSceneLoaded()
        {

        }

                                public virtual void OnLoadOtherPlayer()
        {

        }

                                public virtual bool ShouldPauseWhenPressExit()
        {
            return true;
        }
    }
}
