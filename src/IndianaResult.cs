/*
 * Result panel for a treasure-snatch round. onDuoBaoResult turns the server message into static
 * result data and shows the panel, and Show runs OnEnable, which resets the view and starts
 * startAnimation. That intro ends in GoToNextUI, which starts result2Anim to count up exp and
 * gold, reveal award icons built by loadDropItemList and then show three flip cards. OnCardBtn
 * flips the chosen card to reveal getItem and the others to reveal noItem, moving fanPaiState from
 * 0 to 2. OnBtnOk leaves only at state 2 and clears the static data.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Configs;
using RENNOTIA;
using UnityEngine;

public class IndianaResult : PanelBase
{
	/// <summary>
	/// Phases of the result animation; GoToNextUI reads the current phase to choose a time scale
	/// and to start the award sequence once.
	/// </summary>
	private enum AnimStep
	{
		STEP_Begin,
		STEP_mainRole_end,
		STEP_content_end,
		STEP_ShowDropItem_Start,
		STEP_Exp_begin,
		STEP_all_end
	}
	private Animation mAnimation;

	private Animator mAnimator;

	public GameObject starParent;

	public GameObject result2Parent;

	public UILabel lblExp;

	public UILabel lblMoney;

	public UILabel lblPlayerName;

	public UISprite lblExpParent;

	public UISprite lblMoneyParent;

	public UIWidget itemParent;

	public UIWidget btnOk;

	public UIWidget Sprite_bg;

	public UISprite Sprite_headIcon;

	public UISprite spriteWin;

	public GameObject m_roleLevelUpEffect;

	public ResultRoleLevelUp m_ResultRoleLevelUp;

	/// <summary>
	/// Static, so data written by onDuoBaoResult survives until OnBtnOk sets it to null;
	/// result2Anim fills it with fixed values when it is still null.
	/// </summary>
	private static MsgData_sSynFuBenResult sResultData = null;

	private static MsgData_sActorAndPetLevelChange sLevelChange = null;

	private static List<MsgData_stFuBenAwardItem> mItemList = new List<MsgData_stFuBenAwardItem>();

	private static Dictionary<byte, MsgData_sPetLevelChange> m_levelChangeMap = new Dictionary<byte, MsgData_sPetLevelChange>();

	public bool bGetDestItem;

	private UILabel yiHuoDeLabel;

	private UIButton[] cardBtn;

	private DropItemIcon[] resultItem;

	private MsgData_stFuBenAwardItem getItem;

	private MsgData_stFuBenAwardItem[] noItem;

	private GameObject fanPaiLabel;

	/// <summary>
	/// Card flip state: 0 before any card is picked, 1 while the flip runs, 2 once it has finished.
	/// OnBtnOk acts on each value differently.
	/// </summary>
	private int fanPaiState;

	private GameObject PanelTips;

	private bool isResult2Show = true;

	private bool isLockClickTimes = true;

	private string itemPrefabPath = "UI/Prefabs/StageResult/resultItem";

	private List<DropItemIcon> mDropItemList = new List<DropItemIcon>();

	private static byte s_grade = 0;

	private int m_clickTimes = 0;

	private AnimStep m_curStep = AnimStep.STEP_Begin;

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
	/// Hide the specified disable.
	/// </summary>
	/// <param name="disable">If set to <c>true</c> disable.</param>
	public override void Hide(bool disable)
	{
		base.Hide(disable);
		if (disable)
		{
			CoreEntry.gTimeMgr.TimeScale = 1f;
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
		MsgData_sDuoBaoResult msgData_sDuoBaoResult = parameter.msgParameter as MsgData_sDuoBaoResult;
		mItemList.Clear();
		List<MsgData_stFuBenAwardItem> list = new List<MsgData_stFuBenAwardItem>();
		// A result of 0 means the target item was won. It becomes the only award entry, with count
		// 1, and the label shows the win text. Any other result leaves the award list empty.
		if (msgData_sDuoBaoResult.result == 0)
		{
			MsgData_stFuBenAwardItem item = new MsgData_stFuBenAwardItem
			{
				count = 1,
				itemid = msgData_sDuoBaoResult.itemid
			};
			list.Add(item);
			yiHuoDeLabel.text = "你获得了：";
		}
		else
		{
			yiHuoDeLabel.text = "没有获得碎片!";
		}
		getItem.count = msgData_sDuoBaoResult.getitem.itemcnt;
		getItem.itemid = msgData_sDuoBaoResult.getitem.itemid;
		// Reads the first two not-obtained entries for the two unpicked cards, so notgetitem must
		// hold at least two elements.
		noItem[0].count = msgData_sDuoBaoResult.notgetitem[0].itemcnt;
		noItem[0].itemid = msgData_sDuoBaoResult.notgetitem[0].itemid;
		noItem[1].count = msgData_sDuoBaoResult.notgetitem[1].itemcnt;
		noItem[1].itemid = msgData_sDuoBaoResult.notgetitem[1].itemid;
		mItemList = list;
		// Builds a fuben result record so that result2Anim can animate exp, gold and award icons
		// the same way in this mode.
		MsgData_sSynFuBenResult msgData_sSynFuBenResult = new MsgData_sSynFuBenResult();
		msgData_sSynFuBenResult.exp = msgData_sDuoBaoResult.exp;
		msgData_sSynFuBenResult.gold = msgData_sDuoBaoResult.gold;
		msgData_sSynFuBenResult.itemnum = (byte)msgData_sDuoBaoResult.getitem.itemcnt;
		msgData_sSynFuBenResult.item = list;
		sResultData = msgData_sSynFuBenResult;
		bGetDestItem = ((msgData_sDuoBaoResult.result == 0) ? true : false);
		// Show(true) runs OnEnable, which restarts the whole animation sequence.
		IndianaResult indianaResult = PanelMgr.GetPanel("IndianaResult") as IndianaResult;
		indianaResult.Show(true);
	}

	/// <summary>
	/// Ons the static event.
	/// </summary>
	public static void OnStaticEvent()
	{
		CoreEntry.gGameMgr.SendFunbenFinsh();
	}

	/// <summary>
	/// Init this instance.
	/// </summary>
	public override void Init()
	{
		// Resolves the three cards, their three result icons and the labels by child name under
		// result2Parent. The arrays are indexed in parallel, so card i reveals resultItem[i].
		cardBtn = new UIButton[3];
		cardBtn[0] = result2Parent.transform.FindChild("card0").GetComponent<UIButton>();
		cardBtn[1] = result2Parent.transform.FindChild("card1").GetComponent<UIButton>();
		cardBtn[2] = result2Parent.transform.FindChild("card2").GetComponent<UIButton>();
		resultItem = new DropItemIcon[3];
		resultItem[0] = result2Parent.transform.FindChild("resultItem0").GetComponent<DropItemIcon>();
		resultItem[1] = result2Parent.transform.FindChild("resultItem1").GetComponent<DropItemIcon>();
		resultItem[2] = result2Parent.transform.FindChild("resultItem2").GetComponent<DropItemIcon>();
		yiHuoDeLabel = result2Parent.transform.FindChild("YiHuoDeLabel").GetComponent<UILabel>();
		fanPaiLabel = result2Parent.transform.FindChild("FanPaiLabel").gameObject;
		getItem = new MsgData_stFuBenAwardItem();
		noItem = new MsgData_stFuBenAwardItem[2];
		noItem[0] = new MsgData_stFuBenAwardItem();
		noItem[1] = new MsgData_stFuBenAwardItem();
		PanelTips = transform.FindChild("PanelTips").gameObject;
		PanelTips.SetActive(false);
	}

	private void Start()
	{
		StaticEventRegister();
		OnStaticEvent();
	}

	/// <summary>
	/// Raises the enable event.
	/// </summary>
	private void OnEnable()
	{
		// fanPaiLabel is set only in Init, so this returns when Unity enables the object before
		// Init has run.
		if (fanPaiLabel == null)
		{
			return;
		}
		fanPaiState = 0;
		fanPaiLabel.SetActive(false);
		PanelTips.SetActive(false);
		for (int i = 0; i < cardBtn.Length; i++)
		{
			// A zero duration snaps each card back to its unflipped rotation before the card and
			// its icon are hidden.
			TweenRotation.Begin(cardBtn[i].gameObject, 0f, Quaternion.LookRotation(new Vector3(0f, 0f, 0f)));
			cardBtn[i].gameObject.SetActive(false);
			resultItem[i].gameObject.SetActive(false);
		}
		lblPlayerName.text = string.Empty;
		StartCoroutine(startAnimation());
		starParent.SetActive(true);
		result2Parent.SetActive(false);
		spriteWin.alpha = 1f;
		destroyItems();
	}

	private IEnumerator startAnimation()
	{
		// The head icon and the win sprite start off to the left and right and slide to the
		// centre. The waits of 0.25, 0.15 and 0.3 s stagger the two slides.
		Sprite_headIcon.transform.localPosition = new Vector3(-552.5f, 0f, 0f);
		spriteWin.transform.localPosition = new Vector3(734f, 0f, 0f);
		Sprite_bg.alpha = 0f;
		m_curStep = AnimStep.STEP_mainRole_end;
		CoreEntry.gTimeMgr.TimeScale = 1f;
		TweenAlpha tweenAlpha = TweenAlpha.Begin(Sprite_bg.gameObject, 0.4f, 1f);
		yield return new WaitForSeconds(0.25f);
		TweenPosition.Begin(Sprite_headIcon.gameObject, 0.3f, Vector3.zero);
		yield return new WaitForSeconds(0.15f);
		TweenPosition.Begin(spriteWin.gameObject, 0.3f, Vector3.zero);
		yield return new WaitForSeconds(0.3f);
		result2Parent.SetActive(true);
		LogMgr.UnityLog("         isResult2Show   ");
		isResult2Show = false;
		m_curStep = AnimStep.STEP_content_end;
		GoToNextUI();
	}

	/// <summary>
	/// Advances or speeds up the sequence. In the intro or exp phases it only raises the time scale
	/// to 2. In the content-end phase it switches to STEP_ShowDropItem_Start, sets 3 and starts the
	/// award animation, so a second call cannot start that animation again. Other phases change
	/// nothing but m_clickTimes.
	/// </summary>
	public void GoToNextUI()
	{
		LogMgr.UnityLog("         GoToNextUI   " + isResult2Show);
		m_clickTimes++;
		if (m_curStep == AnimStep.STEP_mainRole_end)
		{
			CoreEntry.gTimeMgr.TimeScale = 2f;
		}
		else if (m_curStep == AnimStep.STEP_content_end)
		{
			m_curStep = AnimStep.STEP_ShowDropItem_Start;
			CoreEntry.gTimeMgr.TimeScale = 3f;
			ShowDropItem();
		}
		else if (m_curStep == AnimStep.STEP_Exp_begin)
		{
			CoreEntry.gTimeMgr.TimeScale = 2f;
		}
	}

	private void ShowDropItem()
	{
		isResult2Show = true;
		starParent.SetActive(true);
		result2Parent.SetActive(true);
		StartCoroutine(result2Anim());
	}

	private MsgData_sPetLevelChange findLevelChangeCard(int serverID)
	{
		foreach (MsgData_sPetLevelChange item in sLevelChange.petlevelchangelist)
		{
			// serverID is cut to a byte before the compare, so 257 matches petuid 1. The method
			// returns null when no entry matches.
			if (item.petuid == (byte)serverID)
			{
				return item;
			}
		}
		return null;
	}

	private IEnumerator result2Anim()
	{
		lblExp.text = "0";
		lblMoney.text = "0";
		lblExpParent.alpha = 0f;
		lblMoneyParent.alpha = 0f;
		itemParent.alpha = 0f;
		btnOk.alpha = 0f;
		m_ResultRoleLevelUp.gameObject.SetActive(false);

		// With no result data, fills in exp and gold of 1000 and four fixed award entries so the
		// sequence still has values to show.
		if (sResultData == null)
		{
			sResultData = new MsgData_sSynFuBenResult();
			sResultData.exp = 1000;
			sResultData.gold = 1000;
			lblPlayerName.text = "测试数据,供测试用!";
			CardMgr.Instance.initTestData();
			mItemList.Clear();
			MsgData_stFuBenAwardItem item = new MsgData_stFuBenAwardItem();
			item.itemid =1;
			item.count = 1000;
			mItemList.Add(item);
			item = new MsgData_stFuBenAwardItem();
			item.itemid = 6;
			item.count = 1;
			mItemList.Add(item);
			item = new MsgData_stFuBenAwardItem();
			item.itemid = 26;
			item.count = 1;
			mItemList.Add(item);
			item = new MsgData_stFuBenAwardItem();
			item.itemid = 43;
			item.count = 1;
			mItemList.Add(item);
		}

		loadDropItemList();
		lblPlayerName.text = MainRole.Instance.name;
		m_curStep = AnimStep.STEP_Exp_begin;
		TweenAlpha tweenAlpha = TweenAlpha.Begin(lblExpParent.gameObject, 0.3f, 1f);
		yield return new WaitForSeconds(0.4f);
		TweenNumberChange tween = TweenNumberChange.Begin(lblExp.gameObject, 0.5f, 0, sResultData.exp);
		tween.strPre = "+";
		yield return new WaitForSeconds(0.5f);

		// The level-up view is shown only when the actor's new level exceeds the old one. The
		// coroutine waits until that view is closed, then turns the effect off and on to replay
		// it.
		if (sLevelChange != null && sLevelChange.actorlevelchange.newlevel > sLevelChange.actorlevelchange.oldlevel)
		{
			m_ResultRoleLevelUp.gameObject.SetActive(true);
			m_ResultRoleLevelUp.showLevel(MainRole.Instance.level);
			yield return StartCoroutine(WaitLevelUpDilog());
			m_roleLevelUpEffect.SetActive(false);
			m_roleLevelUpEffect.SetActive(true);
			yield return new WaitForSeconds(1f);
		}

		tweenAlpha = TweenAlpha.Begin(lblMoneyParent.gameObject, 0.3f, 1f);
		yield return new WaitForSeconds(0.4f);
		TweenNumberChange tweenMoney = TweenNumberChange.Begin(lblMoney.gameObject, 0.5f, 0, sResultData.gold);
		tweenMoney.strPre = "+";
		yield return new WaitForSeconds(0.5f);
		tweenAlpha = TweenAlpha.Begin(itemParent.gameObject, 0.1f, 1f);
		yield return new WaitForSeconds(0.1f);

		// Each award icon grows from scale 7 to 1 in 0.2 s and then its name fades in over 0.2 s,
		// so four awards take 1.6 s.
		for (int i = 0; i < mDropItemList.Count; i++)
		{
			DropItemIcon item = mDropItemList[i];
			item.gameObject.SetActive(true);
			item.gameObject.transform.localScale = new Vector3(7f, 7f, 7f);
			TweenScale tweenScale = TweenScale.Begin(item.gameObject, 0.2f, new Vector3(1f, 1f, 1f));
			yield return new WaitForSeconds(0.2f);
			tweenAlpha = TweenAlpha.Begin(item.itemName.gameObject, 0.2f, 1f);
			yield return new WaitForSeconds(0.2f);
		}
		fanPaiLabel.SetActive(true);
		for (int i = 0; i < cardBtn.Length; i++)
		{
			cardBtn[i].gameObject.SetActive(true);
			TweenAlpha.Begin(cardBtn[i].gameObject, 0.2f, 1f);
		}
		yield return new WaitForSeconds(0.3f);
		tweenAlpha = TweenAlpha.Begin(btnOk.gameObject, 0.8f, 1f);
		yield return new WaitForSeconds(0.8f);
		m_roleLevelUpEffect.SetActive(false);
		// The sequence ends by restoring the normal speed after GoToNextUI set it to 3.
		CoreEntry.gTimeMgr.TimeScale = 1f;
	}

	public void destroyItems()
	{
		for (int i = 0; i < mDropItemList.Count; i++)
		{
			UnityEngine.Object.Destroy(mDropItemList[i].gameObject);
		}
		mDropItemList.Clear();
	}

	/// <summary>
	/// Raises the panel tips event.
	/// </summary>
	public void OnPanelTips()
	{
		PanelTips.SetActive(false);
	}

	/// <summary>
	/// Raises the button ok event.
	/// </summary>
	public void OnBtnOk()
	{
		// State 0 shows a tip panel, and state 1 ignores the press while a flip is running. Only
		// state 2 clears the static result and leaves the panel.
		if (fanPaiState == 0)
		{
			PanelTips.SetActive(true);
		}
		else if (fanPaiState != 1)
		{
			sResultData = null;
			sLevelChange = null;
			Hide(true);
			// Goes to IndianaPanel only when an award entry exists and the target item was won;
			// otherwise it returns to IndianaFight.
			if (mItemList.Count != 0 && bGetDestItem)
			{
				PanelMgr.ShowPanel("IndianaPanel", true, null);
			}
			else
			{
				PanelMgr.ShowPanel("IndianaFight", true, null);
			}
		}
	}

	private void loadDropItemList()
	{
		mDropItemList.Clear();
		GameObject original = (GameObject)CoreEntry.gResLoader.Load(itemPrefabPath, typeof(GameObject), 0f, string.Empty);
		// The prefab's BoxCollider width sets the spacing. With width 100, offsetX is 50 and each
		// cell is 120 wide, so icons sit at x = -50, 70, 190.
		Vector2 cellSize = (Vector2)original.GetComponent<BoxCollider>().size;
		float offsetX = cellSize.x * 0.5f;
		float y = 0f;
		cellSize.x += 20f;
		int i = 0;
		for (int count = mItemList.Count; i < count; i++)
		{
			MsgData_stFuBenAwardItem msgData_stFuBenAwardItem = mItemList[i];
			GameObject iconObject = NGUITools.AddChild(itemParent.gameObject, (GameObject)CoreEntry.gResLoader.Load(itemPrefabPath, 0f, string.Empty, true));
			// Depth offsets of 4 per index keep each icon's widgets above those of the previous
			// icon.
			NGUITools.AdjustDepth(iconObject, i * 4);
			DropItemIcon icon = iconObject.GetComponent<DropItemIcon>();
			iconObject.SetActive(false);
			mDropItemList.Add(icon);
			icon.ItemCount = msgData_stFuBenAwardItem.count;
			icon.ItemResID = msgData_stFuBenAwardItem.itemid;
			iconObject.transform.localPosition = new Vector3(i * cellSize.x - offsetX, y, 0f);
		}
	}

	private IEnumerator WaitLevelUpDilog()
	{
		while (true)
		{
			if (!m_ResultRoleLevelUp.gameObject.active)
			{
				break;
			}
			yield return new WaitForSeconds(0.01f);
		}
	}

	public void OnCardBtn(GameObject obj)
	{
		fanPaiState = 1;
		// The timed IsFanPai sets state 2 after 1.6 s, which matches the sum of the coroutine's
		// own waits of 0.5 + 0.3 + 0.5 + 0.3 s.
		Invoke("IsFanPai", 1.6f);
		StartCoroutine(FanPaiAnimation(obj));
	}

	private void IsFanPai()
	{
		CancelInvoke("IsFanPai");
		fanPaiState = 2;
	}

	private IEnumerator FanPaiAnimation(GameObject animObj)
	{
		int index = 0;
		// Finds the clicked card's slot; if no card matches, slot 0 is used.
		for (int i = 0; i < cardBtn.Length; i++)
		{
			if (cardBtn[i].gameObject == animObj)
			{
				index = i;
			}
		}

		TweenRotation.Begin(animObj, 0.5f, Quaternion.LookRotation(new Vector3(-1f, 0f, 0f)));
		yield return new WaitForSeconds(0.5f);
		if (getItem.count != 0)
		{
			resultItem[index].ItemCount = getItem.count;
			resultItem[index].ItemResID = getItem.itemid;
		}
		resultItem[index].gameObject.SetActive(true);
		// The zero-duration tween snaps alpha to 0, so the following 0.3 s tween fades the icon in
		// from invisible.
		TweenAlpha.Begin(resultItem[index].gameObject, 0f, 0f);
		TweenAlpha.Begin(resultItem[index].gameObject, 0.3f, 1f);
		yield return new WaitForSeconds(0.3f);

		for (int i = 0; i < cardBtn.Length; i++)
		{
			if (cardBtn[i].gameObject != animObj)
			{
				TweenRotation.Begin(cardBtn[i].gameObject, 0.5f, Quaternion.LookRotation(new Vector3(-1f, 0f, 0f)));
			}
		}
		TweenAlpha.Begin(fanPaiLabel, 0.5f, 1f);
		yield return new WaitForSeconds(0.5f);
		int k = 0;
		for (int i = 0; i < cardBtn.Length; i++)
		{
			if (cardBtn[i].gameObject != animObj)
			{
				// k advances only past a non-empty entry, so the other two cards take noItem[0]
				// and noItem[1] in card order. If noItem[0] is empty, both cards check noItem[0]
				// and keep their earlier content.
				if (noItem[k].count != 0)
				{
					resultItem[i].ItemCount = noItem[k].count;
					resultItem[i].ItemResID = noItem[k].itemid;
					k++;
				}
				resultItem[i].gameObject.SetActive(true);
				TweenAlpha.Begin(resultItem[i].gameObject, 0f, 0f);
				TweenAlpha.Begin(resultItem[i].gameObject, 0.3f, 0.6f);
			}
		}
		yield return new WaitForSeconds(0.3f);
		fanPaiState = 2;
	}
}
