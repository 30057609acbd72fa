/*
 * Runs the stage-selection panel, which shows one page per unlocked chapter for the current stage
 * type (COMMON or CREAM) held in the static m_stageType. Static entry points set that type and a
 * pending jump map ID before the panel is shown. Each enable calls RefreshData, which resets the
 * child widgets and starts two coroutines. loadChapters rebuilds the chapter pages in the grid.
 * adjustScroll then chooses the page to centre, in this order: the jump target, the newest map,
 * the chapter remembered for the type, or the highest chapter. It also sets the highlighted map.
 * Page changes update the chapter title and the chapter box panel, and s_lastChapterIndex keeps
 * the last chapter for each type between openings.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using RENNOTIA;
using Configs;
namespace RENNOTIA
{

    public class PanelChooseStage : PanelBase
    {
        public UIScrollView m_scrollView;
        public DialogStageDetail m_dialogStageDetail;
        public GameObject m_cloud;
        public UILabel m_chapterName;
        public UILabel m_chapterNamePre;
        public UICenterOnChild m_UICenterOnChild;
        public GameObject m_newStagePoint;
        /// <summary>
        /// Lets resetNewStageAnim move the highlight and centre a page only once per RefreshData,
        /// which clears this flag.
        /// </summary>
        private bool isResetNewStageAnim;

        public UIToggle m_normalToggle;
        public UIToggle m_creamToggle;

        /// <summary>
        /// A pending map to jump to; -1 means none. adjustScroll consumes it, and OnDisable clears
        /// it.
        /// </summary>
        public static int s_jumpToMapID = -1;
        /// <summary>
        /// The map whose stage shows the highlight point. StageCtrl compares its own map ID with
        /// this value, and -1 means no highlight.
        /// </summary>
        public static int s_lightPointMapID = -1;

        private int m_curChapterIndex = -1;
        
        public ChapterBoxPanel m_ChapterBoxPanel;

        /// <summary>
        /// Maps a chapter index to its ChapterCtrl. adjustScroll uses it to check that a jump
        /// target's chapter and section were actually built.
        /// </summary>
        private Dictionary<int, ChapterCtrl> m_chapterDict = new Dictionary<int, ChapterCtrl>();
        public GameObject mReturnBtn;
        public GameObject m_NewChapterEffect;

        /// <summary>
        /// Set by CheckNewMapOpen when the passed map was the last section of its chapter, and used
        /// up by the next OnEnable so the new-chapter effect plays only once.
        /// </summary>
        private static bool showNewChapter = false;
        private StageCtrl lastLightStage=null;

        /// <summary>
        /// Overwritten on every resetNewStageAnim call with the latest chapter and stage indices.
        /// </summary>
        private int m_lastChapterIndex = 0;
        private int m_lastStageIndex = 0;

        private Configs.MapDesc mCurSelMapDesc = null;
        private Configs.MapDescNum mCurSelMapDescNum = null;


        /// <summary>
        /// Keyed by the function-system value of each type. -1 means no chapter is remembered,
        /// which sends adjustScroll to its later fallbacks.
        /// </summary>
        public static  Dictionary<int, int> s_lastChapterIndex = new Dictionary<int, int> { {(int)Configs.MapDesc.FunctionSystemEnum.COMMON,-1}, { (int)Configs.MapDesc.FunctionSystemEnum.CREAM, -1 } };

        private UIGrid m_grid = null;

        public static string chapterPrefabPath = "UI/Prefabs/StagePanel/chapter";

        /// <summary>
        /// Pooled chapter objects are parked at this far-off position after being released in
        /// DestroyAllChapter.
        /// </summary>
        public static Vector3 unuseCardItemPos = new Vector3(10000f, 10000f, 0f);

        private static int newStageIndex = 0;

        /// <summary>
        /// The panel is shown even when ReadyToMapID refuses a CREAM map. In that case the earlier
        /// type and jump ID stay as they were.
        /// </summary>
        public static void JumpToMapID(int mapID)
        {
            ReadyToMapID(mapID);
            MainPanelMgr.Instance.ShowPanel("PanelChooseStage");
        }
        //据点ID跳转关卡
        public static void ReadyToMapID(int mapID)
        {
            // For a CREAM map, access requires checkFBPass(1, 1, 1). On failure a tip is shown and
            // the method returns before the jump or the type is changed.
            MapDesc map = CsvLoader.GetRecordMapDesc(mapID);
            //检查据点
            if (map.functionSystem == (int)MapDesc.FunctionSystemEnum.CREAM)
            {
                if (checkFBPass(1, 1, 1))
                {
                    m_stageType = MapDesc.FunctionSystemEnum.CREAM;
                }
                else
                {
                    Tips.SetTipsText(Localization.Get("gq_creamChapter1Condition"), "OnBtnJingYing");
                    return;
                }
            }
            s_jumpToMapID = mapID;
            // This sets the type from the map's own system in every path that gets this far,
            // replacing the CREAM assignment above.
            m_stageType = (MapDesc.FunctionSystemEnum)map.functionSystem;
        }
      
        /// <summary>
        /// Unlike ReadyToMapID, a failed CREAM check here falls back to COMMON without showing a
        /// tip.
        /// </summary>
        public static void ShowPanelChooseStage(bool isCream = false)
        {
            if (isCream)
            {
                if (checkFBPass(1, 1, 1))
                {
                    m_stageType = MapDesc.FunctionSystemEnum.CREAM;
                }
                else
                {
                    m_stageType = MapDesc.FunctionSystemEnum.COMMON;
                }
            }
            else
            {
                m_stageType = MapDesc.FunctionSystemEnum.COMMON;
            }
            MainPanelMgr.Instance.ShowPanel("PanelChooseStage");
        }
        
        public override string getPanelName()
        {
            return "闯关";
        }

        /// <summary>
        /// Only COMMON and CREAM maps are handled. The next section is looked up in the passed
        /// map's chapter using the panel's current StageType. When there is none, the passed map
        /// ended its chapter, so the first map of the next chapter is prepared as a jump. The
        /// new-chapter effect is suppressed when that map reports chapter 1, or when its first
        /// prerequisite is passed but the role's level is still below mapLevel. For example, level
        /// 20 against a mapLevel of 25 still queues the jump but shows no effect.
        /// </summary>
        public static void CheckNewMapOpen(int passMapID)
        {
            MapDesc passMap = CsvLoader.GetRecordMapDesc(passMapID);
            if (passMap.functionSystem != (int)MapDesc.FunctionSystemEnum.COMMON && passMap.functionSystem != (int)MapDesc.FunctionSystemEnum.CREAM)
            {
                return;
            }
            MapDesc nextMap = ChapterCtrl.findMapDesc(passMap.clientChapter, passMap.section + 1, (int)StageType);
            if (nextMap == null)
            {
                showNewChapter = true;
                MapDesc nextChapterMap = ChapterCtrl.findMapDesc(passMap.clientChapter + 1, 1, (int)StageType);
                if (nextChapterMap.clientChapter == 1)
                {
                    showNewChapter = false;
                }
                if (FbPassMgr.Instance.IsPass(nextChapterMap.frontId1) && MainRole.Instance.level < nextChapterMap.mapLevel)
                {
                    showNewChapter = false;
                }
                ReadyToMapID(nextChapterMap.iD);
            }
        }

        /// <summary>
        /// Records the indices on every call. Only the first call after RefreshData turns off the
        /// previous stage's highlight and turns on this one. It also centres on chapterIndex only
        /// when no chapter is remembered for the type and more than 0.5 s have passed since
        /// adjustScroll's own jump. For example, a jump at t=2.0 followed by a call at t=2.3 does
        /// not recentre.
        /// </summary>
        public void resetNewStageAnim(GameObject go, int chapterIndex, int stageIndex)
        {
            m_lastChapterIndex = chapterIndex;
            m_lastStageIndex = stageIndex;
            if (!isResetNewStageAnim)
            {
                StageCtrl stage = go.GetComponent<StageCtrl>();
                if (lastLightStage != null)
                {
                    lastLightStage.lightPoint.SetActive(false);
                }
                stage.lightPoint.SetActive(true);
                lastLightStage = stage;
                isResetNewStageAnim = true;
                if (getCurChapterIndex() < 0 && Time.time - lastJunpTime > 0.5f)
                {
                    m_UICenterOnChild.gotoPage(chapterIndex);
                }
            }
        }

        public Configs.MapDesc CurSelMapDesc
        {
            get { return mCurSelMapDesc; }
            set { mCurSelMapDesc = value; }
        }

        public Configs.MapDescNum CurSelMapDescNum
        {
            get { return mCurSelMapDescNum; }
            set { mCurSelMapDescNum = value; }
        }

        /// <summary>
        /// Registered once, in Awake, so onPageChangeEvent runs on every page switch however often
        /// the panel is re-enabled.
        /// </summary>
        private void Awake()
        {
            m_UICenterOnChild.regPageChangeEvent(new UICenterOnChild.PageChangeEvent(onPageChangeEvent));
        }

        // Use this for initialization
        void Start()
        {

        }

        /// <summary>
        /// The panel is rebuilt on every enable. The new-chapter effect is delayed by 1 s, and the
        /// flag is then cleared so the effect plays only once.
        /// </summary>
        private void OnEnable()
        {
            
            RefreshData();
            if (showNewChapter)
            {
                Invoke("DelayShowNew", 1f);
            }
            else
            {
                m_NewChapterEffect.SetActive(false);
            }
            showNewChapter = false;
        }

        /// <summary>
        /// Clears the static jump and highlight IDs so that a later opening does not reuse them.
        /// </summary>
        private void OnDisable()
        {
            s_lightPointMapID = -1;
            s_jumpToMapID = -1;
        }

        private void DelayShowNew()
        {
            CoreEntry.gAudioMgr.PlayUISound(100045);
            m_NewChapterEffect.SetActive(true);
        }

        public override void Show(bool enable)
        {
            base.Show(enable);
        }

        public override void Hide(bool disable)
        {
            base.Hide(disable);
        }

        

        /// <summary>
        /// Turning m_cloud off and then on runs its disable and enable cycle on each page change.
        /// The title, m_curChapterIndex and the box panel change only when the chapter exists and
        /// the role's level has reached its mapLevel; otherwise they keep their previous values.
        /// </summary>
        private void onPageChangeEvent(int pageIndex)
        {
            m_cloud.SetActive(false);
            m_cloud.SetActive(true);
            MapDesc curMapDesc = ChapterCtrl.findMapDesc(pageIndex, 1, (int)StageType);
            if (this.m_chapterName == null || curMapDesc == null)
            {
                return;
            }
            if (MainRole.Instance.level < curMapDesc.mapLevel)
            {
                return;
            }
            
            string chapterStr = NumGetString.NumGetStr(pageIndex);
            m_chapterNamePre.text = "第" + chapterStr + "章";
            m_chapterName.text = curMapDesc.chapterName;
            m_curChapterIndex = pageIndex;
            m_ChapterBoxPanel.InitBoxPanel(curMapDesc);
        }

        public override void Init()
        {
            base.Init();

        }

        /// <summary>
        /// An existing UIWrapContent is replaced by a fresh one with itemSize taken from the grid's
        /// cellWidth. A pending jump into CREAM that fails the check falls back to COMMON and
        /// resets the normal toggle 0.1 s later.
        /// </summary>
        public void RefreshData()
        {
            m_grid = this.m_UICenterOnChild.GetComponent<UIGrid>();



            //清除wrap控件
            var wc = m_grid.gameObject.GetComponent<UIWrapContent>();
            if (null != wc)
            {
                GameObject.Destroy(wc);
                wc = m_grid.gameObject.AddComponent<UIWrapContent>();
                wc.itemSize = (int)m_grid.cellWidth;
            }



            m_dialogStageDetail.gameObject.SetActive(false);
            m_dialogStageDetail.m_SweepPanel.gameObject.SetActive(false);
            isResetNewStageAnim = false;
            NGUITools.SetChild(gameObject, m_newStagePoint);//将相关节点放到此界面上
            m_newStagePoint.SetActive(false);

            if (s_jumpToMapID > 0)
            {
                MapDesc map = Configs.CsvLoader.GetRecordMapDesc(s_jumpToMapID);
                m_stageType = (MapDesc.FunctionSystemEnum)map.functionSystem;
                //检查据点
                if (m_stageType == MapDesc.FunctionSystemEnum.CREAM)
                {
                    if (checkFBPass(1, 1, 1))
                    {
                        m_stageType = MapDesc.FunctionSystemEnum.CREAM;
                    }
                    else
                    {
                        Tips.SetTipsText(Localization.Get("gq_creamChapter1Condition"), "OnBtnJingYing");
                        m_stageType = MapDesc.FunctionSystemEnum.COMMON;
                        this.Invoke("delaySetNormalChecked", 0.1f);
                    }
                }
            }
            // StartCoroutine runs loadChapters up to its first yield at once, so every chapter
            // exists before adjustScroll finishes its 0.05 s wait.
            StartCoroutine(loadChapters());
            m_cloud.SetActive(false);
            StartCoroutine(adjustScroll());
            
        }
        /// <summary>
        /// Each chapter clears its children under the scroll view, is deactivated, is returned to
        /// the UI pool and is moved off screen. The list, the dictionary and the grid are then
        /// emptied, so a rebuild starts from nothing.
        /// </summary>
        private void DestroyAllChapter()
        {
            foreach(GameObject item in m_chapterList)
            {
                if(item != null)
                {
                    ChapterCtrl chapter= item.GetComponent<ChapterCtrl>();
                    chapter.destroyAllChild(m_scrollView.gameObject);
                    item.SetActive(false);
                    CoreEntry.gUIPoolMgr.Destroy(item);
                    item.transform.localPosition = unuseCardItemPos;
                }
            }
            m_chapterList.Clear();
            m_chapterDict.Clear();
            m_grid.DestroyAll();
        }
        
        /// <summary>
        /// Chapter objects in load order; DestroyAllChapter walks this list to release them.
        /// </summary>
        private List<GameObject> m_chapterList = new List<GameObject>();

        /// <summary>
        /// Scans chapters 1 to 99 and stops at the first chapter whose first section is missing or
        /// belongs to another system. It also stops when that section is unpassed and its
        /// prerequisites fail: frontId1 not passed, the level below mapLevel, or frontId2 not
        /// passed. The pages built are therefore always a contiguous run starting at chapter 1. For
        /// example, if chapter 4's first map is unpassed and needs level 35 while the role is level
        /// 30, only chapters 1 to 3 are built.
        /// </summary>
        IEnumerator loadChapters()
        {
            DestroyAllChapter();
            int chapterCount = 0;
            int curChapter = getJumpToIndex();
            for (int chapterIndex = 1; chapterIndex < 100; chapterIndex++)
            {
                MapDesc map = ChapterCtrl.findMapDesc(chapterIndex, 1, (int)m_stageType);
                if (map == null)
                {
                    map = ChapterCtrl.findMapDesc(chapterIndex, 1, (int)m_stageType);
                    break;
                }
                if (map.functionSystem != (int)m_stageType)
                {
                    break;
                }
                var passData = FbPassMgr.Instance.GetPassData(map.iD);
                if (passData == null)
                {
                    if (map.frontId1 > 0)
                    {
                        PassData data = FbPassMgr.Instance.GetPassData(map.frontId1);
                        if (data == null)
                        {
                            break;
                        }
                        if (MainRole.Instance.level < map.mapLevel)
                        {
                            break;
                        }
                    }
                    if (map.frontId2 > 0)
                    {
                        PassData data = FbPassMgr.Instance.GetPassData(map.frontId2);
                        if (data == null)
                        {
                            break;
                        }
                    }
                }
                
                GameObject chapterPrefab = CoreEntry.gUIPoolMgr.Instantiate(chapterPrefabPath,null);
                chapterPrefab.SetActive(false);
                NGUITools.SetChild(m_grid.gameObject, chapterPrefab);
                chapterPrefab.SetActive(true);
                m_chapterList.Add(chapterPrefab);
                ChapterCtrl script = chapterPrefab.GetComponent<ChapterCtrl>();
                
                script.ChapterIndex = chapterIndex;
                // LoadIndex is the distance from the target chapter plus one. With curChapter 5,
                // chapter 5 gets 1 and chapter 3 gets 3.
                script.LoadIndex = System.Math.Abs(curChapter - chapterIndex) + 1;
                
                m_grid.AddChild(chapterPrefab.transform);        
                chapterCount++;
                m_chapterDict[chapterIndex] = script;
            }
            // Reposition runs once, after all children are added. The yield then ends the
            // coroutine at the end of the frame.
            m_grid.Reposition();
            yield return new WaitForEndOfFrame();
        }

        public void refreshLightPoint()
        {
            foreach(ChapterCtrl chapter in m_chapterDict.Values)
            {
                chapter.refreshLightPoint();
            }

        }

        /// <summary>
        /// Indexed by the current type. Only the COMMON and CREAM keys exist, so m_stageType must
        /// hold one of those two values.
        /// </summary>
        public static int getCurChapterIndex()
        {
            return s_lastChapterIndex[(int)m_stageType];
        }
        public static void setCurChapterIndex(int index)
        {
            s_lastChapterIndex[(int)m_stageType]= index;
        }
        //解锁新章节
        //stageIndex-据点
        public static void onOpenNewChapter(int stageIndex)
        {
            newStageIndex = stageIndex;
        }
        /// <summary>
        /// Returns the pending jump map's chapter when there is one; otherwise it returns the
        /// highest chapter FbPassMgr reports for the type.
        /// </summary>
        public int getJumpToIndex()
        {
            if (s_jumpToMapID > 0)
            {
                MapDesc map = Configs.CsvLoader.GetRecordMapDesc(s_jumpToMapID);
                return map.clientChapter;
            }
            else
            {
                return FbPassMgr.Instance.getMaxChater((int)m_stageType);
            }
            
        }

        /// <summary>
        /// Set when adjustScroll centres on a jump target. resetNewStageAnim compares against it to
        /// avoid recentring within 0.5 s.
        /// </summary>
        private float lastJunpTime = 0;
        /// <summary>
        /// Waits 0.05 s so loadChapters has built the pages, shows the top bar, and sets the toggle
        /// that matches the type. A jump target is consumed and checked again against the CREAM
        /// condition. It is centred, and onPageChangeEvent is called directly so the title updates
        /// even if the centre control raises no event. When sourceWindow.jinjiJumpID is set, the
        /// stage detail opens 0.5 s later and the ID is reset.
        /// </summary>
        IEnumerator adjustScroll()
        {
            yield return new WaitForSeconds(0.05f); 
            m_CommonTopBar = (CommonTopBar)MainPanelMgr.Instance.ShowDialog("CommonTopBar", false, 450);
            int maxChapter = FbPassMgr.Instance.getMaxChater((int)m_stageType);
            if (m_stageType == (int)MapDesc.FunctionSystemEnum.COMMON)
            {
                m_normalToggle.value = true;
            }
            else
            {
                m_creamToggle.value = true;
            }
            int newMapID = FbPassMgr.Instance.getNewMap((int)StageType);
            if (s_jumpToMapID > 0)
            {
                s_lightPointMapID = s_jumpToMapID;
                MapDesc map = Configs.CsvLoader.GetRecordMapDesc(s_jumpToMapID);

                s_jumpToMapID = -1;
                m_stageType = (MapDesc.FunctionSystemEnum)map.functionSystem;
                //检查据点
                if (m_stageType == MapDesc.FunctionSystemEnum.CREAM)
                {
                    if (checkFBPass(1, 1, 1))
                    {
                        m_stageType = MapDesc.FunctionSystemEnum.CREAM;
                    }
                    else
                    {
                        Tips.SetTipsText(Localization.Get("gq_creamChapter1Condition"), "OnBtnJingYing");
                        m_stageType = MapDesc.FunctionSystemEnum.COMMON;
                        this.Invoke("delaySetNormalChecked", 0.1f);
                        // Leaving here skips the highlight refresh and the guide message at the
                        // end.
                        yield break;
                    }
                }
                lastJunpTime = Time.time;
                m_UICenterOnChild.gotoPage(map.clientChapter);
                onPageChangeEvent(map.clientChapter);
                if (m_chapterDict.ContainsKey(map.clientChapter))
                {
                    if(m_chapterDict[map.clientChapter].StageDict.ContainsKey(map.section))
                    {
                        GameObject compoent = m_chapterDict[map.clientChapter].StageDict[map.section].gameObject;
                        // Highlights the jump target only when its section exists in the built
                        // chapter.
                        s_lightPointMapID = map.iD;
                        m_newStagePoint.SetActive(false);
                    }
                    else
                    {
                        LogMgr.UnityError(map.name + "没有对应的据点" + map.section);
                    }
                    if (sourceWindow.jinjiJumpID > 0)
                    {
                        StartCoroutine(delatyshowStageDetail(map));
                        sourceWindow.jinjiJumpID = -1;
                    }
                }
                else
                {
                    LogMgr.UnityError(map.name + "没有对应的章节" + map.clientChapter);
                }
            }
            else if (newMapID > 0)
            {
                s_lightPointMapID = newMapID;
                MapDesc map = Configs.CsvLoader.GetRecordMapDesc(newMapID);
                m_UICenterOnChild.gotoPage(map.clientChapter);
                onPageChangeEvent(map.clientChapter);
            }
            else if (getCurChapterIndex() > 0)
            {
                m_UICenterOnChild.gotoPage(getCurChapterIndex());
                onPageChangeEvent(getCurChapterIndex());
            }
            else
            {
                m_UICenterOnChild.gotoPage(maxChapter);
                onPageChangeEvent(maxChapter);
            }
            
            // Every chapter re-reads s_lightPointMapID after it has been chosen above.
            refreshLightPoint();
            // The guide delay grows with the chapter count: 4 chapters wait 1.2 s.
            Invoke("onFinishToGuide", maxChapter * 0.3f);
        }
        

        /// <summary>
        /// Shared by every static method and every instance, so it keeps its value across openings
        /// of the panel.
        /// </summary>
        private static Configs.MapDesc.FunctionSystemEnum m_stageType = Configs.MapDesc.FunctionSystemEnum.COMMON;
        public static Configs.MapDesc.FunctionSystemEnum StageType
        {
            get { return PanelChooseStage.m_stageType; }
            set { PanelChooseStage.m_stageType = value; }
        }
        /// <summary>
        /// Does nothing when COMMON is already active; otherwise it rebuilds the pages for COMMON.
        /// </summary>
        public void OnBtnNormal()
        {
            if (m_stageType == Configs.MapDesc.FunctionSystemEnum.COMMON)
            {
                return;
            }
            m_stageType = Configs.MapDesc.FunctionSystemEnum.COMMON;
            RefreshData();
        }
        /// <summary>
        /// When the CREAM check fails, a tip is shown, the type stays unchanged, and the normal
        /// toggle is set back 0.1 s later.
        /// </summary>
        public void OnBtnJingYing()
        {
            if (m_stageType == Configs.MapDesc.FunctionSystemEnum.CREAM)
            {
                return;
            }
            if (checkFBPass(1, 1, 1))
            {
                m_stageType = Configs.MapDesc.FunctionSystemEnum.CREAM;
            }
            else
            {
                Tips.SetTipsText(Localization.Get("gq_creamChapter1Condition"), "OnBtnJingYing");
                this.Invoke("delaySetNormalChecked", 0.1f);
                return;
            }
            RefreshData();
        }

        private void delaySetNormalChecked()
        {
            m_normalToggle.value = true;
        }

        /// <summary>
        /// Returns true when the map is passed. It also returns true when the map is unpassed but
        /// each prerequisite is either passed or 0. For example, frontId1 = 0 with frontId2 passed
        /// gives true, while an unpassed frontId1 gives false.
        /// </summary>
        public static bool checkFBPass(int chapter, int section, int type)
        {
            Configs.MapDesc map = ChapterCtrl.findMapDesc(chapter, section, type);
            PassData data = FbPassMgr.Instance.GetPassData(map.iD);
            if (data == null)
            {
                PassData data1 = FbPassMgr.Instance.GetPassData(map.frontId1);
                PassData data2 = FbPassMgr.Instance.GetPassData(map.frontId2);
                if (data1 != null || map.frontId1 == 0)
                {
                    if (data2 != null || map.frontId2 == 0)
                    {
                        return true;
                    }
                }
                return false;
            }
            return true;
        }

        private CommonTopBar m_CommonTopBar;
        /// <summary>
        /// Moves the new-stage point back under the panel and releases the chapters before leaving.
        /// It goes to the main UI when there is no previous panel or when returning fails.
        /// </summary>
        public void OnReturnButton()
        {

            LogMgr.UnityLog("-----------------------------OnReturnButton--------------------------");
            NGUITools.SetChild(this.gameObject, m_newStagePoint);//将相关节点放到此界面上
            m_newStagePoint.SetActive(false);
            DestroyAllChapter();
            if (MainPanelMgr.Instance.GetPrePanelName() == null)
            {
                MainPanelMgr.Instance.ShowPanel("PanelMainUI");
                return;
            }
            if (!PanelMgr.ReturnPrePanel(true))
            {
                PanelMgr.ShowPanel("PanelMainUI");
            }
        }
        public void onBtnReturn()
        {
            LogMgr.UnityLog("返回按钮:");
            MainPanelMgr.Instance.ReturnPrePanel(true);
        }
        /// <summary>
        /// Routes every return made through the panel manager into the same cleanup.
        /// </summary>
        public override void OnReturnPrePanel(bool hasEffect)
        {
            OnReturnButton();
        }
        //战斗结束后，处理显示框
        public IEnumerator delatyshowStageDetail(MapDesc map)
        {
            yield return new WaitForSeconds(0.5f);
            this.ShowStageDetail(map);
           
        }
        /// <summary>
        /// Stores the selected map and its numeric record before activating the dialog. It also
        /// remembers the current chapter, which adjustScroll later returns to through
        /// getCurChapterIndex.
        /// </summary>
        public void ShowStageDetail(MapDesc map)
        {
            CurSelMapDesc = map;
            CurSelMapDescNum = Configs.CsvLoader.GetRecordMapDescNum(map.iD);
            m_dialogStageDetail.gameObject.SetActive(true);
            setCurChapterIndex(m_curChapterIndex);
            Invoke("onFinishToGuide", 0.6f);
        }
        public void OnScrollGoToPrePage()
        {
        }

        public void OnScrollGoToNextPage(object index)
        {
        }

        /// <summary>
        /// At chapter 1 or below a tip is shown, but the page move is still requested.
        /// </summary>
        public void GoToPrePage()
        {
            if (m_UICenterOnChild.CurCenterObjIndex <= 1)
            {
                Tips.SetTipsText("已经到达第一章", "OnScrollGoToPrePage");
            }
            m_UICenterOnChild.gotoPrePage();
        }

        /// <summary>
        /// Shows a tip when past the highest chapter, or when the next chapter's first prerequisite
        /// is passed but the level is too low. For example, level 18 against a mapLevel of 20 shows
        /// the level-20 tip. The page move is requested either way.
        /// </summary>
        public void GoToNextPage(object index)
        {
            if (m_UICenterOnChild.CurCenterObjIndex > FbPassMgr.Instance.getMaxChater((int)m_stageType))
            {
                Tips.SetTipsText("新章节未开启", "OnScrollGoToPrePage");
            }
            MapDesc curMap = ChapterCtrl.findMapDesc(m_UICenterOnChild.CurCenterObjIndex + 1, 1, (int)m_stageType);
            if (curMap != null && FbPassMgr.Instance.IsPass(curMap.frontId1) && MainRole.Instance.level<curMap.mapLevel)
            {
                Tips.SetTipsText(string.Format("下一章节需要主公{0}级开启",curMap.mapLevel), "OnScrollGoToPrePage");
            }
            m_UICenterOnChild.gotoNextPage();
        }


        private void onEnableTweenFinished()
        {
        }

        /// <summary>
        /// Tells the guide manager that this panel is ready; the call is scheduled with Invoke
        /// after the page or the detail dialog is shown.
        /// </summary>
        private void onFinishToGuide()
        {
            GuidDataMgr.SendMsgToGuideMgr("PanelChooseStage");
        }
    }


}
