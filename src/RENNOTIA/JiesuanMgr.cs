/*
 * Drives the end-of-dungeon settlement flow. When a dungeon map ends it triggers the after-fight
 * story, and the story's callback sends EU_SHOWJIESUANFRAME. OnStaticEvent then requests the
 * result from the server with a 30-second timeout, and OnServerPushItemData chooses and shows a
 * result panel from the map's function system. Results are kept in static fields, so panels and
 * the static helpers TeamBossResult and KOFResult can read them without an instance. The message
 * listeners are registered between dungeon enter and exit events, and isEnabledMsg keeps a
 * repeated enter from adding them twice.
 */
using UnityEngine;
using System.Collections;
using Configs;
using System.Collections.Generic;

namespace RENNOTIA
{
    /// <summary>
    /// Extra values for the activity result panel, stored through KOFResult.
    /// </summary>
    public class JiesuanExtraData
    {
        public int addScor;
        public int currScor;//当前分数
        public int xuezhanbi;
        public int medal;

        public List<MsgData_sAwardItem> items;
    }
    public class JiesuanMgr : IModule
    {

        /// <summary>
        /// Award part of the last settlement. It is cleared when a new result is requested and set
        /// by the graded success path or by TeamBossResult.
        /// </summary>
        public static MsgData_sSynFuBenResult sResultData = null;
        public static MsgData_sActorAndPetLevelChange sLevelChange = null;
        /// <summary>
        /// Item list read by the result panels. Clear empties it in place, and the settlement paths
        /// replace the reference with the message's own list.
        /// </summary>
        public static List<MsgData_stFuBenAwardItem> mItemList = new List<MsgData_stFuBenAwardItem>();

        /// <summary>
        /// The whole last settlement message, stored before the map-based early returns.
        /// </summary>
        public static MsgData_sSynFuBenResultAndLevelChange sResultAndLevel = null;

        public static Dictionary<byte, MsgData_sPetLevelChange> m_levelChangeMap = new Dictionary<byte, MsgData_sPetLevelChange>();

        public static JiesuanExtraData ExtraData = null;
        /// <summary>
        /// True while the dungeon listeners are registered, which makes OnEnableMsg a no-op on a
        /// second call.
        /// </summary>
        bool isEnabledMsg = false;

        /// <summary>
        /// Casts to ModuleServer, so registration only works with that server type. Returning true
        /// keeps this module in the server's list.
        /// </summary>
        public override bool LoadSrv(IModuleServer IModuleSrv)
        {
            ModuleServer GameServer = (ModuleServer)IModuleSrv;
            GameServer.GJiesuanMgr = this;
            return true;
        }
        public override void InitializeSrv()
        {
        }

