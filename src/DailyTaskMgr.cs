/*
 * Keeps the client-side state of the daily tasks as one shared singleton: per-task completion
 * flags, reward-claimed flags, accepted flags and finish counts, plus the last full activity
 * message. RegisterNetMsg must run first; after that the info event loads everything, and the
 * award, receive and update events replace parts of it. The getters treat task ids as 1-based
 * positions into these byte lists. The UI reads them to sort the visible task list and to decide
 * whether any reward is waiting, and other panels read and adjust mDailyTaskData directly.
 */
using UnityEngine;
using System.Collections.Generic;
using RENNOTIA;
using Configs;

public class DailyTaskMgr
{
    /// <summary>
    /// Each of these per-task lists is indexed by task id minus one, and a nonzero byte means yes.
    /// </summary>
    List<byte> mFlag;                               //关联任务完成标志码
    List<byte> mGetaward;                           //任务奖励领取标志码
    List<byte> m_Received;                         //任务接收
    List<byte> mFinishcntlist = new List<byte>();   //任务完成次数
    byte mTypecnt;                                  //关联任务总数

    private static DailyTaskMgr sInstance;
    /// <summary>
    /// Stays null until the info event arrives; the activity bit helpers and other panels
    /// dereference it without checking.
    /// </summary>
    public MsgData_sGetEveryDayActivityInfo mDailyTaskData { get; set; }

    public static DailyTaskMgr Instance
    {
        get
        {
            if (sInstance == null)
                sInstance = new DailyTaskMgr();

            return sInstance;
        }
    }

