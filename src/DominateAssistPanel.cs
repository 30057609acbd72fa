// 称霸助手
using UnityEngine;
using System.Collections;
using System;
using RENNOTIA;

/// <summary>
/// Lists the assist tasks allowed by the player's level, and rebuilds the list on show, on an
/// update event and after a successful award reply.
/// </summary>
public class DominateAssistPanel : BaseActivitySinglePanel
{
    public UILabel m_ActivityTime;
    public UILabel m_LeftTime;
    public GameObject m_ItemRoot;

    public override void Show()
    {
        base.Show();
        // Each show rebuilds the whole list.
        StartCoroutine(ShowInfo());
    }

    public override void Hide()
    {
        base.Hide();
        CleanUpActiveItem();
    }

    void OnEnable()
    {
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_DOMINATEASSIT_UPDATE, OnInfoUpdate);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_DOMINATEASSIT_AWARD, OnAwardResult);
    }
    void OnDisable()
    {
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_DOMINATEASSIT_UPDATE, OnInfoUpdate);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_DOMINATEASSIT_AWARD, OnAwardResult);
    }

    IEnumerator ShowInfo()
    {
        // Returns every row to the pool before the rebuild.
        CleanUpActiveItem();
        DateTime openTime;
        DateTime closeTime;
        OperationalActivityMgr.Instance.GetDATime(out openTime,out closeTime);
        m_ActivityTime.text = string.Format("活动时间：{0}年{1}月{2}日至{3}年{4}月{5}日",
            openTime.Year, openTime.Month, openTime.Day,
            closeTime.Year, closeTime.Month, closeTime.Day);
        // The day count is the time left from the server's time until close. Hours are left out,
        // so 2 days 23 hours shows as 2.
        TimeSpan ts = closeTime - MainRole.Instance.GetServerCurTime();
        int leftDays = ts.Days;
        int leftHours = ts.Hours;

        m_LeftTime.text = string.Format("{0}天", leftDays);
        CsvTable DateTbl = CsvMgr.Instance.loadFile("DateTask");
        GameObject itemObj = CoreEntry.gResLoader.Load("UI/Prefabs/OperationalActivityPanel/DominateAssistItem", typeof(GameObject), 0, string.Empty) as GameObject;
        // Records are read by id from 1 up to the table's count. Ids with no record, and tasks
        // above the player's level, are skipped.
        for (int i = 1; i <= DateTbl.Count; i++)
        {
            Configs.DateTask data = Configs.CsvLoader.GetRecordDateTask(i);
            if (data == null) continue;
            if (data.level > MainRole.Instance.level) continue;

            GameObject obj = GetItemObj(m_ItemRoot, itemObj);
            // The position comes from the record id and not from the count of rows shown, so
            // skipped records leave gaps; id 3 sits at -495.
            obj.transform.localPosition = new Vector3(0, -165 * i, 0);
            DominateAssistItem script = obj.GetComponent<DominateAssistItem>();

            script.InitData(data, OnClickGetReward);
            // One row is built per frame.
            yield return null;
        }
    }

    private void OnClickGetReward(int id)
    {
        // The connect-start event fires before the request, and OnAwardResult fires
        // connect-success when the reply comes.
        CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_UI_PANEL_CONNECT_START, null);
        NetLogicGame.Instance.sendReqDominateAssitAward((byte)id);
    }

    public void OnInfoUpdate(GameEvent ge, EventParameter parameter)
    {
        StartCoroutine(ShowInfo());
    }
    public void OnAwardResult(GameEvent ge, EventParameter parameter)
    {
        CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_UI_PANEL_CONNECT_SUCCESS, null); 
        MsgData_sGetEveryDateActivityAward data = parameter.msgParameter as MsgData_sGetEveryDateActivityAward;
        // A nonzero result skips the redraw.
        if (0 != data.result)
            return;
        StartCoroutine(ShowInfo());
    }
}
