/*
 * Discount shop panel. OnEnable subscribes four events, asks the server for recovery time, shop
 * info and the bought-refresh count, and updates the counters; OnDisable removes the same
 * listeners. A shop-info event rebuilds the drag list from RandomMallMgr's items, and a purchase
 * event shows the gained item and pushes the list back into the existing cells. A refresh uses
 * free refreshes first; after that it costs yuanbao priced by the BuyTili table and is capped by
 * the VIP row's param1_12. Update counts singlelefttime down once per second.
 */
using UnityEngine;
using System.Collections.Generic;
using RENNOTIA;
using Configs;

public class RandomMallUI : PanelBase
{
	public static int m_StoreType = 1;
	
	public DragParent m_DragParent;
	public UILabel m_freeTimesLabel;
    public UILabel m_freeCountsLabel;
    public UILabel m_freshLabel;
	/// <summary>
	/// Set when the player asks for a refresh, so the next shop-info event plays the sound once;
	/// cleared on enable.
	/// </summary>
	public bool m_bActiveRefsh = false;
	private int m_MoneyType;
    /// <summary>
    /// Collects frame time; Update takes whole seconds from it.
    /// </summary>
    public float m_currDeltaTime = 0;
    /// <summary>
    /// Cost kept between OnResfshBtn and the confirm callback charge, which logs it.
    /// </summary>
    private int useYuanbao;

    private List<RandomGoodsItem.GoodItemData> m_ShowDataList = new List<RandomGoodsItem.GoodItemData>();
    private List<Store> m_StoreList = new List<Store>();
	
	void Start()
	{
	}
	
