/*
 * Runs the 1v1 matchmaking panel. Show asks the server for challenge data, draws the player's team
 * row and wires the challenge and adjust buttons. Pressing challenge first asks whether the
 * activity is open, and only a zero result reaches WaitingOthers, which uploads team stats and
 * signs up. Three server events are cached one by one, and Update waits until all are present
 * before it shows the enemy and counts down five seconds into the scene; after 30 seconds without
 * a match it cancels. Reset clears this shared search state and is called on show, cancel, timeout
 * and a negative sign-up map id.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using RENNOTIA;
using UnityEngine;

public class RealMoba1v1MatchUI : PanelBase
{
	/// <summary>
	/// Resolves the match manager once. If none is registered, mobaInstance stays null: the event
	/// handlers check for that, but WaitingOthers, Hide, SetEnemyInfo and the countdown use it
	/// directly.
	/// </summary>
	private void Awake()
	{
	    // Replaces any inspector value with the GameObject of the label found by deep search.
	    m_LeftTimes = this.FindComponentDeepSearch<UILabel>("Left_Times").gameObject;
		Left_Times_Num = this.FindComponentDeepSearch<UILabel>("Left_Times_Num");
		ButtonChallenge_Label = this.FindComponentDeepSearch<UILabel>("ButtonChallenge_Label");
			OnlineGameMgr onlineGameMgr = CoreEntry.gOnlineGameMgrHub.GetByFunctionSystem(GameFunctionSystemType.GFS_1v1_lianzhanMoba);
			if (onlineGameMgr != null)
			{
				mobaInstance = (onlineGameMgr as MobaBaseMgr);
			}
	}

	/// <summary>
	/// Listeners are registered for as long as the component is enabled. OnDisable removes them
	/// again, and Hide(true) removes the same set.
	/// </summary>
	private void OnEnable()
	{
		CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_VIEWACTOR, new EventMgr.EventFunction(this.GE_MSG_VIEWACTOR));
		CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_FUBEN_ON_ENTER_SCENE, new EventMgr.EventFunction(this.GE_MSG_FUBEN_ON_ENTER_SCENE));
		CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_1V1_Moba_TARGETACTORID, new EventMgr.EventFunction(this.GE_MSG_1V1_Moba_TARGETACTORID));
		CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_1V1_Moba_DATA, new EventMgr.EventFunction(this.onGetData));
		CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_SYNSIGNINFO, new EventMgr.EventFunction(this.GE_MSG_SYNSIGNINFO));
	}

	private void OnDisable()
	{
		CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_VIEWACTOR, new EventMgr.EventFunction(this.GE_MSG_VIEWACTOR));
		CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_FUBEN_ON_ENTER_SCENE, new EventMgr.EventFunction(this.GE_MSG_FUBEN_ON_ENTER_SCENE));
		CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_1V1_Moba_TARGETACTORID, new EventMgr.EventFunction(this.GE_MSG_1V1_Moba_TARGETACTORID));
		CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_1V1_Moba_DATA, new EventMgr.EventFunction(this.onGetData));
		CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_SYNSIGNINFO, new EventMgr.EventFunction(this.GE_MSG_SYNSIGNINFO));
	}

	/// <summary>
	/// Order matters: Reset clears the state of any earlier search before UpdateMyTeam redraws the
	/// team. The data request is answered later through onGetData.
	/// </summary>
	public override void Show(bool enable)
	{
		base.Show(enable);
		if (enable)
		{
			// Invoke looks the method up by name, so the string must stay equal to
			// DelayShowTopBar. OnReturnPrePanel relies on the top bar stored there.
			base.Invoke("DelayShowTopBar", 0.1f);
			NetLogicGame.Instance.sendReqRealTimePK1V1DataMoba();
			Configs.GlobalConfigure recordGlobalConfigure = Configs.CsvLoader.GetRecordGlobalConfigure(1);
			if (recordGlobalConfigure != null)
			{
				// The count in this text comes from realtime1v1timesMoba1, while the award tiers
				// in onGetData use realtime1v1timesMoba2.
				this.m_TopTimeDes.text = string.Format("前{0}次对战双倍奖励", recordGlobalConfigure.realtime1v1timesMoba1);
			}
			this.Reset();
			this.UpdateMyTeam();
			// onClick is assigned rather than added, so repeated Show calls replace the handler
			// instead of stacking it.
			UIEventListener.Get(this.m_ButtonChallenge.gameObject).onClick = new UIEventListener.VoidDelegate(this.OnChallengeButtonClick);
			UIEventListener.Get(this.m_ButtonAjust.gameObject).onClick = new UIEventListener.VoidDelegate(this.OnAdjustButtonClick);
		}
	}

	/// <summary>
	/// Returns the panel to its idle state. Clearing all three cached messages stops data from an
	/// earlier search from completing a new match in Update.
	/// </summary>
	private void Reset()
	{
		this.PiPeiTime = Time.time;
		this.PiPeiTimeLast = 0f;
		this.msgViewActorData = null;
		this.msgEnterScene = null;
		this.msgTargetInfo = null;
		this.bStartSearching = false;
		this.bReadyEnterGame = false;
		this.m_LabelSearch.gameObject.SetActive(false);
		this.m_GridEnemy.gameObject.SetActive(false);
		this.m_LabelEnemyName.gameObject.SetActive(false);
		this.m_LabelEnemyPower.gameObject.SetActive(false);
		this.m_ButtonChallenge.gameObject.SetActive(true);
		this.ButtonChallenge_Label.text = "开始战斗";
		EventParameter eventParameter = new EventParameter();
		eventParameter.intParameter = 1;
		// Sends 1 on the return-enable event. WaitingOthers sends 0 on the same event when a
		// search starts.
		CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_UI_COMMONTOPBAR_ENABLE_RETURN, eventParameter);
		this.m_ButtonAjust.isEnabled = true;
	}

	private void CancleSignUp()
	{
		// Cancels with the same fixed signUpId that WaitingOthers signs up with.
		NetLogicGame.Instance.sendReqCancelRealTimePK1V1ChallengeMoba(this.signUpId);
	}

	/// <summary>
	/// Remaining tries are 4 minus used, clamped at zero. For example, times 1 gives "3/4" and
	/// times 6 gives "0/4".
	/// </summary>
	public static string FormatChallengingTimes(int times)
	{
		int timesLeft = 4 - times;
		if (timesLeft < 0)
		{
			timesLeft = 0;
		}
		return timesLeft + "/" + 4;
	}

	/// <summary>
	/// True when 4 - times &lt; 1, that is times &gt;= 4, unless OnlineGameMgr.isDebug is set. A
	/// tip is shown only when shouldTakeTips is true. The `new` modifier hides a base member of the
	/// same name.
	/// </summary>
	public new static bool IsChallengingTimesOver(int times, bool shouldTakeTips)
	{
		if (!OnlineGameMgr.isDebug && 4 - times < 1)
		{
			if (shouldTakeTips)
			{
				Tips.SetTipsText("今日挑战次数用完", "OnItemClick");
			}
			return true;
		}
		return false;
	}

	private void OnChallengeButtonClick(GameObject btnObj)
	{
		// The listener is added on every click and removed by GE_IS_OPEN after the first
		// GE_IS_OPEN event it receives, whatever activity that event is for.
		CoreEntry.gEventMgr.AddListener(GameEvent.GE_IS_OPEN, new EventMgr.EventFunction(this.GE_IS_OPEN));
		// The cast to byte keeps only the low 8 bits of the activity id, so ids above 255 wrap.
		NetLogicGame.Instance.sendReqReqActivityIsOpen((byte)Sp_Activity_ID);
		WaitDialog waitDialog = MainPanelMgr.Instance.ShowDialog("WaitDialogEx", true, 0) as WaitDialog;
		if (waitDialog != null)
		{
			// The wait dialog hides itself after 5 seconds if no open-check reply arrives.
			// GE_IS_OPEN also hides it.
			waitDialog.DelayHide(5f, null);
		}
	}

	/// <summary>
	/// Toggles the search. When not searching, it builds a stat snapshot per team member, clears
	/// any old sign-up and signs up again. When already searching, it resets and cancels.
	/// </summary>
	private void WaitingOthers()
	{
		// Both of these run before the branch, so a cancelling press also sets MatchingShow and
		// zeroes m_mapid.
		this.mobaInstance.MatchingShow = true;
		this.mobaInstance.m_mapid = 0;
		if (!this.bStartSearching)
		{
			List<MsgData_cCheckProp> list = new List<MsgData_cCheckProp>();
			BaseAttr[] team = CardMgr.Instance.TeamDict[1];
			for (int i = 0; i < team.Length; i++)
			{
				// Empty team slots are skipped, so the list holds only filled slots, in slot
				// order.
				if (team[i] != null)
				{
					BaseAttr baseAttr = team[i];
					MsgData_cCheckProp msgData_cCheckProp = new MsgData_cCheckProp();
					// The resource id is truncated to 16 bits by the ushort cast.
					msgData_cCheckProp.petid = (ushort)baseAttr.ResID;
					msgData_cCheckProp.props = new List<MsgData_cCheckPropItem>();
					MsgData_cCheckPropItem item = new MsgData_cCheckPropItem();
					item.ntype = 1;
					// Each stat is multiplied by 100 and cast to uint, which keeps two decimal
					// places and drops the rest. For example, MaxHP 1234.567 becomes 123456. The
					// 27 stats get type codes 1 to 27 in the order they appear here.
					item.nvalue = (uint)(baseAttr.MaxHP * 100f);
					msgData_cCheckProp.props.Add(item);
					item = new MsgData_cCheckPropItem();
					item.ntype = 2;
					item.nvalue = (uint)(baseAttr.m_MaxHpPercent * 100f);
					msgData_cCheckProp.props.Add(item);
					item = new MsgData_cCheckPropItem();
					item.ntype = 3;
					item.nvalue = (uint)(baseAttr.PAtk * 100f);
					msgData_cCheckProp.props.Add(item);
					item = new MsgData_cCheckPropItem();
					item.ntype = 4;
					item.nvalue = (uint)(baseAttr.m_PAtkPercent * 100f);
					msgData_cCheckProp.props.Add(item);
					item = new MsgData_cCheckPropItem();
					item.ntype = 5;
					item.nvalue = (uint)(baseAttr.PDef * 100f);
					msgData_cCheckProp.props.Add(item);
					item = new MsgData_cCheckPropItem();
					item.ntype = 6;
					item.nvalue = (uint)(baseAttr.m_PDefPercent * 100f);
					msgData_cCheckProp.props.Add(item);
					item = new MsgData_cCheckPropItem();
					item.ntype = 7;
					item.nvalue = (uint)(baseAttr.MAtk * 100f);
					msgData_cCheckProp.props.Add(item);
					item = new MsgData_cCheckPropItem();
					item.ntype = 8;
					item.nvalue = (uint)(baseAttr.m_MaTkPercent * 100f);
					msgData_cCheckProp.props.Add(item);
					item = new MsgData_cCheckPropItem();
					item.ntype = 9;
					item.nvalue = (uint)(baseAttr.MDef * 100f);
					msgData_cCheckProp.props.Add(item);
					item = new MsgData_cCheckPropItem();
					item.ntype = 10;
					item.nvalue = (uint)(baseAttr.m_MDefPercent * 100f);
					msgData_cCheckProp.props.Add(item);
					item = new MsgData_cCheckPropItem();
					item.ntype = 11;
					item.nvalue = (uint)(baseAttr.Speed * 100f);
					msgData_cCheckProp.props.Add(item);
					item = new MsgData_cCheckPropItem();
					item.ntype = 12;
					item.nvalue = (uint)(baseAttr.SpeedPercent * 100f);
					msgData_cCheckProp.props.Add(item);
					item = new MsgData_cCheckPropItem();
					item.ntype = 13;
					item.nvalue = (uint)(baseAttr.CRIRate * 100f);
					msgData_cCheckProp.props.Add(item);
					item = new MsgData_cCheckPropItem();
					item.ntype = 14;
					item.nvalue = (uint)(baseAttr.FreeCRIRate * 100f);
					msgData_cCheckProp.props.Add(item);
					item = new MsgData_cCheckPropItem();
					item.ntype = 15;
					item.nvalue = (uint)(baseAttr.CRIDmgRate * 100f);
					msgData_cCheckProp.props.Add(item);
					item = new MsgData_cCheckPropItem();
					item.ntype = 16;
					item.nvalue = (uint)(baseAttr.DmgRatePercent * 100f);
					msgData_cCheckProp.props.Add(item);
					item = new MsgData_cCheckPropItem();
					item.ntype = 17;
					item.nvalue = (uint)(baseAttr.DmgResistRatePercent * 100f);
					msgData_cCheckProp.props.Add(item);
					item = new MsgData_cCheckPropItem();
					item.ntype = 18;
					item.nvalue = (uint)(baseAttr.AtkSpeed * 100f);
					msgData_cCheckProp.props.Add(item);
					item = new MsgData_cCheckPropItem();
					item.ntype = 19;
					item.nvalue = (uint)(baseAttr.AtkSpeedPercent * 100f);
					msgData_cCheckProp.props.Add(item);
					item = new MsgData_cCheckPropItem();
					item.ntype = 20;
					item.nvalue = (uint)(baseAttr.SuckPercent * 100f);
					msgData_cCheckProp.props.Add(item);
					item = new MsgData_cCheckPropItem();
					item.ntype = 21;
					item.nvalue = (uint)(baseAttr.PBouncePercent * 100f);
					msgData_cCheckProp.props.Add(item);
					item = new MsgData_cCheckPropItem();
					item.ntype = 22;
					item.nvalue = (uint)(baseAttr.MBouncePercent * 100f);
					msgData_cCheckProp.props.Add(item);
					item = new MsgData_cCheckPropItem();
					item.ntype = 23;
					item.nvalue = (uint)(baseAttr.Heal * 100f);
					msgData_cCheckProp.props.Add(item);
					item = new MsgData_cCheckPropItem();
					item.ntype = 24;
					item.nvalue = (uint)(baseAttr.Hit * 100f);
					msgData_cCheckProp.props.Add(item);
					item = new MsgData_cCheckPropItem();
					item.ntype = 25;
					item.nvalue = (uint)(baseAttr.Evade * 100f);
					msgData_cCheckProp.props.Add(item);
					item = new MsgData_cCheckPropItem();
					item.ntype = 26;
					item.nvalue = (uint)(baseAttr.EvadeRecover * 100f);
					msgData_cCheckProp.props.Add(item);
					item = new MsgData_cCheckPropItem();
					item.ntype = 27;
					item.nvalue = (uint)(baseAttr.Ignore * 100f);
					msgData_cCheckProp.props.Add(item);
					// Always 27 here, because every member gets the same fixed set of stat items.
					msgData_cCheckProp.propscount = (byte)msgData_cCheckProp.props.Count;
					list.Add(msgData_cCheckProp);
				}
			}
			// Cancelling before signing up clears any sign-up still open under the same id.
			NetLogicGame.Instance.sendReqCancelRealTimePK1V1ChallengeMoba(this.signUpId);
			NetLogicGame.Instance.sendReqRealTimePK1V1ChallengeMoba(this.signUpId, list);
			this.bStartSearching = true;
			this.m_LabelSearch.gameObject.SetActive(true);
			// Left empty at first; Update writes the elapsed-time text once more than a second has
			// passed.
			this.m_LabelSearch.text = string.Empty;
			this.m_ButtonChallenge.gameObject.SetActive(true);
			this.ButtonChallenge_Label.text = "取消匹配";
			// Restarts the 30-second timeout clock that Update measures against.
			this.PiPeiTime = Time.time;
			EventParameter eventParameter = new EventParameter();
			eventParameter.intParameter = 0;
			CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_UI_COMMONTOPBAR_ENABLE_RETURN, eventParameter);
			// The adjust button stays disabled during a search, and OnAdjustButtonClick also
			// checks its state before opening the dialog.
			this.m_ButtonAjust.isEnabled = false;
			return;
		}
		// A second press while searching acts as cancel and restores the idle layout.
		this.Reset();
		this.CancleSignUp();
	}

	/// <summary>
	/// Acts only on a reply for the current Sp_Activity_ID. A zero result starts or toggles the
	/// search, and any other result shows a not-open tip.
	/// </summary>
	private void GE_IS_OPEN(GameEvent ge, EventParameter paramter)
	{
		MsgData_sActivityIsOpen msgData_sActivityIsOpen = paramter.msgParameter as MsgData_sActivityIsOpen;
		if (msgData_sActivityIsOpen != null && msgData_sActivityIsOpen.ActivityID == Sp_Activity_ID)
		{
			if (msgData_sActivityIsOpen.result == 0)
			{
				this.WaitingOthers();
			}
			else
			{
				Tips.SetTipsText("活动未到开放时间", string.Empty);
			}
		}
		// Always removed and the wait dialog hidden, even when the reply was for a different
		// activity.
		CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_IS_OPEN, new EventMgr.EventFunction(this.GE_IS_OPEN));
		MainPanelMgr.Instance.HideDialog("WaitDialogEx", true);
	}

	private void OnAdjustButtonClick(GameObject btnObj)
	{
		// Guards against clicks that arrive while the button is disabled during a search.
		if (this.m_ButtonAjust.state != UIButtonColor.State.Disabled)
		{
			CommonTeamAjustUI commonTeamAjustUI = MainPanelMgr.Instance.ShowDialog("CommonTeamAjustUI", true, 0) as CommonTeamAjustUI;
			// Both the OK and return buttons redraw the team row when the adjust dialog closes.
			UIEventListener.Get(commonTeamAjustUI.m_ButtonOK.gameObject).onClick = new UIEventListener.VoidDelegate(this.OnAdjustPanelClose);
			UIEventListener.Get(commonTeamAjustUI.m_ButtonReturn.gameObject).onClick = new UIEventListener.VoidDelegate(this.OnAdjustPanelClose);
		}
	}

	private void OnAdjustPanelClose(GameObject btnObj)
	{
		this.UpdateMyTeam();
	}

	/// <summary>
	/// Stores the latest challenge data, updates the remaining-times display and the red hint, then
	/// rebuilds the award preview. It returns early if the message is missing or of the wrong type.
	/// </summary>
	private void onGetData(GameEvent ge, EventParameter parameter)
	{
		if (parameter == null)
		{
			return;
		}
		if (parameter.msgParameter == null)
		{
			return;
		}
		this.m_Data = (parameter.msgParameter as MsgData_sRealTimePK1v1Data);
		if (this.m_Data == null)
		{
			return;
		}
		if (this.m_LeftTimes != null)
		{
			// The left-times row is shown only while fewer than 4 tries are used.
			this.m_LeftTimes.SetActive(this.m_Data.times < 4);
		}
		base.SetLabelText(this.Left_Times_Num, RealMoba1v1MatchUI.FormatChallengingTimes(this.m_Data.times));
		if (base.ShouldConsumeRedHintInfoData())
		{
			base.ComsuneRedHintInfoData(this.m_Data.isopen != 0);
		}
		Configs.GlobalConfigure globalConfig = CsvMgr.GetGlobalConfig();
		Configs.ExpChar expChar = Configs.CsvLoader.GetRecordExpChar(1);
		// The award tips are rebuilt from scratch on every data reply: Awake is called by hand
		// first, then Clear.
		this.m_AwardTips.Awake();
		this.m_AwardTips.Clear();
		// Three tiers. With realtime1v1timesMoba2 = 2: times 1 shows both win items at double
		// count, times 3 at normal count, and times 4 shows the single xuezhanWinItemID entry.
		if (this.m_Data.times < globalConfig.realtime1v1timesMoba2)
		{
			this.m_AwardTips.AddItem(expChar.xuezhanWinItemID_0, expChar.xuezhanWinItemNum_0 * 2);
			this.m_AwardTips.AddItem(expChar.xuezhanWinItemID_1, expChar.xuezhanWinItemNum_1 * 2);
		}
		else if (this.m_Data.times < 4)
		{
			this.m_AwardTips.AddItem(expChar.xuezhanWinItemID_0, expChar.xuezhanWinItemNum_0);
			this.m_AwardTips.AddItem(expChar.xuezhanWinItemID_1, expChar.xuezhanWinItemNum_1);
		}
		else
		{
			this.m_AwardTips.AddItem(expChar.xuezhanWinItemID, expChar.xuezhanWinItemNum);
		}
	}

	/// <summary>
	/// On a real hide, the sign-up is cancelled unless the match has already started, so a player
	/// who leaves while matching is dropped from the queue.
	/// </summary>
	public override void Hide(bool disable)
	{
		base.Hide(disable);
		if (disable)
		{
			if (!this.mobaInstance.IsStart())
			{
				NetLogicGame.Instance.sendReqCancelRealTimePK1V1ChallengeMoba(this.signUpId);
			}
			this.mobaInstance.MatchingShow = false;
			CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_VIEWACTOR, new EventMgr.EventFunction(this.GE_MSG_VIEWACTOR));
			CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_FUBEN_ON_ENTER_SCENE, new EventMgr.EventFunction(this.GE_MSG_FUBEN_ON_ENTER_SCENE));
			CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_1V1_Moba_TARGETACTORID, new EventMgr.EventFunction(this.GE_MSG_1V1_Moba_TARGETACTORID));
			CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_1V1_Moba_DATA, new EventMgr.EventFunction(this.onGetData));
			CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_SYNSIGNINFO, new EventMgr.EventFunction(this.GE_MSG_SYNSIGNINFO));
		}
	}

	private void GE_MSG_VIEWACTOR(GameEvent ge, EventParameter paramter)
	{
		MsgData_sActorViewActorData msgData_sActorViewActorData = paramter.msgParameter as MsgData_sActorViewActorData;
		// Each of the three handlers refreshes msgViewActorData from the manager's cache for
		// remote player 0. It is stored only when that actor id is nonzero, so whichever event
		// arrives last can complete the set.
		if (this.mobaInstance != null)
		{
			int remoteActorId = this.mobaInstance.FindRemotePlayerActorId(0);
			if (remoteActorId != 0)
			{
				this.msgViewActorData = this.mobaInstance.FindViewActorData(remoteActorId);
			}
		}
	}

	private void GE_MSG_FUBEN_ON_ENTER_SCENE(GameEvent ge, EventParameter paramter)
	{
		// A wrong message type stores null, which keeps Update from treating the match as
		// complete.
		this.msgEnterScene = (paramter.msgParameter as MsgData_sEnterScene);
		if (this.mobaInstance != null)
		{
			int remoteActorId = this.mobaInstance.FindRemotePlayerActorId(0);
			if (remoteActorId != 0)
			{
				this.msgViewActorData = this.mobaInstance.FindViewActorData(remoteActorId);
			}
		}
	}

	private void GE_MSG_1V1_Moba_TARGETACTORID(GameEvent ge, EventParameter paramter)
	{
		this.msgTargetInfo = (paramter.msgParameter as MsgData_sRealTimePK1v1TargetInfo);
		if (this.mobaInstance != null)
		{
			int remoteActorId = this.mobaInstance.FindRemotePlayerActorId(0);
			if (remoteActorId != 0)
			{
				this.msgViewActorData = this.mobaInstance.FindViewActorData(remoteActorId);
			}
		}
	}

	private void GE_MSG_SYNSIGNINFO(GameEvent ge, EventParameter paramter)
	{
		MsgData_sSynToSignUpInfo msgData_sSynToSignUpInfo = paramter.msgParameter as MsgData_sSynToSignUpInfo;
		// A negative map id in the sign-up sync shows an error dialog and resets the panel. The
		// server-side sign-up is not cancelled here.
		if (msgData_sSynToSignUpInfo != null && msgData_sSynToSignUpInfo.mapid < 0)
		{
			TipsDialog.SetSingleText("人物数据被篡改,导致异常", "确定", null);
			this.Reset();
		}
	}

	/// <summary>
	/// Shows 5, 4, 3, 2, 1 at one-second steps, about five seconds in all, then has the manager
	/// enter the scene.
	/// </summary>
	private IEnumerator Countdownfunc()
	{
		for (int i = 5; i > 0; i--)
		{
			this.m_LabelSearch.text = "匹配成功，" + i + "秒后进入战斗!";
			yield return new WaitForSeconds(1f);
		}
		this.mobaInstance.OnEnterScene();
		yield return null;
	}

	private void Update()
	{
		if (this.bStartSearching)
		{
			// Runs once per match. Clearing msgEnterScene and msgTargetInfo makes this condition
			// false on later frames, while msgViewActorData is kept.
			if (this.msgViewActorData != null && this.msgEnterScene != null && this.msgTargetInfo != null)
			{
				Tips.SetTipsText("匹配成功", string.Empty);
				this.m_ButtonChallenge.gameObject.SetActive(false);
				this.SetEnemyInfo(this.msgViewActorData);
				this.mobaInstance.BeginWaitingStartGame();
				this.msgEnterScene = null;
				this.msgTargetInfo = null;
				base.StartCoroutine(this.Countdownfunc());
				// Setting bReadyEnterGame stops the elapsed-time label and the 30-second timeout
				// below.
				this.bReadyEnterGame = true;
			}
			if (!this.bReadyEnterGame)
			{
				float elapsed = Time.time - this.PiPeiTime;
				// In the shown code PiPeiTimeLast is only set to 0, in Reset, so this fires on
				// every frame once more than one second has passed.
				if (this.PiPeiTimeLast < elapsed - 1f && this.m_LabelSearch.gameObject.activeInHierarchy && !this.bReadyEnterGame)
				{
					// Convert.ToInt32 rounds to the nearest whole number, so 2.6 seconds shows as
					// 3.
					this.m_LabelSearch.text = "正在匹配:" + Convert.ToInt32(elapsed) + "秒";
				}
				// After 30 seconds without a full match, the search is dropped, the panel is reset
				// and the sign-up is cancelled.
				if (elapsed > 30f)
				{
					this.bStartSearching = false;
					Tips.SetTipsText("匹配失败", string.Empty);
					this.Reset();
					this.CancleSignUp();
				}
			}
		}
	}

	/// <summary>
	/// Fills the enemy name, power and grid. The loop over slots 0 to 2 builds at most one item: it
	/// breaks at the first slot where both the view data and the appear data exist. If either
	/// lookup is null, it runs all three slots and adds nothing.
	/// </summary>
	private void SetEnemyInfo(MsgData_sActorViewActorData view)
	{
		this.m_LabelEnemyName.text = string.Concat(new object[]
		{
			"Lv.",
			view.level,
			" ",
			view.actorname
		});
		this.m_GridEnemy.DestroyAll();
		this.m_LabelSearch.gameObject.SetActive(true);
		this.m_GridEnemy.gameObject.SetActive(true);
		this.m_LabelEnemyName.gameObject.SetActive(true);
		this.m_LabelEnemyPower.gameObject.SetActive(true);
		// The view data is looked up again from the manager by actor id, and that copy drives the
		// attribute list.
		MsgData_sActorViewActorData msgData_sActorViewActorData = this.mobaInstance.FindViewActorData(view.actorid);
		List<PlayerAttr> list = ChallengeTeamManager.InitRemoteRealPlayerAttrList(msgData_sActorViewActorData);
		byte b = 0;
		while (b < 3)
		{
			if (msgData_sActorViewActorData != null)
			{
				MsgData_sOtherActorAppear msgData_sOtherActorAppear = this.mobaInstance.FindActorAppear(view.actorid);
				if (msgData_sOtherActorAppear != null)
				{
					BaseAttr playerAttr = this.mobaInstance.GetPlayerAttr(list, msgData_sActorViewActorData, b);
					if (playerAttr != null)
					{
						GameObject itemObject = NGUITools.AddChild(this.m_GridEnemy.gameObject, CoreEntry.gResLoader.Load("UI/Prefabs/Battlefield/MatchBattleItemEnemy", typeof(GameObject), 0f, string.Empty) as GameObject);
						MatchBattleItem battleItem = itemObject.GetComponent<MatchBattleItem>();
						battleItem.m_SpriteQuality.spriteName = playerAttr.StarLevelView.ToString();
						ItemCommonFunc.SetIconBySplitName(ref battleItem.m_SpriteIcon, playerAttr.CreatureDisplayDesc.headIcon);
						// The star slider runs 0 to 8, and the awakening label is shown only at 8
						// stars or more.
						battleItem.m_SliderStar.MaxValue = 8;
						battleItem.m_SliderStar.CurValue = playerAttr.StarLevel;
						battleItem.m_LabelName.text = playerAttr.CreatureDisplayDesc.name;
						battleItem.m_LabelLevel.text = playerAttr.Level.ToString();
						battleItem.m_LabelScore.gameObject.SetActive(false);
						battleItem.m_LabelScoreDead.gameObject.SetActive(false);
						battleItem.m_LabelOrder.gameObject.SetActive(true);
						battleItem.m_LabelOrder.text = (b + 1).ToString();
						battleItem.m_LabelJuexingLevel.gameObject.SetActive(playerAttr.StarLevel >= 8);
						battleItem.m_LabelJuexingLevel.text = playerAttr.WakeupLevel.ToString();
					}
					break;
				}
			}
			b += 1;
		}
		this.m_GridEnemy.Reposition();
		this.m_LabelEnemyPower.text = view.attackpower.ToString();
	}

	/// <summary>
	/// Redraws the player's row. The loop breaks after the first filled slot, so only that member
	/// is drawn, and totalPower is that member's PowerCount alone. Its order label is its slot
	/// index plus one.
	/// </summary>
	private void UpdateMyTeam()
	{
		this.m_LabelMyName.text = string.Concat(new object[]
		{
			"Lv.",
			MainRole.Instance.level,
			" ",
			MainRole.Instance.name
		});
		this.m_GridTeam.DestroyAll();
		BaseAttr[] team = CardMgr.Instance.TeamDict[1];
		int totalPower = 0;
		for (int i = 0; i < team.Length; i++)
		{
			BaseAttr baseAttr = team[i];
			if (baseAttr != null)
			{
				GameObject itemObject = NGUITools.AddChild(this.m_GridTeam.gameObject, CoreEntry.gResLoader.Load("UI/Prefabs/Battlefield/MatchBattleItemMine", typeof(GameObject), 0f, string.Empty) as GameObject);
				MatchBattleItem battleItem = itemObject.GetComponent<MatchBattleItem>();
				battleItem.m_SpriteQuality.spriteName = baseAttr.StarLevelView.ToString();
				ItemCommonFunc.SetIconBySplitName(ref battleItem.m_SpriteIcon, baseAttr.CreatureDisplayDesc.headIcon);
				battleItem.m_SliderStar.MaxValue = 8;
				battleItem.m_SliderStar.CurValue = baseAttr.StarLevel;
				battleItem.m_LabelName.text = baseAttr.CardRecord.name;
				battleItem.m_LabelLevel.text = baseAttr.Level.ToString();
				totalPower += baseAttr.PowerCount;
				battleItem.m_LabelScore.gameObject.SetActive(false);
				battleItem.m_LabelScoreDead.gameObject.SetActive(false);
				battleItem.m_LabelOrder.gameObject.SetActive(true);
				battleItem.m_LabelOrder.text = (i + 1).ToString();
				battleItem.m_LabelJuexingLevel.gameObject.SetActive(baseAttr.StarLevel >= 8);
				battleItem.m_LabelJuexingLevel.text = baseAttr.WakeupLevel.ToString();
				break;
			}
		}
		this.m_GridTeam.Reposition();
		this.m_LabelMyPower.text = totalPower.ToString();
	}

	/// <summary>
	/// One-shot handler for red-hint queries. It stores the data, reports whether the activity is
	/// open, then unregisters itself.
	/// </summary>
	private void onGetDataForRedHint(GameEvent ge, EventParameter parameter)
	{
		this.m_Data = (parameter.msgParameter as MsgData_sRealTimePK1v1Data);
		if (base.ShouldConsumeRedHintInfoData())
		{
			base.ComsuneRedHintInfoData(this.m_Data.isopen != 0);
		}
		CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_1V1_Moba_DATA, new EventMgr.EventFunction(this.onGetDataForRedHint));
	}

	/// <summary>
	/// Requests fresh challenge data and listens once for the reply, so the red hint can be
	/// computed without the panel being shown.
	/// </summary>
	public override void CallRedHintInfo(PanelBase.OnGetRedHintInfo OnGetRedHintInfoHandle, string panelName, int index, int id)
	{
		base.CallRedHintInfo(OnGetRedHintInfoHandle, panelName, index, id);
		NetLogicGame.Instance.sendReqRealTimePK1V1DataMoba();
		CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_1V1_Moba_DATA, new EventMgr.EventFunction(this.onGetDataForRedHint));
	}

	public override string getPanelName()
	{
		return "1v1实时对战";
	}

	private void DelayShowTopBar()
	{
		this.m_CommonTopBar = (MainPanelMgr.Instance.ShowDialog("CommonTopBar", true, 0) as CommonTopBar);
	}

	/// <summary>
	/// Plays the top bar's leave animation, then returns to the previous panel after the animation
	/// time. m_CommonTopBar is set only by DelayShowTopBar, 0.1 seconds after Show.
	/// </summary>
	public override void OnReturnPrePanel(bool hasEffect)
	{
		this.m_CommonTopBar.playLeaveAnimation();
		base.Invoke("DelayReturn", PanelMainUI.ANIM_TIME);
	}

	private void DelayReturn()
	{
		PanelMgr.ShowPanel("GongChengUI", true, null);
	}

	/// <summary>
	/// Stores the requested id in the static field used by the open check. It runs SuccessHandle
	/// when one is given and never calls FailureHandle.
	/// </summary>
	public override void RequireToEnter(PanelBase parentPanel, int id, Action SuccessHandle, Action FailureHandle)
	{
		RealMoba1v1MatchUI.Sp_Activity_ID = id;
		if (SuccessHandle != null)
		{
			SuccessHandle();
		}
	}

	/// <summary>
	/// Static, so it is shared by every instance. It keeps 204 until RequireToEnter overwrites it.
	/// </summary>
	private static int Sp_Activity_ID = 204;

	/// <summary>
	/// The times checks in this class use the literal 4, which matches this constant.
	/// </summary>
	private const int MaxTimes = 4;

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

	/// <summary>
	/// The same id is sent both to sign up and to cancel.
	/// </summary>
	private int signUpId = 859;

	public UILabel ButtonChallenge_Label;

	public GameObject m_LeftTimes;

	public UILabel Left_Times_Num;

	/// <summary>
	/// Time.time when the current search started. Update measures the elapsed time and the timeout
	/// from it.
	/// </summary>
	public float PiPeiTime;

	public float PiPeiTimeLast;

	public UILabel m_TopTimeDes;

	/// <summary>
	/// True from sign-up until a cancel, a timeout or a reset.
	/// </summary>
	private bool bStartSearching;

	/// <summary>
	/// Set when the match is complete. It freezes the search label and the timeout while the
	/// countdown runs.
	/// </summary>
	private bool bReadyEnterGame;

	private MobaBaseMgr mobaInstance;

	public AwardTips m_AwardTips;

	private MsgData_sRealTimePK1v1Data m_Data;

	/// <summary>
	/// These three cached messages together signal a complete match to Update, and Reset clears
	/// them.
	/// </summary>
	private MsgData_sActorViewActorData msgViewActorData;

	private MsgData_sEnterScene msgEnterScene;

	private MsgData_sRealTimePK1v1TargetInfo msgTargetInfo;

	private CommonTopBar m_CommonTopBar;
}