        /// <summary>
        /// OnEnableMsg is called directly so the dungeon listeners are active from creation, not
        /// only after the next enter event.
        /// </summary>
        void Awake()
        {
            //消息需要点击副本里面才能监听到，需要再次注册
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_FBMAP_OVER, EventFunction);
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_FuBen_enter, OnEnableMsg);
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_FuBen_exit, OnDisableMsg);
            OnEnableMsg(GameEvent.GE_FuBen_enter, null);
        }
        /// <summary>
        /// Removes the Awake listeners and the ones added by OnEnableMsg.
        /// </summary>
        void OnDestroy()
        {
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_FBMAP_OVER, EventFunction);
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_FuBen_enter, OnEnableMsg);
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_FuBen_exit, OnDisableMsg);
            OnDisableMsg(GameEvent.GE_FuBen_exit, null);
        }
        /// <summary>
        /// Adds the story callback, server result and tower-kill camera listeners, plus the static
        /// UI handlers of the result panels. The flag check makes a second enter return early, so
        /// each handler is added once.
        /// </summary>
        void OnEnableMsg(GameEvent ge, EventParameter parameter)
        {
            if (isEnabledMsg == true)
            {
                return;
            }
            isEnabledMsg = true;

            CoreEntry.gEventMgr.AddListener(GameEvent.GE_STORY_TIGGER_FightAfter_CallBack, OnStoryOver);
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_FUBEN_SYNRESULT, OnServerPushItemData);
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_TASK_Camera_FIGHT, OnTowerBeKilled);

            EventToUI.RegisterEvent("EU_SHOWJIESUANFRAME", OnStaticEvent);
            ChallengeResult.StaticEventRegister();
            BalanceNoAward.StaticEventRegister();
            ConquerResult.StaticEventRegister();
            TeamBossBalanceUI.StaticEventRegister();
        }
        void OnDisableMsg(GameEvent ge, EventParameter parameter)
        {
            // The flag is cleared so the next enter registers again; the removals run whether or
            // not registration happened.
            isEnabledMsg = false;

            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_STORY_TIGGER_FightAfter_CallBack, OnStoryOver);
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_FUBEN_SYNRESULT, OnServerPushItemData);
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_TASK_Camera_FIGHT, OnTowerBeKilled);

            EventToUI.UnRegisterEvent("EU_SHOWJIESUANFRAME", OnStaticEvent);
            ChallengeResult.StaticEventUnRegister();
            BalanceNoAward.StaticEventUnRegister();
            ConquerResult.StaticEventUnRegister();
            TeamBossBalanceUI.StaticEventUnRegister();
        }

        /// <summary>
        /// Factory that attaches a new JiesuanMgr to go and returns it as an IModule. On an active
        /// object Unity runs Awake inside AddComponent, so the listeners are live before LoadSrv.
        /// </summary>
        public static IModule Newer(GameObject go)
        {
            IModule module = go.AddComponent<JiesuanMgr>();
            return module;
        }

        /// <summary>
        /// Only GE_FBMAP_OVER is handled: it starts the after-fight story trigger, whose callback
        /// event OnStoryOver listens for, and then logs the skill manager.
        /// </summary>
        public void EventFunction(GameEvent ge, EventParameter parameter)
        {
            switch (ge)
            {
                case GameEvent.GE_FBMAP_OVER:
                    {
                        CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_STORY_TIGGER_FightAfter, null);

                        CoreEntry.gSkillMgr.Log();
                        break;
                    }
            }
        }

        /// <summary>
        /// Sends the UI event that OnStaticEvent is registered for, so the result request starts
        /// from here.
        /// </summary>
        public void OnStoryOver(GameEvent ge, EventParameter parameter)
        {
            //是否显示结算界面由剧情决定
            EventToUI.SendEvent("EU_SHOWJIESUANFRAME");
            LogMgr.WarningLog("显示结算界面");
        }

        /// <summary>
        /// Clears the game-start flag and passes the resource ID from intParameter to the
        /// coroutine; the parameter must carry the killed target's resID.
        /// </summary>
        public void OnTowerBeKilled(GameEvent ge, EventParameter paramter)
        {
            CoreEntry.GameStart = false;

            int resID = paramter.intParameter;
            StartCoroutine(OnTowerBeKilledDelay(resID));
        }

        /// <summary>
        /// Kill-camera sequence. The camera moves toward a temporary object at the target's
        /// position while the time scale runs at one tenth, then one fifth, then normal with a
        /// shake. The camera ignores time scale in between so its own move is not slowed. If the
        /// target is missing, the coroutine stops before changing the time scale.
        /// </summary>
        private IEnumerator OnTowerBeKilledDelay(int resID)
        {
            GameObject m_targetObj = CoreEntry.gGameMgr.GetActorObjectByResID(resID);
            if (m_targetObj == null)
            {
                LogMgr.UnityError("找不到怪物ID：" + resID);
                yield break;
            }
            CameraFollow cameraFollow = Camera.main.GetComponent<CameraFollow>();
            GameObject go = new GameObject();
            go.transform.position = m_targetObj.transform.position;
            CoreEntry.gTimeMgr.TimeScale = .1f;
            cameraFollow.IgnoreTimeScale = true;
            cameraFollow.moveToTarget(go.transform, 1);
            yield return new WaitForSeconds(0.1f);
            CoreEntry.gTimeMgr.TimeScale = .2f;
            yield return new WaitForSeconds(0.2f);
            CoreEntry.gTimeMgr.TimeScale = 1;
            Camera.main.GetComponent<CameraEffect>().ShakeStart();
            cameraFollow.IgnoreTimeScale = false;
        }

        public static void StaticEventRegister()
        {
        }

        /// <summary>
        /// Clears the last result, then reports dungeon completion; an exception there is logged so
        /// the rest still runs. Next it notifies conquer tasks, shows the reconnect waiting view
        /// and schedules SendFunBenFinshTiemOut for 30 seconds. OnServerPushItemData cancels that
        /// timer when the result arrives.
        /// </summary>
        public void OnStaticEvent() //战斗通关后申请副本结算信息
        {
            sResultData = null;
            ExtraData = null;

            try
            {
                CoreEntry.gGameMgr.SendFunbenFinsh();
            }
            catch (System.Exception e)
            {
                UnityEngine.Debug.LogError(e);
            }
            ConquerTaskMgr.Instance.OnConquerFinished();

            Invoke("SendFunBenFinshTiemOut", 30f);

            if (CoreEntry.netMgr.Reconnect != null)
            {
                CoreEntry.netMgr.Reconnect.ShowWaiting();
            }
        }

        /// <summary>
        /// Runs only if no result arrived within 30 seconds. If still connected, it hides the
        /// waiting view. In a fight scene it then goes to the guide map for guide scenes or an
        /// unpassed common map of client chapter 1, and otherwise calls GameMgr.QuitGame. If
        /// disconnected, it opens the reconnect window.
        /// </summary>
        private void SendFunBenFinshTiemOut()
        {
            if (CoreEntry.netMgr.Reconnect != null)
            {
                if (CoreEntry.netMgr.Reconnect.netClientThread != null && CoreEntry.netMgr.Reconnect.netClientThread.IsConnectted())
                {
                    if (CoreEntry.netMgr.Reconnect != null)
                    {
                        CoreEntry.netMgr.Reconnect.HideWaiting();
                    }

                    if (CoreEntry.gGameMgr.GuidScence)
                    {
                        if (CoreEntry.InFightScene)
                        {
                            GuidMgr.EnterGuidMap();
                        }

                        return;
                    }

                    MapDesc mapDesc = CsvLoader.GetRecordMapDesc(MainRole.Instance.mapid);

                    if (mapDesc != null && mapDesc.clientChapter == 1 && mapDesc.functionSystem == (int)MapDesc.FunctionSystemEnum.COMMON && !FbPassMgr.Instance.IsPass(MainRole.Instance.mapid))
                    {
                        if (CoreEntry.InFightScene)
                        {
                            GuidMgr.EnterGuidMap();
                        }

                        return;
                    }

                    if (CoreEntry.InFightScene)
                    {
                        GameMgr.QuitGame();
                    }
                }
                else
                {
                    CoreEntry.netMgr.Reconnect.CallReconnectWindow();
                }
            }
        }

        public static void QuitGame()
        {
        }

        public void OnServerPushItemData(GameEvent ge, EventParameter paramter) //服务端推送结算数据
        {
            CancelInvoke("SendFunBenFinshTiemOut");

            if (CoreEntry.netMgr.Reconnect != null)
            {
                CoreEntry.netMgr.Reconnect.HideWaiting();
            }

            // Team boss, arena and GF maps return right after the timer is cancelled and keep this
            // listener. Every other map removes it below, so it stays off until OnDisableMsg and
            // OnEnableMsg register it again.
            if (CoreEntry.gGameMgr.CurMapDesc.functionSystem == (int)MapDesc.FunctionSystemEnum.TEAMBOSS || CoreEntry.gGameMgr.CurMapDesc.functionSystem == (int)MapDesc.FunctionSystemEnum.ARENA || CoreEntry.gCurrentMapDesc.functionSystem == (int)MapDesc.FunctionSystemEnum.GF)// 日常活动副本
            {
                return;
            }

            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_FUBEN_SYNRESULT, OnServerPushItemData);
            StandaloneGameMgr mgr = CoreEntry.GetCurrentStandaloneMgr();
            if (mgr != null)
            {
                // A mode with its own result flow returns here and shows its own result.
                if (mgr.IsUsingDefaultJiesuanBehavior() == false)
                {
                    return;
                }
            }
            else
            {
                // Without a standalone manager the online manager decides; a null online manager
                // falls through to the default flow.
                OnlineGameMgr onlinemgr = CoreEntry.GetCurrentOnlineGameMgr();
                if (null != onlinemgr && false == onlinemgr.IsUsingDefaultJiesuanBehavior())
                {
                    return;
                }
            }

            CancelInvoke("SendFunBenFinshTiemOut");

            if (CoreEntry.netMgr.Reconnect != null)
            {
                CoreEntry.netMgr.Reconnect.HideWaiting();
            }

            // The boss bar and all overhead bars are removed, and the previous shared results are
            // cleared, before the new message is read.
            FrameManager.FM.HideUIByName("fightBossBlood/BossBloodFrame");
            TopBloodManager.DestoryAll();

            JiesuanMgr.Clear();

            // The message must be a MsgData_sSynFuBenResultAndLevelChange, because syn.award is
            // read without a null check.
            MsgData_sSynFuBenResultAndLevelChange syn = paramter.msgParameter as MsgData_sSynFuBenResultAndLevelChange;

            sResultAndLevel = paramter.msgParameter as MsgData_sSynFuBenResultAndLevelChange;


            // Looked up by the main role's map ID; every branch below reads its functionSystem.
            MapDesc mapDesc = CsvLoader.GetRecordMapDesc(MainRole.Instance.mapid);
            if (syn.award.fbid == 2)//奇门遁甲
            {
                return;
            }
            //世界BOSS
            if (mapDesc.functionSystem == (int)MapDesc.FunctionSystemEnum.NANMAN)
            {
                return;
            }

            //世界BOSS
            if (mapDesc.functionSystem == (int)MapDesc.FunctionSystemEnum.WORLDBOSS)
            {

                // World boss and guild boss results load their own dialog, hide all other UI and
                // pass the whole message to the panel. Both return before s_grade is set, so
                // s_grade keeps its previous value.
                GameObject bossResultObj = FrameManager.FM.LoadUIWithName("WordBoss/WorldBosslResult", FRAMESTRATA_T.FS_DIALOG, true, false);
                FrameManager.FM.ShowUIByName("WordBoss/WorldBosslResult");
                FrameManager.FM.HideAllUIExceptFrame("WordBoss/WorldBosslResult");
                WorldBossResult worldBossResult = bossResultObj.GetComponent<WorldBossResult>();
                worldBossResult.UpdatePanel(syn);
                return;
            }

            //帮会BOSS
            if (mapDesc.functionSystem == (int)MapDesc.FunctionSystemEnum.GUILDBOSS)
            {
                GameObject guildBossResultObj = FrameManager.FM.LoadUIWithName("Guild/GuildBosslResult", FRAMESTRATA_T.FS_DIALOG, true, false);
                FrameManager.FM.ShowUIByName("Guild/GuildBosslResult");
                FrameManager.FM.HideAllUIExceptFrame("Guild/GuildBosslResult");
                GuildBosslResult guildBally = guildBossResultObj.GetComponent<GuildBosslResult>();
                guildBally.UpdateGuildBossPanel(syn);
                return;
            }

            //攻城
            if (mapDesc.functionSystem == (int)MapDesc.FunctionSystemEnum.BATTLEFIELD)
            {
                // The siege panel gets no data here, and the other UI is hidden before it loads.
                FrameManager.FM.HideAllUIExceptFrame("Battlefield/GongChengResult");

                GameObject bossResultObj = FrameManager.FM.LoadUIWithName("Battlefield/GongChengResult", FRAMESTRATA_T.FS_DIALOG, true, false);
                FrameManager.FM.ShowUIByName("Battlefield/GongChengResult");
                return;
            }

            //过关斩将
            if (mapDesc.functionSystem == (int)MapDesc.FunctionSystemEnum.CONQUERTHEWORLD)
            {
                return;
            }

            // s_grade is static, so the result panels and the statistics below read the same
            // grade. Zero means failure, and getFubenCompleteCnt derives the panel's star count
            // from it.
            JiesuanMgr.s_grade = syn.award.grade;

            PanelResult1.resultStarCount = MainRole.getFubenCompleteCnt(s_grade);
            if (s_grade == 0)
            {
                // A failure shows only the fail panel and returns, skipping sResultData and all
                // statistics.
                FrameManager.FM.LoadUIWithName("StageResult/PanelResultFail", FRAMESTRATA_T.FS_DIALOG, true, false);
                FrameManager.FM.ShowUIByName("StageResult/PanelResultFail");
                FrameManager.FM.HideAllUIExceptFrame("StageResult/PanelResultFail");
                return;
            }
            else
            {
                //升级协议
                sLevelChange = syn.levelchange;
                //服务器应该传回结算数据，但是目前DEMO需要进地图触发，如果没动结算数据就空了

                MsgData_sSynFuBenResult value = syn.award;
                if (value == null)
                {
                    UnityEngine.Debug.LogError("副本奖励信息空！");
                }
                sResultData = value;

                // Items 2 and 1 are logged as yuanbao and gold gains; other item IDs reach the
                // panel only through mItemList.
                foreach (var item in value.item)
                {
                    if (item.itemid == 2)
                        DataAnalyser.instance.Coin_Get("通关奖励", DataEvent.DE_YUANBAO, item.count, 0f, MainRole.Instance.yuanbao);
                    else if (item.itemid == 1)
                        DataAnalyser.instance.Coin_Get("通关奖励", DataEvent.DE_GOLD, item.count, 0f, MainRole.Instance.money);
                }
                JiesuanMgr.mItemList = value.item;

                // Daily and WANGZHEBAYE maps use the activity panel; all other maps use
                // PanelResult1.
                string resultPanal = "StageResult/PanelResult1";
                if (mapDesc.functionSystem == (int)MapDesc.FunctionSystemEnum.DAILY || mapDesc.functionSystem == (int)MapDesc.FunctionSystemEnum.WANGZHEBAYE)
                {
                    resultPanal = "StageResult/PanelResultHuodong";
                }

                FrameManager.FM.LoadUIWithName(resultPanal, FRAMESTRATA_T.FS_DIALOG, true, false);
                FrameManager.FM.ShowUIByName(resultPanal);
                FrameManager.FM.HideAllUIExceptFrame(resultPanal);

                GameObject go = null;
                if (FrameManager.FM.QueryFrameWithName(resultPanal, out go))
                {
                    PanelResult1 panelResult = go.GetComponent<PanelResult1>();
                }


                if (mapDesc != null)
                {
                    // Stamina use is logged only for common and CREAM maps, using the map's
                    // energyCost.
                    if (mapDesc.functionSystem == (int)MapDesc.FunctionSystemEnum.COMMON || mapDesc.functionSystem == (int)MapDesc.FunctionSystemEnum.CREAM)
                    {
                        DataAnalyser.instance.Coin_Use("手动闯关", DataEvent.DE_TILI, mapDesc.energyCost, MainRole.Instance.tili);
                    }
                }
            }

            //==数据统计
            //------------ 通关统计 ---------------//
            string levelName = string.Empty;
            // Completion statistics use the display name from MapMgr, or an empty name when there
            // is no map record.
            if (mapDesc != null)
            {
                levelName = MapMgr.Instance.GetMapName(mapDesc);
            }
            if (JiesuanMgr.s_grade == 0)
            {
                DataAnalyser.instance.Level_Fail(levelName, JiesuanMgr.s_grade.ToString());
            }
            else
            {
                DataAnalyser.instance.Level_Complete(levelName);
            }

            //过关信息
            Dictionary<string, string> _dict = new Dictionary<string, string>();
            // The analytics event is sent only for WANGZHEBAYE and daily maps; for any other map
            // the dictionary is built and the method returns without sending it.
            _dict["actorId"] = MainRole.Instance.actorid.ToString();
            _dict["actorName"] = MainRole.Instance.name;
            _dict["mapId"] = mapDesc.iD.ToString();
            _dict["mapName"] = mapDesc.name;
            _dict["state"] = syn.award.grade == 0 ? "失败" : "成功";

            string funName = "";
            if (mapDesc.functionSystem == (int)MapDesc.FunctionSystemEnum.WANGZHEBAYE)
            {
                funName = "王者霸业挑战";
            }
            else if (mapDesc.functionSystem == (int)MapDesc.FunctionSystemEnum.DAILY)
            {
                _dict["类型"] = mapDesc.chapterName;
                funName = "日常活动";
            }
            else
            {
                return;
            }

            DataAnalyser.instance.OnEvent(funName, _dict);
        }

        /// <summary>
        /// Empties the shared item list in place and drops ExtraData; sResultData and
        /// sResultAndLevel keep their values.
        /// </summary>
        public static void Clear()
        {
            mItemList.Clear();
            ExtraData = null;
        }

        /// <summary>
        /// Clears old data, logs the currency items and stores data when it is given. It then shows
        /// the activity panel on a win or the fail panel on a loss. With null data a panel is still
        /// shown, sResultData is unchanged and mItemList stays empty.
        /// </summary>
        public static void TeamBossResult(bool isWin, MsgData_sSynFuBenResult data)
        {
            FrameManager.FM.HideUIByName("fightBossBlood/BossBloodFrame");
            TopBloodManager.DestoryAll();

            JiesuanMgr.Clear();


            if (data != null)
            foreach (var item in data.item)
            {
                if (item.itemid == 2)
                    DataAnalyser.instance.Coin_Get("组队Boss奖励", DataEvent.DE_YUANBAO, item.count, 0f, MainRole.Instance.yuanbao);
                else if (item.itemid == 1)
                    DataAnalyser.instance.Coin_Get("组队Boss奖励", DataEvent.DE_GOLD, item.count, 0f, MainRole.Instance.money);
            }

            if (data != null)
            {
                JiesuanMgr.sResultData = data;
                JiesuanMgr.mItemList = data.item;
            }
            string resultPanal = "StageResult/PanelResultHuodong";
            if (!isWin)
            {
                resultPanal = "StageResult/PanelResultFail";
            }

            FrameManager.FM.LoadUIWithName(resultPanal, FRAMESTRATA_T.FS_DIALOG, true, false);
            FrameManager.FM.ShowUIByName(resultPanal);
            FrameManager.FM.HideAllUIExceptFrame(resultPanal);
            GameObject go = null;
            if (FrameManager.FM.QueryFrameWithName(resultPanal, out go))
            {
                PanelResult1 panelResult = go.GetComponent<PanelResult1>();

            }
        }


        /// <summary>
        /// Always uses the activity panel: the win flag only picks which title texture is set, and
        /// then DelayReturn is called. Null data leaves ExtraData null after Clear.
        /// </summary>
        public static void KOFResult(bool isWin, JiesuanExtraData data)
        {
            FrameManager.FM.HideUIByName("fightBossBlood/BossBloodFrame");
            TopBloodManager.DestoryAll();

            JiesuanMgr.Clear();

            if (data != null)
            {
                JiesuanMgr.ExtraData = data;
            }
            string resultPanal = "StageResult/PanelResultHuodong";

            FrameManager.FM.LoadUIWithName(resultPanal, FRAMESTRATA_T.FS_DIALOG, true, false);
            FrameManager.FM.ShowUIByName(resultPanal);
            FrameManager.FM.HideAllUIExceptFrame(resultPanal);
            GameObject go = null;
            if (FrameManager.FM.QueryFrameWithName(resultPanal, out go))
            {
                PanelResultHuodong hdResult = go.GetComponent<PanelResultHuodong>();
                if (hdResult != null)
                {
                    if (isWin)
                        hdResult.SetUITexture(hdResult.victory, "UI/Atlas/stageResult/ZD_zdls_word");
                    else
                        hdResult.SetUITexture(hdResult.victory, "UI/Atlas/stageResult/JS_sb_word");

                    hdResult.DelayReturn();
                }
            }
        }

        /// <summary>
        /// Grade of the last settlement, where zero is treated as failure.
        /// </summary>
        public static byte s_grade = 0;

    }
}
