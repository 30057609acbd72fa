/*
 * Expedition shop panel priced in the xiyubi currency. Start builds one GoodsItem per table row of
 * store type 2 that the player's level allows, ordered by the sort column from high to low,
 * indexes them by store id, then asks the server for today's buy counts; OnGetMallItemList and
 * OnRefresh update those counts and labels from server replies. Clicking an icon checks the daily
 * limit and buy level, then opens a purchase dialog whose callback checks currency and sends the
 * buy request. Event listeners exist only while the panel is enabled.
 */
using UnityEngine;
using RENNOTIA;
using System.Collections.Generic;
using Configs;

public class YuanZhengMallUI : PanelBase
{
    public override string getPanelName()
    {
        return "远征商店";
    }

    public UILabel m_LabelXiYuBi;
    public UIGrid m_Grid;
    /// <summary>
    /// Store id to on-screen item; only rows built in Start are present, so server entries for
    /// other ids are skipped.
    /// </summary>
    Dictionary<int, GoodsItem> m_ItemsMap;
    /// <summary>
    /// Item id of a card chip from the last purchase, or 0; read when the reward tip closes.
    /// </summary>
    int cardItemID;
    void Start()
    {
        m_LabelXiYuBi.text = MainRole.Instance.xiyubi.ToString();


        m_ItemsMap = new Dictionary<int, GoodsItem>();
        m_ItemsMap.Clear();
        CsvTable table = CsvMgr.Instance.loadFile("Store");

        // 按照表里的sort字段做排序 开始
        List<int> sortIndex = new List<int>();
        List<int> sortArray = new List<int>();

        for(int t = 0; t < table.mList.Count; t++) 
        {
            sortIndex.Add(t);
            sortArray.Add((table.mList[t] as Store).sort);
        }

        // Bubble sort, descending by sort, swapping sortIndex in step so each position still
        // points at its table row; e.g. sort values 1, 3, 2 give row order 1, 2, 0.
        for(int t = sortArray.Count; t > 0; t--) 
        {
            for(int s = 0; s < t - 1; s++) 
            {
                if(sortArray[s] < sortArray[s+1])
                {
                    int temp = sortArray[s];
                    sortArray[s] = sortArray[s+1];
                    sortArray[s+1] = temp;
                    												
                    temp = sortIndex[s];
                    sortIndex[s] = sortIndex[s+1];
                    sortIndex[s+1] = temp;
                }
            }
        }
		
        for(int i = 0; i < sortIndex.Count; i++)
        {
            // 按照表里的sort字段做排序 结束

            Store data = table.mList[sortIndex[i]] as Store;

            ItemDesc itemData = CsvLoader.GetRecordItemDesc(data.itemid);

            // Only store type 2 rows belong to this shop; rows above the player's level are not
            // shown.
            if (data.storetype != 2)
                continue;




            if (MainRole.Instance.level < data.level)
            {
                continue;
            }
            else
            {
                GameObject item = NGUITools.AddChild(m_Grid.gameObject, CoreEntry.gResLoader.Load("UI/Prefabs/Mall/GoodsItem") as GameObject);
                GoodsItem goodsItem = item.GetComponent<GoodsItem>();

                // 添加到向上索引的关系.
                item.name = data.id.ToString();
                // Dictionary.Add throws if two shown rows share an id.
                m_ItemsMap.Add(data.id, goodsItem);
                goodsItem.m_StoreId = data.id;
                goodsItem.m_MaxTimsPerDay = data.maxtimeperday;
                // Starts at 0; the real count arrives later through OnGetMallItemList.
                goodsItem.m_AlreadyBuyTimes = 0;
                // 从item填充商品信息
                string strColor = ItemCommonFunc.GetItemColorString(itemData.category, itemData.itemQuality);
                goodsItem.m_LabelName.text      = strColor + itemData.itemName;
                ItemCommonFunc.SetIconBySplitName(ref goodsItem.m_SpriteIcon, itemData.itemIcon);
                ItemCommonFunc.setQuartyByItemDataInfo(ref goodsItem.m_SpriteQuality, BagMgr.GetItemFromItemDescConfig(data.itemid), string.Empty);
                ItemCommonFunc.SetMoneyType(ref goodsItem.m_SpriteMoneyType, MoneyType.MT_XIYUBI);
                goodsItem.m_SpriteTag.gameObject.SetActive(false);
                goodsItem.m_LabelDesc.text      = itemData.description;
                goodsItem.m_LabelPrice.text     = data.reqItemCnt.ToString();
                goodsItem.m_IconClickCallback   = OnGoodsIconClick;
            }
        }
        // Sent after the grid exists so the reply can find its items; the listener is already
        // registered because OnEnable runs before Start.
        NetLogicGame.Instance.sendReqStoreList();
    }

