/*
 * Shows one store entry and runs its purchase flow. Init and UpdateData pass a GoodItemData to
 * InitData, which looks up the Store and ItemDesc config rows by store id and fills the sprites
 * and labels. ShowBuyInfo then applies the server's purchase record: today's buy count, a price
 * that can change with that count, and a discount tag. Start wires the icon to an item-detail
 * dialog and the buy button to OnBuyClick. OnBuyClick checks the limits, then opens
 * CommonPurchaseTips, whose callback OnBuyCallback checks both currency balances before sending
 * the buy request. The record's reqtype and reqtype1 index the three parallel eight-entry string
 * arrays, so they must lie in 0..7.
 */
using UnityEngine;


public class GoodsItem : BaseDragChild
{
    public class GoodItemData
    {
        public int StoreID;
        public RENNOTIA.MsgData_stStoreItemInfo BuyInfo;
    }

    /// <summary>
    /// Receives a store id.
    /// </summary>
    public delegate void IconClickCallback(int index);

    private string[] m_MoneyTypeIconStr = new string[8] { "jb_icon", "Prop_xiyubi", "JJC_lp_icon", "Prop_lingqi", "rongyu", "Prop_gongxun", "Prop_shengwang", "jxrank" };

    public UISprite m_SpriteTag;

    public UILabel m_DiscountLabel;

    public UISprite m_SpriteIcon;

    public UISprite m_SpriteQuality;

    public UILabel m_LabelName;

    public UISprite m_PriceBG;

    public UISprite m_SpriteMoneyType;

    public UILabel m_LabelPrice;

    public UISprite m_SpriteMoneyType1;

    public UILabel m_LabelPrice1;

    public UILabel m_LabelDesc;

    public UILabel m_LabelTimes;

    public UIButton m_ButtonBuy;

    public GameObject m_Effect;

    public UISprite m_SpriteEffect;

    public UITexture m_TextureQuality;

    public UITexture m_TextureQualityfang;

    [HideInInspector]
    public int m_StoreId;

    [HideInInspector]
    public int m_AlreadyBuyTimes;

    [HideInInspector]
    public int m_MaxTimsPerDay;

    /// <summary>
    /// When set, the buy button passes m_StoreId to this callback and skips all of its own checks
    /// and the purchase dialog.
    /// </summary>
    [HideInInspector]
    public IconClickCallback m_IconClickCallback;

    private string[] m_MoneyNameStr = new string[8] { "元宝", "西域币", "声望", "斩将币", "攻城币", "军团币", "声望", "功勋" };

    /// <summary>
    /// Names public fields on MainRole that OnBuyCallback reads by reflection. Each entry must
    /// match a field holding a boxed int, or the cast in OnBuyCallback throws.
    /// </summary>
    private string[] m_PropStr = new string[8] { "yuanbao", "xiyubi", "skyladderFame", "xuezhanbi", "gongchengbi", "juntuanbi", "skyladderFame", "gongxun" };

    public int AlreadyBuyTimes
    {
        get
        {
            return m_AlreadyBuyTimes;
        }
        // The remaining count is recomputed in both setters, so the label is correct whichever one
        // is set last. For example, a max of 5 with 2 bought shows 3.
        set
        {
            m_AlreadyBuyTimes = value;
            m_LabelTimes.text = $"今日可购买{m_MaxTimsPerDay - m_AlreadyBuyTimes}次";
        }
    }

    public int MaxTimsPerDay
    {
        get
        {
            return m_MaxTimsPerDay;
        }
        set
        {
            m_MaxTimsPerDay = value;
            m_LabelTimes.text = $"今日可购买{m_MaxTimsPerDay - m_AlreadyBuyTimes}次";
        }
    }

    private void Start()
    {
        UIEventListener.Get(m_SpriteQuality.gameObject).onClick = OnIconClick;
        UIEventListener.Get(m_ButtonBuy.gameObject).onClick = OnBuyClick;
    }

