/*
 * Builds a store panel. On enable it takes the Store CSV rows of the static m_StoreType that the
 * player's level allows, sorts them, hands them to m_DragParent for display and asks the server
 * for today's purchase counts. The server's replies arrive as events: the item list fills each
 * entry's BuyInfo, and a buy result raises the matching count, shows a gain tip and logs currency
 * gains. The currency label shows a MainRole field read by reflection, chosen by the reqtype of
 * the store's rows. Listeners are added in OnEnable and removed in OnDisable, so events reach the
 * panel only while it is active.
 */
using UnityEngine;
using RENNOTIA;
using System.Collections.Generic;
using System;

public class CommonMallUI : PanelBase
{
    /// <summary>
    /// Shared by all instances; OnEnable reads it to decide which Store rows belong to this panel.
    /// </summary>
    public static int m_StoreType = 1;
    public DragParent m_DragParent;
    public UILabel m_LabelMoney;
    public UISprite m_SpriteMoneyIcon;
    /// <summary>
    /// Index into the four parallel arrays below, taken from Store.reqtype, so it must stay within
    /// 0..7, the length of those arrays.
    /// </summary>
    private int m_MoneyType;    

    /// <summary>
    /// The four arrays follow the order of the MoneyType enum: m_PropStr names the MainRole field
    /// holding the balance and m_IdMap gives the item id shown in the money icon's tip; indices 2
    /// and 6 read the same field and item id.
    /// </summary>
    private string[] m_MoneyNameStr = new string[] { "元宝", "西域币", "声望", "斩将币", "荣誉", "军团币", "声望","功勋" };
    private string[] m_MoneyTypeIconStr = new string[] { "jb_icon", "Prop_xiyubi", "JJC_lp_icon", "Prop_lingqi", "rongyu", "Prop_gongxun", "Prop_shengwang","jxrank"};
    private string[] m_PropStr = new string[] { "yuanbao", "xiyubi", "skyladderFame", "xuezhanbi", "gongchengbi", "juntuanbi", "skyladderFame","gongxun" };
    private int[] m_IdMap = new int[] { 2, 6337, 15, 6384, 6385, 6386, 15, 6655 };
    List<GoodsItem.GoodItemData> m_ShowDataList = new List<GoodsItem.GoodItemData>();
    List<Configs.Store> m_StoreList = new List<Configs.Store>();
    int cardItemID;
    CommonTopBar m_CommonTopBar;

    /// <summary>
    /// Names for the m_MoneyType indices used by the arrays above.
    /// </summary>
    enum MoneyType
    {
        MT_YUANBAO = 0,
        MT_XIYUBI,
        MT_SHENGWANG,
        MT_XUEZHANBI,
        MT_GONGCHENGBI,
        MT_JUNTUANBI,
        MT_JJC_SHENGWANG,
        MT_GONGXUN,

    }


    void Start()
    {
        // Pressing the money icon shows the tip for the item id that OnEnable writes into the
        // icon's object name.
        UIEventListener.Get(m_SpriteMoneyIcon.gameObject).onPress = OnItemPress;
    }
    