    void OnGetMallItemList(GameEvent ge, EventParameter paramter)
    {
        MsgData_sSendStoreItemList msgData = paramter.msgParameter as MsgData_sSendStoreItemList;
        for (int i = 0; i < msgData.items.Count; i++)
        {
            int storeId = (int)(msgData.items[i].mid);
            if (m_ItemsMap.ContainsKey(storeId))
            {
                Store data = CsvLoader.GetRecordStore(storeId);
                // Below buylevel the label shows the unlock level instead of a count, and the
                // bought count keeps its previous value.
                if (MainRole.Instance.level >= data.buylevel)
                {
                    m_ItemsMap[storeId].m_AlreadyBuyTimes = (int)(msgData.items[i].buytimestoday);
                    // Remaining is daily max minus bought today, e.g. max 5 and 2 bought shows 3.
                    m_ItemsMap[storeId].m_LabelTimes.text = string.Format("今日可购买{0}次", (m_ItemsMap[storeId].m_MaxTimsPerDay - msgData.items[i].buytimestoday));
                }
                else
                {
                    m_ItemsMap[storeId].m_LabelTimes.text = data.buylevel + "级开放购买";
                }
            }
        }
    }

    void OnRefresh(GameEvent ge, EventParameter paramter)
    {
        MsgData_sSendBuyStoreItem msgBack = paramter.msgParameter as MsgData_sSendBuyStoreItem;
        // Any non-zero result leaves the panel untouched.
        if (msgBack.result != 0)
        {
            return;
        }
        if (!m_ItemsMap.ContainsKey(msgBack.mid))
        {
            return;
        }
        Store      data      = CsvLoader.GetRecordStore(msgBack.mid);
        ItemDesc   itemData  = CsvLoader.GetRecordItemDesc(data.itemid);
        if (MainRole.Instance.level >= data.buylevel)
        {
            // Counted locally by the amount just bought instead of waiting for a new list.
            m_ItemsMap[msgBack.mid].m_AlreadyBuyTimes += msgBack.count;
            m_ItemsMap[msgBack.mid].m_LabelTimes.text = string.Format("今日可购买{0}次", (m_ItemsMap[msgBack.mid].m_MaxTimsPerDay - m_ItemsMap[msgBack.mid].m_AlreadyBuyTimes));
        }
        else
        {
            m_ItemsMap[msgBack.mid].m_LabelTimes.text = data.buylevel + "级开放购买";
        }
        List<MsgData_sAwardItem> awardList = new List<MsgData_sAwardItem>();
        MsgData_sAwardItem awardItem = new MsgData_sAwardItem();
        awardItem.itemid = itemData.itemID;
        awardItem.itemcnt = (int)(msgBack.count);
        awardList.Add(awardItem);
        // Item ids 2 and 1 are reported to analytics as yuanbao and gold gains.
        if ( awardItem.itemid == 2 )
        {

            DataAnalyser.instance.Coin_Get("商场购买", DataEvent.DE_YUANBAO, awardItem.itemcnt, 0f, MainRole.Instance.yuanbao);
        }
        else if(awardItem.itemid == 1)
        {
            DataAnalyser.instance.Coin_Get("商场购买", DataEvent.DE_GOLD, awardItem.itemcnt, 0f,MainRole.Instance.money);
        }
        // Reset on each purchase so an earlier card chip does not reopen the card dialog.
        cardItemID = 0;
        if (itemData.category == (int)ITEMTYPE.ITEMTYPE_CARDCHIP) // 8是卡牌卡
        {
            cardItemID = awardItem.itemid;
        }

        GetItemTips.SetTipsItem(awardList, "你获得了" + ItemCommonFunc.GetItemColorString(itemData.category, itemData.itemQuality) + itemData.itemName, OnTipsClose);

    }



    void OnTipsClose(GameObject go)
    {
        if (cardItemID > 0)
        {
            // Opens the card collection view for the card chip just bought.
            DialogCardCollect.showPanel(cardItemID);
        }
    }

