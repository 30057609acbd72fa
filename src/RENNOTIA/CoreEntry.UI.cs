namespace RENNOTIA
{
    public partial class CoreEntry
    {
        /// <summary>
        /// Opens the screens of the scene now loaded: the panel set by MainPanelMgr.gotoPanel, or
        /// the main menu when none was set.
        /// </summary>
        public static void InitUI()
        {
            MainPanelMgr.Instance.Init();
        }

        /// <summary>
        /// The first scene is the login scene: its first screen is the login panel.
        /// </summary>
        void Start()
        {
            if (m_gamePage == GAME_PAGE.LOGIN)
            {
                MainPanelMgr.gotoPanel("LoginPanel");
            }
            InitUI();
        }

        /// <summary>The scene loaded before the one now loaded.</summary>
        private string mLastLevel;

        /// <summary>
        /// Every later scene outside a fight opens its screens the same way; the screen shown
        /// before the load stays, hidden, until this scene goes (LeaveCurPanelToScene). The main
        /// city's scene, come from another scene, then tells that its loading has ended: entering
        /// the game loads it more than once (the role screen, the city's mode on the first team and
        /// on the server's enter-scene), and its mode puts up the city's roles once.
        /// </summary>
        void OnLevelWasLoaded(int level)
        {
            string lastLevel = mLastLevel;
            mLastLevel = UnityEngine.Application.loadedLevelName;
            if (!InFightScene)
            {
                MainPanelMgr.Instance.LeaveCurPanelToScene();
                InitUI();
                if (MapMgr.Instance.InMainCity && mLastLevel == "MainUI" && lastLevel != mLastLevel)
                {
                    // The main city's scene is in: its mode (PlayGroundMgr) puts up the name plates.
                    gEventMgr.TriggerEvent(GameEvent.GE_MainCity_loading_end, null);
                }
            }
        }
    }
}
