/*
 * Gem-tier panel with two columns: index 0 is the tier reached and index 1 is the next one.
 * InitData shows the summed jewel levels, merges the qualifying suit entries through JewelMgr, and
 * fills both columns.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class JewelJingJieUI : PanelBase
{
	public GameObject m_SmallBG;

	public UILabel[] m_LabelLevels;

	public UILabel[] m_LabelJewelLevels;

	public UIGrid[] m_GridAttrs;

	public UILabel m_LabelTotalLevel;

	private void OnEnable()
	{
		base.StartTweenScaleShow(this.m_SmallBG, new PanelBase.VoidDelegate(this.OnShowFinish));
	}

	private void OnShowFinish(GameObject obj)
	{
	}

	public void InitData(RENNOTIA.BaseAttr attr)
	{
		// The label and grid arrays need at least two elements.
		for (int i = 0; i < 2; i++)
		{
			this.m_LabelLevels[i].text = string.Empty;
			this.m_LabelJewelLevels[i].text = string.Empty;
			this.m_GridAttrs[i].DestroyAll();
		}
		int totalLevel = 0;
		for (int j = 0; j < attr.AllEquipInfo.Count; j++)
		{
			RENNOTIA.ItemDataInfo itemDataInfo = attr.AllEquipInfo[j];
			// Only items with a config whose category is ITEMTYPE_JEWEL add to the total, and
			// items without a config are skipped.
			if (itemDataInfo.ItemConfig != null && itemDataInfo.ItemConfig.category == (int)RENNOTIA.ITEMTYPE.ITEMTYPE_JEWEL)
			{
				totalLevel += itemDataInfo.ItemEquipAttr.mLevel;
			}
		}
		this.m_LabelTotalLevel.text = "当前宝石总等级:" + totalLevel + "级";
		CsvTable csvTable = CsvMgr.Instance.loadFile("gemsuit");
		List<Configs.gemsuit> suitDesc = JewelMgr.Instance.GetSuitDesc(attr.AllEquipInfo);
		Configs.gemsuit gemsuit = new Configs.gemsuit();
		for (int k = 0; k < suitDesc.Count; k++)
		{
			gemsuit = JewelMgr.MergeGemSuit(gemsuit, suitDesc[k]);
		}
		if (suitDesc.Count < 1)
		{
			// With nothing qualifying, the current column reads level 0 and only the next column
			// gets rows.
			this.m_LabelLevels[0].text = "当前宝石境界: " + 0 + "级";
			Configs.gemsuit gemsuit2 = csvTable.mList[0] as Configs.gemsuit;
			List<string> list = JewelMgr.Instance.AnalyzeAttrStr(gemsuit2, true);
			for (int l = 0; l < list.Count; l++)
			{
				GameObject attrItem = this.AddObjToGrid("UI/Prefabs/Jewel/JewelAttrItem", this.m_GridAttrs[1]);
				UILabel attrLabel = attrItem.GetComponent<UILabel>();
				attrLabel.text = list[l];
			}
			this.m_LabelLevels[1].text = "下级宝石境界: " + gemsuit2.id + "级";
			this.m_LabelJewelLevels[1].text = string.Format("[98BFCE](需要宝石总等级[D11D22]{0}[98BFCE]级)", gemsuit2.totallevel);
		}
		else
		{
			this.m_LabelLevels[0].text = "当前宝石境界: " + gemsuit.id + "级";
			this.m_LabelJewelLevels[0].text = string.Format("[98BFCE](需要宝石总等级{0}级)", gemsuit.totallevel);
			List<string> list = JewelMgr.Instance.AnalyzeAttrStr(gemsuit, false);
			for (int m = 0; m < list.Count; m++)
			{
				GameObject attrItem = this.AddObjToGrid("UI/Prefabs/Jewel/JewelAttrItem", this.m_GridAttrs[0]);
				UILabel attrLabel = attrItem.GetComponent<UILabel>();
				attrLabel.text = list[m];
			}
			// suitDesc.Count is used as the index of the next table row. For example, 3 qualifying
			// entries in a 5-row table preview mList[3], merged onto the current totals. If every
			// row qualifies, the next column stays empty.
			if (suitDesc.Count < csvTable.mList.Count)
			{
				gemsuit = JewelMgr.MergeGemSuit(gemsuit, csvTable.mList[suitDesc.Count] as Configs.gemsuit);
				this.m_LabelLevels[1].text = "下级宝石境界: " + gemsuit.id + "级";
				this.m_LabelJewelLevels[1].text = string.Format("[98BFCE](需要宝石总等级[D11D22]{0}[98BFCE]级)", gemsuit.totallevel);
				list = JewelMgr.Instance.AnalyzeAttrStr(gemsuit, true);
				for (int n = 0; n < list.Count; n++)
				{
					GameObject attrItem = this.AddObjToGrid("UI/Prefabs/Jewel/JewelAttrItem", this.m_GridAttrs[1]);
					UILabel attrLabel = attrItem.GetComponent<UILabel>();
					attrLabel.text = list[n];
				}
			}
		}
		// Both grids are repositioned even if one received no rows.
		for (int i = 0; i < 2; i++)
		{
			this.m_GridAttrs[i].Reposition();
		}
	}

	public void OnReturnClick()
	{
		base.StartTweenScaleHide(this.m_SmallBG, new PanelBase.VoidDelegate(this.OnHideFinish));
	}

	private void OnHideFinish(GameObject obj)
	{
		MainPanelMgr.Instance.HideDialog("JewelJingJieUI", true);
	}

	private GameObject AddObjToGrid(string path, UIGrid grid)
	{
		GameObject original = RENNOTIA.CoreEntry.gResLoader.Load(path, 0f, string.Empty, true) as GameObject;
		return NGUITools.AddChild(grid.gameObject, original);
	}
}
