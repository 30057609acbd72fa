/*
 * Lists the festival activity's tasks with their progress, rewards and claim state, and lets the
 * player claim rewards. Show starts a label refresh that repeats every 30 seconds and a coroutine
 * that builds one row per "jierhuoyue" record of the current activity id. A task-info reply
 * rebuilds the rows. A reward reply shows the items gained and requests task info again, so the
 * claimed row is redrawn through that rebuild. Event listeners live from OnEnable to OnDisable,
 * while the time refresh is cancelled in Hide.
 */
using RENNOTIA;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Configs;

public class FestivalActivityPanel : BaseActivitySinglePanel
{
    /// <summary>
    /// Parent of the task rows; its cellHeight sets the vertical spacing used when placing them.
    /// </summary>
    public UIGrid m_GridAward;

    /// <summary>
    /// Starting local position and clip offset of the scroll view, captured once in Awake before
    /// any rows are built.
    /// </summary>
    [HideInInspector]
    public Vector3 scrollPos;
    [HideInInspector]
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
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_RETJIERITASK, OnRetJieRiTask);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_RETGETJIERITASKREWARD, OnRetGetJieRiTaskReward);
    }
    void OnDisable()
    {
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_RETJIERITASK, OnRetJieRiTask);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_RETGETJIERITASKREWARD, OnRetGetJieRiTaskReward);
        // Disabling also clears the rows, so the next Show rebuilds them from scratch.
        CleanUpActiveItem();
    }

    public void OnRetJieRiTask(GameEvent ge, EventParameter parameter)
    {
        // Each task-info reply starts a new rebuild; ShowInfo clears the existing rows before
        // adding any.
        StartCoroutine(ShowInfo());
    }

    public void OnRetGetJieRiTaskReward(GameEvent ge, EventParameter parameter)
    {
        MsgData_sGetJieRiTaskRewardRet ret = (MsgData_sGetJieRiTaskRewardRet)parameter.msgParameter;

        List<MsgData_sAwardItem> getItem = new List<MsgData_sAwardItem>();
        // Each reward entry is copied into the tip list; ids 2 and 1 are also logged as yuanbao
        // and gold gains with their counts.
        for (int i = 0; i < ret.rewardinfo.Count; i++)
        {
            MsgData_sAwardItem item = new MsgData_sAwardItem();
            item.itemid = (int)ret.rewardinfo[i].itemid;
            item.itemcnt = (int)ret.rewardinfo[i].num;
            getItem.Add(item);
            if (item.itemid == 2)
            {
                DataAnalyser.instance.Coin_Get("节日任务活动奖励", DataEvent.DE_YUANBAO, item.itemcnt, 0, MainRole.Instance.yuanbao);
            }
            else if (item.itemid == 1)
            {
                DataAnalyser.instance.Coin_Get("节日任务活动奖励", DataEvent.DE_GOLD, item.itemcnt, 0, MainRole.Instance.money);
            }
        }
        GetItemTips.SetTipsItem(getItem, "获得物品");

        // Requests fresh task info so OnRetJieRiTask rebuilds the rows with the new claim state.
        NetLogicGame.Instance.SendReqJieRiTask();
    }

    public void GetSurplusTime()
    {
        // With no toggle selected the refresh stops; otherwise it reschedules itself every 30
        // seconds until Hide cancels it.
        if (m_curToggle == null)
        {
            return;
        }
        Invoke("GetSurplusTime", 30.0f);

        string timePass = string.Empty;
        timePass = OperationalActivityMgr.Instance.GetSurplusTimes(m_curToggle.m_cfg);

        mSurplusTime.text = timePass;
    }

    public IEnumerator ShowInfo()
    {
        CoreEntry.gEventMgr.TriggerEvent(RENNOTIA.GameEvent.GE_MSG_REFSH_OPERATIONAL_HINTSPRITE, null);
        CleanUpActiveItem();
        CsvTable levelprizeTable = CsvMgr.Instance.getTable("jierhuoyue");
        int acitiveID = OperationalActivityMgr.Instance.GetJieRiTaskAcitiveId();
        GameObject itemPrefab = (GameObject)CoreEntry.gResLoader.Load("UI/Prefabs/OperationalActivityPanel/AchieveChangeItem", typeof(GameObject));
        if (itemPrefab == null)
        {
            yield break;
        }
        // The loaded prefab is activated before rows are created from it.
        itemPrefab.SetActive(true);
        int tempIndex = 0;
        // Scans the whole table and keeps only records whose activityid matches the current
        // festival activity.
        for (int i = 0; i < levelprizeTable.Count; i++)
        {
            jierhuoyue tempRecord = levelprizeTable.mList[i] as jierhuoyue;
            if (tempRecord.activityid == acitiveID)
            {
                GameObject obj = GetItemObj(m_GridAward.gameObject, itemPrefab);
                AchieveChangeItem script = obj.GetComponent<AchieveChangeItem>();
                // Rows are placed by hand at y = -cellHeight * index, e.g. with cellHeight 100 the
                // third matching row sits at -200.
                script.transform.localPosition = new Vector3(0, -m_GridAward.cellHeight * tempIndex++);
				// Clears the row's reward grid before this record's rewards are added.
				script.m_AwardGrid.DestroyAll();
                script.mCallClick = CallClick;
                script.mGotoClick = OnGogoClick;
                // Goto text and description are looked up by the record's eventid.
                script.gotoName = OperationalActivityMgr.Instance.GetOperationGotoStr(9, tempRecord.eventid);
                string desc = OperationalActivityMgr.Instance.GetOperationDescStr(9,tempRecord.eventid);
                // The description's # is replaced with the target param and followed by
                // (progress/target), e.g. desc "Win # times", param 10, count 3 gives "Win 10
                // times(3/10)".
                script.m_LabelDay.text = string.Format("{0}({1}/{2})",desc.Replace("#",tempRecord.param.ToString()),OperationalActivityMgr.Instance.GetJieRiTaskCount(tempRecord.eventid),tempRecord.param);
                script.level = tempRecord.id;
                // Reward strings use "id;count|id;count"; parts that do not split into exactly two
                // fields are skipped, and int.Parse throws on non-numeric fields.
                string[] items = tempRecord.reward.Split('|');
                foreach (string p in items)
                {
                    string[] rewardItems = p.Split(';');
                    if (rewardItems != null && rewardItems.Length == 2)
                    {
                        script.AddItem(int.Parse(rewardItems[0]), int.Parse(rewardItems[1]));
                    }
                }
                // Hides all three states, then shows "claimed" or the take button, and finally
                // shows only NoFinish if the task is not yet complete, which overrides both.
                script.m_NoFinish.SetActive(false);
                script.m_GetAward.SetActive(false);
                script.m_ButtonTake.gameObject.SetActive(false);
                if (OperationalActivityMgr.Instance.GetJieRiTaskGetAward(script.level))
                {
                    script.m_GetAward.SetActive(true);
                }
                else
                {
                    script.m_ButtonTake.gameObject.SetActive(true);
                }

                if (!OperationalActivityMgr.Instance.GetJieRiTaskFlag(tempRecord.eventid, tempRecord.param))
                {
                    script.m_NoFinish.SetActive(true);
                    script.m_GetAward.SetActive(false);
                    script.m_ButtonTake.gameObject.SetActive(false);
                }
                // Yields one frame after each matching row, spreading the build over several
                // frames.
                yield return null;
            }
        }
    }

    /// <summary>
    /// Receives the row's level, which is set from the record id, and sends it as the claim
    /// request.
    /// </summary>
    public void CallClick(int id)
    {
        NetLogicGame.Instance.SendReqGetJieRiTaskReward(id);
    }

    public void OnGogoClick(string gotoName)
    {
        AchieveMgr.Instance.OnGoToActiveTarget(gotoName);
    }

    public override void Show()
    {
        base.Show();
        GetSurplusTime();
        StartCoroutine(ShowInfo());
    }
    public override void Hide()
    {
        base.Hide();
        // Stops the 30-second time refresh started by GetSurplusTime and removes the rows.
        CancelInvoke("GetSurplusTime");
        CleanUpActiveItem();
    }
}
