/*
 * Keeps the player's achievement and main-task progress on the client and answers UI questions
 * about it. A full data message rebuilds three tables: config placeholders grouped by group id,
 * the server's claimed flags keyed by achievement id, and progress counters keyed by event id.
 * Award and update messages then patch the flags and counters. Completion checks compare a config
 * row's param1 with the counter for its event id, list builders combine those checks with the
 * claimed flags, and OnGoToActiveTarget turns a configured page name into a panel jump.
 */
using System;
using System.Collections.Generic;
using RENNOTIA;

/// <summary>
/// One record type serves three stores: placeholders in mData use only id, entries in mItems use id
/// and baward (1 means claimed), and counters in mStatistics use eventid, param1 and param2.
/// </summary>
public class AchieveData
{
    public int id;
    public int param1;
    public int param2;
    public int eventid;
    public byte baward;
}

public class AchieveMgr
{
    static AchieveMgr sInstance = null;
    public static AchieveMgr Instance
    {
        get
        {
            if (sInstance == null)
                sInstance = new AchieveMgr();
            return sInstance;
        }
    }

    /// <summary>
    /// Maps a group id to that group's achievements in Achieve table order.
    /// </summary>
    Dictionary<Int32, List<AchieveData>> mData = new Dictionary<int, List<AchieveData>>();
    Dictionary<Int32, AchieveData> mItems = new Dictionary<int, AchieveData>();
    /// <summary>
    /// Maps an event id to its counters, so achievements sharing an event id read the same entry.
    /// </summary>
    Dictionary<Int32, AchieveData> mStatistics = new Dictionary<int, AchieveData>();

    private int mNMainTaskID;
    public bool MainTaskAward { get { return bMainTaskAward; } set { bMainTaskAward = value; } }
    private bool bMainTaskAward;

    /// <summary>
    /// 在mainUI显示已经完成
    /// </summary>
    /// <param name="mapid"></param>
    /// <returns></returns>
    public int GetMainTaskGotoMainUI(int mapid)
    {
        // Checks MainTask ids 1 through the table's row count and returns 1 at the first one whose
        // param1 equals mapid and whose gotojudge is 1, otherwise 0. Ids without a record are
        // skipped and ids above the row count are never read. For example, with 20 rows and a
        // match at id 7, it returns 1 without reading ids 8 to 20.
        int NGotoMainUI = 0;
        CsvTable table = CsvMgr.Instance.getTable("MainTask");
        for (int i = 1; i <= table.mIntMap.Count; i++)
        {
            Configs.MainTask temp = Configs.CsvLoader.GetRecordMainTask(i);
            if (temp == null)
                continue;
            if (temp.param1 == mapid && temp.gotojudge == 1)
            {
                NGotoMainUI = 1;
                break;
            }
        }
        return NGotoMainUI;
    }
    /// <summary>
    /// 主线任务ID
    /// </summary>
    public int MainTaskID
    {
        get
        {
            return mNMainTaskID;
        }

        set
        {
            mNMainTaskID = value;
        }
    }
    /// <summary>
    /// 主线任务描述
    /// </summary>
    /// <returns></returns>
    public string GetMainTaskDesc()
    {
        // A current id with no MainTask record yields an empty string rather than null, and
        // GetMainTaskPic does the same.
        Configs.MainTask cfg = Configs.CsvLoader.GetRecordMainTask(mNMainTaskID);
        if (cfg == null)
        {
            return string.Empty;
        }
        return cfg.desc;
    }
    /// <summary>
    /// 主线任务图片
    /// </summary>
    /// <returns></returns>
    public string GetMainTaskPic()
    {
        Configs.MainTask cfg = Configs.CsvLoader.GetRecordMainTask(mNMainTaskID);
        if (cfg == null)
        {
            return string.Empty;
        }
        return cfg.icon;
    }

