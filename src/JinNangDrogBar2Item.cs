/*
 * Fills a row with an item's icon, quality frame, colour-prefixed name and a star slider set to
 * the item's quality. The record is kept in tableRecord.
 */
using UnityEngine;
using Configs;
using RENNOTIA;

public class JinNangDrogBar2Item : MonoBehaviour
{
    public UISprite m_curSelIcon;
    public UISprite m_curFrame;
    public UISprite m_inTeam;
    public UILabel m_curSelName;
    public UISliderEx m_curSlider;
    public ItemDesc tableRecord;

    void Start()
    {

    }

    public void setJinNangData(ItemDesc itemRecord)
    {
        m_curFrame.spriteName = itemRecord.itemQuality.ToString();
        // itemRecord must be non-null with a quality of at least 1, since quality 1 maps to index
        // 0 of the colour prefixes.
        string ss = AttrViewUtil.strColorStarLevel[itemRecord.itemQuality - 1];
        m_curSelName.text = ss + itemRecord.itemName;
        m_curSlider.CurValue = itemRecord.itemQuality;
        tableRecord = itemRecord;
        ItemCommonFunc.SetIconBySplitName(ref m_curSelIcon, itemRecord.itemIcon);
    }
}
