/*
 * Manages NGUI windows through a lazily created singleton. The first FM access builds the
 * instance, finds or creates the persistent "UI" object with its root, camera and HUD node,
 * registers static UI event handlers and listens for user-data cleanup. Windows are loaded from
 * prefabs under UI/Prefabs and given a panel depth from their strata. Unique windows are cached by
 * name in vFrameDict, with their path in vFramePathDict, so later loads, queries, hides and
 * destroys by name reuse them. HideAllUI and ResumeAllHideUI share vFrameShowCacheList to restore
 * exactly the frames they hid, and DestroyRoot resets the static state so the next FM access
 * rebuilds everything.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using Configs;

/** 
*@brief UI窗口管理类
*/
namespace RENNOTIA
{
    public class FrameManager
    {
        #region 成员变量定义
        //主要UI节点
        public GameObject uiMain;
        public GameObject uiRoot;
        GameObject uiCameraObj;
        public GameObject uiHUDRoot;
        public Camera uiCamera;
        public static bool isDisableTouch = false;
        /// <summary>
        /// Extra scale that LoadOldUIZoom multiplies into each new instance it loads.
        /// </summary>
        float zoomRate = 0.5795918f;

        //UI窗口容器
        Dictionary<string, GameObject> vFrameDict;
        /// <summary>
        /// Prefab path for each cached frame name; filled and emptied together with vFrameDict.
        /// </summary>
        Dictionary<string, string> vFramePathDict;
        /// <summary>
        /// True between a hide-all call and ResumeAllHideUI; stops a second hide-all from
        /// overwriting the cached list.
        /// </summary>
        bool bAllUIHide = false;
        /// <summary>
        /// Names of the frames a hide-all call deactivated, which ResumeAllHideUI reactivates.
        /// </summary>
        List<string> vFrameShowCacheList;

        //管理器实例
        static FrameManager m_FrameMgr;
        static bool bInited = false;
        public static bool Inited { get { return bInited; } set { bInited = value; } }
        /// <summary>
        /// On GE_CLEANUP_USER_DATA, schedules the destruction of every cached frame one second
        /// later.
        /// </summary>
        void OnBackToLoginUI(GameEvent ge, EventParameter ep)
        {
            DestroyAllUI();
        }
        /// <summary>
        /// Clears the static instance and the Inited flag so the next FM access builds a new
        /// manager, and removes the listener added in Initialize. The UI objects stay in the scene,
        /// and the next LoadUIRoot picks them up again.
        /// </summary>
        public void DestroyRoot()
        {
            if (this.uiMain != null)
            {
            }
            bInited = false;
            this.uiMain = null;
            m_FrameMgr = null;
            isDisableTouch = false;
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_CLEANUP_USER_DATA, this.OnBackToLoginUI);
        }

        /// <summary>
        /// FrameManager 实例
        /// </summary>
        public static FrameManager FM
        {
            get
            {
                // Inited can also be cleared through its public setter, which makes the next
                // access create a fresh instance.
                if (!bInited)
                {
                    Init();
                }

                return m_FrameMgr;
            }
        }
        #endregion

        #region 接口