    void OnGoodsIconClick(int storeId)
    {
        GoodsItem goodsItem = m_ItemsMap[storeId];
        // A max of 0 or less is treated as unlimited and skips this check; e.g. max 3 with 3
        // bought leaves 0 and is refused.
        if ((goodsItem.m_MaxTimsPerDay > 0) && (goodsItem.m_MaxTimsPerDay - goodsItem.m_AlreadyBuyTimes) < 1)
        {
            Tips.SetTipsText("今日购买次数达到上限", "OnGoodsIconClick");
            return;
        }
        Store      data      = CsvLoader.GetRecordStore(storeId);
        ItemDesc   itemData  = CsvLoader.GetRecordItemDesc(data.itemid);
        if (MainRole.Instance.level < data.buylevel)
        {
            Tips.SetTipsText("未达到购买等级", "OnGoodsIconClick");
            return;
        }

        CommonPurchaseTips commonPurchase = (CommonPurchaseTips)MainPanelMgr.Instance.ShowDialog("CommonPurchaseTips", true);
        // 填充信息   
        ItemCommonFunc.SetIconBySplitName(ref commonPurchase.m_SpriteIcon, itemData.itemIcon);
        ItemCommonFunc.setQuartyByItemDesc(ref commonPurchase.m_SpriteQuality, itemData, string.Empty);
        commonPurchase.m_LabelName.text = itemData.itemName;
        commonPurchase.m_LabelNumber.text = BagMgr.Instance.GetItemCountByItemID(data.itemid).ToString();
        commonPurchase.m_LabelDetail.text = itemData.description;
        ItemCommonFunc.SetMoneyType(ref commonPurchase.m_SpriteMoneyType, MoneyType.MT_XIYUBI);
        commonPurchase.m_GoodsPrice = data.reqItemCnt;
        if (goodsItem.m_MaxTimsPerDay > 0)
        {
            // The dialog's quantity is capped at what is left today, or 999 when unlimited.
            commonPurchase.m_MaxBuyNum = goodsItem.m_MaxTimsPerDay - goodsItem.m_AlreadyBuyTimes;
        }
        else
        {
            commonPurchase.m_MaxBuyNum = 999;
        }
        commonPurchase.m_GoodsId = storeId;
        commonPurchase.UpdateNumAndMoney();
        commonPurchase.m_BuyCallback = OnBuyCallback;
    }

    public void OnBuyCallback(int storeId, int num, int price)
    {
        Store mData = CsvLoader.GetRecordStore(storeId);
        // Only the price from the dialog is checked against xiyubi before the buy request goes
        // out.
        if (MainRole.Instance.xiyubi < price)
        {
            Tips.SetTipsText("西域币不足", "OnBuyCallback");
        }
        else
        {
            NetLogicGame.Instance.sendReqBuyStoreItem(storeId, num);
        }
    }
    void OnEnable()
    {
        // The top bar appears after a 0.1 second delay; m_CommonTopBar stays null until then.
        Invoke("DelayShowTopBar", 0.1f);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_STORE_ITEMLIST, OnGetMallItemList);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_STORE_BUYITEM, OnRefresh);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_MAINROLE_PROPERTY, onMainRolePropertyChange);
    }

    void OnDisable()
    {
        // Removing the same three listeners keeps a hidden panel from reacting to store or
        // property events.
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_STORE_ITEMLIST, OnGetMallItemList);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_STORE_BUYITEM, OnRefresh);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_MAINROLE_PROPERTY, onMainRolePropertyChange);
    }
    
    public void onMainRolePropertyChange(GameEvent ge, EventParameter parameter)
    {
        m_LabelXiYuBi.text = MainRole.Instance.xiyubi.ToString();
    }

    public override void OnReturnPrePanel(bool hasEffect)
    {
        // Uses the top bar set by DelayShowTopBar, then returns to YuanZhengUI once the leave
        // animation time has passed.
        m_CommonTopBar.playLeaveAnimation();
        Invoke("DelayReturn", PanelMainUI.ANIM_TIME);
    }

    void DelayReturn()
    {
        PanelMgr.ShowPanel("YuanZhengUI");
    }

    CommonTopBar m_CommonTopBar;
    void DelayShowTopBar()
    {
        m_CommonTopBar = (CommonTopBar)MainPanelMgr.Instance.ShowDialog("CommonTopBar", true);
    }
}