    private void OnBuyClick(GameObject obj)
    {
        // The bag, daily-limit and level checks run only when no external callback is set.
        if (m_IconClickCallback != null)
        {
            m_IconClickCallback(m_StoreId);
        }
        else
        {
            if (RENNOTIA.ItemCommonFunc.IsFullBag())
            {
                RENNOTIA.ItemCommonFunc.FullBagTips();
                return;
            }
            // A max of 0 means no daily limit. With a max of 5 and 5 bought, 5 - 5 = 0 < 1, so the
            // purchase is blocked.
            if (MaxTimsPerDay > 0 && MaxTimsPerDay - AlreadyBuyTimes < 1)
            {
                RENNOTIA.Tips.SetTipsText("今日购买次数达到上限", "OnBuyClick");
                return;
            }
            Configs.Store recordStore = Configs.CsvLoader.GetRecordStore(m_StoreId);

            Configs.ItemDesc recordItemDesc = Configs.CsvLoader.GetRecordItemDesc(recordStore.itemid);
            if (RENNOTIA.MainRole.Instance.level < recordStore.buylevel)
            {
                RENNOTIA.Tips.SetTipsText("未达到购买等级", "OnGoodsIconClick");
                return;
            }

            CommonPurchaseTips commonPurchaseTips = (CommonPurchaseTips)MainPanelMgr.Instance.ShowDialog("CommonPurchaseTips");
            RENNOTIA.ItemCommonFunc.SetIconBySplitName(ref commonPurchaseTips.m_SpriteIcon, recordItemDesc.itemIcon);
            RENNOTIA.ItemCommonFunc.setQuartyByItemDesc(ref commonPurchaseTips.m_SpriteQuality, recordItemDesc);
            commonPurchaseTips.m_LabelName.text = recordItemDesc.itemName;
            commonPurchaseTips.m_LabelNumber.text = RENNOTIA.BagMgr.Instance.GetItemCountByItemID(recordStore.itemid).ToString();
            commonPurchaseTips.m_LabelDetail.text = recordItemDesc.description;
            commonPurchaseTips.m_SpriteMoneyType.spriteName = m_MoneyTypeIconStr[recordStore.reqtype];
            // The unit price is read back from the price label, which ShowBuyInfo may have
            // replaced with the dynamic price. The label must hold a plain integer or int.Parse
            // throws.
            commonPurchaseTips.m_GoodsPrice = int.Parse(m_LabelPrice.text);
            if (MaxTimsPerDay > 0)
            {
                commonPurchaseTips.m_MaxBuyNum = MaxTimsPerDay - AlreadyBuyTimes;
            }
            else
            {
                // With no daily limit, the dialog's quantity is capped at 999.
                commonPurchaseTips.m_MaxBuyNum = 999;
            }
            commonPurchaseTips.m_GoodsId = m_StoreId;
            commonPurchaseTips.UpdateNumAndMoney();
            // The callback is attached after UpdateNumAndMoney, so the dialog only calls
            // OnBuyCallback on a later confirm.
            commonPurchaseTips.m_BuyCallback = OnBuyCallback;
        }
    }

