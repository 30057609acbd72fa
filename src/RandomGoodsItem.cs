/*
 * One cell in the discount shop list: it shows a shop slot's item, price, discount and bought
 * state, and starts a purchase. Init and UpdateData fill the cell from a GoodItemData wrapping a
 * server record. The buy button reads the player's balance in the slot's currency, asks for
 * confirmation, then sends a buy request carrying the slot index.
 */
using UnityEngine;
using RENNOTIA;
using Configs;

public class RandomGoodsItem : BaseDragChild
{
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
	public GameObject m_Purchased;
	public GameObject m_Effect;
	public UISprite m_SpriteEffect;
	public UITexture m_TextureQuality;
	public UITexture m_TextureQualityfang;

	/// <summary>
	/// Set only by InitData; UpdateData reads it, so Init must run before UpdateData.
	/// </summary>
	private GoodItemData m_itemData;
	[HideInInspector]
	public int m_Itemid;
	[HideInInspector]
	public int m_index;
	[HideInInspector]
	public IconClickCallback m_IconClickCallback = null;

	void Start()
	{
		UIEventListener.Get(m_SpriteQuality.gameObject).onClick = OnIconClick;
		UIEventListener.Get(m_ButtonBuy.gameObject).onClick = OnBuyClick;
	}
	
	void OnBuyClick(GameObject obj)
	{
		// costid is 1-based: 1 selects m_PropStr[0] ("money") and 2 selects "yuanbao". Reflection
		// reads that MainRole field and casts it to int; any other costid falls outside the
		// arrays.
		int money = (int)typeof(MainRole).GetField(RandomMallMgr.Instance.m_PropStr[m_itemData.BuyInfo.costid - 1]).GetValue(MainRole.Instance);
		// Reads the label, which holds the discounted price set by InitData, so the check uses the
		// price the player sees.
		int price = int.Parse(m_LabelPrice.text);
		if (money < price)
		{
			Tips.SetTipsText("你的" + RandomMallMgr.Instance.m_MoneyNameStr[m_itemData.BuyInfo.costid - 1] + "不足","OnBuyCallback");
			return;
		}
		// 花费
		ItemDesc desc = CsvLoader.GetRecordItemDesc(m_Itemid);
		// charge is passed as the dialog's callback, so the request is sent from there rather than
		// here.
		TipsDialog.SetTipsText(string.Format("是否花费{0}{1}购买{2}？", m_LabelPrice.text, RandomMallMgr.Instance.m_MoneyNameStr[m_itemData.BuyInfo.costid - 1], desc.itemName), charge);
	}

	private void charge()
	{
		NetLogicGame.Instance.sentReqBuyRandShopItem((byte)m_index);
	}

	void OnBuyCallback(int itemid, int num, int price)
	{
	}

	void OnIconClick(GameObject obj)
    {
		ItemDetailDynamicTips tips = (ItemDetailDynamicTips)MainPanelMgr.Instance.ShowDialog("ItemDetailDynamicTips");
		tips.SetDetail(m_Itemid);
    }
    /// <summary>
    /// Shows item details while pressed and hides them on release.
    /// </summary>
    void OnIconPress(GameObject obj, bool state)
    {
		if (state)
		{
			ItemDetailDynamicTips tips = (ItemDetailDynamicTips)MainPanelMgr.Instance.ShowDialog("ItemDetailDynamicTips");
			tips.SetDetail(m_Itemid);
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
		GoodItemData tmpData = data as GoodItemData;
		// Skips data for another slot, so a broadcast update refreshes only the cell showing that
		// nindex.
		if (m_itemData.BuyInfo.nindex != tmpData.BuyInfo.nindex)
			return;
		InitData(data);
    }
	
	void InitData(object data)
    {
		GoodItemData tmpData = data as GoodItemData;
		m_itemData = tmpData;
		m_index = (int)m_itemData.BuyInfo.nindex;
		m_Itemid = (int)m_itemData.BuyInfo.itemid;
		ItemDesc desc = CsvLoader.GetRecordItemDesc(m_Itemid);

		gameObject.name = m_Itemid.ToString();
		string color = ItemCommonFunc.GetItemColorString(desc.category, desc.itemQuality);
		m_LabelName.text = color + desc.itemName + " x" + m_itemData.BuyInfo.ncnt;
		ItemCommonFunc.SetIconBySplitName(ref m_SpriteIcon, desc.itemIcon);
		m_TextureQuality.gameObject.SetActive(false);
		// The square quality frame shows only above BLUE; the other quality texture is always
		// hidden.
		m_TextureQualityfang.gameObject.SetActive(desc.itemQuality > (int)ITEM_COMMON_QUALITY.BLUE);
		// Keeps the colour-map lookup within the WHITE..MAX quality range.
		if (desc.itemQuality >= (int)MsgData_Item.Item_Quality.QUALITY_WHITE && desc.itemQuality <= (int)MsgData_Item.Item_Quality.QUALITY_MAX)
		{
			m_TextureQuality.color = ItemConstNameMap.cQuartyCommonNameColorMap[desc.itemQuality];
			m_TextureQualityfang.color = ItemConstNameMap.cQuartyCommonNameColorMap[desc.itemQuality];
		}
		if (desc.category == (int)ITEMTYPE.ITEMTYPE_CARDCHIP)
		{
			ItemCommonFunc.setQuartyByItemDesc(ref m_SpriteQuality, desc);
		}
		else
		{
			ItemCommonFunc.setQuartyByItemDesc(ref m_SpriteQuality, desc);
		}
		
		m_LabelTimes.text = string.Format("可购买{0}件", m_itemData.BuyInfo.ncnt);
		m_LabelTimes.gameObject.SetActive(false);
		// bttype 0 shows the buy button and 1 shows the purchased marker; any other value hides
		// both.
		m_ButtonBuy.gameObject.SetActive(m_itemData.BuyInfo.bttype == 0);
		m_Purchased.gameObject.SetActive(m_itemData.BuyInfo.bttype == 1);
		m_SpriteTag.gameObject.SetActive(false);
		// discount is a percentage: 80 gives FloorToInt(8.0) = 8 before the suffix. A value of 0
		// or 100 and above shows no tag.
		if (m_itemData.BuyInfo.discount > 0 && m_itemData.BuyInfo.discount < 100)
		{
			m_SpriteTag.gameObject.SetActive(true);
			m_DiscountLabel.text = string.Format("{0}折", Mathf.FloorToInt(m_itemData.BuyInfo.discount / (float)10));
		}
		m_LabelDesc.text = desc.description;
		m_SpriteMoneyType.spriteName = RandomMallMgr.Instance.m_MoneyTypeIconStr[m_itemData.BuyInfo.costid - 1];
		// Example: price 500 at discount 80 gives 500*80/100 = 400, with integer division
		// truncating. A discount of 0 keeps the full price.
		m_LabelPrice.text = (m_itemData.BuyInfo.discount > 0 ? (m_itemData.BuyInfo.price * m_itemData.BuyInfo.discount) / 100 : m_itemData.BuyInfo.price).ToString();
    }

    public class GoodItemData
    {
		public MsgData_RandShopItem BuyInfo;
    }
	public delegate void IconClickCallback(int index);
}
