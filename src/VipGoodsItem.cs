/*
 * Displays one reward item. Init fills the quality frame, icon, count and name from an item
 * config, and pressing the item shows a detail tip that is hidden again on release.
 */
using RENNOTIA;
using UnityEngine;
using Configs;

public class VipGoodsItem : MonoBehaviour
{
    public UISprite		 m_SpriteQuality;
	public UISprite		 m_SpriteIcon;
	public UILabel		 m_LabelNumber;
    public UILabel		 m_LabelName;
    public UITexture m_textureFang;
    public UITexture m_textureYuan;
	public int  mItemId = 0;

	// Use this for initialization
	void Start () {
		UIEventListener.Get(gameObject).onPress = OnItemPress;
	}

    /// <summary>
    /// Wraps the config in an ItemDataInfo to get its quality and category. Both overlay textures
    /// take the quality colour; the round one shows only for materials and the square one only for
    /// debris.
    /// </summary>
    public void Init(ItemDesc item, int num)
    {
        m_SpriteQuality.spriteName = item.itemQuality.ToString();
        ItemCommonFunc.SetIconBySplitName(ref m_SpriteIcon, item.itemIcon);
        m_LabelNumber.text = num.ToString();
        m_LabelName.text = item.itemName;
        mItemId = item.itemID;

        ItemDataInfo itemDateInfo = new ItemDataInfo();
        itemDateInfo.ItemConfig = item;

        m_textureYuan.color = ItemConstNameMap.cQuartyCommonNameColorMap[itemDateInfo.ItemQuality];
        m_textureFang.color = ItemConstNameMap.cQuartyCommonNameColorMap[itemDateInfo.ItemQuality];

        if (itemDateInfo.Category == (int)EItemType.DEBRIS)
            ItemCommonFunc.setQuartyByItemDataInfo(ref m_SpriteQuality, itemDateInfo, string.Empty);
        else
            ItemCommonFunc.setQuartyByItemDataInfo(ref m_SpriteQuality, itemDateInfo, string.Empty);
        m_textureYuan.gameObject.SetActive(itemDateInfo.Category == (int)EItemType.MATERIAL);
        m_textureFang.gameObject.SetActive(itemDateInfo.Category == (int)EItemType.DEBRIS);
    }

	public void OnItemPress(GameObject obj, bool state)
    {
        // An id of 0, the default before Init sets one, shows no tip.
        if (mItemId == 0) return;

        if (state)
        {
            // The tip is placed at the quality sprite's world position.
            ItemDetailTips mItemDetailTips = (ItemDetailTips)MainPanelMgr.Instance.ShowDialog("ItemDetailTips", true, 0);
            mItemDetailTips.SetDetail(m_SpriteQuality.gameObject.transform.position, mItemId);
        }
        else
        {
            MainPanelMgr.Instance.HideDialog("ItemDetailTips", true);
        }
    }
}
