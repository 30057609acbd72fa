/*
 * Shows the VIP weekly package offers and handles buying them, in the same way as the daily panel
 * but with mall type 0. ShowInfo builds one VIPWeekItem per WeekPackage record and marks it bought
 * when the stored weekly mall info has a purchase of that id today. A row click sends the buy
 * request. The reply shows the received items and requests fresh weekly info, and that info event
 * rebuilds the list if the panel is shown. Both listeners are registered only while the component
 * is enabled.
 */
using UnityEngine;
using System.Collections;
using Configs;
using System.Collections.Generic;
using System;

public class VIPWeekActivityPanel : BaseActivitySinglePanel
{
    public UILabel m_ActivityRoleLabel;
    public UILabel m_VIPLevelLabel;
    public GameObject m_ParentRoot;
    public UIGrid m_grid;

    void OnEnable()
    {
        RENNOTIA.CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_VIPMALL_INFO, OnRequestVIPInfo);
        RENNOTIA.CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_VIPMALL_BUYRESULT, OnRequestVIPActivityResult);
    }

    void OnDisable()
    {
        RENNOTIA.CoreEntry.gEventMgr.RemoveListener(RENNOTIA.GameEvent.GE_MSG_VIPMALL_INFO, OnRequestVIPInfo);
        RENNOTIA.CoreEntry.gEventMgr.RemoveListener(RENNOTIA.GameEvent.GE_MSG_VIPMALL_BUYRESULT, OnRequestVIPActivityResult);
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

    IEnumerator ShowInfo()
    {
        CleanUpActiveItem();

        RENNOTIA.CoreEntry.gEventMgr.TriggerEvent(RENNOTIA.GameEvent.GE_MSG_REFSH_OPERATIONAL_HINTSPRITE, null);

        // Only the level number is shown here, without a prefix.
        m_VIPLevelLabel.text = RENNOTIA.MainRole.Instance.viplevel.ToString();

        CsvTable weekTbl = CsvMgr.Instance.loadFile("WeekPackage");
        GameObject itemObj = RENNOTIA.CoreEntry.gResLoader.Load("UI/Prefabs/OperationalActivityPanel/VIPWeekItem") as GameObject;
        // Ids from 1 to Count are looked up and positions use i, so a missing id leaves its cell
        // empty and id 1 sits one cell below the origin.
        for (int i = 1; i <= weekTbl.Count; ++i)
        {
            WeekPackage data = CsvLoader.GetRecordWeekPackage(i);
            if (data == null)
            {
                continue;
            }

            GameObject obj = GetItemObj(m_ParentRoot, itemObj);
            obj.transform.localPosition = new Vector3(0, -m_grid.cellHeight * i, 0);
            VIPWeekItem script = obj.GetComponent<VIPWeekItem>();

            Boolean bBuy = false;

            if (OperationalActivityMgr.Instance.m_VipWeekMallInfo != null &&
                OperationalActivityMgr.Instance.m_VipWeekMallInfo.items.Count > 0)
            {
                for (int j = 0; j < OperationalActivityMgr.Instance.m_VipWeekMallInfo.items.Count; ++j)
                {
                    // A package counts as bought when any stored entry matches its id with
                    // buytimestoday above zero.
                    if (data.id == OperationalActivityMgr.Instance.m_VipWeekMallInfo.items[j].mid &&
                        OperationalActivityMgr.Instance.m_VipWeekMallInfo.items[j].buytimestoday > 0)
                    {
                        bBuy = true;
                        break;
                    }
                }
            }

            script.InitWeekData(data, bBuy, OnClickBuyBnt);
            yield return null;
        }
    }

    public void OnRequestVIPInfo(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter parameter)
    {
        // Only a shown panel rebuilds on new info.
        if (IsShow)
        {
            StartCoroutine(ShowInfo());
        }
    }
      

    public void OnRequestVIPActivityResult(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter parameter)
    {
        // Ends the connecting state set in OnClickBuyBnt before the result is checked, so it
        // clears even for a rejected buy.
        RENNOTIA.CoreEntry.gEventMgr.TriggerEvent(RENNOTIA.GameEvent.GE_UI_PANEL_CONNECT_SUCCESS, null);
        RENNOTIA.MsgData_sSendWeekDayItem data = parameter.msgParameter as RENNOTIA.MsgData_sSendWeekDayItem;

        // A result of 1 or a hidden panel stops here, with no tips and no refresh.
        if (data.result == 1 || !IsShow)
        {
            return;
        }


        // Unlike the daily panel, this one also refreshes the hint sprites before showing the
        // items.
        RENNOTIA.CoreEntry.gEventMgr.TriggerEvent(RENNOTIA.GameEvent.GE_MSG_REFSH_OPERATIONAL_HINTSPRITE, null);
        List<RENNOTIA.MsgData_sAwardItem> items = new List<RENNOTIA.MsgData_sAwardItem>();

        // Entries with id 0 are skipped; id 2 is logged as a yuanbao gain and id 1 as a gold gain.
        for (int i = 0; i < data.count; ++i)
        {
            if (data.items[i].mid == 0)
            {
                continue;
            }
            RENNOTIA.MsgData_sAwardItem item = new RENNOTIA.MsgData_sAwardItem();
            item.itemid = data.items[i].mid;
            item.itemcnt = data.items[i].count;
            items.Add(item);

            if (item.itemid == 2)
            {
                DataAnalyser.instance.Coin_Get("VIP每周优惠", RENNOTIA.DataEvent.DE_YUANBAO, item.itemcnt, 0, RENNOTIA.MainRole.Instance.yuanbao);
            }
            else if (item.itemid == 1)
            {
                DataAnalyser.instance.Coin_Get("VIP每周优惠", RENNOTIA.DataEvent.DE_GOLD, item.itemcnt, 0, RENNOTIA.MainRole.Instance.money);
            }
        }

        RENNOTIA.GetItemTips.SetTipsItem(items);
        RENNOTIA.CoreEntry.gAudioMgr.PlayUISound(100061);
        // Type 0 matches the buy request below, so this asks for the weekly mall info again.
        RENNOTIA.NetLogicGame.Instance.sendReqVIPMallInfo(0);
    }

    void OnClickBuyBnt(int id)
    {
        RENNOTIA.CoreEntry.gEventMgr.TriggerEvent(RENNOTIA.GameEvent.GE_UI_PANEL_CONNECT_START, null);
        RENNOTIA.NetLogicGame.Instance.sendReqVIPMallBuyItem(0, id, 1);
    }

    public void OnClickVIPrivilege()
    {
        TipsBuyMgr.Inistance.goVipPanel();
    }
}