    /// <summary>
    /// Call once per session; each call adds another set of listeners to the event manager.
    /// </summary>
    public void RegisterNetMsg()
    {
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_DAILYTASK_INFO, OnEvent_DAILYTASK_INFO);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_DAILYTASK_GETAWARD, OnEvent_DAILYTASK_GETAWARD);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_DAILYTASK_UPDATE, OnEvent_DAILYTASK_UPDATE);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_DAILYTASK_Receive, onReceiveTask);
    }

    /// <summary>
    /// Ids run from 1 to Count; out-of-range ids, or no data yet, give false rather than an
    /// exception. GetAward and GetReceive use the same rule.
    /// </summary>
    public bool GetFlag(int id)
    {
        if (mFlag == null)
            return false;
        if (id > mFlag.Count || id <= 0)
            return false;
        return mFlag[id - 1] > 0;
    }
    public bool GetAward(int id)
    {
        if (mGetaward == null)
            return false;
        if (id > mGetaward.Count || id <= 0)
            return false;
        return mGetaward[id - 1] > 0;
    }

    public bool GetReceive(int id)
    {
        if (m_Received == null)
            return false;
        if (id > m_Received.Count || id <= 0)
            return false;
        return m_Received[id - 1] > 0;
    }
    
    //每日活跃度
    /// <summary>
    /// 每日活跃度是否领取
    /// </summary>
    /// <param name="id"></param>
    public bool IsDailyTaskActiveGet(int id)
    {
        // `>>` binds tighter than `&`, so this tests bit `id` of the claimed mask; with
        // huoyueaward 6 (binary 110), id 2 gives (6>>2)&1 = 1, which is true.
        if ((DailyTaskMgr.Instance.mDailyTaskData.huoyueaward >> id &1) > 0)
        {
            return true;
        }
        return false;
    }

    public void SetDailyTaskActiveGet(int id)
    {
        // The add below works as a bit set only because the bit is checked to be 0 first; adding
        // twice would carry into the next bit. With mask 2 and id 2: (2>>2)%2 = 0, so 4 is added
        // and the mask becomes 6.
        if ((DailyTaskMgr.Instance.mDailyTaskData.huoyueaward >> id) % 2 != 1)
        {
            DailyTaskMgr.Instance.mDailyTaskData.huoyueaward += (uint)(1 << id);
        }
    }

    #region 网络消息回调

    public void OnEvent_DAILYTASK_INFO(GameEvent ge, EventParameter parameter)
    {
        // flag, getaward and receive are kept as the message's own lists, but finish counts are
        // copied, so later count updates never write into the message object.
        mDailyTaskData = parameter.msgParameter as MsgData_sGetEveryDayActivityInfo;

        mFlag = mDailyTaskData.flag;
        mGetaward = mDailyTaskData.getaward;
        mTypecnt = mDailyTaskData.typecnt;           
        m_Received = mDailyTaskData.receive;

        mFinishcntlist = new List<byte>(mDailyTaskData.finishcntlist);
    }
    public int GetFinishCnt(byte id)
    {
        // Ids past the end of the list give 0.
        if (mFinishcntlist.Count >= id)
            return mFinishcntlist[id - 1];
        return 0;
    }

    public void OnEvent_DAILYTASK_GETAWARD(GameEvent ge, EventParameter parameter)
    {
        MsgData_sGetEveryDayActivityAward MsgData = parameter.msgParameter as MsgData_sGetEveryDayActivityAward;
        // A result of 0 is success; on any other result nothing changes.
        if (MsgData.result == 0)
        {
            mGetaward = MsgData.getaward;
            Configs.DailyTask recodTask = Configs.CsvLoader.GetRecordDailyTask(MsgData.id);
            // Tasks with displaytype 2 are passed on, still as the same message, to the GIRL_AWARD
            // listeners.
            if (recodTask.displaytype==2)
            {
                CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_DAILYTASK_GIRL_AWARD, new EventParameter(parameter.msgParameter));
            }
            
            //-----数据分析
            Configs.DailyTask mTaskInfo = Configs.CsvLoader.GetRecordDailyTask(MsgData.id);
            if (mTaskInfo != null)
            {
                Dictionary<string, string> _eventParams = new Dictionary<string, string>();

                _eventParams["actorId"] = MainRole.Instance.actorid.ToString();
                _eventParams["角色名"] = MainRole.Instance.name;
                _eventParams["任务ID"] = MsgData.id.ToString();
                _eventParams["任务名"] = mTaskInfo.desc;

                DataAnalyser.instance.OnEvent(DataEvent.DE_TASK_DAY, _eventParams);

                DataAnalyser.instance.Task_Begin(mTaskInfo.desc.ToString(), DATaskType.DA_Daily);
                DataAnalyser.instance.Task_Complete(mTaskInfo.desc.ToString(), DATaskType.DA_Daily);
            }
        }
    }

    private void onReceiveTask(GameEvent ge, EventParameter paramter)
    {
        MsgData_sReceiveTaskResult MsgData = paramter.msgParameter as MsgData_sReceiveTaskResult;
        if (MsgData.result == 0)
        {
            m_Received = MsgData.receive; 
        }

    }

    public void OnEvent_DAILYTASK_UPDATE(GameEvent ge, EventParameter parameter)
    {
        MsgData_sEveryDayActivityUpdate MsgData = parameter.msgParameter as MsgData_sEveryDayActivityUpdate;

        // The whole flag list is replaced, but only the one finish count for MsgData.id is
        // patched; an id past the current list only logs an error.
        mFlag = MsgData.flag;
        if(mFinishcntlist.Count >= MsgData.id)
        {
            mFinishcntlist[MsgData.id - 1] = MsgData.finishcnt;
        }
        else
        {
            LogMgr.ErrorLog("每日任务更新错误!!!!!!!");
        }
    }

    #endregion

    /// <summary>
    /// 得到只展示的数据 
    /// </summary>
    /// <returns></returns>
    public List<int> GetShowDailyTaskList()
    {
        List<int> list = new List<int>();
        CsvTable csvTable = CsvMgr.Instance.loadFile("DailyTask");
        List<DailyTask> GetConfigGroup = new List<DailyTask>();
        // Only displaytype 1 tasks go into the shown list; CanGetReward filters on the same type.
        CommonTools.ApplyAllItem(csvTable.mIntMap, (C) =>
        {
            DailyTask record = C.Value as DailyTask;
            if (record.displaytype == 1)
            {
                GetConfigGroup.Add(record);
            }
        });

        // Ascending rank; List.Sort is not stable, so tasks with equal rank may come out in any
        // order.
        GetConfigGroup.Sort(delegate(DailyTask left, DailyTask right)
        {
            if (left.rank < right.rank)
                return -1;
            else if (left.rank > right.rank)
                return 1;
            else
                return 0;
        });
        // Three passes build the order claimable, then unfinished, then already claimed. Each task
        // matches exactly one pass, and tasks above the player's level are left out of all three.
        for (int i = 0; i < GetConfigGroup.Count; i++)//能领奖的置顶
        {
            if (GetAward(GetConfigGroup[i].id) == false && GetFlag(GetConfigGroup[i].id) == true)
            {
                var mTaskData = GetConfigGroup[i];
                if (mTaskData.level <= MainRole.Instance.level)
                {
                    list.Add(GetConfigGroup[i].id);
                }
            }
        }
        for (int i = 0; i < GetConfigGroup.Count; i++)//然后是未完成的目标
        {
            if (GetAward(GetConfigGroup[i].id) == false && GetFlag(GetConfigGroup[i].id) == false)
            {
                var mTaskData = GetConfigGroup[i];
                if (mTaskData.level <= MainRole.Instance.level)
                {
                    list.Add(GetConfigGroup[i].id);
                }
            }
        }
        for (int i = 0; i < GetConfigGroup.Count; i++)//最后是领过的奖励
        {
            if (GetAward(GetConfigGroup[i].id) == true)
            {
                var mTaskData = GetConfigGroup[i];
                if (mTaskData.level <= MainRole.Instance.level)
                {
                    list.Add(GetConfigGroup[i].id);
                }
            }
        }
        return list;
    }

    public bool CanGetReward()
    {
        bool good = false;
        if (MainRole.Instance.level < UIConfig.LVL_RenWu)
            return good;
        // Scans ids from mTypecnt down to 1 and stops at the first shown, level-eligible task that
        // is finished but not claimed; a count of 0 gives false.
        for (int i = mTypecnt; i > 0; --i)
        {
            if (GetAward(i) == false && GetFlag(i) == true)
            {
                var mTaskData = Configs.CsvLoader.GetRecordDailyTask(i);
                if (mTaskData.level <= MainRole.Instance.level && mTaskData.displaytype == 1)
                {
                    good = true;
                    break;
                }
            }
        }
        return good;
    }
}
