/*
 * Failure screen for a treasure-snatch round. Show runs OnEnable, which hides the OK button and
 * starts startAnimation. The animation fades the background, slides the head icon and sprite in
 * from both sides, then reveals result2Parent and fades the OK button in. The buttons either
 * return to IndianaFight or close the Indiana dialogs and open the mall or the card info panel.
 */
using System.Collections;
using System.Collections.Generic;
using Configs;
using RENNOTIA;
using UnityEngine;

public class IndianaResultFail : PanelBase
{
	public GameObject starParent;

	public GameObject result2Parent;

	public UIWidget btnOk;

	public UIWidget Sprite_bg;

	public UISprite Sprite_headIcon;

	public UISprite spriteWin;

	/// <summary>
	/// Show the specified enable.
	/// </summary>
	/// <param name="enable">If set to <c>true</c> enable.</param>
	public override void Show(bool enable)
	{
		base.Show(enable);
		if (enable)
		{
			this.OnEnable();
		}
	}

	/// <summary>
	/// Statics the event register.
	/// </summary>
	public static void StaticEventRegister()
	{
	    EventToUI.RegisterEvent("EU_SHOWJIESUANFRAME", OnStaticEvent);
	}

	public void onDuoBaoResult(GameEvent ge, EventParameter parameter)
	{
		// Ignores the event data and only shows the panel, which restarts the animation through
		// OnEnable.
		IndianaResultFail indianaResultFail = PanelMgr.GetPanel("IndianaResultFail") as IndianaResultFail;
		indianaResultFail.Show(true);
	}

	/// <summary>
	/// Ons the static event.
	/// </summary>
	public static void OnStaticEvent()
	{
		CoreEntry.gGameMgr.SendFunbenFinsh();
	}

	private void Awake()
	{
	}

	/// <summary>
	/// Registers the EU_SHOWJIESUANFRAME handler, then sends the fuben-finish request once right
	/// away.
	/// </summary>
	private void Start()
	{
	  	StaticEventRegister();
	    OnStaticEvent();
	}

	public void OnExit()
	{
		Hide(true);
		PanelMgr.ShowPanel("IndianaFight", true, null);
	}

	/// <summary>
	/// Closes this dialog and both Indiana dialogs before opening MallUI.
	/// </summary>
	public void OnscBtn()
	{
		MainPanelMgr.Instance.HideDialog("IndianaResultFail", true);
		MainPanelMgr.Instance.HideDialog("IndianaFight", true);
		MainPanelMgr.Instance.HideDialog("IndianaPanel", true);
		MainPanelMgr.Instance.ShowPanel("MallUI", true, null);
	}

	public void OnzbBtn()
	{
		// Takes entry 0 of team 1 from CardMgr. When that entry is null nothing closes; otherwise
		// its ResID becomes the current card for PanelCardInfo.
		PlayerAttr playerAttr = (PlayerAttr)CardMgr.Instance.TeamDict[1][0];
		if (playerAttr != null)
		{
			MainPanelMgr.Instance.HideDialog("IndianaResultFail", true);
			MainPanelMgr.Instance.HideDialog("IndianaFight", true);
			MainPanelMgr.Instance.HideDialog("IndianaPanel", true);
			CardMgr.Instance.CurCardItemID = playerAttr.ResID;
			MainPanelMgr.Instance.ShowPanel("PanelCardInfo", true, null);
		}
	}

	public void OnbsBtn()
	{
		PlayerAttr playerAttr = (PlayerAttr)CardMgr.Instance.TeamDict[1][0];
		if (playerAttr != null)
		{
			MainPanelMgr.Instance.HideDialog("IndianaResultFail", true);
			MainPanelMgr.Instance.HideDialog("IndianaFight", true);
			MainPanelMgr.Instance.HideDialog("IndianaPanel", true);
			CardMgr.Instance.CurCardItemID = playerAttr.ResID;
			MainPanelMgr.Instance.ShowPanel("PanelCardInfo", true, null);
		}
	}

	/// <summary>
	/// Raises the enable event.
	/// </summary>
	private void OnEnable()
	{
		// The coroutine runs until its first wait before the following lines execute, so it hides
		// the OK button only after the intro has set positions and the time scale.
		StartCoroutine(startAnimation());
		btnOk.gameObject.SetActive(false);
		starParent.SetActive(true);
		result2Parent.SetActive(false);
		spriteWin.alpha = 1f;
	}

	private IEnumerator startAnimation()
	{
		Sprite_headIcon.transform.localPosition = new Vector3(-552.5f, 0f, 0f);
		spriteWin.transform.localPosition = new Vector3(708f, 0f, 0f);
		Sprite_bg.alpha = 0f;
		// The whole intro runs at double speed, and the zero-duration tween shows the background
		// at once instead of fading it.
		CoreEntry.gTimeMgr.TimeScale = 2f;
		TweenAlpha tweenAlpha = TweenAlpha.Begin(Sprite_bg.gameObject, 0f, 1f);
		yield return new WaitForSeconds(0.25f);
		TweenPosition.Begin(Sprite_headIcon.gameObject, 0.3f, Vector3.zero);
		yield return new WaitForSeconds(0.15f);
		TweenPosition.Begin(spriteWin.gameObject, 0.3f, Vector3.zero);
		yield return new WaitForSeconds(0.3f);
		result2Parent.SetActive(true);
		btnOk.gameObject.SetActive(true);
		tweenAlpha = TweenAlpha.Begin(btnOk.gameObject, 0.3f, 1f);
		yield return new WaitForSeconds(0.3f);
		// Restores the normal speed once the OK button has faded in.
		CoreEntry.gTimeMgr.TimeScale = 1f;
	}
}
