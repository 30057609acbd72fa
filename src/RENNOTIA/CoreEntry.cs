using System.Collections.Generic;
using UnityEngine;

namespace RENNOTIA
{
    /// <summary>
    /// The object that starts the game and hands out its managers. The first scene holds it; it
    /// stays across scene loads. Awake runs CoreInit, which puts the managers on this object; the
    /// fight managers come up once the game page is GAME (SetGamePage before CoreInit).
    /// </summary>
    public partial class CoreEntry : SingletonMonoBehaviour<CoreEntry>
    {
        public enum GAME_PAGE
        {
            LOGIN,
            GAME,
        }

        private static GAME_PAGE m_gamePage = GAME_PAGE.LOGIN;

        /// <summary>The event hub; ready before any CoreEntry exists, so static code can listen.</summary>
        public static EventMgr gEventMgr = new EventMgr();
        public static LogMgr gLogMgr;
        public static ResourceLoader gResLoader;
        public static TimeMgr gTimeMgr;
        public static UIPoolMgr gUIPoolMgr;

        /// <summary>True while a fight runs (units may act).</summary>
        public static bool GameStart = false;
        /// <summary>True from enterFight to leaveFight.</summary>
        public static bool InFightScene = false;
        /// <summary>The panel to show again when the fight ends.</summary>
        public static string PanelNameBeforeEnterGame = string.Empty;

        /// <summary>Player settings: sound effects, music, high quality, and each push notice by id.</summary>
        public static bool cfg_bEaxToggle = true;
        public static bool cfg_bMusicToggle = true;
        public static bool cfg_bQualityToggle = true;
        public static Dictionary<int, bool> cfg_bPushToggles = new Dictionary<int, bool>();

        /// <summary>Whether this session already told the player that an activity opened.</summary>
        public static bool WuDaoAlreadyCheck = false;
        public static bool XianMoAlreadyCheck = false;
        public static bool ShenShouAlreadyCheck = false;
        public static bool MoShenAlreadyCheck = false;

        /// <summary>The main camera recorded by RecordMainCameraObject.</summary>
        public static GameObject LastMainCameraObject;

        /// <summary>Runs coroutines that belong to no screen (the game managers' waits).</summary>
        public static CoreEntry Helper
        {
            get { return Instance; }
        }

        public static GAME_PAGE GamePage
        {
            get { return m_gamePage; }
        }

        public override void Init()
        {
            DontDestroyOnLoad(gameObject);
            CoreInit();
            LoadSetting();
            // The store's SDK answers payments to this object (GAnalyser's callbacks).
            DataAnalyser.instance.InitThirdParty(gameObject, true);
        }

        public static void SetGamePage(GAME_PAGE page)
        {
            m_gamePage = page;
        }

        /// <summary>
        /// Brings the managers up on the CoreEntry object; the ones already there stay. On the
        /// GAME page the fight managers come up too.
        /// </summary>
        public static void CoreInit()
        {
            GameObject go = Instance.gameObject;
            if (gLogMgr == null)
            {
                gLogMgr = AddOnce<LogMgr>(go);
            }
            if (gTimeMgr == null)
            {
                gTimeMgr = AddOnce<TimeMgr>(go);
            }
            if (gResLoader == null)
            {
                gResLoader = AddOnce<ResourceLoader>(go);
            }
            if (gUIPoolMgr == null)
            {
                gUIPoolMgr = AddOnce<UIPoolMgr>(go);
            }
            InitNet(go);
            InitAudio(go);
            InitGameDB(go);
            InitGameLogic(go);
            InitManagers(go);
            InitGuide(go);
            InitSocial(go);
            InitModes(go);
            InitModules(go);
            InitStarts(go);
            if (m_gamePage == GAME_PAGE.GAME)
            {
                InitFight(go);
            }
        }

        static partial void LoadSetting();
        static partial void InitNet(GameObject go);
        static partial void InitAudio(GameObject go);
        static partial void InitGameDB(GameObject go);
        static partial void InitGameLogic(GameObject go);
        static partial void InitManagers(GameObject go);
        static partial void InitGuide(GameObject go);
        static partial void InitSocial(GameObject go);
        static partial void InitModes(GameObject go);
        static partial void InitModules(GameObject go);
        static partial void InitStarts(GameObject go);
        static partial void InitFight(GameObject go);

        private static T AddOnce<T>(GameObject go) where T : Component
        {
            T comp = go.GetComponent<T>();
            if (comp == null)
            {
                comp = go.AddComponent<T>();
            }
            return comp;
        }

        public static void enterFight()
        {
            InFightScene = true;
        }

        /// <summary>Out of the fight: the stage it was in is left (GE_FuBen_exit; its result listeners go).</summary>
        public static void leaveFight()
        {
            bool inFight = InFightScene;
            InFightScene = false;
            if (inFight && gEventMgr != null)
            {
                gEventMgr.TriggerEvent(GameEvent.GE_FuBen_exit, null);
            }
        }

        public static Camera GetMainCamera()
        {
            return Camera.main;
        }

        /// <summary>Remembers the current main camera's object (null when there is none).</summary>
        public static void RecordMainCameraObject()
        {
            Camera cam = Camera.main;
            LastMainCameraObject = cam != null ? cam.gameObject : null;
        }
    }
}
