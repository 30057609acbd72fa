/*
 * Runs an exchange shop page. Items from the Store table with store type 7 are filtered by player
 * level and by the selected tab, sorted, and shown through a DragParent list with today's purchase
 * counts. Show registers listeners, resets to the first tab, builds the list from local data and
 * sends a store list request; the GE_MSG_STORE_ITEMLIST reply fills m_BuyInfo and refreshes the
 * counts. A successful purchase raises the count, shows a reward tip and reports currency items to
 * analytics. Hide removes the listeners, and returning runs an optional callback once.
 */
using Configs;
using RENNOTIA;
using System;
using System.Collections.Generic;
using UnityEngine;

public class WakeupMall : PanelBase
{
    public UIToggle[] m_Toggles;

    public UISprite m_WakeupStoneIcon;
    public UILabel m_WakeupupStoneLabel;
    public DragParent m_DragParent;
    private STONETYEP m_CurType;
    /// <summary>
    /// Tab values match both the toggle object names ("0" to "3") and the Store paging column.
    /// </summary>
    private enum STONETYEP
    {
        JUNIOR,
        MIDLLE,
        SENIOR,
        Exclusive
    }

    //交易所的storeID
    int m_StoreID = 6655;
    //交易所了类型
    int m_StoreType = 7;
    // 已购买的数量信息
    Dictionary<int, MsgData_stStoreItemInfo> m_BuyInfo = new Dictionary<int, MsgData_stStoreItemInfo>();
    List<GoodsItem.GoodItemData> m_ShowDataList = new List<GoodsItem.GoodItemData>();
    List<Configs.Store> m_StoreList = new List<Configs.Store>();

    /// <summary>
    /// The item id of the last purchase when it is a card chip, otherwise 0; OnTipsClose uses it to
    /// open the card collection.
    /// </summary>
    int cardItemID;
    private CommonTopBar m_CommonTopBar;

    // 关闭界面时回调
    private Action m_CallbackAction;

    private void Start()
    {
        UIEventListener.Get(m_WakeupStoneIcon.gameObject).onPress = OnPressStone;

        for (int i = 0; i < m_Toggles.Length; i++)
        {
            UIEventListener.Get(m_Toggles[i].gameObject).onClick = OnClickToggles;
        }
    }

    private void OnClickToggles(GameObject obj)
    {
        // Toggle objects are named by their tab number; clicking the current tab does nothing.
        int index = int.Parse(obj.name);
        STONETYEP type = (STONETYEP)index;
        if (type == m_CurType)
        {
            return;
        }
        m_CurType = type;
        InitData();
    }

    private void OnPressStone(GameObject obj, bool state)
    {
        if (state)
        { 
            ItemTips tips = MainPanelMgr.Instance.ShowDialog("ItemTips") as ItemTips;
            Vector3 pos = obj.transform.position;
            Vector3 screenPos = new Vector3(pos.x, obj.transform.position.y + 10, obj.transform.position.z);

            // While the icon is pressed, details for m_StoreID appear at its world position;
            // releasing hides them.
            tips.SetDetail(obj.transform.position, m_StoreID);
        }
        else
        {
            MainPanelMgr.Instance.HideDialog("ItemTips");
        }
    }