    void OnItemPress(GameObject obj, bool state)
    {
        // The object name holds the m_IdMap value written in OnEnable, so the tip shows the item
        // for the current currency.
        int id = int.Parse(obj.name);
        if (state)
        {
            ItemTips comp = (ItemTips)MainPanelMgr.Instance.ShowDialog("ItemTips");
            Vector3 tipPos = obj.transform.position;
            tipPos = new Vector3(tipPos.x, obj.transform.position.y + 10, obj.transform.position.z);
            comp.SetDetail(obj.transform.position, id);
        }
        else
        {
            MainPanelMgr.Instance.HideDialog("ItemTips");
        }
    }
    void OnDisable()
    {
        RENNOTIA.CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_STORE_ITEMLIST, OnGetMallItemList);
        RENNOTIA.CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_STORE_BUYITEM, OnRefresh);
        RENNOTIA.CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_MAINROLE_PROPERTY, onMainRolePropertyChange);
    }

    private void onMainRolePropertyChange(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter paramter)
    {
        // GetField finds only public fields and the unboxing cast needs an int, so the named
        // MainRole field must be a public int; e.g. m_MoneyType 0 reads the field named yuanbao.
        int nValue = (int)MainRole.Instance.GetType().GetField(m_PropStr[m_MoneyType]).GetValue(MainRole.Instance);
        m_LabelMoney.text = nValue.ToString();
        
    }

    void OnEnable()
    {
        // m_CommonTopBar stays null until this delayed call runs, 0.1 s after enabling, and
        // OnReturnPrePanel uses it.
        Invoke("DelayShowTopBar", 0.1f);
        RENNOTIA.CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_STORE_ITEMLIST, OnGetMallItemList);
        RENNOTIA.CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_STORE_BUYITEM, OnRefresh);
        RENNOTIA.CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_MAINROLE_PROPERTY, onMainRolePropertyChange);
        // Both lists are rebuilt on every enable, so entries and BuyInfo from an earlier opening
        // are dropped.
        m_ShowDataList.Clear();
        m_StoreList.Clear();
        Configs.Store data = null;
        CsvTable csv = CsvMgr.Instance.loadFile("Store");
        for (int i = 0; i < csv.mList.Count; i++)
        {
            data = csv.mList[i] as Configs.Store;
            // m_MoneyType is taken from each row of this store before the level check, so the last
            // such row sets the currency even if it is level-locked.
            if (data.storetype != m_StoreType)
            {
                continue;
            }
            m_MoneyType = data.reqtype;
            // Rows needing a higher level than the player are hidden, e.g. a level 30 row when the
            // player is level 25.
            if (data.level > MainRole.Instance.level)
            {
                continue;
            }
            m_StoreList.Add(data);
        }
        // Descending by sort, so a row with sort 9 is shown before one with sort 3.
        m_StoreList.Sort((x, y) =>
        {
            return y.sort.CompareTo(x.sort);
        });

        m_SpriteMoneyIcon.spriteName = m_MoneyTypeIconStr[m_MoneyType];
        m_SpriteMoneyIcon.gameObject.name = m_IdMap[m_MoneyType].ToString();

        int nValue = (int)MainRole.Instance.GetType().GetField(m_PropStr[m_MoneyType]).GetValue(MainRole.Instance);
        m_LabelMoney.text = nValue.ToString();


        // BuyInfo starts null, meaning no purchase count is known yet; OnGetMallItemList and
        // OnRefresh fill it.
        for (int i = 0; i < m_StoreList.Count; i++)
        {
            GoodsItem.GoodItemData item = new GoodsItem.GoodItemData();
            item.StoreID = m_StoreList[i].id;
            item.BuyInfo = null;
            m_ShowDataList.Add(item);
        }

        GameObject prefab = (GameObject)CoreEntry.gResLoader.Load("UI/Prefabs/Mall/GoodsItem");
        // The same m_ShowDataList object is later passed to UpdateShowData whenever purchase
        // counts change.
        m_DragParent.Init<GoodsItem.GoodItemData>(prefab, 10, m_ShowDataList, 444, 178);
        // The reply arrives as GE_MSG_STORE_ITEMLIST and is handled by OnGetMallItemList.
        NetLogicGame.Instance.sendReqStoreList();

    }

    /// <summary>
    /// Copies mid and buytimestoday from each server entry onto the shown entry with the same
    /// StoreID, stopping at the first match; server entries for rows not on show, such as
    /// level-locked ones, find no match and are ignored.
    /// </summary>
    void OnGetMallItemList(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter paramter)
    {
        MsgData_sSendStoreItemList msg = paramter.msgParameter as MsgData_sSendStoreItemList;
        for (int i = 0; i < msg.count; i++)
        {
            for (int j = 0; j < m_ShowDataList.Count; j++)
            {
                if (msg.items[i].mid == m_ShowDataList[j].StoreID)
                {
                    MsgData_stStoreItemInfo Info = new MsgData_stStoreItemInfo();
                    Info.mid = msg.items[i].mid;
                    Info.buytimestoday = msg.items[i].buytimestoday;
                    m_ShowDataList[j].BuyInfo = Info;
                    break;
                }
            }
        }
        m_DragParent.UpdateShowData<GoodsItem.GoodItemData>(m_ShowDataList);
    }

    /// <summary>
    /// A non-zero result leaves everything unchanged. On success the bought count is added to
    /// today's count, creating BuyInfo if the list reply had none; e.g. 2 bought earlier plus a
    /// count of 3 gives 5.
    /// </summary>
    void OnRefresh(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter paramter)
    {
        MsgData_sSendBuyStoreItem msg = paramter.msgParameter as MsgData_sSendBuyStoreItem;
        if (msg.result != 0)
        {
            return;
        }
        for (int i = 0; i < m_ShowDataList.Count; i++)
        {
            if (m_ShowDataList[i].StoreID == msg.mid)
            {
                if (m_ShowDataList[i].BuyInfo != null)
                {
                    m_ShowDataList[i].BuyInfo.buytimestoday += (UInt32)msg.count;
                }
                else
                {
                    MsgData_stStoreItemInfo Info = new MsgData_stStoreItemInfo();
                    Info.mid = msg.mid;
                    Info.buytimestoday = (UInt32)msg.count;
                    m_ShowDataList[i].BuyInfo = Info;
                }
                break;
            }
        }
        m_DragParent.UpdateShowData<GoodsItem.GoodItemData>(m_ShowDataList);
        // The store row gives the item id, whose description supplies the name, category and
        // quality used in the tip text.
        Configs.Store record = Configs.CsvLoader.GetRecordStore(msg.mid);
        Configs.ItemDesc itemDesc = Configs.CsvLoader.GetRecordItemDesc(record.itemid);
        List<MsgData_sAwardItem> list = new List<MsgData_sAwardItem>();


        MsgData_sAwardItem item = new MsgData_sAwardItem();
        item.itemid = itemDesc.itemID;
        item.itemcnt = msg.count;
        list.Add(item);
        // Reset on every purchase, so only an appearance item from this purchase opens the card
        // panel when the tip closes.
        cardItemID = 0;
        if (itemDesc.category == TableCommon.eItemCategory.ITEM_APPEARANCE)
        {
            cardItemID = item.itemid;
        }

        GetItemTips.SetTipsItem(list, "你获得了" + ItemCommonFunc.GetItemColorString(itemDesc.category, itemDesc.itemQuality) + itemDesc.itemName, OnTipsClose);

        /* 日志  */
        if(item.itemid == 2)
        {
            // Item id 2 is logged as a yuanbao gain and item id 1 as a gold gain, each with the
            // player's current balance.
            DataAnalyser.instance.Coin_Get("商场购买", DataEvent.DE_YUANBAO, item.itemcnt, 0, MainRole.Instance.yuanbao);
        }
        else if(item.itemid == 1)
        {
            DataAnalyser.instance.Coin_Get("商场购买", DataEvent.DE_GOLD, item.itemcnt, 0, MainRole.Instance.money);
        }
    }

    /// <summary>
    /// Closing the gain tip opens the card collection panel only when the last purchase was an
    /// appearance item.
    /// </summary>
    void OnTipsClose(GameObject go)
    {
        if (cardItemID > 0)
        {
            DialogCardCollect.showPanel(cardItemID);
        }
    }

    public override string getPanelName()
    {
        CsvTable csv = CsvMgr.Instance.loadFile("Store");
        for (int i = 0; i < csv.Count; i++)
        {

        }
        return "兑换奖励";
    }

    void DelayShowTopBar()
    {
        m_CommonTopBar = (CommonTopBar)MainPanelMgr.Instance.ShowDialog("CommonTopBar");
    }
    /// <summary>
    /// Plays the top bar's leave animation and returns to the previous panel after
    /// PanelMainUI.ANIM_TIME.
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
    void showGuildPanle()
    {
        MainPanelMgr.Instance.ShowPanel("GuildPanel", true);
    }
}
