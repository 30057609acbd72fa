/*
 * Builds and refreshes the achievement rows for the seven-day panel, using the first achievement
 * group of the SevenDay record chosen by CurrDay + 1. InitData, triggered by OnEnable and
 * ShowInfo, reuses or creates AwardFubenItem rows and hides extras. It orders achievements as
 * claimable, unfinished, then claimed, and fills labels, button sprite, effect and reward icons.
 * RefeshData updates the cached rows in place. Row buttons call OnActioinBtn, which either hands
 * off to DailyTaskPanel or, on a day already reached, requests the award from the server.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using RENNOTIA;

public class SubPanelMainFuben : MonoBehaviour 
{
	public UIScrollView mScrollView;
	public UIGrid mGrid;
	
	/// <summary>
	/// Row cache shared by InitData and RefeshData; it grows to the longest list shown and never
	/// shrinks.
	/// </summary>
	private List<AwardFubenItem> mCacheItem = new List<AwardFubenItem> ();
	
	/// <summary>
	/// Numeric comparison of the number suffix: "AwardFubenItem2" sorts before "AwardFubenItem10".
	/// </summary>
	public static int SortByName(Transform a, Transform b) 
	{
		AwardFubenItem ta = a.GetComponent <AwardFubenItem>();
		AwardFubenItem tb = b.GetComponent <AwardFubenItem>();
		// Row names must be this prefix plus an integer, which is how InitData names them.
		int compare = int.Parse(ta.name.Replace("AwardFubenItem", string.Empty)).CompareTo(int.Parse(tb.name.Replace("AwardFubenItem", string.Empty)));
		return compare;
	}
	
	void Awake()
	{
		// Grid sorting uses the numeric name suffix, which InitData sets to each row's sorted
		// position.
		mGrid.onCustomSort = SortByName;
		mGrid.sorting = UIGrid.Sorting.Custom;
	}
	
	// Use this for initialization
	void Start () 
	{
	}
	
	void OnEnable()
	{
		// Rebuilds the list on every activation.
		InitData ();
	}
	
	void OnDisable()
	{
		
	}
	
	public void ShowInfo()
	{
		// Skipped while inactive because OnEnable rebuilds the list on activation.
		if( false == this.gameObject.activeSelf )
		{
			return;
		}
		
		InitData ();
	}
	
	public void RefeshData ()
	{
		if( false == this.gameObject.activeSelf )
		{
			return;
		}
		
		// Walks the cached rows in their current order, using the id in mIndex, without
		// re-sorting. For every event type, the progress text here is 1/1 when flagged and 0/1
		// otherwise.
		for( int i = 0; i < mCacheItem.Count; i++ )
		{
			AwardFubenItem item = mCacheItem[i];
			
			Configs.Achieve achieve = Configs.CsvLoader.GetRecordAchieve( item.mIndex );
			
			int param1 = AchieveMgr.Instance.GetParam1( item.mIndex );
			int param2 = achieve.param1;
			
			string param1Ch = param1.ToString();
			string param2Ch = param2.ToString();
			if( param1 > 10000 )
			{
				param1 = param1/10000;
				param1Ch = param1.ToString() + "万";
			}
			if( param2 > 10000 )
			{
				param2 = param2 /10000;
				param2Ch = param2.ToString() +"万";
			}
			
			bool hasget = AchieveMgr.Instance.GetAward(item.mIndex);
			bool hasFlag = AchieveMgr.Instance.GetFlag(item.mIndex);
			
			
			item.mAction.gameObject.SetActive(!hasget);
			item.mGetStatus.SetActive(hasget);
			
			if( hasFlag )
			{
				item.mChapterName.text = "[aeccff]" + achieve.desc + string.Format("([00cd12]{0}/{1}[-])", 1,1);
				
			}
			else
			{
				item.mChapterName.text = "[aeccff]" + achieve.desc + string.Format("([00cd12]{0}/{1}[-])", 0,1);
				
			}
			
			// A claimed award overrides the "领取" or "前往" label. Button sprite and effect are not
			// touched in this pass.
			if( hasFlag )
			{
				item.mActionName.text = "领取";
			}
			else
			{
				item.mActionName.text = "前往";
			}
			
			if( hasget )
			{
				item.mActionName.text = "已领取";
			}
			
			// Rewards are added in the order exp, gold, yuanbao, config item, and zero amounts are
			// skipped.
			List <cItems> items = new List<cItems> ();
			if( achieve.exp != 0 )
			{
				cItems it = new cItems ();
				it.itemid = 3;
				it.itemcnt = achieve.exp;
				items.Add(it);
			}
			if( achieve.gold != 0 )
			{
				cItems it = new cItems ();
				it.itemid = 1;
				it.itemcnt = achieve.gold;
				items.Add(it);
			}
			if( achieve.yuanbao != 0 )
			{
				cItems it = new cItems ();
				it.itemid = 2;
				it.itemcnt = achieve.yuanbao;
				items.Add(it);
			}
			if(achieve.itemid != 0)
			{
				cItems it = new cItems ();
				it.itemid = achieve.itemid;
				it.itemcnt = achieve.itemcnt;
				items.Add(it);
			}
			
			// Hides every slot, then shows one slot per reward up to the slot count.
			for( int j = 0; j < item.items.Length; j++ )
			{
				item.items[j].gameObject.SetActive( false );
			}
			
			for( int j = 0; j < items.Count; j++ )
			{
				if( j >= item.items.Length )
				{
					continue;
				}
				
				item.items[j].SetItem( items[j].itemid, items[j].itemcnt );
				item.items[j].gameObject.SetActive( true );
			}
		}
		
	}
	
	
	/// <summary>
	/// Compares two entries by ascending id.
	/// </summary>
	public static int SortById(AchieveData a, AchieveData b ) 
	{
		return a.id.CompareTo(b.id);
	}
	
	public void InitData()
	{
		// CurrDay + 1 selects the config record; a missing record or achievement list leaves the
		// rows unchanged.
		Configs.SevenDay sevenDay = Configs.CsvLoader.GetRecordSevenDay(SevenDaysAwardPanel.CurrDay + 1);
		if(sevenDay == null)
			return;
		// Index 0 selects this panel's achievement group.
		List<AchieveData> achieveList = AchieveMgr.Instance.GetShowActivityAchieveList(sevenDay.achieveGroup[0]);
		if( achieveList == null )
		{
			return;
		}
		// Creates rows only for indices not yet cached. A list of 4 after 6 cached rows creates
		// none, and the next loop hides rows 4 and 5.
		for( int i = mCacheItem.Count; i < achieveList.Count; i++ )
		{
			GameObject go = NGUITools.AddChild( mGrid.gameObject, CoreEntry.gResLoader.Load( "UI/Prefabs/SevenDaysWelfare/AwardFubenItem" ) as GameObject );
			go.name = string.Format("AwardFubenItem{0}", i );
			AwardFubenItem item = go.GetComponent <AwardFubenItem>();
			mCacheItem.Add( item );
		}
		
		for( int i = achieveList.Count; i < mCacheItem.Count; i++ )
		{
			AwardFubenItem item = mCacheItem[i];
			item.gameObject.SetActive( false );
		}
		
		
		
		//优先排序 未获得
		List<AchieveData> achieveListSort = new List<AchieveData>();
		// Three passes divide the list and keep its order within each group: flagged and unclaimed
		// first, then unflagged and unclaimed, then claimed. For example, claimed A, flagged B and
		// plain C give B, C, A.
		for(int k = 0; k < achieveList.Count; k++ )
		{
			Configs.Achieve achieve = Configs.CsvLoader.GetRecordAchieve(achieveList[k].id);
			bool hasget = AchieveMgr.Instance.GetAward(achieveList[k].id);
			bool hasFlag = AchieveMgr.Instance.GetFlag(achieveList[k].id);
			
			if( false == hasget )
				if(hasFlag)
			{
				achieveListSort.Add(achieveList[k]);
			}
		}
		for(int k = 0; k < achieveList.Count; k++ )
		{
			Configs.Achieve achieve = Configs.CsvLoader.GetRecordAchieve(achieveList[k].id);
			bool hasget = AchieveMgr.Instance.GetAward(achieveList[k].id);
			bool hasFlag = AchieveMgr.Instance.GetFlag(achieveList[k].id);
			if(false == hasget)
				if(!hasFlag)
			{
				achieveListSort.Add(achieveList[k]);
			}
		}
		for(int k = 0; k < achieveList.Count; k++)
		{
			Configs.Achieve achieve = Configs.CsvLoader.GetRecordAchieve(achieveList[k].id);
			bool hasget = AchieveMgr.Instance.GetAward(achieveList[k].id);
			bool hasFlag = AchieveMgr.Instance.GetFlag(achieveList[k].id);
			if(hasget)
			{
				achieveListSort.Add(achieveList[k]);
			}
		}
		
		for( int i = 0; i < achieveListSort.Count; i++ )
		{
			Configs.Achieve achieve = Configs.CsvLoader.GetRecordAchieve(achieveListSort[i].id);
			// After the creation loop the cache holds at least achieveList.Count rows, so index i
			// exists.
			AwardFubenItem item = mCacheItem[i];
			item.gameObject.SetActive( true );
			item.mDelegateOnActioinBtn = OnActioinBtn;
			// The name follows the sorted position, so SortByName keeps this order in the grid.
			item.name = string.Format("AwardFubenItem{0}", i);
			
			item.mIndex = achieveListSort[i].id;

			bool hasget = AchieveMgr.Instance.GetAward(item.mIndex);
			bool hasFlag = AchieveMgr.Instance.GetFlag(item.mIndex);

			// AT_BUY_BAOWU achievements show 1/1 or 0/1 from the flag. Others show GetParam1
			// progress over the config's param1, with values above 10000 shown in 万 units (25000
			// becomes "2万").
			if( achieve.eventid == (int)ACHIEVEMENT_TYPE.AT_BUY_BAOWU )
			{
				if( hasFlag )
				{
					item.mChapterName.text = "[aeccff]" + achieve.desc + string.Format("([00cd12]{0}/{1}[-])", 1,1);
				}
				else
				{
					item.mChapterName.text = "[aeccff]" + achieve.desc + string.Format("([00cd12]{0}/{1}[-])", 0,1);
				}
			}
			else
			{
				int param1 = AchieveMgr.Instance.GetParam1( achieve.id );
				int param2 = achieve.param1;
				
				string param1Ch = param1.ToString();
				string param2Ch = param2.ToString();
				if( param1 > 10000 )
				{
					param1 = param1 / 10000;
					param1Ch = param1.ToString() + "万";
				}
				if( param2 > 10000 )
				{
					param2 = param2 / 10000;
					param2Ch = param2.ToString() + "万";
				}
				item.mChapterName.text = "[aeccff]" + achieve.desc + string.Format("([00cd12]{0}/{1}[-])", param1Ch, param2Ch);
			}
			
			item.mAction.gameObject.SetActive(!hasget);
			item.mGetStatus.SetActive(hasget);
			
			if( hasFlag )
			{
				item.mActionName.text = "领取";
			}
			else
			{
				item.mActionName.text = "前往";
			}
			
			// A claimed award overrides the label chosen just above.
			if( hasget )
			{
				item.mActionName.text = "已领取";
			}
			
			
			
			// The highlighted sprite and the effect follow the final label, so they appear only
			// for flagged, unclaimed rows.
			if( item.mActionName.text.Equals("领取") )
			{	
				item.mAction.spriteName = "Ofter_Button_01B";
			}
			else
			{				
				item.mAction.spriteName = "Ofter_Button_01";
				
			}
			
			// The effect object may be absent on the row.
			if(item.mEffTexutre != null)
			{
				item.mEffTexutre.SetActive(item.mActionName.text.Equals("领取"));
			}

			
			List < cItems > items = new List<cItems> ();
			if( achieve.exp != 0 )
			{
				cItems it = new cItems ();
				it.itemid = 3;
				it.itemcnt = achieve.exp;
				items.Add(it);
			}
			if( achieve.gold != 0 )
			{
				cItems it = new cItems ();
				it.itemid = 1;
				it.itemcnt = achieve.gold;
				items.Add(it);
			}
			if( achieve.yuanbao != 0 )
			{
				cItems it = new cItems ();
				it.itemid = 2;
				it.itemcnt = achieve.yuanbao;
				items.Add(it);
			}
			if(achieve.itemid != 0)
			{
				cItems it = new cItems ();
				it.itemid = achieve.itemid;
				it.itemcnt = achieve.itemcnt;
				items.Add(it);
			}
			
			for( int j = 0; j < item.items.Length; j++ )
			{
				item.items[j].gameObject.SetActive( false );
			}
			
			for( int j = 0; j < items.Count; j++ )
			{
				if( j >= item.items.Length )
				{
					continue;
				}
				
				item.items[j].SetItem( items[j].itemid, items[j].itemcnt );
				item.items[j].gameObject.SetActive( true );
			}
		}
		
		// Re-sorts and lays out the rows on the next grid update, then scrolls back to the start.
		mGrid.repositionNow = true;
		mScrollView.ResetPosition();
	}
	
	private void OnActioinBtn( int index )
	{
		LogMgr.UnityLog("领取" + index);
		bool hasGet = AchieveMgr.Instance.GetAward( index );
		bool hasFlag = AchieveMgr.Instance.GetFlag( index );
		
		// Unflagged achievements act as "前往" and are passed to DailyTaskPanel, whatever day is
		// selected.
		if( false == hasFlag )
		{
			DailyTaskPanel.OnAchieveActioinBtn(index);	
			return;
		}
		
		
		
		// Claims for a day after today are refused with a tip naming that day.
		if( SevenDaysAwardPanel.CurrDay > SevenDaysAwardMgr.Instance.mSevernDayList.today )
		{
			Tips.SetTipsText (string.Format ("第{0}天登录可领取",SevenDaysAwardMgr.Instance.GetCh(SevenDaysAwardPanel.CurrDay)), "OnActioinBtn2");
			return;
		} 
		
		// The connect event starts a transition before the claim request, and the id is narrowed
		// to ushort for the message.
		if( hasFlag && false == hasGet )
		{
			//开启连接过渡动画
			CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_UI_PANEL_CONNECT_START, null);	
			NetLogicGame.Instance.sendGetAchieveAward( (ushort)index, (int)AWARD.AT_ACHIEVE );	
		}
	}
}