    /// <summary>
    /// Until these handlers are attached and the full data message arrives, the tables stay empty
    /// and queries answer false, 0 or null.
    /// </summary>
    public void RegisterNetMsg()
    {
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_ACHIEVE_DATA, OnEvent_ACHIEVE_DATA);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_ACHIEVE_GETAWARD, OnEvent_ACHIEVE_GETAWARD);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_ACHIEVE_UPDATE, OnEvent_ACHIEVE_UPDATE);
    }
    /// <summary>
    /// 成就数据
    /// </summary>
    public void OnEvent_ACHIEVE_DATA(GameEvent ge, EventParameter parameter)
    {
        // Clearing first makes each full data message a complete replacement.
        mData.Clear();
        mItems.Clear();
        mStatistics.Clear();
        CsvTable table = CsvMgr.Instance.getTable("Achieve");
        // Adds one unclaimed, zero-progress placeholder for each Achieve row to its group's list.
        for (int i = 0; i < table.mList.Count; i++)
        {
            Configs.Achieve cfg = (Configs.Achieve)table.mList[i];
            AchieveData data = null;
            List<AchieveData> tempData = null;
            if (!mData.TryGetValue(cfg.groupID, out tempData))
            {
                tempData = new List<AchieveData>();
                mData.Add(cfg.groupID, tempData);
            }
            data = new AchieveData();
            data.id = cfg.id;
            data.param1 = 0;
            data.param2 = 0;
            data.baward = 0;
            tempData.Add(data);
        }

        // Dictionary.Add throws if the message repeats an achievement id or an event id.
        MsgData_sGetAchieveData msg = parameter.msgParameter as MsgData_sGetAchieveData;
        MainTaskID = msg.maintaskid;
        MsgData_stAchieveItem msgitem = null;
        for (int i = 0; i < msg.items.Count; i++)
        {
            msgitem = msg.items[i];
            AchieveData data = new AchieveData();
            data.id = msgitem.id;
            data.baward = msgitem.baward;
            mItems.Add(msgitem.id, data);
        }
        MsgData_stStatisticsData msgstatistics = null;
        for (int i = 0; i < msg.statistics.Count; i++)
        {
            msgstatistics = msg.statistics[i];
            AchieveData data = new AchieveData();
            data.eventid = msgstatistics.eventid;
            // The counter is cast to int and stored as param1, and param2 stays 0 until an update
            // message sets it.
            data.param1 =(int) msgstatistics.param;
            mStatistics.Add(msgstatistics.eventid, data);
        }
    }

    /// <summary>
    /// 领取奖励
    /// </summary>
    /// <param name="ge"></param>
    /// <param name="parameter"></param>
    public void OnEvent_ACHIEVE_GETAWARD(GameEvent ge, EventParameter parameter)
    {
        MsgData_sGetAchieveAward msg = parameter.msgParameter as MsgData_sGetAchieveAward;
        if (msg.result == 0)
        {
            // Only a zero result is handled. Type 1 marks the achievement claimed, creating its
            // entry if the full data lacked it, and then reports it to analytics.
            if (msg.ntype == 1)
            {
                AchieveData tempdata;
                if (mItems.ContainsKey(msg.id))
                    mItems[msg.id].baward = 1;
                else
                {
                    tempdata = new AchieveData();
                    tempdata.id = msg.id;
                    tempdata.baward = 1;
                    mItems[msg.id] = tempdata;
                }
                Configs.Achieve tempcfg = Configs.CsvLoader.GetRecordAchieve(msg.id);
                if (tempcfg != null)
                {
                    Dictionary<string, string> tempEventList = new Dictionary<string, string>();
                    tempEventList["actorId"] = MainRole.Instance.actorid.ToString();
                    tempEventList["角色名"] = MainRole.Instance.name;
                    tempEventList["任务ID"] = msg.id.ToString();
                    tempEventList["任务名"] = tempcfg.desc;
                    DataAnalyser.instance.OnEvent(DataEvent.DE_TASK_ACHIEVE, tempEventList);

                    // Begin and complete are reported back to back. A missing config row skips
                    // analytics but keeps the claimed flag.
                    DataAnalyser.instance.Task_Begin(tempcfg.desc.ToString(), DATaskType.DA_BranchLine);
                    DataAnalyser.instance.Task_Complete(tempcfg.desc.ToString(), DATaskType.DA_BranchLine);
                }
            }
            else if (msg.ntype == 2)
            {
                // 主线任务
                Configs.MainTask tempcfg = Configs.CsvLoader.GetRecordMainTask(msg.id);
                // A main-task claim only reports to analytics, and MainTaskID is not changed by
                // this handler.
                if (tempcfg != null)
                {
                    Dictionary<string, string> tempEventList = new Dictionary<string, string>();
                    tempEventList["actorId"] = MainRole.Instance.actorid.ToString();
                    tempEventList["角色名"] = MainRole.Instance.name;
                    tempEventList["任务ID"] = msg.id.ToString();
                    tempEventList["任务名"] = tempcfg.desc;
                    DataAnalyser.instance.OnEvent(DataEvent.DE_TASK_MAIN, tempEventList);

                    DataAnalyser.instance.Task_Begin(tempcfg.desc.ToString(), DATaskType.DA_MainLine);
                    DataAnalyser.instance.Task_Complete(tempcfg.desc.ToString(), DATaskType.DA_MainLine);
                }
            }
        }
    }
    /// <summary>
    /// 成就改变
    /// </summary>
    /// <param name="ge"></param>
    /// <param name="parameter"></param>
    public void OnEvent_ACHIEVE_UPDATE(GameEvent ge, EventParameter parameter)
    {
        // Overwrites both counters of a known event id. An unseen event id gets a new entry
        // holding the message's values as they are.
        MsgData_sAchieveUpdate msg = parameter.msgParameter as MsgData_sAchieveUpdate;
        if (mStatistics.ContainsKey(msg.eventid))
        {
            mStatistics[msg.eventid].param1 = msg.param1;
            mStatistics[msg.eventid].param2 = msg.param2;
        }
        else //第一次这样处理是因为 等级有可能不从0开始 
        {
            AchieveData data = new AchieveData();
            data.eventid = msg.eventid;
            data.param1 = msg.param1;
            data.param2 = msg.param2;
            mStatistics[msg.eventid] = data;
        }
    }

    public static int sortFlag(AchieveData x, AchieveData y)
    {
        return -1;
    }

    /// <summary>
    /// Returns the stored list itself, not a copy, or null for an unknown group.
    /// </summary>
    public List<AchieveData> GetShowActivityAchieveList(int groupID)
    {
        List<AchieveData> temp = null;
        mData.TryGetValue(groupID, out temp);
        return temp;
    }

    public List<AchieveData> GetShowAchieveList()
    {
        List<int> keys = new List<int>(mData.Keys);
        List<AchieveData> NotFinishs = new List<AchieveData>();
        List<AchieveData> Finishsed = new List<AchieveData>();
        for (int i = 0; i < keys.Count; i++)
        {
            // In each group, claimed entries are skipped and the first unclaimed one decides the
            // group: if it is above the player's level or an activity, nothing is shown; otherwise
            // it is shown. For example, with A claimed, B unclaimed and met, and C unclaimed, B is
            // shown and C is never examined.
            List<AchieveData> tempItems = mData[keys[i]];
            for (int j = 0; j < tempItems.Count; j++)
            {
                if (!GetAward(tempItems[j].id))
                {
                    Configs.Achieve cfg = Configs.CsvLoader.GetRecordAchieve(tempItems[j].id);
                    if (cfg != null && cfg.level > MainRole.Instance.level)
                    {
                        break;
                    }
                    if (cfg.isActivity == 1)
                    {
                        break;
                    }
                    // Entries that GetFlag reports as met are collected first and the rest are
                    // appended after them, so claimable entries head the list.
                    if (GetFlag(tempItems[j].id))
                    {
                        NotFinishs.Add(tempItems[j]);
                        break;
                    }
                    else
                    {
                        Finishsed.Add(tempItems[j]);
                        break;
                    }
                }
            }
        }
        NotFinishs.AddRange(Finishsed);

        return NotFinishs;
    }

    /// <summary>
    /// Reads the counter of the achievement's event id and returns 0 when the config row or the
    /// counter is missing. GetParam2 does the same for param2.
    /// </summary>
    public int GetParam1(int id)
    {
        int ret = 0;
        Configs.Achieve cfg = Configs.CsvLoader.GetRecordAchieve(id);
        if (cfg == null)
            return ret;
        AchieveData data = null;
        if (!mStatistics.TryGetValue(cfg.eventid, out data))
            return ret;
        ret = data.param1;
        return ret;
    }

    public int GetParam2(int id)
    {
        int ret = 0;
        Configs.Achieve cfg = Configs.CsvLoader.GetRecordAchieve(id);
        if (cfg == null)
            return ret;
        AchieveData data = null;
        if (!mStatistics.TryGetValue(cfg.eventid, out data))
            return ret;
        ret = data.param2;
        return ret;
    }

    public bool GetFlag(int id)
    {
        Configs.Achieve cfg = Configs.CsvLoader.GetRecordAchieve(id);
        if (cfg == null)
        {
            LogMgr.ErrorLog("请检查成就表1");
            return false;
        }

        bool ret = false;

        // Drop-equip achievements ignore counters and are met once FbPassMgr.IsPass reports
        // cfg.param1 as passed.
        if (cfg.eventid == (int)ACHIEVEMENT_TYPE.AT_DROP_EQUIP)
        {
            if (FbPassMgr.Instance.IsPass(cfg.param1))
            {
                ret = true;
            }

            return ret;
        }

        AchieveData data = null;

        // Any other achievement with no counter for its event id is not met.
        if (!Instance.mStatistics.TryGetValue(cfg.eventid, out data))
            return false;

        // Event id 44 compares the other way. With a target of 10, a value of 7 is met, while 12
        // or 0 is not.
        if (cfg.eventid == 44)
        {
            if (data.param1 > 0)
                ret = cfg.param1 >= data.param1;
        }
        else
        {
            // Met once the counter reaches the target. With a target of 10, a value of 10 or 12 is
            // met and 9 is not.
            ret = cfg.param1 <= data.param1;
        }
        return ret;
    }
    //主线任务表
    public bool GetMainTaskFlag(int id)
    {
        // Applies the same rules as GetFlag to a MainTask row.
        Configs.MainTask cfg = Configs.CsvLoader.GetRecordMainTask(id);
        if (cfg == null)
        {
            LogMgr.ErrorLog("请检查成就表MainTask");
            return false;
        }

        bool ret = false;

        if (cfg.eventid == (int)ACHIEVEMENT_TYPE.AT_DROP_EQUIP)
        {
            if (FbPassMgr.Instance.IsPass(cfg.param1))
            {
                ret = true;
            }
            return ret;
        }

        AchieveData data = null;

        if (!Instance.mStatistics.TryGetValue(cfg.eventid, out data))
            return false;

        if (cfg.eventid == 44)
        {
            if (data.param1 > 0)
                ret = cfg.param1 >= data.param1;
        }
        else
        {
            ret = cfg.param1 <= data.param1;
        }
        return ret;
    }
    public bool GetAward(int id)
    {
        AchieveData data = null;
        // Unknown ids count as unclaimed, and only baward 1 counts as claimed.
        if (!Instance.mItems.TryGetValue(id, out data))
            return false;
        bool ret = false;
        ret = (data.baward == 1);
        return ret;
    }

    //------------------------------------------------------------------------
    public bool CanGetReward()
    {
        // Below UIConfig.LVL_RenWu nothing is claimable. Otherwise the result is true at the first
        // shown entry within the player's level that is met.
        bool ret = false;
        if (MainRole.Instance.level < UIConfig.LVL_RenWu)
            return ret;
        List<AchieveData> keys = GetShowAchieveList();
        for (int i = 0; i < keys.Count; i++)
        {
            Configs.Achieve cfg = Configs.CsvLoader.GetRecordAchieve(keys[i].id);
            if (cfg != null && cfg.level > MainRole.Instance.level)
            {
                continue;
            }
            if (GetFlag(keys[i].id))
            {
                ret = true;
                break;
            }
        }
        return ret;
    }
    public void OnMainTaskAction()
    {
        // A current id without a MainTask row logs an error and opens nothing.
        Configs.MainTask cfg = Configs.CsvLoader.GetRecordMainTask(MainTaskID);
        if (cfg == null)
        {
            LogMgr.ErrorLog("请检查成就表MainTask");
            return;
        }
        Configs.MainUIConfig temp = Configs.CsvLoader.GetRecordMainUIConfig(cfg.runtojudge);
        OnGoToActiveTarget(cfg.gotopage);
    }
    //跳转
    public void OnGoToActiveTarget(string gotopage)
    {
        // Names are compared exactly, with case. The stage chooser opens with true for this name
        // and false for the plain name below.
        if (gotopage.Equals("PanelChooseStagejinyin"))
        {
            PanelChooseStage.ShowPanelChooseStage(true);
        }
        else if (gotopage.Equals("PanelChooseStage"))
        {
            PanelChooseStage.ShowPanelChooseStage(false);
        }
        else if (gotopage.Equals("CreateGuildPanel") ||
            (gotopage.Equals("vipPanel")))
        {
            // vipPanel leaves through the VIP shortcut, so only CreateGuildPanel reaches
            // ShowDialog.
            if (gotopage.Equals("vipPanel"))
            {
                //跳到VIP界面
                TipsBuyMgr.Inistance.goVipPanel();
                return;
            }
            MainPanelMgr.Instance.ShowDialog(gotopage, true, 0);
        }
        else if (gotopage.Equals("DailyTaskPanel"))
        {
            MainPanelMgr.Instance.ShowPanel(gotopage, true, null);
        }
        else if (gotopage.Equals("PanelCardUpgradeStar"))
        {
            PanelCardUpgrade.showPanel(PanelCardUpgrade.PannelNames.STAR);
        }
        else if (gotopage.Equals("PanelCardUpgradeSkill"))
        {
            PanelCardUpgrade.showPanel(PanelCardUpgrade.PannelNames.SKILL);
        }
        else if (gotopage.Equals("PanelCardUpgradeBreak"))
        {
            PanelCardUpgrade.showPanel(PanelCardUpgrade.PannelNames.BREAK);
        }
        //主界面-购买点金次数界面
        else if (gotopage.Equals("PanelMainUIdianjin"))
        {
            // Opens the main UI first and then the purchase prompt. The energy and stamina
            // branches also set BTaskEnter before their prompt; the gold branch does not.
            MainPanelMgr.Instance.ShowPanel("PanelMainUI", true, null);

            TipsBuyMgr.Inistance.goTobuyJinBi();
            return;
        }
        //经历
        else if (gotopage.Equals("PanelMainUIjingli"))
        {
            MainPanelMgr.Instance.ShowPanel("PanelMainUI", true, null);

            TipsBuyMgr.Inistance.BTaskEnter = true;
            TipsBuyMgr.Inistance.goTobuyJinLi();
            return;
        }
        //体力
        else if (gotopage.Equals("PanelMainUItili"))
        {
            MainPanelMgr.Instance.ShowPanel("PanelMainUI", true, null);

            TipsBuyMgr.Inistance.BTaskEnter = true;
            TipsBuyMgr.Inistance.goTobuyTili();
            return;
        }
        else if (gotopage.Equals("ChoukaExchangePanel"))
        {

            MainPanelMgr.Instance.ShowDialog("ChoukaExchangePanel", true, 0);
        }
        else
        {
            // Any other name opens as a panel. The equipment and BS panels first reset the current
            // card to the default, and DuoBaoUI first resets its last book id and type to 0.
            if ("EquipMainPanel".Equals(gotopage)
                || "BSMainPanel".Equals(gotopage))
            {
                CardMgr.Instance.CurCardItemID = CardMgr.Instance.GetDefaultResID();
            }
            else if (gotopage.Equals("DuoBaoUI"))
            {
                DuoBaoMgr.Instance.LastBookId = 0;
                DuoBaoMgr.Instance.LastBookType = 0;
            }
            MainPanelMgr.Instance.ShowPanel(gotopage, true, null);
        }
    }

}
