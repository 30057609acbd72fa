/*
 * Runs a real-time one-versus-one matchmaking panel: it shows the player's team, asks the server
 * whether the activity stored by RequireToEnter is open, then sends the team's stats as a
 * challenge and waits for an opponent. Server replies come in as events. Three handlers each store
 * one message, and Update polls every frame until all three are present. Once they are, it shows
 * the enemy team and starts a five-second countdown before entering the scene. A search that is
 * still unmatched after 30 seconds, or that the player cancels, goes through Reset and a cancel
 * request. The flags bStartSearching and bReadyEnterGame, the three stored messages and PiPeiTime
 * are the state these methods share.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using RENNOTIA;

public class SoloMatchUI : PanelBase
{
	/// <summary>
	/// Daily challenge limit; the static helpers below use the literal 5 with the same meaning.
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
	/// <summary>
	/// Time.time at which the current search started; Reset and WaitingOthers restart it, and
	/// Update measures the 30-second timeout from it.
	/// </summary>
	public float PiPeiTime;
	/// <summary>
	/// Only ever set to 0 here, so the refresh test in Update reduces to elapsed being over one
	/// second.
	/// </summary>
	public float PiPeiTimeLast;
	/// <summary>
	/// True while a challenge request is outstanding; it also makes the challenge button act as
	/// cancel in WaitingOthers.
	/// </summary>
	private bool bStartSearching;
	/// <summary>
	/// Set once a match is complete, which stops the search label and the timeout in Update.
	/// </summary>
	private bool bReadyEnterGame;
	public UIButton m_ButtonShop;
	public UIButton m_ButtonRank;
	private MsgData_sRealTimePK1v1Data m_Data;
	private MsgData_sActorViewActorData msgViewActorData;
	private MsgData_sEnterScene msgEnterScene;
	private MsgData_sRealTimePK1v1TargetInfo msgTargetInfo;
	private CommonTopBar m_CommonTopBar;
	/// <summary>
	/// The same id goes into every challenge and cancel request this panel sends.
	/// </summary>
	private int signUpId = 0x01B8;
	/// <summary>
	/// Static, so the id given to RequireToEnter outlives panel instances; the open check and its
	/// reply filter both use it.
	/// </summary>
	private static int Sp_Activity_ID = 0;
	
	private void Awake()
	{
		// Keeps the GameObject rather than the label so onGetData can hide the whole
		// remaining-times element.
		this.m_LeftTimes = this.FindComponentDeepSearch<UILabel>("Left_Times").gameObject;
		this.Left_Times_Num = this.FindComponentDeepSearch<UILabel>("Left_Times_Num");
		this.ButtonChallenge_Label = this.FindComponentDeepSearch<UILabel>("ButtonChallenge_Label");
		this.m_ButtonShop = this.FindComponentDeepSearch<UIButton>("ButtonShop");
		this.m_ButtonRank = this.FindComponentDeepSearch<UIButton>("ButtonRank");
	}
	
	private void Start()
	{
		// Shop and rank handlers are bound once here, whereas Show rebinds challenge and adjust on
		// each opening; assigning onClick replaces the previous delegate rather than adding one.
		UIEventListener.Get(this.m_ButtonShop.gameObject).onClick = new UIEventListener.VoidDelegate(this.OnShopClick);
		UIEventListener.Get(this.m_ButtonRank.gameObject).onClick = new UIEventListener.VoidDelegate(this.OnRankClick);
	}
	
	private void OnShopClick(GameObject obj)
	{
		if (this.m_ButtonShop.state != UIButtonColor.State.Disabled)
		{
			// The store type must be set before the mall panel is shown.
			CommonMallUI.m_StoreType = 4;
			MainPanelMgr.Instance.ShowPanel("CommonMallUI", true, null);
		}
	}
	
	public void OnRankClick(GameObject obj)
	{
		if (this.m_ButtonRank.state != UIButtonColor.State.Disabled)
		{
			MainPanelMgr.Instance.ShowPanel("PvpRankPanel", true, null);
		}
	}
	
	private void OnEnable()
	{
		// Server-reply listeners live only while the object is enabled; OnDisable and Hide(true)
		// remove the same five.
		CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_VIEWACTOR, new EventMgr.EventFunction(this.GE_MSG_VIEWACTOR));
		CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_FUBEN_ON_ENTER_SCENE, new EventMgr.EventFunction(this.GE_MSG_FUBEN_ON_ENTER_SCENE));
		CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_1V1_TARGETACTORID, new EventMgr.EventFunction(this.GE_MSG_1V1_TARGETACTORID));
		CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_1V1_DATA, new EventMgr.EventFunction(this.onGetData));
		CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_SYNSIGNINFO, new EventMgr.EventFunction(this.GE_MSG_SYNSIGNINFO));
	}
	
	private void OnDisable()
	{
		CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_VIEWACTOR, new EventMgr.EventFunction(this.GE_MSG_VIEWACTOR));
		CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_FUBEN_ON_ENTER_SCENE, new EventMgr.EventFunction(this.GE_MSG_FUBEN_ON_ENTER_SCENE));
		CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_1V1_TARGETACTORID, new EventMgr.EventFunction(this.GE_MSG_1V1_TARGETACTORID));
		CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_1V1_DATA, new EventMgr.EventFunction(this.onGetData));
		CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_SYNSIGNINFO, new EventMgr.EventFunction(this.GE_MSG_SYNSIGNINFO));
	}
	
	public override void Show(bool enable)
	{
		base.Show(enable);
		if (enable)
		{
			// Invoke looks the method up by its name string, so renaming DelayShowTopBar would
			// silently stop the top bar from appearing.
			base.Invoke("DelayShowTopBar", 0.1f);
			// The reply arrives later as GE_MSG_1V1_DATA and is handled by onGetData, which fills
			// the remaining-times label.
			NetLogicGame.Instance.sendReqRealTimePK1V1Data();
			this.Reset();
			this.UpdateMyTeam();
			UIEventListener.Get(this.m_ButtonChallenge.gameObject).onClick = new UIEventListener.VoidDelegate(this.OnChallengeButtonClick);
			UIEventListener.Get(this.m_ButtonAjust.gameObject).onClick = new UIEventListener.VoidDelegate(this.OnAdjustButtonClick);
		}
	}
	
	/// <summary>
	/// Returns the panel to idle: clears all three match messages and both flags, hides the enemy
	/// side, restores the start-battle caption and re-enables the top-bar return, adjust, shop and
	/// rank buttons. It sends no cancel, so callers that must withdraw a sign-up call CancleSignUp
	/// as well.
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
		// Sends 1 on the top-bar return event; WaitingOthers sends 0 when a search begins, and the
		// three buttons below follow the same toggle.
		CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_UI_COMMONTOPBAR_ENABLE_RETURN, eventParameter);
		this.m_ButtonAjust.isEnabled = true;
		this.m_ButtonShop.isEnabled = true;
		this.m_ButtonRank.isEnabled = true;
	}
	
	private void CancleSignUp()
	{
		NetLogicGame.Instance.sendReqCancelRealTimePK1V1Challenge(this.signUpId);
	}
	
	public static string FormatChallengingTimes(int times)
	{
		// Example: times 3 gives "2/5"; times 7 would give -2, which is clamped so the text reads
		// "0/5".
		int timesLeft = 5 - times;
		if (timesLeft < 0)
		{
			timesLeft = 0;
		}
		return timesLeft + "/" + 5.ToString();
	}
	
	public static bool IsChallengingTimesOver(int times, bool shouldTakeTips)
	{
		// True once times reaches 5 (5 - 5 < 1), unless debug mode is on; the tip is shown only
		// when shouldTakeTips is set.
		if (!OnlineGameMgr.isDebug && 5 - times < 1)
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
		// The click does not start matching itself. It registers a one-shot GE_IS_OPEN listener,
		// asks the server about the activity and shows a wait dialog that hides itself after 5
		// seconds if no reply comes. The byte cast keeps only the low eight bits of the id, so 300
		// would be sent as 44.
		CoreEntry.gEventMgr.AddListener(GameEvent.GE_IS_OPEN, new EventMgr.EventFunction(this.GE_IS_OPEN));
		NetLogicGame.Instance.sendReqReqActivityIsOpen((byte)SoloMatchUI.Sp_Activity_ID);
		WaitDialog waitDialog = MainPanelMgr.Instance.ShowDialog("WaitDialogEx", true, 0) as WaitDialog;
		if (waitDialog != null)
		{
			waitDialog.DelayHide(5f, null);
		}
	}
	
	/// <summary>
	/// Toggle called after the open check: while searching it resets and cancels, otherwise it
	/// builds the team stats and signs up. The KofMgr flags below are set in both cases.
	/// </summary>
	private void WaitingOthers()
	{
		KofMgr.Instance.KofMatchingShow = true;
		KofMgr.Instance.m_mapid = 0;	// 竞技场mapid为0
		
		if (this.bStartSearching)
		{
			this.Reset();
			this.CancleSignUp();
		}
		else
		{
			// One entry per non-null team slot, so empty slots produce no entry and the list may
			// be shorter than the array.
			List<MsgData_cCheckProp> list = new List<MsgData_cCheckProp>();
			// Uses team key 1, the same team that UpdateMyTeam displays, so the stats sent match
			// the team on screen.
			BaseAttr[] team = CardMgr.Instance.TeamDict[1];
			for (int i = 0; i < team.Length; i++)
			{
				if (team[i] != null)
				{
					BaseAttr baseAttr = team[i];
					MsgData_cCheckProp msgData_cCheckProp = new MsgData_cCheckProp();
					// Each entry pairs the creature's ResID with 27 stats, ntype 1 to 27 in fixed
					// order. Each value is multiplied by 100 and truncated to uint, so PAtk
					// 123.456 is sent as 12345. The ntype number is what ties each value to its
					// stat, so type numbers and fields must stay paired if lines are added or
					// moved.
					msgData_cCheckProp.petid = (ushort)baseAttr.ResID;
					msgData_cCheckProp.props = new List<MsgData_cCheckPropItem>();
					MsgData_cCheckPropItem msgData_cCheckPropItem = new MsgData_cCheckPropItem();
					msgData_cCheckPropItem.ntype = 1;
					msgData_cCheckPropItem.nvalue = (uint)(baseAttr.MaxHP * 100f);
					msgData_cCheckProp.props.Add(msgData_cCheckPropItem);
					msgData_cCheckPropItem = new MsgData_cCheckPropItem();
					msgData_cCheckPropItem.ntype = 2;
					msgData_cCheckPropItem.nvalue = (uint)(baseAttr.m_MaxHpPercent * 100f);
					msgData_cCheckProp.props.Add(msgData_cCheckPropItem);
					msgData_cCheckPropItem = new MsgData_cCheckPropItem();
					msgData_cCheckPropItem.ntype = 3;
					msgData_cCheckPropItem.nvalue = (uint)(baseAttr.PAtk * 100f);
					msgData_cCheckProp.props.Add(msgData_cCheckPropItem);
					msgData_cCheckPropItem = new MsgData_cCheckPropItem();
					msgData_cCheckPropItem.ntype = 4;
					msgData_cCheckPropItem.nvalue = (uint)(baseAttr.m_PAtkPercent * 100f);
					msgData_cCheckProp.props.Add(msgData_cCheckPropItem);
					msgData_cCheckPropItem = new MsgData_cCheckPropItem();
					msgData_cCheckPropItem.ntype = 5;
					msgData_cCheckPropItem.nvalue = (uint)(baseAttr.PDef * 100f);
					msgData_cCheckProp.props.Add(msgData_cCheckPropItem);
					msgData_cCheckPropItem = new MsgData_cCheckPropItem();
					msgData_cCheckPropItem.ntype = 6;
					msgData_cCheckPropItem.nvalue = (uint)(baseAttr.m_PDefPercent * 100f);
					msgData_cCheckProp.props.Add(msgData_cCheckPropItem);
					msgData_cCheckPropItem = new MsgData_cCheckPropItem();
					msgData_cCheckPropItem.ntype = 7;
					msgData_cCheckPropItem.nvalue = (uint)(baseAttr.MAtk * 100f);
					msgData_cCheckProp.props.Add(msgData_cCheckPropItem);
					msgData_cCheckPropItem = new MsgData_cCheckPropItem();
					msgData_cCheckPropItem.ntype = 8;
					msgData_cCheckPropItem.nvalue = (uint)(baseAttr.m_MaTkPercent * 100f);
					msgData_cCheckProp.props.Add(msgData_cCheckPropItem);
					msgData_cCheckPropItem = new MsgData_cCheckPropItem();
					msgData_cCheckPropItem.ntype = 9;
					msgData_cCheckPropItem.nvalue = (uint)(baseAttr.MDef * 100f);
					msgData_cCheckProp.props.Add(msgData_cCheckPropItem);
					msgData_cCheckPropItem = new MsgData_cCheckPropItem();
					msgData_cCheckPropItem.ntype = 10;
					msgData_cCheckPropItem.nvalue = (uint)(baseAttr.m_MDefPercent * 100f);
					msgData_cCheckProp.props.Add(msgData_cCheckPropItem);
					msgData_cCheckPropItem = new MsgData_cCheckPropItem();
					msgData_cCheckPropItem.ntype = 11;
					msgData_cCheckPropItem.nvalue = (uint)(baseAttr.Speed * 100f);
					msgData_cCheckProp.props.Add(msgData_cCheckPropItem);
					msgData_cCheckPropItem = new MsgData_cCheckPropItem();
					msgData_cCheckPropItem.ntype = 12;
					msgData_cCheckPropItem.nvalue = (uint)(baseAttr.SpeedPercent * 100f);
					msgData_cCheckProp.props.Add(msgData_cCheckPropItem);
					msgData_cCheckPropItem = new MsgData_cCheckPropItem();
					msgData_cCheckPropItem.ntype = 13;
					msgData_cCheckPropItem.nvalue = (uint)(baseAttr.CRIRate * 100f);
					msgData_cCheckProp.props.Add(msgData_cCheckPropItem);
					msgData_cCheckPropItem = new MsgData_cCheckPropItem();
					msgData_cCheckPropItem.ntype = 14;
					msgData_cCheckPropItem.nvalue = (uint)(baseAttr.FreeCRIRate * 100f);
					msgData_cCheckProp.props.Add(msgData_cCheckPropItem);
					msgData_cCheckPropItem = new MsgData_cCheckPropItem();
					msgData_cCheckPropItem.ntype = 15;
					msgData_cCheckPropItem.nvalue = (uint)(baseAttr.CRIDmgRate * 100f);
					msgData_cCheckProp.props.Add(msgData_cCheckPropItem);
					msgData_cCheckPropItem = new MsgData_cCheckPropItem();
					msgData_cCheckPropItem.ntype = 16;
					msgData_cCheckPropItem.nvalue = (uint)(baseAttr.DmgRatePercent * 100f);
					msgData_cCheckProp.props.Add(msgData_cCheckPropItem);
					msgData_cCheckPropItem = new MsgData_cCheckPropItem();
					msgData_cCheckPropItem.ntype = 17;
					msgData_cCheckPropItem.nvalue = (uint)(baseAttr.DmgResistRatePercent * 100f);
					msgData_cCheckProp.props.Add(msgData_cCheckPropItem);
					msgData_cCheckPropItem = new MsgData_cCheckPropItem();
					msgData_cCheckPropItem.ntype = 18;
					msgData_cCheckPropItem.nvalue = (uint)(baseAttr.AtkSpeed * 100f);
					msgData_cCheckProp.props.Add(msgData_cCheckPropItem);
					msgData_cCheckPropItem = new MsgData_cCheckPropItem();
					msgData_cCheckPropItem.ntype = 19;
					msgData_cCheckPropItem.nvalue = (uint)(baseAttr.AtkSpeedPercent * 100f);
					msgData_cCheckProp.props.Add(msgData_cCheckPropItem);
					msgData_cCheckPropItem = new MsgData_cCheckPropItem();
					msgData_cCheckPropItem.ntype = 20;
					msgData_cCheckPropItem.nvalue = (uint)(baseAttr.SuckPercent * 100f);
					msgData_cCheckProp.props.Add(msgData_cCheckPropItem);
					msgData_cCheckPropItem = new MsgData_cCheckPropItem();
					msgData_cCheckPropItem.ntype = 21;
					msgData_cCheckPropItem.nvalue = (uint)(baseAttr.PBouncePercent * 100f);
					msgData_cCheckProp.props.Add(msgData_cCheckPropItem);
					msgData_cCheckPropItem = new MsgData_cCheckPropItem();
					msgData_cCheckPropItem.ntype = 22;
					msgData_cCheckPropItem.nvalue = (uint)(baseAttr.MBouncePercent * 100f);
					msgData_cCheckProp.props.Add(msgData_cCheckPropItem);
					msgData_cCheckPropItem = new MsgData_cCheckPropItem();
					msgData_cCheckPropItem.ntype = 23;
					msgData_cCheckPropItem.nvalue = (uint)(baseAttr.Heal * 100f);
					msgData_cCheckProp.props.Add(msgData_cCheckPropItem);
					msgData_cCheckPropItem = new MsgData_cCheckPropItem();
					msgData_cCheckPropItem.ntype = 24;
					msgData_cCheckPropItem.nvalue = (uint)(baseAttr.Hit * 100f);
					msgData_cCheckProp.props.Add(msgData_cCheckPropItem);
					msgData_cCheckPropItem = new MsgData_cCheckPropItem();
					msgData_cCheckPropItem.ntype = 25;
					msgData_cCheckPropItem.nvalue = (uint)(baseAttr.Evade * 100f);
					msgData_cCheckProp.props.Add(msgData_cCheckPropItem);
					msgData_cCheckPropItem = new MsgData_cCheckPropItem();
					msgData_cCheckPropItem.ntype = 26;
					msgData_cCheckPropItem.nvalue = (uint)(baseAttr.EvadeRecover * 100f);
					msgData_cCheckProp.props.Add(msgData_cCheckPropItem);
					msgData_cCheckPropItem = new MsgData_cCheckPropItem();
					msgData_cCheckPropItem.ntype = 27;
					msgData_cCheckPropItem.nvalue = (uint)(baseAttr.Ignore * 100f);
					msgData_cCheckProp.props.Add(msgData_cCheckPropItem);
					// Count byte that goes with the list; with the fixed block above it is 27 for
					// every entry.
					msgData_cCheckProp.propscount = (byte)msgData_cCheckProp.props.Count;
					list.Add(msgData_cCheckProp);
				}
			}
			// A cancel for the same signUpId goes out right before the new challenge, so a sign-up
			// left from an earlier search is withdrawn before registering again.
			NetLogicGame.Instance.sendReqCancelRealTimePK1V1Challenge(this.signUpId);
			NetLogicGame.Instance.sendReqRealTimePK1V1Challenge(this.signUpId, list);
			this.bStartSearching = true;
			this.m_LabelSearch.gameObject.SetActive(true);
			// Left empty here; Update fills in the elapsed seconds once more than one second has
			// passed.
			this.m_LabelSearch.text = string.Empty;
			this.m_ButtonChallenge.gameObject.SetActive(true);
			this.ButtonChallenge_Label.text = "取消匹配";
			// Restarts the clock so the 30-second timeout in Update counts from this sign-up, not
			// from when the panel opened.
			this.PiPeiTime = Time.time;
			EventParameter eventParameter = new EventParameter();
			eventParameter.intParameter = 0;
			CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_UI_COMMONTOPBAR_ENABLE_RETURN, eventParameter);
			this.m_ButtonAjust.isEnabled = false;
			this.m_ButtonShop.isEnabled = false;
			this.m_ButtonRank.isEnabled = false;
		}
	}
	
	/// <summary>
	/// Result 0 means open and starts the search; any other result only shows a tip. A reply for
	/// another activity id is ignored, yet the listener is still removed and the dialog hidden, so
	/// only the first reply is handled.
	/// </summary>
	private void GE_IS_OPEN(GameEvent ge, EventParameter paramter)//竞技场的活动检测
	{
		MsgData_sActivityIsOpen msgData_sActivityIsOpen = paramter.msgParameter as MsgData_sActivityIsOpen;
		if (msgData_sActivityIsOpen != null && msgData_sActivityIsOpen.ActivityID == SoloMatchUI.Sp_Activity_ID)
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
		CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_IS_OPEN, new EventMgr.EventFunction(this.GE_IS_OPEN));
		MainPanelMgr.Instance.HideDialog("WaitDialogEx", true);
	}
	
	private void OnAdjustButtonClick(GameObject btnObj)
	{
		// Both the OK and Return buttons of the team dialog are rebound to OnAdjustPanelClose,
		// replacing any handler the dialog had set through UIEventListener, so closing either way
		// rebuilds the team shown here.
		if (this.m_ButtonAjust.state != UIButtonColor.State.Disabled)
		{
			CommonTeamAjustUI commonTeamAjustUI = MainPanelMgr.Instance.ShowDialog("CommonTeamAjustUI", true, 0) as CommonTeamAjustUI;
			UIEventListener.Get(commonTeamAjustUI.m_ButtonOK.gameObject).onClick = new UIEventListener.VoidDelegate(this.OnAdjustPanelClose);
			UIEventListener.Get(commonTeamAjustUI.m_ButtonReturn.gameObject).onClick = new UIEventListener.VoidDelegate(this.OnAdjustPanelClose);
		}
	}
	
	private void OnAdjustPanelClose(GameObject btnObj)
	{
		this.UpdateMyTeam();
	}
	
	private void onGetData(GameEvent ge, EventParameter parameter)
	{
		// Returns quietly on a missing parameter, missing message or wrong message type; in the
		// last case m_Data is left null.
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
			// The remaining-times element is shown only while fewer than 5 challenges are used; at
			// times 2 the number label reads "3/5".
			this.m_LeftTimes.SetActive(this.m_Data.times < 5);
		}
		SetLabelText(this.Left_Times_Num, FormatChallengingTimes((int)this.m_Data.times));
		// The red hint is reported only when the base class asks for it; any nonzero isopen counts
		// as open.
		if (ShouldConsumeRedHintInfoData())
		{
			if (this.m_Data.isopen != 0)
			{
				ComsuneRedHintInfoData(true);
			}
			else
			{
				ComsuneRedHintInfoData(false);
			}
		}
	}
	
	/// <summary>
	/// On a full hide it withdraws the sign-up unless the match has already started, clears the
	/// matching flag and removes the same listeners as OnDisable.
	/// </summary>
	public override void Hide(bool disable)
	{
		base.Hide(disable);
		if (disable)
		{
			if (!KofMgr.Instance.IsKofStart())
			{
				NetLogicGame.Instance.sendReqCancelRealTimePK1V1Challenge(this.signUpId);
			}
			KofMgr.Instance.KofMatchingShow = false;
			CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_VIEWACTOR, new EventMgr.EventFunction(this.GE_MSG_VIEWACTOR));
			CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_FUBEN_ON_ENTER_SCENE, new EventMgr.EventFunction(this.GE_MSG_FUBEN_ON_ENTER_SCENE));
			CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_1V1_TARGETACTORID, new EventMgr.EventFunction(this.GE_MSG_1V1_TARGETACTORID));
			CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_1V1_DATA, new EventMgr.EventFunction(this.onGetData));
			CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_SYNSIGNINFO, new EventMgr.EventFunction(this.GE_MSG_SYNSIGNINFO));
		}
	}
	
	/// <summary>
	/// The message's own content is not used: whenever a target actor id is known, the view data is
	/// taken from KofMgr's cache, so it holds whatever KofMgr stored for that id.
	/// </summary>
	private void GE_MSG_VIEWACTOR(GameEvent ge, EventParameter paramter)
	{
		MsgData_sActorViewActorData msgData_sActorViewActorData = paramter.msgParameter as MsgData_sActorViewActorData;
		if (KofMgr.Instance.targetactorid != 0u)
		{
			this.msgViewActorData = KofMgr.Instance.FindViewActorData(KofMgr.Instance.targetactorid);
		}
	}
	
	/// <summary>
	/// One of the three pieces Update waits for. The view data is refreshed here too, because the
	/// target id may only be known after the first view message.
	/// </summary>
	private void GE_MSG_FUBEN_ON_ENTER_SCENE(GameEvent ge, EventParameter paramter)
	{
		this.msgEnterScene = (paramter.msgParameter as MsgData_sEnterScene);
		if (KofMgr.Instance.targetactorid != 0u)
		{
			this.msgViewActorData = KofMgr.Instance.FindViewActorData(KofMgr.Instance.targetactorid);
		}
	}
	
	/// <summary>
	/// Third piece Update waits for; the view-data lookup repeats for the same reason as above.
	/// </summary>
	private void GE_MSG_1V1_TARGETACTORID(GameEvent ge, EventParameter paramter)
	{
		this.msgTargetInfo = (paramter.msgParameter as MsgData_sRealTimePK1v1TargetInfo);
		if (KofMgr.Instance.targetactorid != 0u)
		{
			this.msgViewActorData = KofMgr.Instance.FindViewActorData(KofMgr.Instance.targetactorid);
		}
	}
	
	private void GE_MSG_SYNSIGNINFO(GameEvent ge, EventParameter paramter)
	{
		MsgData_sSynToSignUpInfo msgData_sSynToSignUpInfo = paramter.msgParameter as MsgData_sSynToSignUpInfo;
		// A negative mapid is treated as a rejected sign-up: the dialog text says the character
		// data was tampered with, and the panel resets without sending a cancel.
		if (msgData_sSynToSignUpInfo != null && msgData_sSynToSignUpInfo.mapid < 0)
		{
			TipsDialog.SetSingleText("人物数据被篡改,导致异常", "确定", null);
			this.Reset();
		}
	}
	
	/// <summary>
	/// Shows 5, 4, 3, 2, 1 with one second between steps, then enters the scene about five seconds
	/// after the match.
	/// </summary>
	private IEnumerator Countdownfunc()
	{
		int index = 5;
		while (index > 0)
		{
			this.m_LabelSearch.text = "匹配成功，" + index + "秒后进入战斗!";
			yield return new WaitForSeconds(1f);
			index--;
		}
		KofMgr.Instance.OnEnterScene();
		yield return null;
	}
	
	private void Update()
	{
		if (this.bStartSearching)
		{
			// All three messages must be non-null. Clearing enter-scene and target info afterwards
			// makes this block run once per match, and bReadyEnterGame stops the timeout below
			// from cancelling a completed match.
			if (this.msgViewActorData != null && this.msgEnterScene != null && this.msgTargetInfo != null)
			{
				Tips.SetTipsText("匹配成功", string.Empty);
				this.m_ButtonChallenge.gameObject.SetActive(false);
				this.SetEnemyInfo(this.msgViewActorData);
				KofMgr.Instance.BeginWaitingStartGame();
				this.msgEnterScene = null;
				this.msgTargetInfo = null;
				base.StartCoroutine(Countdownfunc());
				this.bReadyEnterGame = true;
			}
			if (!this.bReadyEnterGame)
			{
				float elapsed = Time.time - this.PiPeiTime;
				// With PiPeiTimeLast at 0, the label refreshes every frame after the first second.
				// Convert.ToInt32 rounds half to even, so 2.5 s shows 2 and 3.6 s shows 4.
				if (this.PiPeiTimeLast < elapsed - 1f && this.m_LabelSearch.gameObject.activeInHierarchy && !this.bReadyEnterGame)
				{
					this.m_LabelSearch.text = "正在匹配:" + Convert.ToInt32(elapsed) + "秒";
				}
				// An unmatched search ends after 30 seconds with a failure tip, Reset and a cancel
				// request.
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
	
	private void SetEnemyInfo(MsgData_sActorViewActorData view)
	{
		// The name and power come from the view argument, but the creatures are read from the
		// cache entry looked up by its actor id.
		this.m_LabelEnemyName.text = "Lv." + view.level + " " + view.actorname;
		this.m_GridEnemy.DestroyAll();
		this.m_LabelSearch.gameObject.SetActive(true);
		this.m_GridEnemy.gameObject.SetActive(true);
		this.m_LabelEnemyName.gameObject.SetActive(true);
		this.m_LabelEnemyPower.gameObject.SetActive(true);
		
		// 从挑战子类中获取生物信息
		MsgData_sActorViewActorData msgData_sActorViewActorData = KofMgr.Instance.FindViewActorData(view.actorid);
		List<PlayerAttr> teamAttr = ChallengeTeamManager.InitRemoteRealPlayerAttrList(msgData_sActorViewActorData);
		
		// Three fixed enemy slots. A slot is skipped when the cached view data, the appear data or
		// that slot's attributes are missing, so the grid can show fewer than three.
		for (int j = 0; j < 3; j++)
		{
			if (msgData_sActorViewActorData != null)
			{
				MsgData_sOtherActorAppear msgData_sOtherActorAppear = KofMgr.Instance.FindActorAppear(view.actorid);
				
				if (msgData_sOtherActorAppear != null)
				{
					BaseAttr baseAttr = KofMgr.Instance.GetPlayerAttr(teamAttr, msgData_sActorViewActorData, (byte)j);
					if (baseAttr != null)
					{
						GameObject itemObject = NGUITools.AddChild(this.m_GridEnemy.gameObject, CoreEntry.gResLoader.Load("UI/Prefabs/Battlefield/MatchBattleItemEnemy", typeof(GameObject), 0f, string.Empty) as GameObject);
						MatchBattleItem battleItem = itemObject.GetComponent<MatchBattleItem>();
						battleItem.m_SpriteQuality.spriteName = baseAttr.StarLevelView.ToString();
						ItemCommonFunc.SetIconBySplitName(ref battleItem.m_SpriteIcon, baseAttr.CreatureDisplayDesc.headIcon);
						// Star slider is out of 8, and the awakening label shows only at star
						// level 8 or higher, the same as in UpdateMyTeam.
						battleItem.m_SliderStar.MaxValue = 8;
						battleItem.m_SliderStar.CurValue = baseAttr.StarLevel;
						battleItem.m_LabelName.text = baseAttr.CreatureDisplayDesc.name;
						battleItem.m_LabelLevel.text = baseAttr.Level.ToString();
						battleItem.m_LabelScore.gameObject.SetActive(false);
						battleItem.m_LabelScoreDead.gameObject.SetActive(false);
						battleItem.m_LabelOrder.gameObject.SetActive(true);
						// Order label is the slot index plus one.
						battleItem.m_LabelOrder.text = (j + 1).ToString();
						battleItem.m_LabelJuexingLevel.gameObject.SetActive(baseAttr.StarLevel >= 8);
						battleItem.m_LabelJuexingLevel.text = baseAttr.WakeupLevel.ToString();
					}
				}
			}
		}
		this.m_GridEnemy.Reposition();
		
		this.m_LabelEnemyPower.text = Convert.ToString(view.attackpower);
	}
	
	
	/// <summary>
	/// Rebuilds the own-team grid from team key 1 and sums PowerCount over filled slots into the
	/// power label. Order labels use the slot index, so slots 0 and 2 filled show 1 and 3. The name
	/// comes from CardRecord here, whereas enemy items use CreatureDisplayDesc.
	/// </summary>
	private void UpdateMyTeam()
	{
		this.m_LabelMyName.text = "Lv." + MainRole.Instance.level + " " + MainRole.Instance.name;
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
			}
		}
		this.m_GridTeam.Reposition();
		this.m_LabelMyPower.text = Convert.ToString(totalPower);
	}
	
	/// <summary>
	/// One-shot listener registered by CallRedHintInfo. It reports open or closed the same way
	/// onGetData does, then unregisters itself, so later data replies do not reach it.
	/// </summary>
	private void onGetDataForRedHint(GameEvent ge, EventParameter parameter)
	{
		this.m_Data = (parameter.msgParameter as MsgData_sRealTimePK1v1Data);
		if (ShouldConsumeRedHintInfoData())
		{
			if (this.m_Data.isopen != 0)
			{
				ComsuneRedHintInfoData(true);
			}
			else
			{
				ComsuneRedHintInfoData(false);
			}
		}
		CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_1V1_DATA, new EventMgr.EventFunction(this.onGetDataForRedHint));
	}
	
	public override void CallRedHintInfo(PanelBase.OnGetRedHintInfo OnGetRedHintInfoHandle, string panelName, int index, int id)
	{
		base.CallRedHintInfo(OnGetRedHintInfoHandle, panelName, index, id);
		// Requests fresh data and listens for the reply; the red-hint answer is given from
		// onGetDataForRedHint.
		NetLogicGame.Instance.sendReqRealTimePK1V1Data();
		CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_1V1_DATA, new EventMgr.EventFunction(this.onGetDataForRedHint));
	}
	
	public override string getPanelName()
	{
		// Display name of this panel.
		return "血战台";
	}
	
	private void DelayShowTopBar()
	{
		// Stored so OnReturnPrePanel can play the bar's leave animation; it is set 0.1 seconds
		// after Show.
		this.m_CommonTopBar = (MainPanelMgr.Instance.ShowDialog("CommonTopBar", true, 0) as CommonTopBar);
	}
	
	public override void OnReturnPrePanel(bool hasEffect)
	{
		// Needs DelayShowTopBar to have run first. PKPanel is shown only after
		// PanelMainUI.ANIM_TIME, through DelayReturn invoked by name, so the leave animation can
		// finish.
		this.m_CommonTopBar.playLeaveAnimation();
		base.Invoke("DelayReturn", PanelMainUI.ANIM_TIME);
	}

	private void DelayReturn()
	{
		PanelMgr.ShowPanel("PKPanel", true, null);
	}
	
	public override void RequireToEnter(PanelBase parentPanel, int id, Action SuccessHandle, Action FailureHandle)
	{
		// Stores the activity id before calling SuccessHandle, so the next challenge click checks
		// this activity; there is no failure path, and FailureHandle is never called.
		SoloMatchUI.Sp_Activity_ID = id;
		if (SuccessHandle != null)
		{
			SuccessHandle();
		}
	}
}
