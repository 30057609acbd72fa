/*
 * Shows the cumulative-recharge reward tiers of one activity as a scrolling list and keeps each
 * row's buttons in step with the player's recharge total and claimed-reward bit mask. Show starts
 * a repeating remaining-time label update and the ShowInfo coroutine, which builds one row per
 * config tier of the matching activity, one row per frame. A row click reaches CallClick, which
 * either opens the recharge flow or requests that tier's reward by index. A reward result sets the
 * tier's bit in the shared recharge list state, restyles the existing rows through RefshInfo and
 * pops up the received items; a recharge success asks the server for a fresh recharge list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using RENNOTIA;

public class SignInRechargePanel : BaseActivitySinglePanel
{
	public UIGrid m_GridAward;
    public Vector3 scrollPos;
    public Vector2 clipoffset;
    public UILabel mActiveTimeLabel;
    /// <summary>
    /// Header text that GetSurplusTime puts above the remaining-time line each time it runs.
    /// </summary>
    public string strDesc = "累计储值即可领取豪华大礼";
	/// <summary>
	/// Tests a one-based bit of the claimed mask: with state 5 (binary 101), no 1 and no 3 give
	/// true and no 2 gives false.
	/// </summary>
	public static bool isAwardStatus( int state,int no)
	{
		no--;
		// Shift binds tighter than &, so this reads as state & (1 << no).
		return (state  & 1 << no )>0;
	}

	/// <summary>
	/// Captured once, before any row is built, so the values reflect the scroll view as laid out in
	/// the scene.
	/// </summary>
	void Awake()
	{
        scrollPos = mUIScrollView.transform.localPosition;
        UIPanel panel = mUIScrollView.GetComponent<UIPanel>();
        clipoffset = panel.clipOffset;
	}

	void Start()
	{
	}	
	/// <summary>
	/// Listeners live only while the panel is enabled; OnDisable removes the same three and also
	/// clears the rows.
	/// </summary>
	void OnEnable()
	{
		CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_RECHARGE_LIST,OnRechargeList);
		CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_RECHARGE_RESULT,OnRechargeResult);
		CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_RECHARGE_SUCCESS,OnRechageSuccess);
	}
	
	void OnDisable()
	{
		CleanUpActiveItem();
		CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_RECHARGE_LIST,OnRechargeList);
		CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_RECHARGE_RESULT,OnRechargeResult);
		CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_RECHARGE_SUCCESS,OnRechageSuccess);
	}
		
	/// <summary>
	/// Runs as a coroutine and stops early, with no rows, when the tier config or its point list is
	/// missing.
	/// </summary>
	public IEnumerator ShowInfo()
    {
		CleanUpActiveItem();
		CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_REFSH_OPERATIONAL_HINTSPRITE, null );
        MsgData_sTotalRechargeCfg m_TotalRechargeCfg = OperationalActivityMgr.Instance.m_TotalRechargeCfg;
        if (m_TotalRechargeCfg == null)
        {
            yield break;
        }

        if (m_TotalRechargeCfg.pointset == null)
        {
            yield break;
        }
		
        // The prefab is activated before GetItemObj receives it for each row.
        GameObject itemPrefab = (GameObject)CoreEntry.gResLoader.Load("UI/Prefabs/OperationalActivityPanel/SignInRechargeItem", typeof(GameObject));
		itemPrefab.SetActive(true);
		// The same activity number 12 selects both the tiers to show and the description template.
		int acitiveid = OperationalActivityMgr.Instance.GetAcitiveId(12);		
		int tempIndex = 0;
		string desc = OperationalActivityMgr.Instance.GetOperationDescStr( 12, 0 );		
		for (int i = 0; i < m_TotalRechargeCfg.pointset.Count; i++)
		{			
			MsgData_stTotalRechargeCfg tempRecord = m_TotalRechargeCfg.pointset [i];
			if( tempRecord.activityid != acitiveid )
			{
				continue;
			}
		    SignInRechargeItem script = GetItemObj(this.m_GridAward.gameObject, itemPrefab).GetComponent<SignInRechargeItem>(); 
		    // tempIndex counts only matching tiers, so rows stack without gaps: the third matching
		    // tier sits at -2 * cellHeight.
		    script.transform.localPosition = new Vector3(0.0f, -m_GridAward.cellHeight * tempIndex++);
		    script.mCallClick = CallClick;
		    script.m_AwardGrid.DestroyAll();
		    // Each '#' in the template becomes the tier target, so a target of 600 is written into
		    // the day label.
		    script.m_LabelDay.text = string.Format("{0}",desc.Replace("#",tempRecord.totalyuanbao.ToString()));
			script.level = (int)tempRecord.id;
			// Defaults to target/target; when the current total is below the target it is
			// overwritten, e.g. total 250 and target 600 give "250/600".
			script.m_LabelYuanbao.text = string.Format("{0}/{0}",tempRecord.totalyuanbao,tempRecord.totalyuanbao);
			if( OperationalActivityMgr.Instance.m_RechargeList != null && OperationalActivityMgr.Instance.m_RechargeList.value < tempRecord.totalyuanbao )
			{				
				script.m_LabelYuanbao.text = OperationalActivityMgr.Instance.m_RechargeList.value + "/"+tempRecord.totalyuanbao;
			}

		    for (int ii = 0; ii < tempRecord.awarditem.Count; ii++)
		    {
			    // Entries with item id 0 add no reward icon.
			    if( tempRecord.awarditem[ii].itemid == 0)
			    {
				    continue;
			    }
			    script.AddItem(tempRecord.awarditem[ii].itemid, tempRecord.awarditem[ii].itemcnt);
		    }
			// The claimed bit picks between the claimed marker and the take button, then the
			// under-target check at the end overrides both with the recharge button. With no
			// recharge list the else branch runs and nothing overrides it.
			if (OperationalActivityMgr.Instance.m_RechargeList != null && isAwardStatus(OperationalActivityMgr.Instance.m_RechargeList.state,(int)tempRecord.index))
			{
				script.m_NoFinish.SetActive(false);
				script.m_ButtonTake.gameObject.SetActive(false);
				script.m_GetAward.SetActive(true);
				script.m_ButtonRecharge.gameObject.SetActive(false);
			}
			else
			{	
				script.m_LabelButtonTitle.text = "领取";
				script.m_NoFinish.SetActive(false);
				script.m_ButtonTake.gameObject.SetActive(true);						
				script.m_GetAward.SetActive(false);			
				script.m_ButtonRecharge.gameObject.SetActive(false);
			}	
			if( OperationalActivityMgr.Instance.m_RechargeList != null && OperationalActivityMgr.Instance.m_RechargeList.value < tempRecord.totalyuanbao )
			{
			    script.m_NoFinish.SetActive(false);
			    script.m_ButtonTake.gameObject.SetActive(false);				    
			    script.m_GetAward.SetActive(false);
				script.m_LabelButtonTitle.text = "去储值";
				script.m_ButtonRecharge.gameObject.SetActive(true);
			}
			
			// Yields one frame per built row, spreading the work over frames.
			yield return null;
		}		
		// Runs only after the last tier, once every row is in the grid.
		mUIScrollView.ResetPosition();
	}

	/// <summary>
	/// Finds the tier whose id equals the row's level and acts only when the recharge list exists
	/// and that tier's bit is still clear.
	/// </summary>
	public void CallClick(int id, SignInRechargeItem item)
	{
		MsgData_sTotalRechargeCfg m_TotalRechargeCfg = OperationalActivityMgr.Instance.m_TotalRechargeCfg;
		if( m_TotalRechargeCfg == null)
		{
			return;
		}
		if(m_TotalRechargeCfg.pointset == null)
		{
			return ;
		}
		MsgData_stTotalRechargeCfg tempRecord = null;
		for (int i = 0; i < m_TotalRechargeCfg.pointset.Count; i++)
		{			
			tempRecord = m_TotalRechargeCfg.pointset [i];
			if( tempRecord.id == id)
			{
				break;
			}
		}
		
		if(tempRecord == null )
		{
			LogMgr.UnityError(string.Format("GetRecordDepositpak :{0} 找不到",id));
			return;
		}
		
		if (OperationalActivityMgr.Instance.m_RechargeList != null && !isAwardStatus(OperationalActivityMgr.Instance.m_RechargeList.state, (int)tempRecord.index))
        {   
			// The label text written by the under-target branch in ShowInfo and RefshInfo serves
			// as the row state, so any other title sends a claim request.
			if( item.m_LabelButtonTitle.text == "去储值")
			{
				TipsBuyMgr.Inistance.goChongzhi();
			}
			else
			{
            	// Uses the same one-based tier index that isAwardStatus checks against the mask.
            	NetLogicGame.Instance.sendReqGetRecharge((ushort)tempRecord.index);
			}
		}
	}
	
	void MoveRelative() 
	{			
   	}
		
    public void OnRechargeList(GameEvent ge, EventParameter paramter)
    {
    }
	
	/// <summary>
	/// Reapplies the ShowInfo button rules to rows already in the grid, matching each by its level.
	/// It creates or moves no rows.
	/// </summary>
	public void RefshInfo()
	{		
		CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_REFSH_OPERATIONAL_HINTSPRITE, null );
		
		List<SignInRechargeItem> list =  new List<SignInRechargeItem>();		
		Transform[] items = m_GridAward.GetChildList().ToArray();
		if( items != null )
		{
			for(int i=0;i<items.Length;i++)
			{
				list.Add(items[i].gameObject.GetComponent<SignInRechargeItem>());
			}								
		}		
				
		for(int i=0;i<list.Count;i++)
		{
			SignInRechargeItem item = list[i];
			
			MsgData_sTotalRechargeCfg m_TotalRechargeCfg = OperationalActivityMgr.Instance.m_TotalRechargeCfg;
			if( m_TotalRechargeCfg == null)
			{
				continue;
			}
			if(m_TotalRechargeCfg.pointset == null)
			{
				continue ;
			}
			MsgData_stTotalRechargeCfg tempRecord = null;
			for (int ii = 0; ii < m_TotalRechargeCfg.pointset.Count; ii++)
			{			
				tempRecord = m_TotalRechargeCfg.pointset [ii];
				if( tempRecord.id == item.level)
				{
					break;
				}
			}
			if(tempRecord == null )
			{
				continue;
			}
			
			if(OperationalActivityMgr.Instance.m_RechargeList != null && isAwardStatus(OperationalActivityMgr.Instance.m_RechargeList.state,(int)tempRecord.index))
			{
				item.m_NoFinish.SetActive(false);
				item.m_ButtonTake.gameObject.SetActive(false);
				item.m_GetAward.SetActive(true);
				item.m_ButtonRecharge.gameObject.SetActive(false);					
			}
			else			
			{			
				item.m_NoFinish.SetActive(false);				
				item.m_ButtonTake.gameObject.SetActive(true);				
				item.m_GetAward.SetActive(false);
				item.m_LabelButtonTitle.text = "领取";
				item.m_ButtonRecharge.gameObject.SetActive(false);
			}
			if( OperationalActivityMgr.Instance.m_RechargeList != null && OperationalActivityMgr.Instance.m_RechargeList.value < tempRecord.totalyuanbao )
			{
				item.m_NoFinish.SetActive(false);
				item.m_ButtonTake.gameObject.SetActive(false);				    
				item.m_GetAward.SetActive(false);
				item.m_LabelButtonTitle.text = "去储值";
				item.m_ButtonRecharge.gameObject.SetActive(true);
			}
		}
	}
	
	public void OnRechargeResult(GameEvent ge, EventParameter paramter)
	{
		MsgData_sRechargeResult data = paramter.msgParameter as MsgData_sRechargeResult;
		// A result of 1 returns before the mask or any row changes.
		if( data.result == 1)
		{
			return ;
		}
		if (!IsShow)
		{
			return ;
		}
		// Subtraction binds tighter than shift, so id 3 sets 1 << 2 = 4; RefshInfo then redraws
		// from this local state.
		OperationalActivityMgr.Instance.m_RechargeList.state |= 1 << data.id-1; 
		RefshInfo();
		MsgData_sTotalRechargeCfg m_TotalRechargeCfg = OperationalActivityMgr.Instance.m_TotalRechargeCfg;
		if( m_TotalRechargeCfg == null)
		{
			return;
		}
		
		if(m_TotalRechargeCfg.pointset == null)
		{
			return ;
		}
		
		MsgData_sUseItemResult result = new MsgData_sUseItemResult();
		result.items = new List<MsgData_sAwardItem>();
		// Each awarded entry is copied into the popup list; ids 2 and 1 are also reported as
		// yuanbao and gold gains with the player's current balance.
		for(int i=0;i< data.items.Count;i++)
		 {
			 MsgData_sAwardItem item = new MsgData_sAwardItem();
			 item.itemid = data.items[i].itemid;
			 item.itemcnt = data.items[i].count;
			 result.items.Add(item);
			 
			 if(item.itemid == 2)
			{
				DataAnalyser.instance.Coin_Get("累计充值礼包", DataEvent.DE_YUANBAO, item.itemcnt, 0, MainRole.Instance.yuanbao);
			}
			else if (item.itemid == 1)
			{
				DataAnalyser.instance.Coin_Get("累计充值礼包", DataEvent.DE_GOLD, item.itemcnt, 0, MainRole.Instance.money);
			}

		 }
		 RENNOTIA.GetItemTips.SetTipsItem(result.items ,"获得物品",null);
		
	}
	
	public void OnRechageSuccess(GameEvent ge, EventParameter paramter)
	{
		NetLogicGame.Instance.sendReqRechargeList();
	}
		
	public override void Show()
	{
		base.Show();
		
		// Updates the time label at once, which also schedules the next update, then builds the
		// rows.
		GetSurplusTime();
		StartCoroutine(ShowInfo());
	}
	
	public override void Hide()
	{
		base.Hide();
		// Cancels the pending self-invoke so the 30-second update cycle ends while hidden.
		CancelInvoke("GetSurplusTime");
		CleanUpActiveItem();
	}
	public void OnBuyClick()
    {
		
    }
	
	/// <summary>
	/// Reschedules itself every 30 seconds while a toggle is selected; with no toggle nothing is
	/// scheduled and the label keeps its last text.
	/// </summary>
	public void GetSurplusTime()
    {
		if(m_curToggle == null)
		{
			return;
		}
        Invoke("GetSurplusTime", 30);
		string str = strDesc + "\n";
        str += OperationalActivityMgr.Instance.GetSurplusTimes(m_curToggle.m_cfg);
        mActiveTimeLabel.text = str;
    }
}
