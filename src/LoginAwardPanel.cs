/*
 * Shows the rows of a login-reward activity and keeps them in step with server replies. Show
 * starts a 30-second refresh of the remaining-time label and a coroutine that builds one row per
 * reward record of the current activity. While the panel is enabled it listens for two replies: a
 * login-info reply rebuilds the rows, and a reward reply shows the granted item, logs currency
 * gains and requests login info again. Clicking a row's take button sends a reward request
 * carrying that row's level.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using RENNOTIA;

public class LoginAwardPanel : BaseActivitySinglePanel {
	
	public UIGrid m_GridAward;
	public Vector3 scrollPos;
	public Vector2 clipoffset;
	public UILabel mDescription;
	public UILabel mSurplusTime;
	void Awake()
	{
		// The scroll view's starting position and clip offset are captured once, before any rows
		// are built.
		scrollPos = mUIScrollView.transform.localPosition;
		UIPanel panel = mUIScrollView.GetComponent<UIPanel>();
		clipoffset = panel.clipOffset;
		
	}
	
	protected  void OnEnable()
	{
		CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_RETTONGYONGLOGIN, OnRetTongYongLogin);
		CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_RETGETTONGYONGLOGINREWARD, OnRetGetTongYongLoginReward);
	}

	protected void OnDisable()
	{
		CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_RETTONGYONGLOGIN, OnRetTongYongLogin);
		CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_RETGETTONGYONGLOGINREWARD, OnRetGetTongYongLoginReward);
		// Listeners are removed and the rows cleared, so no rows remain from before the panel was
		// disabled.
		CleanUpActiveItem();
	}

	public void OnRetTongYongLogin(GameEvent ge, EventParameter parameter)
	{
		StartCoroutine(ShowInfo());
	}
	
	public void OnRetGetTongYongLoginReward(GameEvent ge, EventParameter parameter)
	{
		MsgData_sGetTongYongLoginRewardRet msg = parameter.msgParameter as MsgData_sGetTongYongLoginRewardRet;
		List<MsgData_sAwardItem> awardItems = new List<MsgData_sAwardItem>();
		// The single returned item is wrapped in a one-element list for the tip display.
		MsgData_sAwardItem data = new MsgData_sAwardItem();
		data.itemid = (int)msg.itemid;
		data.itemcnt= (int)msg.num;
		awardItems.Add(data);
		GetItemTips.SetTipsItem(awardItems, "获得物品", null);
		// Item id 2 is logged as yuanbao and id 1 as gold; any other id is shown in the tip but
		// not logged.
		if(data.itemid == 2)
		{
			DataAnalyser.instance.Coin_Get("登陆活动奖励", DataEvent.DE_YUANBAO, data.itemcnt, 0, MainRole.Instance.yuanbao);
		}
		else if(data.itemid == 1)
		{
			DataAnalyser.instance.Coin_Get("登陆活动奖励", DataEvent.DE_GOLD, data.itemcnt, 0, MainRole.Instance.money);
		}
		// Requests fresh login state so the rows can show the updated claim status.
		NetLogicGame.Instance.SendReqTongYongLogin();
	}

	public void GetSurplusTime()
	{
		// With no selected toggle the method returns before rescheduling, which also ends the
		// 30-second loop; otherwise Hide stops it with CancelInvoke.
		if(m_curToggle== null )
			return ;

		Invoke("GetSurplusTime", 30f);
		string str = string.Empty;
		
		str = OperationalActivityMgr.Instance.GetSurplusTimes(m_curToggle.m_cfg);
		mSurplusTime.text = str;
	}
	
	/// <summary>
	/// Rows are built one per frame by the yield at the end of each loop pass, and any earlier rows
	/// are cleared first.
	/// </summary>
	public IEnumerator ShowInfo()
	{
		CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_REFSH_OPERATIONAL_HINTSPRITE, null);
		CleanUpActiveItem();
		MsgData_sDengluPrizeCfg m_DengluPrizeCfg = OperationalActivityMgr.Instance.m_DengluPrizeCfg;
		if(m_DengluPrizeCfg == null)
			yield break;
		if(m_DengluPrizeCfg.pointset == null)
			yield break;
		// The same 13 is also passed when reading the row description template below.
		int acitiveId = OperationalActivityMgr.Instance.GetAcitiveId(13);//得到正在开展的活动ID
		GameObject itemPrefab = (GameObject)CoreEntry.gResLoader.Load("UI/Prefabs/OperationalActivityPanel/LoginAwardItem", typeof(GameObject));
		if(itemPrefab == null ) yield break;
		itemPrefab.SetActive(true);
		int tempIndex=0;
		// In the template, "#" is replaced by each record's param, so "Login # days" with param 3
		// becomes "Login 3 days".
		string desc = OperationalActivityMgr.Instance.GetOperationDescStr(13, 0);
		for( int i=0;i< m_DengluPrizeCfg.pointset.Count;i++)
		{
			MsgData_stDengluPrizeCfg tempRecord = m_DengluPrizeCfg.pointset[i];
			// Records of other activities are skipped without advancing tempIndex, so the kept
			// rows stack without gaps.
			if(tempRecord.activityid != acitiveId)
			{
				continue;
			}
			GameObject newObj = GetItemObj( m_GridAward.gameObject, itemPrefab);
			LoginAwardItem script = newObj.GetComponent<LoginAwardItem>();
			// Row n is placed at y = -cellHeight * n; with cellHeight 100, the third kept row sits
			// at -200.
			script.transform.localPosition = new Vector3(0, -m_GridAward.cellHeight * tempIndex++);
			// Any award icons already under the row's grid are removed before this record's items
			// are added.
			script.m_AwardGrid.DestroyAll();
			script.mCallClick = CallClick;
			script.m_LabelDay.text = string.Format("{0}",desc.Replace("#", tempRecord.param.ToString()));
			script.level =(int)tempRecord.index;
			for( int j=0;j<tempRecord.awarditem.Count;j++)
			{
				// Award slots with item id 0 are skipped.
				if(tempRecord.awarditem[j].itemid == 0)
				{
					continue;
				}
				script.AddItem(tempRecord.awarditem[j].itemid, tempRecord.awarditem[j].itemcnt);
			}
			// All three states start hidden. A claimed reward shows the received mark and an
			// unclaimed one shows the take button, but when the login flag for param is unset, the
			// not-finished mark overrides both.
			script.m_NoFinish.SetActive(false);
			script.m_GetAward.SetActive(false);
			script.m_ButtonTake.gameObject.SetActive(false);
			if(OperationalActivityMgr.Instance.GetTongYongLoginGetAward((int)tempRecord.index))
			{
				script.m_GetAward.SetActive(true);
			}
			else
			{
				script.m_ButtonTake.gameObject.SetActive(true);
			}

			if(!OperationalActivityMgr.Instance.GetTongYongLoginGetFlag((int)tempRecord.param))
			{
				script.m_NoFinish.SetActive(true);
				script.m_GetAward.SetActive(false);
				script.m_ButtonTake.gameObject.SetActive(false);
			}
			yield return null;
		}
		
	}
	
	public void CallClick(int level)
	{
		NetLogicGame.Instance.SendReqGetTongYongLoginReward(level);
	}
	
	public override void Show ()
	{
		// The timer is started before the rows so the remaining-time label appears right away.
		base.Show ();
		GetSurplusTime();
		StartCoroutine(ShowInfo());
	}
	public override void Hide ()
	{
		// The pending time refresh is cancelled, and the rows are cleared.
		base.Hide ();
		CancelInvoke("GetSurplusTime");
		CleanUpActiveItem();
	}
}
