/*
 * Displays one row of a login-reward list. AddItem is called once per reward and adds an item icon
 * to the row's grid, filling it from the item table. The take button passes this row's level back
 * through mCallClick, which the owning panel sets when it builds the row.
 */
using UnityEngine;
using RENNOTIA;
public class LoginAwardItem : MonoBehaviour {
	
	public UIGrid m_AwardGrid;
	public UILabel m_LabelDay;
	public UILabel m_LabelButtonTitle;
	public UIButton m_ButtonTake;
	public GameObject m_NoFinish;
	public GameObject m_GetAward;
	public int level = 0;
	
	public delegate void OnCallClick(int level);
	public OnCallClick mCallClick;
	void Start () {
	
	}

	/// <summary>
	/// Each call loads the CommonItem prefab and adds a new child to the grid, so calling AddItem
	/// twice with the same id shows two icons.
	/// </summary>
	public void AddItem(int id,int num)
	{
			GameObject tempCommonItem = NGUITools.AddChild(m_AwardGrid.gameObject, (GameObject)CoreEntry.gResLoader.Load("UI/Prefabs/Item/CommonItem", typeof(GameObject)));
			tempCommonItem.transform.localScale = Vector3.one;
			CommonItem tempScript = tempCommonItem.GetComponent<CommonItem>();
			Configs.ItemDesc itemDesc = Configs.CsvLoader.GetRecordItemDesc(id);
			RENNOTIA.ItemCommonFunc.SetIconBySplitName(ref tempScript.m_SpriteIcon, itemDesc.itemIcon);
			tempScript.m_LabelNumber.text = num.ToString();
			tempScript.m_SpriteHit.gameObject.SetActive(false);
			tempScript.m_LabelNumber.color = Color.white;
			tempScript.m_SpirteChip.gameObject.SetActive(itemDesc.category == (int)ITEMTYPE.ITEMTYPE_CARDCHIP);
			tempScript.m_TextureQuality.gameObject.SetActive(false);
			tempScript.m_TextureQualityfang.gameObject.SetActive(true);
			// Quality colors are applied only when the quality lies inclusively between white and
			// the maximum; outside that range the frame keeps its prefab color.
			if(itemDesc.itemQuality<=(int)MsgData_Item.Item_Quality.QUALITY_MAX && itemDesc.itemQuality>=(int)MsgData_Item.Item_Quality.QUALITY_WHITE)
			{
				tempScript.m_TextureQuality.color = RENNOTIA.ItemConstNameMap.cQuartyCommonNameColorMap[itemDesc.itemQuality];
				tempScript.m_TextureQualityfang.color = RENNOTIA.ItemConstNameMap.cQuartyCommonNameColorMap[itemDesc.itemQuality];
			}

			// For card chips the quality number itself is used as the sprite name, so quality 3
			// selects sprite "3".
			if (itemDesc.category == (int)ITEMTYPE.ITEMTYPE_CARDCHIP)
			{
				tempScript.m_SpriteQuality.spriteName = itemDesc.itemQuality.ToString();
			}
			else
			{
				RENNOTIA.ItemCommonFunc.setQuartyByItemDesc(ref tempScript.m_SpriteQuality, itemDesc, string.Empty);
			}
			
			tempScript.m_LabelName.text = string.Empty;
			tempScript.m_Id = id;
			// Asks the grid to lay out again so the new icon takes its place beside the earlier
			// ones.
			m_AwardGrid.repositionNow = true;
	}

	public void OnGetClick()
	{
		// Does nothing until the owner has assigned a callback.
		if(mCallClick != null)
		{
			mCallClick(level);
		}
	}
}
