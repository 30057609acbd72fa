/*
 * Runs a refining screen with four modes, held in the static mLianHuaType: EN_BINGSHU, EN_CARD,
 * EN_CARDCHIP_CONVERT and EN_BINGSHU_COMPOUND, the last two handled by child components that are
 * only shown or hidden here. In the first two modes, clicking an empty slot of mBsIcons or
 * mCardIcons opens RefineSelectPanel. InitData fills a table with candidates whose clicks reach
 * OnItemClick, which places the chosen index in slot 0, and UpgradeItemInfo redraws the centre
 * widget and the yuanbao cost. OnLianHuaBtn checks the cost and bag space and sends the request.
 * The reply arrives through event listeners added in Show and removed in Hide, which show the
 * rewards and clear the slots through ResetIcon.
 */
using System.Collections.Generic;
using UnityEngine;
using Configs;
using RENNOTIA;

public class BSLianHuaPanel : PanelBase
{
    public enum LianHuaType
    {
        EN_BINGSHU = 0,//兵书炼化
        EN_CARD = 1,//武将炼化
        EN_CARDCHIP_CONVERT = 2,//武将碎片置换
        EN_BINGSHU_COMPOUND=3 //兵书合成
    }

    /// <summary>
    /// A slot is treated as empty when its index is 0. Most of the logic reads only slot 0.
    /// </summary>
    public BSCompoundIcon[] mBsIcons;//兵书合成列表。  mBsIcons[index]是可以点击放入宝物到炼化框
    public BSCompoundIcon[] mCardIcons;//将卡列表。        mCardIcons[index]是可以点击放入宝物到炼化框
    public GameObject mCirleEffect;//中间转圈炼化界面
    public UILabel mLabelLianHua;//是炼化武将，还是炼化兵书
    public UILabel mYuanbao;//炼化需要的元宝
    public BSItemInfo mItem;//这个是中部兵书框
    public BSItemInfo mCardItem;//中部武将框
    CommonTopBar m_CommonTopBar;
    public UIToggle[] mToggles;//兵书炼化，武将炼化toggle
    public GameObject mBsContain;//兵书Contain
    public GameObject mCardContain;//武将Contain
    public GameObject noCardDescContain;//未选中武将的描述
    public GameObject mSpriteNoSelCardDesc;//对应mLianHuaType == 1  武将之星界面显示  未选中武将描述
    public GameObject bgContaion;//血战炼化界面显示，碎片置换隐藏
    public LianHuaCardChipConvert mCardChipConvert;//武将碎片置换
    public BingshuCompound mBingshuCompound;//新追加开的兵书合成
    /// <summary>
    /// Static, so the chosen mode outlives this instance and is the mode shown the next time the
    /// panel opens. It defaults to EN_BINGSHU.
    /// </summary>
    public static int mLianHuaType = (int)LianHuaType.EN_BINGSHU;//默认是宝物炼化
    /// <summary>
    /// A pool of list entries reused by InitData in both modes: entry i shows the i-th candidate,
    /// and entries beyond the current count are hidden rather than destroyed.
    /// </summary>
    List<BSCompoundItem> mCacheItem = new List<BSCompoundItem>();
    /// <summary>
    /// Called through Invoke about 0.1 seconds after OnEnableShow, so m_CommonTopBar is assigned
    /// only after that delay.
    /// </summary>
    private void DelayShowTopBar()
    {
        m_CommonTopBar = (CommonTopBar)MainPanelMgr.Instance.ShowDialog("CommonTopBar", true);
        GuidDataMgr.SendMsgToGuideMgr("BSLianHuaPanel");
    }
    public override void OnReturnPrePanel(bool hasEffect)
    {
        OnBack();
    }
    public void OnBack()
    {
        // The top bar is hidden before the panel navigates back; when there is no previous panel,
        // the main UI is shown instead.
        m_CommonTopBar.Hide(true);
        if (!MainPanelMgr.Instance.ReturnPrePanel())
        {
            MainPanelMgr.Instance.ShowPanel("PanelMainUI", true);
        }
    }
    public override string getPanelName()
    {
        return "炼化";
    }
    void Awake()
    {
        // The compound component is found by name in the hierarchy rather than assigned, because
        // SwitchLianHuaType and ShowInfo need it.
        mBingshuCompound = FindComponentDeepSearch<BingshuCompound>("BingshuCompound");
        for (int i = 0; i < mBsIcons.Length; i++)
        {
            BSCompoundIcon icon = mBsIcons[i];
            UIEventListener.Get(icon.gameObject).onClick = OnBsIconClick;
        }
        for (int i = 0; i < mCardIcons.Length; i++)
        {
            BSCompoundIcon icon = mCardIcons[i];
            UIEventListener.Get(icon.gameObject).onClick = OnCardIconClick;
        }
    }

