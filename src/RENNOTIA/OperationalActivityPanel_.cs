/*
 * Drives a tabbed activity window. Showing it subscribes to server-message events, hides every
 * page and requests feast info. The first feast reply builds the tab strip from the
 * OperationalSort table, then requests data for the other pages. Tabs are filtered by open-server
 * day and manager switches and sorted by sortIndex. Each tab stores the name of a page field,
 * which reflection uses to show or hide that page. Handlers forward messages to the matching page
 * and keep each tab's hint sprite in step with manager state. Hiding removes the same listeners
 * and resets the first-show flag.
 */
using System;
using System.Collections.Generic;


using UnityEngine;
using Configs;

namespace RENNOTIA
{
	public class OperationalActivityPanel_ : PanelBase
	{
	    /// <summary>
	    /// Parent of the created tab objects; OnEnableShow and InitTabs clear its children, and its
	    /// reposition callback resets m_ScrollViewToggle.
	    /// </summary>
	    public UIGrid m_GridToggle;
        public UIScrollView m_ScrollViewToggle;
        /// <summary>
        /// Each page field below is reached in two ways: directly by the message handlers, and by
        /// name through reflection in OnToggleStateChange, so a field's name must equal the
        /// className used for it in the OperationalSort table.
        /// </summary>
        public FoodPanel m_FoodPanel;
	    public SignInRecordPanel m_SignInRecordPanel;
	    public SignInRecord7Panel m_SignInRecord7Panel;
	    public SignInLeveAwardPanel m_SignInLevelAwardPanel;
	    public SignInFoundPanel  m_SigInFoundPanel;
        public SignInRechargePanel m_SignInRechargePanel;
        public ExchangeAwardPanel m_ExchangeAwardPanel;
        public DayRechargePanel m_DayRechargePanel;
        public RankPowerPanel m_RankPowerPanel;
        public LocalTyrantsGiftsPanel m_LocalTyrantsGiftsPanel;
        public FullScaleWelfarePanel m_FullScaleWelfarePanel;
        public BaowuOperatingActivityPanel m_BaowuSuitPanel;
        public VIPWeekActivityPanel m_VIPWeekPanel;
        public VIPActivityPanel m_VIPDayPanel;
        public DominateAssistPanel m_DominateAssitPanel;
        /// <summary>
        /// One entry per created tab, in sorted order; GetToggle searches it by m_MapingClassName,
        /// and it stays null until InitTabs first runs.
        /// </summary>
        public List<OperationalActivityToggle> m_ToggleList;
        /// <summary>
        /// Table rows that passed the gates in InitTabs, sorted by sortIndex; entry i matches
        /// m_ToggleList[i] while tab creation runs through.
        /// </summary>
        public List<Configs.OperationalSort> m_ArrMappingClassName;
        /// <summary>
        /// True until the first feast reply after each show or hide; that reply runs OnShowFinish
        /// once and clears it.
        /// </summary>
        private bool bFirstShow = true;
        /// <summary>
        /// Last feast hint decision, kept so UpdateHintSprite can reapply it to the food tab.
        /// </summary>
        private bool bFastHint = false;
        /// <summary>
        /// Tracks visibility so OnEnableShow runs once per change from hidden to shown and
        /// OnDisableShow once on the way back, keeping AddListener and RemoveListener calls paired.
        /// </summary>
        private bool IsShow = false;
        /// <summary>
        /// Top bar opened in OnEnableShow and hidden again in OnReturnPrePanel.
        /// </summary>
        private CommonTopBar m_CommonTopBar;

        private void Start()
        {
            // Resetting the scroll view after each grid layout keeps the tab list aligned once
            // tabs are added or removed.
            m_GridToggle.onReposition = OnGridReposition;
        }

        private void OnGridReposition()
        { 
            m_ScrollViewToggle.ResetPosition();
        }
        public override void Init()
        {
            base.Init();
        }
        
