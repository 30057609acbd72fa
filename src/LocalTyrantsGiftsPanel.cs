/*
 * Shows yuanbao red packets handed out per server-wide VIP tier. There is one row for each VIP
 * level from the starting prize level up to the size of the VIP table. Each row holds one child
 * for each VipPrize record, marked claimable or already taken for the current player. RefshInfo
 * restarts the ShowInfo coroutine and keeps it in m_ShowRoutine, so an unfinished build is stopped
 * first. RefshInfo runs from Show and after a successful prize reply.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using RENNOTIA;
using Configs;

public class LocalTyrantsGiftsPanel : BaseActivitySinglePanel
{
    public UIScrollView m_ScrollView;
    public UIGrid m_GridAward;
    public Vector3 scrollPos;
    public Vector2 clipoffset;

	public UILabel m_activeserver;

    /// <summary>
    /// Holds the running build so that RefshInfo can stop it before starting another.
    /// </summary>
    private IEnumerator m_ShowRoutine;

    void Awake()
    {
        m_ScrollView = transform.FindChild("ScrollViewSignIn7").GetComponent<UIScrollView>();
        scrollPos = m_ScrollView.transform.localPosition;
        UIPanel panel = m_ScrollView.GetComponent<UIPanel>();
        clipoffset = panel.clipOffset;
    }

    void Start()
    {
		
    }

    void OnEnable()
    {
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_GET_VIP_PRIZE, OnGetVipPrize);
    }

    void OnDisable()
    {
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_GET_VIP_PRIZE, OnGetVipPrize);
        CleanUpActiveItem();
    }

    public IEnumerator ShowInfo()
    {

        CleanUpActiveItem();

        CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_REFSH_OPERATIONAL_HINTSPRITE, null);
        CsvTable levelprizeTable = CsvMgr.Instance.getTable("VipPrize");
		int startvip = OperationalActivityMgr.Instance.GetVipPrizeLevel();
		
		int vipmax = CsvMgr.Instance.getTable("VIP").mIntMap.Count;
		
        GameObject itemPrefab = CoreEntry.gResLoader.Load("UI/Prefabs/OperationalActivityPanel/LocalTyrantsGiftsItem", typeof(GameObject)) as GameObject;
        if (itemPrefab == null)
        {
            yield break;
        }

        itemPrefab.SetActive(true);
		int posIndex = 0;
		
		// Rows run from startvip up to the VIP table size, excluding that value. For example, a
		// start of 1 and 10 VIP entries give rows for VIP1 to VIP9.
		for(int i = startvip;i < vipmax;i++)
        {
            GameObject obj = GetItemObj(m_GridAward.gameObject, itemPrefab);
            LocalTyrantsGiftsItem script = obj.GetComponent<LocalTyrantsGiftsItem>();
            script.transform.localPosition = new Vector3(0, -m_GridAward.cellHeight * posIndex);
			posIndex++;
			
			// Returns the pooled reward children of a reused row before its rewards are added
			// again.
			script.TempItemGroup.CleanUpActiveItem(false);
            script.mCallClick = CallClick;

			int count = OperationalActivityMgr.Instance.GetCanGetPrizeCount(i);
			MsgData_stVipInfo vipinfo = OperationalActivityMgr.Instance.GetCanGetPrizeInfo(i);
			MsgData_stGetVipPrizeState vipstate = null;
			
			// Without a player holding packets at this tier, the row shows no owner name, actorid
			// stays 0 and nothing is claimable.
			if(vipinfo != null)
			{
				vipstate = OperationalActivityMgr.Instance.GetCanGetPrizeState(vipinfo.actorid,i); 
			}
			
            script.m_LabelVip.text = string.Format("全服VIP{0}的玩家",i);
			script.m_LabePlayer.text = string.Empty;
			if(vipinfo != null)
			{
				script.m_LabePlayer.text = string.Format("{0} 的红包",vipinfo.actorname);
			}
			
            script.m_LabelCount.text = string.Format("可领红包数:{0}",count);

			for (int j = 0; j < levelprizeTable.mList.Count; j++)
			{
				VipPrize tempRecord = levelprizeTable.mList[j] as VipPrize;
				
				// The header is taken from the first VipPrize record and rewritten once per VIP
				// row. A fixed phrase in it is replaced with the remaining-time text.
				if(j == 0)
				{
					string temp = tempRecord.desc;
					temp = temp.Replace("\\n", "\n");
					temp = temp.Replace("目前开服第#天", "剩余时间:    " + OperationalActivityMgr.Instance.GetLocalTyrantsGiftsTimeDesc());
					
					m_activeserver.text = temp;
				}

                // Every VipPrize record adds one yuanbao reward (item id 2) to every tier row.
                vipGiftsItem item = script.AddItem(2, tempRecord.yuanbao);
				item.vipLevel=i;
				item.vipIndex=tempRecord.viplevel;							
				item.actorid=0;
				if(vipinfo!= null)
				{
					item.actorid=vipinfo.actorid;
				}				
				item.m_LabelName.text = string.Format("VIP{0}可领", tempRecord.viplevel);				
				bool canaward = false;
                bool getaward = false;
				
				// A reward is claimable only when its record's VIP level does not exceed the
				// player's and an owner exists. With no state record it is claimable. Otherwise
				// GetP on the state with viplevel - 1 decides: false leaves it claimable and true
				// marks it as taken.
				if(tempRecord.viplevel <= MainRole.Instance.viplevel && vipinfo != null)
				{
					if(vipstate == null)
					{
						canaward = true;
					}
					else if(!OperationalActivityMgr.Instance.GetP(vipstate.state,tempRecord.viplevel-1))
					{
						canaward = true;
					}
					else
					{
						getaward = true;
					}
				}
				CommonTools.SetRenderActive(item.m_canAward.transform,canaward && !getaward);
				CommonTools.SetRenderActive(item.m_getAward.transform,getaward);
			  				
                // Yields once per reward child rather than once per row.
                yield return null;
			
            }
        }
    }

    public void CallClick(int level)
    {
        

    }

    void MoveRelative()
    {

    }
	
	public void RefshInfo()
	{
		// Stops the previous build so that two builds do not fill the grid at once.
		if (m_ShowRoutine != null)
		{
			StopCoroutine (m_ShowRoutine);
		}
		m_ShowRoutine = ShowInfo ();
		StartCoroutine (m_ShowRoutine);
	}

    public void OnGetVipPrize(GameEvent ge, EventParameter paramter)
    {
        MsgData_sRetGetVipPrize paramnet = (MsgData_sRetGetVipPrize)paramter.msgParameter;
        // Only a result of 0 while the panel is shown leads to the tip and the rebuild.
        if (paramnet.result != 0 || !IsShow)
        {
            return;
        }
        MsgData_sUseItemResult item = new MsgData_sUseItemResult();
        item.items = new List<MsgData_sAwardItem>();
        MsgData_sAwardItem item2 = new MsgData_sAwardItem();
        // This reward is always yuanbao, item id 2, with the amount taken from the reply.
        item2.itemid = 2;
        item2.itemcnt = (int)paramnet.yuanbao;
        item.items.Add(item2);
        DataAnalyser.instance.Coin_Get("土豪送礼",DataEvent.DE_YUANBAO,paramnet.yuanbao,0,MainRole.Instance.yuanbao);
        GetItemTips.SetTipsItem(item.items, "获得物品");
        RefshInfo();

    }


    public override void Show()
    {
        base.Show();
        RefshInfo();
    }

    public override void Hide()
    {
        base.Hide();
        CleanUpActiveItem();
    }
}
