/*
 * Fills one list row for a jewel item: quality frame, icon, coloured name and its level in two
 * label formats. ShowHeadIcon needs InitData first; it shows the head of the hero whose uid is in
 * mRoleID, and leaves the head sprite as it was when no card matches.
 */
using UnityEngine;
using RENNOTIA;

public class JewelItem : MonoBehaviour
{
	public UISprite m_SpriteQuality;
	public UISprite m_SpriteIcon;
	public UILabel m_LabelName;
	public UILabel m_LabelLevel0;
	public UILabel m_LabelLevel1;
    public UISprite m_SpriteHeadIcon;

	private ItemDataInfo m_Info;
    public ItemDataInfo Info { get { return m_Info; } }

	public void InitData(ItemDataInfo info)
	{
		m_Info = info;
		ItemCommonFunc.setQuartyByItemDataInfo(ref m_SpriteQuality, info);
		ItemCommonFunc.SetIconBySplitName(ref m_SpriteIcon, info.ItemIcon);
		string colorStr = ItemCommonFunc.GetItemColorString(info.Category, info.ItemQuality);
		m_LabelName.text = colorStr + info.ItemName;
		m_LabelLevel0.text = info.ItemEquipAttr.mLevel + "级";
		m_LabelLevel1.text = "Lv." + info.ItemEquipAttr.mLevel;
	}

    public void ShowHeadIcon()
    {
        int roleid = m_Info.ItemEquipAttr.mRoleID;
        PlayerAttr attr = CardMgr.Instance.getCardByUID(roleid);
        if (attr != null)
        {
            m_SpriteHeadIcon.gameObject.SetActive(true);
            ItemCommonFunc.SetIconBySplitName(ref m_SpriteHeadIcon, attr.CreatureDisplayDesc.headIcon);
        }
    }
}
