/*
 * Shows recommended card lineups grouped under tabs. Awake creates one tab per ChooseCard table
 * row from a template. Clicking a tab hides every cached row, then fills one row per recommended
 * card slot, reusing cached rows before loading new ones from the prefab, and the grid orders rows
 * by mSortId. Clicking a card opens its info panel if CardMgr has that card, and otherwise shows
 * where its fragment comes from. IsShow makes the top bar and first-tab selection run once per
 * hidden-to-shown change.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Configs;
public class ChooseCardPanel:PanelBase
{
	public UIScrollView mScrollview;
	public UIGrid mGrid;
	//款式按钮
	public UnityEngine.GameObject mToggleCloneObj;

	public List<GameObject> mToggleList=new List<GameObject>();
	
	/// <summary>
	/// Rows created so far, reused by slot index across tab clicks; the list only grows.
	/// </summary>
	public List<UnityEngine.Object> mChacheItems = new List<UnityEngine.Object>();
	
	bool IsShow=false;
	CommonTopBar m_CommonTopBar;
	void Awake()
	{
		CsvTable tbl=CsvMgr.Instance.getTable("ChooseCard");
		for (int i = 0; i < tbl.mList.Count; i++)
		{
			ChooseCard record=tbl.mList[i] as ChooseCard;
			// Clones are added under the template's parent, so tabs are siblings of the template.
			GameObject cloneObj=NGUITools.AddChild(mToggleCloneObj.transform.parent.gameObject,mToggleCloneObj);
			CCardTileItem title= cloneObj.GetComponent<CCardTileItem>();
			title.mCheckLabel.text=record.title;
			title.mBackgroundLabel.text=record.title;
			title.mId=record.id;
			Vector3 pos=title.transform.localPosition;
			// Tabs are spaced 133 units apart in table order, so the third tab sits at x = 266.
			pos.x=133*i;
			cloneObj.transform.localPosition=pos;
			mToggleList.Add(cloneObj);
			UIEventListener.Get(title.gameObject).onClick=this.OnToggleBtn;
		}
		mGrid.onCustomSort = CompareFunc;
		// The template is hidden only after cloning, so the clones keep its active state and the
		// template itself never shows.
		mToggleCloneObj.SetActive(false);
	}
	
	public void OnToggleBtn( GameObject targetobj)
	{
		// Every row is hidden first, so rows left over from a longer lineup on another tab don't
		// stay visible.
		for (int i = 0; i < mChacheItems.Count; i++)
		{
			(mChacheItems[i] as ChooseCardItem).gameObject.SetActive(false); 
		}
		
		CCardTileItem toggle = targetobj.GetComponent<CCardTileItem>();
		if (toggle == null) return;
		ChooseCard record=Configs.CsvLoader.GetRecordChooseCard(toggle.mId);
		if (record==null)
			return;
		for (int i = 0; i < record.TuijainCard1.Length; i++)
		{
			// A value below 1 ends the lineup, so {101, 205, 0} gives two rows. TuijainCard2,
			// TuijainCard3, DescOne and DescSecond are read at the same index and must be at least
			// as long.
			if (record.TuijainCard1[i]<1)
			{
				break;
			}
			ChooseCardItem item=null;
			if (mChacheItems.Count>i)
			{
				item=mChacheItems[i] as ChooseCardItem;
			}
			else
			{
				GameObject obj=NGUITools.AddChild(mGrid.gameObject,RENNOTIA.CoreEntry.gResLoader.Load("UI/Prefabs/ChooseCard/ChooseCardItem") as GameObject);
				item=obj.GetComponent<ChooseCardItem>();
				mChacheItems.Add(item);
			}
			item.gameObject.SetActive(true);
			// Slot index becomes the sort key that CompareFunc orders rows by.
			item.mSortId=i;
			
			item.mDesc1.text=record.DescOne[i];
			item.mDesc2.text=record.DescSecond[i];
			RENNOTIA.PlayerAttr item1_attr=new RENNOTIA.PlayerAttr(record.TuijainCard1[i]);
			RENNOTIA.PlayerAttr item2_attr=new RENNOTIA.PlayerAttr(record.TuijainCard2[i]);
			RENNOTIA.PlayerAttr item3_attr=new RENNOTIA.PlayerAttr(record.TuijainCard3[i]);
			item.mCardItems[0].CardAttr=item1_attr;
			item.mCardItems[1].CardAttr=item2_attr;
			item.mCardItems[2].CardAttr=item3_attr;
			// Handlers are assigned rather than added, so refilling a row doesn't stack duplicate
			// handlers.
			UIEventListener.Get(item.mCardItems[0].gameObject).onClick=this.OnCardItemBtn;
			UIEventListener.Get(item.mCardItems[1].gameObject).onClick=this.OnCardItemBtn;
			UIEventListener.Get(item.mCardItems[2].gameObject).onClick=this.OnCardItemBtn;
		}
		mGrid.repositionNow=true;
	}
	
	public void OnCardItemBtn(GameObject obj)
	{
		CCardItemIcon iconitem= obj.GetComponent<CCardItemIcon>();
		if (iconitem==null)
		{
			return;
		}
		// CurCardItemID is set before PanelCardInfo opens; a card the player lacks goes to the
		// fragment source window.
		if (RENNOTIA.CardMgr.Instance.getCard(iconitem.CardAttr.ResID)!=null)
		{
			RENNOTIA.CardMgr.Instance.CurCardItemID=iconitem.CardAttr.ResID;
			MainPanelMgr.Instance.ShowPanel("PanelCardInfo");
		}else {
			RENNOTIA.sourceWindow.ShowSourceItem(iconitem.CardAttr.CardRecord.fragmentId);
		}
	}
	
	
	public static int CompareFunc(Transform left,Transform right)
	{
		ChooseCardItem leftItem=left.GetComponent<ChooseCardItem>();
		ChooseCardItem rightItem=right.GetComponent<ChooseCardItem>();
		// Rows sort in ascending mSortId order.
		return leftItem.mSortId-rightItem.mSortId;
	}
	
	public void ShowInfo()
	{
		
		{
			// Needs at least one tab; it checks the first tab and fills its rows.
			mToggleList[0].GetComponent<UIToggle>().startsActive=true;
			mToggleList[0].GetComponent<UIToggle>().value=true;
			OnToggleBtn(mToggleList[0]);
		}
	}
	
	public override void Init()
	{
		base.Init();
	}
	
	public override void Show(bool enable)
	{
		// The base panel is always shown with true, whatever the argument.
		base.Show(true);
		SetRendereActive(true);
		
		// OnEnableShow runs only on the change from hidden to shown, not on repeated Show calls.
		if (IsShow == false)
		{
			IsShow = true;
			OnEnableShow();
		}
	}
	
	public override void Hide(bool disable)
	{
		base.Hide(false);
		SetRendereActive(false);
		
		if (IsShow == true)
		{
			IsShow = false;
			OnDisableShow();
		}
	}
	
	void OnDisableShow()
	{
		
	}
	
	void OnEnableShow()
	{
		// The stored top bar is hidden in OnReturnPrePanel, which therefore expects Show to have
		// run first.
		m_CommonTopBar = MainPanelMgr.Instance.ShowDialog("CommonTopBar") as CommonTopBar;
		ShowInfo();
	}
	
	
	public override void OnReturnPrePanel(bool hasEffect)
	{
		m_CommonTopBar.Hide(true);
		// When there is no earlier panel to return to, PanelCardTeam is shown instead.
		if (MainPanelMgr.Instance.ReturnPrePanel(true))
		{
			
		}
		else
		{
			MainPanelMgr.Instance.ShowPanel("PanelCardTeam");
		}
	}
	
	public override string getPanelName()
	{
		return "推荐阵容";
	}
}