    /// <summary>
    /// The dialog passes the total price of the first currency. The second currency's total is
    /// rebuilt here from m_LabelPrice1: a label of 20 with num 3 gives 60. Both balances are
    /// compared, and the request is sent only if neither falls short.
    /// </summary>
    private void OnBuyCallback(int storeId, int num, int price)
    {
        Configs.Store recordStore = Configs.CsvLoader.GetRecordStore(storeId);
        // Reflection looks up a public field, named by the m_PropStr entry, on the role object's
        // runtime type. GetField returns null for a missing name, and the following GetValue call
        // would then throw.
        int balance = (int)RENNOTIA.MainRole.Instance.GetType().GetField(m_PropStr[recordStore.reqtype]).GetValue(RENNOTIA.MainRole.Instance);
        if (balance < price)
        {
            // Store id 2 opens a dedicated dialog instead of the generic shortage tip.
            if (storeId == 2)
            {
                MainPanelMgr.Instance.ShowDialog("TipsYuanBao");
            }
            else
            {
                RENNOTIA.Tips.SetTipsText("你的" + m_MoneyNameStr[recordStore.reqtype] + "不足", "OnBuyCallback");
            }
            return;
        }
        // The second-currency check runs even when reqItemCnt1 is 0, but then the price is 0 and
        // any non-negative balance passes.
        balance = (int)RENNOTIA.MainRole.Instance.GetType().GetField(m_PropStr[recordStore.reqtype1]).GetValue(RENNOTIA.MainRole.Instance);
        price = int.Parse(m_LabelPrice1.text) * num;
        if (balance < price)
        {
            if (storeId == 2)
            {
                MainPanelMgr.Instance.ShowDialog("TipsYuanBao");
            }
            else
            {
                RENNOTIA.Tips.SetTipsText("你的" + m_MoneyNameStr[recordStore.reqtype1] + "不足", "OnBuyCallback");
            }
        }
        else
        {
            RENNOTIA.NetLogicGame.Instance.sendReqBuyStoreItem(storeId, num);
        }
    }

    private void OnIconClick(GameObject obj)
    {
        Configs.Store recordStore = Configs.CsvLoader.GetRecordStore(m_StoreId);
        ItemDetailDynamicTips itemDetailDynamicTips = (ItemDetailDynamicTips)MainPanelMgr.Instance.ShowDialog("ItemDetailDynamicTips");
        itemDetailDynamicTips.SetDetail(recordStore.itemid);
    }

    /// <summary>
    /// Pressing opens the detail dialog and releasing hides it.
    /// </summary>
    private void OnIconPress(GameObject obj, bool state)
    {
        if (state)
        {
            Configs.Store recordStore = Configs.CsvLoader.GetRecordStore(m_StoreId);
            ItemDetailDynamicTips itemDetailDynamicTips = (ItemDetailDynamicTips)MainPanelMgr.Instance.ShowDialog("ItemDetailDynamicTips");
            itemDetailDynamicTips.SetDetail(recordStore.itemid);
        }
        else
        {
            MainPanelMgr.Instance.HideDialog("ItemDetailDynamicTips");
        }
    }

    public override void Init(object data)
    {
        InitData(data);
    }

    public override void UpdateData(object data)
    {
        GoodItemData goodItemData = data as GoodItemData;
        // An m_StoreId of 0 means no entry is bound yet. A non-zero id that differs from the
        // incoming one causes the update to be ignored, so this entry only refreshes its own row.
        // data must be a GoodItemData, or the cast yields null and the field access throws.
        if (m_StoreId != 0 && m_StoreId != goodItemData.StoreID)
        {
            return;
        }
        InitData(data);
    }

