/*
 * Builds and refreshes a scrolling list of achievement rows for the seven-day day chosen by
 * SevenDaysAwardPanel.CurrDay, using the second achievement group of that day's SevenDay record.
 * InitData runs on enable or from ShowInfo. It grows a cache of AwardFubenItem rows to fit the
 * list, hides surplus rows, orders achievements as claimable, then unfinished, then claimed, and
 * fills each row's text, button and reward icons. RefeshData rewrites the labels and rewards of
 * the cached rows in place without reordering them. Row buttons call back into OnActioinBtn, which
 * either hands off to DailyTaskPanel or sends a claim request.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using RENNOTIA;

/// <summary>
/// Reward entry built for each row: an item id and a count, later passed to a reward slot's
/// SetItem.
/// </summary>
public class cItems
{
	public int itemid;
	public int itemcnt;
}

public class SubPanelEquipStrong : MonoBehaviour
{
	public UIScrollView mScrollView;
	public UIGrid mGrid;

	/// <summary>
	/// Rows created so far, reused across InitData calls. The cache only grows, and after InitData
	/// the row at index i is named AwardFubenItem{i}.
	/// </summary>
	private List<AwardFubenItem> mCacheItem = new List<AwardFubenItem> ();

	/// <summary>
	/// Orders grid children by the number after the "AwardFubenItem" prefix, so
	/// "AwardFubenItem2" sorts before "AwardFubenItem10".
	/// </summary>
	public static int SortByName(Transform a, Transform b) 
	{
		AwardFubenItem ta = a.GetComponent <AwardFubenItem>();
		AwardFubenItem tb = b.GetComponent <AwardFubenItem>();
		// int.Parse needs every grid child's name to be this prefix followed by digits, which is
		// how InitData names the rows.
		int compare = int.Parse(ta.name.Replace("AwardFubenItem", string.Empty)).CompareTo(int.Parse(tb.name.Replace("AwardFubenItem", string.Empty)));
		return compare;
	}

	void Awake()
	{
		// Custom sorting makes the grid lay rows out by their numeric suffix, and InitData sets
		// that suffix to each row's sorted display position.
		mGrid.onCustomSort = SortByName;
		mGrid.sorting = UIGrid.Sorting.Custom;
	}

	// Use this for initialization
	void Start () 
	{
	}

	void OnEnable()
	{
		// Rebuilds every time the panel becomes active, so the list matches the current day and
		// achievement state.
		InitData ();
	}

	void OnDisable()
	{

	}

	public void ShowInfo()
	{
		// An inactive panel is skipped here because OnEnable rebuilds it when it is shown.
		if( false == this.gameObject.activeSelf )
		{
			return;
		}

		InitData ();
	}


	public void RefeshData ()
	{
		// Inactive panels are skipped; OnEnable runs a full InitData when the panel is activated.
		if( false == this.gameObject.activeSelf )
		{
			return;
		}

		// Updates each cached row in its current order, using the achievement id that InitData
		// stored in mIndex. Rows are not re-sorted, so an achievement that has just become
		// claimable stays in place until the next InitData.
		for( int i = 0; i < mCacheItem.Count; i++ )
		{
			AwardFubenItem item = mCacheItem[i];

			Configs.Achieve achieve = Configs.CsvLoader.GetRecordAchieve( item.mIndex );
		

			// Equipment-drop achievements start at 1/1 here; the flag and claim checks below
			// overwrite this with 0/1 when the flag is not set.
			if( achieve.eventid == (int)ACHIEVEMENT_TYPE.AT_DROP_EQUIP )
			{
				item.mChapterName.text = "[aeccff]" + achieve.desc + string.Format("([00cd12]{0}/{1}[-])", 1, 1);
			}
			else
			{
				int param1 = AchieveMgr.Instance.GetParam1( item.mIndex );
				int param2 = achieve.param1;
				
				string param1Ch = param1.ToString();
				string param2Ch = param2.ToString();
				// Counts above 10000 are shown in 万 units using integer division: 25000 becomes
				// "2万", while exactly 10000 stays "10000".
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
			
			bool hasget = AchieveMgr.Instance.GetAward(item.mIndex);
			bool hasFlag = AchieveMgr.Instance.GetFlag(item.mIndex);



			// The action button and the claimed marker are never shown together.
			item.mAction.gameObject.SetActive(!hasget);
			item.mGetStatus.SetActive(hasget);

			// Label priority: a set flag gives "领取", otherwise "前往"; a claimed award overrides
			// both with "已领取" and a gray button.
			if( hasFlag )
			{
				item.mActionName.text = "领取";
				item.mAction.color = Color.white;
			}
			else
			{
				item.mActionName.text = "前往";
				item.mAction.color = Color.white;
				if( achieve.eventid == (int)ACHIEVEMENT_TYPE.AT_DROP_EQUIP )
				{
					item.mChapterName.text = "[aeccff]" + achieve.desc + string.Format("([00cd12]{0}/{1}[-])", 0, 1);
				}
			}
			
			if( hasget )
			{
				item.mActionName.text = "已领取";
				item.mAction.color = Color.gray;
				if( achieve.eventid == (int)ACHIEVEMENT_TYPE.AT_DROP_EQUIP )
				{
					item.mChapterName.text = "[aeccff]" + achieve.desc + string.Format("([00cd12]{0}/{1}[-])", 1, 1);
				}
			}
			
			// Rewards are collected in a fixed order: exp, gold, yuanbao, then the config item.
			// Each is added only when nonzero and is passed to SetItem under a fixed id.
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
			
			// All slots are hidden first, so slots left over from an achievement with more rewards
			// do not stay visible.
			for( int j = 0; j < item.items.Length; j++ )
			{
				item.items[j].gameObject.SetActive( false );
			}
			
			for( int j = 0; j < items.Count; j++ )
			{
				// Rewards beyond the row's slot count are not shown.
				if( j >= item.items.Length )
				{
					continue;
				}
				
				item.items[j].SetItem( items[j].itemid, items[j].itemcnt );
				item.items[j].gameObject.SetActive( true );
			}
		}
	}
	
	public void InitData()
	{
		// The config record is looked up with CurrDay + 1, while OnActioinBtn compares CurrDay
		// itself with today. A missing record or list leaves the rows as they were.
		Configs.SevenDay sevenDay = Configs.CsvLoader.GetRecordSevenDay(SevenDaysAwardPanel.CurrDay + 1);
		if(sevenDay == null)
			return;
		// Index 1 selects this panel's achievement group.
		List<AchieveData> achieveList = AchieveMgr.Instance.GetShowActivityAchieveList(sevenDay.achieveGroup[1]);
		if( achieveList == null )
		{
			return;
		}
		// Creates only the rows the cache lacks: a list of 5 after a cache of 3 creates rows 3 and
		// 4.
		for( int i = mCacheItem.Count; i < achieveList.Count; i++ )
		{
			GameObject go = NGUITools.AddChild( mGrid.gameObject, CoreEntry.gResLoader.Load( "UI/Prefabs/SevenDaysWelfare/AwardFubenItem" ) as GameObject );
			go.name = string.Format("AwardFubenItem{0}", i );
			AwardFubenItem item = go.GetComponent <AwardFubenItem>();
			mCacheItem.Add( item );
		}
		
		// Rows beyond the list length are hidden rather than destroyed, so a later, longer list
		// can reuse them.
		for( int i = achieveList.Count; i < mCacheItem.Count; i++ )
		{
			AwardFubenItem item = mCacheItem[i];
			item.gameObject.SetActive( false );
		}
		
		//优先排序 未获得
		List<AchieveData> achieveListSort = new List<AchieveData>();
		// Three passes build the display order and keep the list's order within each group:
		// flagged but unclaimed first, then unflagged and unclaimed, then claimed. With A claimed,
		// B flagged and C neither, the result is B, C, A. While the flags stay unchanged during
		// the call, each entry lands in exactly one pass.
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
			// Renaming a row to its display index makes SortByName place the rows in this sorted
			// order when the grid repositions.
			item.name = string.Format("AwardFubenItem{0}", i);
			
			item.mIndex = achieveListSort[i].id;
			
			// Uses the same label rules as RefeshData; for other events, progress comes from
			// GetParam1 and is shown against the config's param1 target.
			if( achieve.eventid == (int)ACHIEVEMENT_TYPE.AT_DROP_EQUIP )
			{
				item.mChapterName.text = "[aeccff]" + achieve.desc + string.Format("([00cd12]{0}/{1}[-])", 1, 1);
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

			bool hasget = AchieveMgr.Instance.GetAward(item.mIndex);
			bool hasFlag = AchieveMgr.Instance.GetFlag(item.mIndex);
			
			item.mAction.gameObject.SetActive(!hasget);
			item.mGetStatus.SetActive(hasget);
			
			if( hasFlag )
			{
				item.mActionName.text = "领取";
				item.mAction.color = Color.white;
			}
			else
			{
				item.mActionName.text = "前往";
				item.mAction.color = Color.white;
				if( achieve.eventid == (int)ACHIEVEMENT_TYPE.AT_DROP_EQUIP )
				{
					item.mChapterName.text = "[aeccff]" + achieve.desc + string.Format("([00cd12]{0}/{1}[-])", 0, 1);
				}
			}
			
			if( hasget )
			{
				item.mActionName.text = "已领取";
				item.mAction.color = Color.gray;
				if( achieve.eventid == (int)ACHIEVEMENT_TYPE.AT_DROP_EQUIP )
				{
					item.mChapterName.text = "[aeccff]" + achieve.desc + string.Format("([00cd12]{0}/{1}[-])", 1, 1);
				}
			}

			
			// The highlighted sprite and the effect depend on the final label, so a claimed row
			// never keeps the highlight even when its flag is set.
			if( item.mActionName.text.Equals("领取") )
			{	
				item.mAction.spriteName = "Ofter_Button_01B";
			}
			else
			{				
				item.mAction.spriteName = "Ofter_Button_01";
				
			}



			// The effect object is optional on the row.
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
		
		// Asks the grid to re-sort and lay out the rows on its next update, then scrolls back to
		// the start.
		mGrid.repositionNow = true;
		mScrollView.ResetPosition();
	}
	
	private void OnActioinBtn( int index )
	{
		LogMgr.UnityLog("领取" + index);
		bool hasGet = AchieveMgr.Instance.GetAward( index );
		bool hasFlag = AchieveMgr.Instance.GetFlag( index );
		
		// Without the flag, the button acts as "前往" and is handed to DailyTaskPanel. This check
		// comes before the day check, so it also works for future days.
		if( false == hasFlag )
		{
			DailyTaskPanel.OnAchieveActioinBtn(index);	
			return;
		}
		
		// A flagged achievement on a day after today only shows a tip naming that day.
		if( SevenDaysAwardPanel.CurrDay > SevenDaysAwardMgr.Instance.mSevernDayList.today )
		{
			Tips.SetTipsText (string.Format ("第{0}天登录可领取",SevenDaysAwardMgr.Instance.GetCh(SevenDaysAwardPanel.CurrDay)), "OnActioinBtn1");
			return;
		} 
		
		// The claim is sent only when the award is not yet claimed. The connect event starts a
		// transition before the network request, and the id is narrowed to ushort for the message.
		if( hasFlag && false == hasGet )
		{
			//开启连接过渡动画
			CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_UI_PANEL_CONNECT_START, null);	
			NetLogicGame.Instance.sendGetAchieveAward( (ushort)index, (int)AWARD.AT_ACHIEVE );	
		}
	}
}
