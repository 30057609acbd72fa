/*
 * Drives a tabbed activity screen with two levels. The top row has one category tab per distinct
 * tabsType in the OperationalSort table. Beneath it is a scrollable list of activity toggles for
 * the chosen category, and each toggle loads and shows its own panel the first time it is checked.
 * Opening through Show sends a batch of server info requests, builds the tabs, shows the shared
 * top bar and subscribes to the hint-refresh event; closing through Hide hides every loaded
 * activity panel and unsubscribes, with IsShow keeping the two paired. The same level, open-day,
 * unified-activity and per-className filter is applied to table rows in three places:
 * HasSubTabsType decides which tabs exist, InitSubTabsType decides which toggles appear, and
 * setTabsHintSprite decides which rows feed a tab's red dot. Toggles are pooled in m_ToggleList by
 * className and reused across tab switches, so GetToggle and the hint refresh also see toggles
 * from earlier tabs.
 */
using Configs;
using System.Collections.Generic;
using UnityEngine;

namespace RENNOTIA
{
    public class OperationalActivityPanel : PanelBase
    {
        /// <summary>
        /// Grid holding the activity toggles for the current category; its onReposition is hooked
        /// in Start so each relayout resets the scroll view.
        /// </summary>
        public UIGrid m_GridToggle;
        /// <summary>
        /// Pool of activity toggles, one per className ever shown. Entries are only added, never
        /// removed, so switching categories hides and reuses them instead of destroying them.
        /// </summary>
        public List<OperationalActivityToggle> m_ToggleList = new List<OperationalActivityToggle>();
        public UIScrollView m_ScrollViewToggle;

        /// <summary>
        /// Grid for the category tabs; InitTabsType destroys and rebuilds its children on each
        /// open.
        /// </summary>
        public UIGrid m_GridtabsTypeToggle;
        /// <summary>
        /// Tab components created by the last InitTabsType call, in ascending tabsType order;
        /// cleared together with the grid children.
        /// </summary>
        public List<OperationalActivityTabsTypeToggle> m_ToggleTabsTypeList = new List<OperationalActivityTabsTypeToggle>();

        /// <summary>
        /// Rows that passed the filter for the currently selected category, sorted by sortIndex;
        /// replaced with a new list on every InitSubTabsType call.
        /// </summary>
        public List<OperationalSort> m_ArrMappingClassName;

        /// <summary>
        /// Tracks whether the panel is in its shown state, so the open and close work, including
        /// the event subscribe and unsubscribe, runs once per transition even if Show or Hide is
        /// called repeatedly.
        /// </summary>
        private bool IsShow = false;

        /// <summary>
        /// Set from ShowDialog in OnEnableShow and hidden again in OnReturnPrePanel.
        /// </summary>
        private CommonTopBar m_CommonTopBar;
        // Use this for initialization
        private void Start()
        {
            // Each time the grid lays out its children the scroll view snaps back to its start, so
            // a shorter or longer toggle list never leaves the view scrolled past its content.
            m_GridToggle.onReposition = OnGridReposition;
        }

        private void OnGridReposition()
        {
            // Reached through the grid's onReposition, which InitSubTabsType triggers by setting
            // repositionNow after filling the list.
            m_ScrollViewToggle.ResetPosition();
        }

        public override void Init()
        {
            base.Init();
        }

        public override void Show(bool enable)
        {
            // The enable argument is not read; the base always receives true, and SetRendereActive
            // follows with the same state.
            base.Show(true);
            SetRendereActive(true);
            // Only the first Show after a Hide runs the open sequence; a second Show while already
            // shown just re-enables rendering.
            if (IsShow==false)
            {
                IsShow = true;
                OnEnableShow();
            }
        }

        public override void Hide(bool disable)
        {
            // Mirrors Show: the base always receives false, and the close sequence runs only when
            // the panel was marked shown.
            base.Hide(false);
            SetRendereActive(false);
            
            if (IsShow)
            {
                IsShow = false;
                OnDisableShow();
            }
        }

        void OnDisableShow()
        {
            // Hides every activity panel a toggle has loaded, including toggles from categories
            // not currently selected; the panels stay instantiated and are reused on the next
            // open.
            for (int i = 0; i < m_ToggleList.Count; i++)
            {
                if (m_ToggleList[i].m_Class != null)
                {
                    m_ToggleList[i].m_Class.Hide();
                }
            }
            // Unsubscribes the same handler OnEnableShow subscribes, so while shown there is
            // exactly one subscription.
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_REFSH_OPERATIONAL_HINTSPRITE, RefeshHint);

        }

