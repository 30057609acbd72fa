/*
 * Tracks which UI stage the client is in and reacts to the server's enter-scene message by
 * choosing between the guide fight, the main city or leaving the instance. The constructor
 * subscribes onEventEnterFuben, which starts EnterSecenImpl as a coroutine hosted by
 * CoreEntry.gLogMgr. That coroutine polls until card data and then team data arrive, branches on
 * the map id and m_curMapState, and finally reports a level start for some chapter maps.
 * m_curMapState is shared by the coroutine, EnterGuidMap and EnterMainUI, so init must run first
 * to set both states to the login stage. If either wait times out, OnOkClick sends the player back
 * to the login scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Configs;

namespace RENNOTIA
{
    public class MapMgr
    {
        /// <summary>
        /// The stages run from login through role selection to the main UI and fight UI; branches
        /// compare m_curMapState against them to decide what an enter-scene message does.
        /// </summary>
        public enum MapState
        {
            STATE_loginUI,
            STATE_selRoleUI,
            STATE_mainUI,
            STATE_fightUI
        }

        /// <summary>
        /// Created on first read of Instance, so the constructor and its event subscription run
        /// once for the lifetime of that instance.
        /// </summary>
        private static MapMgr mInstance;
        private bool m_inMainCity;
        private int m_EnterMapId;

        public MapState m_curMapState;
        public MapState m_lastMapState;

        public MapMgr()
        {
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_FUBEN_ON_ENTER_SCENE, onEventEnterFuben);

        }
        static bool m_bEnterGame = false;
        /// <summary>
        /// Reads the scene name from map record 1, the same id the enter-scene handler treats as
        /// the main city; if the record is absent it logs an error and returns an empty string.
        /// </summary>
        public static string mainCityMapName
        {
            get
            {
                string sceneName = string.Empty;
                MapDesc mapDesc = CsvLoader.GetRecordMapDesc(1);

                if (mapDesc != null)
                {
                    sceneName = mapDesc.sceneName;
                }
                else
                {
                    Debug.LogError("map配置表格 id: 1");
                }

                return sceneName;
            }
        }
        public static MapMgr Instance
        {
            get
            {
                if (mInstance == null)
                {
                    mInstance = new MapMgr();
                }

                return mInstance;
            }
        }

        /// <summary>
        /// The getter does not read m_inMainCity: it reports true when there is no current map
        /// description or when the current map's function system is PLAYGROUND.
        /// </summary>
        public bool InMainCity
        {
            get
            {
                return null == CoreEntry.gCurrentMapDesc || 
                    CoreEntry.gCurrentMapDesc.functionSystem == (int)MapDesc.FunctionSystemEnum.PLAYGROUND;
            }
            set
            {
                m_inMainCity = value;
            }
        }
        public int EnterMapId { get { return m_EnterMapId; } set { m_EnterMapId = value; } }

        public static bool BEnterGame
        {
            get { return m_bEnterGame; }
            // Every assignment, including setting false on return to login, also notifies
            // MainUILoadingProgress.
            set
            {
                m_bEnterGame = value;
                MainUILoadingProgress.OnFbEnterGameTrue();
            }
        }
        public void onEventEnterFuben(GameEvent ge, EventParameter paramter)
        {
            // The handler runs as a coroutine so the polling waits below can span many frames
            // without blocking the event dispatch.
            CoreEntry.gLogMgr.StartCoroutine(EnterSecenImpl(ge, paramter));
        }


        IEnumerator EnterSecenImpl(GameEvent ge, EventParameter paramter)
        {
            MsgData_sEnterScene data = paramter.msgParameter as MsgData_sEnterScene;

            // The entered map id is stored before any waiting, so EnterMapId reflects the message
            // even if the coroutine later gives up.
            m_EnterMapId = data.mapid;
            int mapID = data.mapid;
            int sceneID = data.sceneid;
            MapDesc map = Configs.CsvLoader.GetRecordMapDesc(mapID);
            GlobalConfigure cfg = CsvMgr.GetGlobalConfig();

            bool bGetData = false;
            // 20 * 9 = 180 checks at 0.1 s each, about 18 seconds, waiting for the card list to
            // become non-empty.
            for (int i = 0; i < 20 * 9; i++)
            {
                if (CardMgr.Instance.CardList.Count > 0)
                {
                    bGetData = true;
                    break;
                }
                yield return new WaitForSeconds(0.1f);
            }


            if (!bGetData)
            {
                TipsDialog.SetTipsText("获取武将数据失败!, 请重新登录!", OnOkClick, null);
                yield break;
            }

            // With no current team, a team change is sent using the first card's ServerID; the
            // loop above guarantees CardList has at least one entry here.
            int teamLen = CardMgr.Instance.getCurTeamLen();
            if (teamLen < 1)
            {
                NetLogicGame.Instance.sendPetChangeTeam((byte)CardMgr.Instance.CardList[0].ServerID, 0, 0, 1, 1);
            }

            bGetData = false;
            // 20 * 10 = 200 checks, about 20 seconds, for the team request to be reflected in the
            // current team length.
            for (int i = 0; i < 20 * 10; i++)
            {
                if (CardMgr.Instance.getCurTeamLen() > 0)
                {
                    bGetData = true;
                    break;
                }
                yield return new WaitForSeconds(0.1f);
            }

            if (!bGetData)
            {
                TipsDialog.SetTipsText("获取队伍数据失败!, 请重新登录!", OnOkClick, null);
                yield break;
            }

            if (mapID == cfg.GuideMapid || mapID == 1)
            {
                LoginWndMgr.SaveLastChar();
            }

            CoreEntry.gGameMgr.PvpType = PVP_TYPE.PVP_TYPE_NOPE;
            // Branch order matters: the guide map entered from role selection (and not skipped)
            // loads the fight scene first; map 1 goes to the main city whatever the state; map 2
            // only logs when the arena allows entry; any other map entered from role selection
            // requests leaving the instance and stops before the level report.
            if (!GuidMgr.SkipGuide && mapID == cfg.GuideMapid && MapState.STATE_selRoleUI == m_curMapState)
            {
                m_curMapState = MapState.STATE_fightUI;
                CoreEntry.SetGamePage(CoreEntry.GAME_PAGE.GAME);
                CoreEntry.CoreInit();

                CoreEntry.gGameDBMgr.loadDatas(0);
                CoreEntry.enterFight();
                LoadingWindowImpl.LoadScene(map.sceneName);

                InMainCity = false;
            }
            else if (mapID == 1 && MapState.STATE_selRoleUI == m_curMapState)
            {
                m_curMapState = MapState.STATE_mainUI;
                EnterMainCity();
            }
            else if (mapID == 1)
            {
                m_curMapState = MapState.STATE_mainUI;
                EnterMainCity();
            }
            else if (2 == mapID && ArenaMgr.Instance.m_canEnterFuben)
            {
                LogMgr.UnityLog("---- onEventEnterFuben (mapID == 2) ");
            }
            else
            {
                if (MapState.STATE_selRoleUI == m_curMapState)
                {
                    m_curMapState = MapState.STATE_mainUI;
                    NetLogicGame.Instance.sendExitFuben();
                    yield break;
                }
                InMainCity = false;
            }

            // The level-start report is sent only for selection-type chapter maps whose function
            // system is FUNCTION_NONE or FUNCTION_NCCOPY; the name stays empty when the global
            // config is null.
            if (null != map)
            {
                if (map.type == (int)MPA_CHAPTER_TYPE.EM_CHAPTER_TYPE_SELECTION)
                {
                    if (map.functionSystem == EFuctionSystem.FUNCTION_NONE ||
                        map.functionSystem == EFuctionSystem.FUNCTION_NCCOPY)
                    {
                        string mapName = string.Empty;
                        if (null != cfg)
                        {
                            mapName = GetMapName(map);
                        }

                        DataAnalyser.instance.Level_Begin(mapName);
                    }
                }
            }
        }

        /// <summary>
        /// Returns to login: clears the main role handle, resets BEnterGame (which also notifies
        /// the loading progress) and the guide skip flag, releases panels, then loads the LoginUI
        /// level.
        /// </summary>
        void OnOkClick()
        {
            MainPanelMgr.gotoPanel("LoginPanel");
            MainRole.Instance.handle = 0;
            BEnterGame = false;
            GuidMgr.SkipGuide = false;
            MainPanelMgr.Instance.Release();
            CoreEntry.gResLoader.LoadLevel("LoginUI", 8.0f);
        }

        /// <summary>
        /// Same 18-second wait for cards as EnterSecenImpl, then an unconditional fight load of the
        /// given scene; teamLen is read only for the success log.
        /// </summary>
        IEnumerator EnterSecen(string sceneName)
        {
            bool bGetData = false;
            for (int i = 0; i < 20 * 9; i++)
            {
                if (CardMgr.Instance.CardList.Count > 0)
                {
                    bGetData = true;
                    break;
                }
                yield return new WaitForSeconds(0.1f);
            }

            int teamLen = CardMgr.Instance.getCurTeamLen();

            if (!bGetData)
            {
                TipsDialog.SetTipsText("获取服务器数据失败!, 请重新登录!", OnOkClick, null);
                yield break;
            }
            else
            {
                Debug.LogError("获取服务器数据成功 !  当前队伍 数量:" + teamLen);
            }

            m_curMapState = MapState.STATE_fightUI;
            CoreEntry.SetGamePage(CoreEntry.GAME_PAGE.GAME);
            CoreEntry.CoreInit();
            CoreEntry.gGameDBMgr.loadDatas(0);
            CoreEntry.enterFight();
            LoadingWindowImpl.LoadScene(sceneName);
        }
        public void EnterMainCity()
        {
            // The flag is set first; if no playground game manager exists, only the flag changes.
            InMainCity = true;

            OnlineGameMgr playerGameMgr = CoreEntry.gOnlineGameMgrHub.GetByGameType(PVP_TYPE.PVP_TYPE_PLAYGROUND);
            if (null != playerGameMgr)
            {
                playerGameMgr.SimulatedClientMapId(1);
                playerGameMgr.OnEnterScene();
            }
        }

        public string GetMapName(MapDesc map)
        {
            if (null != map)
            {
                // For chapter 3, section 2 and name "Forest" this yields "3_2_Forest".
                return map.chapter + "_" + map.section + "_" + map.name;
            }

            return string.Empty;
        }
        /// <summary>
        /// Both states start at the login stage; m_lastMapState is assigned only here.
        /// </summary>
        public void init()
        {
            m_curMapState = MapState.STATE_loginUI;
            m_lastMapState = MapState.STATE_loginUI;
        }
        /// <summary>
        /// Repeats the first branches of the enter-scene handler using MainRole's current map id
        /// instead of a server message and without polling; it does nothing unless the state is
        /// role selection.
        /// </summary>
        public void EnterGuidMap()
        {
            MapDesc map = Configs.CsvLoader.GetRecordMapDesc(MainRole.Instance.mapid);
            GlobalConfigure cfg = CsvMgr.GetGlobalConfig();
            if (!GuidMgr.SkipGuide && MainRole.Instance.mapid == cfg.GuideMapid && MapState.STATE_selRoleUI == m_curMapState)
            {
                m_curMapState = MapState.STATE_fightUI;
                CoreEntry.SetGamePage(CoreEntry.GAME_PAGE.GAME);
                CoreEntry.CoreInit();

                CoreEntry.gGameDBMgr.loadDatas(0);
                CoreEntry.enterFight();

                LoadingWindowImpl.LoadScene(map.sceneName);
            }
            else if (MapState.STATE_selRoleUI == m_curMapState)
            {
                m_curMapState = MapState.STATE_mainUI;
                EnterMainCity();
            }
        }
        public void EnterMainUI()
        {
            // The MainUI level is loaded only while in role selection; calls from any other stage
            // are ignored.
            if (m_curMapState == MapState.STATE_selRoleUI)
            {
                CoreEntry.gResLoader.LoadLevel("MainUI", 8.0f);
            }
        }
    }
}
