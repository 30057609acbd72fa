/*
 * Lists the holiday login rewards of the current holiday activity, one row per jieridenglu record
 * whose activityid matches. ShowInfo builds the rows over several frames. It is kept in
 * m_ShowInfoCoroutine, so a new build from Show or the login-data event first stops the one still
 * running. A claim reply shows the gained item and asks the server for the login state again.
 * GetSurplusTime refreshes the remaining-time label every 30 seconds from Show until Hide cancels
 * it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using RENNOTIA;
using Configs;


public class HolidayGiftsPanel : BaseActivitySinglePanel
{
    public UIGrid m_GridAward;
    public Vector3 scrollPos;
    public Vector2 clipoffset;

    public UILabel mDescription;
    public UILabel mSurplusTime;

    /// <summary>
    /// Holds the running ShowInfo coroutine so that a rebuild can stop it and two builds never add
    /// rows at once.
    /// </summary>
    private Coroutine m_ShowInfoCoroutine;


    void Awake()
    {
        scrollPos = mUIScrollView.transform.localPosition;
        UIPanel panel = mUIScrollView.GetComponent<UIPanel>();
        clipoffset = panel.clipOffset;
    }

    void OnEnable()
    {
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_RETJIERILOGIN, OnRetJieRiLogin);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_RETGETJIERILOGINREWARD, OnRetGetJieRiLoginReward);
      
    }

    void OnDisable()
    {
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_RETJIERILOGIN, OnRetJieRiLogin);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_RETGETJIERILOGINREWARD, OnRetGetJieRiLoginReward);
        CleanUpActiveItem();
    }

    public void OnRetJieRiLogin(GameEvent ge, EventParameter parameter)
    {
        // Stops an unfinished build before starting a new one.
        if (m_ShowInfoCoroutine != null) StopCoroutine(m_ShowInfoCoroutine);
        m_ShowInfoCoroutine = StartCoroutine(ShowInfo());
    }

    public void OnRetGetJieRiLoginReward(GameEvent ge, EventParameter parameter)
    {
        MsgData_sGetJieRiLoginRewardRet paramnet = (MsgData_sGetJieRiLoginRewardRet)parameter.msgParameter;
        List<MsgData_sAwardItem> alist = new List<MsgData_sAwardItem>();
        MsgData_sAwardItem item = new MsgData_sAwardItem();
        item.itemid = (int)paramnet.itemid;
        item.itemcnt = (int)paramnet.num;
        alist.Add(item);
        // Item id 2 is reported as yuanbao and item id 1 as gold. Other ids only appear in the
        // tip.
        if (item.itemid == 2)
        {
            DataAnalyser.instance.Coin_Get("节日登陆活动奖励",DataEvent.DE_YUANBAO,item.itemcnt,0,MainRole.Instance.yuanbao);
        }
        else if (item.itemid == 1)
        {
            DataAnalyser.instance.Coin_Get("节日登陆活动奖励", DataEvent.DE_GOLD,item.itemcnt,0, MainRole.Instance.money);
        }  	
        GetItemTips.SetTipsItem(alist, "获得物品");
        // The list is not redrawn here. It is redrawn only when OnRetJieRiLogin handles the next
        // login-data event, or on Show.
        NetLogicGame.Instance.SendReqJieRiLogin();


    }


    public IEnumerator ShowInfo()
    {
        CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_REFSH_OPERATIONAL_HINTSPRITE, null);
        CleanUpActiveItem();
        int acitiveId = OperationalActivityMgr.Instance.GetJieRiLoginAcitiveId();
        CsvTable jieridenglu = CsvMgr.Instance.getTable("jieridenglu");
        GameObject itemPrefab = CoreEntry.gResLoader.Load("UI/Prefabs/OperationalActivityPanel/LoginAwardItem", typeof(GameObject)) as GameObject;
        if (itemPrefab == null)
        {
            yield break;
        }
        itemPrefab.SetActive(true);
        // Counts only the matching rows, so the placed rows stay packed with no gaps for the
        // skipped records.
        int tempIndex = 0;
        for (int i = 0; i < jieridenglu.Count; i++)
        {
            jieridenglu tempRecord = jieridenglu.mList[i] as jieridenglu;
            if (tempRecord.activityid != acitiveId)
            {
                continue;
            }
            GameObject obj = GetItemObj(m_GridAward.gameObject, itemPrefab); 
            LoginAwardItem script = obj.GetComponent<LoginAwardItem>();            
            script.transform.localPosition = new Vector3(0, -m_GridAward.cellHeight * tempIndex++);
            // Clears the reward icons left in a reused row before its single reward is added.
            script.m_AwardGrid.DestroyAll();
            script.mCallClick = CallClick;
            script.m_LabelDay.text = string.Format("{0}",tempRecord.decs);
            script.level = tempRecord.id;
            script.AddItem(tempRecord.itemid, tempRecord.count);
            // All three state widgets are switched off first, and then the checks below turn on
            // exactly one.
            script.m_NoFinish.SetActive(false);
            script.m_GetAward.SetActive(false);
            script.m_ButtonTake.gameObject.SetActive(false);

            // The award index is the record id minus activityId * 100. For example, activity 3 and
            // record 305 give index 5.
            if (OperationalActivityMgr.Instance.GetJieRiLoginGetAward((tempRecord.id - acitiveId * 100) ))
            {			
                script.m_GetAward.SetActive(true);
            }
            else
            {
                script.m_ButtonTake.gameObject.SetActive(true);
            }
             
            // This check comes last, so a login day not yet reached shows not-finished even if it
            // is marked as awarded.
            if (!OperationalActivityMgr.Instance.GetJieRiLoginGetFlag(tempRecord.type))
            {
                script.m_NoFinish.SetActive(true);
                script.m_GetAward.SetActive(false);
                script.m_ButtonTake.gameObject.SetActive(false);
            }

            yield return null;
        }
    }

    public void CallClick(int id)
    {
        NetLogicGame.Instance.SendReqGetJieRiLoginReward(id);     
    }

	public void GetSurplusTime()
	{
		// Without a selected toggle it returns before rescheduling, which ends the 30-second
		// refresh chain.
		if(m_curToggle == null)
			return;
		
		// Schedules the next refresh before computing the text, so the label updates every 30
		// seconds until CancelInvoke in Hide stops it.
		this.Invoke("GetSurplusTime",30f);
		
		string stime = string.Empty;
		
		stime = OperationalActivityMgr.Instance.GetSurplusTimes(m_curToggle.m_cfg);
		mSurplusTime.text = stime;
	}
	
	public override void Show()
	{
		base.Show ();
		GetSurplusTime();
		if (m_ShowInfoCoroutine != null) StopCoroutine(m_ShowInfoCoroutine);
		m_ShowInfoCoroutine = StartCoroutine(ShowInfo());
	}
	
	public override void Hide()
	{
		base.Hide ();
		this.CancelInvoke("GetSurplusTime");
		CleanUpActiveItem ();
	}
}
