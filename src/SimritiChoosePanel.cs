/*
 * Shows a pop-up grid of the player's cards, filtered by job tab and optionally by quality, and
 * reports the picked card's ResID through Callback. Show resets the tabs and plays an open tween,
 * and only when that tween finishes does a coroutine lay out one cell per frame. Cells come from a
 * list that grows but is never emptied: hiding and tab changes only deactivate and re-home them,
 * and GetItemByIndex reactivates them in order. Picking a cell invokes Callback and then closes
 * the dialog. ChooseType is read while the grid fills and is reset to 0 on Hide.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using RENNOTIA;

public class SimritiChoosePanel : PanelBase {

	public GameObject m_TweenBg;
	public Transform m_ItemParent;
	public UIPanel m_scrollPanel;

	/// <summary>
	/// Captured in Awake and restored before each fill, so a scrolled list starts at the top again.
	/// </summary>
	public Vector3 m_itemParentStartPos;     // 动画开始挂接节点位置
	public Vector2 m_scrollOffsetPos;        //滚轮偏移位置
	public Vector3 m_scrollStartPos;
	//按钮
	public UIToggle[] m_Toggles;
	/// <summary>
	/// HT_ALL disables the job filter; any other value must equal a card's cardJob for that card to
	/// be shown.
	/// </summary>
	private TeamSetItem.HeroType m_CurType = TeamSetItem.HeroType.HT_ALL;

	private List<GameObject> m_CacheItem = new List<GameObject>();

	private Action<int> m_Callback;
	public Action<int> Callback
	{
		get { return m_Callback; }
		set { m_Callback = value; }
	}
	
	/// <summary>
	/// 1 means substitute mode: only cards of the current card's quality are listed, and the
	/// current card itself is left out.
	/// </summary>
	public int ChooseType = 0;
	void Awake()
	{
		m_itemParentStartPos = m_ItemParent.localPosition;
		m_scrollOffsetPos = m_scrollPanel.clipOffset;         //滚轮偏移位置
		m_scrollStartPos = m_scrollPanel.transform.localPosition;
	}
	public override void Show(bool active)
	{
		base.Show(active);
		SetRendereActive (true);
		InitUI ();
		TweenShowDialogAnim(m_TweenBg, TweenShowFinish);
	}
	void InitUI()
	{
		m_CurType = TeamSetItem.HeroType.HT_ALL;
		// Starts at 1 so that every tab but the first is cleared; the first tab (the "all" tab) is
		// then selected.
		for(int i = 1 ; i < m_Toggles.Length ;i++)
		{
			m_Toggles[i].value = false;
			m_Toggles[i].startsActive= false;
		}
		m_Toggles [0].value = true;
		m_Toggles [0].startsActive= true;
	}
	private void TweenShowFinish()
	{
		StartCoroutine(ShowInfo());
	}
    
	private IEnumerator ShowInfo()
	{
		//播放动画需要还原初始位置
		m_ItemParent.localPosition = m_itemParentStartPos;
		m_scrollPanel.clipOffset = m_scrollOffsetPos;
		m_scrollPanel.transform.localPosition = m_scrollStartPos;

		// The current card is looked up once per fill; in substitute mode its quality is the
		// filter and its ResID is excluded.
		var currattr = CardMgr.Instance.getCard(CardMgr.Instance.CurCardItemID);

		// i walks the whole card list while j counts only the cards that passed the filters, so j
		// is both the cell index and the grid slot.
		for(int i = 0,j = 0;i < CardMgr.Instance.CardList.Count;i++)
		{
			BaseAttr attr = CardMgr .Instance .CardList [i];
			if(m_CurType != TeamSetItem.HeroType.HT_ALL && (int)m_CurType != attr.CardRecord.cardJob)
			{
				continue;
			}
			// 筛选武将品质
			if(ChooseType == 1 && currattr != null){
				if(attr.CardRecord.quality != currattr.CardRecord.quality)
					continue;
			}
			if(ChooseType == 1){
				if(CardMgr.Instance.CurCardItemID == attr.ResID)
					continue;
			}
			GameObject obj = GetItemByIndex(j);
			obj.name = attr.ResID.ToString();
			SimritiChooseItem script = obj.GetComponent<SimritiChooseItem>();
			// Both flags are false, so the choice grid never shows the team or substitute markers.
			script.InitData(attr,false,false);
			//每行6个
			obj.transform.localPosition = new Vector3((j % 6) * 127, (-127) * (j / 6), 0);
            
			// The cell's name holds the card's ResID, which OnClickHero parses back.
			UIEventListener.Get(obj).onClick = OnClickHero;
			j++;
			// Yields after every cell, so the grid fills over several frames.
			yield return null;
		}
	}
    
	/// <summary>
	/// Reuses a cached cell when one exists at this index; otherwise it instantiates the prefab
	/// under m_ItemParent and appends it, so indices match the cache order.
	/// </summary>
	private GameObject GetItemByIndex(int index)
	{
		if(index < m_CacheItem.Count)
		{
			CommonTools.SetRenderActive(m_CacheItem[index].transform,true);
			return m_CacheItem[index];
		}
		GameObject newObj = NGUITools.AddChild(m_ItemParent.gameObject, 
		                                       CoreEntry.gResLoader.Load("UI/Prefabs/Simriti/SimritiChooseItem") as GameObject);
		m_CacheItem.Add(newObj);
		
		return newObj;
	}
    
	private void OnClickHero(GameObject obj)
	{
		// Relies on the cell name having been set to the ResID in ShowInfo.
		int id = int.Parse(obj.name);
		if(Callback != null)
			Callback(id);
		MainPanelMgr .Instance .HideDialog("SimritiChoosePanel");
	}
	public override void Hide(bool disable)
	{
		// The tween callback clears the cells only after the close animation.
		base.Hide (false);
		SetRendereActive (false);
		ChooseType = 0;
		TweenHideDialogAnim(m_TweenBg, TweenHideFinish);
	}
	private void TweenHideFinish()
	{
		ClearItems();
	}
	private void ClearItems()
	{
		for(int i = 0; i <m_CacheItem.Count;i++)
		{
			m_CacheItem[i].transform.localPosition = Vector3.zero;
			CommonTools.SetRenderActive(m_CacheItem[i].transform,false);
		}
	}
	
	public void OnCilckToggle(GameObject obj)
	{
		// Each tab's GameObject name must be the integer value of its HeroType.
		TeamSetItem.HeroType type = (TeamSetItem.HeroType)int.Parse(obj.name);
		if(m_CurType == type)
		{
			return;
		}
		m_CurType = type;
		
		ClearItems();
		
		// Stops a fill still running for the old tab before a new one starts, so two fills never
		// write to the same cells.
		this.StopAllCoroutines();
		StartCoroutine(ShowInfo());
	}
	
	public void OnClickCancelBtn()
	{
		MainPanelMgr.Instance.HideDialog("SimritiChoosePanel");
	}
    
}