        private void OnEnableShow()
        {
            // Start is called directly so the grid reposition callback is bound even when the open
            // sequence runs before Unity has called Start; assigning the delegate twice just
            // overwrites it.
            this.Start();

            
            // Tabs are built before the requests below are sent, so the first list uses whatever
            // data the managers already hold; the red dots are recomputed when the hint-refresh
            // event reaches RefeshHint.
            this.OnShowFinish();
            // A fresh batch of info requests is sent on every open, not only the first.
            NetLogicGame.Instance.sendReqFeastInfo();

            // The Baowu activity info is requested only while that activity is open, the same
            // condition the filters apply to m_BaowuSuitPanel.
            if (BaowuOperatingActivityMgr.Instance.GetOpenActive())
            {
                NetLogicGame.Instance.sendGetBaoWuHdInfo();
            }
            NetLogicGame.Instance.sendReqRechargeList();

            NetLogicGame.Instance.sendSingleRechargeInfo();
            NetLogicGame.Instance.sendPowerRank();

            NetLogicGame.Instance.SendReqJieRiLogin();    //节日登录
            NetLogicGame.Instance.SendReqJieRiItem();     //节日折扣
            NetLogicGame.Instance.SendReqJieRiTask();     //节日任务
            NetLogicGame.Instance.SendReqJieRiRecharge(); //节日充值

            NetLogicGame.Instance.SendReqTongYongItem();  //限时优惠
            NetLogicGame.Instance.SendReqTongYongTask();  //临期任务
            NetLogicGame.Instance.SendReqTongYongLogin(); //每日登录
            NetLogicGame.Instance.SendReqDailyRechargeInfo();//每日累充

            // The shared top bar is shown as a dialog on each open; OnReturnPrePanel hides it
            // again.
            m_CommonTopBar = MainPanelMgr.Instance.ShowDialog("CommonTopBar", true, 0) as CommonTopBar;

            // Undone in OnDisableShow; because both sides sit behind IsShow, repeated Show calls
            // do not stack handlers.
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_REFSH_OPERATIONAL_HINTSPRITE, RefeshHint);

        }
        /// <summary>
        /// Matches the handler signature gEventMgr expects; the event data is ignored and every red
        /// dot is recomputed.
        /// </summary>
        public void RefeshHint(GameEvent ge, EventParameter paramter)
        {
            UpdateHintSprite();
        }
        /// <summary>
        /// 获取一个按钮
        /// </summary>
        OperationalActivityToggle GetToggle(string name)
        {
            // Linear search by m_MapingClassName over the whole pool, hidden toggles included.
            // Returns null when no toggle for that className has been created yet, which lets
            // UpdateHintSprite skip activities never shown.
            if (m_ToggleList == null) return null;

            for (int i = 0; i < m_ToggleList.Count; i++ )
            {
                OperationalActivityToggle item = m_ToggleList[i];
                if (item.m_MapingClassName.Equals(name)) return item;
            }
             
            return null;
        }

        /// <summary>
        /// Comparison for List.Sort giving ascending sortIndex: rows with sortIndex 3 and 7 yield
        /// -4, so 3 comes first. List.Sort is not stable, so rows sharing a sortIndex may come out
        /// in either order.
        /// </summary>
        public static int sortIndex(OperationalSort t1, OperationalSort t2)
        {
            return t1.sortIndex - t2.sortIndex;
        }


        private void OnShowFinish()
        {
            InitTabsType();
            // Invoke finds the method by its string name and calls it 0.01 seconds later, after
            // the tabs built above exist; the string must stay in step with the method name.
            Invoke("SendMsgGuideMsg", 0.01f);
        }
        
        public void SendMsgGuideMsg()
        {

            // The panel name identifies this panel to the guide manager.
            GuidDataMgr.SendMsgToGuideMgr("OperationalActivityPanel");
        }

        public void InitTabsType()
        {
            // Holds one representative row per distinct tabsType, the first one met in table
            // order; its tabsName becomes the tab label.
            List<OperationalSort> cfgs = new List<OperationalSort>();
            //构建Toggle分类
            CsvTable csvSort = CsvMgr.Instance.getTable("OperationalSort");
            // When the table is missing cfgs stays empty, and the DestroyAll below clears the old
            // tabs with none rebuilt.
            if (csvSort != null)
            {
                for (int i = 0, icount = csvSort.mList.Count; i < icount; i++)
                {
                    OperationalSort cfg = csvSort.mList[i] as OperationalSort;
                    // A row whose tabsType already has a representative is dropped, so later rows
                    // of that type cannot change the tab name.
                    if (cfgs.Find(s => s.tabsType == cfg.tabsType) == null)
                    {
                        cfgs.Add(cfg);
                    }
                }
            }

            // Bubble sort by tabsType ascending; each pass pushes the largest remaining type to
            // the end, so after pass k the last k+1 entries are in place. Example: types 3,1,2
            // become 1,3,2 and then 1,2,3 within the first pass, and the second pass makes no
            // swap.
            for (int passoverOld = 0; passoverOld < cfgs.Count - 1; passoverOld++)
            {
                for (int i = 0; i < cfgs.Count- 1 - passoverOld; i++)
                {
                    if (cfgs[i].tabsType > cfgs[i + 1].tabsType)
                    {
                        OperationalSort CsortBase = cfgs[i];
                        cfgs[i] = cfgs[i + 1];
                        cfgs[i + 1] = CsortBase;
                    }
                }
            }
            //查找不存在子分页列表的Tabs
            List<OperationalSort> removelist = new List<OperationalSort>();

            // Tabs whose rows are all filtered out for this player are collected first and removed
            // afterwards, so no entry is skipped by removing while indexing.
            for (int i = 0; i < cfgs.Count; i++)
            {
                if (!HasSubTabsType(cfgs[i].tabsType))
                {
                    removelist.Add(cfgs[i]);
                }
            }

            //删除不存在子列表的Tabs类型
            for (int i = 0; i < removelist.Count; i++)
            {
                // Remove takes out the first matching reference; each representative appears once,
                // so one call is enough.
                cfgs.Remove(removelist[i]);
            }


            //初始化TabsView
            m_GridtabsTypeToggle.DestroyAll();
            // Cleared together with the grid children so the list does not keep tabs from a
            // previous open.
            m_ToggleTabsTypeList.Clear();

            for (int i = 0; i < cfgs.Count;i++ )
            {
                OperationalSort cfg = cfgs[i];

                // A tab prefab is loaded and instantiated under the grid for each surviving
                // category.
                GameObject childToggle = NGUITools.AddChild(m_GridtabsTypeToggle.gameObject, CoreEntry.gResLoader.Load("UI/Prefabs/OperationalActivityPanel/OperationalActivityTabsTypeToggle") as GameObject);
                // If the prefab or its component is missing, building stops here: earlier tabs
                // remain and repositionNow below is not set.
                if (childToggle == null) return;
                OperationalActivityTabsTypeToggle toggle = childToggle.GetComponent<OperationalActivityTabsTypeToggle>();
                if (toggle == null) return;
                m_ToggleTabsTypeList.Add(toggle);

                // TabsType links the tab to its rows; InitSubTabsType and setTabsHintSprite filter
                // the table by it.
                toggle.TabsType = cfg.tabsType;
                UILabel label = toggle.m_LabelTitle;
                string name = cfg.tabsName;
                toggle.m_LabelTitle1.text = name;
                label.text = name;
                // The red dot starts hidden; UpdateTabsHintSprite sets it once a category list has
                // been built.
                toggle.m_SpriteHint.gameObject.SetActive(false);
                // NGUI resolves the handler by method name and passes parameters[0].obj as its
                // argument, so each tab hands itself to OnTabTypeStateChange; the string must
                // match the method name.
                var eventDelegate = new EventDelegate(this, "OnTabTypeStateChange");
                eventDelegate.parameters[0] = new EventDelegate.Parameter();
                eventDelegate.parameters[0].obj = toggle;
                var checkbox = toggle.GetComponent<UIToggle>();
                //默认选中第一个
                if (i == 0)
                {
                    // Only the first tab, the lowest tabsType left after filtering, starts
                    // checked, so the panel opens on that category and its list is built through
                    // OnTabTypeStateChange once this toggle reports the checked state.
                    checkbox.startsActive = true;
                    checkbox.value = true;
                }
                EventDelegate.Add(checkbox.onChange, eventDelegate);
            }

            // Lays out the new tabs on the grid's next update.
            m_GridtabsTypeToggle.repositionNow = true;
        }

        public bool HasSubTabsType(int TabsType)
        {

            // Number of days since server open, compared against each row's startDay and endDay
            // and the per-activity close days below.
            int OpenDay = OperationalActivityMgr.Instance.GetOpenServerDay();

            List<OperationalSort> cfgs = new List<OperationalSort>();

            CsvTable csvSort = CsvMgr.Instance.getTable("OperationalSort");
            if (csvSort != null)
            {
                // Runs the full visibility filter and keeps the rows that pass. The same filter
                // appears in InitSubTabsType and setTabsHintSprite, and the three must change
                // together or the tabs, toggle lists and red dots stop agreeing.
                for (int i = 0; i < csvSort.mList.Count; i++)
                {
                    OperationalSort cfg = csvSort.mList[i] as OperationalSort;
                    if (cfg == null)
                    {
                        continue;
                    }

                    //标签类型判断
                    if (cfg.tabsType != TabsType)
                    {
                        continue;
                    }

                    //活动等级限制
                    if (cfg.level > MainRole.Instance.level)
                    {
                        // A row whose level exceeds the role's level is hidden; an equal level
                        // passes.
                        continue;
                    }

                    //活动开放天数限制
                    if (cfg.openType == (int)OperationalActivityMgr.EnActivityOpenType.FIXED_DAY && OpenDay < cfg.startDay)
                    {
                        // FIXED_DAY rows open from startDay onward with no end: with startDay 3
                        // they are hidden on days 1 and 2 and shown from day 3.
                        continue;
                    }
                    // RANGE_DAY rows show only while startDay <= OpenDay <= endDay, both ends
                    // inclusive: with 3 and 7, days 3 through 7 pass and day 8 is skipped.
                    if (cfg.openType == (int)OperationalActivityMgr.EnActivityOpenType.RANGE_DAY && (OpenDay < cfg.startDay || OpenDay > cfg.endDay))
                    {
                        continue;
                    }

                    if (cfg.openType == (int)OperationalActivityMgr.EnActivityOpenType.UNIFIED)
                    {
                        bool bNotOpen = false;
                        int enActivity = 0;
                        // The className doubles as an EnActivityType name. IsDefined is checked
                        // first so Parse never sees an unknown name; for such a name enActivity
                        // stays 0 and the id lookup uses 0.
                        if (System.Enum.IsDefined(typeof(OperationalActivityMgr.EnActivityType), cfg.className))
                        {
                            enActivity = (int)System.Enum.Parse(typeof(OperationalActivityMgr.EnActivityType), cfg.className);
                        }

                        // A UNIFIED row is shown only when the manager reports an active id for
                        // its activity type; -1 means none.
                        if (OperationalActivityMgr.Instance.GetAcitiveId(enActivity) == -1)
                        {
                            bNotOpen = true;
                        }

                        if (bNotOpen)
                        {
                            continue;
                        }
                    }

                    //筛选活动分页类型
                    if (cfg.className.Equals("m_DominateAssitPanel"))
                    {
                        // Beyond the generic checks, six classNames carry an extra gate. Each gate
                        // is one of: an open flag, a day window from day 1 to an inclusive close
                        // day, a start day, or a global switch.
                        if (OperationalActivityMgr.Instance.IsDAOpen())
                        {
                            cfgs.Add(cfg);
                        }
                    }
                    else if (cfg.className.Equals("m_RankPowerPanel"))
                    {
                        // Shown from day 1 through powerrankclose inclusive: with a close day of
                        // 7, day 7 shows and day 8 hides.
                        if (OpenDay >= 1 && OpenDay <= OperationalActivityMgr.Instance.powerrankclose)
                        {
                            cfgs.Add(cfg);
                        }
                    }
                    else if (cfg.className.Equals("m_LocalTyrantsGiftsPanel"))
                    {
                        if (OpenDay >= 1 && OpenDay <= OperationalActivityMgr.Instance.VipPrizeclose)
                        {
                            cfgs.Add(cfg);
                        }
                    }
                    else if (cfg.className.Equals("m_SignInRecord7Panel"))
                    {
                        // Shown from SignWeekOpenTime onward, with no end day.
                        if (OpenDay >= OperationalActivityMgr.Instance.SignWeekOpenTime)
                        {
                            cfgs.Add(cfg);
                        }
                    }
                    else if (cfg.className.Equals("m_ExchangeAwardPanel"))
                    {
                        // Shown only while the global config switch equals exactly 1.
                        if (CsvMgr.GetGlobalConfig().HaremSwitch == 1)
                        {
                            cfgs.Add(cfg);
                        }
                    }
                    else if (cfg.className.Equals("m_BaowuSuitPanel"))
                    {
                        if (BaowuOperatingActivityMgr.Instance.GetOpenActive())
                        {
                            cfgs.Add(cfg);
                        }
                    }
                    else
                    {
                        // Any className without a dedicated gate is kept once it passes the
                        // generic checks.
                        cfgs.Add(cfg);
                    }
                }
            }

            // True when at least one row of this tab type survives; InitTabsType drops the tab
            // otherwise.
            return cfgs.Count>0;
        }

        public void InitSubTabsType(OperationalActivityTabsTypeToggle tabsTypeObj)
        {
            // Every pooled toggle and its loaded panel is hidden first, so toggles from the
            // previous category disappear and only those re-enabled below stay visible.
            for (int i = 0; i < m_ToggleList.Count; i++)
            {
                m_ToggleList[i].gameObject.SetActive(false);
                if (m_ToggleList[i].m_Class != null)
                {
                    m_ToggleList[i].m_Class.Hide();
                }
            }

            int OpenDay = OperationalActivityMgr.Instance.GetOpenServerDay();
            LogMgr.UnityLog(string.Format("开服{0}天", OpenDay));

            //构建Toggle信息
            m_ArrMappingClassName = new List<OperationalSort>();

            CsvTable csvSort = CsvMgr.Instance.getTable("OperationalSort");
            if (csvSort != null)
            {
                // Same filter as HasSubTabsType, keyed by the clicked tab's TabsType.
                for (int i = 0; i < csvSort.mList.Count; i++)
                {
                    OperationalSort cfg = csvSort.mList[i] as OperationalSort;
                    if (cfg == null)
                    {
                        continue;
                    }

                    //标签类型判断
                    if (cfg.tabsType != tabsTypeObj.TabsType)
                    {
                        continue;
                    }

                    //活动等级限制
                    if (cfg.level > MainRole.Instance.level)
                    {
                        continue;
                    }

                    //活动开放天数限制
                    if (cfg.openType == (int)OperationalActivityMgr.EnActivityOpenType.FIXED_DAY && OpenDay < cfg.startDay)
                    {
                        continue;
                    }
                    if (cfg.openType == (int)OperationalActivityMgr.EnActivityOpenType.RANGE_DAY && (OpenDay < cfg.startDay || OpenDay > cfg.endDay))
                    {
                        continue;
                    }

                    if (cfg.openType == (int)OperationalActivityMgr.EnActivityOpenType.UNIFIED)
                    {
                        bool bNotOpen = false;
                        int enActivity = 0;
                        if (System.Enum.IsDefined(typeof(OperationalActivityMgr.EnActivityType), cfg.className))
                        {
                            enActivity = (int)System.Enum.Parse(typeof(OperationalActivityMgr.EnActivityType), cfg.className);
                        }

                        if (OperationalActivityMgr.Instance.GetAcitiveId(enActivity) == -1)
                        {
                            bNotOpen = true;
                        }

                        if (bNotOpen)
                        {
                            continue;
                        }
                    }

                    //筛选活动分页类型
                    if (cfg.className.Equals("m_DominateAssitPanel"))
                    {
                        if (OperationalActivityMgr.Instance.IsDAOpen())
                        {
                            m_ArrMappingClassName.Add(cfg);
                        }
                    }
                    else if (cfg.className.Equals("m_RankPowerPanel"))
                    {
                        if (OpenDay >= 1 && OpenDay <= OperationalActivityMgr.Instance.powerrankclose)
                        {
                            m_ArrMappingClassName.Add(cfg);
                        }
                    }
                    else if (cfg.className.Equals("m_LocalTyrantsGiftsPanel"))
                    {
                        if (OpenDay >= 1 && OpenDay <= OperationalActivityMgr.Instance.VipPrizeclose)
                        {
                            m_ArrMappingClassName.Add(cfg);
                        }
                    }
                    else if (cfg.className.Equals("m_SignInRecord7Panel"))
                    {
                        if (OpenDay >= OperationalActivityMgr.Instance.SignWeekOpenTime)
                        {
                            m_ArrMappingClassName.Add(cfg);
                        }
                    }
                    else if (cfg.className.Equals("m_ExchangeAwardPanel"))
                    {
                        if (CsvMgr.GetGlobalConfig().HaremSwitch == 1)
                        {
                            m_ArrMappingClassName.Add(cfg);
                        }
                    }
                    else if (cfg.className.Equals("m_BaowuSuitPanel"))
                    {
                        if (BaowuOperatingActivityMgr.Instance.GetOpenActive())
                        {
                            m_ArrMappingClassName.Add(cfg);
                        }
                    }
                    else
                    {
                        m_ArrMappingClassName.Add(cfg);
                    }
                }
            }

            // Orders the toggles by sortIndex so the table column, not the row order, controls
            // their on-screen order.
            m_ArrMappingClassName.Sort(sortIndex);
            //初始化菜单
            for (int i = 0; i < m_ArrMappingClassName.Count; i++)
            {
                // A toggle already created for this className in any earlier call is reused and
                // keeps its loaded panel in m_Class; only unseen classNames instantiate a new
                // prefab.
                OperationalActivityToggle toggle = GetToggle(m_ArrMappingClassName[i].className);
                if (toggle == null)
                {
                    GameObject childToggle = NGUITools.AddChild(m_GridToggle.gameObject, CoreEntry.gResLoader.Load("UI/Prefabs/OperationalActivityPanel/OperationalActivityToggle") as GameObject);
                    // A failed load or missing component ends the method here, so later toggles,
                    // the repositioning and the hint update are skipped.
                    if (childToggle == null) return;
                    toggle = childToggle.GetComponent<OperationalActivityToggle>();
                    if (toggle == null) return;
                    m_ToggleList.Add(toggle);
                }
                // The GameObject is renamed to the className, the same key GetToggle searches by.
                toggle.name = m_ArrMappingClassName[i].className;
                toggle.gameObject.SetActive(true);
                toggle.m_MapingClassName = m_ArrMappingClassName[i].className;
                // m_classWndName is the resource path OnToggleStateChange loads the activity panel
                // prefab from.
                toggle.m_classWndName = m_ArrMappingClassName[i].classWndName;
                // m_cfg is read later for openType in OnToggleStateChange and
                // UpdateNewTipsHintSprite.
                toggle.m_cfg = m_ArrMappingClassName[i];
                var checkbox = toggle.GetComponent<UIToggle>();
                // Each toggle hands itself to OnToggleStateChange through parameters[0], resolved
                // by method name.
                var eventDelegate = new EventDelegate(this, "OnToggleStateChange");
                eventDelegate.parameters[0] = new EventDelegate.Parameter();
                eventDelegate.parameters[0].obj = toggle;
                // The red dot is reset here and recomputed by UpdateHintSprite at the end.
                toggle.m_SpriteHint.gameObject.SetActive(false);
                if (i == 0)
                {
                    // Captured before checking the first toggle. If it was already checked,
                    // setting true again is not a change and raises no onChange, so the panel
                    // hidden at the top of this method is shown again by calling the handler
                    // directly.
                    bool wasActive = checkbox.value;
                    checkbox.startsActive = true;
                    checkbox.value = true;
                    if (wasActive && toggle.m_Class != null)
                    {
                        OnToggleStateChange(toggle);
                    }
                }
                toggle.m_LabelTitle.text = m_ArrMappingClassName[i].buttonName;
                toggle.m_LabelTitle1.text = m_ArrMappingClassName[i].buttonName;
                EventDelegate.Add(checkbox.onChange, eventDelegate);
            }

            // The relayout triggers OnGridReposition, which resets the scroll view to the top of
            // the new list.
            m_GridToggle.repositionNow = true;

            // Runs after every toggle's m_cfg and className are in place, since both the toggle
            // dots and the tab dots read them.
            UpdateHintSprite();
        }

        public void UpdateHintSprite()
        {
            // Each known className maps to one manager getter, and a className with no toggle yet
            // is skipped. setTabsHintSprite repeats the same mapping for the tab dots, so a new
            // activity has to be added in both places.
            var HintToggle = GetToggle("m_RankPowerPanel");
            if (HintToggle != null)
            {
                HintToggle.m_SpriteHint.gameObject.SetActive(OperationalActivityMgr.Instance.GetPowerRankHint());
            }
            HintToggle = GetToggle("m_LocalTyrantsGiftsPanel");
            if (HintToggle != null)
            {
                HintToggle.m_SpriteHint.gameObject.SetActive(OperationalActivityMgr.Instance.GetVipPrizeHint());
            }
            HintToggle = GetToggle("m_FullScaleWelfarePanel");
            if (HintToggle != null)
            {
                HintToggle.m_SpriteHint.gameObject.SetActive(OperationalActivityMgr.Instance.GetTotalFundHint());
            }
            HintToggle = GetToggle("m_DayRechargePanel");
            if (HintToggle != null)
            {
                HintToggle.m_SpriteHint.gameObject.SetActive(OperationalActivityMgr.Instance.GetSingleRechargeHint());
            }
            HintToggle = GetToggle("m_SigInFoundPanel");
            if (HintToggle != null)
            {
                // This dot combines two getters and shows when either one is true.
                HintToggle.m_SpriteHint.gameObject.SetActive(OperationalActivityMgr.Instance.GetSingInFoundLinquHint() || OperationalActivityMgr.Instance.GetSingInFoundHint());
            }

            HintToggle = GetToggle("m_BaowuSuitPanel");
            if (HintToggle != null)
            {
                HintToggle.m_SpriteHint.gameObject.SetActive(BaowuOperatingActivityMgr.Instance.ISMainUIHint());
            }

            HintToggle = GetToggle("m_FoodPanel");
            if (HintToggle != null)
            {
                HintToggle.m_SpriteHint.gameObject.SetActive(OperationalActivityMgr.Instance.GetFeastHint());
            }

            HintToggle = GetToggle("m_SignInRecord7Panel");
            if (HintToggle != null)
            {
                HintToggle.m_SpriteHint.gameObject.SetActive(OperationalActivityMgr.Instance.GetWeekSignHint());
            }
            HintToggle = GetToggle("m_SignInLevelAwardPanel");
            if (HintToggle != null)
            {
                HintToggle.m_SpriteHint.gameObject.SetActive(OperationalActivityMgr.Instance.GetLevelPrizeHint());
            }
            HintToggle = GetToggle("m_SignInRechargePanel");
            if (HintToggle != null)
            {
                HintToggle.m_SpriteHint.gameObject.SetActive(OperationalActivityMgr.Instance.GetRecharegeHint());
            }
            HintToggle = GetToggle("m_VIPWeekPanel");
            if (HintToggle != null)
            {
                HintToggle.m_SpriteHint.gameObject.SetActive(OperationalActivityMgr.Instance.GetVIPWeekMallHint());
            }
            HintToggle = GetToggle("m_VIPDayPanel");
            if (HintToggle != null)
            {
                HintToggle.m_SpriteHint.gameObject.SetActive(OperationalActivityMgr.Instance.GetVIPDayMallHint());
            }

            HintToggle = GetToggle("m_LoginAwardPanel");
            if (HintToggle != null)
            {
                HintToggle.m_SpriteHint.gameObject.SetActive(OperationalActivityMgr.Instance.GetTongYongLoginHint());
            }

            HintToggle = GetToggle("m_HolidayGiftsPanel");
            if (HintToggle != null)
            {
                HintToggle.m_SpriteHint.gameObject.SetActive(OperationalActivityMgr.Instance.GetJieRiLoginHint());
            }

            HintToggle = GetToggle("m_SpringFestivalDiscountPanel");
            if (HintToggle != null)
            {
                HintToggle.m_SpriteHint.gameObject.SetActive(OperationalActivityMgr.Instance.GetJieRiHint());
            }

            HintToggle = GetToggle("m_LimitTimeDiscountPanel");
            if (HintToggle != null)
            {
                HintToggle.m_SpriteHint.gameObject.SetActive(OperationalActivityMgr.Instance.GetTongYongItemHint());
            }

            HintToggle = GetToggle("m_RechargeFeedbackPanel");
            if (HintToggle != null)
            {
                HintToggle.m_SpriteHint.gameObject.SetActive(OperationalActivityMgr.Instance.GetJieRiRechargeHint());
            }

            HintToggle = GetToggle("m_FestivalActivityPanel");
            if (HintToggle != null)
            {
                HintToggle.m_SpriteHint.gameObject.SetActive(OperationalActivityMgr.Instance.GetJieRiTaskHint());
            }

            HintToggle = GetToggle("m_AchieveChangePanel");
            if (HintToggle != null)
            {
                HintToggle.m_SpriteHint.gameObject.SetActive(OperationalActivityMgr.Instance.GetTongYongTaskHint());
            }

            HintToggle = GetToggle("m_MonthCard");
            if (HintToggle != null)
            {
                HintToggle.m_SpriteHint.gameObject.SetActive(RechargeMgr.Instance.MonthCardHint());
            }
            HintToggle = GetToggle("m_ContinuityRechargePanel");
            if (HintToggle != null)
            {
                HintToggle.m_SpriteHint.gameObject.SetActive(OperationalActivityMgr.Instance.GetDailyRechargeHint());
            }

            // Tab dots and new-tip badges are recomputed after the toggle dots, so one refresh
            // event updates all three.
            UpdateTabsHintSprite();
            UpdateNewTipsHintSprite();
        }

        public void UpdateNewTipsHintSprite()
        {
            if (m_ToggleList == null)
            {
                return;
            }
            // Only toggles whose row is UNIFIED get a new-tip badge; for all others the badge is
            // left as it is. Hidden toggles from other categories are updated too.
            for (int i = 0; i < m_ToggleList.Count; i++)
            {
                OperationalActivityToggle toggle = m_ToggleList[i];
                OperationalSort cfg = toggle.m_cfg;
                if (cfg == null)
                {
                    continue;
                }
                if (cfg.openType != (int)OperationalActivityMgr.EnActivityOpenType.UNIFIED)
                {
                    continue;
                }
                int enActivity = 0;
                // Same className to EnActivityType conversion as the filters, falling back to 0
                // for an unknown name.
                if (System.Enum.IsDefined(typeof(OperationalActivityMgr.EnActivityType), cfg.className))
                {
                    enActivity = (int)System.Enum.Parse(typeof(OperationalActivityMgr.EnActivityType), cfg.className);
                }
                //统一活动opentype为3 ，活动ID对应configId来筛选
                bool ishould = OperationalActivityMgr.Instance.GetActivityNewTips(enActivity);
                // The badge follows the manager's per-activity new-tips state, which
                // OnToggleStateChange sets to read when the activity is opened.
                toggle.m_SpriteNewTips.gameObject.SetActive(ishould);
            }
        }

        public void UpdateTabsHintSprite()
        {
            for (int i = 0; i < m_ToggleTabsTypeList.Count; i++ )
            {
                // A tab destroyed by InitTabsType compares equal to null in Unity and is skipped.
                if (m_ToggleTabsTypeList[i] == null)
                {
                    continue;
                }
                setTabsHintSprite(m_ToggleTabsTypeList[i]);
            }
        }

        public void setTabsHintSprite(OperationalActivityTabsTypeToggle tabsTypeObj)
        {
            int OpenDay = OperationalActivityMgr.Instance.GetOpenServerDay();

            List<OperationalSort> cfgs = new List<OperationalSort>();

            // Set when any UNIFIED row of this tab with an active id reports new tips.
            bool bShowTips = false;

            CsvTable csvSort = CsvMgr.Instance.getTable("OperationalSort");
            if (csvSort != null)
            {
                for (int i = 0; i < csvSort.mList.Count; i++)
                {
                    OperationalSort cfg = csvSort.mList[i] as OperationalSort;
                    if (cfg == null)
                    {
                        continue;
                    }

                    //标签类型判断
                    if (cfg.tabsType != tabsTypeObj.TabsType)
                    {
                        continue;
                    }

                    //活动等级限制
                    if (cfg.level > MainRole.Instance.level)
                    {
                        continue;
                    }

                    //活动开放天数限制
                    if (cfg.openType == (int)OperationalActivityMgr.EnActivityOpenType.FIXED_DAY && OpenDay < cfg.startDay)
                    {
                        continue;
                    }
                    if (cfg.openType == (int)OperationalActivityMgr.EnActivityOpenType.RANGE_DAY && (OpenDay < cfg.startDay || OpenDay > cfg.endDay))
                    {
                        continue;
                    }

                    if (cfg.openType == (int)OperationalActivityMgr.EnActivityOpenType.UNIFIED)
                    {
                        bool bNotOpen = false;
                        int enActivity = 0;
                        if (System.Enum.IsDefined(typeof(OperationalActivityMgr.EnActivityType), cfg.className))
                        {
                            enActivity = (int)System.Enum.Parse(typeof(OperationalActivityMgr.EnActivityType), cfg.className);
                        }

                        if (OperationalActivityMgr.Instance.GetAcitiveId(enActivity) == -1)
                        {
                            bNotOpen = true;
                        }

                        if (bNotOpen)
                        {
                            continue;
                        }

                        // OR-ed before the per-className gates below, so it counts every UNIFIED
                        // row with an active id, even one that a gate then leaves out of cfgs.
                        bShowTips |= OperationalActivityMgr.Instance.GetActivityNewTips(enActivity);
                    }

                    //筛选活动分页类型
                    if (cfg.className.Equals("m_DominateAssitPanel"))
                    {
                        if (OperationalActivityMgr.Instance.IsDAOpen())
                        {
                            cfgs.Add(cfg);
                        }
                    }
                    else if (cfg.className.Equals("m_RankPowerPanel"))
                    {
                        if (OpenDay >= 1 && OpenDay <= OperationalActivityMgr.Instance.powerrankclose)
                        {
                            cfgs.Add(cfg);
                        }
                    }
                    else if (cfg.className.Equals("m_LocalTyrantsGiftsPanel"))
                    {
                        if (OpenDay >= 1 && OpenDay <= OperationalActivityMgr.Instance.VipPrizeclose)
                        {
                            cfgs.Add(cfg);
                        }
                    }
                    else if (cfg.className.Equals("m_SignInRecord7Panel"))
                    {
                        if (OpenDay >= OperationalActivityMgr.Instance.SignWeekOpenTime)
                        {
                            cfgs.Add(cfg);
                        }
                    }
                    else if (cfg.className.Equals("m_ExchangeAwardPanel"))
                    {
                        if (CsvMgr.GetGlobalConfig().HaremSwitch == 1)
                        {
                            cfgs.Add(cfg);
                        }
                    }
                    else if (cfg.className.Equals("m_BaowuSuitPanel"))
                    {
                        if (BaowuOperatingActivityMgr.Instance.GetOpenActive())
                        {
                            cfgs.Add(cfg);
                        }
                    }
                    else
                    {
                        cfgs.Add(cfg);
                    }
                }
            }

            // The tab's red dot is on when the getter of any surviving row is true: a tab holding
            // m_RankPowerPanel with no hint and m_FoodPanel with a hint shows the dot. A bool |=
            // does not short-circuit, so every matching getter is called.
            bool bHaveSubTabIcon = false;
            for (int i = 0; i < cfgs.Count; i++)
            {
                string className = cfgs[i].className;
                if (className == "m_RankPowerPanel")
                {
                    bHaveSubTabIcon |= OperationalActivityMgr.Instance.GetPowerRankHint();
                }

                if (className == "m_LocalTyrantsGiftsPanel")
                {
                    bHaveSubTabIcon |= OperationalActivityMgr.Instance.GetVipPrizeHint();
                }

                if (className == "m_FullScaleWelfarePanel")
                {
                    bHaveSubTabIcon |= OperationalActivityMgr.Instance.GetTotalFundHint();
                }

                if (className == "m_DayRechargePanel")
                {
                    bHaveSubTabIcon |= OperationalActivityMgr.Instance.GetSingleRechargeHint();
                }

                if (className == "m_SigInFoundPanel")
                {
                    bHaveSubTabIcon |= OperationalActivityMgr.Instance.GetSingInFoundLinquHint() || OperationalActivityMgr.Instance.GetSingInFoundHint();
                }

                if (className == "m_BaowuSuitPanel")
                {
                    bHaveSubTabIcon |= BaowuOperatingActivityMgr.Instance.ISMainUIHint();
                }

                if (className == "m_FoodPanel")
                {
                    bHaveSubTabIcon |= OperationalActivityMgr.Instance.GetFeastHint();
                }

                if (className == "m_SignInRecord7Panel")
                {
                    bHaveSubTabIcon |= OperationalActivityMgr.Instance.GetWeekSignHint();
                }

                if (className == "m_SignInLevelAwardPanel")
                {
                    bHaveSubTabIcon |= OperationalActivityMgr.Instance.GetLevelPrizeHint();
                }

                if (className == "m_SignInRechargePanel")
                {
                    bHaveSubTabIcon |= OperationalActivityMgr.Instance.GetRecharegeHint();
                }

                if (className == "m_VIPWeekPanel")
                {
                    bHaveSubTabIcon |= OperationalActivityMgr.Instance.GetVIPWeekMallHint();
                }

                if (className == "m_VIPDayPanel")
                {
                    bHaveSubTabIcon |= OperationalActivityMgr.Instance.GetVIPDayMallHint();
                }

                if (className == "m_LoginAwardPanel")
                {
                    bHaveSubTabIcon |= OperationalActivityMgr.Instance.GetTongYongLoginHint();
                }

                if (className == "m_HolidayGiftsPanel")
                {
                    bHaveSubTabIcon |= OperationalActivityMgr.Instance.GetJieRiLoginHint();
                }

                if (className == "m_SpringFestivalDiscountPanel")
                {
                    bHaveSubTabIcon |= OperationalActivityMgr.Instance.GetJieRiHint();
                }

                if (className == "m_LimitTimeDiscountPanel")
                {
                    bHaveSubTabIcon |= OperationalActivityMgr.Instance.GetTongYongItemHint();
                }

                if (className == "m_RechargeFeedbackPanel")
                {
                    bHaveSubTabIcon |= OperationalActivityMgr.Instance.GetJieRiRechargeHint();
                }

                if (className == "m_FestivalActivityPanel")
                {
                    bHaveSubTabIcon |= OperationalActivityMgr.Instance.GetJieRiTaskHint();
                }

                if (className == "m_AchieveChangePanel")
                {
                    bHaveSubTabIcon |= OperationalActivityMgr.Instance.GetTongYongTaskHint();
                }

                if (className == "m_MonthCard")
                {
                    bHaveSubTabIcon |= RechargeMgr.Instance.MonthCardHint();
                }

                if (className == "m_ContinuityRechargePanel")
                {
                    bHaveSubTabIcon |= OperationalActivityMgr.Instance.GetDailyRechargeHint();
                }
            }

            // Both markers are written on each call, so a tab whose conditions have cleared loses
            // its dot and badge.
            tabsTypeObj.m_SpriteHint.gameObject.SetActive(bHaveSubTabIcon);
            tabsTypeObj.m_SpriteNewTips.gameObject.SetActive(bShowTips);
        }

        private void OnToggleStateChange(OperationalActivityToggle toggle)
        {
            // Called by the onChange delegate and also directly from InitSubTabsType; it acts on
            // the toggle's current checked state.
            var checkbox = toggle.GetComponent<UIToggle>();
            if (checkbox.value)
            {
                // The activity panel is created on the first check and kept in m_Class; later
                // checks reuse it.
                if (toggle.m_Class == null)
                {
                    GameObject prefab = CoreEntry.gResLoader.Load(toggle.m_classWndName, true) as GameObject;
                    GameObject child = NGUITools.AddChild(gameObject, prefab);
                    toggle.m_Class = child.GetComponent<BaseActivitySinglePanel>();
                    // The back-reference lets the loaded panel reach the toggle that opened it.
                    toggle.m_Class.m_curToggle = toggle;
                    // AddChild places the child at the local origin, so the prefab's own local
                    // position is copied back.
                    child.transform.localPosition = prefab.transform.localPosition;
                }
                // Opening a UNIFIED activity marks it read in the manager; the badges are not
                // refreshed by this call and change on the next hint update.
                if (toggle.m_cfg.openType == (int)OperationalActivityMgr.EnActivityOpenType.UNIFIED)
                {
                    int enActivity = 0;
                    if (System.Enum.IsDefined(typeof(OperationalActivityMgr.EnActivityType), toggle.m_cfg.className))
                    {
                        enActivity = (int)System.Enum.Parse(typeof(OperationalActivityMgr.EnActivityType), toggle.m_cfg.className);
                    }
                    OperationalActivityMgr.Instance.SetActivityNewTips(enActivity, (int)OperationalActivityMgr.EnActivityNewStatus.EN_ACTIVITY_NEW_STATUS_READED);
                }
                // Show runs on every check, for a new panel or a reused one.
                toggle.m_Class.Show();
            }
            else
            {
                // An unchecked toggle that never loaded its panel has nothing to hide.
                if (toggle.m_Class != null)
                {
                    toggle.m_Class.Hide();
                }
            }
        }

        private void OnTabTypeStateChange(OperationalActivityTabsTypeToggle obj)
        {
            var checkbox = obj.GetComponent<UIToggle>();
            // Only the tab being checked rebuilds the list; the tab being unchecked needs nothing,
            // since InitSubTabsType hides every toggle before filling the list.
            if (checkbox.value)
            {
                InitSubTabsType(obj);
            }
        }

        public void GotoBuyFund()
        {

        }
        public override void OnReturnPrePanel(bool hasEffect)
        {
            // Hides the top bar shown in OnEnableShow before leaving.
            m_CommonTopBar.Hide(true);
            // When there is no previous panel to return to, the main UI panel is shown instead.
            if (!MainPanelMgr.Instance.ReturnPrePanel(true))
            {
                MainPanelMgr.Instance.ShowPanel("PanelMainUI", true, null);
            }
        }

        public override string getPanelName()
        {
            // Display title returned for this panel.
            return "精彩活动";
        }
    }
}
