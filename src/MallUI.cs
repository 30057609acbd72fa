/*
 * Runs the in-game store panel: it builds a goods list from the store table, keeps prices and
 * daily purchase counts in step with the server, and drives buying and box opening. Show starts a
 * coroutine that registers event listeners, fills the props, gifts and jewel grids from the table
 * and then requests the server's item list and box-opening broadcast list; Hide removes the
 * listeners and returns pooled items. Buying goes from a click through a confirmation dialog to a
 * server request, and the reply handlers update the item's buy count, price and discount tag.
 * Opening boxes is a chain: each use-item reply lowers m_LeftOpenTimes and schedules the next use
 * request until none remain.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using RENNOTIA;
using UnityEngine;

public class MallUI : PanelBase
{
	public UIGrid m_GridProps;

	public UIGrid m_GridGifts;

	public UIGrid m_GridJewel;

	public GameObject[] m_SubPanels;

	public UIToggle[] m_Toggles;

	public UIScrollView m_ScrollViewToggles;

	private CommonTopBar m_CommonTopBar;

	/// <summary>
	/// Maps store id to its shown goods item. It is recreated on every show and holds only rows
	/// that passed the store-type and level filter, so every server handler checks ContainsKey
	/// before touching an entry.
	/// </summary>
	private Dictionary<int, GoodsItem> m_ItemsMap;

	private TempListItemPool<GoodsItem> mItemPool = new TempListItemPool<GoodsItem>();

	public UIGrid m_GridItemsShow;

	public UILabel m_LabelXOpenText;

	public UIScrollView m_ScrollViewItemsShow;

	public UILabel m_LabelBoxNum;

	public UILabel m_LabelKeyNum;

	/// <summary>
	/// Number of box opens still to send in the current chain. OnOpen, OnOpen10 and OnBuyItem set
	/// it, and onEventUseItem counts it down.
	/// </summary>
	private int m_LeftOpenTimes;

	public UILabel m_LabelBoxName;

	public UIButton m_ButtonRecharge;

	public UIGrid m_GridBroadcastItems;

	/// <summary>
	/// Tint per item quality, indexed directly by itemQuality, so a quality shown with a tint must
	/// be within 0 to 6.
	/// </summary>
	public Color[] m_ColorArr = new Color[7];

	public UICenterOnChild m_CenterOnChild;

	public UIGrid m_GridBoxes;

	/// <summary>
	/// Tab to select on the next show; it is read once in OnEnableShow and then reset to 0, so
	/// callers set it just before showing.
	/// </summary>
	public static int sToggleIndex;

	/// <summary>
	/// Dialog name to open once the top bar has appeared; it is cleared after use.
	/// </summary>
	private string m_ShowDialog;

	/// <summary>
	/// Last broadcast list from the server; onMessageBroadcast inserts into it, so it must already
	/// be filled by a list reply.
	/// </summary>
	private MsgData_sLotteryMsgList m_LotteryMsgList;

	private void Awake()
	{
		// Entries 0 to 3 get default(Color), which is all zero, and the higher qualities get real
		// tints.
		m_ColorArr.SetValue(default(Color), 0);
		m_ColorArr.SetValue(default(Color), 1);
		m_ColorArr.SetValue(default(Color), 2);
		m_ColorArr.SetValue(default(Color), 3);
		m_ColorArr.SetValue(new Color(0.89f, 0.737f, 1f), 4);
		m_ColorArr.SetValue(new Color(0.941f, 0.843f, 0.525f), 5);
		m_ColorArr.SetValue(new Color(1f, 0.06f, 0.06f), 6);
	}

	public override void Show(bool active)
	{
		base.Show(active);
		SetRendereActive(true);
		// Stops a half-finished build from an earlier show so that two coroutines never fill the
		// same grids and map.
		StopAllCoroutines();
		StartCoroutine(OnEnableShow());
	}

	public override void Hide(bool disable)
	{
		// Passes false to the base class whatever value the caller gives.
		base.Hide(false);
		SetRendereActive(false);
		OnDisableShow();
	}

	private IEnumerator OnEnableShow()
	{
		// Delaying the top bar by 0.1 seconds also delays ShowDialog, so a pending dialog opens on
		// top of the bar.
		Invoke("DelayShowTopBar", 0.1f);
		CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_OPENBOX_MSGLIST, OnOpenBoxMsgList);
		CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_STORE_ITEMLIST, OnGetMallItemList);
		CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_STORE_BUYITEM, OnBuyItem);
		CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_MAINROLE_PROPERTY, onMainRolePropertyChange);
		CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_BAG_USEITEM, onEventUseItem);
		CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_OPENBOX_MSGBROADCAST, onMessageBroadcast);
		ConnectStart();
		m_ItemsMap = new Dictionary<int, GoodsItem>();
		m_ItemsMap.Clear();
		CsvTable csvTableStore = CsvMgr.Instance.loadFile("Store");
		List<int> indexList = new List<int>();
		List<int> sortList = new List<int>();
		// Collects each row's table position and sort key, so the keys can be sorted and the row
		// order follows them.
		for (int j = 0; j < csvTableStore.mList.Count; j++)
		{
			indexList.Add(j);
			sortList.Add((csvTableStore.mList[j] as Configs.Store).sort);
		}
		// Bubble sort in descending order of sort. It swaps only when the left key is strictly
		// smaller, so rows with equal keys keep their table order. Example: keys [2,5,5] give
		// index order [1,2,0].
		for (int k = sortList.Count; k > 0; k--)
		{
			for (int l = 0; l < k - 1; l++)
			{
				if (sortList[l] < sortList[l + 1])
				{
					int tempNum = sortList[l];
					sortList[l] = sortList[l + 1];
					sortList[l + 1] = tempNum;
					tempNum = indexList[l];
					indexList[l] = indexList[l + 1];
					indexList[l + 1] = tempNum;
				}
			}
		}
		// When the switch is 0, the first tab and its subpanel are hidden, tab 1 is selected and
		// the tab strip moves over. Otherwise tab 0 is shown and selected.
		if (CsvMgr.GetGlobalConfig().HaremSwitch == 0)
		{
			for (int i = 0; i < m_Toggles.Length; i++)
			{
				m_Toggles[i].value = false;
			}
			m_Toggles[1].value = true;
			m_Toggles[1].startsActive = true;
			m_Toggles[0].gameObject.SetActive(false);
			m_ScrollViewToggles.transform.localPosition = new Vector3(-189f, 217f, 0f);
			CommonTools.SetRenderActive(m_SubPanels[0].transform, false);
		}
		else
		{
			m_Toggles[0].gameObject.SetActive(true);
			m_ScrollViewToggles.transform.localPosition = new Vector3(-58f, 217f, 0f);
			m_Toggles[0].value = true;
		}
		// A requested tab replaces the default selection. The index must be within m_Toggles.
		if (sToggleIndex != 0)
		{
			for (int i = 0; i < m_Toggles.Length; i++)
			{
				m_Toggles[i].value = false;
			}
			m_Toggles[sToggleIndex].value = true;
		}
		sToggleIndex = 0;
		GameObject itemPrefab = (GameObject)CoreEntry.gResLoader.Load("UI/Prefabs/Mall/GoodsItem", typeof(GameObject));
		itemPrefab.SetActive(true);
		// Running count of items placed in each of the three grids, indexed by mtype minus 1, so
		// mtype must be 1 to 3 for the layout step to stay in range.
		int[] storeNum = new int[3];
		for (int m = 0; m < indexList.Count; m++)
		{
			Configs.Store storeDesc = csvTableStore.mList[indexList[m]] as Configs.Store;
			Configs.ItemDesc itemDesc = Configs.CsvLoader.GetRecordItemDesc(storeDesc.itemid);
			GameObject objGrid = m_GridProps.gameObject;
			// Only rows with storetype 1 that the player's level has reached get an item; the
			// others are missing from m_ItemsMap.
			if (storeDesc.storetype != 1 || MainRole.Instance.level < storeDesc.level)
			{
				continue;
			}
			switch (storeDesc.mtype)
			{
			case 1:
				objGrid = m_GridProps.gameObject;
				break;
			case 2:
				objGrid = m_GridGifts.gameObject;
				break;
			case 3:
				objGrid = m_GridJewel.gameObject;
				break;
			}
			// Yields one frame per shown item, which spreads item creation over several frames
			// instead of one.
			yield return null;
			GoodsItem script = mItemPool.GetActiveItem(objGrid.gameObject, itemPrefab, false);
			script.gameObject.name = storeDesc.id.ToString();
			// Dictionary.Add throws on a repeated key, so store ids in the table must be unique.
			m_ItemsMap.Add(storeDesc.id, script);
			script.m_StoreId = storeDesc.id;
			script.MaxTimsPerDay = storeDesc.maxtimeperday;
			script.AlreadyBuyTimes = 0;
			script.m_SpriteEffect.gameObject.SetActive(false);
			string col = ItemCommonFunc.GetItemColorString(itemDesc.category, itemDesc.itemQuality);
			script.m_LabelName.text = col + itemDesc.itemName;
			ItemCommonFunc.SetIconBySplitName(ref script.m_SpriteIcon, itemDesc.itemIcon);
			ItemCommonFunc.setQuartyByItemDataInfo(ref script.m_SpriteQuality, BagMgr.GetItemFromItemDescConfig(storeDesc.itemid));
			ItemCommonFunc.SetMoneyType(ref script.m_SpriteMoneyType, MoneyType.MT_GOLD);
			script.m_LabelDesc.text = itemDesc.description;
			// Only qualities above BLUE get the tinted quality texture.
			if (itemDesc.itemQuality > (int)ITEM_COMMON_QUALITY.BLUE)
			{
				script.m_TextureQualityfang.gameObject.SetActive(true);
				script.m_TextureQualityfang.color = m_ColorArr[itemDesc.itemQuality];
			}
			script.m_SpriteTag.gameObject.SetActive(false);
			script.m_SpriteTag.gameObject.SetActive(false);
			// The starting price is the table's discount value. The server list may replace it
			// later for rows with tiered prices.
			script.m_LabelPrice.text = storeDesc.discount.ToString();
			if (MainRole.Instance.yuanbao < storeDesc.discount)
			{
				script.m_LabelPrice.color = new Color(1f, 0f, 0f, 1f);
			}
			else
			{
				script.m_LabelPrice.color = new Color(1f, 1f, 1f, 1f);
			}
			script.m_IconClickCallback = OnGoodsIconClick;
			// Two columns 444 apart, rows 178 down. Example: the fifth item in a grid has count 4,
			// which gives x = 0 and y = -356; the sixth gives x = 444 and y = -356.
			script.transform.localPosition = new Vector3(storeNum[storeDesc.mtype - 1] % 2 * 444, -178 * (storeNum[storeDesc.mtype - 1] / 2), 0f);
			storeNum[storeDesc.mtype - 1]++;
		}
		UpdatePrice();
		m_CenterOnChild.regPageChangeEvent(OnPageChangeEvent);
		// Fills the box name and counts for the box that is centered at the start.
		OnPageChangeEvent(m_CenterOnChild.CurCenterObjIndex);
		CoreEntry.gAudioMgr.PlayUISound(200062, base.gameObject);
		// The server replies to these requests through the listeners added above.
		NetLogicGame.Instance.sendReqOpenBoxMsgList();
		NetLogicGame.Instance.sendReqStoreList();
	}

	private void OnDisableShow()
	{
		// Pairs with ConnectStart in the show path and in the box-opening path, so a close with a
		// request still pending does not leave it unpaired.
		ConnectSuccess();
		sToggleIndex = 0;
		CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_OPENBOX_MSGLIST, OnOpenBoxMsgList);
		CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_STORE_ITEMLIST, OnGetMallItemList);
		CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_STORE_BUYITEM, OnBuyItem);
		CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_MAINROLE_PROPERTY, onMainRolePropertyChange);
		CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_BAG_USEITEM, onEventUseItem);
		CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_OPENBOX_MSGBROADCAST, onMessageBroadcast);
		for (int i = 0; i < m_Toggles.Length; i++)
		{
			m_Toggles[i].value = false;
		}
		// Resets selection to the first tab, ready for the next show.
		m_Toggles[0].value = true;
		mItemPool.CleanUpActiveItem(false);
	}

	private void DelayShowTopBar()
	{
		m_CommonTopBar = (CommonTopBar)MainPanelMgr.Instance.ShowDialog("CommonTopBar");
		ShowDialog();
	}

	public override void OnReturnPrePanel(bool hasEffect)
	{
		// Plays the top bar's leave animation first and returns only after ANIM_TIME.
		// m_CommonTopBar is set in DelayShowTopBar.
		m_CommonTopBar.playLeaveAnimation();
		Invoke("DelayReturn", PanelMainUI.ANIM_TIME);
	}

	private void DelayReturn()
	{
		MainPanelMgr.Instance.ReturnPrePanel();
	}

	/// <summary>
	/// Handles the server's list of purchases made today. It updates the remaining-count text, the
	/// tiered price and the discount tag of each matching item.
	/// </summary>
	private void OnGetMallItemList(GameEvent ge, EventParameter paramter)
	{
		if (!IsRenderActive)
		{
			return;
		}
		ConnectSuccess();
		MsgData_sSendStoreItemList itemListMsg = paramter.msgParameter as MsgData_sSendStoreItemList;
		for (int i = 0; i < itemListMsg.items.Count; i++)
		{
			int id = itemListMsg.items[i].mid;
			// The server may list items that this client filtered out, so those are skipped.
			if (!m_ItemsMap.ContainsKey(id))
			{
				continue;
			}
			Configs.Store recordStore = Configs.CsvLoader.GetRecordStore(id);
			m_ItemsMap[id].m_AlreadyBuyTimes = (int)itemListMsg.items[i].buytimestoday;
			if (MainRole.Instance.level >= recordStore.buylevel)
			{
				// With a daily limit, the text shows the limit minus today's buys. Example: limit
				// 5, bought 2, gives 3. With no limit (0 or less) the label is empty. Below
				// buylevel the label shows the level needed instead.
				m_ItemsMap[id].m_LabelTimes.text = m_ItemsMap[id].m_MaxTimsPerDay > 0 ? $"今日可购买{m_ItemsMap[id].m_MaxTimsPerDay - itemListMsg.items[i].buytimestoday}次" : string.Empty;
			}
			else
			{
				m_ItemsMap[id].m_LabelTimes.text = recordStore.buylevel + "级开放购买";
			}
			if (recordStore.change == 1)
			{
				// Rows with change 1 have tiered prices: the price shown is the one for the next
				// purchase, today's count plus 1. A result of -1 keeps the current label.
				int price = StorePriceMgr.Instance.GetPrice(id, m_ItemsMap[id].AlreadyBuyTimes + 1);
				if (price != -1)
				{
					m_ItemsMap[id].m_LabelPrice.text = price.ToString();
					if (price < recordStore.correctlyprice && recordStore.correctlyprice != 0)
					{
						// The discount is the ratio times 10, rounded down. Example: price 68
						// against 100 gives 6.8, shown as 6. The continue skips the tag hiding
						// below.
						m_ItemsMap[id].m_DiscountLabel.text = $"{Mathf.FloorToInt(price / (float)recordStore.correctlyprice * 10f)}折";
						m_ItemsMap[id].m_SpriteTag.gameObject.SetActive(true);
						continue;
					}
				}
			}
			m_ItemsMap[id].m_SpriteTag.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Handles a buy reply. A nonzero result or an unknown id is ignored. On success it logs
	/// currency gains, adds the bought count, refreshes the item's labels and then either opens
	/// boxes or shows a reward tip.
	/// </summary>
	private void OnBuyItem(GameEvent ge, EventParameter paramter)
	{
		if (!IsRenderActive)
		{
			return;
		}
		MsgData_sSendBuyStoreItem buyMsg = paramter.msgParameter as MsgData_sSendBuyStoreItem;
		if (buyMsg.result != 0 || !m_ItemsMap.ContainsKey(buyMsg.mid))
		{
			return;
		}
		Configs.Store recordStore = Configs.CsvLoader.GetRecordStore(buyMsg.mid);
		Configs.ItemDesc recordItemDesc = Configs.CsvLoader.GetRecordItemDesc(recordStore.itemid);
		List<MsgData_sAwardItem> awards = new List<MsgData_sAwardItem>();
		MsgData_sAwardItem awardItem = new MsgData_sAwardItem();
		awardItem.itemid = recordItemDesc.itemID;
		awardItem.itemcnt = buyMsg.count;
		awards.Add(awardItem);
		// Item ids 2 and 1 are logged as currency gains, with the matching balance.
		if (awardItem.itemid == 2)
		{
			DataAnalyser.instance.Coin_Get("商场购买", DataEvent.DE_YUANBAO, awardItem.itemcnt, 0f, MainRole.Instance.yuanbao);
		}
		else if (awardItem.itemid == 1)
		{
			DataAnalyser.instance.Coin_Get("商场购买", DataEvent.DE_GOLD, awardItem.itemcnt, 0f, MainRole.Instance.money);
		}
		Configs.Store recordStore2 = Configs.CsvLoader.GetRecordStore(buyMsg.mid);
		// Adds the bought count locally instead of waiting for a new server list, so the remaining
		// count and the next tiered price reflect this purchase at once.
		m_ItemsMap[buyMsg.mid].m_AlreadyBuyTimes += buyMsg.count;
		if (MainRole.Instance.level >= recordStore2.buylevel)
		{
			m_ItemsMap[buyMsg.mid].m_LabelTimes.text = m_ItemsMap[buyMsg.mid].m_MaxTimsPerDay > 0 ? $"今日可购买{m_ItemsMap[buyMsg.mid].m_MaxTimsPerDay - m_ItemsMap[buyMsg.mid].m_AlreadyBuyTimes}次" : string.Empty;
		}
		else
		{
			m_ItemsMap[buyMsg.mid].m_LabelTimes.text = recordStore2.buylevel + "级开放购买";
		}
		if (recordStore2.change == 1)
		{
			// Same pricing rule as the list handler. Every branch that shows no discount hides the
			// tag, so a tag never stays from an earlier price.
			int price = StorePriceMgr.Instance.GetPrice(buyMsg.mid, m_ItemsMap[buyMsg.mid].AlreadyBuyTimes + 1);
			if (price != -1)
			{
				m_ItemsMap[buyMsg.mid].m_LabelPrice.text = price.ToString();
				if (price < recordStore2.correctlyprice && recordStore2.correctlyprice != 0)
				{
					m_ItemsMap[buyMsg.mid].m_DiscountLabel.text = $"{Mathf.FloorToInt(price / (float)recordStore2.correctlyprice * 10f)}折";
					m_ItemsMap[buyMsg.mid].m_SpriteTag.gameObject.SetActive(true);
				}
				else
				{
					m_ItemsMap[buyMsg.mid].m_SpriteTag.gameObject.SetActive(false);
				}
			}
			else
			{
				m_ItemsMap[buyMsg.mid].m_SpriteTag.gameObject.SetActive(false);
			}
		}
		else
		{
			m_ItemsMap[buyMsg.mid].m_SpriteTag.gameObject.SetActive(false);
		}
		// Refreshes the owned count and the open count of the centered box after the purchase.
		OnPageChangeEvent(m_CenterOnChild.CurCenterObjIndex);
		// For store ids 3 and 4 bought while the first subpanel is visible, one unit of the item
		// is used at once.
		if ((buyMsg.mid == 3 || buyMsg.mid == 4) && CommonTools.IsRenderActive(m_SubPanels[0].transform))
		{
			ItemDataInfo itemInfo = BagMgr.Instance.GetItemByItemID(recordStore2.itemid);
			NetLogicGame.Instance.sendUseItem(itemInfo.Index, 1);
		}
		else
		{
			// Outside the first subpanel, the bought items are only shown in a reward tip.
			if (!CommonTools.IsRenderActive(m_SubPanels[0].transform))
			{
				GetItemTips.SetTipsItem(awards, "你获得了" + ItemCommonFunc.GetItemColorString(recordItemDesc.category, recordItemDesc.itemQuality) + recordItemDesc.itemName);
				return;
			}
			// Inside it, a purchase starts an open chain of up to 10 of the centered box, as in
			// OnOpen10.
			int curCenterObjIndex = m_CenterOnChild.CurCenterObjIndex;
			int storeitemID = Configs.CsvLoader.GetRecordStore(curCenterObjIndex).itemid;
			int boxCount = BagMgr.Instance.GetItemCountByItemID(storeitemID);
			int openTimes = boxCount;
			if (openTimes > 10)
			{
				openTimes = 10;
			}
			if (openTimes > 0)
			{
				m_LeftOpenTimes = openTimes;
				CoreEntry.gAudioMgr.PlayUISound(100066, null);
				ConnectStart();
				ContinuousGetItemTips continuousGetItemTips = MainPanelMgr.Instance.ShowDialog("ContinuousGetItemTips") as ContinuousGetItemTips;
				continuousGetItemTips.Show(true);
				continuousGetItemTips.m_ButtonOK.gameObject.SetActive(false);
				continuousGetItemTips.LocateItems(m_LeftOpenTimes);
				Invoke("SendOpenBoxMsg", 0.8f);
			}
		}
	}

	private void Update()
	{
		if (m_ScrollViewItemsShow != null && m_ScrollViewItemsShow.gameObject.activeInHierarchy)
		{
			// Moves the showcase left by 0.1 × deltaTime each frame, which is a steady drift of
			// 0.1 units per second whenever the view is active.
			m_ScrollViewItemsShow.MoveAbsolute(new Vector3((0f - 0.1f) * Time.deltaTime, 0f, 0f));
		}
	}

	public void onMainRolePropertyChange(GameEvent ge, EventParameter parameter)
	{
		if (IsRenderActive)
		{
			UpdatePrice();
		}
	}

	/// <summary>
	/// Colors each props and gifts price red when yuanbao is below it and white otherwise. Jewel
	/// items are not recolored. Each price label must hold a plain integer, because int.Parse
	/// throws on anything else.
	/// </summary>
	private void UpdatePrice()
	{
		Transform[] childList = m_GridProps.GetChildList().ToArray();
		if (childList != null)
		{
			for (int i = 0; i < childList.Length; i++)
			{
				GoodsItem propItem = childList[i].GetComponent<GoodsItem>();
				if (MainRole.Instance.yuanbao < int.Parse(propItem.m_LabelPrice.text))
				{
					propItem.m_LabelPrice.color = new Color(1f, 0f, 0f, 1f);
				}
				else
				{
					propItem.m_LabelPrice.color = new Color(1f, 1f, 1f, 1f);
				}
			}
		}
		childList = m_GridGifts.GetChildList().ToArray();
		if (childList == null)
		{
			return;
		}
		for (int j = 0; j < childList.Length; j++)
		{
			GoodsItem giftItem = childList[j].GetComponent<GoodsItem>();
			if (MainRole.Instance.yuanbao < int.Parse(giftItem.m_LabelPrice.text))
			{
				giftItem.m_LabelPrice.color = new Color(1f, 0f, 0f, 1f);
			}
			else
			{
				giftItem.m_LabelPrice.color = new Color(1f, 1f, 1f, 1f);
			}
		}
	}

	/// <summary>
	/// The centered child's index is used directly as a store id. An index with no record leaves
	/// the labels as they are.
	/// </summary>
	private void OnPageChangeEvent(int storeId)
	{
		Configs.Store recordStore = Configs.CsvLoader.GetRecordStore(storeId);
		if (recordStore == null)
		{
			return;
		}
		int itemid = recordStore.itemid;
		int boxCount = BagMgr.Instance.GetItemCountByItemID(itemid);
		Configs.ItemDesc recordItemDesc = Configs.CsvLoader.GetRecordItemDesc(itemid);
		m_LabelBoxName.text = ItemCommonFunc.GetItemColorString(recordItemDesc.category, recordItemDesc.itemQuality) + recordItemDesc.itemName;
		m_LabelBoxNum.text = "拥有" + boxCount + "件";
		// Open count is capped at 10. Example: owning 23 shows a 10-open button text, and owning 3
		// shows 3.
		int openTimes = boxCount;
		if (openTimes > 10)
		{
			openTimes = 10;
		}
		m_LabelXOpenText.text = $"{openTimes}连开";
	}

	public void OnScrollGoToNextPage(int index)
	{
	}

	public void OnScrollGoToPrePage(int index)
	{
	}

	/// <summary>
	/// Builds the showcase of possible box rewards once, from the OpenBoxBroadcast table. It runs
	/// only at Start, so later shows reuse the same items.
	/// </summary>
	private void Start()
	{
		CsvTable csvTable = CsvMgr.Instance.loadFile("OpenBoxBroadcast");
		for (int i = 0; i < csvTable.mList.Count; i++)
		{
			GameObject itemObj = NGUITools.AddChild(m_GridItemsShow.gameObject, (GameObject)CoreEntry.gResLoader.Load("UI/Prefabs/Item/CircularCommonItem", typeof(GameObject)));
			Configs.OpenBoxBroadcast openBoxBroadcast = csvTable.mList[i] as Configs.OpenBoxBroadcast;
			CommonItem commonItem = itemObj.GetComponent<CommonItem>();
			Configs.ItemDesc recordItemDesc = Configs.CsvLoader.GetRecordItemDesc(openBoxBroadcast.id);
			ItemCommonFunc.SetIconBySplitName(ref commonItem.m_SpriteIcon, recordItemDesc.itemIcon);
			ItemCommonFunc.setQuartyByItemDataInfo(ref commonItem.m_SpriteQuality, BagMgr.GetItemFromItemDescConfig(openBoxBroadcast.id));
			commonItem.m_SpriteHit.gameObject.SetActive(false);
			commonItem.m_LabelNumber.gameObject.SetActive(false);
			commonItem.m_LabelName.text = ItemCommonFunc.GetItemColorString(recordItemDesc.category, recordItemDesc.itemQuality) + recordItemDesc.itemName;
			// Reward quality indexes m_ColorArr, so it must be within 0 to 6.
			commonItem.m_TextureQualityfang.color = m_ColorArr[recordItemDesc.itemQuality];
			commonItem.m_TextureQualityfang.gameObject.SetActive(true);
			commonItem.m_Id = openBoxBroadcast.id;
		}
		m_GridItemsShow.repositionNow = true;
	}

	/// <summary>
	/// The toggle's GameObject name must be the decimal index of its subpanel. The subpanel's
	/// visibility follows the toggle's state.
	/// </summary>
	public void OnToggleStateChange(GameObject obj)
	{
		int index = int.Parse(obj.name);
		UIToggle toggle = obj.GetComponent<UIToggle>();
		CommonTools.SetRenderActive(m_SubPanels[index].transform, toggle.value);
		UpdatePrice();
	}

	/// <summary>
	/// Rebuilds the broadcast grid from the new list. The index &gt; 5 check shows at most six
	/// entries, for indexes 0 to 5.
	/// </summary>
	private void OnOpenBoxMsgList(GameEvent ge, EventParameter paramter)
	{
		if (!IsRenderActive)
		{
			return;
		}
		m_LotteryMsgList = paramter.msgParameter as MsgData_sLotteryMsgList;
		m_GridBroadcastItems.DestroyAll();
		int index = 0;
		while (index < m_LotteryMsgList.msgList.Count)
		{
			if (index > 5)
			{
				break;
			}
			Configs.ItemDesc recordItemDesc = Configs.CsvLoader.GetRecordItemDesc(m_LotteryMsgList.msgList[index].itemid);
			string itemName = recordItemDesc.itemName;
			string itemColorString = ItemCommonFunc.GetItemColorString(recordItemDesc.category, recordItemDesc.itemQuality);
			GameObject itemObj = NGUITools.AddChild(m_GridBroadcastItems.gameObject, (GameObject)CoreEntry.gResLoader.Load("UI/Prefabs/Mall/BroadcastItem", 0f, string.Empty, true));
			BroadcastItem broadcastItem = itemObj.GetComponent<BroadcastItem>();
			broadcastItem.m_labelName.text = m_LotteryMsgList.msgList[index].actorname;
			broadcastItem.m_labelItemName.text = itemColorString + itemName;
			broadcastItem.m_Id = m_LotteryMsgList.msgList[index].itemid;
			index++;
		}
		m_GridBroadcastItems.Reposition();
	}

	private void onMessageBroadcast(GameEvent ge, EventParameter paramter)
	{
		if (!IsRenderActive)
		{
			return;
		}
		// Puts the newest broadcast at the front and redraws. Older entries stay in the list but
		// fall outside the six shown.
		m_LotteryMsgList.msgList.Insert(0, paramter.msgParameter as MsgData_stLotteryMsg);
		m_GridBroadcastItems.DestroyAll();
		int index = 0;
		while (index < m_LotteryMsgList.msgList.Count)
		{
			if (index > 5)
			{
				break;
			}
			Configs.ItemDesc recordItemDesc = Configs.CsvLoader.GetRecordItemDesc(m_LotteryMsgList.msgList[index].itemid);
			string itemName = recordItemDesc.itemName;
			string itemColorString = ItemCommonFunc.GetItemColorString(recordItemDesc.category, recordItemDesc.itemQuality);
			GameObject itemObj = NGUITools.AddChild(m_GridBroadcastItems.gameObject, (GameObject)CoreEntry.gResLoader.Load("UI/Prefabs/Mall/BroadcastItem", 0f, string.Empty, true));
			BroadcastItem broadcastItem = itemObj.GetComponent<BroadcastItem>();
			broadcastItem.m_labelName.text = m_LotteryMsgList.msgList[index].actorname;
			broadcastItem.m_labelItemName.text = itemColorString + itemName;
			broadcastItem.m_Id = m_LotteryMsgList.msgList[index].itemid;
			index++;
		}
		m_GridBroadcastItems.Reposition();
	}

	/// <summary>
	/// Handles a use-item reply. An open ContinuousGetItemTips means a step of the box chain; with
	/// none open it is a single gift opening and its items are shown in a tip.
	/// </summary>
	private void onEventUseItem(GameEvent ge, EventParameter paramter)
	{
		if (!IsRenderActive)
		{
			return;
		}
		MsgData_sUseItemResult useResult = paramter.msgParameter as MsgData_sUseItemResult;
		if (useResult.result != 0)
		{
			Tips.SetTipsText("使用物品失败", "onEventUseItem");
			return;
		}
		ContinuousGetItemTips continuousGetItemTips = UnityEngine.Object.FindObjectOfType<ContinuousGetItemTips>();
		if (continuousGetItemTips != null)
		{
			ConnectSuccess();
			// One open is done, whatever the reply held.
			m_LeftOpenTimes--;
			// An empty reward list ends the chain at once: the OK button appears after 1 second
			// and the counts refresh.
			if (useResult.items.Count < 1)
			{
				CoreEntry.gAudioMgr.PlayUISound(100066, null);
				continuousGetItemTips = MainPanelMgr.Instance.ShowDialog("ContinuousGetItemTips") as ContinuousGetItemTips;
				Invoke("ShowOkButton", 1f);
				OnPageChangeEvent(m_CenterOnChild.CurCenterObjIndex);
				return;
			}
			MsgData_stLotteryItem lotteryItem = new MsgData_stLotteryItem();
			// Only the first reward of each use goes into the chain dialog.
			lotteryItem.itemid = (ushort)useResult.items[0].itemid;
			lotteryItem.itemcount = (short)useResult.items[0].itemcnt;
			ContinuousGetItemTips.AddItemToTips(lotteryItem);
			if (m_LeftOpenTimes > 0)
			{
				// The next use request is sent after 0.1 seconds. The chain continues only through
				// these replies, so a reply that never arrives stops it.
				Invoke("SendOpenBoxMsg", 0.1f);
			}
			else
			{
				continuousGetItemTips = MainPanelMgr.Instance.ShowDialog("ContinuousGetItemTips") as ContinuousGetItemTips;
				Invoke("ShowOkButton", 1f);
				OnPageChangeEvent(m_CenterOnChild.CurCenterObjIndex);
			}
		}
		else
		{
			GetItemTips.SetTipsItem(useResult.items, "礼包已拆");
			OnPageChangeEvent(m_CenterOnChild.CurCenterObjIndex);
		}
	}

	private void ShowOkButton()
	{
		// Uses GetPanel, so the dialog must still exist when this delayed call runs.
		ContinuousGetItemTips continuousGetItemTips = MainPanelMgr.Instance.GetPanel("ContinuousGetItemTips") as ContinuousGetItemTips;
		continuousGetItemTips.m_ButtonOK.gameObject.SetActive(true);
	}

	/// <summary>
	/// Opens one owned box of the centered store entry. If none is owned, it prices one purchase,
	/// checks the daily limit and the level, then asks for confirmation with OnPurchase as the
	/// confirm handler.
	/// </summary>
	public void OnOpen()
	{
		int curCenterObjIndex = m_CenterOnChild.CurCenterObjIndex;
		int storeitemID = Configs.CsvLoader.GetRecordStore(curCenterObjIndex).itemid;
		int boxCount = BagMgr.Instance.GetItemCountByItemID(storeitemID);
		if (boxCount > 0)
		{
			// Sets the chain to one open. The dialog lays out one slot, and the first use request
			// waits 0.8 seconds.
			m_LeftOpenTimes = 1;
			CoreEntry.gAudioMgr.PlayUISound(100066, null);
			ConnectStart();
			ContinuousGetItemTips continuousGetItemTips = MainPanelMgr.Instance.ShowDialog("ContinuousGetItemTips") as ContinuousGetItemTips;
			continuousGetItemTips.Show(true);
			continuousGetItemTips.m_ButtonOK.gameObject.SetActive(false);
			continuousGetItemTips.LocateItems(1);
			Invoke("SendOpenBoxMsg", 0.8f);
			return;
		}
		Configs.Store recordStore = Configs.CsvLoader.GetRecordStore(curCenterObjIndex);
		int cost = recordStore.reqItemCnt;
		if (recordStore.change == 1)
		{
			// Tiered rows price the next purchase (buys today plus 1). The value -1 falls back to
			// the table's reqItemCnt.
			cost = StorePriceMgr.Instance.GetPrice(curCenterObjIndex, m_ItemsMap[curCenterObjIndex].AlreadyBuyTimes + 1);
			if (cost == -1)
			{
				cost = recordStore.reqItemCnt;
			}
		}
		if (m_ItemsMap[curCenterObjIndex].m_MaxTimsPerDay > 0 && m_ItemsMap[curCenterObjIndex].m_MaxTimsPerDay - m_ItemsMap[curCenterObjIndex].m_AlreadyBuyTimes < 1)
		{
			Tips.SetTipsText("今日购买次数不足", "OnOpen10");
		}
		else if (MainRole.Instance.level < recordStore.buylevel)
		{
			Tips.SetTipsText("您未达到购买等级", "OnOpen10");
		}
		else
		{
			FastPurchaseTips.ShowTips(curCenterObjIndex, 1, $"是否花费{cost}元宝购买?", OnPurchase);
		}
	}

	/// <summary>
	/// Uses one unit of the box that is centered at the time of the call, which may differ from the
	/// one centered when the chain began. The bag must hold that item for itemInfo to be found.
	/// </summary>
	private void SendOpenBoxMsg()
	{
		int curCenterObjIndex = m_CenterOnChild.CurCenterObjIndex;
		int itemid = Configs.CsvLoader.GetRecordStore(curCenterObjIndex).itemid;
		ItemDataInfo itemInfo = BagMgr.Instance.GetItemByItemID(itemid);
		NetLogicGame.Instance.sendUseItem(itemInfo.Index, 1);
	}

	/// <summary>
	/// While opens remain, it closes the chain dialog and shows a tip.
	/// </summary>
	private void OpenBoxOverTime()
	{
		if (m_LeftOpenTimes > 0)
		{
			ContinuousGetItemTips continuousGetItemTips = MainPanelMgr.Instance.ShowDialog("ContinuousGetItemTips") as ContinuousGetItemTips;
			continuousGetItemTips.Hide(true);
			Tips.SetTipsText("背包可能满了", "OpenBoxOverTime");
		}
	}

	/// <summary>
	/// Opens up to 10 owned boxes in one chain. If none is owned, it offers to buy 10.
	/// </summary>
	public void OnOpen10()
	{
		int curCenterObjIndex = m_CenterOnChild.CurCenterObjIndex;
		int itemid = Configs.CsvLoader.GetRecordStore(curCenterObjIndex).itemid;
		int openTimes = BagMgr.Instance.GetItemCountByItemID(itemid);
		if (openTimes > 10)
		{
			openTimes = 10;
		}
		if (openTimes > 0)
		{
			m_LeftOpenTimes = openTimes;
			CoreEntry.gAudioMgr.PlayUISound(100066, null);
			ConnectStart();
			ContinuousGetItemTips continuousGetItemTips = MainPanelMgr.Instance.ShowDialog("ContinuousGetItemTips") as ContinuousGetItemTips;
			continuousGetItemTips.Show(true);
			continuousGetItemTips.m_ButtonOK.gameObject.SetActive(false);
			continuousGetItemTips.LocateItems(m_LeftOpenTimes);
			Invoke("SendOpenBoxMsg", 0.8f);
			return;
		}
		Configs.Store recordStore = Configs.CsvLoader.GetRecordStore(curCenterObjIndex);
		int cost = recordStore.reqItemCnt;
		if (recordStore.change == 1)
		{
			cost = 0;
			// Sums the tiered prices of the next ten purchases. Example: with 3 bought today,
			// tiers 4 to 13 are added.
			for (int i = 1; i < 11; i++)
			{
				cost += StorePriceMgr.Instance.GetPrice(curCenterObjIndex, m_ItemsMap[curCenterObjIndex].AlreadyBuyTimes + i);
			}
			if (cost == -1)
			{
				cost = recordStore.reqItemCnt;
			}
		}
		// With a daily limit, at least 10 purchases must remain. Example: limit 20 with 12 bought
		// leaves 8, so the tip is shown.
		if (m_ItemsMap[curCenterObjIndex].m_MaxTimsPerDay > 0 && m_ItemsMap[curCenterObjIndex].m_MaxTimsPerDay - m_ItemsMap[curCenterObjIndex].m_AlreadyBuyTimes < 10)
		{
			Tips.SetTipsText("今日购买次数不足", "OnOpen10");
		}
		else if (MainRole.Instance.level < recordStore.buylevel)
		{
			Tips.SetTipsText("您未达到购买等级", "OnOpen10");
		}
		else
		{
			FastPurchaseTips.ShowTips(curCenterObjIndex, 10, $"是否花费{cost}元宝购买?", OnPurchase);
		}
	}

	/// <summary>
	/// Checks the daily limit, the buy level and bag space in that order, then opens the quantity
	/// dialog with the item's current price label and OnBuyCallback as its result handler.
	/// </summary>
	public void OnGoodsIconClick(int storeId)
	{
		GoodsItem goodsItem = m_ItemsMap[storeId];
		if (goodsItem.m_MaxTimsPerDay > 0 && goodsItem.m_MaxTimsPerDay - goodsItem.m_AlreadyBuyTimes < 1)
		{
			Tips.SetTipsText("今日购买次数达到上限", "OnGoodsIconClick");
			return;
		}
		Configs.Store recordStore = Configs.CsvLoader.GetRecordStore(storeId);
		Configs.ItemDesc recordItemDesc = Configs.CsvLoader.GetRecordItemDesc(recordStore.itemid);
		if (MainRole.Instance.level < recordStore.buylevel)
		{
			Tips.SetTipsText("未达到购买等级", "OnGoodsIconClick");
		}
		else if (ItemCommonFunc.IsFullBag())
		{
			ItemCommonFunc.FullBagTips();
		}
		else
		{
			CommonPurchaseTips commonPurchaseTips = (CommonPurchaseTips)MainPanelMgr.Instance.ShowDialog("CommonPurchaseTips");
			ItemCommonFunc.SetIconBySplitName(ref commonPurchaseTips.m_SpriteIcon, recordItemDesc.itemIcon);
			ItemCommonFunc.setQuartyByItemDesc(ref commonPurchaseTips.m_SpriteQuality, recordItemDesc);
			commonPurchaseTips.m_LabelName.text = ItemCommonFunc.GetItemColorString(recordItemDesc.category, recordItemDesc.itemQuality) + recordItemDesc.itemName;
			commonPurchaseTips.m_LabelNumber.text = BagMgr.Instance.GetItemCountByItemID(recordStore.itemid).ToString();
			commonPurchaseTips.m_LabelDetail.text = recordItemDesc.description;
			ItemCommonFunc.SetMoneyType(ref commonPurchaseTips.m_SpriteMoneyType, MoneyType.MT_GOLD);
			commonPurchaseTips.m_GoodsPrice = int.Parse(m_ItemsMap[storeId].m_LabelPrice.text);
			if (goodsItem.m_MaxTimsPerDay > 0)
			{
				// The most the dialog allows is the purchases left today, or 999 when the item has
				// no daily limit.
				commonPurchaseTips.m_MaxBuyNum = goodsItem.m_MaxTimsPerDay - goodsItem.m_AlreadyBuyTimes;
			}
			else
			{
				commonPurchaseTips.m_MaxBuyNum = 999;
			}
			commonPurchaseTips.m_AlreadyBuyTimes = goodsItem.m_AlreadyBuyTimes;
			commonPurchaseTips.m_GoodsId = storeId;
			commonPurchaseTips.UpdateNumAndMoney();
			commonPurchaseTips.m_BuyCallback = OnBuyCallback;
		}
	}

	/// <summary>
	/// Called by the quantity dialog. Too little yuanbao leads to the recharge prompt. Jewel
	/// purchases also need room in the jewel bag.
	/// </summary>
	public void OnBuyCallback(int storeId, int num, int price)
	{
		if (MainRole.Instance.yuanbao < price)
		{
			TipsBuyMgr.Inistance.preGoChongzhiDialog();
			return;
		}
		Configs.Store recordStore = Configs.CsvLoader.GetRecordStore(storeId);
		ItemDataInfo itemFromItemDescConfig = BagMgr.GetItemFromItemDescConfig(recordStore.itemid);
		if (itemFromItemDescConfig != null)
		{
			DataAnalyser.instance.OnEvent(DataEvent.ItemType[itemFromItemDescConfig.Category], itemFromItemDescConfig.ItemName);
		}
		if (itemFromItemDescConfig != null && itemFromItemDescConfig.Category == (int)ITEMTYPE.ITEMTYPE_JEWEL)
		{
			Dictionary<BAG_TYPE, int> bagItemsCount = BagMgr.Instance.GetBagItemsCount();
			// Leaves 5 slots spare: with a limit of 200 and 190 jewels, buying 6 makes 196, which
			// is over 195, so the jewel tip is shown.
			if (bagItemsCount[BAG_TYPE.JEWEL] + num > CsvMgr.GetGlobalConfig().BagCountLimitJewel - 5)
			{
				ItemCommonFunc.FullJewelTips();
				return;
			}
		}
		NetLogicGame.Instance.sendReqBuyStoreItem(storeId, num);
		// Logs the spend as num × price, with the balance that would remain.
		DataAnalyser.instance.Coin_Use("商城购买", DataEvent.DE_YUANBAO, num * price, MainRole.Instance.yuanbao - num * price);
	}

	/// <summary>
	/// Confirm handler for FastPurchaseTips. The clicked object must sit under that dialog, because
	/// its store id and count are read from it.
	/// </summary>
	private void OnPurchase(GameObject obj)
	{
		if (ItemCommonFunc.IsFullBag())
		{
			ItemCommonFunc.FullBagTips();
			return;
		}
		FastPurchaseTips purchaseTips = NGUITools.FindInParents<FastPurchaseTips>(obj);
		Configs.Store recordStore = Configs.CsvLoader.GetRecordStore(purchaseTips.m_PurchaseStoreId);
		int cost = recordStore.reqItemCnt;
		if (recordStore.change == 1)
		{
			cost = 0;
			// Tiered rows add up the price of each unit in order, starting after today's buys.
			for (int i = 1; i <= purchaseTips.m_PurchaseNum; i++)
			{
				cost += StorePriceMgr.Instance.GetPrice(purchaseTips.m_PurchaseStoreId, m_ItemsMap[purchaseTips.m_PurchaseStoreId].AlreadyBuyTimes + i);
			}
			if (cost == -1)
			{
				cost = recordStore.reqItemCnt;
			}
		}
		if (MainRole.Instance.yuanbao < cost)
		{
			TipsBuyMgr.Inistance.preGoChongzhiDialog();
			return;
		}
		GoodsItem goodsItem = m_ItemsMap[purchaseTips.m_PurchaseStoreId];
		// Blocks the request when no purchases remain today for limited items.
		if (goodsItem.m_MaxTimsPerDay > 0 && goodsItem.m_MaxTimsPerDay - goodsItem.m_AlreadyBuyTimes < 1)
		{
			Tips.SetTipsText("今日购买次数达到上限", "OnPurchase");
			return;
		}
		NetLogicGame.Instance.sendReqBuyStoreItem(purchaseTips.m_PurchaseStoreId, purchaseTips.m_PurchaseNum);
		DataAnalyser.instance.Coin_Use("商城购买", DataEvent.DE_YUANBAO, cost * purchaseTips.m_PurchaseNum, MainRole.Instance.yuanbao - cost * purchaseTips.m_PurchaseNum);
	}

	public void OnRechargeClick()
	{
		TipsBuyMgr.Inistance.goChongzhi();
	}

	public void OnCurrencyClick()
	{
		GameOptions.m_CurrentType = GameOptions.OPTIONTYPE.CURRENCY;
		GameOptions.ShowCurreny = true;
		CurrencyLisItem.ParentPanel = "MallUI";
		MainPanelMgr.Instance.ShowDialog("GameOptions");
	}

	/// <summary>
	/// Stores a dialog to open after the next top bar appears. Call it before Show, because
	/// ShowDialog reads it 0.1 seconds after showing.
	/// </summary>
	public void SetShowDialog(string dialog)
	{
		m_ShowDialog = dialog;
	}

	private void ShowDialog()
	{
		if (m_ShowDialog != null)
		{
			MainPanelMgr.Instance.ShowDialog(m_ShowDialog);
			m_ShowDialog = null;
		}
	}

	public void GoRecharge()
	{
		TipsBuyMgr.Inistance.preGoChongzhiDialog();
	}

	public override string getPanelName()
	{
		return "商城";
	}
}
