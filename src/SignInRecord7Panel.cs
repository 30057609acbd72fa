/*
 * Lists the weekly sign-in rewards from the SignWeek table, one row per record built one per
 * frame, and marks each row as pending, signable or signed from the shared sign info. A sign-info
 * message with a payload rebuilds the list while the panel is shown. A sign result of type 1 with
 * result 0 reports currency gains, clears the rows and shows the received items.
 */
using UnityEngine;
using System.Collections;
using Configs;
using RENNOTIA;
using System.Collections.Generic;

public class SignInRecord7Panel : BaseActivitySinglePanel
{
	public UIGrid m_GridAward;
	
	void OnEnable()
	{
		CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_SIGN_INFO, OnRequestSignInfo);
		CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_SIGN_RESULT, OnRequestSignResult);
	}
	
	void OnDisable()
	{
	    CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_SIGN_INFO, OnRequestSignInfo);
	    CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_SIGN_RESULT, OnRequestSignResult);
	}
	
	 public IEnumerator ShowInfo()
	{
		CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_REFSH_OPERATIONAL_HINTSPRITE, null );
		CleanUpActiveItem();
        CsvTable signTable = CsvMgr.Instance.getTable("SignWeek");
        GameObject itemPrefab = (GameObject)CoreEntry.gResLoader.Load("UI/Prefabs/OperationalActivityPanel/SignIn7AwardItem", typeof(GameObject));
		// The prefab is activated before GetItemObj receives it for each row.
		itemPrefab.SetActive(true);
        for (int i = 0; i < signTable.Count; i++)
        {
            Configs.SignWeek tempRecord = signTable.mList[i] as Configs.SignWeek;
            SignIn7AwardItem script = GetItemObj(this.m_GridAward.gameObject, itemPrefab).GetComponent<SignIn7AwardItem>();
            CommonTools.SetRenderActive(script.transform, true);
            // Row and take button are named after the record id, so each can be found by name.
            script.name = "SignIn7AwardItem" + tempRecord.id.ToString();
            // Positioned by table index, so every record takes a slot.
            script.transform.localPosition = new Vector3(0, -m_GridAward.cellHeight * i);
            script.m_LabelDay.text = string.Format("第{0}天", tempRecord.id);
            CommonTools.CleanUpChild(script.m_AwardGrid.transform);
            // Every record supplies exactly three reward slots.
            script.AddItem(tempRecord.itemid_0, tempRecord.itemcnt_0);
            script.AddItem(tempRecord.itemid_1, tempRecord.itemcnt_1);
            script.AddItem(tempRecord.itemid_2, tempRecord.itemcnt_2);
			// Default state: pending marker shown, take button and claimed marker hidden.
			script.m_NoFinish.SetActive (true);
			script.m_GetAward.SetActive (false);
			script.m_ButtonTake.name = "ButtonGet"+tempRecord.id;
			script.m_ButtonTake.gameObject.SetActive(false);
			// A weekcansignday of 0 means no day is signable; otherwise only the matching day
			// shows the take button.
			if( OperationalActivityMgr.Instance.m_SignInfo != null && OperationalActivityMgr.Instance.m_SignInfo.weekcansignday != 0 && tempRecord.id == OperationalActivityMgr.Instance.m_SignInfo.weekcansignday)
			{
				script.m_NoFinish.SetActive (false);
				script.m_ButtonTake.gameObject.SetActive(true);
			}
            // Every day up to weeksignedday counts as signed: a value of 3 marks days 1 to 3 as
            // claimed.
            if (OperationalActivityMgr.Instance.m_SignInfo != null && tempRecord.id <= OperationalActivityMgr.Instance.m_SignInfo.weeksignedday)
			{
				script.m_NoFinish.SetActive (false);
				script.m_GetAward.SetActive(true);
			}
            yield return null;
        }
	}
	/// <summary>
	/// Ignores a null parameter or payload; the rows themselves read the sign info held by
	/// OperationalActivityMgr.
	/// </summary>
	public void OnRequestSignInfo(GameEvent ge, EventParameter paramter)
	{		
		if (paramter == null) 
		{
			return;
		}
		if (paramter.msgParameter == null)
		{
			return ;
		}
		
		if( IsShow )
		{
			StartCoroutine(ShowInfo());
		}
	}

	public void OnRequestSignResult(GameEvent ge, EventParameter paramter)
	{
		MsgData_sSignResult data = paramter.msgParameter as MsgData_sSignResult;
		// Only sign type 1 is handled here.
		if(data.signtype != 1)
		{
			return ;
		}
		if(!IsShow)
		{
			return ;
		}
		if (data.result == 0)
		{
			for(int i=0; i<data.items.Count;i++)
			{
				if(data.items[i].itemid == 2)
				{
					DataAnalyser.instance.Coin_Get("签到", DataEvent.DE_YUANBAO, data.items[i].itemcnt, 0, MainRole.Instance.yuanbao);
				}
				else if (data.items[i].itemid == 1)
				{
					DataAnalyser.instance.Coin_Get("签到", DataEvent.DE_GOLD, data.items[i].itemcnt, 0, MainRole.Instance.money);
				}
			}
			if(data.signtype == 0)
			{
				Dictionary<string, string> eventData = new Dictionary<string, string>();
		        eventData["actorId"] = MainRole.Instance.actorid.ToString();      // actor id  
		        eventData["角色名"] = MainRole.Instance.name;                  // （String类型）角色名
		        eventData["日期"] =MainRole.Instance.GetServerCurTime().ToString();
		        eventData["是否补签"] = data.signtype.ToString();
		        DataAnalyser.instance.OnEvent(DataEvent.DE_SIGN_WEEK, eventData);
			}
			
			// Rows are cleared and not rebuilt here; a later sign-info message rebuilds them while
			// the panel is shown.
			CleanUpActiveItem();
			RENNOTIA.GetItemTips.SetTipsItem(data.items,"获得物品",null);
		}
	}
	
	
	public override void Show()
	{
		base.Show();
		StartCoroutine(ShowInfo());
	}
	
	public override void Hide()
	{
		base.Hide();
		CleanUpActiveItem();
	}
}
