/*
 * Drives a card's breakthrough panel. It shows the card's current stats on the left and a preview
 * at the next breakthrough level on the right, along with the required card level, two item costs
 * and a coin cost, and it sends the breakthrough request. On enable and after a purchase,
 * delayInit waits for the end of the frame and then calls OnRefreshData. When the server reply
 * event arrives, OnNetCardTuPo writes the new level into the card and redraws the panel. On
 * success it then chains sound, an effect dialog, a talent dialog once that closes, and finally a
 * fight power change tip based on m_lastFightPower captured when the request was sent. IsCanUp
 * repeats the request checks without touching the UI.
 */
using UnityEngine;
using System.Collections;
using RENNOTIA;
using Configs;
using System.Collections.Generic;

public class CUBreakThrough : CUPanelBase {
	public CUBreakThroughCard leftCard;
	public CUBreakThroughCard rightCard;
	public UILabel needLevel;
	public GameObject TuPoParent;
	public UILabel TuPoName;
	public UILabel TuPoDesc;
	public CUBHSItemIcon needItem1;
	public CUBHSItemIcon needItem2;
	public UILabel m_LabelMoeny;
	public GameObject m_effectParent;

	void Start() {

	}

	void Awake() {
		// The effect container starts hidden; nothing shown here turns it back on.
		m_effectParent.SetActive(false);
	}