    private void InitData(object data)
    {
        GoodItemData goodItemData = data as GoodItemData;
        Configs.Store recordStore = Configs.CsvLoader.GetRecordStore(goodItemData.StoreID);
        Configs.ItemDesc recordItemDesc = Configs.CsvLoader.GetRecordItemDesc(recordStore.itemid);
        // The GameObject is named after the store id.
        name = goodItemData.StoreID.ToString();
        m_StoreId = recordStore.id;
        MaxTimsPerDay = recordStore.maxtimeperday;
        // AlreadyBuyTimes is set after MaxTimsPerDay, so the label ends showing the full daily
        // count until ShowBuyInfo supplies the real count.
        AlreadyBuyTimes = 0;
        string tempNameColorStr = RENNOTIA.ItemCommonFunc.GetItemColorString(recordItemDesc.category, recordItemDesc.itemQuality);
        m_LabelName.text = tempNameColorStr + recordItemDesc.itemName;
        RENNOTIA.ItemCommonFunc.SetIconBySplitName(ref m_SpriteIcon, recordItemDesc.itemIcon);
        m_TextureQuality.gameObject.SetActive(false);
        m_TextureQualityfang.gameObject.SetActive(true);   
        // The texture color is set only for qualities within the enum's WHITE..MAX range. Other
        // values keep the previous color.
        if (recordItemDesc.itemQuality >= (int)RENNOTIA.MsgData_Item.Item_Quality.QUALITY_WHITE && recordItemDesc.itemQuality <= (int)RENNOTIA.MsgData_Item.Item_Quality.QUALITY_MAX)
        {
            m_TextureQuality.color = RENNOTIA.ItemConstNameMap.cQuartyCommonNameColorMap[recordItemDesc.itemQuality];
            m_TextureQualityfang.color = RENNOTIA.ItemConstNameMap.cQuartyCommonNameColorMap[recordItemDesc.itemQuality];
        }
        if (recordItemDesc.category == (int)RENNOTIA.ITEMTYPE.ITEMTYPE_CARDCHIP || recordStore.storetype == 7)
        {
            RENNOTIA.ItemCommonFunc.setQuartyByItemDataInfo(ref m_SpriteQuality, RENNOTIA.BagMgr.GetItemFromItemDescConfig(recordStore.itemid));
        }
        else
        {
            RENNOTIA.ItemCommonFunc.setQuartyByItemDataInfo(ref m_SpriteQuality, RENNOTIA.BagMgr.GetItemFromItemDescConfig(recordStore.itemid));
        }
        if (recordStore.storetype == 7)
        {
            m_SpriteIcon.SetDimensions(73, 73);
        }
        m_SpriteTag.gameObject.SetActive(false);
        m_LabelDesc.text = recordItemDesc.description;
        // A positive second cost shows the second currency and widens the price background. The
        // width is not reset in the else branch.
        if (recordStore.reqItemCnt1 > 0)
        {
            m_SpriteMoneyType1.gameObject.SetActive(true);
            m_LabelPrice1.gameObject.SetActive(true);
            m_PriceBG.width = 238;
        }
        else
        {
            m_SpriteMoneyType1.gameObject.SetActive(false);
            m_LabelPrice1.gameObject.SetActive(false);
        }
        m_SpriteMoneyType.spriteName = m_MoneyTypeIconStr[recordStore.reqtype];
        m_LabelPrice.text = recordStore.reqItemCnt.ToString();
        m_SpriteMoneyType1.spriteName = m_MoneyTypeIconStr[recordStore.reqtype1];
        m_LabelPrice1.text = recordStore.reqItemCnt1.ToString();
        if (goodItemData.BuyInfo != null)
        {
            ShowBuyInfo(goodItemData.BuyInfo);
        }
    }

    private void ShowBuyInfo(RENNOTIA.MsgData_stStoreItemInfo data)
    {
        Configs.Store recordStore = Configs.CsvLoader.GetRecordStore(data.mid);
        // Below the buy level, AlreadyBuyTimes stays at the 0 set by InitData, and the times label
        // shows the required level instead.
        if (RENNOTIA.MainRole.Instance.level >= recordStore.buylevel)
        {
            AlreadyBuyTimes = (int)data.buytimestoday;
        }
        else
        {
            m_LabelTimes.text = recordStore.buylevel + "级开放购买";
        }
        if (recordStore.change == 1)
        {
            // The price is looked up for the next purchase, which is today's count + 1. A result
            // of -1 means no entry, so the config price stays.
            int price = StorePriceMgr.Instance.GetPrice(data.mid, AlreadyBuyTimes + 1);
            if (price != -1)
            {
                m_LabelPrice.text = price.ToString();
                // The tag appears only when the price is below the record's price. The non-zero
                // check keeps the divisor from being zero. For example, price 45 over
                // correctlyprice 100 gives 4.5, floored to 4.
                if (price < recordStore.price && recordStore.correctlyprice != 0)
                {
                    m_DiscountLabel.text = string.Format("{0}折", Mathf.FloorToInt(price / (float)recordStore.correctlyprice * 10f));
                    m_SpriteTag.gameObject.SetActive(value: true);
                    return;
                }
            }
        }
        // Reached when there is no price change, no dynamic price, or no discount, so the tag
        // stays hidden.
        m_SpriteTag.gameObject.SetActive(value: false);
    }
}
