/*
 * Holds the widgets of one level reward row and fills its award grid. AddItem spawns a CommonItem
 * icon for an item id and count, styles it from the item's description record, and flags the grid
 * to lay itself out again. OnGetClick passes the row's level to mCallClick, which the panel sets
 * when it creates the row.
 */
using UnityEngine;
using RENNOTIA;
using Configs;

public class SignInLevelAwardItem : MonoBehaviour {

	public UIGrid m_AwardGrid;
	public UILabel m_LabelDay;
	public UILabel m_LabelButtonTitle;
	public UIButton m_ButtonTake;
	public GameObject m_NoFinish;
	public GameObject m_GetAward;
	public int level;
	public delegate void OnCallClick(int level);
	public OnCallClick mCallClick;
	// Use this for initialization
	void Start () {
	
	}

	public void AddItem(int id, int num)
	{
		// Each call adds a new icon under the grid, so callers empty the grid before refilling a
		// row.
		GameObject iconObj = NGUITools.AddChild(m_AwardGrid.gameObject, (GameObject)CoreEntry.gResLoader.Load("UI/Prefabs/Item/CommonItem", typeof(GameObject)));
		iconObj.transform.localScale = Vector3.one;
		CommonItem commonItem = iconObj.GetComponent<CommonItem>();
		Configs.ItemDesc record = CsvLoader.GetRecordItemDesc(id);
		ItemCommonFunc.SetIconBySplitName(ref commonItem.m_SpriteIcon, record.itemIcon);
		commonItem.m_LabelNumber.text = num.ToString();
		commonItem.m_SpriteHit.gameObject.SetActive(false);
		commonItem.m_LabelNumber.color = Color.white;
		// The chip marker is shown only for items in the equip chip category.
		commonItem.m_SpirteChip.gameObject.SetActive(record.category == (int)CatagoryType.EF_CATAGORY_EQUIP_CHIP);
		commonItem.m_TextureQuality.gameObject.SetActive(false);
		commonItem.m_TextureQualityfang.gameObject.SetActive(true);
		// Quality colors are applied only when the quality lies between QUALITY_WHITE and
		// QUALITY_MAX, which keeps the color map index in that range.
		if (record.itemQuality >= (int)MsgData_Item.Item_Quality.QUALITY_WHITE && record.itemQuality <= (int)MsgData_Item.Item_Quality.QUALITY_MAX)
		{
			commonItem.m_TextureQuality.color = ItemConstNameMap.cQuartyCommonNameColorMap[record.itemQuality];
			commonItem.m_TextureQualityfang.color = ItemConstNameMap.cQuartyCommonNameColorMap[record.itemQuality];
		}
		if (record.category == (int)CatagoryType.EF_CATAGORY_EQUIP_CHIP)
		{
			// Chip items use their quality number as the sprite name; every other item takes its
			// sprite from setQuartyByItemDesc.
			commonItem.m_SpriteQuality.spriteName = record.itemQuality.ToString();
		}
		else
		{
			ItemCommonFunc.setQuartyByItemDesc(ref commonItem.m_SpriteQuality, record, string.Empty);
		}
		commonItem.m_LabelName.text = string.Empty;
		commonItem.m_Id = id;
		// Setting repositionNow has the grid lay out the new icon on its next update.
		m_AwardGrid.repositionNow = true;
	}
	public void OnGetClick()
	{
		// Without a callback assigned, clicking does nothing.
		if (mCallClick != null)
		{
			mCallClick(level);
		}
	}
}
