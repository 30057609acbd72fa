/*
 * Keeps the last Baowu activity info sent by the server in a lazily created singleton and answers
 * whether the activity is running and which days need a red-dot hint. RegisterNetMsg subscribes to
 * four network events, and of these only the info event updates the cached mBaoWuHDInfo. The panel
 * edits that same cached object in place when rewards, tasks or purchases succeed. The hint checks
 * combine the cache with the per-day config record and today's day number.
 */
using UnityEngine;
using RENNOTIA;
using Configs;

public class BaowuOperatingActivityMgr
{
    static BaowuOperatingActivityMgr sInistance;
    public static BaowuOperatingActivityMgr Instance
    {
        get
        {
            if (sInistance == null)
            {
                sInistance = new BaowuOperatingActivityMgr();
            }

            return sInistance;
        }

    }

    /// <summary>
    /// Shared with BaowuOperatingActivityPanel, which reads it and changes its day entries in
    /// place. It stays null until the first info message arrives, and until then every hint check
    /// returns false.
    /// </summary>
    public MsgData_sGetBaoWuHDInfo mBaoWuHDInfo;

    //--------------------------------------------------
    public void RegisterNetMsg()
    {
        // Removing each handler before adding it keeps repeated calls from attaching it twice.
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_GET_BAOWUHDINFO, OnGetBaowuHDInfo);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_GET_BAOWUHD, OnGetBaowuHD);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_GET_BAOWU_FINISHTASK, OnBaowuFinishTask);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_GET_BAOWU_BUYPOINT, OnBaowuBuyPoint);

        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_GET_BAOWUHDINFO, OnGetBaowuHDInfo);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_GET_BAOWUHD, OnGetBaowuHD);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_GET_BAOWU_FINISHTASK, OnBaowuFinishTask);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_GET_BAOWU_BUYPOINT, OnBaowuBuyPoint);
    }

    void OnGetBaowuHDInfo(GameEvent ge, EventParameter paramter)
    {
        mBaoWuHDInfo = paramter.msgParameter as MsgData_sGetBaoWuHDInfo;
    }
    void OnGetBaowuHD(GameEvent ge, EventParameter paramter)
    {
        MsgData_sGetBaoWuHD baowu = paramter.msgParameter as MsgData_sGetBaoWuHD;

    }
    void OnBaowuFinishTask(GameEvent ge, EventParameter paramter)
    {
        MsgData_sBaowuHDFinshTask task = paramter.msgParameter as MsgData_sBaowuHDFinshTask;

    }
    void OnBaowuBuyPoint(GameEvent ge, EventParameter paramter)
    {
        MsgData_sBaowuHDBuyPoint buypoint = paramter.msgParameter as MsgData_sBaowuHDBuyPoint;
    }

    //--------------------------------------------------

    /// <summary>
    /// 获取是否开启活动
    /// </summary>
    /// <returns></returns>
    public bool GetOpenActive()
    {
        // GetToDay is offset by one so days count from 1. The window is four days long: with
        // BaoWuHDOpenDay 5, days 5 through 8 are open.
        int day = SevenDaysAwardMgr.Instance.GetToDay() + 1;
        int openday = CsvMgr.GetGlobalConfig().BaoWuHDOpenDay;
        if (openday > day || day > openday + 3)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// 获取某一天是否有红点
    /// </summary>
    /// <param name="day"></param>
    /// <returns></returns>
    public bool ISDayUIHint(int day)
    {
        // day is a 0-based offset from the open day; it picks Infos[day] and config record day+1.
        // A hint is raised when the day's points reach needpoint and its final reward is unclaimed
        // (bGet != 1). On that day itself, a hint is also raised when any of its three tasks has
        // reached its target and is not yet flagged.
        bool hint = false;

        if (GetOpenActive() == false)
        {
            return hint;
        }

        int day1 = SevenDaysAwardMgr.Instance.GetToDay() + 1;
        int openday = CsvMgr.GetGlobalConfig().BaoWuHDOpenDay + day;
        baohutaozhuanghd record = CsvLoader.GetRecordbaohutaozhuanghd(day + 1);
        if (record == null)
        {
            return hint;
        }
        var msg = Instance.mBaoWuHDInfo;
        if (msg == null)
        {
            return hint;
        }
        MsgData_sGetBaoWuHDInfoItem recordinfo = null;
        if (msg != null)
        {
            if (msg.Infos.Count > day)
            {
                recordinfo = msg.Infos[day];
            }
        }
        if (recordinfo == null)
        {
            return hint;
        }
        int point = 0;
        if (recordinfo != null)
        {
            point = recordinfo.point;
        }
        if (point >= record.needpoint && recordinfo != null && recordinfo.bGet != 1)
        {
            hint = true;
            return hint;
        }
        // Task hints only count on the calendar day the offset belongs to; with open day 5 and day
        // 2, that is day 7 only.
        if (day1 != openday)
        {
            return hint;
        }

        for (int i = 0; i < 3; i++)
        {
            uint curc = 0;
            if (recordinfo != null)
            {
                if (recordinfo.taskinfos.Count > i)
                {
                    curc = recordinfo.taskinfos[i];
                }
                bool taskFlag = false;
                if (recordinfo.taskflag.Count > i)
                {
                    taskFlag = recordinfo.taskflag[i] == 1;
                }
                if (taskFlag == false)
                {
                    if (record.tiaojian[i] <= curc)
                    {
                        hint = true;
                        break;
                    }

                }
            }
        }
        return hint;
    }

    /// <summary>
    /// 是否有红点
    /// </summary>
    /// <returns></returns>
    public bool ISMainUIHint()
    {
        // Checks the four offsets that match GetOpenActive's window and stops at the first one
        // that needs a hint.
        for (int i = 0; i < 4; i++)
        {
            if (ISDayUIHint(i))
            {
                return true;
            }
        }
        return false;
    }

}