    public override void Show(bool active)
    {
        base.Show(active);

        // The top bar appears 0.1 seconds later, through Invoke by name.
        Invoke("DelayShowTopBar", 0.1f);

        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_STORE_ITEMLIST, OnGetMallItemList);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_STORE_BUYITEM, OnRefresh);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_MAINROLE_PROPERTY, onMainRolePropertyChange);

        // Each Show starts on the first tab, with every other toggle cleared.
        m_CurType = STONETYEP.JUNIOR ;
        for (int i = 1; i < m_Toggles.Length; i++)
            m_Toggles[i].value = false ;
        m_Toggles[0].value = true ;

        // Counts are cleared before InitData, so the list first shows no purchases. The request is
        // then sent, and OnGetMallItemList, registered above, fills them in.
        m_BuyInfo.Clear();
        InitData();
        NetLogicGame.Instance.sendReqStoreList();
    }


    public override void Hide(bool disable)
    {
        base.Hide(disable);

        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_STORE_ITEMLIST, OnGetMallItemList);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_STORE_BUYITEM, OnRefresh);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_MAINROLE_PROPERTY, onMainRolePropertyChange);

    }

    private void onMainRolePropertyChange(GameEvent ge, EventParameter paramter)
    {
        // Rebuilds on role property changes, because both the currency label and the level filter
        // read MainRole.
        InitData();
    }

    private void InitData()
    {
        m_WakeupupStoneLabel.text = RENNOTIA.MainRole.Instance.gongxun.ToString();
        CsvTable table = CsvMgr.Instance.loadFile("Store");

        m_ShowDataList.Clear();
        m_StoreList.Clear();
        if (table != null)
        {
            for (int i = 0; i < table.mList.Count; i++)
            {
                Store item = table.mList[i] as Store;
                // Keeps rows of this shop's type that are unlocked at the player's level and
                // belong to the current tab; for example, a level 20 item stays hidden from a
                // level 19 player.
                if (item.storetype != m_StoreType)
                    continue;
                if (item.level > RENNOTIA.MainRole.Instance.level)
                    continue;
                if (item.paging != (int)m_CurType)
                    continue;

                m_StoreList.Add(item);
            }
        }

        // Higher sort values come first: sorts 1, 3, 2 become 3, 2, 1.
        m_StoreList.Sort(delegate(Store x, Store y){
            return y.sort.CompareTo(x.sort);
        });

        for (int i = 0; i < m_StoreList.Count; i++)
        {
            GoodsItem.GoodItemData data = new GoodsItem.GoodItemData();
            data.StoreID = m_StoreList[i].id;
            if (m_BuyInfo.ContainsKey(data.StoreID))
            {
                data.BuyInfo = m_BuyInfo[data.StoreID];
            }
            else
                data.BuyInfo = null ;
            m_ShowDataList.Add(data);
        }

        GameObject itemPrefab = (GameObject)CoreEntry.gResLoader.Load("UI/Prefabs/Mall/GoodsItem", true);
        // Re-initialises the list with the item prefab and the new data: 444 by 178 cells, two per
        // row, scrolling vertically.
        m_DragParent.Init<GoodsItem.GoodItemData>(itemPrefab, items_num: 10, items_data: m_ShowDataList, width: 444, height: 178, itemInRow: 2, m_isVer: true);
    }

    private void OnGetMallItemList(GameEvent ge, EventParameter paramter)
    {
        MsgData_sSendStoreItemList svr = paramter.msgParameter as MsgData_sSendStoreItemList;
        for (int i = 0; i < svr.count; i++)
        {
            // Server entries overwrite by store id; ids absent from the reply keep their earlier
            // data.
            m_BuyInfo[svr.items[i].mid] = svr.items[i];
        }
        RefreshBuyTimes();
    }

    private void RefreshBuyTimes()
    {
        for (int i = 0; i < m_ShowDataList.Count; i++)
        {
            // Only entries present in m_BuyInfo are updated; the others keep their BuyInfo.
            if (m_BuyInfo.ContainsKey(m_ShowDataList[i].StoreID))
            {
                MsgData_stStoreItemInfo info = m_BuyInfo[m_ShowDataList[i].StoreID];
                m_ShowDataList[i].BuyInfo = info;
            }
        }

        m_DragParent.UpdateShowData(m_ShowDataList);
    }

    void OnRefresh(GameEvent ge, EventParameter paramter)
    {
        MsgData_sSendBuyStoreItem svr = paramter.msgParameter as MsgData_sSendBuyStoreItem;

        // Only result 0 updates counts and shows the reward.
        if (svr.result != 0)
            return;

        for (int i = 0; i < m_ShowDataList.Count; i++)
        {
            if (m_ShowDataList[i].StoreID == svr.mid)
            {
                // BuyInfo is the object stored in m_BuyInfo, so the increment updates both; for
                // example, 2 bought earlier plus a count of 3 gives 5. A first purchase creates
                // the entry in both places.
                if (m_ShowDataList[i].BuyInfo != null)
                    m_ShowDataList[i].BuyInfo.buytimestoday += (uint)svr.count;
                else
                {
                    MsgData_stStoreItemInfo stInfo = new MsgData_stStoreItemInfo();
                    stInfo.mid = svr.mid;
                    stInfo.buytimestoday = (uint)svr.count;
                    m_BuyInfo[svr.mid] = stInfo;

                    m_ShowDataList[i].BuyInfo = m_BuyInfo[svr.mid];
                }

                // Only the first matching entry is updated.
                break;
            }
        }

        m_DragParent.UpdateShowData(m_ShowDataList);

        // The reward tip shows the store row's item with the bought count.
        Configs.Store dbStore = Configs.CsvLoader.GetRecordStore(svr.mid);
        Configs.ItemDesc dbtmp = Configs.CsvLoader.GetRecordItemDesc(dbStore.itemid);
        List<MsgData_sAwardItem> awardItems = new List<MsgData_sAwardItem>();
        MsgData_sAwardItem awardItem = new MsgData_sAwardItem();
        awardItem.itemid = dbtmp.itemID;
        awardItem.itemcnt = svr.count;
        awardItems.Add(awardItem);
        cardItemID = 0;
        // A card chip purchase is remembered, so closing the tip opens that card's collection
        // panel.
        if (dbtmp.category == (int)ITEMTYPE.ITEMTYPE_CARDCHIP)
            cardItemID = awardItem.itemid;//卡牌类型
        GetItemTips.SetTipsItem(awardItems, "你获得了" + ItemCommonFunc.GetItemColorString(dbtmp.category, dbtmp.itemQuality) + dbtmp.itemName, OnTipsClose);
        //------------------统计----------------------
        for (int i=0; i < awardItems.Count; i++)
        {
            // Item ids 2 and 1 are reported as DE_YUANBAO and DE_GOLD, together with the role's
            // current balance.
            if (awardItems [i].itemid == 2)
            {
                DataAnalyser.instance.Coin_Get("商场购买", DataEvent.DE_YUANBAO, awardItems [i].itemcnt, 0f, MainRole.Instance.yuanbao);
            }
            else if (awardItems [i].itemid == 1)
            {
            
                DataAnalyser.instance.Coin_Get("商场购买", DataEvent.DE_GOLD, awardItems [i].itemcnt, 0f, MainRole.Instance.money);
            
            }
        }
        //-------------END-----------------
    }

    void OnTipsClose(GameObject go)
    {
        if (cardItemID > 0)
        {
            DialogCardCollect.showPanel(cardItemID);
        }
    }

    private void DelayShowTopBar()
    {
        m_CommonTopBar = MainPanelMgr.Instance.ShowDialog("CommonTopBar") as CommonTopBar;
    }

    public override void OnReturnPrePanel(bool hasEffect)
    {
        m_CommonTopBar.playLeaveAnimation();
        Invoke("DelayReturn", PanelMainUI.ANIM_TIME);
    }

    /// <summary>
    /// 当关闭界面 回调action
    /// </summary>
    /// <param name="action"></param>
    public void SetCallbackAction(Action action)
    {
        m_CallbackAction = action;
    }

    private void DelayReturn()
    {
        // The callback runs after the return and is then cleared, so it fires once per
        // SetCallbackAction.
        MainPanelMgr.Instance.ReturnPrePanel();

        if (m_CallbackAction != null)
        {
            m_CallbackAction();
        }

        m_CallbackAction = null;
    }

    public override string getPanelName()
    {
        return "兑换奖励";
    }
}