        /// <summary>
        /// 初始化
        /// </summary>
        private static void Init()
        {
            // bInited and m_FrameMgr are set before Initialize runs, so any FM access made during
            // initialization returns this instance instead of starting another one.
            bInited = true;
            m_FrameMgr = new FrameManager();
            m_FrameMgr.Initialize();
        }
        private void Initialize()
        {
            // Order matters: the dictionaries must exist before any load, and the camera and HUD
            // node are added as children of uiRoot, which LoadUIRoot sets.
            InitFrameDict();
            LoadUIRoot();
            LoadUICamera();
            LoadUIHUDRoot();
            EnableUI();

            UIStaticEventRegister();

            CoreEntry.gEventMgr.AddListener(GameEvent.GE_CLEANUP_USER_DATA, this.OnBackToLoginUI);
        }
        /// <summary>
        /// 提供给GameState init后执行
        /// </summary>
        public void InitPanels()
        {
            // Preloads the fight frames as unique cached windows. The two frames loaded through
            // LoadOldUIZoom are also scaled by zoomRate, and the boss blood and DPS frames start
            // hidden.
            LoadUIWithName("PanelFightUI/JoystickBtn", FRAMESTRATA_T.FS_HIGH, true, true);
            LoadUIWithName("fightBossBlood/BossBloodFrame", FRAMESTRATA_T.FS_MEDIUM, true, false);
            LoadOldUIZoom("fightDrop/DropTextFrame", FRAMESTRATA_T.FS_SCENE, true, true);
            LoadUIWithName("fightCombo/ComboDigit", FRAMESTRATA_T.FS_MEDIUM, true, true);
            LoadUIWithName("GmFrameFight/GmBar", FRAMESTRATA_T.FS_MEDIUM, true, true);
            LoadOldUIZoom("fightDpsBar/DpsFrame", FRAMESTRATA_T.FS_MEDIUM, true, false);
            LoadUIWithName("SkillTipsMgr", FRAMESTRATA_T.FS_PARENT, true, true);
            LoadUIWithName("MonsterTips/MonsterTips", FRAMESTRATA_T.FS_SCENE, true, true);

            LoadUIWithName("PanelFightUI/PanelFightUI", FRAMESTRATA_T.FS_MEDIUM, true, true);
            LoadUIWithName("PanelFightUI/PanelZhuZhan", FRAMESTRATA_T.FS_MEDIUM, true, true);
        }
        /// <summary>
        /// 销毁所有UI元素
        /// </summary>
        public void DestroyAllUI()
        {
            // FrameManager is not a MonoBehaviour, so the coroutine runs on the log manager's
            // object.
            CoreEntry.gLogMgr.StartCoroutine(__DestroyAllUI());
        }
        /// <summary>
        /// 除特定元素外销毁所有UI元素
        /// </summary>
        /// <param name="exceptName">保留的UI名字</param>
        public void DestroyAllUIExcept(string exceptName)
        {
            CoreEntry.gLogMgr.StartCoroutine(__DestroyAllUI(exceptName));
        }
        /// <summary>
        /// 销毁UI
        /// </summary>
        IEnumerator __DestroyAllUI(string exceptName = "none")
        {
            yield return new WaitForSeconds(1f);
            // Keys are copied because DestroyUIByName removes entries from vFrameDict during the
            // loop. With the default exceptName, every cached frame is destroyed unless one is
            // literally named "none".
            List<string> keys = new List<string>();
            keys.AddRange(vFrameDict.Keys);
            foreach (var item in keys)
            {
                if (item != exceptName)
                { DestroyUIByName(item); }
            }

        }
        void UIStaticEventRegister()
        {
            TopBloodManager.StaticEventRegister();
            FlyTextManager.StaticEventRegister();
            MessageBoxImpl.StaticEventRegister();
            ChallengeStart.StaticEventRegister();
            CountDownStart.StaticEventRegister();
            BossBloodFrameImpl.StaticEventRegister();
            DpsBarFrameImpl.StaticEventRegister();
            ExitWindowImpl.StaticEventRegister();
            CountdownFrameImpl.StaticEventRegister();
            Round.StaticEventRegister();
            NanManRound.StaticEventRegister();
            GongChengKillFinish.StaticEventRegister();
            LeagueRound.StaticEventRegister();
            LeagueStart.StaticEventRegister();
            TeamBossFightInfo.StaticEventRegister();
        }
        private void InitFrameDict()
        {
            if (vFrameDict == null)
            {
                vFrameDict = new Dictionary<string, GameObject>();
            }
            if (vFramePathDict == null)
            {
                vFramePathDict = new Dictionary<string, string>();
            }
        }
        public void LoadUIRoot()
        {
            // Reuses an existing object named "UI" if the scene already has one.
            this.uiMain = GameObject.Find("UI");
            if (uiMain == null)
            {
                this.uiMain = new GameObject("UI");
                this.uiMain.transform.localPosition = new Vector3(0, 1000, 0);
            }
            // The UIRoot prefab is only instantiated when the "UI" object has no children, so an
            // existing hierarchy is reused; in that case uiRoot is taken from its first child.
            if (uiMain.transform.childCount <= 0)
            {
                GameObject objTemp = (GameObject)CoreEntry.gResLoader.Load("UI/Prefabs/UIRoot", typeof(GameObject));
                this.uiRoot = NGUITools.AddChild(this.uiMain, objTemp);
                this.uiRoot.transform.localPosition = new Vector3(0, 0, 0);
                // Puts the whole new root hierarchy on the UI layer.
                NGUITools.SetLayer(this.uiRoot, LayerMask.NameToLayer("UI"));
            }
            else
            {
                this.uiRoot = this.uiMain.transform.GetChild(0).gameObject;
            }
            
            // Keeps the UI hierarchy alive across scene loads.
            GameObject.DontDestroyOnLoad(this.uiMain);
        }
        public void LoadUICamera()
        {
            // Created once per instance as a child of uiRoot, so LoadUIRoot must run first.
            if (this.uiCameraObj == null)
            {
                GameObject objTemp = (GameObject)CoreEntry.gResLoader.Load("UI/Prefabs/UICamera", typeof(GameObject));
                this.uiCameraObj = NGUITools.AddChild(this.uiRoot, objTemp);
                this.uiCamera = this.uiCameraObj.GetComponent<Camera>();
            }
        }
        public void LoadUIHUDRoot()
        {
            if (this.uiHUDRoot == null)
            {
                // An empty child of uiRoot named HUDRoot, created once per instance.
                this.uiHUDRoot = NGUITools.AddChild(this.uiRoot);
                this.uiHUDRoot.name = "HUDRoot";
            }
        }
        /// <summary>
        /// 加载 老版UI
        /// </summary>
        /// <param name="name"> 名字</param>
        /// <param name="frameStrata"> 层级</param>
        /// <param name="unique">是否唯一的窗口，单例</param>
        /// <param name="show">是否show出该窗口</param>
        public GameObject LoadOldUIZoom(string name, FRAMESTRATA_T frameStrata, bool unique, bool show)
        {
            GameObject obj;
            // A cached frame is returned unchanged, so the zoom is applied only when a new
            // instance is created; a prefab at scale 1 ends at about 0.58.
            if (QueryFrameWithName(name, out obj))
            {
                return obj;
            }
            GameObject child = LoadUIWithName(name, frameStrata, unique, show);
            child.transform.localScale = child.transform.localScale * zoomRate;
            return child;
        }
        /// <summary>
        /// 加载一个新UI窗口,并设置层级
        /// </summary>
        /// <param name="frameStrata">层级</param>
        /// <param name="unique">是否唯一的窗口，单例</param>
        /// <param name="show">是否show出该窗口</param>
        public GameObject LoadUIWithName(string name, FRAMESTRATA_T frameStrata, bool unique = true, bool show = false)
        {
            // A frame already cached under this name is returned without any change to its strata,
            // visibility or scale.
            if (vFrameDict.ContainsKey(name))
            {
                return vFrameDict[name];
            }
            // For example, "PanelFightUI/JoystickBtn" loads "UI/Prefabs/PanelFightUI/JoystickBtn",
            // and the instance is then renamed to the name itself.
            string perfabName = "UI/Prefabs/" + name;
            LogMgr.UnityLog(("LoadUIWithName:" + perfabName));
            GameObject prefab = CoreEntry.gResLoader.Load(perfabName, 0f, string.Empty, true) as GameObject;
            if (prefab == null)
            {
                LogMgr.UnityError("Error! 找不到 prefab 文件:" + perfabName);
                return null;
            }
            // 如果立即设置为active, Awake()就会执行,在Awake时NavigationType.NewFrame是尚未设置的, 会出现各种各样的错误
            NGUITools.SetActive(prefab, false);

            //添加到父结点下
            GameObject child = NGUITools.AddChild(uiRoot, prefab);
            // NGUITools.AddChild resets the instance's scale, so the prefab's own scale is
            // restored here.
            child.transform.localScale = prefab.transform.localScale;
            //设置状态
            if (show)
            {
                NGUITools.SetActive(child, true);
            }
            child.name = name;
            // With FS_NO_DEFINED the prefab's own panel depth is kept. Otherwise the root must
            // carry a UIPanel, whose depth becomes the enum's value.
            if (frameStrata != FRAMESTRATA_T.FS_NO_DEFINED)
            {
                // 设置depth层级
                UIPanel panel = child.GetComponent<UIPanel>();
                panel.depth = (int)frameStrata;
            }
            //添加到view缓存区
            if (unique)
            {
                if (child != null && !vFrameDict.ContainsKey(name))
                {
                    vFrameDict.Add(name, child);
                    vFramePathDict.Add(name, perfabName);
                }
            }
            return child;
        }

