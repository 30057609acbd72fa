/*
 * Runs a panel where the player trades a shared points balance for soul fragments of a chosen
 * card. Enabling the panel subscribes to the exchange result event and plays the scale-in tween.
 * When the tween finishes, the owned and not-owned card lists are rebuilt and sorted, grid items
 * are created from them, and the first owned card is shown on the right. Selecting an item, the
 * minus, plus and max buttons, and each successful server result all recompute the exchange count
 * and its cost. Clicking the background plays the hide tween, and disabling removes the listener
 * and destroys every created item.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChoukaExchangePanel : PanelBase
{
    public UIScrollView mScrollView;
    public UIGrid mGrid;

    public GameObject mBackground;
    public UILabel mAllCardChipCount;
    public UILabel mCanChangeChipCount;

    public UISprite mHeadIcon;
    public UILabel mName;
    public UILabel mName1;
    public UILabel mDesc;//描述

    public UISprite mElement;
    public UISprite mQuality;

    public RENNOTIA.UIStart mStarSlider;
    public UISliderEx mChipSlider;

    public UILabel mChargeCount;  // 合成/可合成数
    public UILabel mExpendCount;  // 消耗碎片数

    public GameObject noCardContainer;
    public GameObject hasCardContainer;

    [HideInInspector]
    public int mCanHechengNumberMax = 0;		//最大可合成数据

    private RENNOTIA.BaseAttr mCurrentAttr;
    /// <summary>
    /// Set together with mCurrentAttr in UpgradeRightInfo; upgradeCharge reads this one and returns
    /// early while it is null.
    /// </summary>
    private RENNOTIA.BaseAttr mCurAttr;
    private List<ChoukaExchangeItem> mCacheItem = new List<ChoukaExchangeItem>();
    private List<RENNOTIA.BaseAttr> mCardList = new List<RENNOTIA.BaseAttr>();
    private List<RENNOTIA.BaseAttr> mHasNoCardList = new List<RENNOTIA.BaseAttr>();
    [HideInInspector]
    public int mCurrentCanHechengNumber = 1;     //当前选中的合成数量
    public int mAllCardChipID = 6185;//万能武将将魂

    public void StartTweenScale()
    {
        // Hidden while the panel scales in; OnWindowShowFinish shows it again and only then fills
        // the grid.
        mScrollView.gameObject.SetActive(false);
        base.StartTweenScaleShow(gameObject.transform.FindChild("ScaleContainer").gameObject, OnWindowShowFinish);

    }

    

    private void OnWindowShowFinish(GameObject obj)
    {
        mScrollView.gameObject.SetActive(true);
        // The lists must be rebuilt before InitData, which creates one grid item per list entry.
        InitCardData();
        InitData();
        if (mCardList.Count > 0)
        {
            // The details start on the first owned card; with no owned cards the right side is
            // left as it was.
            mCurrentAttr = mCardList[0];
            UpgradeRightInfo(mCurrentAttr);
        }
       
    }

    private void InitCardData()
    {
        mCardList.Clear();
        mHasNoCardList.Clear();
        // Owned cards are copied first; the not-owned list is then built from the Card table.
        for (int i = 0; i < RENNOTIA.CardMgr.Instance.CardList.Count; i++)
        {
            RENNOTIA.BaseAttr mAttr =  RENNOTIA.CardMgr.Instance.CardList[i];
            mCardList.Add(mAttr);
        }

        //添加未拥有的武将
        CsvTable table = CsvMgr.Instance.getTable("Card");
        for (int i = 0; i < table.mList.Count; i++)
        {
            Configs.Card record = (Configs.Card)table.mList[i];
            // Cards already owned are skipped so that no card appears in both lists.
            if (RENNOTIA.CardMgr.Instance.getCard(record.id) != null)
            {
                continue;
            }
            //不能显示的要过滤
            if (0 == record.display)
            {
                continue;
            }

            // A not-owned card gets a PlayerAttr built from the table id, with its fragment count
            // taken from the bag.
            RENNOTIA.PlayerAttr mAttr = new RENNOTIA.PlayerAttr(record.id);
            mHasNoCardList.Add(mAttr);
            int CurrNum = RENNOTIA.BagMgr.Instance.GetItemCountByItemID(record.fragmentId);
            mAttr.FragmentCount = CurrNum;
        }


        mCardList = sortCardList(mCardList);
        mHasNoCardList = sortCardList(mHasNoCardList);
    }

    /// <summary>
    /// Bubble sort on a copied array. compare swaps neighbours through ref when the right one has a
    /// lower StarLevel, or the same StarLevel and a lower ResID, so the result is ascending by
    /// StarLevel, then by ResID. Example: (star 3, id 20), (1, 5), (3, 10) becomes (1, 5), (3, 10),
    /// (3, 20). The input list is not reordered; a new list is returned.
    /// </summary>
    public List<RENNOTIA.BaseAttr> sortCardList(List<RENNOTIA.BaseAttr> cardList)
    {
        //做冒泡排序
        RENNOTIA.BaseAttr[] cardInfoArray = cardList.ToArray();
        for (int i = 0; i < cardInfoArray.Length; i++)
        {
            for (int j = 0; j < cardInfoArray.Length - 1 - i; j++)
            {
                RENNOTIA.BaseAttr left = cardInfoArray[j];
                RENNOTIA.BaseAttr right = cardInfoArray[j + 1];
                int iRet = compare(ref cardInfoArray[j], ref cardInfoArray[j + 1]);
            }
        }
        List<RENNOTIA.BaseAttr> ret = new List<RENNOTIA.BaseAttr>();
        ret.AddRange(cardInfoArray);
        return ret;
    }

    /// <summary>
    /// 比较卡牌的星级
    /// </summary>
    /// <param name="left"></param>
    /// <param name="right"></param>
    /// <returns></returns>
    private int compare(ref RENNOTIA.BaseAttr left, ref RENNOTIA.BaseAttr right)
    {
        // Because both arguments are passed by ref, swap exchanges the caller's array slots
        // directly.
        if (right.StarLevel < left.StarLevel)
        {
            this.swap(ref left, ref right);
            return 1;
        }
        else if (right.StarLevel == left.StarLevel)//星级一样比较ResID
        {
            if (right.ResID < left.ResID)
            {
                swap(ref left, ref right);
            }
            return 0;
        }
        else
            return -1;
    }

    private void swap(ref RENNOTIA.BaseAttr left, ref RENNOTIA.BaseAttr right)
    {
        RENNOTIA.BaseAttr temp = left;
        left = right;
        right = temp;
    }

    /// <summary>
    /// Owned cards go into the grid first, then not-owned ones, all from the same prefab with
    /// OnItemBtn as the click handler. Items are kept in mCacheItem so that OnDisable can destroy
    /// them.
    /// </summary>
    public void InitData()
    {
        for (int i = 0; i < mCardList.Count; ++i)
        {
            GameObject obj = NGUITools.AddChild(mGrid.gameObject, (GameObject)RENNOTIA.CoreEntry.gResLoader.Load("UI/Prefabs/Shoppe/ChoukaExchangeItem", 0f, string.Empty, true));
            obj.name = string.Format("cardTeamItem{0}", i);

            ChoukaExchangeItem item = obj.GetComponent<ChoukaExchangeItem>();
            item.gameObject.SetActive(true);
            item.CardID = mCardList[i].CardRecord.id;
            item.CardAttr = mCardList[i];
            mCacheItem.Add(item);
            item.registerItemOnClick(OnItemBtn);
        }
        //添加未拥有的武将
        for (int i = 0; i < mHasNoCardList.Count; ++i)
        {
            GameObject obj = NGUITools.AddChild(mGrid.gameObject, (GameObject)RENNOTIA.CoreEntry.gResLoader.Load("UI/Prefabs/Shoppe/ChoukaExchangeItem", 0f, string.Empty, true));
            obj.name = string.Format("cardTeamItem{0}", i);

            ChoukaExchangeItem item = obj.GetComponent<ChoukaExchangeItem>();
            item.gameObject.SetActive(true);
            item.CardID = mHasNoCardList[i].CardRecord.id;
            item.CardAttr = mHasNoCardList[i];
            mCacheItem.Add(item);
            item.registerItemOnClick(OnItemBtn);
        }

        // Repositioning and resetting the scroll happen once, after all children have been added.
        mGrid.repositionNow = true;
        mScrollView.ResetPosition();

    }


    /// <summary>
    /// Fills the right-hand details for attr and recalculates the exchange limits. It is called on
    /// first show, on item clicks and after each successful exchange.
    /// </summary>
    private void UpgradeRightInfo(RENNOTIA.BaseAttr attr)
    {

        if (null == attr)
        {
            RENNOTIA.LogMgr.UnityLog("请检查配置!!!");
            return;
        }

        mCurAttr = attr;
        mCurrentAttr = attr;

        Configs.CreatureDisplayDesc creatureData = Configs.CsvLoader.GetRecordCreatureDisplayDesc(attr.CardRecord.creatureID);
        RENNOTIA.ItemCommonFunc.SetIconBySplitName(ref mHeadIcon, creatureData.headIcon);

        mName.color = NGUIMath.UIntToColor(RENNOTIA.AttrViewUtil.colorStarLevel[attr.QualityTextIndex]);
        Configs.Card records = Configs.CsvLoader.GetRecordCard(attr.ResID);
        if (null != records)
        {
            mName.text = records.name + "将魂";
            mName1.text = records.name;
        }
        mChipSlider.CurValue = RENNOTIA.BagMgr.Instance.GetItemCountByItemID(attr.CardRecord.fragmentId);//碎片
        RENNOTIA.ItemCommonFunc.setQuartyByItemDataInfo(ref mQuality, RENNOTIA.BagMgr.GetItemFromItemDescConfig(attr.CardRecord.fragmentId), string.Empty);


        Configs.GlobalConfigure cfgGlobalConfigure = Configs.CsvLoader.GetRecordGlobalConfigure(1);
        
        // An owned card uses cardUpStar at its current star level; a card at 0 stars or at
        // MAX_STAR_LEVEL or above gets 0.
        if (attr.StarLevel > 0 && attr.StarLevel < RENNOTIA.CardMgr.MAX_STAR_LEVEL)
        {
            mChipSlider.MaxValue =  cfgGlobalConfigure.cardUpStar[attr.StarLevel];
        }
        else
        {
            mChipSlider.MaxValue = 0;
        }

        // A not-owned card instead uses the sum of cardUpStar from index 0 to StarLevel - 1. For
        // example, StarLevel 2 gives cardUpStar[0] + cardUpStar[1].
        if (attr.ServerID == 0)//还没拥有的武将
        {
            mChipSlider.MaxValue = 0;
            for (int i = 0; i < mCurrentAttr.StarLevel; ++i)
            {
                mChipSlider.MaxValue += cfgGlobalConfigure.cardUpStar[i];
            }
        }

        mStarSlider.CurValue = attr.StarLevel;

        RENNOTIA.ItemDataInfo itemInfo = RENNOTIA.BagMgr.GetItemFromItemDescConfig(attr.CardRecord.fragmentId);
        if (null != itemInfo)
        {
            mDesc.text = itemInfo.ItemConfig.description;
        }

        // The ServerID of 0 that marks a not-owned card picks which container is visible.
        noCardContainer.SetActive(attr.ServerID == 0);
        hasCardContainer.SetActive(!(attr.ServerID == 0));

        int countcur = RENNOTIA.ChoukaWnd.data.points;
        mAllCardChipCount.text = countcur.ToString();
        // Remaining exchanges are GeneralChipsExchangePerDay minus exchangetimes; the same
        // difference also caps the exchange count below.
        mCanChangeChipCount.text = string.Format("剩余次数:{0}/{1}",cfgGlobalConfigure.GeneralChipsExchangePerDay - RENNOTIA.ChoukaWnd.data.exchangetimes ,cfgGlobalConfigure.GeneralChipsExchangePerDay);

        //最大合成数限定
        mCanHechengNumberMax = Mathf.Min(cfgGlobalConfigure.GeneralChipsExchangePerDay - RENNOTIA.ChoukaWnd.data.exchangetimes , countcur / cfgGlobalConfigure.GeneralChipsCount[attr.CardRecord.quality - 1]);
        // The cap is the lesser of the remaining exchanges and the points divided by the
        // per-exchange cost for this quality, where GeneralChipsCount is indexed by quality - 1.
        // Example: 5 per day with 2 used leaves 3, and 250 points at a cost of 100 buy 2, so the
        // cap is 2 and the chosen count resets to 1.
        mCurrentCanHechengNumber = Mathf.Min(1, mCanHechengNumberMax);

        // Refreshes the count and cost labels from the values just computed.
        upgradeCharge();
    }

    private void OnItemBtn(RENNOTIA.BaseAttr attr)
    {
        if (attr != null)
        {
            UpgradeRightInfo(attr);
        }
    }

    public void OnSourceBtn()
    {
        if (mCurrentAttr != null)
        {
            RENNOTIA.sourceWindow.ShowSourceItem(mCurrentAttr.CardRecord.fragmentId);
        }
    }

    /// <summary>
    /// Checks run in order. If no daily exchanges remain, a tip is shown; a chosen count of 0 opens
    /// the source window for mAllCardChipID; otherwise the request is sent. The reply arrives
    /// through onPointExchange.
    /// </summary>
    public void OnChargeBtn()
    {
        
        #region === 每天次数 ===
        Configs.GlobalConfigure cfgGlobalConfigure = CsvMgr.GetGlobalConfig();
        if (cfgGlobalConfigure.GeneralChipsExchangePerDay - RENNOTIA.ChoukaWnd.data.exchangetimes < 1)
        {
            RENNOTIA.Tips.SetTipsText("当日兑换次数不足，提升VIP可以增加次数", "OnChargeBtn");
            return;
        }
        #endregion


        #region === 万能将魂数量不足，跳转副本 ===

        if (mCurrentCanHechengNumber == 0)//武将将魂数量不足，跳转副本
        {
            RENNOTIA.sourceWindow.ShowSourceItem(mAllCardChipID);
            return;
        }
        #endregion

        #region === 万能将魂通用 ===

        if (mCurrentCanHechengNumber > 0)
        {
            RENNOTIA.NetLogicGame.Instance.sendReqPointsExchange(mCurrentAttr.ServerID, mCurrentCanHechengNumber); //发送服务器请求，兑换将魂

        }
        #endregion
    }

    public void OnSubBtn()
    {
        // The count never goes below 0.
        mCurrentCanHechengNumber--;

        if (mCurrentCanHechengNumber < 0)
        {
            mCurrentCanHechengNumber = 0;
        }

        upgradeCharge();
    }

    public void OnAddBtn()
    {
        // The count is clamped to the cap first and then to 0, so a cap of 0 or less leaves it at
        // 0.
        mCurrentCanHechengNumber++;

        if (mCurrentCanHechengNumber > mCanHechengNumberMax)
        {
            mCurrentCanHechengNumber = mCanHechengNumberMax;
        }

        if (mCurrentCanHechengNumber < 0)
        {
            mCurrentCanHechengNumber = 0;
        }
        upgradeCharge();
    }

    public void OnMaxBtn()
    {
        mCurrentCanHechengNumber = mCanHechengNumberMax;
        upgradeCharge();
    }

    /// <summary>
    /// Shows chosen/cap and the total cost, which is the per-exchange cost for the card's quality
    /// times the chosen count; with a cost of 100 and a count of 2, it shows 200.
    /// </summary>
    private void upgradeCharge()
    {
        if (mCurAttr == null)
        {
            return;
        }

        RENNOTIA.ItemDataInfo itemInfo = RENNOTIA.BagMgr.GetItemFromItemDescConfig(mCurAttr.CardRecord.fragmentId);
        Configs.GlobalConfigure cfgGlobalConfigure = CsvMgr.GetGlobalConfig();

        mChargeCount.text = string.Format("{0}/{1}", mCurrentCanHechengNumber, mCanHechengNumberMax);
        mExpendCount.text = string.Format("{0}", cfgGlobalConfigure.GeneralChipsCount[mCurAttr.CardRecord.quality - 1] * mCurrentCanHechengNumber); //服务器配置中的通用武将将魂兑换配置
    }

    private void OnHideFinish(GameObject obj)
    {
        gameObject.SetActive(false);
    }

    void Awake()
    {
        // A background click closes the panel through OnReturn.
        UIEventListener.Get(mBackground).onClick += OnReturn;
       
    }

    #region === 通用将魂合成回复事件 ===

    
    /// <summary>
    /// A result of 0 means success. The handler stores the server's exchangetimes, shows the gained
    /// item in a tip, and reruns UpgradeRightInfo so that the remaining count and cap reflect the
    /// new totals. Other results are ignored.
    /// </summary>
    private void onPointExchange(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter parameter)
    {
        RENNOTIA.MsgData_sPointsExchangeResult data = parameter.msgParameter as RENNOTIA.MsgData_sPointsExchangeResult;
        if (data.result == 0)
        {
            //通用将魂变为武将将魂
            RENNOTIA.ChoukaWnd.data.exchangetimes = data.exchangetimes;
            RENNOTIA.MsgData_sUseItemResult iteminfo = new RENNOTIA.MsgData_sUseItemResult();
            iteminfo.items = new List<RENNOTIA.MsgData_sAwardItem>();
            RENNOTIA.MsgData_sAwardItem itemGetInfo = new RENNOTIA.MsgData_sAwardItem();
            itemGetInfo.itemid = data.itemid; itemGetInfo.itemcnt = data.itemcnt;
            iteminfo.items.Add(itemGetInfo);
            RENNOTIA.GetItemTips.SetTipsItem(iteminfo.items, "恭喜你获得武将将魂", null);

            UpgradeRightInfo(mCurrentAttr);
           
        }
    }

    #endregion

    private void OnEnable()
    {
        // Added here and removed in OnDisable, so results are handled only while the panel is
        // active.
        RENNOTIA.CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_POINTSEXCHANGE_RESULT, onPointExchange);
        StartTweenScale();
    }

    void OnDisable()
    {
        RENNOTIA.CoreEntry.gEventMgr.RemoveListener(RENNOTIA.GameEvent.GE_MSG_POINTSEXCHANGE_RESULT, onPointExchange);
        // Destroying the items here lets the next show build a fresh grid without duplicates.
        for (int i = 0; i < mCacheItem.Count; ++i)
        {
            Destroy(mCacheItem[i].gameObject);
        }
        mCacheItem.Clear();
    }
    
    public void OnReturn(GameObject obj)
    {
        // After the hide tween, OnHideFinish deactivates the object, which triggers OnDisable
        // cleanup.
        StartTweenScaleHide(gameObject.transform.FindChild("ScaleContainer").gameObject, OnHideFinish);
    }
}
