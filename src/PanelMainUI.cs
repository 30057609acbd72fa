/*
 * Runs the game's main screen: it shows the three members of team 1 as 3D models, keeps the hint
 * badges on the menu buttons up to date, and handles the main-task label and its reward claim. It
 * also shows opening tips for activities, a queue of popup dialogs and a scrolling top-text
 * banner, and it fades out before it switches to another panel. Awake builds the 3D scene and
 * finds its camera, and Show registers event listeners and starts resetUiDataImpl. resetUiDataImpl
 * waits for card data and then compares each team slot with lastTeam, so that it only rebuilds
 * models that changed. OnEnable and OnDisable start and stop the repeating Invoke timers. Menu
 * buttons mostly check a level gate and then either open a dialog or run AnimationLeave, which
 * fades the screen out for ANIM_TIME seconds before it shows the next panel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using RENNOTIA;
using UnityEngine;
using Configs;

public class PanelMainUI : PanelBase
{
    /// <summary>
    /// Length of the leave fade and of the wait before the next panel opens, 0.4 s. The enter fade
    /// uses ANIM_TIME - 0.1, so 0.3 s.
    /// </summary>
    public static float ANIM_TIME = 0.4f;
    private const string mRoleIcon = "Container - Top/roleIcon";

    /// <summary>
    /// One slot parent per team position. Empty entries are filled lazily from the 3D scene's
    /// children "roleParent1" to "roleParent3".
    /// </summary>
    public GameObject[] roleParentArray = new GameObject[3];
    public GameObject mRoleGO = null;

    public CardTeamRoleCtrl[] cardRoleDrag = new CardTeamRoleCtrl[3];
    private Animation mAnimator;
    public BtnAnimCtrl m_BtnAnimCtrl;
    
    public GameObject m_btnGm;
    public GameObject m_BtnMainTask;
    public UILabel m_LabelMainTaskDec;

    /// <summary>
    /// The BaseAttr last placed in each slot. It is compared by reference with the current team, so
    /// a slot whose card object has not changed keeps its model instead of reloading it.
    /// </summary>
    private RENNOTIA.BaseAttr[] lastTeam = new RENNOTIA.BaseAttr[3];

    public MainUIItemMgr mMainUIItemMgr;
    public MainUINewItemUnLockPanel mMainUINewItemUnLockPanel;
    

    string m_ShowDialog = null;

    /// <summary>
    /// Queue of dialog names shown one at a time. Index 0 is the dialog currently open, and
    /// OnEvent_AV_FINISH advances the queue.
    /// </summary>
    public List<string> m_AvList = new List<string>(); //动画列表
    

    private GameObject mPanel3D = null;
    private string prefabPath3D = "UI/Prefabs/MainUI/PanelMainUI3D";
    /// <summary>
    /// Static so other code can reach the camera that renders the team models. It is set once in
    /// Awake and passed to each slot's drag control.
    /// </summary>
    public static Camera s_3dCamera;

    public UISprite mSpriteMainTaskFinish;

    private GameObject LastMainCameraObject;
    /// <summary>
    /// True until the first refresh finishes. Only that first refresh does the temporary layer swap
    /// on the slot parents.
    /// </summary>
    public bool m_bFirstLoadModel = true;
    /// <summary>
    /// When true, every main-task award request also shows WaitDialog and schedules ConnectTimeOut
    /// 10 s later.
    /// </summary>
    public bool bMainTaskConnectTimeOut = true;
    
    
    new private void Awake()
    {
        // The button animator and the item manager both get this panel in Init. They run before
        // the 3D scene is built, so they must not rely on mPanel3D at that point.
        m_BtnAnimCtrl.Init(this);

        mMainUIItemMgr.Init(this);

        InMemoryTime = 100000f;
        UIEventListener.Get(m_BtnMainTask).onClick = OnMainTask;

        // Clears all three slots so that no model or drag control stays visible before the first
        // data refresh.
        for (int i = 0; i < 3; ++i)
        {
            removeModel(i);

        }

        mSpriteMainTaskFinish = FindComponentDeepSearch<UISprite>("SpriteMaintaskfinish");

        // load3D must run before the next line, because s_3dCamera is taken from the first Camera
        // found under the scene it creates.
        load3D(prefabPath3D);
        s_3dCamera = mPanel3D.transform.GetComponentInChildren<Camera>();

        for( int i = 0; i < cardRoleDrag.Length; i++ )
        {
            UIEventListener.Get(cardRoleDrag[i].gameObject).onClick = OnModelClick;
        }
    }
    public override void Init()
	{
        base.Init();
        // Init registers the team-change listener once. OnDestroy removes it, so refreshes still
        // reach a hidden panel.
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_CARD_CHANGETEAM_OPERATE_OVER, OnChangeTeamOpOver);
    }



    public void resetUIData()
    {
        // The string forms are needed here, because StopCoroutine by name only stops coroutines
        // started by name. Any earlier refresh still polling or waiting is cancelled before a new
        // one begins.
        StopCoroutine("resetUiDataImpl");
        StartCoroutine("resetUiDataImpl");
    }

    /// <summary>
    /// Confirm handler for the data-failure tip. It sends the player back to login, resets the role
    /// handle and the enter-game and guide flags, releases the panels and loads the LoginUI scene.
    /// </summary>
    void OnOkClick()
    {
        MainPanelMgr.gotoPanel("LoginPanel");
        MainRole.Instance.handle = 0;

        MapMgr.BEnterGame = false;
        GuidMgr.SkipGuide = false;

        MainPanelMgr.Instance.Release();

        CoreEntry.gResLoader.LoadLevel("LoginUI",8.0f);
    }

    private System.Collections.IEnumerator resetUiDataImpl()
    {
        // Polls the card list every 0.1 s, at most 800 times, so it gives up after roughly 80 s if
        // the list stays empty.
        bool bGetData = false;
        for (int i = 0; i < 800; i++)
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
            Debug.LogError("获取 卡牌数据 失败!, 请重新登录!");
            TipsDialog.SetTipsText("获取服务器数据失败!, 请重新登录!", OnOkClick);
            yield break;
        }

        // Always shows team 1. The slots index it from 0 to 2.
        var team = CardMgr.Instance.TeamDict[1];
        PanelCardTeam.mCurSelTeam = team;

        for (int i = 0; i < 3; i++)
        {
            if (roleParentArray[i] == null)
            {
                roleParentArray[i] = mPanel3D.transform.FindChild("roleParent" + (i + 1)).gameObject;
            }

            // A changed slot is cleared, recorded in lastTeam and then either left empty or given
            // a new model. For example, if slot 2 held card A and now holds card B, A's model is
            // destroyed and B's is loaded. If slot 2 still holds A, only its attributes are
            // refreshed.
            if (lastTeam[i] != team[i])
            {
                removeModel(i);

                BaseAttr cardData = team[i];
                lastTeam[i] = cardData;

                if (cardData == null)
                {
                    cardRoleDrag[i].gameObject.SetActive(false);
                    continue;
                }

                if (cardData != null && roleParentArray[i] != null)
                {
                    loadRoleModel(roleParentArray[i], cardData, i);
                    cardRoleDrag[i].gameObject.SetActive(true);
                }
                else
                {
                    cardRoleDrag[i].gameObject.SetActive(false);
                }
            }
            else
            {
                // Unchanged slot: an empty one stays hidden, and an occupied one keeps its model
                // and only refreshes its shown attributes.
                if (team[i] == null)
                {
                    if (roleParentArray[i] != null)
                    {
                        roleParentArray[i].SetActive(false);
                        cardRoleDrag[i].gameObject.SetActive(false);
                    }
                }
                else
                {
                    cardRoleDrag[i].setCardAttr(team[i]);

                }

            }

        }


        // Only the first load moves the slot parents to layer "player_zc" for 0.3 s and then back
        // to "player". Later refreshes skip this wait.
        if (m_bFirstLoadModel)
        {
            m_bFirstLoadModel = false;
            for (int i = 0; i < 3; i++)
            {
                if (roleParentArray[i] != null)
                { //镜头的黑青奇异现象
                    NGUITools.SetLayer(roleParentArray[i], LayerMask.NameToLayer("player_zc"));
                }
            }

            yield return new WaitForSeconds(0.3f);     //镜头的黑青奇异现象

            for (int i = 0; i < 3; i++)
            {
                if (roleParentArray[i] != null)
                {
                    NGUITools.SetLayer(roleParentArray[i], LayerMask.NameToLayer("player"));
                }
            }
        }
        // Runs after every successful refresh, so that the team flag follows whichever slots ended
        // up active.
        refreshTeamFlag();
    }



    /// <summary>
    /// Turns every slot's team flag off, then turns it on only for the first slot whose drag
    /// control is active in the hierarchy. If no slot is active, no flag is shown.
    /// </summary>
    public void refreshTeamFlag()
    {
        foreach (var roldrag in cardRoleDrag)
        {
            roldrag.SetTeamFlagEnable(false);
        }

        foreach (var roldrag in cardRoleDrag)
        {
            if (roldrag.gameObject.activeInHierarchy)
            {
                roldrag.SetTeamFlagEnable(true);
                break;
            }
        }
    }

    /// <summary>
    /// Opens card info for the clicked team member. The card id is stored in CardMgr before the
    /// leave animation starts, so it is set when PanelCardInfo appears.
    /// </summary>
    void OnModelClick( GameObject obj )
    {
        CardTeamRoleCtrl ctrl = obj.GetComponent<CardTeamRoleCtrl>();

        if (ctrl == null)
        {
            return;
        }

        CardMgr.Instance.CurCardItemID = ctrl.CardId;
        
        StartCoroutine(AnimationLeave("PanelCardInfo", true));
    }

    /// <summary>
    /// Returns true only when the guild battle is in its MEMBER_SIGN stage, the id list is
    /// non-empty and prize is 0. It returns false if BaseInfo or its id list is null.
    /// </summary>
    public bool GetCrossHint()
	{
		bool bFalg = false;

		if (CorpsBattleMgr.Instance.BaseInfo == null)
		{
			return bFalg;
		}

		if (CorpsBattleMgr.Instance.BaseInfo.id == null)
		{
			return bFalg;
		}

		if (CorpsBattleMgr.GetGuildBattleState() == CorpsBattleMgr.GUILDSBATTLE_SLOT.MEMBER_SIGN &&
			 CorpsBattleMgr.Instance.BaseInfo.id.Count > 0 && CorpsBattleMgr.Instance.BaseInfo.prize == 0 )
		{
			bFalg = true;
		}

		return bFalg;
	}
    /// <summary>
    /// Each enable fades the screen in, refreshes the badges that need no timer, starts
    /// CheckHintStatus after 0.4 s and CheckActivityOpen after 1 s and then every 2 s. OnDisable
    /// cancels both timers.
    /// </summary>
    void OnEnable()
    {
        CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_LEAGUE_CHECKFIGHT, null);

        if (mPanel3D != null)
        {
            mPanel3D.SetActive(true);
        }
        StartCoroutine(AnimationEnter());

        m_btnGm.SetActive(false);

        TrigerHitActiveEvent(MainUIButtonFunType.type_WuJiang, EquipCheck.Instance.ISMainUIHint() || BingShuCheck.Instance.ISMainUIHint() ||
            AttrViewUtil.ISMainUIHint() || PanelCardTeam.IsCanUp());

        TrigerHitActiveEvent(MainUIButtonFunType.type_BaoWu, BingShuCheck.Instance.ISMainUIHint());
        bool bFlag = false;
        bFlag = GetCrossHint();
        
        // The guild button shows a hint if any of the three guild checks is true. Otherwise it
        // uses the guild-battle result from GetCrossHint.
        TrigerHitActiveEvent(MainUIButtonFunType.type_JunTuan, GuildDataMgr.Instance.CanChangelleBoss() || GuildDataMgr.Instance.GetGongFengSpriteHint() || GuildDataMgr.Instance.CanAward() ? true : bFlag);
        TrigerHitActiveEvent(MainUIButtonFunType.type_AcitiveBox, OperationalActivityMgr.Instance.GetAcitiveBoxHint());

        Invoke("CheckHintStatus", 0.4f);

        if (GuildDataMgr.Instance.GuildInfo != null)
        {
            NetLogicGame.Instance.sendGetGuildBossInfo();
        }

        // Rebuilds the popup queue from empty on each enable. It is only filled when no guide step
        // is running, this is the first and day-first entry, and the role is above level 7.
        m_AvList.Clear();
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_UNLOCKNEWITEM_COMPLETE, OnNewFunctionComplete);

        if (GuidMgr.Instance.CurrState.mStep == null && GuidMgr.Instance.FirstEnterGame && GuidMgr.Instance.DayFirstEnterGame && MainRole.Instance.level > 7)
        {
            GuidMgr.Instance.DayFirstEnterGame = true;
            if (RENNOTIA.SevendayLoginMgr.Instance.HintMainUI() > 1)
                m_AvList.Add("SevendayLoginPanel");
            if (MainRole.Instance.viplevel < 10)
                m_AvList.Add("AdVipPanel");
            if (!RechargeMgr.Instance.GetChouChongReward())
                m_AvList.Add("shouchongPanel");

            // Only the first queued dialog opens now. The rest open one by one as GE_MSG_AV_FINISH
            // events arrive.
            if (m_AvList.Count > 0)
            {
                MainPanelMgr.Instance.ShowDialog(m_AvList[0]);
            }
        }

        // Cleared after the check, so the popup queue can only be filled on the first enable of a
        // session.
        GuidMgr.Instance.FirstEnterGame = false;
        MainPanelHintMgr.Instance.SendRequestMail();		  	

        InvokeRepeating("CheckActivityOpen", 1f, 2f);
    }

    /// <summary>
    /// Shows at most one "activity opened" tip per call and does nothing while one is already open.
    /// The checks run in a fixed order: activity 17, then PK 13, 10, 11 and 3. Each needs the
    /// activity to be open, its CoreEntry flag to be unset and the role level to meet the record's
    /// level. The flag is then set so that the tip is not shown again.
    /// </summary>
    void CheckActivityOpen()
    {
        if (MainPanelMgr.Instance.GetDialog("ActivityOpenTips") != null)
        {
            return;
        }

        Configs.Activity activity = Configs.CsvLoader.GetRecordActivity(17);

        if (RENNOTIA.CoreEntry.IsActivityOpen(17) && RENNOTIA.CoreEntry.MoShenAlreadyCheck == false && MainRole.Instance.level >= activity.level)
        {
            RENNOTIA.CoreEntry.MoShenAlreadyCheck = true;
            ActivityOpenTips panel = MainPanelMgr.Instance.ShowDialog("ActivityOpenTips") as ActivityOpenTips;
            panel.m_LabelText.text = Localization.Get("client_tips_01");
            panel.m_PanelName = "WordBossPanel";
            return;
        }

        Configs.PK pk = Configs.CsvLoader.GetRecordPK(13);

        if (RENNOTIA.CoreEntry.IsPKOpen(13) && RENNOTIA.CoreEntry.XianMoAlreadyCheck == false && MainRole.Instance.level >= pk.level)
        {
            RENNOTIA.CoreEntry.XianMoAlreadyCheck = true;
            ActivityOpenTips panel = MainPanelMgr.Instance.ShowDialog("ActivityOpenTips") as ActivityOpenTips;
            panel.m_LabelText.text = Localization.Get("client_tips_02");
            panel.m_PanelName = "SoloMatch3v3UI";
            return;
        }

        pk = Configs.CsvLoader.GetRecordPK(10);

        if (RENNOTIA.CoreEntry.IsPKOpen(10) && RENNOTIA.CoreEntry.WuDaoAlreadyCheck == false && MainRole.Instance.level >= pk.level)
        {
            RENNOTIA.CoreEntry.WuDaoAlreadyCheck = true;
            ActivityOpenTips panel = MainPanelMgr.Instance.ShowDialog("ActivityOpenTips") as ActivityOpenTips;
            panel.m_LabelText.text = Localization.Get("client_tips_03");
            panel.m_PanelName = "LeaguePanel";
            return;
        }

        pk = Configs.CsvLoader.GetRecordPK(11);

        // PK 11 uses the same WuDaoAlreadyCheck flag as PK 10, so once either tip has been shown,
        // the other check is skipped.
        if (RENNOTIA.CoreEntry.IsPKOpen(11) && RENNOTIA.CoreEntry.WuDaoAlreadyCheck == false && MainRole.Instance.level >= pk.level)
        {
            RENNOTIA.CoreEntry.WuDaoAlreadyCheck = true;
            ActivityOpenTips panel = MainPanelMgr.Instance.ShowDialog("ActivityOpenTips") as ActivityOpenTips;
            panel.m_LabelText.text = Localization.Get("client_tips_04");
            panel.m_PanelName = "LeaguePanel";
            return;
        }

        pk = Configs.CsvLoader.GetRecordPK(3);

        if (RENNOTIA.CoreEntry.IsPKOpen(3) && RENNOTIA.CoreEntry.ShenShouAlreadyCheck == false && MainRole.Instance.level >= pk.level)
        {
            RENNOTIA.CoreEntry.ShenShouAlreadyCheck = true;
            ActivityOpenTips panel = MainPanelMgr.Instance.ShowDialog("ActivityOpenTips") as ActivityOpenTips;
            panel.m_LabelText.text =  Localization.Get("client_tips_05");
            panel.m_PanelName = "TeamBossSelectUI";
            return;
        }
    }

    /// <summary>
    /// GE_MSG_CARD_CHANGETEAM_OPERATE_OVER is added both in Init and in Show; this removes Show's,
    /// OnDestroy Init's. bGoing is reset so the top text does not resume mid-scroll on the next
    /// enable.
    /// </summary>
    void OnDisable()
    {
        if (mPanel3D != null)	
        {
            mPanel3D.SetActive(false);
        }
        m_AvList.Clear();
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_CARD_CHANGETEAM_OPERATE_OVER, OnChangeTeamOpOver);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_MAINROLE_PROPERTY, OnChangeTeamOpOver);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_UNLOCKNEWITEM_COMPLETE, OnNewFunctionComplete);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_AV_FINISH, OnEvent_AV_FINISH);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_ACHIEVE_GETAWARD, OnEvent_ACHIEVE_GETAWARD);

        bGoing = false;
        m_TopText.SetActive(false);
        CancelInvoke("CheckHintStatus");
        CancelInvoke("CheckActivityOpen");
    }

    void OnDestroy()
    {
        // Removes only the Init registration. The ones added in Show and OnEnable are removed in
        // OnDisable.
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_CARD_CHANGETEAM_OPERATE_OVER, OnChangeTeamOpOver);
        if (mPanel3D != null)
        {
            // Destroyed by hand because load3D attaches the scene under UIRoot3d by default, not
            // under this panel, so it is not destroyed along with the panel.
            Destroy(mPanel3D);
        }
    }

    /// <summary>
    /// Reschedules itself first, so it runs every 2 s after its first 0.4 s call until OnDisable
    /// cancels it. The badge checks below need to be polled, not driven by events.
    /// </summary>
    private void CheckHintStatus()
    {
        Invoke("CheckHintStatus", 2);

        TrigerHitActiveEvent(MainUIButtonFunType.type_BaoWuOperating, BaowuOperatingActivityMgr.Instance.ISMainUIHint());
        TrigerHitActiveEvent(MainUIButtonFunType.type_AcitiveCard, OperationalActivityMgr.Instance.GetAcitiveCardMainHint());
        MainUIConfig config = null;

        // Main UI config records 48 and 49 are added to or removed from the main UI on each pass,
        // depending on whether they are unlocked yet.
        config = CsvLoader.GetRecordMainUIConfig(48);
        if (config != null)
        {
            if (!MainUIUnlockItemData.Instance.IsOpend(config))
            {
                p1.objParameter = CsvLoader.GetRecordMainUIConfig(48);
                CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MAINUI_REMOVEITEM, p1);
            }
            else
            {
                p1.objParameter = CsvLoader.GetRecordMainUIConfig(48);
                CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MAINUI_ADDITEM, p1);
            }
        }

        config = CsvLoader.GetRecordMainUIConfig(49);
        if (config != null)
        {
            if (!MainUIUnlockItemData.Instance.IsOpend(config))
            {
                p1.objParameter = CsvLoader.GetRecordMainUIConfig(49);
                CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MAINUI_REMOVEITEM, p1);
            }
            else
            {
                p1.objParameter = CsvLoader.GetRecordMainUIConfig(49);
                CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MAINUI_ADDITEM, p1);
            }
        }


        FriendMgr.Instance.CheakHint();

        TrigerHitActiveEvent(MainUIButtonFunType.type_ZhaoMu, ChoukaWnd.CanChouKaLottey());
        TrigerHitActiveEvent(MainUIButtonFunType.type_RenWu, AchieveMgr.Instance.CanGetReward()||DailyTaskMgr.Instance.CanGetReward());
        TrigerHitActiveEvent(MainUIButtonFunType.type_VipRecharge, RechargeMgr.Instance.ISMainUIVipHint());
		TrigerHitActiveEvent(MainUIButtonFunType.type_Discountstores, RandomMallMgr.Instance.SpriteHint());
        TrigerHitActiveEvent(MainUIButtonFunType.type_QiTianFuLi, SevenDaysAwardMgr.Instance.IsInHudongDay() && SevenDaysAwardMgr.Instance.ShowHintSprite());
        
        MainPanelHintMgr.Instance.UpdateHint();
        
        int result = SevendayLoginMgr.Instance.HintMainUI();
        // Only a return value of 2 lights this badge. OnEnable queues the login panel when the
        // same call returns more than 1.
        TrigerHitActiveEvent(MainUIButtonFunType.type_DengluSongLi,result == 2);
    }


    /// <summary>
    /// Shared event parameters. Each call overwrites the same instance before it fires the event.
    /// </summary>
    RENNOTIA.EventParameter p1 = new RENNOTIA.EventParameter();
    RENNOTIA.EventParameter hitParameter = new RENNOTIA.EventParameter();
    /// <summary>
    /// Sends the button type and an on or off flag (1 or 0) through GE_MAINUI_HIT_UPDATE.
    /// </summary>
    void TrigerHitActiveEvent(MainUIButtonFunType type, bool isActive)
    {
        hitParameter.intParameter = (int)type;
        hitParameter.intParameter1 = isActive ? 1 : 0;
        CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MAINUI_HIT_UPDATE, hitParameter);
    }
    void TrigerTipsNewActiveEvent(MainUIButtonFunType type, bool isActive)
    {
        hitParameter.intParameter = (int)type;
        hitParameter.intParameter1 = isActive ? 1 : 0;
        CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MAINUI_NEWTIPS_UPDATE, hitParameter);
    }

    /// <summary>
    /// Loads the prefab and clones it under `where`, or under the UI root's 3D container when
    /// `where` is null. The clone is then scaled up 300 times.
    /// </summary>
    public void load3D(string prefabPath, GameObject where = null)
    {
        GameObject go = CoreEntry.gResLoader.Load(prefabPath) as GameObject;
        NGUITools.SetActive(go, true);
        if (where == null)
        {
            GameObject container = MainPanelMgr.Instance.UIRoot3d;
            mPanel3D = NGUITools.AddChild(container, go);
        }
        else
        {
            mPanel3D = NGUITools.AddChild(where, go);
        }

        mPanel3D.transform.localScale *= 300.0f;
    }

    /// <summary>
    /// Registers the per-show listeners. OnDisable removes these. ShowMainTask is delayed 0.002 s,
    /// so the label updates after the panel has been shown.
    /// </summary>
    public override void Show(bool enable)
    {
        base.Show(enable);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_CARD_CHANGETEAM_OPERATE_OVER, OnChangeTeamOpOver);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_MAINROLE_PROPERTY, OnChangeTeamOpOver);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_ACHIEVE_GETAWARD, OnEvent_ACHIEVE_GETAWARD);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_AV_FINISH, OnEvent_AV_FINISH);
        
        Invoke("ShowMainTask", 0.002f);

        resetUIData();
       
    }

    /// <summary>
    /// Updates the main-task label. If the current task is already complete, it also requests its
    /// award at once, with award type 2.
    /// </summary>
    public void ShowMainTask()
    {
        m_LabelMainTaskDec.text = AchieveMgr.Instance.GetMainTaskDesc();

        if (AchieveMgr.Instance.GetMainTaskFlag(AchieveMgr.Instance.MainTaskID))
        {
            NetLogicGame.Instance.sendGetAchieveAward((ushort)AchieveMgr.Instance.MainTaskID, 2);
            if (bMainTaskConnectTimeOut)
            {
                MainPanelMgr.Instance.ShowDialog("WaitDialog");
                Invoke("ConnectTimeOut", 10);
            }
        }

        if (mSpriteMainTaskFinish != null)
        {
            mSpriteMainTaskFinish.gameObject.SetActive(AchieveMgr.Instance.GetMainTaskFlag(AchieveMgr.Instance.MainTaskID));
        }
    }

    /// <summary>
    /// Closes the dialog at the head of the queue and opens the next one. For example, with
    /// [SevendayLoginPanel, AdVipPanel], the first event closes the login panel and opens
    /// AdVipPanel. The second closes AdVipPanel and leaves the queue empty.
    /// </summary>
    public void OnEvent_AV_FINISH(GameEvent ge, EventParameter parameter)
    {
        if (m_AvList.Count <= 0)
        {
            return;
        }
        MainPanelMgr.Instance.HideDialog(m_AvList[0]);
        m_AvList.RemoveAt(0);
        if (m_AvList.Count > 0)
        {
            MainPanelMgr.Instance.ShowDialog(m_AvList[0]);
        }
    }
    

    public void OnEvent_ACHIEVE_GETAWARD(GameEvent ge, EventParameter parameter)
    {
        // Does nothing while a GetGirl window exists.
        if (FindObjectOfType<GetGirl>() != null)
            return;

        MsgData_sGetAchieveAward msg = parameter.msgParameter as MsgData_sGetAchieveAward;

        // A result of 0 with ntype 2 is a successful main-task award. It clears the wait dialog
        // and the timeout, then moves MainTaskID to the record's nextid. An unknown task id stops
        // after the wait dialog closes, before the task advances.
        if (msg.result == 0)
        {
            if (2 == msg.ntype) //主线任务
            {
                MainPanelMgr.Instance.HideDialog("WaitDialog");
                CancelInvoke("ConnectTimeOut");


                MainTask data = CsvLoader.GetRecordMainTask(msg.id);
                if (data == null)
                {
                    return;
                }

                AchieveMgr.Instance.MainTaskAward = true;
                AchieveMgr.Instance.MainTaskID = data.nextid;

                m_LabelMainTaskDec.text = AchieveMgr.Instance.GetMainTaskDesc();

                if (mSpriteMainTaskFinish != null)
                {
                    mSpriteMainTaskFinish.gameObject.SetActive(AchieveMgr.Instance.GetMainTaskFlag(AchieveMgr.Instance.MainTaskID));
                }

                // Builds the reward list for the tip window. Gold, yuanbao and exp use item ids 1,
                // 2 and 3 and are added only when they are non-zero. Gold and yuanbao are also
                // reported to the analytics logger.
                MsgData_sUseItemResult sUseItemResult = new MsgData_sUseItemResult();

                sUseItemResult.items = new List<MsgData_sAwardItem>();

                if (data.gold != 0)
                {
                    MsgData_sAwardItem itemGold = new MsgData_sAwardItem();
                    itemGold.itemid = 1;
                    itemGold.itemcnt = data.gold;
                    sUseItemResult.items.Add(itemGold);
                    DataAnalyser.instance.Coin_Get("主线任务", DataEvent.DE_GOLD, data.gold, 0, MainRole.Instance.money);
                }

                if (data.yuanbao != 0)
                {
                    MsgData_sAwardItem itemYuan = new MsgData_sAwardItem();
                    itemYuan.itemid = 2;
                    itemYuan.itemcnt = data.yuanbao;
                    sUseItemResult.items.Add(itemYuan);
                    DataAnalyser.instance.Coin_Get("主线任务", DataEvent.DE_YUANBAO, data.yuanbao, 0, MainRole.Instance.yuanbao);
                }

                if (data.exp != 0)
                {
                    MsgData_sAwardItem itemExp = new MsgData_sAwardItem();
                    itemExp.itemid = 3;
                    itemExp.itemcnt = data.exp;
                    sUseItemResult.items.Add(itemExp);
                }

                // itemid and itemcnt are parallel arrays. Entries whose id is 0 are skipped.
                for (int i = 0; i < data.itemid.Length; ++i)
                {
                    if (data.itemid[i] == 0)
                    {
                        continue;
                    }
                    MsgData_sAwardItem item = new MsgData_sAwardItem();
                    item.itemid = data.itemid[i];
                    item.itemcnt = data.itemcnt[i];
                    sUseItemResult.items.Add(item);
                }

                GetItemTips.SetTipsItem(sUseItemResult.items, "完成[00ff00]【主线任务】[-]获得奖励:");
            }
        }
        
    }

    public void OnEventGuidMainuiBottomCtlShow(GameEvent ge, EventParameter paramter)
    {
        m_BtnAnimCtrl.RightWayShow(true);
    }

   



    /// <summary>
    /// Loads the game database tables once, when the panel first starts.
    /// </summary>
    void Start()
    {
        CoreEntry.gGameDBMgr.loadDatas();
    }

    

    /// <summary>
    /// Team changes and role property changes both trigger a full refresh. Unchanged slots keep
    /// their models.
    /// </summary>
    void OnChangeTeamOpOver(GameEvent ge, EventParameter parameter)
    {
        resetUIData();
    }




    /// <summary>
    /// 移除原有的武将模型
    /// </summary>
    /// <param name="index"></param>
    public void removeModel(int index)
    {
        // The slot's drag control drops its model first. Then the parent is hidden and the tracked
        // instance is destroyed, so a slot index always has at most one model.
        cardRoleDrag[index].removeModel();
        if (roleParentArray[index] != null)
        {
            roleParentArray[index].SetActive(false);
        }

        if (m_ModelObj[index] != null)
        {
            Destroy(m_ModelObj[index]);
            m_ModelObj[index] = null;
        }
    }

    /// <summary>
    /// The model instance loaded into each slot. removeModel destroys it.
    /// </summary>
    GameObject[] m_ModelObj = new GameObject[3];
    /// <summary>
    /// 载入武将模型
    /// </summary>
    /// <param name="parentObj"></param>
    /// <param name="cardData"></param>
    /// <param name="index"></param>
    public void loadRoleModel(GameObject parentObj, BaseAttr cardData, int index)
    {
        // A card without a record is logged and skipped. The slot parent stays inactive, because
        // removeModel deactivated it.
        Card mCard = cardData.CardRecord;
        if (mCard == null)
        {
            LogMgr.UnityError("mCard == null");
            return;
        }


        CreatureDisplayDesc tmpDesc =
            Configs.CsvLoader.GetRecordCreatureDisplayDesc(mCard.creatureID);

        // Team models use the display record's model path with "_UI" added. If no prefab loads
        // there, the method returns before it activates the parent.
        string modelPath = tmpDesc.modelPath + "_UI";
        GameObject prefab = CoreEntry.gResLoader.Load(modelPath) as GameObject;
        if (prefab == null)
        {
            return;
        }
        // The prefab's own rotation is applied as the clone's local rotation, so the model keeps
        // its authored facing relative to the slot parent. Position and scale are reset to the
        // parent's origin and scale 1.
        Quaternion r2 = prefab.transform.rotation;
        GameObject ressourcePrefab = (GameObject) Instantiate(prefab);
        ressourcePrefab.transform.parent = parentObj.transform;
		ressourcePrefab.transform.localPosition = Vector3.zero;
		ressourcePrefab.transform.localScale = new Vector3(1f, 1f, 1f);
        
        Quaternion r1 = ressourcePrefab.transform.rotation;
        ressourcePrefab.transform.localRotation = r2;
        
        parentObj.SetActive(true);

        // mAnimator always points at the most recently loaded model. The idle-dance methods below
        // play on that model.
        mAnimator = ressourcePrefab.gameObject.GetComponent<Animation>();
        m_ModelObj[index] = ressourcePrefab;
        mAnimator.PlayQueued("standby");

        // Hands the model, its idle clip and the 3D camera to the slot's drag control, then gives
        // it the card data.
        cardRoleDrag[index].setModel(ressourcePrefab, "standby", s_3dCamera);
        cardRoleDrag[index].setCardAttr( (BaseAttr)cardData);
    }

    IEnumerator LaterPlanceDance()
    {
        yield return new WaitForSeconds(3.0f);
        PlayIdleDance();
    }

    void PlayIdleDance()
    {
        
        mAnimator.Play("run");

        StartCoroutine(LoopPlayIdleDance());
    }

    /// <summary>
    /// Replays the dance every 10 s only while mRoleGO is set. Once mRoleGO is null, the loop
    /// stops.
    /// </summary>
    IEnumerator LoopPlayIdleDance()
    {
        yield return new WaitForSeconds(10.0f);
        if (mRoleGO)
        {
            PlayIdleDance();
        }
    }

   

    public void OnRoleButton()
    {
        // If PanelCardTeam is already loaded, it is shown without the effect.
        if (mPanelMgr.isLoadedPanel("PanelCardTeam"))
        {
            StartCoroutine(AnimationLeave("PanelCardTeam", false));
        }
        else
        {
            StartCoroutine(AnimationLeave("PanelCardTeam"));
        }
        
    }

    public void OnCardListBtn()
    {
        StartCoroutine(AnimationLeave("PanelCardList"));
    }

    public void OnBagBtn()
    {
       StartCoroutine(AnimationLeave("BagUI"));
    }

    /// <summary>
    /// If the main task is complete, clicking requests its award, optionally showing WaitDialog
    /// with a 10 s timeout. Otherwise it triggers the guide whose id is the task id plus 20000
    /// (task 105 gives guide 20105). The task action runs only if no guide step is active
    /// afterwards.
    /// </summary>
    void OnMainTask( GameObject obj )
    {
        if (AchieveMgr.Instance.GetMainTaskFlag(AchieveMgr.Instance.MainTaskID))
        {
              NetLogicGame.Instance.sendGetAchieveAward((ushort)AchieveMgr.Instance.MainTaskID, 2);
            if (bMainTaskConnectTimeOut)
            {
                MainPanelMgr.Instance.ShowDialog("WaitDialog");
                Invoke("ConnectTimeOut", 10);
            }
        }
        else
        {						
            GuidMgr.Instance.TriggerGuid(AchieveMgr.Instance.MainTaskID + 20000);
            
            if (GuidMgr.Instance.CurrState.mStep == null)
            {
                AchieveMgr.Instance.OnMainTaskAction();
            }
        }
    }

    /// <summary>
    /// Runs when no award reply arrives within 10 s. OnEvent_ACHIEVE_GETAWARD cancels it on
    /// success.
    /// </summary>
    void ConnectTimeOut()
    {
        MainPanelMgr.Instance.HideDialog("WaitDialog");
        CoreEntry.netMgr.Reconnect.ForceToReconnect("连接失败!");
    }

    public void OnSevenLoginBtn(GameObject obj)
    {
        MainPanelMgr.Instance.ShowDialog("SevendayLoginPanel");
    }

    public void OnRankBtn()
    {
        if (MainRole.Instance.level < UIConfig.LVL_ShangCheng)
        {
            RENNOTIA.Tips.SetTipsText(string.Format("{0}级开放!", UIConfig.LVL_ShangCheng), "OnRankBtn");
            return;
        }
        CommonMallUI.m_StoreType = 2;
        
        StartCoroutine(AnimationLeave("MallUI"));
    }

    public void OnRankPanelBtnClick()
    {
        if (MainRole.Instance.level < UIConfig.LVL_RankPanel)
        {
            RENNOTIA.Tips.SetTipsText(string.Format("{0}级开放!", UIConfig.LVL_RankPanel), "OnRankBtn");
            return;
        }

        MainPanelMgr.Instance.ShowPanel("RankListPanel", true, null);
    }

    public void OnMapBtn()
    {
        BSBagPanel.sCurPage = 0;
        MainPanelMgr.Instance.ShowPanel("BSBagPanel",true,null);
    }

    /// <summary>
    /// A non-zero map id from the guide manager makes the stage panel jump to that map. Otherwise
    /// the chapter index is set to -1.
    /// </summary>
    public void StartPVE()
    {
		int mapId = GuidMgr.Instance.GetPveMapId();
		if (mapId != 0)
		{
			PanelChooseStage.JumpToMapID(mapId);
		}
		else
		{
	        PanelChooseStage.setCurChapterIndex(-1);
		}
		StartCoroutine(AnimationLeave("PanelChooseStage"));
    }

    public void OpenArenaWindow()
    {
        if (MainRole.Instance.level < UIConfig.LVL_ZhanYi)
        {
            RENNOTIA.Tips.SetTipsText(string.Format("{0}级开放!", UIConfig.LVL_ZhanYi), "OpenArenaWindow");
            return;
        }
        StartCoroutine(AnimationLeave("HuoDong")); 
    }

    System.Collections.IEnumerator LoadLevel(string levelName)
    {
        yield return null;
        CoreEntry.gResLoader.LoadLevel(levelName,8.0f);
    }
    /// <summary>
    /// Turns mRoleGO about its Y axis by the negative horizontal drag, so dragging right by 10
    /// turns the model -10 degrees.
    /// </summary>
    public void DragRole(Vector2 delta)
    {
        if (mRoleGO != null)
        {
            mRoleGO.transform.Rotate(new Vector3(0.0f, -delta.x, 0.0f));
        }
    }

    private void RegisterButtonClick(GameObject button)
    {
    }

    private void ReturnButtonClick(GameObject button)
    {
    }

    public void EnableControl(bool enabled)
    {
    }

    //OnButtonClick
    public void OnBtnChat()
    {
        LogMgr.UnityLog("OnBtnChat 聊天");
        MainPanelMgr.Instance.ShowDialog("ChatPanel");
    }

    public void OnBtnGM()
    {
        LogMgr.UnityLog("OnBtnGM ");
        MainPanelMgr.Instance.ShowDialog("GmDialog");
    }

    public void OnBtnConfig()
    {
        
    }

    public void OnBtnCompound()
    {
        if (MainRole.Instance.level < UIConfig.LVL_LianHua)
        {
            RENNOTIA.Tips.SetTipsText(string.Format("{0}级开放炼化!", UIConfig.LVL_LianHua), "OnBtnCompound");
            return;
        }
        MainPanelMgr.Instance.ShowPanel("BSLianHuaPanel", true, null);

        LogMgr.UnityLog("OnBtnChat 合成");
    }

    public void OnBtnMail()
    {
        LogMgr.UnityLog("OnBtnChat 邮件");
        MainPanelMgr.Instance.ShowDialog("MailPanel"); 
    }

    public void OnBtnSign()
    {
        MainPanelMgr.Instance.ShowPanel("SevenDaysAwardPanel", true, null);
        LogMgr.UnityLog("OnBtnChat 签到");
    }

    public void OnBtnAward()
    {
        LogMgr.UnityLog("OnBtnChat 奖励");
    }

    public void OnBtnFirstPay()
    {
        MainPanelMgr.Instance.ShowDialog("shouchongPanel");
    }

    public void OnBtnSysConfig()
    {
        LogMgr.UnityLog("系统设置");
        GameOptions.m_CurrentType = GameOptions.OPTIONTYPE.Settings;
        MainPanelMgr.Instance.ShowDialog("GameOptions");
    }

    public void OnBtnStrong()
    {
        if (MainRole.Instance.level < UIConfig.LVL_STRONG)
        {
            RENNOTIA.Tips.SetTipsText(string.Format("{0}级开放我要变强!", UIConfig.LVL_STRONG), "OnBtnBingshu");
            return;
        }
        MainPanelMgr.Instance.ShowDialog("StrongPanel");
        LogMgr.UnityLog("我要变强");
    }

    public void OnBtnFriend()
    {
        MainPanelMgr.Instance.ShowDialog("FriendUI");

    }

    public void OnBtnJewel()
    {
        // The gem system's unlock level is the first entry of the global config's gem array.
        if (MainRole.Instance.level < CsvMgr.GetGlobalConfig().gem[0])
        {
            RENNOTIA.Tips.SetTipsText(string.Format("{0}级开放宝石系统!", CsvMgr.GetGlobalConfig().gem[0]), "OnBtnBingshu");
            return;
        }
        StartCoroutine(AnimationLeave("JewelUI"));

    }

    public void OnBtnBingshu()
    {
        if (MainRole.Instance.level < UIConfig.LVL_BingShu)
        {
            RENNOTIA.Tips.SetTipsText(string.Format("{0}级开放宝物!", UIConfig.LVL_BingShu), "OnBtnBingshu");
            return;
        }
        if (BagMgr.Instance.GetBingShuOther().Count == 0)
        {
            RENNOTIA.Tips.SetTipsText("无可用宝物，前往商城开宝箱获得！", "OnBtnBingshu");
            return;
        }
        BSBagPanel.sCurPage = 0;
        BSBagPanel.mSelitem = -1;
        MainPanelMgr.Instance.ShowPanel("BSBagPanel", true, null);
    }

    public void OnBtnJinRang()
    {
        // Main UI config record 7 supplies the unlock level. The role must also own at least one
        // beauty.
        MainUIConfig config = Configs.CsvLoader.GetRecordMainUIConfig(7);
        if (MainRole.Instance.level < config.TriggerValue)
        {
            RENNOTIA.Tips.SetTipsText("等级" + config.TriggerValue + "开启", "OnBtnJinRang");
            return;
        }
		if (GirlMgr.Instance.GirlInfo.beautyid.Count < 1)
		{
            RENNOTIA.Tips.SetTipsText("尚未获得美人", "OnBtnJinRang");
            return;
		}
        StartCoroutine(AnimationLeave("GirlSelectUI"));
    }

    public void OnVipRecharge()
    {
        TipsBuyMgr.Inistance.goVipPanel();
    }

    public void OnMonthSingin()
    {
        MainPanelMgr.Instance.ShowDialog("MonthSignInPanel");
    }

    //宝物限定活动
    public void OnBaoWuOperating()
    {
        MainPanelMgr.Instance.ShowPanel("BaowuOperatingActivityPanel",true,null).GetComponent<BaowuOperatingActivityPanel>().Show();
    }

    //杂货铺
    public void OnDiscountstores()
    {
        MainPanelMgr.Instance.ShowPanel("RandomMallUI", true, null);
    }

    //狂欢转盘
    public void OnAcitiveBox()
    {
        OperationalActivityMgr.Instance.SetActivityNewTips(1,1);
        MainPanelMgr.Instance.ShowPanel("AcitiveBoxPanel",true,null);
    }

    //活动招募
    public void OnAcitiveCard()
    {
        OperationalActivityMgr.Instance.SetActivityNewTips(2,1);
        MainPanelMgr.Instance.ShowPanel("AcitiveCardPanel",true,null);
    }
    //武道试炼
    public void OnLeague()
    {
        MainPanelMgr.Instance.ShowPanel("LeaguePanel",true,null);
    }
    //招财猫
    public void OnFortuneCat()
    {
        MainPanelMgr.Instance.ShowDialog("FortuneCatPanel", true);
    }
    //幸运转盘
    public void OnWheel()
    {
        MainPanelMgr.Instance.ShowDialog("WheelPanel", true);
    }
    //演示美人
    public void OnDisplayGirl()
    {
        MainPanelMgr.Instance.ShowDialog("GirlDisplayUI");
    }

    //限时活动
    public void onBtnHuodong()
    {
        MainPanelMgr.Instance.ShowPanel("OperationalActivityPanel",true,null);
    }

    public void OnBangPai()
    {
        if (MainRole.Instance.level < UIConfig.LVL_JunTun)
        {
            RENNOTIA.Tips.SetTipsText(string.Format("{0}级开放!", UIConfig.LVL_JunTun), "OnBtnTask");
            return;
        }
        // A guild id of 0 means the role has no guild, so the create-guild dialog opens instead of
        // the guild panel.
        if (MainRole.Instance.guildid == 0)
        {
            MainPanelMgr.Instance.ShowDialog("CreateGuildPanel");
        }
        else
        {
            MainPanelMgr.Instance.ShowPanel("GuildPanel", true, null);
        }
    }

    public void OnBtnTask()
    {
        if (MainRole.Instance.level < UIConfig.LVL_RenWu)
        {
            RENNOTIA.Tips.SetTipsText(string.Format("{0}级开放!", UIConfig.LVL_RenWu), "OnBtnTask");
            return;
        }
        MainPanelMgr.Instance.ShowPanel("DailyTaskPanel", true, null);		
    }

    public void OnBtnZhaoMu()
    {
        LogMgr.UnityLog(" OnBtnZhaoMu 招募 ");
        MainPanelMgr.Instance.ShowPanel("ChoukaPanel", true, null);
        
        // The recruit sound plays only when no guide step is running.
        var isActive = (GuidMgr.Instance.CurrState.mStep == null);

        if (isActive)
        {
            CoreEntry.gAudioMgr.PlayUISound(200066);
        }
    }

    public void MonthCard()
    {
        LogMgr.UnityLog(" OnBtnMonth 月卡 ");
        MainPanelMgr.Instance.ShowDialog("MonthCardPanel", true, 0);
    }

    public void OnBtnJueDou()
    {
        if (MainRole.Instance.level < UIConfig.LVL_BiWu)
        {
            RENNOTIA.Tips.SetTipsText(string.Format("{0}级开放!", UIConfig.LVL_BiWu), "OnBtnJueDou");
            return;
        }
        LogMgr.UnityLog(" OnBtnZhaoMu 比武 ");
        StartCoroutine(AnimationLeave("PKPanel"));
    }

    public void OnBtnGuildBoss()
    {
        MainPanelMgr.Instance.ShowPanel("GuildBossPanel", true, null);
    }

    public void OnRechargeBack()
    {
        LogMgr.UnityLog(" OnRechargeBack 充值返现 ");
        MainPanelMgr.Instance.ShowDialog("RechargeBackPanel");
    }

    #region Animation

    public UIWidget m_animDragParent;
    private CommonTopBar m_CommonTopBar;

    public void GotoPanel(string panelName)
    {
        StartCoroutine(AnimationLeave(panelName));
    }

    /// <summary>
    /// Hides the content at once, waits briefly, then opens the top bar one depth below this panel
    /// and shows the buttons. After another 0.02 s it fades the content in over ANIM_TIME - 0.1 s.
    /// </summary>
    IEnumerator AnimationEnter()
    {
        m_animDragParent.alpha = 0;
        
        yield return new WaitForSeconds(0.001f);
        
        m_CommonTopBar = (CommonTopBar)MainPanelMgr.Instance.ShowDialog("CommonTopBar", true, m_depth - 1);
        m_CommonTopBar.showRoleIcon(true);
        
        bool isWithoutBottomLeftRoot = (GuidMgr.Instance.CurrState.mStep == null);
        mMainUIItemMgr.TweenShowAllPanel(false);
        
        m_BtnAnimCtrl.show(true);
        yield return new WaitForSeconds(0.02f);

        
        
        TweenAlpha.Begin(m_animDragParent.gameObject, (PanelMainUI.ANIM_TIME - 0.1f), 1.0f);

        // A pending new-beauty message is shown here only when more than one beauty is owned.
        // OnNewFunctionComplete shows it without that count check.
        if (GirlMgr.Instance.NewGirlMsg != null)
        {
            if (GirlMgr.Instance.GirlInfo.beautyid.Count > 1)
            {
                MainPanelMgr.Instance.HideDialog("GetItemTips");
                GetGirl panel = (GetGirl)MainPanelMgr.Instance.ShowDialog("GetGirl");
                panel.Show(GirlMgr.Instance.NewGirlMsg.id);
                GirlMgr.Instance.ClearNewGirlMsg();
            }
        }

        // Opens any dialog stored by SetShowDialog, then reopens the guild boss panel if that
        // static flag was set.
        ShowDialog();

        if (GuildDataMgr.sAgainGuildPanel)
        {
            OnBtnGuildBoss();
            GuildDataMgr.sAgainGuildPanel = false;
        }
    }

    private void OnNewFunctionComplete(GameEvent ge, EventParameter paramter)
    {
        if (GirlMgr.Instance.NewGirlMsg != null)
        {
            MainPanelMgr.Instance.HideDialog("GetItemTips");
            GetGirl panel = (GetGirl)MainPanelMgr.Instance.ShowDialog("GetGirl");
            panel.Show(GirlMgr.Instance.NewGirlMsg.id);
            GirlMgr.Instance.ClearNewGirlMsg();
        }
    }

    /// <summary>
    /// Fades the content out, plays the top bar's leave animation and hides the item panels. After
    /// ANIM_TIME seconds it shows the target panel, so every leave takes 0.4 s.
    /// </summary>
    IEnumerator AnimationLeave(string nextPanelName, bool hasEffect = true)
    {
        
        TweenAlpha.Begin(m_animDragParent.gameObject, (PanelMainUI.ANIM_TIME), 0.0f);
        m_CommonTopBar.playLeaveAnimation();
        
        mMainUIItemMgr.TweenHideAllPanel();


        yield return new WaitForSeconds(PanelMainUI.ANIM_TIME);        
        PanelMgr.ShowPanel(nextPanelName, hasEffect);
    }
    
    #endregion
    
    #region SetText 跑马灯
    public UIWidget m_SpriteSmallBG;   //大小按该大小为准
        
    public UILabel m_LabelText;
    private int m_BgWidth;
    private int m_textWidth;
    private int m_EndX;

    bool bGoing = false;
    /// <summary>
    /// Cycles from 0 to 20 seconds and then wraps back to 0.
    /// </summary>
    private float m_TextTime = 10.0f;
    public GameObject m_TopText;

    /// <summary>
    /// While bGoing is true, the banner label moves left at 100 units per second. With a background
    /// 400 wide and text 300 wide, it starts at x = 400, stops once x is below -300 after about 7
    /// s, and then hides itself.
    /// </summary>
    void Update()
    {

        m_TextTime += Time.deltaTime;
        if (m_TextTime > 20.0f)
        {
            m_TextTime = 0.0f;
        }

        if (bGoing)
        {
            var position = m_LabelText.transform.localPosition;
            m_LabelText.transform.localPosition = new Vector3(position.x - 100 * Time.deltaTime, -2, 0);

            if (m_LabelText.transform.localPosition.x < m_EndX)
            {
                m_TopText.SetActive(false);
                bGoing = false;
            }
        }
    }
    /// <summary>
    /// Starts the banner at the background's right edge. The end point is minus the label's width
    /// after the text is set, so the text scrolls fully off the left side before it stops.
    /// </summary>
    private void SetText(string text = "123445346547567657")
    {
        m_BgWidth = m_SpriteSmallBG.width;
        m_LabelText.transform.localPosition = new Vector3(m_BgWidth, -2, 0);

        m_LabelText.text = text;
        m_textWidth = m_LabelText.width;
        m_EndX = -m_textWidth;

        m_TopText.SetActive(true);
        bGoing = true;
    }
    #endregion

    /// <summary>
    /// Stores one dialog name to open on the next AnimationEnter. It is cleared once used, so it
    /// opens only once.
    /// </summary>
    public void SetShowDialog(string dialog)
    {
        m_ShowDialog = dialog;
    }

    public void ShowDialog()
    {
        if (m_ShowDialog != null)
        {
            MainPanelMgr.Instance.ShowDialog(m_ShowDialog);
            m_ShowDialog = null;
        }
    }
}
