/*
 * Shows one limited-time discount offer. It holds the reward icons, the old and discounted prices,
 * the discount, the times left and three state widgets. The panel fills the fields, and the buy
 * and recharge buttons pass the row's level back through the mBuyClick and mRechargeClick
 * delegates.
 */
using UnityEngine;

using RENNOTIA;
using Configs;

public class LimitTimeDiscountItem : MonoBehaviour {


    /// <summary>
    /// Click callback shape. It receives the row's level, which the discount panel sets to the
    /// offer's piece number.
    /// </summary>
    public delegate void OnCallClick(int level);
    public UIGrid m_AwardGrid;
    public UILabel m_LabelDay;

    public UIButton m_ButtonTake;
    public GameObject m_NoFinish;
    public GameObject m_GetAward;
    public UILabel m_OldPrice;
    public UILabel m_CurrPrice;
    public UILabel m_currDiscount;
	public UILabel m_leftTime;
    public int level;
    public OnCallClick mRechargeClick;   
    public OnCallClick mBuyClick;

 
	void Start () {
	
	}

    /// <summary>
    /// Creates a new CommonItem under the award grid on each call, so callers clear the grid before
    /// refilling it. The quality tint is set only when the item's quality lies between white and
    /// the maximum. Card chips show the chip marker and use the quality number as the sprite name.
    /// </summary>
    public void AddItem(int id, int num)
    {
        GameObject tempobj = NGUITools.AddChild(m_AwardGrid.gameObject, CoreEntry.gResLoader.Load("UI/Prefabs/Item/CommonItem", typeof(GameObject)) as GameObject);
        tempobj.transform.localScale = Vector3.one;
        CommonItem script = tempobj.GetComponent<CommonItem>();
        ItemDesc desc = CsvLoader.GetRecordItemDesc(id);
        ItemCommonFunc.SetIconBySplitName(ref script.m_SpriteIcon, desc.itemIcon);
        script.m_LabelNumber.text = num.ToString();
        script.m_SpriteHit.gameObject.SetActive(false);
        script.m_LabelNumber.color = Color.white;
        script.m_SpirteChip.gameObject.SetActive(desc.category == (int)ITEMTYPE.ITEMTYPE_CARDCHIP);
        script.m_TextureQuality.gameObject.SetActive(false); 
        script.m_TextureQualityfang.gameObject.SetActive(true); 
        if (desc.itemQuality >= (int)MsgData_Item.Item_Quality.QUALITY_WHITE && desc.itemQuality <= (int)MsgData_Item.Item_Quality.QUALITY_MAX)
        {
            script.m_TextureQuality.color = ItemConstNameMap.cQuartyCommonNameColorMap[desc.itemQuality];
            script.m_TextureQualityfang.color = ItemConstNameMap.cQuartyCommonNameColorMap[desc.itemQuality];
        }
        if (desc.category == (int)ITEMTYPE.ITEMTYPE_CARDCHIP)
        {
            script.m_SpriteQuality.spriteName = desc.itemQuality.ToString();
        }
        else
        {
            ItemCommonFunc.setQuartyByItemDesc(ref script.m_SpriteQuality, desc,string.Empty);
        }
        script.m_LabelName.text = string.Empty;
        script.m_Id = id;
        // Asks the grid to lay out its children again once the new icon has been added.
        m_AwardGrid.repositionNow = true;
    }

    public void BuyClick()
    {
        // The delegates stay null until the panel assigns them, and a click does nothing until
        // then.
        if (mBuyClick != null)
        {
            mBuyClick(level);
        }
    }

    public void RechargeClick()
    {
        if (mRechargeClick != null)
        {
            mRechargeClick(level);
        }
    }



}
