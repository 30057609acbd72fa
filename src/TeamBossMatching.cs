/*
 * Runs the matchmaking screen for a team boss challenge. On show it takes the chosen config record
 * into signUpId and the title, subscribes to four game events, requests challenge data and resets
 * the local card and both remote slots. OnStartBtn sends a cancel and then a sign-up for signUpId,
 * clears the three cached messages and starts the elapsed-time display. The event handlers cache
 * an enter-scene message for that map, a target message and the target's view data; Update waits
 * until all three exist, fills the first remote slot and runs a five-second countdown before
 * TeamBossMgr enters the scene. Hide withdraws the sign-up unless TeamBossMgr reports the match
 * started, and removes the listeners and chat callback that Show set.
 */
using Configs;
using RENNOTIA;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TeamBossMatching : PanelBase
{
    private int mapid;
    public GameObject Myself;
    public GameObject[] Friend;
    public GameObject[] AddFriendButton;
    public GameObject PanelTips;
    public UILabel m_CountdownLabel;
    /// <summary>
    /// Set once a match is confirmed or the standalone test branch fires; it stops the test branch
    /// from starting a second countdown and stops Update from overwriting the countdown text with
    /// elapsed time.
    /// </summary>
    private bool readyEnterGame;

	/// <summary>
	/// Time.time at the last start press; Update shows the whole seconds elapsed since then.
	/// </summary>
	public float PiPeiTime;
	public float PiPeiTimeLast;

	//聊天相关
	public EmotionPanel EmotionP;
	public UIButton Emotion_Button;
	public UIButton Send_Button;
	public UIButton More_Button;
	public UIButton Speak_Button;
	public UIInput Words_ToSend;
	public UIGridDynamic Talk_Result;
	public UIScrollView Talk_ScrollView;
	public UILabel Title;

	//挑战次数
	public UILabel Left_Times_Num;

	/// <summary>
	/// Awake marks Player_0 as the local player; Show blanks Player_1 and Player_2, and a confirmed
	/// match fills only Player_1.
	/// </summary>
	public TeamBossPlayerInfo Player_0;
	public TeamBossPlayerInfo Player_1;
	public TeamBossPlayerInfo Player_2;

	//查找队友图片
	private Transform Search;

	/// <summary>
	/// Map id used for every sign-up and cancel request; it starts at 450 and Show replaces it with
	/// InterPanelData.mapId when a record was passed in.
	/// </summary>
	private int signUpId = 450;

	/// <summary>
	/// Written by TeamBossUIPanel.OnItemClick just before this panel opens; being static, it keeps
	/// the last selected record until another item is clicked.
	/// </summary>
	public static Configs.TeamBossUIPanel InterPanelData;

	/// <summary>
	/// When true, Update does not wait for server messages: it forces TeamBossMgr's enter-scene map
	/// id to 450 and starts the countdown once.
	/// </summary>
	private bool StandaloneTest = false;
	private MsgData_sTeamBossData Data;

    /// <summary>
    /// The three cached messages below gate entry in Update, and each start or cancel clears them
    /// so data from an earlier attempt cannot start a countdown.
    /// </summary>
    MsgData_sActorViewActorData msgViewActorData;
    MsgData_sEnterScene msgEnterScene;
    MsgData_sRealTimePK1v1TargetInfo msgTargetInfo;

	private void Awake()
	{
		Player_0 = FindComponent<TeamBossPlayerInfo>("TeamBossPlayerInfo_0");
		if (Player_0 != null)
		{
			Player_0.InfoState = TeamBossPlayerInfo.TeamBossPlayerInfoState.Local_Player;
			// Closing the team adjust dialog from the local card calls SetPlayerInfo, which
			// rebuilds the card from the current team.
			Player_0.UpdateLocalPlayer = new TeamBossPlayerInfo.OuterDelegate(SetPlayerInfo);
		}

		Player_1 = FindComponent<TeamBossPlayerInfo>("TeamBossPlayerInfo_1");
		Player_2 = FindComponent<TeamBossPlayerInfo>("TeamBossPlayerInfo_2");

		Search = FindComponent<Transform>("uf_chazhao");

		//聊天相关
		GameObject obj1 = NGUITools.AddChild(this.gameObject, CoreEntry.gResLoader.Load("UI/Prefabs/Mail/EmotionPanel", typeof(GameObject)) as GameObject);
		if (obj1 != null)
		{
			EmotionP = obj1.GetComponent<EmotionPanel>();
			EmotionP.gameObject.SetActive(false);
			EmotionP.OnEmotionButtonClickHandle = new EmotionPanel.OnEmotionButtonClick(OnEmotionButtonClick);
		}
		Emotion_Button = FindComponentDeepSearch<UIButton>("Emotion_Button");
		if (Emotion_Button != null)
		{
			UIEventListener.Get(Emotion_Button.gameObject).onClick = new UIEventListener.VoidDelegate(OnEmotion_ButtonClick);
		}
		Words_ToSend = FindComponentDeepSearch<UIInput>("Words_ToSend");
		Send_Button = FindComponentDeepSearch<UIButton>("Send_Button");
		if (Send_Button != null)
		{
			UIEventListener.Get(Send_Button.gameObject).onClick = new UIEventListener.VoidDelegate(OnSend_ButtonClick);
		}
		Talk_Result = FindComponentDeepSearch<UIGridDynamic>("Talk_Result");
		Talk_ScrollView = FindComponentDeepSearch<UIScrollView>("Talk_ScrollView");
        More_Button = FindComponentDeepSearch<UIButton>("More_Button");
        if (More_Button != null)
        {
            UIEventListener.Get(More_Button.gameObject).onClick = new UIEventListener.VoidDelegate(OnMore_ButtonClick);
        }
        Speak_Button = FindComponentDeepSearch<UIButton>("Speak_Button");
        if (Speak_Button != null)
        {
            UIEventListener.Get(Speak_Button.gameObject).onClick = new UIEventListener.VoidDelegate(OnSpeak_ButtonClick);
        }


        Title = FindComponent<UILabel>("Title");

		//挑战次数
		Left_Times_Num = FindComponentDeepSearch<UILabel>("Left_Times_Num");
		// Passing MaxTimes as the used count shows "0/2" until onGetData supplies the server's
		// count.
		Left_Times_Num.text = TeamBossUIPanel.FormatChallengingTimes(TeamBossUIPanel.MaxTimes);
	}

	private void OnEmotionButtonClick(int id, string str)
	{
        if (Words_ToSend != null)
        {
            // The id argument is ignored; only the emotion's text is appended at the end of
            // whatever has been typed.
            Words_ToSend.value += str;
        }
	}

    void OnMore_ButtonClick(GameObject btnObj)
    {

    }

    void OnSpeak_ButtonClick(GameObject btnObj)
    {

    }

    void OnEmotion_ButtonClick(GameObject btnObj) 
	{
        if (EmotionP != null)
        {
            // Each press flips the picker between shown and hidden.
            EmotionP.gameObject.SetActive(!EmotionP.gameObject.activeInHierarchy);
        }
    }

    void OnSend_ButtonClick(GameObject btnObj)
    {
        if (Words_ToSend != null)
        {
            string text = Words_ToSend.value;
            // Text equal to the input's defaultText is not sent. The value is copied into a local
            // first because the box is cleared and deselected before the world chat message goes
            // out.
            if (text != Words_ToSend.defaultText)
            {
                Words_ToSend.value = string.Empty;
                Words_ToSend.isSelected = false;
                NetLogicGame.Instance.sendChat(text, EnumChatType.ECT_WORLD, 0, 0);
            }
        }
    }

	public override string getPanelName()
	{
		return "神兽殿";
	}

	void DelayShowTopBar()
	{

	}

	public override void OnReturnPrePanel(bool hasEffect)
	{
		// Waits PanelMainUI.ANIM_TIME before DelayReturn shows the stage list panel again.
		Invoke("DelayReturn", PanelMainUI.ANIM_TIME);
	}

	public void DelayReturn()
	{
		PanelMgr.ShowPanel("TeamBossUIPanel");
	}

	public override void Init()
	{
		base.Init();
	}

	public override void Show(bool enable)
	{
		base.Show(enable);
		if (enable)
		{
			// Without a passed record, signUpId keeps its current value and the title is left
			// unchanged.
			if(InterPanelData != null)
			{
				signUpId = InterPanelData.mapId;

				SetLabelText(Title, InterPanelData.desc);
			}

			CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_VIEWACTOR, this.GE_MSG_VIEWACTOR);
			CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_FUBEN_ON_ENTER_SCENE, this.GE_MSG_FUBEN_ON_ENTER_SCENE);
			CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_1V1_TARGETACTORID, this.GE_MSG_1V1_TARGETACTORID);
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_TEAMBOSS_DATA, this.onGetData);

			// 设置挑战信息
			NetLogicGame.Instance.sendReqTeamBossData();

			// The local card is filled from the current team before any server reply arrives.
			SetPlayerInfo();

			// The waiting tips panel starts hidden; OnStartBtn shows it and OnPanelTips hides it
			// again.
			PanelTips.SetActive(false);

			readyEnterGame = false;

			// Setting the state to None also relabels each slot's button through the InfoState
			// setter.
			if (Player_1 != null)
			{
				Player_1.SetEnable(false);
				Player_1.InfoState = TeamBossPlayerInfo.TeamBossPlayerInfoState.None;
			}
			if (Player_2 != null)
			{
				Player_2.SetEnable(false);
				Player_2.InfoState = TeamBossPlayerInfo.TeamBossPlayerInfoState.None;
			}

			Search.gameObject.SetActive(false);

			TeamBossMgr.Instance.Reset();

			// Incoming server chat is routed to this panel's chat box until Hide sets the callback
			// back to null.
			ChatMgr.Instance.SetOnServerChatDelegate(OnServerChatMessage);
		}
	}

	public override void Hide(bool disable)
	{
		base.Hide(disable);
		if (disable) 
		{
			// Leaving before the match starts withdraws the sign-up. Debug mode uses the hero
			// sign-up cancel in place of the team boss one, matching the request OnStartBtn sent.
			if(!TeamBossMgr.Instance.IsStart())
			{
				if (!OnlineGameMgr.isDebug)
				{
					NetLogicGame.Instance.sendReqCancelTeamBossChallenge(signUpId);
				}
				else
				{
					NetLogicGame.Instance.sendReqCancelHeroToSignUp(signUpId);
				}
			}

			TeamBossMgr.Instance.TeamBossMatchingShow = false;
			CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_VIEWACTOR, this.GE_MSG_VIEWACTOR);
			CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_FUBEN_ON_ENTER_SCENE, this.GE_MSG_FUBEN_ON_ENTER_SCENE);
			CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_1V1_TARGETACTORID, this.GE_MSG_1V1_TARGETACTORID);
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_TEAMBOSS_DATA, this.onGetData);

			ChatMgr.Instance.SetOnServerChatDelegate(null);
		}
	}

	private void onGetData(GameEvent ge, EventParameter parameter)
	{
        // The message is kept in Data because OnStartBtn reads the used count from it.
        Data = parameter.msgParameter as MsgData_sTeamBossData;

		// 设置挑战信息
		Left_Times_Num.text = TeamBossUIPanel.FormatChallengingTimes(Data.times);
	}

	//--------聊天界面相关
	private void OnServerChatMessage(MsgData_sSendChat data)
	{
		// Keeps the shared pool at MaxCount entries at most by dropping the oldest first. For
		// example, if MaxCount were 50 and 50 entries were stored, entry 0 would be removed before
		// the new one is appended.
		if (ChatMgr.Instance.m_MsgPool.Count >= ChatMgr.Instance.MaxCount)
		{
			ChatMgr.Instance.m_MsgPool.RemoveAt(0);
		}

		ChatMgr.Instance.m_MsgPool.Add(new MsgData_sSendChatEx(data));

		ChatMgr.Instance.AddMsgToWindow(Talk_Result, new MsgData_sSendChatEx(data), OnChatReposition);
	}
	private void OnChatReposition()
	{
		if (Talk_ScrollView != null)
		{
			// The pivot is set before ResetPosition so that the scroll view realigns its content
			// from the top-right corner after a line is added.
			Talk_ScrollView.contentPivot = UIWidget.Pivot.TopRight;
			Talk_ScrollView.ResetPosition();
		}
	}

	public void OnLeaveBtn()
	{
        PanelMgr.ShowPanel("PKPanel");
	}

	public void OnStartBtn()
	{
		// IsChallengingTimesOver shows the tip itself when no attempt remains; in debug mode it
		// never blocks.
		if(TeamBossUIPanel.IsChallengingTimesOver(Data.times, true))
		{
			return;
		}

		TeamBossMgr.Instance.TeamBossMatchingShow = true;

		TeamBossMgr.Instance.SetCurrentMapID(signUpId);

		// A cancel for the same map id always comes before the new request. Debug mode uses the
		// hero sign-up pair in place of the team boss pair.
		if (!OnlineGameMgr.isDebug)
		{
			// 取消挑战
			NetLogicGame.Instance.sendReqCancelTeamBossChallenge(signUpId);

			// 申请挑战
			NetLogicGame.Instance.sendReqTeamBossChallenge(signUpId);
		}
		else
		{
            // 取消挑战
            NetLogicGame.Instance.sendReqCancelHeroToSignUp(signUpId);

            // 申请挑战
            NetLogicGame.Instance.sendReqHeroToSignUp(signUpId);
		}

        // TeamBossMgr is reset again here, as it is in Show, before each attempt.
        TeamBossMgr.Instance.Reset();

		// Restarts the elapsed-time clock that Update shows.
		PiPeiTime = Time.time;
		PiPeiTimeLast = 0;

        // Drops messages from an earlier attempt so that Update waits for fresh ones.
        msgViewActorData = null;
        msgEnterScene = null;
        msgTargetInfo = null;

		PanelTips.SetActive(true);
		Search.gameObject.SetActive(true);
	}

	public void On1Btn()
	{

	}

	public void On2Btn()
	{

	}

	/// <summary>
	/// Pressing the tips panel cancels matching: it withdraws the sign-up, drops the cached
	/// messages and hides the waiting visuals.
	/// </summary>
	public void OnPanelTips()
	{
		if (!OnlineGameMgr.isDebug)
		{
			NetLogicGame.Instance.sendReqCancelTeamBossChallenge(signUpId);
		}
		else
		{
			NetLogicGame.Instance.sendReqCancelHeroToSignUp(signUpId);
		}
		msgViewActorData = null;
		msgEnterScene = null;
		msgTargetInfo = null;
		PanelTips.SetActive(false);
		Search.gameObject.SetActive(false);
	}

	private void GE_MSG_VIEWACTOR(GameEvent ge, EventParameter paramter)
	{
		MsgData_sActorViewActorData msgData = paramter.msgParameter as MsgData_sActorViewActorData;

		// If the target id is already known, each view-actor event retries the TeamBossMgr lookup
		// by that id. This covers view data that arrives after the target message.
		if(msgTargetInfo != null && msgTargetInfo.items[0].targetactorid != 0)
		{
			msgViewActorData = TeamBossMgr.Instance.FindViewActorData(msgTargetInfo.items[0].targetactorid);
		}
	}
	private void GE_MSG_FUBEN_ON_ENTER_SCENE(GameEvent ge, EventParameter paramter)
	{
		MsgData_sEnterScene msgData = paramter.msgParameter as MsgData_sEnterScene;

		// Only an enter-scene message for the signed-up map is kept; messages for other maps are
		// ignored.
		if(signUpId == msgData.mapid)
		{
			msgEnterScene = msgData;
		}
	}

	private void GE_MSG_1V1_TARGETACTORID(GameEvent ge, EventParameter paramter)
	{
		msgTargetInfo = paramter.msgParameter as MsgData_sRealTimePK1v1TargetInfo;

		// Only the first item's target id is used. An id of 0 leaves msgViewActorData unchanged,
		// and a later view-actor event can fill it.
		if(msgTargetInfo.items[0].targetactorid != 0)
		{
			msgViewActorData = TeamBossMgr.Instance.FindViewActorData(msgTargetInfo.items[0].targetactorid);
		}
	}

	/// <summary>
	/// Counts from 5 down to 1, one second per step, and then asks TeamBossMgr to enter the scene,
	/// about five seconds after the match is confirmed.
	/// </summary>
	IEnumerator Countdownfunc()
	{
		m_CountdownLabel.gameObject.SetActive(true);
		for (int i = 5; i > 0; i--)
		{
			m_CountdownLabel.text = "匹配成功，" + i + "秒后进入战斗!";
			// WaitForSeconds follows Time.timeScale, so a paused game also holds the countdown.
			yield return new WaitForSeconds(1.0f);
		}

		TeamBossMgr.Instance.OnEnterScene();

		yield return null;
	}

	void Update()
    {
        // Entry needs the enter-scene message, the target info and the view data found for the
        // target. Both messages are cleared once used, so this branch runs only once for each
        // match.
        if (null != msgEnterScene
			&& null != msgTargetInfo)
        {
            if(msgViewActorData != null)
			{
				SetFriendInfo(Player_1, AddFriendButton[0], msgViewActorData);

				msgEnterScene = null;
				msgTargetInfo = null;

				Search.gameObject.SetActive(false);

				StartCoroutine(Countdownfunc());

                readyEnterGame = true;
			}
        }
		else if(StandaloneTest && !readyEnterGame)
		{
			// The test branch writes TeamBossMgr's stored enter-scene message directly, because no
			// server message arrives in this mode.
			TeamBossMgr.Instance.MsgEnterScene.mapid = 450;
			Search.gameObject.SetActive(false);

			StartCoroutine(Countdownfunc());

			readyEnterGame = true;
		}

		// Convert.ToInt32 rounds to the nearest whole number, so 12.6 s since the start press
		// shows as 13.
		float PiPeiTimeNow = Time.time - PiPeiTime;

		// Once readyEnterGame is set, the label belongs to the countdown coroutine and this stops
		// overwriting it.
		if (PanelTips.activeInHierarchy && !readyEnterGame)
		{
			m_CountdownLabel.text = "正在匹配：" + Convert.ToInt32(PiPeiTimeNow) + "秒";
		}
    }

	private void SetPlayerInfo()
	{
		Player_0.SetPlayerName(MainRole.Instance.name);
		Player_0.SetLevel(MainRole.Instance.level);

		int power = 0;

		// Reads the first three positions of the current team. Empty positions stay hidden and add
		// nothing to the power total.
		for (int i = 0; i < 3; ++i)
		{
			PlayerAttr cardinfo = CardMgr.Instance.CurTeam[i] as PlayerAttr;

			Player_0.CommonHeroItem_Simple[i].gameObject.SetActive(false);

			if (null == cardinfo) continue;

			Player_0.CommonHeroItem_Simple[i].SetIcon(cardinfo.CreatureDisplayDesc.headIcon);
			Player_0.CommonHeroItem_Simple[i].SetLevel(cardinfo.Level);
			Player_0.CommonHeroItem_Simple[i].SetStar(cardinfo.StarLevel, 8);
			Player_0.CommonHeroItem_Simple[i].SetQuality(cardinfo.StarLevelView);

			Player_0.CommonHeroItem_Simple[i].gameObject.SetActive(true);

			// The power shown is the sum of GetPower over the heroes present; for example, 1200
			// and 800 with one empty position gives 2000.
			power += cardinfo.GetPower();
		}

		Player_0.SetPower(power);
	}

	private void SetSex(UISprite icon, bool isMan)
	{
		if (isMan)
		{
			icon.spriteName = "ZY_tx2";
		}
		else
		{
			icon.spriteName = "ZY_tx1";
		}
	}

	/// <summary>
	/// Shows name, power and level for a remote player and hides the add-friend button. Hero icons
	/// are filled only when TeamBossMgr has an appearance record for view.actorid.
	/// </summary>
	private void SetFriendInfo(TeamBossPlayerInfo playerInfo, GameObject hideObj, MsgData_sActorViewActorData view)
	{
		if (null == view)
		{
			return;
		}

		playerInfo.SetEnable(true);
		playerInfo.SetPlayerName(view.actorname);
		// The cast truncates attackpower toward zero.
		playerInfo.SetPower((int)view.attackpower);
		playerInfo.SetLevel(view.level);

		hideObj.SetActive(false);
		playerInfo.gameObject.SetActive(true);

		MsgData_sActorViewActorData remotePlayer = view;

		if (null == remotePlayer)
		{
			return;
		}

        List<PlayerAttr> remotePlayerAttrList = ChallengeTeamManager.InitRemoteRealPlayerAttrList(remotePlayer);

		MsgData_sOtherActorAppear actorInfo = TeamBossMgr.Instance.FindActorAppear(view.actorid);

		if (null == actorInfo)
		{
			return;
		}

		// Each of the three positions is hidden first and shown again only when GetPlayerAttr
		// returns an attribute for that index.
		for (byte index = 0; index < 3; index++)
		{
			playerInfo.CommonHeroItem_Simple[index].gameObject.SetActive(false);

			BaseAttr attr = TeamBossMgr.Instance.GetPlayerAttr(remotePlayerAttrList, remotePlayer, index);
			if (null != attr)
			{
				playerInfo.CommonHeroItem_Simple[index].SetIcon(attr.CreatureDisplayDesc.headIcon);
				playerInfo.CommonHeroItem_Simple[index].SetLevel(attr.Level);
				playerInfo.CommonHeroItem_Simple[index].SetStar(attr.StarLevel, 8);
				playerInfo.CommonHeroItem_Simple[index].SetQuality(attr.StarLevelView);
				playerInfo.CommonHeroItem_Simple[index].gameObject.SetActive(true);
			}
		}
	}
}
