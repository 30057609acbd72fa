/*
 * Dialog that sums the gem-suit entries the equipment qualifies for and lists the combined
 * bonuses. OnEnable scales the panel in, and OnReturnClick scales it out before hiding the dialog
 * by name. InitData clears the previous rows, asks JewelMgr for the qualifying suit entries, and
 * folds them together with Add. If no entry qualifies, it shows the first row of the gemsuit table
 * as the tier to reach.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class JewelJingJieActiveUI : PanelBase
{
	public GameObject m_SmallBG;

	public UILabel m_LabelLevels;

	public UILabel m_LabelJewelLevels;

	public UIGrid m_GridAttrs;

	private void OnEnable()
	{
		base.StartTweenScaleShow(this.m_SmallBG, new PanelBase.VoidDelegate(this.OnShowFinish));
	}

	private void OnShowFinish(GameObject obj)
	{
	}

	public void OnReturnClick()
	{
		base.StartTweenScaleHide(this.m_SmallBG, new PanelBase.VoidDelegate(this.OnHideFinish));
	}

	private void OnHideFinish(GameObject obj)
	{
		MainPanelMgr.Instance.HideDialog("JewelJingJieActiveUI", true);
	}

	/// <summary>
	/// Loads the prefab at the path and instantiates it as a child of the grid's object.
	/// </summary>
	private GameObject AddObjToGrid(string path, UIGrid grid)
	{
		GameObject original = RENNOTIA.CoreEntry.gResLoader.Load(path, 0f, string.Empty, true) as GameObject;
		return NGUITools.AddChild(grid.gameObject, original);
	}

	/// <summary>
	/// Mutates and returns desc0, so the caller's accumulator grows in place. id and totallevel are
	/// overwritten, so the last entry wins, while every stat field is summed. For example, pAtk
	/// values of 10 then 20 give 30, and the id comes from the second entry.
	/// </summary>
	private Configs.gemsuit Add(Configs.gemsuit desc0, Configs.gemsuit desc1)
	{
		desc0.id = desc1.id;
		desc0.totallevel = desc1.totallevel;
		desc0.maxHpPercent += desc1.maxHpPercent;
		desc0.pAtkPercent += desc1.pAtkPercent;
		desc0.pDefPercent += desc1.pDefPercent;
		desc0.maTkPercent += desc1.maTkPercent;
		desc0.mDefPercent += desc1.mDefPercent;
		desc0.speedPercent += desc1.speedPercent;
		desc0.atkSpeedPercent += desc1.atkSpeedPercent;
		desc0.maxHP += desc1.maxHP;
		desc0.pAtk += desc1.pAtk;
		desc0.pDef += desc1.pDef;
		desc0.mAtk += desc1.mAtk;
		desc0.mDef += desc1.mDef;
		desc0.speed += desc1.speed;
		desc0.atkSpeed += desc1.atkSpeed;
		desc0.cRIRate += desc1.cRIRate;
		desc0.freeCRIRate += desc1.freeCRIRate;
		desc0.cRIDmgRate += desc1.cRIDmgRate;
		desc0.dmgRatePercent += desc1.dmgRatePercent;
		desc0.dmgResistRatePercent += desc1.dmgResistRatePercent;
		desc0.pBouncePercent += desc1.pBouncePercent;
		desc0.mBouncePercent += desc1.mBouncePercent;
		desc0.suckPercent += desc1.suckPercent;
		desc0.heal += desc1.heal;
		desc0.evade += desc1.evade;
		desc0.hit += desc1.hit;
		desc0.evadeRecover += desc1.evadeRecover;
		desc0.ignore += desc1.ignore;
		return desc0;
	}

	public void InitData(RENNOTIA.BaseAttr attr)
	{
		this.m_LabelLevels.text = string.Empty;
		this.m_LabelJewelLevels.text = string.Empty;
		// Clearing first stops repeated InitData calls from stacking rows.
		this.m_GridAttrs.DestroyAll();
		CsvTable csvTable = CsvMgr.Instance.loadFile("gemsuit");
		List<Configs.gemsuit> suitDesc = JewelMgr.Instance.GetSuitDesc(attr.AllEquipInfo);
		Configs.gemsuit gemsuit = new Configs.gemsuit();
		for (int i = 0; i < suitDesc.Count; i++)
		{
			gemsuit = this.Add(gemsuit, suitDesc[i]);
		}
		if (suitDesc.Count < 1)
		{
			// Reads row 0, so the gemsuit table must hold at least one row.
			Configs.gemsuit gemsuit2 = csvTable.mList[0] as Configs.gemsuit;
			// The true argument is used for the preview tier and false for the reached tier, so
			// the two branches format the same rows differently.
			List<string> list = JewelMgr.Instance.AnalyzeAttrStr(gemsuit2, true);
			for (int j = 0; j < list.Count; j++)
			{
				GameObject attrItem = this.AddObjToGrid("UI/Prefabs/Jewel/JewelAttrItem", this.m_GridAttrs);
				UILabel attrLabel = attrItem.GetComponent<UILabel>();
				attrLabel.text = list[j];
			}
			// The next-tier text includes an NGUI colour tag that highlights the required total.
			this.m_LabelLevels.text = "下级宝石境界: " + gemsuit2.id + "级";
			this.m_LabelJewelLevels.text = string.Format("[98BFCE](需要宝石总等级[D11D22]{0}[98BFCE]级)", gemsuit2.totallevel);
		}
		else
		{
			this.m_LabelLevels.text = "激活宝石境界: " + gemsuit.id + "级";
			this.m_LabelJewelLevels.text = string.Format("[98BFCE](需要宝石总等级{0}级)", gemsuit.totallevel);
			List<string> list = JewelMgr.Instance.AnalyzeAttrStr(gemsuit, false);
			for (int k = 0; k < list.Count; k++)
			{
				GameObject attrItem = this.AddObjToGrid("UI/Prefabs/Jewel/JewelAttrItem", this.m_GridAttrs);
				UILabel attrLabel = attrItem.GetComponent<UILabel>();
				attrLabel.text = list[k];
			}
		}
		// Lays out the newly added rows; without this they would overlap at the grid origin.
		this.m_GridAttrs.Reposition();
	}
}
