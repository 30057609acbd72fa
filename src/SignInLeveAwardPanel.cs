/*
 * Builds a panel of level reward rows, one per "Levelprize" table record, each listing its award
 * items and a take button. Show starts ShowInfo, which spawns the rows one per frame and resets
 * the scroll view at the end. A row's take button calls CallClick, which sends a claim request for
 * a level not yet in OperationalActivityMgr.m_LevelPrizeList. OnGetLevelPrizeResult restyles the
 * rows through RefshInfo and shows the matching record's items as a tip. A row's state here
 * depends only on the claimed list and the role's level.
 */
using UnityEngine;
using System.Collections;
using Configs;
using RENNOTIA;
using System.Collections.Generic;

public class SignInLeveAwardPanel : BaseActivitySinglePanel {

	public UIGrid m_GridAward;
	/// <summary>
	/// Scroll view position and clip offset cached in Awake, so MoveRelative can restore them
	/// before scrolling; mUIScrollView must already be set when Awake runs.
	/// </summary>
	public Vector3 scrollPos;
	public Vector2 clipoffset;
	
	void Awake()
	{
		scrollPos = mUIScrollView.transform.localPosition;
		UIPanel panel = mUIScrollView.GetComponent<UIPanel>();
		clipoffset = panel.clipOffset;
	}
	void OnEnable()
	{
		// Listeners added here are removed in OnDisable, so results arriving while the panel is
		// disabled are not handled.
		CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_LEVEL_PRIZE_LIST, OnRequestLevelPrizeInfo);
		CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_LEVEL_PRIZE_RESULT,OnGetLevelPrizeResult);
		

	}
	void OnDisable()
	{
		CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_LEVEL_PRIZE_LIST, OnRequestLevelPrizeInfo);
		CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_LEVEL_PRIZE_RESULT,OnGetLevelPrizeResult);

		CleanUpActiveItem();
	}

	public IEnumerator ShowInfo()
	{
        CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_REFSH_OPERATIONAL_HINTSPRITE, null);
		// Clears earlier rows so that a rerun does not stack a second set.
		CleanUpActiveItem();
		CsvTable levelprizeTable = CsvMgr.Instance.getTable("Levelprize");
		GameObject itemPrefab = CoreEntry.gResLoader.Load("UI/Prefabs/OperationalActivityPanel/SignInLevelAwardItem", typeof(GameObject)) as GameObject;
		// If the prefab fails to load, the coroutine ends quietly with no rows.
		if (itemPrefab == null)
		{
			yield break;
		}
		itemPrefab.SetActive(true);
		
		for (int i = 0; i < levelprizeTable.Count; i++)
		{
			Configs.Levelprize tempRecord = levelprizeTable.mList[i] as Configs.Levelprize;
			GameObject obj = GetItemObj(m_GridAward.gameObject,itemPrefab);
			SignInLevelAwardItem script = obj.GetComponent<SignInLevelAwardItem>();
			// With cellHeight 80 the row at i = 3 is placed at y = -240.
			script.transform.localPosition = new Vector3(0,-m_GridAward.cellHeight * i ,0);
			// The row's award grid is emptied first, since a row object may already hold icons
			// from an earlier fill.
			script.m_AwardGrid.DestroyAll();
			script.mCallClick = CallClick;
			script.m_LabelDay.text = string.Format("{0}级",tempRecord.level);
			script.level = tempRecord.level;
			// itemid and itemcnt are parallel arrays read at the same index; an id of 0 marks an
			// empty slot and is skipped.
			for (int j = 0 ; j < tempRecord.itemid.Length; ++j)
			{
				if (tempRecord.itemid[j] == 0)
				{
					continue;
				}
				script.AddItem((int)tempRecord.itemid[j],(int)tempRecord.itemcnt[j]);
			}
			// All three states are switched off first, so exactly one is turned on below.
			script.m_NoFinish.SetActive(false);
			script.m_GetAward.SetActive(false);
			script.m_ButtonTake.gameObject.SetActive(false);
			// List<ushort>.Find returns 0 when nothing matches, so a nonzero result means the
			// level is already claimed.
			if (OperationalActivityMgr.Instance.m_LevelPrizeList != null && OperationalActivityMgr.Instance.m_LevelPrizeList.level.Find(delegate(ushort value)
			{
				return value == tempRecord.level;
			}) != 0)
			{
				script.m_GetAward.SetActive(true);
			}
			else
			{
				script.m_ButtonTake.gameObject.SetActive(true);
			}

			// The level check runs last and wins: below the required level the row shows
			// unfinished whether or not it is claimed.
			if (MainRole.Instance.level < tempRecord.level)
			{
				script.m_NoFinish.SetActive(true);
				script.m_GetAward.SetActive(false);
				script.m_ButtonTake.gameObject.SetActive(false);
			}
			yield return null;
		}
		// Runs only after the last row, so the view resets once all rows exist.
		mUIScrollView.ResetPosition();
	}

	public void CallClick(int level)
	{
		// Sends a claim only when the claimed list exists and does not hold this level.
		if (OperationalActivityMgr.Instance.m_LevelPrizeList != null && OperationalActivityMgr.Instance.m_LevelPrizeList.level.Find(delegate(ushort value)
		{
			return value == level;
		}) == 0)
		{
			NetLogicGame.Instance.sendReqLevelPrize((ushort)level);
		}
	
	}

	void MoveRelative()
	{
		UIPanel panel = mUIScrollView.GetComponent<UIPanel>();
		panel.clipOffset = clipoffset;
		mUIScrollView.transform.localPosition = scrollPos;
		// Scrolls one cell per claimed level after the first; with 4 claimed levels and cellHeight
		// 80 the view moves 240 units before being pulled back within bounds.
		mUIScrollView.MoveRelative(new Vector3(0,(OperationalActivityMgr.Instance.m_LevelPrizeList.level.Count-1) * m_GridAward.cellHeight));
		mUIScrollView.RestrictWithinBounds(true,mUIScrollView.canMoveHorizontally,mUIScrollView.canMoveVertically);
	}


	public void OnRequestLevelPrizeInfo(GameEvent ge,EventParameter paramter)
	{
	}

	public void RefshInfo()
	{
        CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_REFSH_OPERATIONAL_HINTSPRITE, null);
		List<SignInLevelAwardItem> mActiveObjItem = new List<SignInLevelAwardItem>();
		// Reuses the rows already under the grid; each child must carry a SignInLevelAwardItem.
		Transform[] grids = m_GridAward.GetChildList().ToArray();
		if (grids != null)
		{
			for (int i = 0; i < grids.Length; i++)
			{
				mActiveObjItem.Add(grids[i].gameObject.GetComponent<SignInLevelAwardItem>());
			}
		}
		if (mActiveObjItem != null)
		{
			for (int i = 0; i < mActiveObjItem.Count; i++)
			{
				SignInLevelAwardItem script = mActiveObjItem[i];
				script.m_NoFinish.SetActive(false);
				script.m_GetAward.SetActive(false);
				script.m_ButtonTake.gameObject.SetActive(false);
				if (OperationalActivityMgr.Instance.m_LevelPrizeList != null && OperationalActivityMgr.Instance.m_LevelPrizeList.level.Find(delegate(ushort value)
				{
					return value == script.level;
				}) != 0)
				{
					script.m_GetAward.SetActive(true);
				}
				else
				{
					script.m_ButtonTake.gameObject.SetActive(true);
				}

				if (MainRole.Instance.level < script.level)
				{
					script.m_NoFinish.SetActive(true);
					script.m_GetAward.SetActive(false);
					script.m_ButtonTake.gameObject.SetActive(false);
				}
				
			}
		}
		
	}

	public void OnGetLevelPrizeResult(GameEvent ge,EventParameter paramter)
	{
		if (paramter == null)
		{
			return;		
		}
		if (paramter.msgParameter == null)
		{
			return;
		}
		MsgData_sLevelPrize msg = paramter.msgParameter as MsgData_sLevelPrize;
		// A result of 1 ends the handler with no refresh and no tip.
		if (msg.result == 1)
		{
			return;
		}

		if (!IsShow)
		{
			return;
		}
		// RefshInfo reads m_LevelPrizeList as it stands; this handler does not add msg.level to
		// it.
		RefshInfo();
		CsvTable levelprizeTable = CsvMgr.Instance.getTable("Levelprize");
		Configs.Levelprize tempRecord = null ;
		// Linear search of the table for the record whose level matches the message; the loop
		// stops at the first match.
		for (int i = 0; i < levelprizeTable.Count; i++)
		{
			tempRecord = levelprizeTable.mList[i] as Configs.Levelprize;
			if (tempRecord.level == msg.level)
			
			{
				break;
			}
		}
		if (tempRecord != null)
		{
			MsgData_sUseItemResult itemMsg = new MsgData_sUseItemResult();
			itemMsg.items = new List<MsgData_sAwardItem>();
			for (int i = 0 ; i < tempRecord.itemid.Length; ++i)
			{
                if (tempRecord.itemid[i] == 0)
                {
                    continue;
                }
				MsgData_sAwardItem itempAwaitItem = new MsgData_sAwardItem();
				itempAwaitItem.itemid = tempRecord.itemid[i];
				itempAwaitItem.itemcnt = tempRecord.itemcnt[i];
				itemMsg.items.Add(itempAwaitItem);
				// Entries with id 2 are reported under the yuanbao event and id 1 under the gold
				// event, each with the role's current balance.
				if (itempAwaitItem.itemid == 2)
				{
					DataAnalyser.instance.Coin_Get("等级礼包", DataEvent.DE_YUANBAO, itempAwaitItem.itemcnt, 0, MainRole.Instance.yuanbao);
				}
				else if (itempAwaitItem.itemid == 1)
				{
					DataAnalyser.instance.Coin_Get("等级礼包", DataEvent.DE_GOLD, itempAwaitItem.itemcnt, 0, MainRole.Instance.money);
				}
				
			}
			RENNOTIA.GetItemTips.SetTipsItem(itemMsg.items, "获得物品");
		}
	
	}


	public override void Show()
	{
		base.Show();
		// Rows are built over several frames after Show returns.
		StartCoroutine(ShowInfo());
	}

	public override void Hide()
	{
		base.Hide();
		// Hiding clears the rows; the next Show rebuilds them.
		CleanUpActiveItem();
	}

}
