/*
 * A row for one owned dragon ball, cloned by DialogViewJinNang. It shows the icon, quality frame,
 * colour-prefixed name and description, and hides the tip circle on Start. The caller switches
 * m_btnObject itself.
 */
using UnityEngine;
using RENNOTIA;
using Configs;

public class JinNangDrogBarItem : MonoBehaviour
{

    public UISprite m_curSelIcon;
    public UISprite m_curFrame;
    public UILabel m_curSelName;
    public UISliderEx m_curSlider;
    public UILabel m_desc;
    public UISprite m_tipCircle;

    public GameObject m_btnObject;
    public ItemDesc tableRecord;
    // Use this for initialization
    void Start()
    {
        m_tipCircle.gameObject.SetActive(false);
    }

    //item既然能设进来必然是玩家拥有的，所以没有判断item是否为null
    public void setJinNangData(ItemDesc itemRecord)
    {
        m_curFrame.spriteName = itemRecord.itemQuality.ToString();
        // Quality 1 maps to the first colour prefix, so quality must be at least 1.
        string ss = AttrViewUtil.strColorStarLevel[itemRecord.itemQuality - 1];
        m_curSelName.text = ss + itemRecord.itemName;
        tableRecord = itemRecord;

        m_desc.text = itemRecord.description;
        ItemCommonFunc.SetIconBySplitName(ref m_curSelIcon, itemRecord.itemIcon);
    }


}
