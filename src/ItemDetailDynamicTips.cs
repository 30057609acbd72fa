/*
 * Shows a detail popup for one item, closed by tapping a large background behind it. Awake binds
 * every widget field by child path. Start wires the background click to a scale-out tween whose
 * callback hides the dialog through MainPanelMgr. OnEnable plays the scale-in and raises the
 * UI-effect event with 0, and OnDisable raises it with 1. SetDetail fills the name, icon, quality,
 * owned count and description. For equipment with a suit it adds member names and per-tier
 * effects, and for jewels it adds gem attributes. It then sizes the small background to fit the
 * detail label.
 */
using UnityEngine;
using System.Collections.Generic;

using RENNOTIA;
using Configs;

public class ItemDetailDynamicTips : PanelBase
{
	public GameObject m_SmallBG;
	public GameObject m_BigBG;
	public UISprite m_SpriteQuality;
	public UISprite m_SpriteIcon;
	public UISprite m_SpritePiece;
	public UILabel m_LabelDesc;
	public UILabel m_LabelDetail;
	public UILabel m_LabelName;
	public UIStart m_Stars;
	public UILabel m_LabelNumber;
	public UISprite m_ItemType;
	public GameObject m_BingshuSuite;
    /// <summary>
    /// A single parameter object is reused for both the show and hide events, so intParameter must
    /// be set just before each trigger.
    /// </summary>
    private EventParameter mShowEventParame = new EventParameter();
	
	void Awake()
	{
		// These lookups replace any references assigned in the inspector; if a child path is
		// renamed, FindChild returns null and dereferencing it throws here.
		m_BigBG = transform.FindChild("大黑背景").gameObject;
		m_SmallBG = transform.FindChild("小黄背景").gameObject;
		m_SpriteQuality = transform.FindChild("小黄背景/SpriteQuality").GetComponent<UISprite>();
		m_SpriteIcon = transform.FindChild("小黄背景/SpriteQuality/SpriteIcon").GetComponent<UISprite>();
		m_SpritePiece = transform.FindChild("小黄背景/SpriteQuality/SpritePiece").GetComponent<UISprite>();
		m_LabelDesc = transform.FindChild("小黄背景/LabelDesc").GetComponent<UILabel>();
		m_LabelDetail = transform.FindChild("小黄背景/LabelDetail").GetComponent<UILabel>();
		m_LabelName = transform.FindChild("小黄背景/名字底/LabelName").GetComponent<UILabel>();
		m_Stars = transform.FindChild("小黄背景/Stars").GetComponent<UIStart>();
		m_LabelNumber = transform.FindChild("小黄背景/LabelNumber").GetComponent<UILabel>();
		m_ItemType = transform.FindChild("小黄背景/名字底/Sprite").GetComponent<UISprite>();
		m_BingshuSuite = transform.FindChild("小黄背景/Suite").gameObject;
	}

	// Use this for initialization
	void Start()
	{
		// This is the only close path in this panel: a click anywhere on the large background
		// starts the hide.
		UIEventListener.Get(m_BigBG).onClick = OnReturnClick;
	}

	void OnReturnClick(GameObject obj)
	{
		// The dialog is hidden only after the tween calls back into OnHideFinishParam.
		StartTweenScaleHide(m_SmallBG, OnHideFinishParam);
	}