        /// <summary>
        /// The enable argument is not consulted; the base always receives true, and subscribing and
        /// rebuilding happen only when the panel was hidden before.
        /// </summary>
        public override void Show(bool enable)
		{
            base.Show(true);
            SetRendereActive(true);

            if (!IsShow)
            {
                IsShow = true;
                OnEnableShow();
            }
        }
        
		/// <summary>
		/// As in Show, the base always receives false, and teardown runs only when the panel was
		/// shown.
		/// </summary>
		public override void Hide(bool disable)
		{
            base.Hide(false);

            SetRendereActive(false);
            if (IsShow)
            {
                IsShow = false;
                OnDisableShow();
            }
        }

        /// <summary>
        /// Mirrors the subscriptions in OnEnableShow one for one, including the three Baowu events
        /// that share OnGetBaowuHD; any listener added there needs its removal here.
        /// </summary>
        void OnDisableShow()
        {
            // Resetting the flag means the next feast reply after showing again rebuilds the tabs.
            bFirstShow = true;
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_FEAST_INFO, OnRequestFeastInfo);
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_FEAST_TAKE, OnGetFeast);
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_RECHARGE_INFO, OnEventRechargeInfo);
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_SIGN_INFO, OnRequestSignInfo);
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_SIGN_RESULT, OnGetSignResult);
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_LEVEL_PRIZE_LIST, OnRequestLevelPrizeInfo);
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_LEVEL_PRIZE_RESULT, OnGetLevelPrizeResult);
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_FUND_LEVEL_LIST, OnFundLevelList);
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_GET_FUND_RESULT, OnFundLevelResult);
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_MAINROLE_PROPERTY, OnMainRoleProperty);
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_RECHARGE_LIST, OnRechargeList);
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_RECHARGE_RESULT, OnRechargeResult);
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_RECHARGE_SUCCESS, OnRechageSuccess);
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_SINGLE_RECHARGE_INFO, OnSingleRechargeInfo);
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_SINGLE_RECHARGE_PRIZE, OnSingleRechargeResult);
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_POWER_RANK, OnPowerRank);
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_POWER_RANK_PRIZE, OnPowerPankPrize);
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_TOTAL_FUND_INFO, OnTotalFundInfo);
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_TOTAL_FUND_PRIZE, OnTotalFundPrize);
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_VIP_PRIZE_INFO, OnVipPrizeInfo);
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_VIP_PRIZE_GET_STATE, OnPrizeGetState);
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_GET_VIP_PRIZE, OnGetVipPrize);
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_GET_BAOWUHDINFO, OnGetBaowuHDInfo);
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_GET_BAOWUHD, OnGetBaowuHD);
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_GET_BAOWU_FINISHTASK, OnGetBaowuHD);
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_GET_BAOWU_BUYPOINT, OnGetBaowuHD);
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_VIPMALL_INFO, OnGetVIPMallInfo);
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_VIPMALL_BUYRESULT, OnGetVIPMallBuyResult);
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_DOMINATEASSIT_UPDATE, OnInfoUpdate);
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_DOMINATEASSIT_AWARD, OnAwardResult);

        }
        void OnEnableShow()
        {
            bFirstShow = true;
            // Calling Start again re-attaches the grid's reposition callback before any tabs are
            // built.
            Start();
            // The handlers subscribed here must match the RemoveListener list in OnDisableShow.
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_FEAST_INFO, OnRequestFeastInfo);
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_FEAST_TAKE, OnGetFeast);
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_RECHARGE_INFO, OnEventRechargeInfo);
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_SIGN_INFO, OnRequestSignInfo);
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_SIGN_RESULT, OnGetSignResult);
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_LEVEL_PRIZE_LIST, OnRequestLevelPrizeInfo);
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_LEVEL_PRIZE_RESULT, OnGetLevelPrizeResult);
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_FUND_LEVEL_LIST, OnFundLevelList);
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_GET_FUND_RESULT, OnFundLevelResult);
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_MAINROLE_PROPERTY, OnMainRoleProperty);
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_RECHARGE_LIST, OnRechargeList);
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_RECHARGE_RESULT, OnRechargeResult);
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_RECHARGE_SUCCESS, OnRechageSuccess);
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_SINGLE_RECHARGE_INFO, OnSingleRechargeInfo);
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_SINGLE_RECHARGE_PRIZE, OnSingleRechargeResult);
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_POWER_RANK, OnPowerRank);
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_POWER_RANK_PRIZE, OnPowerPankPrize);
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_TOTAL_FUND_INFO, OnTotalFundInfo);
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_TOTAL_FUND_PRIZE, OnTotalFundPrize);
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_VIP_PRIZE_INFO, OnVipPrizeInfo);
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_VIP_PRIZE_GET_STATE, OnPrizeGetState);
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_GET_VIP_PRIZE, OnGetVipPrize);
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_GET_BAOWUHDINFO, OnGetBaowuHDInfo);
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_GET_BAOWUHD, OnGetBaowuHD);
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_GET_BAOWU_FINISHTASK, OnGetBaowuHD);
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_GET_BAOWU_BUYPOINT, OnGetBaowuHD);
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_VIPMALL_INFO, OnGetVIPMallInfo);
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_VIPMALL_BUYRESULT, OnGetVIPMallBuyResult);
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_DOMINATEASSIT_UPDATE, OnInfoUpdate);
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_DOMINATEASSIT_AWARD, OnAwardResult);

            // Old tabs are destroyed right away; GameObject.Destroy takes effect at the end of the
            // frame, and InitTabs calls DestroyAll again when the feast reply arrives.
            Transform[] tChildTrans = m_GridToggle.GetChildList().ToArray();
            if (tChildTrans != null)
            {
                for (int i = 0; i < tChildTrans.Length; i++)
                {
                    GameObject.Destroy(tChildTrans[i].gameObject);
                }
            }

            // Every page is hidden here, including the VIP, Baowu and assist pages.
            m_FoodPanel.Hide();
            m_SignInRecordPanel.Hide();
            m_SignInRecord7Panel.Hide();
            m_SignInLevelAwardPanel.Hide();
            m_SigInFoundPanel.Hide();
            m_SignInRechargePanel.Hide();
            m_ExchangeAwardPanel.Hide();
            m_DayRechargePanel.Hide();
            m_RankPowerPanel.Hide();
            m_LocalTyrantsGiftsPanel.Hide();
            m_FullScaleWelfarePanel.Hide();
            m_BaowuSuitPanel.Hide();
            m_VIPWeekPanel.Hide();
            m_VIPDayPanel.Hide();
            m_DominateAssitPanel.Hide();
            // Only feast info is requested now; its reply builds the tabs and requests everything
            // else, so the other pages receive data after the tab strip exists.
            NetLogicGame.Instance.sendReqFeastInfo();
            // Paired with GE_UI_PANEL_CONNECT_SUCCESS, which OnRequestSignInfo raises once sign
            // info comes back.
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_UI_PANEL_CONNECT_START, null);

             // The reference is kept so OnReturnPrePanel can hide this top bar.
             m_CommonTopBar = (CommonTopBar)MainPanelMgr.Instance.ShowDialog("CommonTopBar", true);
        }


		/// <summary>
		/// Besides feeding the food page, the first valid feast reply after a show acts as the
		/// trigger that builds the tabs and sends the remaining requests.
		/// </summary>
		void OnRequestFeastInfo( GameEvent ge ,EventParameter paramter)
		{
			if (paramter == null)
			{
				return;
			}

            if (paramter.msgParameter == null)
			{
				return;
			}

            // OnShowFinish must run before the GetToggle calls below, because until InitTabs fills
            // m_ToggleList no food tab can be found.
            if (bFirstShow)
            {
                bFirstShow = false;
                OnShowFinish();
            }

            MsgData_sFeastInfo data = paramter.msgParameter as MsgData_sFeastInfo;
            OperationalActivityToggle toggle = null;
            //--1表示开启
            if (data.state == 1 && data.haveeat == 0 )
            {
                // Example: state 1 with haveeat 0 turns the food hint on; state 1 with haveeat 1,
                // or any other state, turns it off; the choice is saved in bFastHint.
                toggle = GetToggle("m_FoodPanel");
                bFastHint = true;
                if (toggle != null)
                    toggle.m_SpriteHint.gameObject.SetActive(true);
            }
            else
            {
                bFastHint = false;
                toggle = GetToggle("m_FoodPanel");
                if (toggle != null)
                    toggle.m_SpriteHint.gameObject.SetActive(false);
            }

			// Forwarded on every reply, the first one included, after the tabs exist.
			m_FoodPanel.OnRequestFeastInfo(ge,paramter);

        }

		void OnGetFeast( GameEvent ge ,EventParameter paramter)
		{
			m_FoodPanel.OnGetFeast(ge,paramter);
		}
        void OnEventRechargeInfo(GameEvent ge, EventParameter parameter)
        {
            m_FoodPanel.OnEventRechargeInfo(ge, parameter);
            
        }
		/// <summary>
		/// One sign-info reply serves both the monthly and the 7-day pages and sets both tabs'
		/// hints.
		/// </summary>
		void OnRequestSignInfo( GameEvent ge ,EventParameter paramter)
		{
			if (paramter == null)
			{
				return;
			}
			
			if (paramter.msgParameter == null)
			{
				return;
			}
	        // Marks the end of the connect phase started in OnEnableShow and OnShowFinish.
	        CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_UI_PANEL_CONNECT_SUCCESS, null);
            m_SignInRecordPanel.OnRequestSignInfo(ge, paramter);
            m_SignInRecord7Panel.OnRequestSignInfo(ge, paramter);

            MsgData_sSignInfo info = paramter.msgParameter as MsgData_sSignInfo;

            OperationalActivityToggle toggle = GetToggle("m_SignInRecordPanel");
            if (toggle != null)
                toggle.m_SpriteHint.gameObject.SetActive(false);
            //---比较大小	
            if (toggle != null)
            {
                CsvTable table = CsvMgr.Instance.getTable("SignMonth");
                // A missing SignMonth table returns here, which also leaves the 7-day tab's hint
                // unchanged.
                if (table == null)
                {
                    return ;
                }
                toggle.m_SpriteHint.gameObject.SetActive(false);
                for (int i = 0; i < table.Count; i++)
                {
                    SignMonth data = table.mList[i] as SignMonth;
                    if (data == null)
                    {
                        continue;
                    }
                    // The monthly hint shows when a SignMonth row matches both the current month
                    // and the signable day; e.g. monthno 3 with monthcansignday 5 needs a row with
                    // month 3 and day 5, and a monthcansignday of 0 never matches.
                    if (data.month == info.monthno && info.monthcansignday !=0 && info.monthcansignday == data.day )
                    {
                        toggle.m_SpriteHint.gameObject.SetActive(true);
                        break;
                    }
                }
            }

            toggle = GetToggle("m_SignInRecord7Panel");
            if (toggle != null)
            {
                toggle.m_SpriteHint.gameObject.SetActive(false);
                // Example: 2 days signed out of 3 signable this week lights the hint; 3 of 3
                // leaves it off.
                if (info.weeksignedday < info.weekcansignday)
                {
                    toggle.m_SpriteHint.gameObject.SetActive(true);
                }
            }
		}
		
		void OnGetSignResult( GameEvent ge ,EventParameter paramter)
		{
            m_SignInRecordPanel.OnRequestSignResult(ge, paramter);
            m_SignInRecord7Panel.OnRequestSignResult(ge, paramter);
		}

		void OnRequestLevelPrizeInfo( GameEvent ge ,EventParameter paramter)
		{
		}
		
		void OnGetLevelPrizeResult( GameEvent ge ,EventParameter paramter)
		{
		}
		
		/// <summary>
		/// Fund replies only refresh the hints, which UpdateHintSprite reads from
		/// OperationalActivityMgr.
		/// </summary>
		void OnFundLevelList(GameEvent ge ,EventParameter paramter)
		{
            UpdateHintSprite();
		}
		
		void OnFundLevelResult(GameEvent ge ,EventParameter paramter)
		{
            UpdateHintSprite();
		}
		
		void OnMainRoleProperty(GameEvent ge ,EventParameter paramter)
		{
			m_SigInFoundPanel.OnMainRoleProperty(ge,paramter);
		}
		
		void OnRechargeList(GameEvent ge ,EventParameter paramter)
		{

		}
		
		void OnRechargeResult(GameEvent ge ,EventParameter paramter)
		{
		}
		
		/// <summary>
		/// After a successful recharge the recharge list is requested again.
		/// </summary>
		public void OnRechageSuccess(GameEvent ge ,EventParameter paramter)
		{
			NetLogicGame.Instance.sendReqRechargeList();
		}

        void OnSingleRechargeInfo(GameEvent ge, EventParameter paramter)
        {
            
        }
        void OnSingleRechargeResult(GameEvent ge, EventParameter paramter)
        {
            // A claimed single-recharge prize triggers a fresh info request, then the hints are
            // refreshed from the manager's current state.
            NetLogicGame.Instance.sendSingleRechargeInfo();
            UpdateHintSprite();
        }
        void OnPowerRank(GameEvent ge, EventParameter paramter)
        {
            UpdateHintSprite();
        }
        void OnPowerPankPrize(GameEvent ge, EventParameter paramter)
        {
            UpdateHintSprite();
        }
        void OnTotalFundInfo(GameEvent ge, EventParameter paramter)
        {
            UpdateHintSprite();
        }
        void OnTotalFundPrize(GameEvent ge, EventParameter paramter)
        {
            // A claimed total-fund prize triggers a fresh fund info request, then the hints are
            // refreshed.
            NetLogicGame.Instance.sendTotalFundInfo();
            UpdateHintSprite();
        }

        void OnVipPrizeInfo(GameEvent ge, EventParameter paramter)
        {
            MsgData_sRetVipPrizeInfo msgInfo = paramter.msgParameter as MsgData_sRetVipPrizeInfo;

        }
        void OnPrizeGetState(GameEvent ge, EventParameter paramter)
        {
            
        }
        void OnGetVipPrize(GameEvent ge, EventParameter paramter)
        {
            UpdateHintSprite();
        }
        void OnGetBaowuHDInfo(GameEvent ge, EventParameter parameter)
        {
            UpdateHintSprite();
        }
        /// <summary>
        /// Subscribed to three Baowu events in OnEnableShow; each only refreshes the hints.
        /// </summary>
        void OnGetBaowuHD(GameEvent ge, EventParameter paramter)
        {
            UpdateHintSprite();
        }
        /// <summary>
        /// shoptype 0 goes to the weekly page and 1 to the daily page, matching the two
        /// sendReqVIPMallInfo calls in OnShowFinish; any other value is ignored.
        /// </summary>
        void OnGetVIPMallInfo(GameEvent ge, EventParameter parameter)
        {
            if (parameter == null)
            {
                return;
            }

            if (parameter.msgParameter == null)
            {
                return;
            }
            MsgData_sSendWeekDayInfo data = parameter.msgParameter as MsgData_sSendWeekDayInfo;
            OperationalActivityToggle toggle = null;
            if (data.shoptype == 0)
            {
                m_VIPWeekPanel.OnRequestVIPInfo(ge, parameter);
                toggle = GetToggle("m_VIPWeekPanel");
                if (toggle != null)
                    toggle.m_SpriteHint.gameObject.SetActive(OperationalActivityMgr.Instance.GetVIPWeekMallHint());
            }
            else if (data.shoptype == 1)
            {
                m_VIPDayPanel.OnRequestVIPInfo(ge, parameter);
                toggle = GetToggle("m_VIPDayPanel");
                if (toggle != null)
                    toggle.m_SpriteHint.gameObject.SetActive(OperationalActivityMgr.Instance.GetVIPDayMallHint());
            }
        }
        /// <summary>
        /// Routes purchase results by the same shoptype split as OnGetVIPMallInfo.
        /// </summary>
        void OnGetVIPMallBuyResult(GameEvent ge, EventParameter parameter)
        {
            if (parameter == null)
            {
                return;
            }

            if (parameter.msgParameter == null)
            {
                return;
            }
            MsgData_sSendWeekDayItem data = parameter.msgParameter as MsgData_sSendWeekDayItem;
            if (data.shoptype == 0)
            {
                m_VIPWeekPanel.OnRequestVIPActivityResult(ge, parameter);
            }
            else if (data.shoptype == 1)
            {
                m_VIPDayPanel.OnRequestVIPActivityResult(ge, parameter);
            }
        }
        void OnInfoUpdate(GameEvent ge, EventParameter parameter)
        {
            m_DominateAssitPanel.OnInfoUpdate(ge, parameter);
        }
        void OnAwardResult(GameEvent ge, EventParameter parameter)
        {
            m_DominateAssitPanel.OnAwardResult(ge, parameter);
        }
        /// <summary>
        /// Linear search by the page field name stored on each tab; returns the first match, or
        /// null when tabs are not built yet or the activity was filtered out in InitTabs, so every
        /// caller checks for null.
        /// </summary>
        OperationalActivityToggle GetToggle(string name)
        {
            if (m_ToggleList == null)
            {
                return null;
            }

            for (int i = 0; i < m_ToggleList.Count; ++i)
            {
                OperationalActivityToggle toggle = m_ToggleList[i];
                if (toggle.m_MapingClassName.Equals(name))
                {
                    return toggle;
                }
            }
            return null;
        }

        /// <summary>
        /// Comparison for List.Sort giving ascending sortIndex: 3 against 7 yields -4, so the row
        /// with 3 comes first. List.Sort is not stable, so rows with equal indices may come out in
        /// either order.
        /// </summary>
        public static int sortIndex(OperationalSort t1, OperationalSort t2)
        {
            return t1.sortIndex - t2.sortIndex;
        }
        /// <summary>
        /// Runs once per show, from the first feast reply.
        /// </summary>
        void OnShowFinish()
        {
            // Tabs are built first so the hint update and the replies to the requests below can
            // find their toggles.
            InitTabs();
            UpdateHintSprite();
           NetLogicGame.Instance.sendReqSignInfo();
           NetLogicGame.Instance.sendReqLevelPrizeList();
           NetLogicGame.Instance.sendReqFundLevelList();
           NetLogicGame.Instance.sendReqRechargeList();
           NetLogicGame.Instance.sendTotalFundInfo();
           NetLogicGame.Instance.sendGetBaoWuHdInfo();
           NetLogicGame.Instance.sendReqVIPMallInfo(0);
           NetLogicGame.Instance.sendReqVIPMallInfo(1);
           CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_UI_PANEL_CONNECT_START, null);
        }

        public void InitTabs()
        {
            m_GridToggle.DestroyAll();
            // The open-server day gates several tabs below.
            int openserverday = OperationalActivityMgr.Instance.GetOpenServerDay();
            LogMgr.UnityLog((string.Format("开服{0}天", openserverday)));
            m_ToggleList = new List<OperationalActivityToggle>();
            m_ArrMappingClassName = new List<OperationalSort>();
            CsvTable table = CsvMgr.Instance.getTable("OperationalSort");
            // A missing table leaves both lists empty, so no tabs are created.
            if (table != null)
            {
                for (int i = 0; i < table.mList.Count; i++)
                {
                    OperationalSort data = table.mList[i] as OperationalSort;
                    if (data == null)
                    {
                        continue;
                    }

                    // Each gated activity is added only when its condition holds; rows with any
                    // other className are always added.
                    if (data.className.Equals("m_DominateAssitPanel"))
                    {
                        if (OperationalActivityMgr.Instance.IsDAOpen())
                            m_ArrMappingClassName.Add(data);
                    }
                    else if (data.className.Equals("m_DayRechargePanel"))
					{
						// Inclusive day window: with SingleRechargeLag 3 and SingleRechargeclose
						// 7, days 3 through 7 show the tab and day 8 does not.
						if (openserverday >= OperationalActivityMgr.Instance.SingleRechargeLag && openserverday <= OperationalActivityMgr.Instance.SingleRechargeclose)
							m_ArrMappingClassName.Add(data);
					}
                    else if (data.className.Equals("m_RankPowerPanel"))
					{
                        // Shown from day 1 through powerrankclose, both ends included.
                        if (openserverday >= 1 && openserverday <= OperationalActivityMgr.Instance.powerrankclose)
							m_ArrMappingClassName.Add(data);
					}
                    else if (data.className.Equals("m_LocalTyrantsGiftsPanel"))
					{
                        if (openserverday >= 1 && openserverday <= OperationalActivityMgr.Instance.VipPrizeclose)
							m_ArrMappingClassName.Add(data);
					}
                    else if (data.className.Equals("m_SignInRecord7Panel"))
					{
                        // Open-ended: shown from SignWeekOpenTime onward.
                        if (openserverday >= OperationalActivityMgr.Instance.SignWeekOpenTime)
							m_ArrMappingClassName.Add(data);
					}
                    else if (data.className.Equals("m_SignInRechargePanel"))
					{
                        if (openserverday >= OperationalActivityMgr.Instance.DepositpakOpenTime)
							m_ArrMappingClassName.Add(data);
					}
					else if (data.className.Equals("m_ExchangeAwardPanel"))
					{
						// Shown only when the global HaremSwitch equals 1.
						if (CsvMgr.GetGlobalConfig().HaremSwitch ==1 )
                            m_ArrMappingClassName.Add(data);
					}
                    else if (data.className.Equals("m_BaowuSuitPanel"))
					{
						if (BaowuOperatingActivityMgr.Instance.GetOpenActive())
							m_ArrMappingClassName.Add(data);
					}
                    else
                    {
                        m_ArrMappingClassName.Add(data);
                    }
                }
            }

            m_ArrMappingClassName.Sort(sortIndex);
            m_ToggleList.Clear();
            for (int i = 0; i < m_ArrMappingClassName.Count; i++)
            {
                // One prefab instance per sorted row, parented under the grid.
                var obj = NGUITools.AddChild(m_GridToggle.gameObject, CoreEntry.gResLoader.Load("UI/Prefabs/OperationalActivityPanel/OperationalActivityToggle", typeof(GameObject)) as GameObject);

                // A failed load or missing component returns at once, so later rows get no tab and
                // repositionNow is not set.
                if (obj == null)
                {
                    return;
                }

                OperationalActivityToggle toggle = obj.GetComponent<OperationalActivityToggle>();

                if (toggle == null)
                {
                    return;
                }
                m_ToggleList.Add(toggle);

                // The stored name links the tab to a page field for GetToggle and
                // OnToggleStateChange.
                toggle.m_MapingClassName = m_ArrMappingClassName[i].className;

                UIToggle toggleComp = obj.GetComponent<UIToggle>();
                // The delegate calls OnToggleStateChange by name with this tab as its argument, so
                // each tab's change event drives its own page.
                EventDelegate tabsChangeDelegate = new EventDelegate(this, "OnToggleStateChange");
                tabsChangeDelegate.parameters[0] = new EventDelegate.Parameter();
                tabsChangeDelegate.parameters[0].obj = toggle;
                // Hints start hidden and are set afterwards by UpdateHintSprite and the message
                // handlers.
                toggle.m_SpriteHint.gameObject.SetActive(false);
                // The first tab in sorted order is selected by default.
                if (i == 0)
                {
                    toggleComp.startsActive = true;
                    toggleComp.value = true;
                }
                toggle.m_LabelTitle.text = m_ArrMappingClassName[i].buttonName;
                toggle.m_LabelTitle1.text = m_ArrMappingClassName[i].buttonName;
                EventDelegate.Add(toggleComp.onChange, tabsChangeDelegate);
            }
            // Asks the grid to lay out the new tabs; its onReposition then resets the scroll view.
            m_GridToggle.repositionNow = true;
            
        }
        /// <summary>
        /// Sets hint sprites for several tabs from manager state; tabs that were not created are
        /// skipped.
        /// </summary>
        private void UpdateHintSprite()
        {
            OperationalActivityToggle toggle = GetToggle("m_RankPowerPanel");
            if (toggle != null)
                toggle.m_SpriteHint.gameObject.SetActive(OperationalActivityMgr.Instance.GetPowerRankHint());

            // Uses the value saved by the last feast reply rather than a manager call.
            toggle = GetToggle("m_FoodPanel");
            if (toggle != null)
                toggle.m_SpriteHint.gameObject.SetActive(bFastHint);

            toggle = GetToggle("m_LocalTyrantsGiftsPanel");
            if (toggle != null)
                toggle.m_SpriteHint.gameObject.SetActive(OperationalActivityMgr.Instance.GetVipPrizeHint());

            toggle = GetToggle("m_FullScaleWelfarePanel");
            if (toggle != null)
                toggle.m_SpriteHint.gameObject.SetActive(OperationalActivityMgr.Instance.GetTotalFundHint());

            toggle = GetToggle("m_DayRechargePanel");
            if (toggle != null)
                toggle.m_SpriteHint.gameObject.SetActive(OperationalActivityMgr.Instance.GetSingleRechargeHint());

            // These last two hints are only ever switched on here; they start hidden when InitTabs
            // creates the tabs.
            toggle = GetToggle("m_SigInFoundPanel");
            if (toggle != null)
            if (OperationalActivityMgr.Instance.GetSingInFoundHint())
                toggle.m_SpriteHint.gameObject.SetActive(true);

            toggle = GetToggle("m_BaowuSuitPanel");
            if (toggle != null && BaowuOperatingActivityMgr.Instance.ISMainUIHint())
                toggle.m_SpriteHint.gameObject.SetActive(true);
        }
        /// <summary>
        /// Reflection maps a tab to its page: GetField finds a public field of this class named by
        /// m_MapingClassName, then that page's parameterless public Show or Hide is invoked. The
        /// name must match such a field, and the page type must have those methods.
        /// </summary>
        void OnToggleStateChange(OperationalActivityToggle toggle)
        {
            object obj = this.GetType().GetField(toggle.m_MapingClassName).GetValue(this);
            if (obj == null)
            {
                return;
            }
            UIToggle tabsToggle = toggle.GetComponent<UIToggle>();
            // A tab whose value is true shows its page; one whose value turned false hides it.
            if (tabsToggle.value == true)
            {
                obj.GetType().GetMethod("Show").Invoke(obj, new object[0]);
            }
            else
            {
                obj.GetType().GetMethod("Hide").Invoke(obj, new object[0]);
            }
        }

        /// <summary>
        /// Selects the fund tab by setting it true and every other tab false; each value change
        /// runs OnToggleStateChange, so the fund page shows and the others hide. If no fund tab
        /// exists, every tab ends up deselected.
        /// </summary>
        public void GotoBuyFund()
        {
            OperationalActivityToggle toggle = GetToggle("m_SigInFoundPanel");
            for (int i = 0; i < m_ToggleList.Count; ++i)
            {
                OperationalActivityToggle tp = m_ToggleList[i];
                if (tp.m_MapingClassName == "m_SigInFoundPanel")
                {
                    tp.GetComponent<UIToggle>().value = true;
                }
                else
                {
                    tp.GetComponent<UIToggle>().value = false;
                }
            }
        }

        /// <summary>
        /// Hides the top bar opened in OnEnableShow, then returns to the previous panel, falling
        /// back to the main UI panel when ReturnPrePanel returns false.
        /// </summary>
        public override void OnReturnPrePanel(bool hasEffect)
        {
            m_CommonTopBar.Hide(true);

            if (!MainPanelMgr.Instance.ReturnPrePanel(true))
            {
                MainPanelMgr.Instance.ShowPanel("PanelMainUI");
            }
        }
        /// <summary>
        /// Returns the fixed display name for this panel.
        /// </summary>
        public override string getPanelName()
        {
            return "精彩活动";
        }
    }
}
