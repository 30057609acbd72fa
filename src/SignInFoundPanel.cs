/*
 * Builds and drives a purchasable fund panel whose rows each pay out an amount once the role
 * reaches a level. Show starts the ShowInfo coroutine, which sets the buy button from
 * MainRole.isReserved4Status(0) and then spawns one row per "Fund" table record, one per frame. A
 * row's take button calls CallClick, which sends a claim request. OnFundLevelResult records the
 * claimed level in OperationalActivityMgr.m_FundLevelLevel, restyles the existing rows through
 * RefshInfo and shows the award tip. OnBuyClick checks VIP level and balance before confirming;
 * OnMainRoleProperty reruns ShowInfo and reports a purchase when the buy label text changes.
 */
using UnityEngine;
using System.Collections;
using RENNOTIA;
using System.Collections.Generic;

public class SignInFoundPanel : BaseActivitySinglePanel {

	public UIScrollView m_ScrollView;
	public UIGrid m_GridAward;
	/// <summary>
	/// Scroll view position and clip offset as they were in Awake; MoveRelative restores both
	/// before scrolling, so repeated calls start from the same origin instead of adding up.
	/// </summary>
	public Vector3 scrollPos;
	public Vector2 clipoffset;

	public UILabel mLabelBuy;
	public UIButton mButtonBuy;
	public UILabel mLabelDesc;
	public GameObject mHasBuy;
    public GameObject mSpriteHint;

	void Awake()
	{
		// Finds the scroll view by child name, so renaming that child breaks Awake.
		m_ScrollView = transform.FindChild("ScrollViewSignIn7").GetComponent<UIScrollView>();
		scrollPos = m_ScrollView.transform.localPosition;
		UIPanel panel = m_ScrollView.GetComponent<UIPanel>();
		clipoffset = panel.clipOffset;

	}
	void Start () {
	
	}
	