	void OnItemPress(GameObject obj, bool state)
    {
		// The cell object is named by its item id, so the name parses back to the id; a
		// non-numeric name throws.
		int index = int.Parse(obj.name);
        if (state)
        {
            ItemTips tipsDialog = (ItemTips)MainPanelMgr.Instance.ShowDialog("ItemTips");
            Vector3 offsetpos = new Vector3(obj.transform.position.x, obj.transform.position.y + 10, obj.transform.position.z);
			tipsDialog.SetDetail(obj.transform.position, index);
        }
        else
        {
            MainPanelMgr.Instance.HideDialog("ItemTips");
        }
    }
    private void OnDisable()
	{
		CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_DISCOUNTSTORESINFO, OnEventDiscountStoresInfo);
		CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_MAINROLE_PROPERTY, onMainRolePropertyChange);
		CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_DISCOUNT_STORES_BUY_TIME, OnEventDiscountStoresBuyTime);
		CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_DISCOUNTSTORESBUYITEM, OnEventDiscountStoresBuyItem);
	}
	
	void OnEventDiscountStoresInfo(GameEvent ge, EventParameter paramter)
	{
		// Pairs with the GE_UI_PANEL_CONNECT_START fired in OnEnable.
		CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_UI_PANEL_CONNECT_SUCCESS, null);
		if (m_bActiveRefsh)
		{
			CoreEntry.gAudioMgr.PlayUISound(300014);
			m_bActiveRefsh = false;
		}
		ShowInfo();
	}

	void onMainRolePropertyChange(GameEvent ge, EventParameter paramter)
	{
		RefshCounts();
	}
	
	public void OnEventDiscountStoresBuyTime(GameEvent ge, EventParameter paramter)
	{
		RefshCounts();
	}

	public void OnEventDiscountStoresBuyItem(GameEvent ge, EventParameter paramter)
	{
		// Finds the bought slot by nindex; if none is found, only the list refresh below runs.
		MsgData_sBuyRandShopItem data = paramter.msgParameter as MsgData_sBuyRandShopItem;
		MsgData_RandShopItem item = null;
		for (int i = 0; i < RandomMallMgr.Instance.mDataInfo.items.Count; ++i)
		{
			if (RandomMallMgr.Instance.mDataInfo.items[i].nindex == data.nindex)
			{
				item = RandomMallMgr.Instance.mDataInfo.items[i];
				break;
			}
		}
		if (item != null)
		{
			List<MsgData_sAwardItem> itemlist = new List<MsgData_sAwardItem>();
			MsgData_sAwardItem awarditem = new MsgData_sAwardItem();
			awarditem.itemid = (int)item.itemid;
			awarditem.itemcnt = (int)(item.ncnt);
			itemlist.Add(awarditem);
			GetItemTips.SetTipsItem(itemlist);
			// Item ids 2 and 1 are logged as yuanbao and gold gains, with the current balance.
			if (awarditem.itemid == 2)
			{
				DataAnalyser.instance.Coin_Get("商场购买", DataEvent.DE_YUANBAO, awarditem.itemcnt, 0, MainRole.Instance.yuanbao);
			}
			else if (awarditem.itemid == 1)
			{
				DataAnalyser.instance.Coin_Get("商场购买", DataEvent.DE_GOLD, awarditem.itemcnt, 0, MainRole.Instance.money);
			}
		}
		// The wrappers hold the same item objects as RandomMallMgr.mDataInfo did at the last
		// ShowInfo, so changes made there show in the refreshed cells.
		OnRefresh();
	}

	private void OnEnable()
	{
		// The top bar appears 0.1 s later through Invoke.
		Invoke("DelayShowTopBar", 0.1f);
		m_bActiveRefsh = false;
		CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_DISCOUNTSTORESINFO, OnEventDiscountStoresInfo);
		CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_MAINROLE_PROPERTY, onMainRolePropertyChange);
		CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_DISCOUNT_STORES_BUY_TIME, OnEventDiscountStoresBuyTime);
		CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_DISCOUNTSTORESBUYITEM, OnEventDiscountStoresBuyItem);
		NetLogicGame.Instance.sendReqDiscountStoresRecoveryTime();
		NetLogicGame.Instance.sentReqGetRandShopInfo(0);
		NetLogicGame.Instance.sendReqBuyDiscountStoresTimes();
		CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_UI_PANEL_CONNECT_START, null);
		RefshCounts();
        // Hides the renderers of existing cells until new shop info rebuilds them.
        if (m_DragParent.mActiveDragChildGroup != null)
        {
            for (int i = 0; i < m_DragParent.mActiveDragChildGroup.Count; i++)
            {
                CommonTools.SetRenderActive(m_DragParent.mActiveDragChildGroup[i].transform, false);
            }
        }
	}
	
	void Update()
	{
		m_currDeltaTime += Time.deltaTime;
        // Example: frames summing to 1.02 s take off one second and carry 0.02 forward; at most
        // one second is taken per frame.
        if (m_currDeltaTime > 1.0f)
        {
            m_currDeltaTime -= 1.0f;

            if (RandomMallMgr.Instance.singlelefttime > 0)
            {
                RandomMallMgr.Instance.singlelefttime--;
            }
            if (RandomMallMgr.Instance.singlelefttime < 0)
            {
                RandomMallMgr.Instance.singlelefttime = 0;
            }

            // Example: 3725 s gives hour 1, minute 2, second 5, shown as 01:02:05.
            int hour = RandomMallMgr.Instance.singlelefttime / 3600;
            int minute = (RandomMallMgr.Instance.singlelefttime % 3600) / 60;
            int second = (RandomMallMgr.Instance.singlelefttime % 3600) % 60;
            m_freeTimesLabel.text = hour.ToString("D2") + ":" + minute.ToString("D2") + ":" + second.ToString("D2");
		}
	}
	
	void OnRefresh()
    {
        m_DragParent.UpdateShowData<RandomGoodsItem.GoodItemData>(m_ShowDataList);
    }

    void ShowInfo()
	{
		// Cleared first; without manager data the list stays empty and no cells are built.
		m_ShowDataList.Clear();
		MsgData_sGetRandShopInfo allinfo = RandomMallMgr.Instance.mDataInfo;
		if (allinfo == null)
			return;
		for (int i = 0; i < allinfo.items.Count; i++)
		{
			RandomGoodsItem.GoodItemData gooitem = new RandomGoodsItem.GoodItemData();
			gooitem.BuyInfo = allinfo.items[i];
			m_ShowDataList.Add(gooitem);
		}

		GameObject child = (GameObject)CoreEntry.gResLoader.Load("UI/Prefabs/Mall/RandomGoodsItem");
		m_DragParent.Init<RandomGoodsItem.GoodItemData>(child, 8, m_ShowDataList, 444, 178, 2);
    }

	void RefshCounts()
    {
		int curfreetimes = MainRole.Instance.discountstores;
		string showinfo = "刷新";
		if (curfreetimes == 0)
		{
			VIPEffect vipdata = CsvLoader.GetRecordVIPEffect(MainRole.Instance.viplevel);
			int buyedtimes = RandomMallMgr.Instance.buyresfhtimes;
			// Example: a VIP allowance of 5 with 2 bought leaves 3, and the price comes from
			// BuyTili row 3 (buyedtimes + 1); a missing row gives a price of 0.
			int lefttimes = vipdata.param1_12 - buyedtimes;
			int needyuanbao = 0;
			if (lefttimes <= 0)
			{
				showinfo = string.Format("剩余{0}次", lefttimes);
			}
			else
			{
				BuyTili data = CsvLoader.GetRecordBuyTili(buyedtimes + 1);
				if (data == null)
				{
					needyuanbao = 0;
				}
				else
				{
					needyuanbao = data.ShopRefresh;
				}
				showinfo = string.Format("{0}元宝 剩余{1}次", needyuanbao, (lefttimes));
			}
		}
		m_freshLabel.text = showinfo;
		// Free refreshes shown against the global maximum RSFTValueMax.
		m_freeCountsLabel.text = string.Format("免费: {0}/{1}", MainRole.Instance.discountstores, CsvMgr.GetGlobalConfig().RSFTValueMax);
	}
    public void OnResfshBtn()
	{
		int leftfreetimes = MainRole.Instance.discountstores;
		int buyedtimes = RandomMallMgr.Instance.buyresfhtimes;
		// A free refresh sends request type 1 at once; a paid one checks the allowance, price and
		// balance before confirming type 2.
		if (leftfreetimes != 0)
		{
			m_bActiveRefsh = true;
			NetLogicGame.Instance.sentReqGetRandShopInfo(1); // 免费刷新
		}
		else
		{
			VIPEffect vipdata = CsvLoader.GetRecordVIPEffect(MainRole.Instance.viplevel);
			int buyeftimes = vipdata.param1_12 - buyedtimes;
			int needyuanbao = 0;
			if (buyeftimes <= 0)
			{
				Tips.SetTipsText("今日购买次数不足!", "OnResfshBtn");
				return;
			}
			else
			{
				BuyTili data = CsvLoader.GetRecordBuyTili(buyedtimes + 1);
				if (data == null)
				{
					needyuanbao = 0;
				}
				else
				{
					needyuanbao = data.ShopRefresh;
				}
			}

			// The balance is checked before the dialog, so charge runs only when the cost is
			// affordable at that moment.
			if (needyuanbao > MainRole.Instance.yuanbao)
			{
				Tips.SetTipsText("元宝不足", "OnResfshBtn");
				return;
			}
			else
			{
				useYuanbao = needyuanbao;
				TipsDialog.SetTipsText(string.Format("是否花费{0}元宝刷新一次？", needyuanbao), charge);
			}
		}
	}

	private void charge()
	{
		// Logs the spend with the expected balance after it, before the request is sent.
		DataAnalyser.instance.Coin_Use("商城购买", DataEvent.DE_YUANBAO, this.useYuanbao, MainRole.Instance.yuanbao - useYuanbao);
		m_bActiveRefsh = true;
		NetLogicGame.Instance.sentReqGetRandShopInfo(2); // 元宝刷新
	}
	
	public override string getPanelName()
	{
		return "折扣商店";
	}
	
	CommonTopBar m_CommonTopBar;
	private void DelayShowTopBar()
	{
		m_CommonTopBar = (CommonTopBar)MainPanelMgr.Instance.ShowDialog("CommonTopBar");
	}
	
	/// <summary>
	/// Plays the top bar's leave animation, waits PanelMainUI.ANIM_TIME, then returns to the
	/// previous panel.
	/// </summary>
	public override void OnReturnPrePanel(bool hasEffect)
	{
		m_CommonTopBar.playLeaveAnimation();
		Invoke("DelayReturn", PanelMainUI.ANIM_TIME);
	}
	
	void DelayReturn()
	{
		MainPanelMgr.Instance.ReturnPrePanel();
	}
	
	private void showGuildPanle()
	{
		MainPanelMgr.Instance.ShowPanel("GuildPanel");
	}
	
}
