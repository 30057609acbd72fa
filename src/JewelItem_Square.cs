/*
 * Shows one item as a draggable grid cell. Init expects a JewelItemData, hooks its click callback
 * to this object and passes the item to InitData. InitData keeps the info for the Info property
 * and fills the quality frame, the icon, the colour-prefixed name and two level labels that show
 * the same value.
 */
using UnityEngine;

public class JewelItem_Square : BaseDragChild
{
	public class JewelItemData
	{
		public RENNOTIA.ItemDataInfo ItemData;

		public UIEventListener.VoidDelegate ClickCallBack;
	}

	public UISprite m_SpriteQuality;

	public UISprite m_SpriteIcon;

	public UILabel m_LabelName;

	public UILabel m_LabelLevel0;

	public UILabel m_LabelLevel1;

	public UISprite m_SpriteHeadIcon;

	private RENNOTIA.ItemDataInfo m_Info;

	public RENNOTIA.ItemDataInfo Info
	{
		get
		{
			return this.m_Info;
		}
	}

	public void InitData(RENNOTIA.ItemDataInfo info)
	{
		this.m_Info = info;
		this.m_SpriteQuality.spriteName = info.ItemQuality.ToString();
		RENNOTIA.ItemCommonFunc.SetIconBySplitName(ref this.m_SpriteIcon, info.ItemIcon);
		string itemColorString = RENNOTIA.ItemCommonFunc.GetItemColorString(info.Category, info.ItemQuality);
		this.m_LabelName.text = itemColorString + info.ItemName;
		this.m_LabelLevel0.text = "Lv." + info.ItemEquipAttr.mLevel;
		this.m_LabelLevel1.text = "Lv." + info.ItemEquipAttr.mLevel;
	}

	public override void Init(object data)
	{
		// The data must be a JewelItemData, because with any other type the cast yields null and
		// the next line throws.
		JewelItem_Square.JewelItemData jewelItemData = data as JewelItem_Square.JewelItemData;
		UIEventListener.Get(base.gameObject).onClick = jewelItemData.ClickCallBack;
		this.InitData(jewelItemData.ItemData);
	}
}
