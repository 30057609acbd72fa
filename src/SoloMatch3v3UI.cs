/*
 * Drives a 3v3 arena matchmaking panel, from sign-up through a timed search to a countdown into
 * battle. Show requests the player's challenge data, resets the panel to idle and builds the
 * player's team. The challenge button first asks the server whether the activity is open, and only
 * then does WaitingOthers either sign up with the team's scaled attributes or cancel. Event
 * handlers store the opponent's view data, the enter-scene message and the target info in fields.
 * Each frame Update checks whether all three have arrived, and if so it shows the enemy team and
 * starts a five-second countdown; if not, it gives up after 40 seconds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using RENNOTIA;

public class SoloMatch3v3UI : PanelBase
{
    /// <summary>
    /// Daily challenge cap: FormatChallengingTimes counts remaining tries down from it, and
    /// onGetData shows the "left times" widget only while used tries are below it.
    /// </summary>
    private const int MaxTimes = 5;
    public UIButton m_ButtonChallenge;
    public UIButton m_ButtonReturn;
    public UIGrid m_GridTeam;
    public UIGrid m_GridEnemy;
    public UIButton m_ButtonAjust;
    public UILabel m_LabelMyName;
    public UILabel m_LabelMyPower;
    public UILabel m_LabelEnemyName;
    public UILabel m_LabelEnemyPower;
    public UILabel m_LabelSearch;
    public UILabel ButtonChallenge_Label;
    public GameObject m_LeftTimes;
    public UILabel Left_Times_Num;
    public UIButton m_ButtonShop;

    /// <summary>
    /// Static, so it is shared by every instance; RequireToEnter overwrites it, and both the
    /// open-check request and the GE_IS_OPEN filter read it.
    /// </summary>
    private static int Sp_Activity_ID = 13;
    public UIButton m_ButtonRank;
    /// <summary>
    /// True from sign-up until Reset or a timeout; while set, Update polls for the match messages,
    /// and WaitingOthers treats the next click as a cancel.
    /// </summary>
    bool bStartSearching = false;
    /// <summary>
    /// Set once a match is found; it stops the search-time label and the 40-second timeout from
    /// running during the countdown.
    /// </summary>
    bool bReadyEnterGame = false;
    int signUpId = 864;                                                    // 参赛的地图ID

    KofMgr GameInstance = null;
    public AwardTips m_AwardTips;
    void Awake()
    {
        // Looks up the widgets by child name, replacing whatever the inspector assigned to these
        // public fields.
        m_LeftTimes = FindComponentDeepSearch<UILabel>("Left_Times").gameObject;
        Left_Times_Num = FindComponentDeepSearch<UILabel>("Left_Times_Num");
        ButtonChallenge_Label = FindComponentDeepSearch<UILabel>("ButtonChallenge_Label");
        m_ButtonShop = FindComponentDeepSearch<UIButton>("ButtonShop");
        m_ButtonRank = FindComponentDeepSearch<UIButton>("ButtonRank");

        // Find Kof instance
        OnlineGameMgr gameMgr = CoreEntry.gOnlineGameMgrHub.GetByFunctionSystem(OnlineGameMgr.Type.Kof3v3);
        if (gameMgr != null)
        {
            GameInstance = gameMgr as Kof3v3Mgr;
            if (GameInstance != null)
            {
                // Points the manager at the same map ID that the sign-up and cancel requests send.
                GameInstance.MapId = signUpId;
            }
        }
    }

    // Use this for initialization
    void Start()
    {
        // Only shop and rank are wired here; the challenge and adjust handlers are attached on
        // every Show instead.
        UIEventListener.Get(m_ButtonShop.gameObject).onClick = OnShopClick;
        UIEventListener.Get(m_ButtonRank.gameObject).onClick = OnRankClick;
    }

    private void OnShopClick(GameObject obj)
    {
        {
            // isEnabled is cleared on this button during matchmaking, so the Disabled check blocks
            // opening the arena store mid-search.
            if (this.m_ButtonShop.state != UIButtonColor.State.Disabled)
            {
                // The static store type must be set before ShowPanel so the mall panel opens on
                // the arena store.
                CommonMallUI.m_StoreType = (int)MallStoreType.ArenaStore;
                MainPanelMgr.Instance.ShowPanel("CommonMallUI", true, null);
            }
        }
    }

    public void OnRankClick(GameObject obj)
    {
        {
            // Like the shop, ranking can't be opened while a search has the button disabled.
            if (this.m_ButtonRank.state != UIButtonColor.State.Disabled)
            {
                MainPanelMgr.Instance.ShowPanel("PvpRankPanel", true, null);
            }
        }
    }

    void OnEnable()
    {
        // These five listeners feed the matchmaking state; OnDisable removes the same set, and
        // Hide(true) also removes them.
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_VIEWACTOR, GE_MSG_VIEWACTOR);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_FUBEN_ON_ENTER_SCENE, GE_MSG_FUBEN_ON_ENTER_SCENE);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_1V1_TARGETACTORID, GE_MSG_1V1_TARGETACTORID);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_1V1_DATA, this.onGetData);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_SYNSIGNINFO, GE_MSG_SYNSIGNINFO);
    }

    void OnDisable()
    {
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_VIEWACTOR, GE_MSG_VIEWACTOR);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_FUBEN_ON_ENTER_SCENE, GE_MSG_FUBEN_ON_ENTER_SCENE);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_1V1_TARGETACTORID, GE_MSG_1V1_TARGETACTORID);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_1V1_DATA, this.onGetData);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_SYNSIGNINFO, GE_MSG_SYNSIGNINFO);
    }

    /// <summary>
    /// Three match messages, which can arrive in any order; Update treats a match as found only
    /// once all three are non-null.
    /// </summary>
    MsgData_sActorViewActorData msgViewActorData = null;
    MsgData_sEnterScene msgEnterScene = null;
    MsgData_sRealTimePK1v1TargetInfo msgTargetInfo = null;

    /// <summary>
    /// Latest challenge data from the server; both onGetData and the red-hint handler write it.
    /// </summary>
    MsgData_sRealTimePK1v1Data m_Data = null;
    void GE_MSG_SYNSIGNINFO(GameEvent ge, EventParameter paramter)
    {
        MsgData_sSynToSignUpInfo info = paramter.msgParameter as MsgData_sSynToSignUpInfo;
     
        if (info != null)
        {
            // A negative map ID in the sign-up sync means the server rejected the entry; a
            // single-button dialog is shown and the panel goes back to idle.
            if (info.mapid < 0)
            {
                TipsDialog.SetSingleText("人物数据被篡改,导致异常", "确定", null);
                Reset();
            }
        }
    }
    /// <summary>
    /// Returns "remaining/5", clamped at zero, e.g. times 2 gives "3/5" and times 7 gives 5-7=-2,
    /// clamped to "0/5".
    /// </summary>
    public static string FormatChallengingTimes(int times)
    {
        int num = MaxTimes - times;
        if (num < 0)
        {
            num = 0;
        }
        string result = num + "/" + MaxTimes.ToString();
        return result;
    }
    /// <summary>
    /// Returns true when no tries are left, e.g. times 5 gives 5-5=0, which is below 1, so true. In
    /// debug mode it always returns false, and the tip is shown only when shouldTakeTips is set.
    /// </summary>
    public static bool IsChallengingTimesOver(int times, bool shouldTakeTips)
    {
        if (!OnlineGameMgr.isDebug)
        {
            int num = MaxTimes - times;
            if (num < 1)
            {
                if (shouldTakeTips)
                    Tips.SetTipsText("今日挑战次数用完", "OnItemClick");


                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Handles the server's challenge-data reply: it updates the remaining-tries display, the red
    /// hint and the list of win rewards.
    /// </summary>
    void onGetData(GameEvent ge, EventParameter parameter)
    {
        if (parameter == null)
        {
            return;
        }

        if (parameter.msgParameter == null)
        {
            return;
        }

        m_Data = parameter.msgParameter as MsgData_sRealTimePK1v1Data;

        if (m_Data == null)
        {
            return;
        }
        if (m_LeftTimes != null)
        {
            // The remaining-tries widget is hidden once the cap is reached, e.g. at times 5.
            m_LeftTimes.SetActive(m_Data.times < MaxTimes);
        }
        SetLabelText(Left_Times_Num, FormatChallengingTimes(m_Data.times));
        // Reports whether the activity is open (isopen non-zero) to the red-hint system when the
        // base class asks for it.
        if (ShouldConsumeRedHintInfoData())
        {
            if (m_Data.isopen != 0)
                ComsuneRedHintInfoData(true);
            else
                ComsuneRedHintInfoData(false);
        }
        Configs.GlobalConfigure configRecord = CsvMgr.GetGlobalConfig();
        // The reward items come from ExpChar record 1.
        Configs.ExpChar pvpRecord = Configs.CsvLoader.GetRecordExpChar(1);
        // Awake is called by hand, so the tips widget is initialised before Clear and AddItem,
        // whatever its own lifecycle has done.
        m_AwardTips.Awake();
        m_AwardTips.Clear();
        // While tries remain, two reward items (_0 and _1) are listed; once the cap is reached, a
        // single other item is shown instead.
        if (m_Data.times < MaxTimes)
        {
            m_AwardTips.AddItem(pvpRecord.xuezhanWinItemID_0, pvpRecord.xuezhanWinItemNum_0);
            m_AwardTips.AddItem(pvpRecord.xuezhanWinItemID_1, pvpRecord.xuezhanWinItemNum_1);
        }
        else
        {
            m_AwardTips.AddItem(pvpRecord.xuezhanWinItemID, pvpRecord.xuezhanWinItemNum);
        }
    }
    public override void Show(bool enable)
    {
        base.Show(enable);
        if (enable)
        {
            // The top bar is opened 0.1 s later through Invoke; m_CommonTopBar stays unset until
            // then, and OnReturnPrePanel reads it.
            Invoke("DelayShowTopBar", 0.1f);
            // The reply arrives as GE_MSG_1V1_DATA and is handled by onGetData, which is
            // registered in OnEnable.
            NetLogicGame.Instance.sendReqRealTimePK1V1Data();
            Reset();
            UpdateMyTeam();
            // Reassigning onClick, rather than adding to it, means repeated Shows don't stack
            // handlers.
            UIEventListener.Get(m_ButtonChallenge.gameObject).onClick = OnChallengeButtonClick;
            UIEventListener.Get(m_ButtonAjust.gameObject).onClick = OnAdjustButtonClick;
        }
    }

    public override void Hide(bool disable)
    {
        base.Hide(disable);
        if (disable)
        {
            // A pending sign-up is cancelled on close unless the match has already started, so the
            // server doesn't match a player who has left.
            if (!GameInstance.IsKofStart())
            {
                NetLogicGame.Instance.sendReqCancelRealTimePK1V1Challenge(signUpId);
            }
            GameInstance.KofMatchingShow = false;
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_VIEWACTOR, GE_MSG_VIEWACTOR);
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_FUBEN_ON_ENTER_SCENE, GE_MSG_FUBEN_ON_ENTER_SCENE);
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_1V1_TARGETACTORID, GE_MSG_1V1_TARGETACTORID);
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_1V1_DATA, this.onGetData);
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_SYNSIGNINFO, GE_MSG_SYNSIGNINFO);
        }
    }

    void Reset()
    {
        // Restarts the search clock and drops any partly received match messages, so a later
        // search can't finish with stale data.
        PiPeiTime = Time.time;
        PiPeiTimeLast = 0;
        msgViewActorData = null;
        msgEnterScene = null;
        msgTargetInfo = null;
        bStartSearching = false;
        bReadyEnterGame = false;
       
        m_LabelSearch.gameObject.SetActive(false);
        m_GridEnemy.gameObject.SetActive(false);
        m_LabelEnemyName.gameObject.SetActive(false);
        m_LabelEnemyPower.gameObject.SetActive(false);
        m_ButtonChallenge.gameObject.SetActive(true);
        ButtonChallenge_Label.text = "开始战斗";
        EventParameter paramEnter = new EventParameter();
        paramEnter.intParameter = 1;
        // intParameter 1 re-enables the top bar's return button; WaitingOthers sends 0 to disable
        // it while searching.
        CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_UI_COMMONTOPBAR_ENABLE_RETURN, paramEnter); 
        m_ButtonAjust.isEnabled = true;
        m_ButtonShop.isEnabled = true;
        m_ButtonRank.isEnabled = true;
    }

    void CancleSignUp()
    {
        NetLogicGame.Instance.sendReqCancelRealTimePK1V1Challenge(signUpId);
    }

    void OnChallengeButtonClick(GameObject btnObj)
    {
        // The listener is added per click and removed in GE_IS_OPEN, so each click handles exactly
        // one open-check reply.
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_IS_OPEN, GE_IS_OPEN);
        NetLogicGame.Instance.sendReqReqActivityIsOpen((byte)Sp_Activity_ID);
        WaitDialog waitDialog = MainPanelMgr.Instance.ShowDialog("WaitDialogEx") as WaitDialog;
        if (waitDialog != null)
        {
            // The wait dialog closes itself after 5 s if no reply hides it sooner.
            waitDialog.DelayHide(5f);
        }
    }

    /// <summary>
    /// Toggles matchmaking: the first call signs up with the team's attributes and locks the UI; a
    /// call while searching resets and cancels.
    /// </summary>
    void WaitingOthers()
    {
        GameInstance.KofMatchingShow = true;
        // Clears the manager's map ID before a new search.
        GameInstance.m_mapid = 0;
        if (!bStartSearching) // Start searching
        {
            // Start Matching
            List<MsgData_cCheckProp> attr = new List<MsgData_cCheckProp>();
            // Team slot key 1 is the team used here and in UpdateMyTeam; empty slots are skipped,
            // so the list holds only the members that are present.
            BaseAttr[] baseAttrs = CardMgr.Instance.TeamDict[1];
            for (int i = 0; i < baseAttrs.Length; i++)
            {
                if (baseAttrs[i] == null)
                    continue;
                BaseAttr baseAttr = baseAttrs[i];
                MsgData_cCheckProp prop = new MsgData_cCheckProp();
                // Each member's stats are sent as 27 items of type 1 to 27, each value multiplied
                // by 100 and truncated to a uint, e.g. MaxHP 1234.567 becomes 123456.
                prop.petid = (ushort)baseAttr.ResID;
                prop.props = new List<MsgData_cCheckPropItem>();
                MsgData_cCheckPropItem item;
                item = new MsgData_cCheckPropItem();
                item.ntype = 1;
                item.nvalue = (uint)(baseAttr.MaxHP * 100.0f);
                prop.props.Add(item);

                item = new MsgData_cCheckPropItem();
                item.ntype = 2;
                item.nvalue = (uint)(baseAttr.m_MaxHpPercent * 100.0f);
                prop.props.Add(item);

                item = new MsgData_cCheckPropItem();
                item.ntype = 3;
                item.nvalue = (uint)(baseAttr.PAtk * 100.0f);
                prop.props.Add(item);

                item = new MsgData_cCheckPropItem();
                item.ntype = 4;
                item.nvalue = (uint)(baseAttr.m_PAtkPercent * 100.0f);
                prop.props.Add(item);

                item = new MsgData_cCheckPropItem();
                item.ntype = 5;
                item.nvalue = (uint)(baseAttr.PDef * 100.0f);
                prop.props.Add(item);

                item = new MsgData_cCheckPropItem();
                item.ntype = 6;
                item.nvalue = (uint)(baseAttr.m_PDefPercent * 100.0f);
                prop.props.Add(item);

                item = new MsgData_cCheckPropItem();
                item.ntype = 7;
                item.nvalue = (uint)(baseAttr.MAtk * 100.0f);
                prop.props.Add(item);

                item = new MsgData_cCheckPropItem();
                item.ntype = 8;
                item.nvalue = (uint)(baseAttr.m_MaTkPercent * 100.0f);
                prop.props.Add(item);

                item = new MsgData_cCheckPropItem();
                item.ntype = 9;
                item.nvalue = (uint)(baseAttr.MDef * 100.0f);
                prop.props.Add(item);

                item = new MsgData_cCheckPropItem();
                item.ntype = 10;
                item.nvalue = (uint)(baseAttr.m_MDefPercent * 100.0f);
                prop.props.Add(item);

                item = new MsgData_cCheckPropItem();
                item.ntype = 11;
                item.nvalue = (uint)(baseAttr.Speed * 100.0f);
                prop.props.Add(item);

                item = new MsgData_cCheckPropItem();
                item.ntype = 12;
                item.nvalue = (uint)(baseAttr.SpeedPercent * 100.0f);
                prop.props.Add(item);

                item = new MsgData_cCheckPropItem();
                item.ntype = 13;
                item.nvalue = (uint)(baseAttr.CRIRate * 100.0f);
                prop.props.Add(item);

                item = new MsgData_cCheckPropItem();
                item.ntype = 14;
                item.nvalue = (uint)(baseAttr.FreeCRIRate * 100.0f);
                prop.props.Add(item);

                item = new MsgData_cCheckPropItem();
                item.ntype = 15;
                item.nvalue = (uint)(baseAttr.CRIDmgRate * 100.0f);
                prop.props.Add(item);

                item = new MsgData_cCheckPropItem();
                item.ntype = 16;
                item.nvalue = (uint)(baseAttr.DmgRatePercent * 100.0f);
                prop.props.Add(item);

                item = new MsgData_cCheckPropItem();
                item.ntype = 17;
                item.nvalue = (uint)(baseAttr.DmgResistRatePercent * 100.0f);
                prop.props.Add(item);

                item = new MsgData_cCheckPropItem();
                item.ntype = 18;
                item.nvalue = (uint)(baseAttr.AtkSpeed * 100.0f);
                prop.props.Add(item);

                item = new MsgData_cCheckPropItem();
                item.ntype = 19;
                item.nvalue = (uint)(baseAttr.AtkSpeedPercent * 100.0f);
                prop.props.Add(item);

                item = new MsgData_cCheckPropItem();
                item.ntype = 20;
                item.nvalue = (uint)(baseAttr.SuckPercent * 100.0f);
                prop.props.Add(item);

                item = new MsgData_cCheckPropItem();
                item.ntype = 21;
                item.nvalue = (uint)(baseAttr.PBouncePercent * 100.0f);
                prop.props.Add(item);

                item = new MsgData_cCheckPropItem();
                item.ntype = 22;
                item.nvalue = (uint)(baseAttr.MBouncePercent * 100.0f);
                prop.props.Add(item);

                item = new MsgData_cCheckPropItem();
                item.ntype = 23;
                item.nvalue = (uint)(baseAttr.Heal * 100.0f);
                prop.props.Add(item);

                item = new MsgData_cCheckPropItem();
                item.ntype = 24;
                item.nvalue = (uint)(baseAttr.Hit * 100.0f);
                prop.props.Add(item);

                item = new MsgData_cCheckPropItem();
                item.ntype = 25;
                item.nvalue = (uint)(baseAttr.Evade * 100.0f);
                prop.props.Add(item);

                item = new MsgData_cCheckPropItem();
                item.ntype = 26;
                item.nvalue = (uint)(baseAttr.EvadeRecover * 100.0f);
                prop.props.Add(item);

                item = new MsgData_cCheckPropItem();
                item.ntype = 27;
                item.nvalue = (uint)(baseAttr.Ignore * 100.0f);
                prop.props.Add(item);


                // The count must match the list; here it is always 27.
                prop.propscount = (byte)prop.props.Count;
                attr.Add(prop);
            }
            // A cancel is sent first so any earlier sign-up is cleared before the new one.
            NetLogicGame.Instance.sendReqCancelRealTimePK1V1Challenge(signUpId);
            NetLogicGame.Instance.sendReqRealTimePK1V1Challenge(signUpId, attr); // 报名
            bStartSearching = true;
            m_LabelSearch.gameObject.SetActive(true);
            m_LabelSearch.text = string.Empty;
            m_ButtonChallenge.gameObject.SetActive(true);
            ButtonChallenge_Label.text = "取消匹配";
            // The search clock starts here; Update compares Time.time against it for the label and
            // the 40-second timeout.
            PiPeiTime = Time.time;
            EventParameter paramEnter = new EventParameter();
            paramEnter.intParameter = 0;
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_UI_COMMONTOPBAR_ENABLE_RETURN, paramEnter);
      
            // Adjust, shop and rank are locked so the team and panels can't change mid-search;
            // Reset re-enables them.
            m_ButtonAjust.isEnabled = false;
            m_ButtonShop.isEnabled = false;
            m_ButtonRank.isEnabled = false;
        }
        else // Cancel searching
        {
            Reset();
            // Reset runs before the cancel request, so the UI returns to idle without waiting for
            // the server.
            CancleSignUp();
        }
    }

    void GE_IS_OPEN(GameEvent ge, EventParameter paramter)
    {
        MsgData_sActivityIsOpen msgData_sActivityIsOpen = paramter.msgParameter as MsgData_sActivityIsOpen;
        // Replies for other activity IDs are ignored, but the listener is still removed and the
        // wait dialog hidden below, so such a reply ends this click's check.
        if (msgData_sActivityIsOpen != null && msgData_sActivityIsOpen.ActivityID == Sp_Activity_ID)
        {
            // A result of 0 means the activity can be entered; any other value shows a "not open
            // yet" tip.
            if (msgData_sActivityIsOpen.result == 0) // 可以进入
            {
                WaitingOthers();
            }
            else
            {
                Tips.SetTipsText("活动未到开放时间", string.Empty);
            }
        }
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_IS_OPEN, GE_IS_OPEN);
        MainPanelMgr.Instance.HideDialog("WaitDialogEx");
    }

    void OnAdjustButtonClick(GameObject btnObj)
    {
        {
            if (this.m_ButtonAjust.state != UIButtonColor.State.Disabled)
            {
                // The OK and return buttons of the adjust dialog are both pointed at
                // OnAdjustPanelClose, so the team grid is rebuilt however the dialog is closed.
                CommonTeamAjustUI panel = MainPanelMgr.Instance.ShowDialog("CommonTeamAjustUI") as CommonTeamAjustUI;
                UIEventListener.Get(panel.m_ButtonOK.gameObject).onClick = OnAdjustPanelClose;
                UIEventListener.Get(panel.m_ButtonReturn.gameObject).onClick = OnAdjustPanelClose;
            }
        }
    }

    void OnAdjustPanelClose(GameObject btnObj)
    {
        UpdateMyTeam();
    }

    void GE_MSG_VIEWACTOR(GameEvent ge, EventParameter paramter)
    {
        MsgData_sActorViewActorData msgData_sActorViewActorData = paramter.msgParameter as MsgData_sActorViewActorData;
        // The view data is looked up in the manager by targetactorid, and only once the target ID
        // is known; this message, the enter-scene message and the target-info message all retry
        // the lookup, so it succeeds whichever arrives last.
        if (GameInstance.targetactorid != 0)
        {
            msgViewActorData = GameInstance.FindViewActorData(GameInstance.targetactorid);
        }
    }

    void GE_MSG_FUBEN_ON_ENTER_SCENE(GameEvent ge, EventParameter paramter)
    {
        // Stores the enter-scene message for Update's three-way check.
        msgEnterScene = paramter.msgParameter as MsgData_sEnterScene;
        if (GameInstance.targetactorid != 0)
        {
            msgViewActorData = GameInstance.FindViewActorData(GameInstance.targetactorid);
        }
    }

    void GE_MSG_1V1_TARGETACTORID(GameEvent ge, EventParameter paramter)
    {
        // Stores the target info for Update's three-way check.
        msgTargetInfo = paramter.msgParameter as MsgData_sRealTimePK1v1TargetInfo;
        if (GameInstance.targetactorid != 0)
        {
            msgViewActorData = GameInstance.FindViewActorData(GameInstance.targetactorid);
        }
    }

    IEnumerator Countdownfunc()
    {
        // Counts down 5, 4, 3, 2, 1 with one second per step, then enters the scene, about five
        // seconds after the match was found.
        for (int i = 5; i > 0; i--)
        {
            m_LabelSearch.text = "匹配成功，" + i + "秒后进入战斗!";
            yield return new WaitForSeconds(1);
        }
        GameInstance.OnEnterScene();
        //找到了玩家
        yield return null;
    }
    /// <summary>
    /// Time.time when the current search began, set by Reset and by sign-up.
    /// </summary>
    public float PiPeiTime;
    /// <summary>
    /// Reset sets it to 0 and nothing else changes it, so after the first second of a search the
    /// label is rewritten every frame.
    /// </summary>
    public float PiPeiTimeLast = 0;
    // Update is called once per frame

    void Update()
    {
        if (bStartSearching)
        {
            // Fires only when all three messages are present. msgViewActorData is not cleared
            // afterwards, but clearing the other two stops this branch from running again next
            // frame.
            if (msgViewActorData != null && msgEnterScene != null && msgTargetInfo != null)
            {
                Tips.SetTipsText("匹配成功", string.Empty);
                m_ButtonChallenge.gameObject.SetActive(false);
                SetEnemyInfo(msgViewActorData);
                // The manager is told to wait for the game start before the countdown coroutine
                // begins.
                GameInstance.BeginWaitingStartGame();
                msgEnterScene = null;
                msgTargetInfo = null;   
                StartCoroutine(Countdownfunc());
                bReadyEnterGame = true;

            }
            if (bReadyEnterGame == false)
            {
                float nowTime = Time.time - PiPeiTime;
                // E.g. 3.6 s into the search: 0 < 2.6 and the label is active, so it shows 4
                // seconds, since Convert.ToInt32 rounds rather than truncates.
                if (PiPeiTimeLast < (nowTime - 1.0f) && m_LabelSearch.gameObject.activeInHierarchy && !bReadyEnterGame)
                {
                    m_LabelSearch.text = "正在匹配:" + Convert.ToInt32(nowTime) + "秒";
                }
                // After 40 s with no match, searching stops, a "match failed" tip is shown, and
                // the panel resets and cancels the sign-up.
                if (nowTime > 40.0)
                {
                    bStartSearching = false;
                    Tips.SetTipsText("匹配失败", string.Empty);
                    Reset();
                    CancleSignUp();
                }

            }
        }
    }

    /// <summary>
    /// Fills the enemy half of the panel from the opponent's view data; it builds up to three
    /// member cards and shows the opponent's power.
    /// </summary>
    private void SetEnemyInfo(MsgData_sActorViewActorData view)
    {
        m_LabelEnemyName.text = "Lv." + view.level + " " + view.actorname;
        m_GridEnemy.DestroyAll();
        m_LabelSearch.gameObject.SetActive(true);
        m_GridEnemy.gameObject.SetActive(true);
        m_LabelEnemyName.gameObject.SetActive(true);
        m_LabelEnemyPower.gameObject.SetActive(true);
        // Data is fetched again by actor ID rather than taken from the argument; if the lookup or
        // the appearance data is missing, every slot is skipped and the grid stays empty.
        MsgData_sActorViewActorData targetViewData = GameInstance.FindViewActorData(view.actorid);
        List<PlayerAttr> playerAttrList = ChallengeTeamManager.InitRemoteRealPlayerAttrList(targetViewData);
        // Exactly three slots are tried, matching the 3v3 format; a slot whose attributes are null
        // is skipped but still counts toward the order number.
        for (byte i = 0; i < 3; i++)
        {
            if (targetViewData == null)
                continue;

            MsgData_sOtherActorAppear actorAppearData = GameInstance.FindActorAppear(view.actorid);
            if (actorAppearData == null)
                continue;
            BaseAttr baseAttr = GameInstance.GetPlayerAttr(playerAttrList, targetViewData, i);

            if (baseAttr != null)
            {
                GameObject obj = NGUITools.AddChild(m_GridEnemy.gameObject, (GameObject)(CoreEntry.gResLoader.Load("UI/Prefabs/Battlefield/MatchBattleItemEnemy", typeof(GameObject), 0)));
                MatchBattleItem script = obj.GetComponent<MatchBattleItem>();
                // The card layout matches UpdateMyTeam, except the name comes from
                // CreatureDisplayDesc rather than CardRecord.
                script.m_SpriteQuality.spriteName = baseAttr.StarLevelView.ToString();
                ItemCommonFunc.SetIconBySplitName(ref script.m_SpriteIcon, baseAttr.CreatureDisplayDesc.headIcon);
                script.m_SliderStar.MaxValue = 8;
                script.m_SliderStar.CurValue = baseAttr.StarLevel;
                script.m_LabelName.text = baseAttr.CreatureDisplayDesc.name;
                script.m_LabelLevel.text = baseAttr.Level.ToString();
                script.m_LabelScore.gameObject.SetActive(false);
                script.m_LabelScoreDead.gameObject.SetActive(false);
                script.m_LabelOrder.gameObject.SetActive(true);
                script.m_LabelOrder.text = (i + 1).ToString();
                // The slider's maximum is 8, so the awakening level is shown only on fully starred
                // members.
                script.m_LabelJuexingLevel.gameObject.SetActive(baseAttr.StarLevel >= 8);
                script.m_LabelJuexingLevel.text = baseAttr.WakeupLevel.ToString();
            }
        }
        m_GridEnemy.Reposition();
        m_LabelEnemyPower.text = view.attackpower.ToString();
    }

    /// <summary>
    /// Rebuilds the player's team grid from team slot 1 and totals the members' PowerCount into the
    /// power label.
    /// </summary>
    private void UpdateMyTeam()
    {
        m_LabelMyName.text = "Lv." + MainRole.Instance.level + " " + MainRole.Instance.name;
        m_GridTeam.DestroyAll();
        BaseAttr[] baseAttrs = CardMgr.Instance.TeamDict[1];
        int power = 0;
        for (int i = 0; i < baseAttrs.Length; i++)
        {
            BaseAttr baseAttr = baseAttrs[i];
            if (baseAttr == null)
                continue;

            GameObject obj = NGUITools.AddChild(m_GridTeam.gameObject, (GameObject)(CoreEntry.gResLoader.Load("UI/Prefabs/Battlefield/MatchBattleItemMine", typeof(GameObject), 0)));
            MatchBattleItem script = obj.GetComponent<MatchBattleItem>();
            script.m_SpriteQuality.spriteName = baseAttr.StarLevelView.ToString();
            ItemCommonFunc.SetIconBySplitName(ref script.m_SpriteIcon, baseAttr.CreatureDisplayDesc.headIcon);
            script.m_SliderStar.MaxValue = 8;  
            script.m_SliderStar.CurValue = baseAttr.StarLevel;
            script.m_LabelName.text = baseAttr.CardRecord.name;
            script.m_LabelLevel.text = baseAttr.Level.ToString();
            power += baseAttr.PowerCount;
            script.m_LabelScore.gameObject.SetActive(false);
            script.m_LabelScoreDead.gameObject.SetActive(false);
            script.m_LabelOrder.gameObject.SetActive(true);
            // The order label uses the slot index, so gaps remain, e.g. with slots 0 and 2 filled
            // the cards read 1 and 3.
            script.m_LabelOrder.text = (i + 1).ToString();
            script.m_LabelJuexingLevel.gameObject.SetActive(baseAttr.StarLevel >= 8);
            script.m_LabelJuexingLevel.text = baseAttr.WakeupLevel.ToString();
        }
        m_GridTeam.Reposition();
        m_LabelMyPower.text = power.ToString();
    }

    /// <summary>
    /// Works as a one-shot listener: it stores the data, reports the open state to the red hint,
    /// then removes itself.
    /// </summary>
    void onGetDataForRedHint(GameEvent ge, EventParameter parameter)
    {
        m_Data = parameter.msgParameter as MsgData_sRealTimePK1v1Data;
        if (ShouldConsumeRedHintInfoData())
        {
            if (m_Data.isopen != 0)
                ComsuneRedHintInfoData(true);
            else
                ComsuneRedHintInfoData(false);
        }
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_1V1_DATA, this.onGetDataForRedHint);
    }
    public override void CallRedHintInfo(OnGetRedHintInfo OnGetRedHintInfoHandle, string panelName, int index, int id)
    {
        base.CallRedHintInfo(OnGetRedHintInfoHandle, panelName, index, id);
        // The request is sent before the one-shot listener is added; the reply is handled by
        // onGetDataForRedHint.
        NetLogicGame.Instance.sendReqRealTimePK1V1Data();
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_1V1_DATA, this.onGetDataForRedHint);
    }
    
    public override string getPanelName()
    {
        return "血战台3v3";
    }

    CommonTopBar m_CommonTopBar;
    void DelayShowTopBar()
    {
        m_CommonTopBar = (CommonTopBar)MainPanelMgr.Instance.ShowDialog("CommonTopBar");
    }
    /// <summary>
    /// Plays the top bar's leave animation, then waits PanelMainUI.ANIM_TIME before switching to
    /// PKPanel, so the animation can finish.
    /// </summary>
    public override void OnReturnPrePanel(bool hasEffect)
    {
        m_CommonTopBar.playLeaveAnimation();
        Invoke("DelayReturn", PanelMainUI.ANIM_TIME);
    }

    void DelayReturn()
    {
        PanelMgr.ShowPanel("PKPanel", true ,null);
    }

    /// <summary>
    /// Enters at once with no checks; the given ID replaces the static activity ID used by every
    /// later open-check.
    /// </summary>
    public override void RequireToEnter(PanelBase parentPanel, int id, System.Action SuccessHandle, System.Action FailureHandle)
    {
        Sp_Activity_ID = id;
        if (SuccessHandle != null)
            SuccessHandle();
    }
}
