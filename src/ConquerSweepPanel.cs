/*
 * Sweep result dialog. InitData adds one numbered row per battle, counting from 1. OnCloseBtn
 * plays the hide tween, then destroys every row and hides the dialog, so the next InitData starts
 * with an empty grid.
 */
using UnityEngine;
using RENNOTIA;
using Configs;

public class ConquerSweepPanel : PanelBase 
{
	public GameObject m_BG;
	public UIScrollView m_SweepSrollView;
	public UIGrid m_SweepItemGrid;

	void OnEnable()
	{
		TweenShowDialogAnim(m_BG, null);
	}

	public void InitData(MsgData_sBushidoSweepResult data)
	{
		// Reads items[i] up to data.count, so items must hold at least count entries.
		for (int i = 0; i < data.count; i++)
		{
			var itemObj = (GameObject)NGUITools.AddChild(m_SweepItemGrid.gameObject, CoreEntry.gResLoader.Load("UI/Prefabs/ConquerTheWorld/ConquerSweepItem", 0, "", true) as GameObject);
			var item = itemObj.GetComponent<ConquerSweepItem>();
			item.InitData(data.items[i], i + 1);
		}
		m_SweepItemGrid.repositionNow = true;
	}

	public void OnCloseBtn()
	{
		TweenHideDialogAnim(m_BG, delegate
		                    {
			BetterList<Transform> list = m_SweepItemGrid.GetChildList();
			for(int i=0; i<list.size; i++)
			{
				// DestroyImmediate removes the rows at once instead of at frame end, so a reopened
				// dialog never sees stale children.
				DestroyImmediate(list[i].gameObject);
			}
			MainPanelMgr.Instance.HideDialog("ConquerSweepPanel", true);
		});
	}
}
