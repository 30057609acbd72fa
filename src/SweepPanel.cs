/*
 * Drives the panel that shows dungeon sweep results. StartSweep builds one hidden row per result
 * plus a summary row of merged extra awards, then the Sweeping coroutine reveals the rows one by
 * one with sounds and scrolling. Closing before the reveal ends calls ImmediatelyFinish, which
 * shows everything at once, and only a later close plays the hide tween. Awake caches the scroll
 * view's starting clip offset and position, and every scroll step first restores them and then
 * moves by an absolute offset.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SweepPanel : Common_Base
{
	public delegate void VoidDelegate(GameObject go);

	public RENNOTIA.DialogStageDetail m_DialogStageDetail;

	/// <summary>
	/// Run number passed to each result row. It starts at 1 in OnEnable and grows by one per
	/// AddData call.
	/// </summary>
	private int m_Times;

	public bool m_AllowClose;

	public UIButton m_ButtonClose;

	/// <summary>
	/// Extra awards merged by item id across all results and shown in the summary row.
	/// </summary>
	private List<RENNOTIA.MsgData_stFuBenAwardItem> m_ExtraAwardItems = new List<RENNOTIA.MsgData_stFuBenAwardItem>();

	/// <summary>
	/// Rows in creation order; the reveal steps follow this order.
	/// </summary>
	private List<GameObject> m_ItemList = new List<GameObject>();

	private GameObject m_FinishEffect;

	private Vector2 Clipoffset;

	private Vector3 ScrollPos;

	public GameObject m_SmallBG;

	public UIGrid m_GridFightItems;

	public UIScrollView m_ScrollViewFight;

	public GameObject m_MaterilBG;

	public UILabel m_LabelMaterilName;

	/// <summary>
	/// Used as a flag: AddData sets it to 1 when any result holds a material-category item, and it
	/// is then used to show the material box.
	/// </summary>
	private int m_CanJinJieItemId;

	/// <summary>
	/// Handle to the running Sweeping coroutine, so ImmediatelyFinish can stop it.
	/// </summary>
	private Coroutine m_SweepPtr;

	public void StartTweenScaleShow(GameObject obj, VoidDelegate finishCallback = null)
	{
		obj.transform.localScale = new Vector3(0.1f, 0.1f, 1f);
		StartCoroutine(TweenAnimationShow(obj, finishCallback));
	}

	/// <summary>
	/// Pops the object to 1.1, back to 0.9, then settles at 1, using 0.1 s per step. The callback
	/// runs after about 0.3 s.
	/// </summary>
	private IEnumerator TweenAnimationShow(GameObject obj, VoidDelegate finishCallback = null)
	{
		TweenScale.Begin(obj, 0.1f, new Vector3(1.1f, 1.1f, 1f));
		yield return new WaitForSeconds(0.1f);
		TweenScale.Begin(obj, 0.1f, new Vector3(0.9f, 0.9f, 1f));
		yield return new WaitForSeconds(0.1f);
		TweenScale.Begin(obj, 0.1f, new Vector3(1f, 1f, 1f));
		yield return new WaitForSeconds(0.1f);
		if (finishCallback != null)
		{
			finishCallback(obj);
		}
	}

	public void StartTweenScaleHide(GameObject obj, VoidDelegate finishCallback = null)
	{
		StartCoroutine(TweenAnimationHide(obj, finishCallback));
	}

	private IEnumerator TweenAnimationHide(GameObject obj, VoidDelegate finishCallback = null)
	{
		TweenScale.Begin(obj, 0.1f, new Vector3(0.1f, 0.1f, 1f));
		yield return new WaitForSeconds(0.1f);
		if (finishCallback != null)
		{
			finishCallback(obj);
		}
	}

	/// <summary>
	/// The setter activates the close button whatever value is assigned, so OnEnable hides it again
	/// right after setting false.
	/// </summary>
	public bool AllowClose
	{
		get
		{
			return m_AllowClose;
		}
		set
		{
			m_ButtonClose.gameObject.SetActive(true);
			m_AllowClose = value;
		}
	}

	private void Awake()
	{
		m_ButtonClose = base.transform.FindChild("小背景/ButtonReturn").GetComponent<UIButton>();
		UIPanel panel = m_ScrollViewFight.GetComponent<UIPanel>();
		// The baseline scroll state; each scroll step restores it before moving.
		Clipoffset = panel.clipOffset;
		ScrollPos = m_ScrollViewFight.transform.localPosition;
	}

	/// <summary>
	/// Leaving the panel tells the stage detail dialog to break the sweep.
	/// </summary>
	private void OnDisable()
	{
		m_DialogStageDetail.BreakSweep();
	}

	private void OnEnable()
	{
		m_ItemList.Clear();
		m_ScrollViewFight.ResetPosition();
		// A fresh list is needed because merged entries are the incoming message objects whose
		// counts get increased in AddData.
		m_ExtraAwardItems = new List<RENNOTIA.MsgData_stFuBenAwardItem>();
		m_ExtraAwardItems.Clear();
		m_Times = 1;
		Transform[] childList = m_GridFightItems.GetChildList().ToArray();
		if (childList != null)
		{
			for (int i = 0; i < childList.Length; i++)
			{
				UnityEngine.Object.Destroy(childList[i].gameObject);
			}
		}
		StartTweenScaleShow(m_SmallBG);
		AllowClose = false;
		m_ButtonClose.gameObject.SetActive(false);
		m_MaterilBG.SetActive(false);
		m_CanJinJieItemId = 0;
	}

	private void Start()
	{
		m_GridFightItems.onReposition = OnGridReposition;
	}

	/// <summary>
	/// A close while the reveal is still running only finishes it at once. The panel closes on a
	/// later press, once AddRows are all shown and AllowClose is true.
	/// </summary>
	public void OnClose()
	{
		if (!AllowClose)
		{
			ImmediatelyFinish();
			return;
		}
		Transform[] childList = m_GridFightItems.GetChildList().ToArray();
		if (childList != null)
		{
			for (int i = 0; i < childList.Length; i++)
			{
				UnityEngine.Object.Destroy(childList[i].gameObject);
			}
		}
		StartTweenScaleHide(m_SmallBG, CloseFinish);
	}

	private void CloseFinish(GameObject obj)
	{
		base.gameObject.SetActive(false);
	}

	/// <summary>
	/// Mirrors the end state of Sweeping without waits or per-row sounds.
	/// </summary>
	private void ImmediatelyFinish()
	{
		if (m_SweepPtr != null)
		{
			StopCoroutine(m_SweepPtr);
		}
		UIPanel panel = m_ScrollViewFight.GetComponent<UIPanel>();
		panel.clipOffset = Clipoffset;
		m_ScrollViewFight.transform.localPosition = ScrollPos;
		m_ScrollViewFight.MoveRelative(new Vector3(0f, 0f));
		int scrolledRows = 0;
		for (int i = 0; i < m_ItemList.Count; i++)
		{
			m_ItemList[i].SetActive(true);
			// The first two rows fit without scrolling. From the third on, the offset is 96.5 plus
			// one cell height per row already scrolled; with a cell height of 100, row index 2
			// moves by 96.5 and index 3 by 196.5.
			if (i > 1)
			{
				panel.clipOffset = Clipoffset;
				m_ScrollViewFight.transform.localPosition = ScrollPos;
				m_ScrollViewFight.MoveRelative(new Vector3(0f, 96.5f + scrolledRows * m_GridFightItems.cellHeight));
				m_ScrollViewFight.RestrictWithinBounds(instant: true, m_ScrollViewFight.canMoveHorizontally, m_ScrollViewFight.canMoveVertically);
				scrolledRows++;
			}
		}
		RENNOTIA.CoreEntry.gAudioMgr.PlayUISound(100043, null);
		if (m_CanJinJieItemId > 0)
		{
			m_MaterilBG.SetActive(true);
		}
		AllowClose = true;
	}

	/// <summary>
	/// Result rows come first, then the summary row, so the merged extra list is complete before it
	/// is shown.
	/// </summary>
	public void StartSweep(RENNOTIA.MsgData_sSweepFuben data)
	{
		for (int i = 0; i < data.items.Count; i++)
		{
			AddData(data.items[i]);
		}
		FinishSweep();
		m_GridFightItems.repositionNow = true;
		m_SweepPtr = StartCoroutine(Sweeping());
	}

	/// <summary>
	/// Waits 0.5 s, resets the scroll, waits 0.5 s more, then reveals one row every 0.5 s. It ends
	/// by enabling close.
	/// </summary>
	private IEnumerator Sweeping()
	{
		yield return new WaitForSeconds(0.5f);
		UIPanel panel = m_ScrollViewFight.GetComponent<UIPanel>();
		panel.clipOffset = Clipoffset;
		m_ScrollViewFight.transform.localPosition = ScrollPos;
		m_ScrollViewFight.MoveRelative(new Vector3(0f, 0f));
		yield return new WaitForSeconds(0.5f);
		int scrolledRows = 0;
		for (int i = 0; i < m_ItemList.Count; i++)
		{
			m_ItemList[i].SetActive(true);
			if (i > 1)
			{
				panel.clipOffset = Clipoffset;
				m_ScrollViewFight.transform.localPosition = ScrollPos;
				m_ScrollViewFight.MoveRelative(new Vector3(0f, 96.5f + scrolledRows * m_GridFightItems.cellHeight));
				m_ScrollViewFight.RestrictWithinBounds(instant: true, m_ScrollViewFight.canMoveHorizontally, m_ScrollViewFight.canMoveVertically);
				scrolledRows++;
			}
			RENNOTIA.CoreEntry.gAudioMgr.PlayUISound(300029, null);
			yield return new WaitForSeconds(0.5f);
		}
		RENNOTIA.CoreEntry.gAudioMgr.PlayUISound(100043, null);
		if (m_CanJinJieItemId > 0)
		{
			m_MaterilBG.SetActive(true);
		}
		AllowClose = true;
	}

	public void AddData(RENNOTIA.MsgData_sSynFuBenResult data)
	{
		GameObject blankPrefab = (GameObject)RENNOTIA.CoreEntry.gResLoader.Load("UI/Prefabs/StagePanel/StageSweepBlankItem", typeof(GameObject), 0f, string.Empty);
		GameObject awardPrefab = (GameObject)RENNOTIA.CoreEntry.gResLoader.Load("UI/Prefabs/StagePanel/SweepAwardItem", typeof(GameObject), 0f, string.Empty);
		// Deactivating the loaded prefab makes each instance start hidden until a reveal step
		// activates it.
		awardPrefab.SetActive(false);
		// Each row sits inside a blank container that is a child of the grid, so the grid lays out
		// containers.
		GameObject blank = NGUITools.AddChild(m_GridFightItems.gameObject, blankPrefab);
		GameObject row = NGUITools.AddChild(blank, awardPrefab);
		m_ItemList.Add(row);
		SweepAwardItem awardItem = row.GetComponent<SweepAwardItem>();
		awardItem.ShowData(data, m_Times);
		m_Times++;
		// Ends as the last material-category item found: entries from sweepitem overwrite those
		// from item.
		Configs.ItemDesc itemDesc = null;
		for (int i = 0; i < data.item.Count; i++)
		{
			Configs.ItemDesc recordItemDesc = Configs.CsvLoader.GetRecordItemDesc(data.item[i].itemid);
			if (recordItemDesc != null && recordItemDesc.category == (int)RENNOTIA.ITEMTYPE.ITEMTYPE_METRAIAL)
			{
				itemDesc = recordItemDesc;
			}
		}
		for (int j = 0; j < data.sweepitem.Count; j++)
		{
			RENNOTIA.MsgData_stFuBenAwardItem msgData_stFuBenAwardItem = data.sweepitem[j];
			bool found = false;
			// Matching ids add their counts into the existing entry. A new id stores the message
			// object itself, so later results add into it.
			for (int k = 0; k < m_ExtraAwardItems.Count; k++)
			{
				if (m_ExtraAwardItems[k].itemid == msgData_stFuBenAwardItem.itemid)
				{
					m_ExtraAwardItems[k].count += msgData_stFuBenAwardItem.count;
					found = true;
				}
			}
			if (!found)
			{
				m_ExtraAwardItems.Add(msgData_stFuBenAwardItem);
			}
			Configs.ItemDesc recordItemDesc = Configs.CsvLoader.GetRecordItemDesc(data.sweepitem[j].itemid);
			if (recordItemDesc != null && recordItemDesc.category == (int)RENNOTIA.ITEMTYPE.ITEMTYPE_METRAIAL)
			{
				itemDesc = recordItemDesc;
			}
		}
		// The label shows the material's colored name followed by the owned count from the bag in
		// green.
		if (itemDesc != null)
		{
			m_CanJinJieItemId = 1;
			string itemColorString = RENNOTIA.ItemCommonFunc.GetItemColorString(itemDesc.category, itemDesc.itemQuality);
			m_LabelMaterilName.text = itemColorString + itemDesc.itemName + " [00FF21]拥有" + RENNOTIA.BagMgr.Instance.GetItemCountByItemID(itemDesc.itemID);
		}
	}

	public void FinishSweep()
	{
		GameObject blankPrefab = (GameObject)RENNOTIA.CoreEntry.gResLoader.Load("UI/Prefabs/StagePanel/StageSweepBlankItem", typeof(GameObject), 0f, string.Empty);
		GameObject extraPrefab = (GameObject)RENNOTIA.CoreEntry.gResLoader.Load("UI/Prefabs/StagePanel/ExtraAwardItem", typeof(GameObject), 0f, string.Empty);
		extraPrefab.SetActive(false);
		GameObject blank = NGUITools.AddChild(m_GridFightItems.gameObject, blankPrefab);
		GameObject row = NGUITools.AddChild(blank, extraPrefab);
		m_ItemList.Add(row);
		ExtraAwardItem extraItem = row.GetComponent<ExtraAwardItem>();
		extraItem.ShowData(m_ExtraAwardItems);
	}

	/// <summary>
	/// With more than two grid children, scrolls by (children − 1) × cell height. With 4 children
	/// and a cell height of 100, that is 300, and RestrictWithinBounds then clamps it.
	/// </summary>
	private void OnGridReposition()
	{
		Transform[] childList = m_GridFightItems.GetChildList().ToArray();
		if (childList != null && childList.Length > 2)
		{
			UIPanel panel = m_ScrollViewFight.GetComponent<UIPanel>();
			panel.clipOffset = Clipoffset;
			m_ScrollViewFight.transform.localPosition = ScrollPos;
			m_ScrollViewFight.MoveRelative(new Vector3(0f, (childList.Length - 1) * m_GridFightItems.cellHeight));
			m_ScrollViewFight.RestrictWithinBounds(instant: true, m_ScrollViewFight.canMoveHorizontally, m_ScrollViewFight.canMoveVertically);
		}
	}
}