    public void OnToggleChange(GameObject obj)
    {
        int index = 0;
        // Toggle objects encode their mode in the first character of their name, so a toggle named
        // "1…" selects EN_CARD. A name that does not start with a digit leaves the mode unchanged.
        if (!int.TryParse(obj.name[0].ToString(), out index))
        {
            return;
        }
        mLianHuaType = index;
        // Changing the mode empties every slot first. ResetIcon itself calls ShowInfo, so the view
        // is redrawn for the new mode twice.
        ResetIcon();
        ShowInfo();
    }
    /// <summary>
    /// Makes Show and Hide register and remove the event listeners only once per visible period,
    /// even when either is called repeatedly.
    /// </summary>
    bool IsShow = false;
    void OnEnableShow()
    {
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_BINGSHU_LIANHUA, OnEventBingshuLianHua);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_CARD_LIANHUA, OnEventCardLianHua);
        CommonTools.SetRenderActive(mCirleEffect.transform, true);
        // The top bar and the guide notification are delayed rather than done here.
        Invoke("DelayShowTopBar", 0.1f);
        ShowInfo();
        ResetIcon();
    }
    void OnDisableShow()
    {
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_BINGSHU_LIANHUA, OnEventBingshuLianHua);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_CARD_LIANHUA, OnEventCardLianHua);
    }

    void SwitchLianHuaType()
    {
        CommonTools.SetRenderActive(mBsContain.transform, mLianHuaType == (int)LianHuaType.EN_BINGSHU);
        CommonTools.SetRenderActive(mCardContain.transform, mLianHuaType == (int)LianHuaType.EN_CARD);
        CommonTools.SetRenderActive(mSpriteNoSelCardDesc.transform, mLianHuaType == (int)LianHuaType.EN_CARD);
        CommonTools.SetRenderActive(mCardChipConvert.transform, mLianHuaType == (int)LianHuaType.EN_CARDCHIP_CONVERT);
        mBingshuCompound.gameObject.SetActive(mLianHuaType == (int)(LianHuaType.EN_BINGSHU_COMPOUND));
        // The spinning centre effect and the background belong only to the two refining modes, and
        // are hidden for fragment exchange and compound.
        CommonTools.SetRenderActive(mCirleEffect.transform, mLianHuaType == (int)LianHuaType.EN_BINGSHU || mLianHuaType == (int)LianHuaType.EN_CARD);
        CommonTools.SetRenderActive(bgContaion.transform, mLianHuaType == (int)LianHuaType.EN_BINGSHU || mLianHuaType == (int)LianHuaType.EN_CARD);
    }
    void ShowInfo()
    {
        SwitchLianHuaType();
        if (mLianHuaType == (int)LianHuaType.EN_BINGSHU)
        {
            mLabelLianHua.text = "炼化";
            // The cost label is reset to "0" here; UpgradeItemInfo replaces it with the real cost
            // once a slot holds something.
            mYuanbao.text = "0"; //USED_LANGUAGE
            UpgradeItemInfo();
        }
        else if (mLianHuaType == (int)LianHuaType.EN_CARD)
        {
            mLabelLianHua.text = "重生";
            mYuanbao.text = "0"; //USED_LANGUAGE
            UpgradeItemInfo();
        }
        else if (mLianHuaType == (int)LianHuaType.EN_CARDCHIP_CONVERT)
        {
            CommonTools.SetRenderActive(mCardChipConvert.gameObject.transform, true);
        }
        else if (mLianHuaType == (int)LianHuaType.EN_BINGSHU_COMPOUND)
        {
            mBingshuCompound.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// 处理网络消息
    /// </summary>
    /// <param name="ge"></param>
    /// <param name="paramter"></param>
    public void OnEventBingshuLianHua(GameEvent ge, EventParameter paramter)
    {
        // Ends the waiting state started by the CONNECT_START event that OnLianHuaBtn raises when
        // it sends the request.
        CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_UI_PANEL_CONNECT_SUCCESS, null);
        BSCompoundIcon icon = mBsIcons[0];
        // The consumed item is read from slot 0 before ResetIcon calls SetItem(0) on every slot,
        // because the reward adjustment below still needs its ItemID.
        ItemDataInfo item = BagMgr.Instance.GetItemByIndex(icon.index);
        ResetIcon();   
        MsgData_sPetBingshuLianhua rsp = paramter.msgParameter as MsgData_sPetBingshuLianhua;
        MsgData_sUseItemResult rslt = new MsgData_sUseItemResult();
        rslt.items = new List<MsgData_sAwardItem>();
        MsgData_sAwardItem itemTips = null;
        bool flag = false;
        for (int i = 0; i < rsp.items.Count; i++)
        {
            itemTips = rsp.items[i];
            MsgData_sAwardItem tmp = new MsgData_sAwardItem();
            if (item != null && item.ItemID == itemTips.itemid)
            {
                // A reward matching the consumed item's ItemID is shown with one extra, so 2
                // returned copies appear as 3.
                tmp.itemcnt = itemTips.itemcnt + 1;//所见消耗的宝物+1等于总数，举例：古络合成一个闪耀古络  消耗的那个作为总数在这里需要加 +1
                flag = true;
            }
            else
            {
                tmp.itemcnt = itemTips.itemcnt;
            }
            tmp.itemid = itemTips.itemid;
            rslt.items.Add(tmp);
        }
        // When no reward matched the consumed item but one was placed, a single copy of it is
        // added to the list so the tip still shows it.
        if (!flag && item != null)  //特殊情况  单个古络合成，收到返回的是炼化的耗材，不是最终的奖励
        {
            MsgData_sAwardItem tips = new MsgData_sAwardItem();
            tips.itemid = item.ItemID;
            tips.itemcnt = 1;
            rslt.items.Add(tips);
        }
        GetItemTips.SetTipsItem(rslt.items, "恭喜主公,获得物品");
        CommonTools.SetRenderActive(mItem.gameObject.transform, false);
        // Rewards with item id 2 are reported as yuanbao and those with id 1 as gold, each with
        // the current balance; other ids are not reported.
        for (int i = 0; i < rslt.items.Count; i++)
        {
            if (rslt.items[i].itemid == 2)
            {
                DataAnalyser.instance.Coin_Get("宝物炼化", DataEvent.DE_YUANBAO, rslt.items[i].itemcnt, 0, MainRole.Instance.yuanbao);
            }
            else if (rslt.items[i].itemid == 1)
            {
                DataAnalyser.instance.Coin_Get("宝物炼化", DataEvent.DE_GOLD, rslt.items[i].itemcnt, 0, MainRole.Instance.money);
            }

        }
    }

    /// <summary>
    /// 武将炼化
    /// </summary>
    /// <param name="ge"></param>
    /// <param name="paramter"></param>
    public void OnEventCardLianHua(GameEvent ge, EventParameter paramter)
    {
        CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_UI_PANEL_CONNECT_SUCCESS, null);
        MsgData_sPetLianhua rsp = paramter.msgParameter as MsgData_sPetLianhua;
        // Result 0 is success; any other result only logs, and the slots and effect stay as they
        // were.
        if (rsp.result == 0)//成功
        {
            PlayerAttr data = null;
            // The slot's index holds the card's server ID, narrowed back to int for the lookup.
            data = CardMgr.Instance.getCardByUID((int)mCardIcons[0].index);
            LianHuaItemTips ui = MainPanelMgr.Instance.ShowDialog("LianHuaItemTips") as LianHuaItemTips;
            if (data != null)
            {
                // The card is reset before both the reward dialog and the centre widget redraw it,
                // so both show its post-rebirth state.
                data.reset();
                if (ui.mCardAwardItem != null)
                {
                    ui.mCardAwardItem.SetCardItem(data);
                }
                if (mCardItem != null)
                {
                    mCardItem.SetCardItem(data);
                }
            }
            ui.ShowGetItems(rsp.items);

            // The dialog gets a reference to this panel before OnEnableShow runs on it.
            ui.m_lianhuaPanel = this;
            ui.OnEnableShow();

            mCirleEffect.gameObject.SetActive(false);
            ResetIcon();
        }
        else
        {
            LogMgr.UnityLog("炼化失败!!");
        }
    }

	/// <summary>
	/// 宝物图标点击事件
	/// </summary>
	/// <param name="obj"></param>
	public void OnBsIconClick(GameObject obj)//obj是指定的哪个icon，默认工作在mBsIcons【0】上
    {
        BSCompoundIcon icon = obj.GetComponent<BSCompoundIcon>();
        // Clicking an empty slot opens the selection dialog, but only when at least one item
        // qualifies; clicking a filled slot empties it and redraws the centre.
        if (icon.index == 0)
        {
            if (GetCanComposeBingshu().Count == 0)
            {
                Tips.SetTipsText("没有可炼化的宝物", "OnIconClick");
                return;
            }

            RefineSelectPanel ui = (RefineSelectPanel)MainPanelMgr.Instance.ShowDialog("RefineSelectPanel");
            ui.mLianHuaPanel = this;
            ui.OnEnableShow();
            return;
        }
        else
        {
            icon.SetItem(0);
        }
        UpgradeItemInfo();
    }

	/// <summary>
	/// 武将图标点击事件
	/// </summary>
	/// <param name="obj"></param>
	public void OnCardIconClick(GameObject obj)
    {
        BSCompoundIcon icon = obj.GetComponent<BSCompoundIcon>();
        // Same flow as OnBsIconClick, with GetCanLianHuaCard deciding whether any card can be
        // chosen.
        if (icon.index == 0)
        {
            if (GetCanLianHuaCard().Count == 0)
            {
                Tips.SetTipsText("没有可重生的武将", "OnIconClick");//USED_LANGUAGE
                return;
            }
            RefineSelectPanel ui = (RefineSelectPanel)MainPanelMgr.Instance.ShowDialog("RefineSelectPanel");
            ui.mLianHuaPanel = this;
            ui.OnEnableShow();
            return;
        }
        else
        {
            icon.SetItem(0);
        }
        UpgradeItemInfo();
    }
	/// <summary>
	/// 按下宝物炼化按键事件
	/// </summary>
    public void OnLianHuaBtn()
    {
        // Checks run in this order: empty slot, missing item, not enough yuanbao (opens the
        // recharge dialog), full bag. Only if all pass is the spend logged and the request sent.
        if (mLianHuaType == (int)LianHuaType.EN_BINGSHU)
        {
            BSCompoundIcon icon = mBsIcons[0];
            if (icon.index == 0)
            {
                return;
            }
            ItemDataInfo item = BagMgr.Instance.GetItemByIndex(icon.index);
            if (item == null)
            {
                Tips.SetTipsText("请放入炼化的宝物", "EN_BINGSHU");
                return;
            }
            GlobalConfigure globalConfigure = CsvMgr.GetGlobalConfig();
            // The cost table is indexed by quality minus one, so a quality 3 item costs
            // lianhuaYuanbao[2]. The same lookup drives the label in UpgradeItemInfo.
            if (globalConfigure.lianhuaYuanbao[item.ItemQuality - 1] > MainRole.Instance.yuanbao)
            {
                TipsBuyMgr.Inistance.preGoChongzhiDialog();//炼化兵书元宝不足跳到充值界面
                return;
            }
            if (ItemCommonFunc.IsFullBag())
            {
                ItemCommonFunc.FullBagTips();
                return;
            }
            // The spend is logged with the balance it should leave, before the request is sent and
            // without waiting for the reply.
            DataAnalyser.instance.Coin_Use("宝物炼化消耗", DataEvent.DE_YUANBAO, globalConfigure.lianhuaYuanbao[item.ItemQuality - 1], MainRole.Instance.yuanbao - globalConfigure.lianhuaYuanbao[item.ItemQuality - 1]);
            NetLogicGame.Instance.sendPetBingshuLianhua((byte)item.ItemEquipAttr.mRoleID, icon.index);
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_UI_PANEL_CONNECT_START, null);
        }
        else if (mLianHuaType == (int)LianHuaType.EN_CARD)
        {
            BSCompoundIcon icon = mCardIcons[0];
            if (icon.index == 0)
            {
                Tips.SetTipsText("请放入重生的武将", "EN_CARD");//USED_LANGUAGE
                return;
            }
            BaseAttr attr = CardMgr.Instance.getCardByUID((int)mCardIcons[0].index);
            // The rebirth cost comes from the CardRecast record for the card's level; with no
            // record for that level the click does nothing.
            CardRecast cardRecast = CsvLoader.GetRecordCardRecast(attr.Level);
            if (cardRecast == null)
            {
                return;
            }
            if (cardRecast.yuanbao > MainRole.Instance.yuanbao)
            {
                TipsBuyMgr.Inistance.preGoChongzhiDialog();
                return;
            }
            if (ItemCommonFunc.IsFullBag())
            {
                ItemCommonFunc.FullBagTips();
                return;
            }
            DataAnalyser.instance.Coin_Use("武将炼化消耗", DataEvent.DE_YUANBAO, cardRecast.yuanbao, MainRole.Instance.yuanbao - cardRecast.yuanbao);
            // The request carries the card's server ID, narrowed to a byte.
            NetLogicGame.Instance.sendPetLianhua((byte)attr.ServerID);
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_UI_PANEL_CONNECT_START, null);
            LogMgr.UnityLog(icon.index.ToString());
        }
    }

    /// <summary>
    /// Empties every slot in both arrays, hides both centre widgets, then calls ShowInfo, which
    /// redraws for the current mode and resets the cost label.
    /// </summary>
    public void ResetIcon()
    {
        for (int i = 0; i < mBsIcons.Length; i++)
        {
            BSCompoundIcon icon = mBsIcons[i];
            icon.SetItem(0);
        }
        for (int i = 0; i < mCardIcons.Length; i++)
        {
            BSCompoundIcon icon = mCardIcons[i];
            icon.SetItem(0);
        }
        CommonTools.SetRenderActive(mItem.gameObject.transform, false);
        CommonTools.SetRenderActive(mCardItem.gameObject.transform, false);
        ShowInfo();
    }
	/// <summary>
	/// 设置选中状态已经上次拖拽回来的东东
	/// </summary>
	/// <param name="index">改变选中后准备的点击下标</param>
	public void ChangeIcon(ulong index)//从左侧的框里拉进中间的框
    {
        // Only the first slot holding the given index is emptied; other modes are ignored.
        if (mLianHuaType == (int)LianHuaType.EN_BINGSHU)
        {
            for (int i = 0; i < mBsIcons.Length; i++)
            {
                BSCompoundIcon icon = mBsIcons[i];
                if (icon.index == index)
                {
                    icon.SetItem(0);
                    return;
                }
            }
        }
        else if (mLianHuaType == (int)LianHuaType.EN_CARD)
        {
            for (int i = 0; i < mCardIcons.Length; i++)
            {
                BSCompoundIcon icon = mCardIcons[i];
                if (icon.index == index)
                {
                    icon.SetItem(0);
                    return;
                }
            }
        }
    }
	/// <summary>
	/// 添加宝物或者武将的
	/// </summary>
	/// <param name="index"></param>
	/// <returns></returns>
	public bool AddIcon(ulong index)
    {
        // The placement goes into the first empty slot. It returns false when every slot is
        // filled, or when the mode is neither EN_BINGSHU nor EN_CARD.
        if (mLianHuaType == (int)LianHuaType.EN_BINGSHU)
        {
            for (int i = 0; i < mBsIcons.Length; i++)
            {
                BSCompoundIcon icon = mBsIcons[i];
                if (icon.index == 0)
                {
                    icon.SetItem(index);
                    return true;
                }
            }
        }
        else if (mLianHuaType == (int)LianHuaType.EN_CARD)
        {
            for (int i = 0; i < mCardIcons.Length; i++)
            {
                BSCompoundIcon icon = mCardIcons[i];
                if (icon.index == 0)
                {
                    // Card slots are filled by hand rather than through SetItem: the slot records
                    // the server ID, and its quality sprite and head icon are drawn from the
                    // card's record.
                    icon.index = index;
                    mCardIcons[i].index = index;

                    BaseAttr attr = CardMgr.Instance.getCardByUID((int)index);
                    CreatureDisplayDesc cdd = CsvLoader.GetRecordCreatureDisplayDesc(attr.CardRecord.creatureID);
                    CommonTools.SetRenderActive(icon.mQuality.gameObject.transform, true);
                    icon.mQuality.spriteName = attr.StarLevelView.ToString();
                    if (icon.mIcon != null)
                    {
                        ItemCommonFunc.SetIconBySplitName(ref icon.mIcon, cdd.headIcon);
                    }
                    return true;
                }
            }
        }
        return false;
    }

	/// <summary>
	/// 是否已经满了
	/// </summary>
	/// <returns></returns>
	public bool IsFullIcon()
    {
        // The slots count as full when none has index 0. In EN_CARDCHIP_CONVERT and
        // EN_BINGSHU_COMPOUND no loop runs, so the result is true.
        if (mLianHuaType == (int)LianHuaType.EN_BINGSHU)
        {
            for (int i = 0; i < mBsIcons.Length; i++)
            {
                BSCompoundIcon icon = mBsIcons[i];
                if (icon.index == 0)
                {
                    return false;
                }
            }
        }
        else if (mLianHuaType == (int)LianHuaType.EN_CARD)
        {
            for (int i = 0; i < mCardIcons.Length; i++)
            {
                BSCompoundIcon icon = mCardIcons[i];
                if (icon.index == 0)
                {
                    return false;
                }
            }
        }
        return true;
    }
	/// <summary>
	/// 判定正在炼化框是否在合成框中
	/// </summary>
	/// <param name="index"></param>
	/// <returns></returns>
	public bool isInIcon(ulong index)
    {
        // Drives the selected highlight in InitData: a list entry is marked when its index sits in
        // any slot of the current mode.
        if (mLianHuaType == (int)LianHuaType.EN_BINGSHU)
        {
            for (int i = 0; i < mBsIcons.Length; i++)
            {
                BSCompoundIcon icon = mBsIcons[i];
                if (icon.index == index)
                {
                    return true;
                }
            }
        }
        else if (mLianHuaType == (int)LianHuaType.EN_CARD)
        {
            for (int i = 0; i < mCardIcons.Length; i++)
            {
                BSCompoundIcon icon = mCardIcons[i];
                if (icon.index == index)
                {
                    return true;
                }
            }
        }
        return false;
    }
	/// <summary>
	/// 根据索引获得物品的下标
	/// </summary>
	/// <param name="index"></param>
	/// <returns></returns>
	int GetArrayIndex(ulong index)
    {
        // Maps a bag or server index to a position in mCacheItem. With no match it returns 0, so
        // the first cached entry is used.
        for (int i = 0; i < mCacheItem.Count; i++)
        {
            BSCompoundItem item = mCacheItem[i];
            if (item.index == index)
            {
                return i;
            }
        }
        return 0;
    }

	/// <summary>
	/// 按照品质排序
	/// </summary>
	/// <param name="a"></param>
	/// <param name="b"></param>
	/// <returns></returns>
	public static int SortByQuality(ItemDataInfo a, ItemDataInfo b)
    {
        // Returns -1 when b has the higher quality and 0 otherwise; it never returns 1.
        int ret = 0;
        if (b.ItemQuality > a.ItemQuality)
        {
            ret = -1;
        }
        return ret;
    }

	/// <summary>
	/// 按照小类优先排序
	/// </summary>
	/// <param name="a"></param>
	/// <param name="b"></param>
	/// <returns></returns>
	public static int SortBySmallCategory(ItemDataInfo a, ItemDataInfo b)
    {
        // Returns -1 when b has the higher small category and 0 otherwise; it never returns 1.
        int ret = 0;
        if (b.SmallCategory > a.SmallCategory)
        {
            ret = -1;
        }
        return ret;
    }

    //按照武将等级，星级排序
    public static int SortByCard(BaseAttr a, BaseAttr b)
    {
        // The final negation puts lower levels first; at equal level, higher star levels come
        // first. For example, level 10 comes before level 12, and at level 10 a 5-star card comes
        // before a 3-star one.
        int ret = 1;
        if (a.Level > b.Level)
        {
            ret = -1;
        }
        else if (a.Level < b.Level)
        {
            ret = 1;
        }
        else
        {
            if (a.StarLevel > b.StarLevel)
            {
                return -1;
            }
            else if (a.StarLevel < b.StarLevel)
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }
        return -ret;       //等级排序方式
    }

	/// <summary>
	/// 获得可以炼化的宝物
	/// </summary>
	/// <returns></returns>
	public List<ItemDataInfo> GetCanComposeBingshu()
    {
        // Equipped items, EXP-type items and untouched items (level 1, no refine level, no refine
        // experience, no stars) are excluded, since none of them qualify for refining.
        List<ItemDataInfo> items = BagMgr.Instance.GetItemListByType(ITEMTYPE.ITEMTYPE_BINGSHU);
        List<ItemDataInfo> itemList = new List<ItemDataInfo>();
        for (int i = 0; i < items.Count; i++)
        {
            ItemDataInfo item = items[i];
            if (item.SmallCategory == (int)ITEMTYPE_SUB_BINGSHU.ITEMTYPE_SUB_BINGSHU_EXP)
            {
                continue;
            }
            if (item.ItemEquipAttr.mRoleID != 0)
            {
                continue;
            }
            if (item.ItemEquipAttr.mLevel == 1 && item.ItemEquipAttr.mRefineLevel == 0 && item.ItemEquipAttr.mRefineExp == 0 && item.ItemEquipAttr.mStarLevel == 0)
            {
                continue;
            }
            itemList.Add(item);
        }
        return itemList;
    }
	/// <summary>
	/// 10级以上可以炼化武将
	/// </summary>
	/// <returns></returns>
	public List<BaseAttr> GetCanLianHuaCard()
    {
        List<BaseAttr> items = new List<BaseAttr>();
        for (int i = 0; i < CardMgr.Instance.CardList.Count; i++)
        {
            BaseAttr card = CardMgr.Instance.CardList[i];
            // Only cards of level 10 or higher qualify, and only the first card in CardList for
            // each record id is kept, so duplicates of the same card appear once.
            if (card.Level >= 10)
            {
                if (items.Find(s =>
                {
                    return s.CardRecord.id == card.CardRecord.id;
                }) == null)
                {
                    items.Add(card);
                }
            }
        }

        // A bubble sort that puts higher levels first and, at equal level, lower star levels
        // first. Levels 10, 15, 15 with stars 3 and 1 on the level-15 cards order as 15/1, 15/3,
        // 10.
        for (int i = 0; i < items.Count - 1; i++)
        {
            for (int j = 0; j < items.Count - 1 - i; j++)
            {
                BaseAttr prev = items[j];
                BaseAttr next = items[j + 1];
                if (prev.Level < next.Level)
                {
                    BaseAttr temp = items[j];
                    items[j] = items[j + 1];
                    items[j + 1] = temp;
                }
                else if (prev.Level == next.Level && prev.StarLevel > next.StarLevel)
                {
                    BaseAttr temp = items[j];
                    items[j] = items[j + 1];
                    items[j + 1] = temp;
                }
            }
        }
        return items;
    }

	/// <summary>
	/// 获得所有可以炼化的进去
	/// </summary>
	/// <param name="mTable"></param>
	public void InitData(UITable mTable)
    {
        if (mLianHuaType == (int)LianHuaType.EN_BINGSHU)
        {
            List<ItemDataInfo> items = GetCanComposeBingshu();//可以炼化的宝物列表
            // The pool only grows. With 5 entries cached and 3 candidates, no entries are created,
            // entries 3 and 4 are hidden, and entries 0 to 2 are refilled.
            for (int i = mCacheItem.Count; i < items.Count; i++)
            {
                GameObject obj = LoadItem(mTable.gameObject);
                BSCompoundItem item = obj.GetComponent<BSCompoundItem>();
                mCacheItem.Add(item);
            }
            for (int i = items.Count; i < mCacheItem.Count; i++)
            {
                BSCompoundItem item = mCacheItem[i];
                CommonTools.SetRenderActive(item.gameObject.transform, false);
            }
            for (int i = 0; i < items.Count; i++)
            {
                BSCompoundItem item = mCacheItem[i];
                CommonTools.SetRenderActive(item.gameObject.transform, true);
                item.SetItem(items[i], false);
                item.registerItemOnClick(OnItemClick);
                // Each entry's index is set after SetItem, and it is the value OnItemClick later
                // receives and isInIcon compares against the slots.
                item.index = items[i].Index;
                item.SetSel(isInIcon(item.index));
            }
        }
        else if (mLianHuaType == (int)LianHuaType.EN_CARD)
        {
            List<BaseAttr> items = GetCanLianHuaCard();
            for (int i = mCacheItem.Count; i < items.Count; i++)//mCacheItem保存武将
            {
                GameObject obj = LoadItem(mTable.gameObject);
                BSCompoundItem item = obj.GetComponent<BSCompoundItem>();
                mCacheItem.Add(item);
            }
            for (int i = items.Count; i < mCacheItem.Count; i++)
            {
                BSCompoundItem item = mCacheItem[i];
                CommonTools.SetRenderActive(item.gameObject.transform, false);
            }
            for (int i = 0; i < items.Count; i++)
            {
                BSCompoundItem item = mCacheItem[i];
                CommonTools.SetRenderActive(item.gameObject.transform, true);
                item.SetCardItem(items[i], false);
                item.registerItemOnClick(OnItemClick);
                // For cards the entry's index is the server ID, matching what AddIcon stores in
                // the card slot.
                item.index = (ulong)(items[i].ServerID);
                item.SetSel(isInIcon(item.index));
            }
        }
        // Makes the table lay out the entries again now that some were shown, hidden or added.
        mTable.repositionNow = true;
    }

	/// <summary>
	/// 宝物列表，点击放置到中间
	/// </summary>
	/// <param name="index"></param>
	public void OnItemClick(ulong index)
    {
        if (mLianHuaType == (int)LianHuaType.EN_BINGSHU)
        {
            BSCompoundIcon icon = mBsIcons[0];
            BSCompoundItem item = null;
            // Replacing a choice first unmarks the old list entry and empties slot 0, so AddIcon
            // puts the new index back into slot 0.
            if (icon.index != 0) //替换图标终止之前的选中状态
            {
                item = mCacheItem[GetArrayIndex(icon.index)];
                item.SetSel(false);
                icon.index = 0;
            }
            item = mCacheItem[GetArrayIndex(index)];
            // The new entry's selection is toggled rather than set, so its state flips from what
            // GetSelStatus reports.
            item.SetSel(!item.GetSelStatus());
            AddIcon(index);//记录有index的那个item
            UpgradeItemInfo();
        }
        else if (mLianHuaType == (int)LianHuaType.EN_CARD)
        {
            BSCompoundIcon icon = mCardIcons[0];
            BSCompoundItem item = null;
            if (icon.index != 0) //替换图标终止之前的选中状态
            {
                item = mCacheItem[GetArrayIndex(icon.index)];
                item.SetSel(false);
                icon.index = 0;
            }
            item = mCacheItem[GetArrayIndex(index)];
            item.SetSel(!item.GetSelStatus());
            AddIcon(index);
            UpgradeItemInfo();
        }
        // The selection dialog is closed after every pick, whatever the mode.
        MainPanelMgr.Instance.HideDialog("RefineSelectPanel");
    }

    private void UpgradeItemInfo()
    {
        // Resets the cost first, so an empty slot or a missing record leaves the label at "0".
        mYuanbao.text = "0"; //USED_LANGUAGE
        if (mLianHuaType == (int)LianHuaType.EN_BINGSHU)
        {
            ItemDataInfo item = null;
            if (mBsIcons[0].index == 0)
            {
                CommonTools.SetRenderActive(mItem.gameObject.transform, item != null);
                return;
            }
            item = BagMgr.Instance.GetItemByIndex(mBsIcons[0].index);
            if (item != null)
            {
                mItem.SetItem(item);                    //兵书炼化时。中间的icon显示炼化材料
                // Overwrites the attribute text that SetItem just filled with the refine level
                // over 20, for example "7/20", so this line must stay after SetItem.
                mItem.mAttribute.text = item.ItemEquipAttr.mRefineLevel + "/20";
                GlobalConfigure globalConfigure = CsvMgr.GetGlobalConfig();
                mYuanbao.text = globalConfigure.lianhuaYuanbao[item.ItemQuality - 1].ToString();

            }
            CommonTools.SetRenderActive(mItem.gameObject.transform, item != null);
        }
        else if (mLianHuaType == (int)LianHuaType.EN_CARD)
        {
            BaseAttr attr = null;
            if (mCardIcons[0].index == 0)
            {
                CommonTools.SetRenderActive(mCardItem.gameObject.transform, attr != null);
                return;
            }
            attr = CardMgr.Instance.getCardByUID((int)mCardIcons[0].index);
            if (attr != null)
            {
                mCardItem.SetCardItem(attr);
            }
            CommonTools.SetRenderActive(mCardItem.gameObject.transform, attr != null);

            if (attr != null)
            {
                CardRecast cardRecast = CsvLoader.GetRecordCardRecast(attr.Level);
                if (cardRecast != null)
                {
                    mYuanbao.text = cardRecast.yuanbao.ToString();
                }
            }
            // After a card has been handled, the no-selection description is hidden even when the
            // card lookup failed.
            CommonTools.SetRenderActive(mSpriteNoSelCardDesc.gameObject.transform, false);
        }
    }

    public void ClearCache()
    {
        for (int i = 0; i < mCacheItem.Count; i++)
        {
            // Destroys every pooled entry and empties the pool, so the next InitData builds all
            // entries again from the prefab.
            NGUITools.DestroyImmediate(mCacheItem[i].transform.gameObject);
        }
        mCacheItem.Clear();
    }
    public override void Show(bool enable)
    {
        // The base is always called with true, whatever was passed in, and the listeners are added
        // only on the first Show since the last Hide.
        base.Show(true);
        SetRendereActive(true);
        if (!IsShow)
        {
            IsShow = true;
            OnEnableShow();
        }
    }
    public override void Hide(bool disable)
    {
        // The base is always called with false; the listeners are removed only if an earlier Show
        // added them.
        base.Hide(false);
        SetRendereActive(false);
        if (IsShow)
        {
            IsShow = false;
            OnDisableShow();
        }
    }
    GameObject InstantiateResource(string strPrefab)
    {
        // Returns null when the prefab cannot be loaded; otherwise it returns a new instance of
        // it.
        GameObject prefab = CoreEntry.gResLoader.Load(strPrefab) as GameObject;
        if (null == prefab)
        {
            return prefab;
        }
        prefab = Instantiate(prefab) as GameObject;
        return prefab;
    }
    GameObject LoadItem(GameObject grid)
    {
        string itemName = "item";
        GameObject item = InstantiateResource("UI/Prefabs/Bingshu/BSCompoundLianHuaItem");
        if (null != item)
        {
            // Each new entry is parented under the table's object at the local origin with unit
            // scale, so the table's layout alone positions it.
            item.transform.parent = grid.transform;
            item.transform.localPosition = Vector3.zero;
            item.transform.localScale = Vector3.one;
            item.name = itemName;
        }
        return item;
    }
}
