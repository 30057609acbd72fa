/*
 * Lists the offers of the current general discount activity, one row per nonzero entry in the
 * config's piece array. It shows each offer's discounted price, reward items, remaining purchases
 * and state. ShowInfo rebuilds the rows over several frames when the item-info event arrives or
 * the panel is shown. The buy button sends a purchase request for the row's piece. The purchase
 * reply shows every bought item in one tip and asks for the item info again. GetSurplusTime
 * refreshes the remaining-time label every 30 seconds until Hide cancels it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using RENNOTIA;
using Configs;

public class LimitTimeDiscountPanel : BaseActivitySinglePanel
{
    public UIGrid m_GridAward;
    public Vector3 scrollPos;
    public Vector2 clipoffset;
    public UILabel mDescription;
    public UILabel mSurplusTime;


    void Awake()
    {
        scrollPos = mUIScrollView.transform.localPosition;
        UIPanel panel = mUIScrollView.GetComponent<UIPanel>();
        clipoffset = panel.clipOffset;
    }

    void OnEnable()
    {
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_RETTONGYONGITEM, OnRetTongYongItem);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_RETBUYTONGYONGITEM, OnRetBuyTongYongItem);
       
    }

    void OnDisable()
    {
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_RETTONGYONGITEM, OnRetTongYongItem);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_RETBUYTONGYONGITEM, OnRetBuyTongYongItem);
        CleanUpActiveItem();
    }

    public void OnRetTongYongItem(GameEvent ge, EventParameter parameter)
    {
        StartCoroutine(ShowInfo());
    }

    public void OnRetBuyTongYongItem(GameEvent ge, EventParameter parameter)
    {
        // A purchase can yield several items. All of them go into one tip, and each currency item
        // is reported separately.
        MsgData_sBuyTongYongItemRet paramnet = (MsgData_sBuyTongYongItemRet)parameter.msgParameter;
        List<MsgData_sAwardItem> alist = new List<MsgData_sAwardItem>();
        for (int i = 0; i < paramnet.BuyIteminfo.Count; i++)
        {
            MsgData_sAwardItem item = new MsgData_sAwardItem();
            item.itemid = (int)paramnet.BuyIteminfo[i].itemid;
            item.itemcnt = (int)paramnet.BuyIteminfo[i].num;
            alist.Add(item);
            if (item.itemid == 2)
            {
                DataAnalyser.instance.Coin_Get("购买通用折扣活动", DataEvent.DE_YUANBAO,item.itemcnt,0, MainRole.Instance.yuanbao);
            }
            else if (item.itemid == 1)
            {
                DataAnalyser.instance.Coin_Get("购买通用折扣活动", DataEvent.DE_GOLD,item.itemcnt,0, MainRole.Instance.money);

            }
        }

        GetItemTips.SetTipsItem(alist, "获得物品");
        NetLogicGame.Instance.SendReqTongYongItem();

    }

    public IEnumerator ShowInfo()
    {

        CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_REFSH_OPERATIONAL_HINTSPRITE,null);
        CleanUpActiveItem();
        // No rows are built until the server has sent the discount item info and a config exists
        // for the current activity id.
        if(OperationalActivityMgr.Instance.m_tongyongItemInfo == null)
            yield break;
        int acitiveId = OperationalActivityMgr.Instance.GetTongYongActivityId();
        zhekouhuodong tempRecord = OperationalActivityMgr.Instance.GetTongYongCfgItem(acitiveId);
        if(tempRecord == null)
            yield break;
        GameObject itemPrefab = CoreEntry.gResLoader.Load("UI/Prefabs/OperationalActivityPanel/LimitTimeDiscountItem", typeof(GameObject)) as GameObject;
        if (itemPrefab == null)
        {
            yield break;
        }

        itemPrefab.SetActive(true);
        // The arrays piece, costprice, discount, iteminfo and times are read with the same index.
        // Each must be at least as long as piece.
        for (int i = 0; i < tempRecord.piece.Length; i++)
        {
            // A piece of 0 marks an unused slot. It is skipped, but the row position still uses i,
            // so the slot stays empty.
            if (tempRecord.piece[i] == 0)
            {
                continue;
            }
            GameObject obj = GetItemObj(m_GridAward.gameObject, itemPrefab);
            LimitTimeDiscountItem script = obj.GetComponent<LimitTimeDiscountItem>();
            script.transform.localPosition = new Vector3(0, -m_GridAward.cellHeight * i);
            script.m_AwardGrid.DestroyAll();
            script.mRechargeClick = RechargeClick;
            script.mBuyClick = BuyClick;
            script.m_LabelDay.text = string.Empty;
            script.level = tempRecord.piece[i];
            // The discount is on a scale of ten and the result is floored. For example, a cost of
            // 680 at 8 gives 680 * 0.8 = 544.
            int discount = Mathf.FloorToInt(tempRecord.costprice[i] * (tempRecord.discount[i] / 10.0f));
            script.m_CurrPrice.text = discount.ToString();
            script.m_OldPrice.text = tempRecord.costprice[i].ToString();
            script.m_currDiscount.text = tempRecord.discount[i].ToString() + "折";

            // Rewards are written as id;count pairs separated by '|'. A pair that does not split
            // into exactly two parts is skipped, and a part that is not a number makes
            // Convert.ToInt32 throw.
            string[] strs = tempRecord.iteminfo[i].Split('|');
            foreach (string onestr in strs)
            {
                string[] rewardItems = onestr.Split(';');
                if (rewardItems != null && rewardItems.Length == 2)
                {
                    script.AddItem(System.Convert.ToInt32(rewardItems[0]), System.Convert.ToInt32(rewardItems[1]));
                }
            }
            script.m_NoFinish.SetActive(false);
            script.m_GetAward.SetActive(false);
            script.m_ButtonTake.gameObject.SetActive(false);
			script.m_leftTime.text = OperationalActivityMgr.Instance.GetTongYongItemLeftTime(script.level,tempRecord.times[i]).ToString();
            // State order: already bought shows the received mark. Otherwise, failing the flag
            // check against the discounted price shows not-finished. Otherwise the take button
            // shows.
            if (OperationalActivityMgr.Instance.GetTongYongItemGetAward(script.level,tempRecord.times[i]))
            {
                script.m_GetAward.SetActive(true);
            }
            else if (!OperationalActivityMgr.Instance.GetTongYongItemFlag(script.level,tempRecord.times[i], discount))
            {
                script.m_NoFinish.SetActive(true);
                script.m_GetAward.SetActive(false);
                script.m_ButtonTake.gameObject.SetActive(false);
            }
            else
            {
                script.m_ButtonTake.gameObject.SetActive(true);
            }

            yield return null;
        }
    }

    public void RechargeClick(int id)
    {
        // Ignores the id and opens the recharge flow.
        TipsBuyMgr.Inistance.goChongzhi();
    }

    public void BuyClick(int piece)
    {
        // The piece number identifies the offer in the purchase request.
        NetLogicGame.Instance.SendReqBuyTongYongItem(piece);               
    }

    public override void Show()
    {
        base.Show();
		// Starts the 30-second refresh of the remaining-time label, which Hide cancels.
		GetSurplusTime();

        StartCoroutine(ShowInfo());
    }

    public override void Hide()
    {
        base.Hide();
		this.CancelInvoke("GetSurplusTime");
        CleanUpActiveItem();
    }

	public void GetSurplusTime()
	{
		if(m_curToggle == null)
			return;
		
		// Reschedules before updating the label. A null toggle stops the chain.
		this.Invoke("GetSurplusTime",30f);
		
		string stime = string.Empty;
		
		stime = OperationalActivityMgr.Instance.GetSurplusTimes(m_curToggle.m_cfg);
		mSurplusTime.text = stime;
	}

}
