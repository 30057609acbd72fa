/*
 * Shared buy-or-use dialog for store items. The static FastPurchase resolves an item id to its
 * store entry, opens this dialog, fills in the icon, name, counts, buy limit and price, and sets
 * OnBuyCallback as the buy handler. The plus and minus buttons change the buy count, and
 * UpdateNumAndMoney recomputes the remaining count and the total price, which OnBuyClick reads
 * back from its label. While enabled, the dialog listens for purchase-finished and item-used
 * events and rebuilds itself through FastPurchase after a purchase. Opening and closing scale the
 * small background in and out.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using RENNOTIA;

/// <summary>
/// 背包和扫荡券 购买使用usecount使用面板
/// </summary>
public class CommonPurchaseAndUseTips : PanelBase
{
    public UISprite m_SpriteIcon = null;

    public UISprite m_SpriteQuality = null;

    public UILabel m_LabelName = null; // 物品名字

    public UILabel m_LabelNumber = null; // 物品数量

    public UILabel m_LabelDetail = null; // 物品描述
    
    public UILabel m_LabelBuyNumber = null; // 购买次数


    public UISprite m_SpriteMoneyType = null; // 货币的sprite

    /// <summary>
    /// Holds the computed total price as plain digits; OnBuyClick parses it with int.Parse, so
    /// UpdateNumAndMoney must fill it before Buy is clicked.
    /// </summary>
    public UILabel m_LabelTotalMoney = null; // 总的钱

    public UILabel m_LabelLeftTimes = null; // 剩余可购买次数

    public GameObject m_SmallBG = null;

    public delegate void VoidDelegate(GameObject go);


    //购买按钮的回调函数
    public delegate void BuyCallback(int goodsId, int num, int price);
    /// <summary>
    /// Set only at the end of FastPurchase and cleared in OnDisable, so Buy does nothing unless the
    /// dialog was opened through FastPurchase since it was last disabled.
    /// </summary>
    [HideInInspector]
    public BuyCallback m_BuyCallback = null;

    [HideInInspector]
    public int m_GoodsId;

    public int m_ItemId;

    /// <summary>
    /// 999 unless the store entry caps purchases, in which case it is the cap minus the purchases
    /// already made.
    /// </summary>
    [HideInInspector]
    public int m_MaxBuyNum;    // 用于判断最大买多少

    [HideInInspector]
    public int m_GoodsPrice;

    /// <summary>
    /// Purchases already made of this good; UpdateNumAndMoney uses it as the starting point of the
    /// tiered price.
    /// </summary>
    [HideInInspector]
    public int m_AlreadyBuyTimes;

    //IntSwith类，用于处理购买数量> 物品数量的情况
    //范围为最小1，最大物品数量.
    private IntSwith m_CurrentBuyNum = new IntSwith();

    private int m_LastBuyNum = 1; //上一次的购买数量

    /// <summary>
    /// 调用该接口，整个面板放大的弹出效果
    /// </summary>
    public void StartTweenScaleShow(GameObject obj, VoidDelegate finishCallback = null)
    {
        // Starts at 10% scale so the show coroutine grows it from nearly nothing.
        obj.transform.localScale = new Vector3(0.1f, 0.1f, 1.0f);
        StartCoroutine(TweenAnimationShow(obj, finishCallback));
    }

    /// <summary>
    /// 淡入扩大脸部，面板弹出的缓动效果的逻辑
    /// </summary>
    private IEnumerator TweenAnimationShow(GameObject obj, VoidDelegate finishCallback = null)
    {
        // Overshoots to 1.1, dips to 0.9 and settles at 1.0, 0.1 s per step, so the pop-in takes
        // about 0.3 s before finishCallback runs.
        TweenScale.Begin(obj, 0.1f, new Vector3(1.1f, 1.1f, 1.0f));

        yield return new WaitForSeconds(0.1f);

        TweenScale.Begin(obj, 0.1f, new Vector3(0.9f, 0.9f, 1.0f));
        yield return new WaitForSeconds(0.1f);
        TweenScale.Begin(obj, 0.1f, new Vector3(1.0f, 1.0f, 1.0f));
        yield return new WaitForSeconds(0.1f);

        if (finishCallback != null)
        { 
            finishCallback(obj);
        }
    }

    /// <summary>
    /// 调用该接口，面板整体缩小的隐藏效果
    /// </summary>
    /// <param name="obj"></param>
    public void StartTweenScaleHide(GameObject obj, VoidDelegate finishCallback = null)
    { 
        StartCoroutine(TweenAnimationHide(obj,finishCallback));
    }

    /// <summary>
    /// 淡入缩小脸部，面板隐藏的缓动效果逻辑
    /// </summary>
    private IEnumerator TweenAnimationHide(GameObject obj, VoidDelegate finishCallback = null)
    {
        // finishCallback runs after the 0.1 s shrink; OnClose uses it to hide the panel only once
        // the shrink ends.
        TweenScale.Begin(obj, 0.1f, new Vector3(0.1f, 0.1f, 1.0f));
        yield return new WaitForSeconds(0.1f);
        if (finishCallback != null)
        {
            finishCallback(obj);
        }
    }

    void Start()
    {
    }

    void OnEnable()
    {
        //添加新动画
        StartTweenScaleShow(m_SmallBG,null);

        //处理消息事件.
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_PURCHASE_FINISH, OnBuyItem);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_BAG_USEITEM, onEventUseItem);
    }

    void OnDisable()
    { 
        //移除添加的监听
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_PURCHASE_FINISH, OnBuyItem);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_BAG_USEITEM, onEventUseItem);

        m_CurrentBuyNum.Set(1);
        m_BuyCallback = null;
    }

    /// <summary>
    /// After a purchase, rebuilds the dialog through FastPurchase so the buy limit, already-bought
    /// count and price reflect the new store data.
    /// </summary>
    private void OnBuyItem(GameEvent ge, EventParameter paramter)
    {
        //购买后做的事情... 
        FastPurchase(m_ItemId);
        Tips.SetTipsText("购买成功", "OnBuyItem");
    }


    public void onEventUseItem(GameEvent ge, EventParameter paramter)
    {
        MsgData_sUseItemResult retData = paramter.msgParameter as MsgData_sUseItemResult;
        // A non-zero result ends the handler with no refresh or tip.
        if (retData.result != 0)
        {
            return;
        }

        UpdateNumAndMoney();


        // Only the first returned item is checked; stamina and energy items show ten points per
        // item, e.g. using 3 shows "+30".
        if (retData.items.Count > 0)
        {
            MsgData_sAwardItem item = retData.items[0];

            int tiliId = ClientSetting.Instance.GetIntValue("tiliItemid");
            int jinliId = ClientSetting.Instance.GetIntValue("jinliItemid");

            if (item.itemid == tiliId)
            {
                CoreEntry.gAudioMgr.PlayUISound(300021);

                DataAnalyser.instance.Coin_Get("使用体力丹", DataEvent.DE_TILI, (long)item.itemcnt * 10, item.itemcnt, (MainRole.Instance.tili));

                Tips.SetTipsText(string.Format("体力 +{0}", item.itemcnt * 10), "tiliItemid");

            }
            else if (item.itemid == jinliId)
            {
                CoreEntry.gAudioMgr.PlayUISound(300021);

                DataAnalyser.instance.Coin_Get("使用精力丹", DataEvent.DE_JINLI, (long)item.itemcnt * 10,(float)item.itemcnt, (MainRole.Instance.huoli));
                Tips.SetTipsText(string.Format("精力 +{0}", item.itemcnt * 10), "tiliItemid");
            }
        }
    }

    /// <summary>
    /// 点击关闭按钮的回调函数
    /// </summary>
    public void OnClose()
    {
        // Hiding is deferred to OnHideFinish so the panel stays visible through the shrink
        // animation.
        StartTweenScaleHide(m_SmallBG, OnHideFinish);
    }

    private void OnHideFinish(GameObject obj)
    {
        base.Hide(true);
    }

    //----------------------右下角按钮事件----------------------
    public void OnBuyClick()
    {
        if (m_BuyCallback != null)
        {//商城中购入的回调函数
            m_BuyCallback(m_GoodsId, m_CurrentBuyNum.Get(), int.Parse(m_LabelTotalMoney.text));
        }
    }

    public void OnUseClick()
    {
        //使用该物品的操作
        ItemDataInfo item = BagMgr.Instance.GetItemByItemID(m_ItemId);
        // If the bag holds none of this item, only a "not enough" tip is shown.
        if (item == null)
        {
            Tips.SetTipsText("数量不足!", "onUseClick");
            return;
        }

        // Sends a use of a single item from its bag slot index; the counts refresh later in
        // onEventUseItem.
        NetLogicGame.Instance.sendUseItem(item.Index, 1);
    }

    //----------------------购买次数的加减按钮事件----------------------
    public void OnAddClick()
    { 
        //加1
        m_LastBuyNum = m_CurrentBuyNum.Get();
        // The count is capped first by m_MaxBuyNum and then by 999, e.g. 5 with a limit of 3 drops
        // to 3.
        m_CurrentBuyNum.Set(m_CurrentBuyNum.Get() + 1);
        if (m_CurrentBuyNum.Get() > m_MaxBuyNum)
        {
            m_CurrentBuyNum.Set(m_MaxBuyNum);
        }
        if (m_CurrentBuyNum.Get() > 999)
        {
            m_CurrentBuyNum.Set(999);
        }
        
        UpdateNumAndMoney();
    }

    public void OnReduceClick()
    {
        //减1
        m_LastBuyNum = m_CurrentBuyNum.Get();
        m_CurrentBuyNum.Set(m_CurrentBuyNum.Get() - 1);
        // Counts below 1 become 0, so pressing from 1 leaves 0, and OnBuyCallback then refuses the
        // purchase.
        if (m_CurrentBuyNum.Get() < 1)
        {
            m_CurrentBuyNum.Set(0);
        }

        UpdateNumAndMoney();
    }

    public void OnMaxClick()
    {
        //加10
        m_LastBuyNum = m_CurrentBuyNum.Get();            
        // Adds ten under the same two caps, e.g. 7 with a limit of 12 gives 12.
        m_CurrentBuyNum.Set(m_CurrentBuyNum.Get() + 10);
        
        if (m_CurrentBuyNum.Get() > m_MaxBuyNum)
        {
            m_CurrentBuyNum.Set(m_MaxBuyNum);
        }
        if (m_CurrentBuyNum.Get() > 999)
        {
            m_CurrentBuyNum.Set(999);
        }

        UpdateNumAndMoney();
    }

    public void OnMinClick()
    {
        //减10
        m_LastBuyNum = m_CurrentBuyNum.Get();            
        // Subtracts ten, with anything below 1 becoming 0, e.g. 4 gives 0.
        m_CurrentBuyNum.Set(m_CurrentBuyNum.Get() - 10);

        if (m_CurrentBuyNum.Get() < 1)
        {
            m_CurrentBuyNum.Set(0);
        }

        UpdateNumAndMoney();
    }
    //------------------------------------------------------------

    // 更新数值
    public void UpdateNumAndMoney()
    {
        // Remaining shows the limit minus the current count, e.g. limit 5 and count 2 shows 3.
        m_LabelLeftTimes.text = (m_MaxBuyNum - m_CurrentBuyNum.Get()).ToString();
        m_LabelBuyNumber.text = string.Format("{0}",m_CurrentBuyNum.Get()); //输入框内的值

        m_LabelNumber.text = BagMgr.Instance.GetItemCountByItemID(m_ItemId).ToString(); //拥有的数量

        // A change field of 0 in the store config means a flat price of count times m_GoodsPrice.
        Configs.Store storeDesc = Configs.CsvLoader.GetRecordStore(m_GoodsId);

        if (storeDesc.change == 0)
        {
            m_LabelTotalMoney.text = (m_CurrentBuyNum.Get() * m_GoodsPrice).ToString();
        }
        else
        {
            // Otherwise the price is tiered: each storeprice row covers
            // rightinterval-leftinterval+1 purchases at its price, in list order, and the cost of
            // all purchases so far is subtracted from the cost including this order. E.g. rows of
            // 5 at 10 and 5 at 20, with 4 bought and 3 now: 40 before, 50+40=90 after, so the
            // total is 50.
            List<Configs.storeprice> list = StorePriceMgr.Instance.GetPriceList(m_GoodsId);

            int value1 = 0;
            int value2 = 0;

            int curBuyNum1 = m_AlreadyBuyTimes;
            for (int i = 0; i < list.Count; ++i)
            {
                Configs.storeprice pricedesc = list[i];

                if (curBuyNum1 <= pricedesc.rightinterval - pricedesc.leftinterval + 1)
                {
                    value1 += curBuyNum1 * pricedesc.price;
                    break;
                }
                else
                {
                    value1 += (pricedesc.rightinterval - pricedesc.leftinterval + 1) * pricedesc.price;
                    curBuyNum1 -= pricedesc.rightinterval - pricedesc.leftinterval + 1;
                }
            }

            int curBuyNum2 = m_AlreadyBuyTimes + m_CurrentBuyNum.Get();
            for (int i = 0; i < list.Count; ++i)
            {
                Configs.storeprice pricedesc = list[i];

                if (curBuyNum2 <= pricedesc.rightinterval - pricedesc.leftinterval + 1)
                {
                    value2 += curBuyNum2 * pricedesc.price;
                    break;
                }
                else
                {
                    value2 += (pricedesc.rightinterval - pricedesc.leftinterval + 1) * pricedesc.price;
                    curBuyNum2 -= pricedesc.rightinterval - pricedesc.leftinterval + 1;
                }
            }

            m_LabelTotalMoney.text = (value2 - value1).ToString();
        }
    }

    // 商店中点击快速购入按钮调用
    public static void FastPurchase(int id)
    {
        //物品的id ---> storeid ----> itemid itemDesc中的icon名字 type 等等 ----> 货币的显示和数量---->

        int storeId = StoreMgr.Instance.GetStoreIdByItemId(id);

        // Missing store or item records end the call before any dialog opens.
        Configs.Store storeDesc = Configs.CsvLoader.GetRecordStore(storeId);
        if (storeDesc == null) return;

        Configs.ItemDesc itemDesc = Configs.CsvLoader.GetRecordItemDesc(storeDesc.itemid);
        if (itemDesc == null) return;

        GoodsData gooddata = StoreMgr.Instance.GetGoodData(storeId);

        // Below the store's buy level, only a tip is shown.
        if (MainRole.Instance.level < storeDesc.buylevel)
        {
            Tips.SetTipsText("未达到购买等级", "OnGoodsIconClick");
            return;
        }

        CommonPurchaseAndUseTips useTipsUICommon = MainPanelMgr.Instance.ShowDialog("CommonPurchaseAndUseTips", true) as CommonPurchaseAndUseTips;

        ItemCommonFunc.SetIconBySplitName(ref useTipsUICommon.m_SpriteIcon, itemDesc.itemIcon);
        ItemCommonFunc.setQuartyByItemDesc(ref useTipsUICommon.m_SpriteQuality, itemDesc);

        useTipsUICommon.m_LabelName.text = ItemCommonFunc.GetItemColorString(itemDesc.category, itemDesc.itemQuality) + itemDesc.itemName;
        useTipsUICommon.m_LabelNumber.text = BagMgr.Instance.GetItemCountByItemID(storeDesc.itemid).ToString();
        useTipsUICommon.m_LabelDetail.text = itemDesc.description;

        ItemCommonFunc.SetMoneyType(ref useTipsUICommon.m_SpriteMoneyType, MoneyType.MT_GOLD);

        // Defaults are a limit of 999 and a count of 1, kept when the store has no goods data for
        // this id.
        useTipsUICommon.m_MaxBuyNum = 999;
        useTipsUICommon.m_CurrentBuyNum.Set(1);

        if (gooddata != null)
        {
            useTipsUICommon.m_GoodsPrice = gooddata.Price;
            // A positive MaxBuyTimes limits the count to what remains, e.g. 5 allowed with 3
            // bought leaves 2; with none left, the count starts at 0.
            if (gooddata.MaxBuyTimes > 0)
            {
                useTipsUICommon.m_MaxBuyNum = gooddata.MaxBuyTimes - gooddata.AlreadyBuyTimes;
            }

            if (useTipsUICommon.m_MaxBuyNum > 0)
            {
                useTipsUICommon.m_CurrentBuyNum.Set(1);
            }
            else
            {
                useTipsUICommon.m_CurrentBuyNum.Set(0);
            }

            useTipsUICommon.m_LastBuyNum = useTipsUICommon.m_CurrentBuyNum.Get();
            useTipsUICommon.m_AlreadyBuyTimes = gooddata.AlreadyBuyTimes;
        }

        // m_GoodsId holds the store id, while m_ItemId keeps the item id passed in, which
        // OnBuyItem feeds back into FastPurchase.
        useTipsUICommon.m_GoodsId = storeId;
        useTipsUICommon.m_ItemId = id;
        useTipsUICommon.UpdateNumAndMoney();

        useTipsUICommon.m_BuyCallback = OnBuyCallback;
    }

    //购买逻辑 决定是否可购买... 成功失败等等
    public static void OnBuyCallback(int storeId, int num, int price)
    {
        // Checks run in this order: currency, then count, then jewel bag space; any failure
        // returns before the request is sent.
        if (MainRole.Instance.yuanbao < price)
        {//钱... 弹出充值对话框
            TipsBuyMgr.Inistance.preGoChongzhiDialog();
            return;
        }

        if (num < 1)
        {
            Tips.SetTipsText("购买次数不足", "OnBuyCallback");
            return;
        }

        Configs.Store store = Configs.CsvLoader.GetRecordStore(storeId);

        ItemDataInfo itemDataInfo = RENNOTIA.BagMgr.GetItemFromItemDescConfig(store.itemid);
        if (itemDataInfo != null)
        {
            DataAnalyser.instance.OnEvent(DataEvent.ItemType[itemDataInfo.Category], itemDataInfo.ItemName);
        }

        if (itemDataInfo != null && itemDataInfo.Category == (int)ITEMTYPE.ITEMTYPE_JEWEL)  // 宝石
        {
            Dictionary<BAG_TYPE, int> dict = BagMgr.Instance.GetBagItemsCount();

            // Keeps a margin of five below the jewel bag limit, e.g. with a limit of 100 and 93
            // jewels, buying 3 gives 96 > 95 and is refused.
            if (dict[BAG_TYPE.JEWEL] + num > CsvMgr.GetGlobalConfig().BagCountLimitJewel - 5)
            {
                ItemCommonFunc.FullJewelTips();
                return;
            }
        }

        //购买的逻辑... 
        NetLogicGame.Instance.sendReqBuyStoreItem(storeId, num);

        DataAnalyser.instance.Coin_Use("商城购买", DataEvent.DE_YUANBAO, price, RENNOTIA.MainRole.Instance.yuanbao - price);

    }
}
