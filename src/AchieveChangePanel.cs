/*
 * Shows a task-reward activity as a scrolling list of AchieveChangeItem rows and handles claiming.
 * Show starts a refreshing countdown label and the ShowInfo coroutine. A take click calls
 * CallClick, which sends a reward request. The reward reply is handled by
 * OnRetGetTongYongTaskReward, which shows the gained items and asks again for task data. The
 * task-data reply is handled by OnRetTongYongTask, which rebuilds the list. Both replies are
 * listened to only while the panel is enabled.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Configs;
using RENNOTIA;

public class AchieveChangePanel : BaseActivitySinglePanel {
    public UIGrid m_GridAward;
        
    public Vector3 scrollPos;
    public Vector2 clipoffset;//记录生成效果前的滚动面板

    public UILabel mDescription;//描述
    public UILabel mSurplusTime;//剩余时间

    #region Monobehaviour
    /// <summary>
    /// Records the scroll view's starting local position and its panel's clip offset.
    /// </summary>
    void Awake()
    {
        scrollPos = mUIScrollView.transform.localPosition;
        UIPanel tempPanel = mUIScrollView.GetComponent<UIPanel>();
        clipoffset = tempPanel.clipOffset;
    }

    /// <summary>
    /// Registers for the reward reply and the task-data reply. OnDisable removes both and clears
    /// the rows, so a hidden panel ignores replies.
    /// </summary>
    void OnEnable()
    {
        RENNOTIA.CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_RETGETTONGYONGTASKREWARD, OnRetGetTongYongTaskReward);
        RENNOTIA.CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_RETTONGYONGTASK, OnRetTongYongTask);
    }

    void OnDisable()
    {
        RENNOTIA.CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_RETGETTONGYONGTASKREWARD, OnRetGetTongYongTaskReward);
        RENNOTIA.CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_RETTONGYONGTASK, OnRetTongYongTask);
        CleanUpActiveItem();
    }
    #endregion

    #region 事件
    /// <summary>
    /// Converts each server reward entry into an award item for the gained-items tip and logs
    /// currency rewards for analytics. It then requests fresh task data, whose reply rebuilds the
    /// list with the updated claim states.
    /// </summary>
    public void OnRetGetTongYongTaskReward(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter parameter)
    {
        MsgData_sGetTongYongTaskRewardRet msg = parameter.msgParameter as MsgData_sGetTongYongTaskRewardRet;

        List<MsgData_sAwardItem> tempList = new List<MsgData_sAwardItem>();
        for (int i = 0; i < msg.rewardinfo.Count; i++)
        {
            MsgData_sAwardItem item = new MsgData_sAwardItem();
            item.itemid = (int)msg.rewardinfo[i].itemid;
            item.itemcnt = (int)msg.rewardinfo[i].num;
            tempList.Add(item);

            // Item id 2 is reported with DE_YUANBAO and id 1 with DE_GOLD, each with the current
            // balance from MainRole. Other ids are only shown in the tip.
            if (item.itemid == 2)
            {
                DataAnalyser.instance.Coin_Get("任务活动奖励", DataEvent.DE_YUANBAO, item.itemcnt, 0, MainRole.Instance.yuanbao);
            }
            else if (item.itemid == 1)
            {
                DataAnalyser.instance.Coin_Get("任务活动奖励", DataEvent.DE_GOLD, item.itemcnt, 0, MainRole.Instance.money);
            }
        }
        GetItemTips.SetTipsItem(tempList, "获得物品");


        NetLogicGame.Instance.SendReqTongYongTask();
    }

    public void OnRetTongYongTask(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter parameter)
    {
        StartCoroutine(ShowInfo());
    }
    #endregion

    #region 剩余时间，活动描述
    /// <summary>
    /// Invoke is scheduled before the label is updated, so the method repeats every 30 seconds
    /// until m_curToggle is null or Hide cancels it.
    /// </summary>
    public void GetSurplusTime()
    {
        if (m_curToggle == null) return;
        Invoke("GetSurplusTime", 30);

        string tempSurplusTimes = string.Empty;
        tempSurplusTimes = OperationalActivityMgr.Instance.GetSurplusTimes(m_curToggle.m_cfg);
        mSurplusTime.text = tempSurplusTimes;
    }
    #endregion

    #region 端数据
    /// <summary>
    /// Triggers a refresh of the activity hint sprite, clears the old rows and rebuilds one row for
    /// each pointset record whose activityid matches the current activity id. It stops quietly if
    /// the task info, the config, its pointset or the row prefab is missing.
    /// </summary>
    public IEnumerator ShowInfo()
    {
        CoreEntry.gEventMgr.TriggerEvent(RENNOTIA.GameEvent.GE_MSG_REFSH_OPERATIONAL_HINTSPRITE, null);
        CleanUpActiveItem();

        if (OperationalActivityMgr.Instance.m_tongyongTaskInfo == null)
            yield break;

        //得到活动包id
        int tempID = OperationalActivityMgr.Instance.GetAcitiveId((int)CSProtocol.MacthEventType.MacthEventType_TONGYONGTASK);

        MsgData_sActivityTaskCfg tempTask = OperationalActivityMgr.Instance.m_ActivetyTaskCfg;
        if (tempTask == null) yield break;
        if (tempTask.pointset == null) yield break;

        GameObject tempPrefabs = (GameObject)CoreEntry.gResLoader.Load("UI/Prefabs/OperationalActivityPanel/AchieveChangeItem",
               typeof(GameObject)) as GameObject;
        if (tempPrefabs == null) yield break;
        // The loaded prefab is set active, so the copies made from it start active.
        tempPrefabs.SetActive(true);

        int tempIndex = 0;
        
        for (int i = 0; i < tempTask.pointset.Count; i++)
        {
            MsgData_stActivityTaskCfg tempRecord = tempTask.pointset[i];
            if (tempRecord == null) continue;
            if ((int)tempRecord.activityid != tempID)
                continue;

            GameObject obj = GetItemObj(m_GridAward.gameObject, tempPrefabs);

            AchieveChangeItem tempItem = obj.GetComponent<AchieveChangeItem>();
            // Rows are placed by a counter of matching records, not by i, so skipped records leave
            // no gaps. With cellHeight 100, the third matching row sits at y = -200.
            tempItem.transform.localPosition = new Vector3(0, -m_GridAward.cellHeight * tempIndex++);
            tempItem.m_AwardGrid.DestroyAll();

            tempItem.mCallClick = CallClick;
            tempItem.mGotoClick = OnGogoClick;
            tempItem.level = (int)tempRecord.id;

            // Award slots with itemid 0 are skipped.
            for (int j = 0; j < tempRecord.awarditem.Count; j++)
            {
                if (tempRecord.awarditem[j].itemid == 0)
                    continue;
                tempItem.AddItem(tempRecord.awarditem[j].itemid, tempRecord.awarditem[j].itemcnt);
            }
            tempItem.m_NoFinish.SetActive(false);
            tempItem.m_GetAward.SetActive(false);
            tempItem.m_ButtonTake.gameObject.SetActive(false);

            int taskId = (int)tempRecord.eventid;
            int taskParam = (int)tempRecord.param;
            tempItem.gotoName = OperationalActivityMgr.Instance.GetOperationGotoStr((int)CSProtocol.MacthEventType.MacthEventType_TONGYONGTASK, taskId);
            string desc = OperationalActivityMgr.Instance.GetOperationDescStr((int)CSProtocol.MacthEventType.MacthEventType_TONGYONGTASK, taskId);
            // Each "#" in the description is replaced by the target param, and progress is then
            // appended. For example, desc "Win #", param 10 and count 3 give "Win 10(3/10)".
            tempItem.m_LabelDay.text = string.Format("{0}({1}/{2})", desc.Replace("#", taskParam.ToString()), OperationalActivityMgr.Instance.GetTongYongTaskCount(taskId), taskParam);
            // Claimed rows show the claimed marker, and unclaimed rows show the take button.
            if (OperationalActivityMgr.Instance.GetTongYongTaskGetAward(tempItem.level))
            {
                tempItem.m_GetAward.SetActive(true);
            }
            else
            {
                tempItem.m_ButtonTake.gameObject.SetActive(true);
            }

            // An unfinished task overrides the previous choice and shows only the not-finished
            // marker. Together this gives three states: unfinished, finished but unclaimed, and
            // claimed.
            if (!OperationalActivityMgr.Instance.GetTongYongTaskFlag(taskId, taskParam))
            {
                tempItem.m_NoFinish.SetActive(true);
                tempItem.m_GetAward.SetActive(false);
                tempItem.m_ButtonTake.gameObject.SetActive(false);
            }

            // Yields after each row, so building a long list is spread over several frames.
            yield return null;
        }
    }
    #endregion

    #region 操作
    public void CallClick(int pos)
    {
        NetLogicGame.Instance.SendReqGetTongYongTaskReward(pos);
    }

    public void OnGogoClick(string gotoName)
    {
        AchieveMgr.Instance.OnGoToActiveTarget(gotoName);
    }
    #endregion

   
   

    #region 傻瓜操作
    /// <summary>
    /// 触发显示
    /// </summary>
    public override void Show()
    {        
        base.Show();
        
        //得到时间
        GetSurplusTime();

        // Starts the countdown label and the list build on every show.
        StartCoroutine(ShowInfo());
    }
    /// <summary>
    /// 触发隐藏
    /// </summary>
    public override void Hide()
    {        
        base.Hide();
        
        //取消Invoke
        CancelInvoke("GetSurplusTime");
        CleanUpActiveItem();        
    }
    #endregion
}