	private void OnEnable() {
		// A freshly enabled panel with no card yet skips the redraw; OnRefreshData will draw it
		// once a card is assigned.
		if (CardAttr != null) {
			StartCoroutine(delayInit());
		}
		CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_PURCHASE_FINISH, OnBuyItemRefsh);
		CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_CARD_TUPO, OnNetCardTuPo);
	}

	private void OnDisable() {
		CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_PURCHASE_FINISH, OnBuyItemRefsh);
		// Dropping a pending tip keeps it from firing while the panel is off screen.
		CancelInvoke("showFightPowerEffect");
		CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_CARD_TUPO, OnNetCardTuPo);
	}

	private IEnumerator delayInit() {
		yield return new WaitForEndOfFrame();
		OnRefreshData(CardAttr);
	}

	public override void OnRefreshData(BaseAttr attr) {
		// The card is stored even when the panel is inactive, so the next OnEnable can redraw with
		// it.
		CardAttr = (PlayerAttr)attr;
		if (!gameObject.activeSelf) {
			return;
		}


		LogMgr.UnityLog(" CUUpstar   OnRefreshData");

		leftCard.setAttr(attr);

		// Despite its name this holds the current level; the lookups add one. For example,
		// TuPoLevel 2 fetches the level 3 rows for the card's job and ResID.
		int nextTuPoLevel = attr.TuPoLevel;
		CardBreakthrough card = CardMgr.Instance.getCardBreakthrough(attr.CardRecord.cardJob, nextTuPoLevel + 1);
		CardBreakthroughSpecial specialInfo = CardMgr.Instance.getCardBreakthroughSpecial(attr.ResID, nextTuPoLevel + 1);
		// The preview works on a clone, so raising its level leaves the real card untouched.
		PlayerAttr curTupoAttr = (PlayerAttr)attr.clone();
		curTupoAttr.TuPoLevel++;
		// When either next-level row is missing, the card is at its last breakthrough: the current
		// level's rows fill the labels and the preview card stops rendering.
		if (card == null || specialInfo == null) {
			card = CardMgr.Instance.getCardBreakthrough(attr.CardRecord.cardJob, nextTuPoLevel);
			specialInfo = CardMgr.Instance.getCardBreakthroughSpecial(attr.ResID, nextTuPoLevel);
			curTupoAttr.TuPoLevel = curTupoAttr.TuPoLevel;
			CommonTools.SetRenderActive(rightCard.transform, false);
		} else {
			CommonTools.SetRenderActive(rightCard.transform, true);
		}
		curTupoAttr.refreshAttrs();
		rightCard.setAttr(curTupoAttr);

		string _needLevelColor = "[ff0000]";
		// The requirement turns green once the card level reaches it; level 30 against 40 shows
		// "[ff0000]30/40".
		if (attr.Level >= card.requireLevel) {
			_needLevelColor = "[00ff00]";
		}
		needLevel.text = _needLevelColor + attr.Level + "/" + card.requireLevel;

		TuPoName.text = specialInfo.name;
		TuPoDesc.text = specialInfo.desc;
		needItem1.ItemResID = card.costType1;
		needItem1.ItemCount = card.costNum;
		needItem2.ItemResID = card.costType2;
		needItem2.ItemCount = card.costNum2;

		// A zero coin cost hides the coin label instead of showing 0.
		if (card.costMoney > 0) {
			m_LabelMoeny.gameObject.SetActive(true);
			m_LabelMoeny.text = card.costMoney.ToString();
		} else {
			m_LabelMoeny.gameObject.SetActive(false);
		}

	}

	public void OnBtnAdd() {

	}

	/// <summary>
	/// Checks run in a fixed order: next level exists, card level, coins, then both item counts.
	/// The first failure shows a tip and stops, and only a coin shortfall also opens the coin
	/// source window.
	/// </summary>
	public void onBtnUpStar() {

		int nextTuPoLevel = CardAttr.TuPoLevel;
		CardBreakthrough card = CardMgr.Instance.getCardBreakthrough(CardAttr.CardRecord.cardJob, nextTuPoLevel + 1);
		CardBreakthroughSpecial specialInfo = CardMgr.Instance.getCardBreakthroughSpecial(CardAttr.ResID, nextTuPoLevel + 1);
		if (card == null || specialInfo == null) {
			Tips.SetTipsText("已到最高!", "onBtnUpStar");
			return;
		}

		if (cardAttr.Level < card.requireLevel) {
			Tips.SetTipsText("武将等级太低!", "onBtnUpStar");
			return;
		}

		// Reassigning the icons redraws their have/need labels against the costs being checked.
		needItem1.ItemResID = card.costType1;
		needItem1.ItemCount = card.costNum;
		needItem2.ItemResID = card.costType2;
		needItem2.ItemCount = card.costNum2;

		GlobalConfigure globalVar = CsvLoader.GetRecordGlobalConfigure(1);
		int curCardItemID = CardMgr.Instance.CurCardItemID;
		if (MainRole.Instance.money < card.costMoney) {
			sourceWindow.ShowSourceItem((int)PlayerAssetsType.ASSETS_TYPE_COIN);
			Tips.SetTipsText("金币不足", "onBtnUpStar");
			return;
		}

		int item1Count = BagMgr.Instance.GetItemCountByItemID(needItem1.ItemResID);
		int item2Count = BagMgr.Instance.GetItemCountByItemID(needItem2.ItemResID);
		if (item1Count < card.costNum || item2Count < card.costNum2) {
			Tips.SetTipsText("物品数量不足!", "onBtnUpStar");
			return;
		}
		// Coin use is logged with the expected balance before the server has confirmed the
		// breakthrough.
		DataAnalyser.instance.Coin_Use("武将突破", DataEvent.DE_GOLD, 
																	   card.costMoney, 
																	   MainRole.Instance.money - card.costMoney);
		
		NetLogicGame.Instance.sendPetTupo((byte)cardAttr.ServerID);
		// Power before the change is kept as the baseline for showFightPowerEffect.
		m_lastFightPower = CardAttr.PowerCount;
	}

	/// <summary>
	/// Same checks as onBtnUpStar, plus a player level gate against UIConfig.LVL_CARD_TuPo that the
	/// button handler does not apply.
	/// </summary>
	public static bool IsCanUp(BaseAttr cardAttr) {
		int nextTuPoLevel = cardAttr.TuPoLevel;
		CardBreakthrough card = CardMgr.Instance.getCardBreakthrough(cardAttr.CardRecord.cardJob, nextTuPoLevel + 1);
		CardBreakthroughSpecial specialInfo = CardMgr.Instance.getCardBreakthroughSpecial(cardAttr.ResID, nextTuPoLevel + 1);
		if (card == null || specialInfo == null) {
			return false;
		}

		if (cardAttr.Level < card.requireLevel) {
			return false;
		}

		int item1Count = BagMgr.Instance.GetItemCountByItemID(card.costType1);
		int item2Count = BagMgr.Instance.GetItemCountByItemID(card.costType2);
		if (item1Count < card.costNum || item2Count < card.costNum2 ||
			MainRole.Instance.level < UIConfig.LVL_CARD_TuPo || MainRole.Instance.money < card.costMoney) {
			return false;
		}

		return true;
	}

	/// <summary>
	/// A purchase may change bag counts, so the labels are redrawn a frame later.
	/// </summary>
	public void OnBuyItemRefsh(GameEvent ge, EventParameter parameter) {
		if (CardAttr != null) {
			StartCoroutine(delayInit());
		}
	}

	/// <summary>
	/// The failure result is logged and skips the success feedback; the panel still refreshes with the tupo level the server
	/// sent.
	/// </summary>
	private void OnNetCardTuPo(GameEvent ge, EventParameter parameter) {
		MsgData_sPetTupo msg = parameter.msgParameter as MsgData_sPetTupo;
		if (msg.result != 0) {
			LogMgr.UnityError("突破失败 result:" + msg.result);
		}
		// The card from the manager is changed in place, so every holder of that instance sees the
		// new level before the redraw.
		BaseAttr attr = CardMgr.Instance.getCardByUID(msg.petuid);
		attr.TuPoLevel = msg.newtupo;
		OnRefreshData(attr);
		if (msg.result != 0) {
			return;
		}

		CoreEntry.gAudioMgr.PlayUISound(AUDIO_SOUND_COMMON_ID.ASCI_UI_WUJIANGTUPO);
		
		StartCoroutine(PlayEffect());
		// Analytics uses the level just written into the card, because cardAttr was replaced by
		// OnRefreshData.
		Dictionary<string, string> map = new Dictionary<string, string>();
		map["actorId"] = MainRole.Instance.actorid.ToString();
		map["武将id"] = cardAttr.CardRecord.id.ToString();
		map["突破等级"] = cardAttr.TuPoLevel.ToString();
		map["更改时间"] = MainRole.Instance.GetServerCurTime().ToString("yyyy-MM-dd HH:mm:ss");
		DataAnalyser.instance.OnEvent(DataEvent.DE_PET_TUPO, map);
		// Closing the effect dialog continues the chain in onEffectClose.
		PanelBase dialog = PanelTupoEffect.ShowDialog(attr);
		dialog.CloseCB = onEffectClose;

		// Any earlier tip is cancelled here; onEffectClose schedules the new one.
		CancelInvoke("showFightPowerEffect");
	}

	void onEffectClose() {
		// The talent dialog opens for the new breakthrough level, and the power tip follows half a
		// second later.
		DialogTianFuActive.ShowDialog(cardAttr.ResID, cardAttr.TuPoLevel);
		Invoke("showFightPowerEffect", 0.5f);
	}

	void showFightPowerEffect() {
		// Stats are recomputed first so PowerCount reflects the new breakthrough.
		CardAttr.refreshAttrs();
		int curFighterPower = CardAttr.PowerCount;
		Tips.SetTipsPowerChangeValue(m_lastFightPower, curFighterPower);
	}

	private IEnumerator PlayEffect() {
		// The parent upgrade panel is told about the change immediately; the wait after it delays
		// nothing else.
		NGUITools.FindInParents<PanelCardUpgrade>(gameObject).OnDateChange();

		yield return new WaitForSeconds(1.5f);
	}

	private int m_lastFightPower;
}