	void OnEnable()
	{
		StartTweenScaleShow(m_SmallBG);
        // 0 is sent on show and 1 on hide; what those values mean is up to the event's listeners.
        mShowEventParame.intParameter = 0;
        CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_GET_SET_UIEFFECTACTIVE, mShowEventParame);
    }
	
	void OnDisable()
	{
        mShowEventParame.intParameter = 1;
        CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_GET_SET_UIEFFECTACTIVE, mShowEventParame);
    }

	void OnHideFinishParam(GameObject obj)
	{
		OnHideFinish();
	}

	void OnHideFinish()
	{
		MainPanelMgr.Instance.HideDialog("ItemDetailDynamicTips", true);
	}

	/// <summary>
	/// The detail text, suit block and type sprite are reset first, so a reused panel drops old
	/// extras. An unknown id still returns early, leaving the previous name, icon and count and
	/// skipping the resize at the end.
	/// </summary>
	public void SetDetail(int id)
	{
		m_LabelDesc.text = string.Empty;
		m_LabelDetail.text = string.Empty;
		m_BingshuSuite.SetActive(false);
		m_ItemType.gameObject.SetActive(false);

		ItemDesc desc = CsvLoader.GetRecordItemDesc(id);
		if (desc == null)
		{
			return;
		}
		RENNOTIA.ItemCommonFunc.SetIconBySplitName(ref m_SpriteIcon, desc.itemIcon);

		// Quality sprites are named by the quality number, so quality 3 selects sprite "3".
		m_SpriteQuality.spriteName = desc.itemQuality.ToString();
		m_SpritePiece.gameObject.SetActive(desc.category == (int)ITEMTYPE.ITEMTYPE_CARDCHIP);

		string nameColorStr = ItemCommonFunc.GetItemColorString(desc.category, desc.itemQuality);
		m_LabelName.text = nameColorStr + desc.itemName;
		m_LabelNumber.text = "当前拥有 " + BagMgr.Instance.GetItemCountByItemID(id) + " 件";
        // The bracketed hex prefix is an NGUI color code for the description text.
        m_LabelDesc.text = "[B0CEFD]" + desc.description;

		if (desc.category == (byte)itemCategory.itemCategory_Equipment)
		{
			// The suit is fetched for this item's suitid with argument 4. If it is null, equipment
			// shows only its description.
			suit desS = BingshuSuitMgr.Instance.GetSuit(desc.suitid, 4);
			if (desS != null)
			{
				m_ItemType.spriteName = ItemCommonFunc.GetItemTypeString(desc.smallCategory);
				m_ItemType.gameObject.SetActive(true);
				m_BingshuSuite.SetActive(true);
                // Each suit member gets one line, colored by that member's category and quality
                // and padded with a fixed run of spaces.
                for (int i = 0; i < desS.precious.Length; i++)
				{
					ItemDesc eqDesc = CsvLoader.GetRecordItemDesc(desS.precious[i]);
					nameColorStr = ItemCommonFunc.GetItemColorString(eqDesc.category, eqDesc.itemQuality);
					m_LabelDetail.text += nameColorStr + "                        " + eqDesc.itemName + "\n";
				}

				// A blank line follows, then a color code that applies to all tier effect lines
				// after it.
				m_LabelDetail.text += "\n[6983B0]";

				List<suit> allSuits = BingshuSuitMgr.Instance.GetAllSuit(desc.suitid);
				string tempStr = string.Empty;

				// Each tier line has six spaces, the activate count, the caption, then attributes.
				// The first attribute follows the caption, and the others start new lines indented
				// 24 spaces. For activate 2 with attributes A and B: six spaces, "2", caption,
				// "A", four spaces, newline, 24 spaces, "B", newline.
				for (int i = 0; i < allSuits.Count; i++)
				{
					List<string> attrs = BingshuSuitMgr.Instance.AnalyzeAttrStr(allSuits[i]);

					string one = "      ";
					one = one + allSuits[i].activate + "件效果:   ";
					for (int j = 0; j < attrs.Count; j++)
					{
						one += attrs[j];
						if (j == attrs.Count - 1) { one += "\n"; }
						else
						{ one += "    \n                        "; }
					}
					tempStr += one;
				}

				m_LabelDetail.text += tempStr;
			}
		}

        if (desc.category == (byte)itemCategory.itemCategory_Jewel)
        {
            // The gem is looked up with argument 1. When it is found, the number label shows the
            // gem's soul value instead of the owned count.
            gem desG = JewelMgr.Instance.TryGetGemDesc(id, 1);
            if (desG != null)
            {
                m_LabelDetail.text += "[B0CEFD]";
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
		// The height is the label height plus 214; for example, a 100-high label gives 314. The
		// background is then placed at y = 157, so a center-pivoted sprite keeps its lower edge at
		// the parent's origin.
		var l = m_LabelDetail.height+214;
		m_SmallBG.GetComponent<UISprite>().height = l;
		m_SmallBG.transform.localPosition = new Vector3(0, l/2, 0);
	}
}
