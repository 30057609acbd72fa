/*
 * A picker row for one dragon ball in PanelJinNangChangeTeam. It shows the icon, quality frame,
 * colour-prefixed name and attribute text from BagMgr. The panel reads tableRecord for clicks and
 * in-team marking, and switches m_inTeam.
 */
using UnityEngine;
using RENNOTIA;
using Configs;
public class TeamDragonBallBar : MonoBehaviour
{
    public UISprite m_curSelIcon;
    public UISprite m_curFrame;
    public UISprite m_inTeam;
    public UILabel m_curSelName;
    public UILabel m_desc;
    public ItemDesc tableRecord;
    void Start()
    {

    }

    public void setJinNangData(ItemDesc itemRecord)
    {
        m_curFrame.spriteName = itemRecord.itemQuality.ToString();
        string ss = AttrViewUtil.strColorStarLevel[itemRecord.itemQuality - 1];
        m_curSelName.text = ss + itemRecord.itemName;
        tableRecord = itemRecord;

        // The ItemDesc ID must resolve in BagMgr, since MakeAttrString is called on the result
        // without a check.
        ItemDataInfo item = BagMgr.GetItemFromItemDescConfig(itemRecord.itemID);
        m_desc.text = item.MakeAttrString();
        ItemCommonFunc.SetIconBySplitName(ref m_curSelIcon, itemRecord.itemIcon);
    }
}