        /// <summary>
        /// 根据GameObject 删除窗口
        /// </summary>
        public void DestroyUI(GameObject obj)
        {
            // A null object is ignored.
            if (obj != null)
            {
                NGUITools.Destroy(obj);
                return;
            }
        }
        /// <summary>
        /// 根据name 查询窗口
        /// </summary>
        public bool QueryFrameWithName(string name, out GameObject frame)
        {
            if (vFrameDict.TryGetValue(name, out frame))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 根据name 查询Prefab Path
        /// </summary>
        public bool QueryFramePathWithName(string name, out string path)
        {
            if (vFramePathDict.TryGetValue(name, out path))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 获取UI和屏幕用的缩放比
        /// </summary>
        public float QueryUIScreenScaleRatio()
        {
            // Returns the fitted UI height divided by the design height. It returns 1 when the
            // size query fails or the root lacks UIRoot or UIRootSizeAdapter; a fitted height of
            // 540 against a design height of 1080 gives 0.5.
            float res = 1f;
            int iUIWidth = 0;
            int iUIHeight = 0;
            if (QueryUIScreenSize(ref iUIWidth, ref iUIHeight) && uiRoot != null)
            {
                UIRoot comUIRoot = uiRoot.GetComponent<UIRoot>();
                UIRootSizeAdapter uiRootSizeAdapter = uiRoot.GetComponent<UIRootSizeAdapter>();
                if (comUIRoot != null && uiRootSizeAdapter != null)
                {
                    res = iUIHeight / (float)uiRootSizeAdapter.aspectRatioHeight;
                }
            }
            return res;
        }

        /// <summary>
        /// 返回实际屏幕显示的UI宽高
        /// </summary>
        public bool QueryUIScreenSize(ref int iUIWidth, ref int iUIHeight)
        {
            if (uiRoot != null)
            {
                UIRoot comUIRoot = uiRoot.GetComponent<UIRoot>();
                UIRootSizeAdapter uiRootSizeAdapter = uiRoot.GetComponent<UIRootSizeAdapter>();
                if (comUIRoot != null && uiRootSizeAdapter != null)
                {
                    // Fits the design aspect ratio inside the screen. For a 16:9 design on a
                    // 1024x768 screen, 1.78 exceeds 1.33, so the width is 1024 and the height is
                    // 1024/1.78, about 576. On a 2400x1080 screen the height stays 1080 and the
                    // width becomes about 1920. Both results are truncated to whole pixels.
                    float iUIAspectRatio = (uiRootSizeAdapter.aspectRatioWidth / (float)uiRootSizeAdapter.aspectRatioHeight);
                    float iScreenAspectRatio = (Screen.width / (float)Screen.height);

                    if (iUIAspectRatio > iScreenAspectRatio)
                    {
                        iUIWidth = Screen.width;
                        iUIHeight = (int)(Screen.width / iUIAspectRatio);
                    }
                    else
                    {
                        iUIWidth = (int)(Screen.height * iUIAspectRatio);
                        iUIHeight = Screen.height;
                    }
                    return true;
                }
            }
            return false;
        }
        public void DisableUI()
        {
            if (this.uiRoot != null)
            {
                NGUITools.SetActive(this.uiRoot, false);
            }
        }
        public void EnableUI()
        {
            if (this.uiRoot != null)
            {
                NGUITools.SetActive(this.uiRoot, true);
            }
        }
        public bool IsUIVisible()
        {
            // Needs uiRoot to be set; reflects the root's active state, which DisableUI and
            // EnableUI change.
            return uiRoot.activeInHierarchy;
        }
        public void HideAllUI()
        {
            // Only cached frames that are active themselves are hidden and recorded. Resume then
            // reactivates exactly these frames and leaves those that were already hidden alone.
            if (bAllUIHide) { return; }
            bAllUIHide = true;
            if (vFrameShowCacheList == null) { vFrameShowCacheList = new List<string>(); }
            vFrameShowCacheList.Clear();
            foreach (var item in vFrameDict)
            {
                if (item.Value.activeSelf == true)
                {
                    vFrameShowCacheList.Add(item.Key);
                    item.Value.SetActive(false);
                }
            }
        }

        public void HideAllUIExceptFrame(string frameName)
        {
            if (bAllUIHide) { return; }
            bAllUIHide = true;
            if (vFrameShowCacheList == null) { vFrameShowCacheList = new List<string>(); }
            vFrameShowCacheList.Clear();
            foreach (var item in vFrameDict)
            {
                // The frame whose name compares equal stays as it is and is not recorded, so
                // Resume does not touch it either.
                if (item.Value.activeSelf == true && item.Key.CompareTo(frameName) != 0)
                {
                    vFrameShowCacheList.Add(item.Key);
                    item.Value.SetActive(false);
                }
            }
        }

        public void ResumeAllHideUI()
        {
            // Does nothing unless a hide-all call is pending.
            if (!bAllUIHide || vFrameShowCacheList == null) { return; }
            bAllUIHide = false;
            string showFramStr = string.Empty;
            // Builds a log string with each name preceded by a comma, such as ",A,B".
            vFrameShowCacheList.ApplyAllItem((C) => { showFramStr += "," + C; });
            Debug.Log("ShowFram:" + showFramStr); 
            foreach (var item in vFrameShowCacheList)
            {
                GameObject obj = null;
                // DestroyUIByName also removes names from this list, and any name no longer in
                // vFrameDict is skipped.
                if (vFrameDict.TryGetValue(item, out obj))
                {
                    obj.SetActive(true);
                }
            }
        }

        /// <summary>
        /// 隐藏指定UI
        /// </summary>
        public void HideUIByName(string name)
        {
            GameObject gb = null;
            // Frames that were never loaded or are not cached are ignored.
            if (FrameManager.FM.QueryFrameWithName(name, out gb))
            {
                if (gb.activeSelf == true)
                {
                    LogMgr.UnityLog("hide frame: " + name);
                    gb.SetActive(false);
                }
            }
        }
        public void ShowUIByName(string name)
        {
            GameObject gb = null;
            // An unknown name is loaded on demand, shown and cached, keeping the prefab's own
            // panel depth. If the prefab is missing, the query below fails and nothing happens.
            if (!vFrameDict.ContainsKey(name))
            {
                LoadUIWithName(name, FRAMESTRATA_T.FS_NO_DEFINED, true, true);
            }

            if (FrameManager.FM.QueryFrameWithName(name, out gb))
            {
                if (gb.activeSelf == false)
                {
                    LogMgr.UnityLog("show frame: " + name);
                    gb.SetActive(true);
                }
            }
        } 

        /// <summary>
        /// 销毁指定UI
        /// </summary>
        public void DestroyUIByName(string name)
        {
            GameObject gb = null;
            // Removes the frame from every container, so a later load creates a new instance and
            // ResumeAllHideUI does not try to show it.
            if (FrameManager.FM.QueryFrameWithName(name, out gb))
            {
                DestroyUI(gb);
                vFrameDict.Remove(name);
                vFramePathDict.Remove(name);
                if (vFrameShowCacheList != null)
                {
                    vFrameShowCacheList.Remove(name);
                }
            }
        }

        /// <summary>
        /// 销毁super并reload
        /// </summary>
        public void ReloadUIByName(string name)
        {
            // The new instance always gets FS_MEDIUM depth and starts hidden, whatever settings
            // the destroyed one was loaded with.
            DestroyUIByName(name);
            LoadUIWithName(name, FRAMESTRATA_T.FS_MEDIUM, true, false);
        }
        #endregion
    }
}
