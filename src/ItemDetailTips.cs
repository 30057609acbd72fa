/*
 * Fills a fixed-layout item detail tip from the item config. Awake binds the widgets by child
 * path, and SetDetail writes the icon, quality frame, name color, owned count and description. It
 * then extends the detail text by category. Experience items get an attribute string and visible
 * stars. Equipment in a suit gets member names and one line per tier. Jewels get gem attributes,
 * and the number label switches to the gem's soul value.
 */
using UnityEngine;
using System.Collections.Generic;

using RENNOTIA;
using Configs;

public class ItemDetailTips : PanelBase
{
	public GameObject m_SmallBG;
	public UISprite m_SpriteQuality;
	public UISprite m_SpriteIcon;
	public UISprite m_SpritePiece;
	public UILabel m_LabelDetail;
	public UILabel m_LabelName;
	public UIStart m_Stars;
	public UILabel m_LabelNumber;

	void Awake()
	{
		// All fields are rebound from child paths here, overriding inspector values.
		m_SmallBG = transform.FindChild("小黄背景").gameObject;
		m_SpriteQuality = transform.FindChild("小黄背景/上面背景/SpriteQuality").GetComponent<UISprite>();
		m_SpriteIcon = transform.FindChild("小黄背景/上面背景/SpriteQuality/SpriteIcon").GetComponent<UISprite>();
		m_SpritePiece = transform.FindChild("小黄背景/上面背景/SpriteQuality/SpritePiece").GetComponent<UISprite>();
		m_LabelDetail = transform.FindChild("小黄背景/上面背景/LabelDetail").GetComponent<UILabel>();
		m_LabelName = transform.FindChild("小黄背景/上面背景/LabelName").GetComponent<UILabel>();
		m_Stars = transform.FindChild("小黄背景/上面背景/Stars").GetComponent<UIStart>();
		m_LabelNumber = transform.FindChild("小黄背景/上面背景/LabelNumber").GetComponent<UILabel>();
	}

    /// <summary>
    /// The pos argument is not read in this method. An unknown id returns before anything is
    /// written, so the panel keeps whatever it showed last.
    /// </summary>
    public void SetDetail(Vector3 pos, int id)
    {
        ItemDesc desc = CsvLoader.GetRecordItemDesc(id);
        if (desc == null)
        {
            return;
        }
        RENNOTIA.ItemCommonFunc.SetIconBySplitName(ref m_SpriteIcon, desc.itemIcon);

        m_SpriteQuality.spriteName = desc.itemQuality.ToString();
        m_SpritePiece.gameObject.SetActive(desc.category == (int)ITEMTYPE.ITEMTYPE_CARDCHIP);

        string nameColorStr = ItemCommonFunc.GetItemColorString(desc.category, desc.itemQuality);
        m_LabelName.text = nameColorStr + desc.itemName;
        m_LabelNumber.text = "当前拥有 " + BagMgr.Instance.GetItemCountByItemID(id) + " 件";
        // Assigning the description resets the detail text, so the appends below never pile up
        // across calls.
        m_LabelDetail.text = desc.description;

        // The stars are reset to 0 and hidden on every call; only the experience branch shows them
        // again, and nothing here sets a nonzero value.
        m_Stars.SetCurValue(0);
        m_Stars.gameObject.SetActive(false);
        if (desc.category == (byte)itemCategory.itemCategory_Exp)
        {
            ItemDataInfo info = BagMgr.GetItemFromItemDescConfig(id);
            // For experience items, the attribute string built from the bag's config entry
            // replaces the description entirely.
            m_LabelDetail.text = info.MakeAttrString();
            m_Stars.gameObject.SetActive(true);
        }

        if (desc.category == (byte)itemCategory.itemCategory_Equipment)
        {
            // This is the same suit lookup with argument 4; with no suit, only the description
            // remains.
            suit desS = BingshuSuitMgr.Instance.GetSuit(desc.suitid, 4);
            if (desS != null)
            {
                m_LabelDetail.text += "\n";
                for (int i = 0; i < desS.precious.Length; i++)
                {
                    ItemDesc eqDesc = CsvLoader.GetRecordItemDesc(desS.precious[i]);
                    nameColorStr = ItemCommonFunc.GetItemColorString(eqDesc.category, eqDesc.itemQuality);
                    m_LabelDetail.text += nameColorStr + eqDesc.itemName + "\n";
                }

                // "[FFFFFF]" switches the following tier lines to white.
                m_LabelDetail.text += "[FFFFFF]\n";

                List<suit> allSuits = BingshuSuitMgr.Instance.GetAllSuit(desc.suitid);
                string tempStr = string.Empty;

                for (int i = 0; i < allSuits.Count; i++)
                {
                    List<string> attrs = BingshuSuitMgr.Instance.AnalyzeAttrStr(allSuits[i]);

                    string one = string.Empty;
                    one = one + allSuits[i].activate + "件效果:   ";
                    // Here all of a tier's attributes stay on one line, separated by four spaces.
                    // For activate 2 with A and B, the line is "2", caption, three spaces, "A",
                    // four spaces, "B", four spaces, newline.
                    for (int j = 0; j < attrs.Count; j++)
                    {
                        one += attrs[j];
                        one += "    ";
                    }
                    one += "\n";
                    tempStr += one;
                }

                m_LabelDetail.text += tempStr;
            }
        }

        //宝石
        if (desc.category == (byte)itemCategory.itemCategory_Jewel)
        {
            gem desG = JewelMgr.Instance.TryGetGemDesc(id, 1);
            if (desG != null)
            {
                // Jewels show the gem's soul value in the number label, replacing the owned count.
                m_LabelNumber.text = desG.soul.ToString();
                List<string> attrs = JewelMgr.Instance.AnalyzeAttrStr(desG, false);

                string tempStr = string.Empty;

                for (int j = 0; j < attrs.Count; j++)
                {
                    tempStr += attrs[j] + "\n";
                }
                m_LabelDetail.text += "\n";
                m_LabelDetail.text += tempStr;
            }
        }
    }
}
