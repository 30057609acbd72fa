/*
 * Shows the server-wide fund welfare list: a four-digit count of fund buyers, a header text and
 * one reward row per row of the FundTotalPrize table. ShowInfo rebuilds everything and runs as a
 * coroutine that adds one row per frame. It runs from Show, from the fund-info event and from
 * RefshInfo. Clicking a row's take button sends a prize request with the row's level. The prize
 * reply shows a reward tip, asks again for fund info and rebuilds the list. The two event
 * listeners are added in OnEnable and removed in OnDisable, so replies are handled only while the
 * panel is active.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using RENNOTIA;
using Configs;

public class FullScaleWelfarePanel : BaseActivitySinglePanel	   
{
	public UIScrollView m_ScrollView;
	public UIGrid m_GridAward;
	public Vector3 scrollPos;
	public Vector2 clipoffset;
    public UILabel mLabelBuy;
    public UIButton mButtonBuy;
	public UILabel m_activeserver;
	public UILabel[] m_buyfoundnums;
	public OperationalActivityPanel m_Parent;

    void Awake()
    {        
		// Finds the scroll view by child name. Then it records the view's starting local position
		// and its panel's clip offset.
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
		CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_TOTAL_FUND_INFO,OnTotalFundInfo);
		CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_TOTAL_FUND_PRIZE,OnTotalFundPrize);
	}

	void OnDisable()
	{		
		CleanUpActiveItem();
		CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_TOTAL_FUND_INFO,OnTotalFundInfo);
		CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_TOTAL_FUND_PRIZE,OnTotalFundPrize);
	}
	
	public IEnumerator ShowInfo()
    {
       // Clears the rows from any earlier build before the list is built again.
       CleanUpActiveItem();

		CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_REFSH_OPERATIONAL_HINTSPRITE, null);
		// Pads the count to four digits. Label i takes the character at 3 - i, so label 0 shows
		// the ones digit. For example, 57 becomes "0057", and the labels read 7, 5, 0, 0. The
		// array must hold at most four labels, or the index goes negative.
		string buyNumStr = OperationalActivityMgr.Instance.GetFundCount().ToString("D4");
		for(int i = 0;i<m_buyfoundnums.Length;i++)
		{
			m_buyfoundnums[i].text = buyNumStr.Substring(3 - i,1);
		}
        CsvTable levelprizeTable = CsvMgr.Instance.getTable("FundTotalPrize");
        GameObject itemPrefab = CoreEntry.gResLoader.Load("UI/Prefabs/OperationalActivityPanel/FullScaleWelfareItem", typeof(GameObject)) as GameObject;
        if (itemPrefab == null)
        {
			yield break;
        }

        itemPrefab.SetActive(true);
        // Row i is placed at -cellHeight * i. A null record is skipped, which leaves its slot
        // empty.
        for (int i = 0; i < levelprizeTable.Count; i++)
        {
            FundTotalPrize tempRecord = levelprizeTable.mList[i] as FundTotalPrize;
            if (tempRecord == null)
            {
                continue;
            }

			// The first record's desc also serves as the panel header. A literal backslash-n
			// becomes a real line break, and each '#' becomes the open-server day.
			if(i == 0)
			{
				string temp = tempRecord.desc;
				temp = temp.Replace("\\n", "\n");

				temp = temp.Replace("#",OperationalActivityMgr.Instance.GetOpenServerDay().ToString());

				m_activeserver.text = temp;
			}

            GameObject obj = GetItemObj(m_GridAward.gameObject, itemPrefab);
            obj.transform.localPosition = new Vector3(0, -m_GridAward.cellHeight * i);
            FullScaleWelfareItem script = obj.GetComponent<FullScaleWelfareItem>();
            script.mCallClick = CallClick;
            script.m_name.text = tempRecord.desc;
            script.level = tempRecord.id;
			ItemDataInfo item = BagMgr.GetItemFromItemDescConfig(tempRecord.itemid);
            if (item != null)
            {
				ItemCommonFunc.setQuartyByItemDataInfo(ref script.m_quality,item,string.Empty);
                ItemCommonFunc.SetIconBySplitName(ref script.m_icon, item.ItemIcon);
                script.m_number.text = tempRecord.itemcnt.ToString();
				script.m_LabelDay.text = item.ItemName;
                script.m_Id = tempRecord.itemid;
				// The reached flag is looked up by id, while the awarded flag uses id - 1. Neither
				// set shows not-finished. Reached but not awarded shows the take button. Awarded
				// shows the received mark whatever the reached flag says.
				bool bflag = OperationalActivityMgr.Instance.FundFlag(tempRecord.id);
				bool barward = OperationalActivityMgr.Instance.FundAward(tempRecord.id-1);
				script.m_NoFinish.SetActive(!bflag && !barward);
				script.m_ButtonTake.gameObject.SetActive(bflag && !barward);
				script.m_GetAward.SetActive(barward);
            }
			// Yields once per row, so building the list is spread over frames.
			yield return null;            
        }
    }

	public void reposition()
	{
		m_GridAward.repositionNow = true;
	}

    public void CallClick(int level)
    {
        // The level is cast to a byte, so values above 255 wrap around.
        NetLogicGame.Instance.sendGetTotalFundPrize((byte)level);
    }

    void MoveRelative()
    {
    }

	public void OnTotalFundInfo(GameEvent ge,EventParameter paramter)
	{
		StartCoroutine (ShowInfo ());
	}

	public void RefshInfo()
	{
		StartCoroutine (ShowInfo ());
	}

	public void OnTotalFundPrize(GameEvent ge,EventParameter paramter)
	{
		// Fund info is requested again before the reply is checked, so it is requested even when
		// no tip is shown.
		NetLogicGame.Instance.sendTotalFundInfo();
		MsgData_sRetTotalFundPrize paramnet = (MsgData_sRetTotalFundPrize)paramter.msgParameter;
		// A result of 1, or a hidden panel, ends the handler without a tip or a rebuild.
		if(paramnet.result == 1 || !IsShow)
			return;
		MsgData_sUseItemResult item = new MsgData_sUseItemResult();
		item.items = new List<MsgData_sAwardItem>();
		MsgData_sAwardItem item2 = new MsgData_sAwardItem();
		item2.itemid = (int)paramnet.itemid;
		item2.itemcnt = (int)paramnet.num;
		item.items.Add(item2);
		GetItemTips.SetTipsItem(item.items, "获得物品");

		RefshInfo();

		// Item id 2 is reported as yuanbao against the role's yuanbao total, and item id 1 as gold
		// against its money. Other ids are not reported.
		if(item2.itemid == 2)
		{
			DataAnalyser.instance.Coin_Get("全服福利",DataEvent.DE_YUANBAO,item2.itemcnt,0,MainRole.Instance.yuanbao);
			
		}
		else if(item2.itemid == 1)
		{
			DataAnalyser.instance.Coin_Get("全服福利",DataEvent.DE_GOLD,item2.itemcnt,0,MainRole.Instance.money);
		}
	}

	public void OnBuyClick()
	{
		// Does nothing when no parent panel has been assigned.
		if(m_Parent != null)
		{
			m_Parent.GotoBuyFund();
		}
	}
	
	
	public override void Show()
    {
		base.Show ();
        StartCoroutine(ShowInfo());
    }

	public override void Hide()
	{
		base.Hide ();
		CleanUpActiveItem ();
	}

}
