/*
 * Fills a popup that describes one book item from its config row and lists its suit. InitData sets
 * the icon, coloured name, quality, type, attributes and description. If the item belongs to a
 * suit, it then names each suit piece from the first suit record and builds one text line per suit
 * record. Awake finds the dark background before Start binds its click, which plays the hide tween
 * and then asks MainPanelMgr to hide this dialog.
 */
using Configs;
using RENNOTIA;
using UnityEngine;
using System.Collections.Generic;

public class DuoBaoBookInfo : PanelBase
{
	public GameObject				m_SmallBG;
	public UISprite					m_SpriteIcon;
	public UILabel					m_LabelName;
	public UILabel					m_LabelQuality;
	public UILabel					m_LabelType;
	public UILabel					m_LabelDesc;
	public UILabel					m_LabelAttr;
	
	public UILabel[]				mLabelName;
	public UILabel					mLabelDesc;
	
	private GameObject 				m_BlackBG;
	private string[] typeString = new string[]{"生命","攻击","经验兵书"};
	/// <summary>
	/// Indexed directly by itemQuality, so only qualities 0 to 6 are valid; any other value throws.
	/// </summary>
	private string[] QualityString = new string[]{"","破损","优秀","精良","史诗", "传说","传奇"};
	void Awake()
	{
		m_BlackBG = this.FindComponentDeepSearch<Transform>("大黑背景").gameObject;
	}
	
	void Start()
	{
		UIEventListener.Get(m_BlackBG).onClick = OnReturnClick;
	}
	void OnEnable()
	{
		StartTweenScaleShow(m_SmallBG, null);
	}
	
	public void InitData(int id)
	{
		ItemDesc itemDesc = CsvLoader.GetRecordItemDesc(id);
		ItemCommonFunc.SetIconBySplitName(ref m_SpriteIcon, itemDesc.itemIcon);
		m_LabelName.text = ItemCommonFunc.GetItemColorString(itemDesc.category, itemDesc.itemQuality) + itemDesc.itemName;
		m_LabelDesc.text = itemDesc.description;
		
		// The attribute formatter takes an item rather than a config row, so the row is wrapped in
		// a fresh ItemDataInfo.
		ItemDataInfo item = new ItemDataInfo();
		item.ItemConfig = itemDesc;
		m_LabelAttr.text = ItemCommonFunc.MakeBingshuAttrString(item,"[5d7986]","[00ff36]");
		m_LabelType.text = RENNOTIA.ItemConstNameMap.cBingshuNameMap[itemDesc.smallCategory];
		m_LabelQuality.text = ItemCommonFunc.GetItemColorString(itemDesc.category, itemDesc.itemQuality) + QualityString[itemDesc.itemQuality];

		
		List<suit> list = BingshuSuitMgr.Instance.GetAllSuit(itemDesc.suitid);
		
		// Without a suit, the piece labels and the suit text are not touched.
		if(list == null)
		{
			return;
		}
		
		suit tSui = list[0];
		
		// Piece names fill mLabelName in order, so there must be one label per piece; a piece
		// missing from config keeps its old label text.
		for(int i = 0; i < tSui.precious.Length; i++)
		{
			var item2 = BagMgr.GetItemFromItemDescConfig(tSui.precious[i]);
			
			if(item2!=null)
			{
				mLabelName[i].text = ItemCommonFunc.GetItemColorString(item2.Category, item2.ItemQuality) + item2.ItemName;
			}
		}
		
		string suitStr = string.Empty;
		
		// Builds one line per suit record. For example, records that activate at 2 and 4 pieces
		// give two lines, each with its activation count followed by that record's attribute
		// strings.
		for(int i = 0; i < list.Count; i++)
		{
			
			List<string> attrList = BingshuSuitMgr.Instance.AnalyzeAttrStr(list[i]);
			
			string outStr = "[aeccff]";
			
			outStr+=list[i].activate;
			
			outStr+="件效果:   ";
			
			for(int j = 0; j < attrList.Count; j++)
			{
				outStr+=attrList[j];
				
				outStr+="    ";
			}	
			
			outStr+="[-]\n";
			
			suitStr+=outStr;
		}
		
		mLabelDesc.text = suitStr;
	}
	
	public void OnReturnClick(GameObject obj)
	{
		StartTweenScaleHide(m_SmallBG, OnHideFinish);
	}
	
	void OnHideFinish(GameObject obj)
	{
		MainPanelMgr.Instance.HideDialog("DuoBaoBookInfo" ,true);
	}
	
	void OnDisable()
	{
	}
}