	void OnEnable()
	{
		// Each listener added here is removed in OnDisable, so the handlers run only while the
		// panel is enabled.
		CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_FUND_LEVEL_LIST,OnFundLevelList);
		CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_GET_FUND_RESULT,OnFundLevelResult);
		CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_MAINROLE_PROPERTY, OnMainRoleProperty);


	}
	void OnDisable()
	{
		CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_FUND_LEVEL_LIST, OnFundLevelList);
		CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_GET_FUND_RESULT,OnFundLevelResult);
		CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_MAINROLE_PROPERTY, OnMainRoleProperty);

		// Disabling clears the spawned rows as well as unhooking events.
		CleanUpActiveItem();
	}

	public IEnumerator ShowInfo()
	{
        CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_REFSH_OPERATIONAL_HINTSPRITE, null);
        // The hint sprite is shown only when the manager reports a fund hint.
        mSpriteHint.SetActive(OperationalActivityMgr.Instance.GetSingInFoundHint());

		// When isReserved4Status(0) is true the buy button is hidden and the bought marker shown.
		// The label gets one of two different texts, and OnMainRoleProperty compares them to
		// detect a purchase.
		if(MainRole.Instance.isReserved4Status(0))
		{
			mButtonBuy.gameObject.SetActive(false);
			mHasBuy.SetActive(true);
			mLabelBuy.text = "已购买";

		}
		else
		{
			mButtonBuy.gameObject.SetActive(true);
			mHasBuy.SetActive(false);
			mLabelBuy.text= "购买";
		}
		// Clears earlier rows before spawning, so a second ShowInfo run does not stack a second
		// set of rows.
		CleanUpActiveItem();
		GameObject itemPrefab = CoreEntry.gResLoader.Load("UI/Prefabs/OperationalActivityPanel/SignInFoundItem", typeof(GameObject)) as GameObject;
		// If the prefab fails to load, the coroutine logs an error and ends with no rows, but the
		// buy state above is already set.
		if (itemPrefab == null)
		{
			Debug.LogError("SignInFoundItem null");
			yield break;
		}
		itemPrefab.SetActive(true);
		CsvTable levelprizeTable = CsvMgr.Instance.getTable("Fund");
		for (int i = 0; i < levelprizeTable.Count; i++)
		{
			Configs.Fund tempRecord = levelprizeTable.mList[i] as Configs.Fund;
			GameObject obj =  GetItemObj(m_GridAward.gameObject, itemPrefab);
			// Rows are placed by hand down the grid: with cellHeight 100 the row at i = 2 sits at
			// y = -200.
			obj.transform.localPosition = new Vector3(0,-m_GridAward.cellHeight * i,0);
			SignInFoundItem script = obj.GetComponent<SignInFoundItem>();
			// The row's take button reports its level back to CallClick.
			script.mCallClick = CallClick;
			script.m_LabelDay.text = string.Format("{0}元宝",tempRecord.number);
			script.m_LabelYuanbao.text = string.Format("{0}级即可领取", tempRecord.level);
			script.level = tempRecord.level;
			// List<ushort>.Find returns 0 when nothing matches, so a nonzero result means this
			// level is already in the claimed list; a null list counts as nothing claimed.
			if (OperationalActivityMgr.Instance.m_FundLevelLevel != null && OperationalActivityMgr.Instance.m_FundLevelLevel.level.Find(delegate(ushort value)
			{
				return value == tempRecord.level;
			}) != 0)
			{
				script.m_NoFinish.SetActive(false);
				script.m_ButtonTake.gameObject.SetActive(false);
				script.m_GetAward.SetActive(true);
			}
			else
			{
				script.m_NoFinish.SetActive(false);
				script.m_ButtonTake.gameObject.SetActive(true);
				script.m_GetAward.SetActive(false);
			}


			// This check runs after the claimed check and overrides it: a role at level 30 sees a
			// level 40 row as unfinished even if it is in the claimed list, and every row is
			// unfinished while isReserved4Status(0) is false.
			if (MainRole.Instance.level < tempRecord.level
				|| !MainRole.Instance.isReserved4Status(0))
			{
				script.m_NoFinish.SetActive(true);
				script.m_ButtonTake.gameObject.SetActive(false);
				script.m_GetAward.SetActive(false);
			}
			// Yielding once per row spreads row creation over frames, one row per frame.
			yield return null;
		}
		
	}

	public void CallClick(int level)
	{
		// A claim request goes out only when the claimed list exists and does not yet hold this
		// level; if the list is null, nothing is sent.
		if (OperationalActivityMgr.Instance.m_FundLevelLevel != null && OperationalActivityMgr.Instance.m_FundLevelLevel.level.Find(delegate(ushort value)
		{
			return value == level;
		}) == 0)
		{

			NetLogicGame.Instance.sendReqGetFund((ushort)level);
		}
	
	}

	void MoveRelative()
	{
		if (m_ScrollView && OperationalActivityMgr.Instance.m_FundLevelLevel != null && m_GridAward != null)
		{
			UIPanel panel = m_ScrollView.GetComponent<UIPanel>();
			panel.clipOffset = clipoffset;
			m_ScrollView.transform.localPosition = scrollPos;
			// Scrolls by one cell per claimed level after the first: 3 claimed levels with
			// cellHeight 100 move the view 200 units, then RestrictWithinBounds pulls it back
			// inside the content.
			m_ScrollView.MoveRelative(new Vector3(0,(OperationalActivityMgr.Instance.m_FundLevelLevel.level.Count-1) * m_GridAward.cellHeight));
			m_ScrollView.RestrictWithinBounds(true, m_ScrollView.canMoveHorizontally, m_ScrollView.canMoveVertically);
		}
	}


	public void OnFundLevelList(GameEvent ge,EventParameter paramter)
	{
	}

	public void RefshInfo()
	{
        CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_REFSH_OPERATIONAL_HINTSPRITE, null);
		List<SignInFoundItem> mActiveObjItem = new List<SignInFoundItem>();
		// Restyles the rows already under the grid instead of respawning them, using the same
		// claimed and level rules as ShowInfo; every grid child is expected to carry a
		// SignInFoundItem.
		Transform[] grids = m_GridAward.GetChildList().ToArray();
		if (grids != null)
		{
			for (int i = 0; i < grids.Length; i++)
			{
				mActiveObjItem.Add(grids[i].gameObject.GetComponent<SignInFoundItem>());
			}
		}

		if (mActiveObjItem != null)

		{
			for (int i = 0; i < mActiveObjItem.Count; i++)
			{
				SignInFoundItem script = mActiveObjItem[i];
				if (OperationalActivityMgr.Instance.m_FundLevelLevel != null && OperationalActivityMgr.Instance.m_FundLevelLevel.level.Find(delegate(ushort value)
				{
					return value == script.level;
				}) != 0)
				{
					script.m_NoFinish.SetActive(false);
					script.m_ButtonTake.gameObject.SetActive(false);
					script.m_GetAward.SetActive(true);
				}
				else
				{
					script.m_NoFinish.SetActive(false);
					script.m_ButtonTake.gameObject.SetActive(true);
					script.m_GetAward.SetActive(false);
				}


				if (MainRole.Instance.level < script.level
					|| !MainRole.Instance.isReserved4Status(0))
				{
					script.m_NoFinish.SetActive(true);
					script.m_ButtonTake.gameObject.SetActive(false);
					script.m_GetAward.SetActive(false);
				}
				
			}
		}

	}

	public void OnFundLevelResult(GameEvent ge,EventParameter paramter)
	{
		MsgData_sGetFundResult msg = paramter.msgParameter as MsgData_sGetFundResult;
		// A result of 1 ends the handler here, with no list change and no tip.
		if (msg.result == 1)
		{
			return;
		}
		// While the panel is hidden the result is ignored, so the claimed list is not updated from
		// here.
		if (!IsShow)
		{
			return;
		}
		// The level is added to the claimed list before RefshInfo so the refresh shows the row as
		// claimed.
		OperationalActivityMgr.Instance.m_FundLevelLevel.level.Add(msg.level);
		RefshInfo();
		// The award tip lists a single entry with item id 2 and the amount carried in the message.
		MsgData_sUseItemResult itemMsg = new MsgData_sUseItemResult();
		itemMsg.items = new List<MsgData_sAwardItem>();
		MsgData_sAwardItem itempAwaitItem1 = new MsgData_sAwardItem();
		itempAwaitItem1.itemid = 2;
		itempAwaitItem1.itemcnt = msg.yuanbao;
		itemMsg.items.Add(itempAwaitItem1);
		DataAnalyser.instance.Coin_Get("开服基金", DataEvent.DE_YUANBAO, msg.yuanbao, 0, MainRole.Instance.yuanbao);
		RENNOTIA.GetItemTips.SetTipsItem(itemMsg.items, "获得物品");
	}

	public void OnMainRoleProperty(GameEvent ge,EventParameter paramter)
	{
		if (IsShow)
		{
			// StartCoroutine runs ShowInfo up to its first yield before returning, so mLabelBuy
			// already holds the new text by the comparison below.
			string oldValue = mLabelBuy.text;
			StartCoroutine(ShowInfo());
			// A changed label means the buy state flipped, so the purchase is reported once and a
			// tip is shown.
			if (oldValue != mLabelBuy.text)
			{
				
				Dictionary<string, string> dict = new Dictionary<string, string>();
				dict["actorId"] = MainRole.Instance.actorid.ToString();
				dict["角色名"] = MainRole.Instance.name;
				dict["日期"] = MainRole.Instance.GetServerCurTime().ToString();
				DataAnalyser.instance.OnEvent(DataEvent.DE_FOUND, dict);
				Tips.SetTipsText("你已购买成功", "你已购买成功");
			}

		}
	}

	public void OnBuyClick()
	{
		// The checks run in order: already bought does nothing, VIP below 2 shows a tip, and a
		// balance below openServerFund opens the recharge dialog.
		if (MainRole.Instance.isReserved4Status(0))
			return;
		if (MainRole.Instance.viplevel < 2)
		{
			Tips.SetTipsText("VIP2及以上可购买", "OnBuyClick");
			return;
		}
		Configs.GlobalConfigure gbConfig = CsvMgr.GetGlobalConfig();
		if (gbConfig.openServerFund > MainRole.Instance.yuanbao)
		{
			TipsBuyMgr.Inistance.preGoChongzhiDialog();
			return;
		}
		// Confirming the dialog calls CheckBuy.
		TipsDialog.SetTipsText(string.Format("购买将花费{0}元宝,确定吗?",gbConfig.openServerFund), CheckBuy, null);
	}

	public void CheckBuy()
	{
		// Logs the spend with the balance expected after it (current yuanbao minus
		// openServerFund), then sends the buy request.
		DataAnalyser.instance.Coin_Use("开服基金购买", DataEvent.DE_YUANBAO, CsvMgr.GetGlobalConfig().openServerFund, MainRole.Instance.yuanbao - CsvMgr.GetGlobalConfig().openServerFund);
		NetLogicGame.Instance.sendReqBuyFund();
	}


	public override void Show()
	{
		base.Show();
		// Rows are built over several frames after Show returns.
		StartCoroutine(ShowInfo());
	}

	public override void Hide()
	{
		base.Hide();
		// Hiding clears the rows; the next Show rebuilds them.
		CleanUpActiveItem();
	}

}
