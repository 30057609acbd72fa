/*
 * Keeps the client's view of a guild war. A singleton, created on first access, caches server
 * messages that arrive through four event listeners: the base info, the troop layout by city, the
 * last challenge result, and a growing list of battle score messages. The listeners fill nothing
 * until ResisterMsg has been called. Static helpers combine the server clock with the activity
 * table to name the current phase and the current half, and to count the seconds until the next
 * battle day. CalculateResult reports the outcome of a challenge to the server.
 */
using RENNOTIA;
using Configs;
using System;
using System.Collections.Generic;

// 公会战
public class CorpsBattleMgr
{
    /// <summary>
    /// Stays null until Instance is first read; after that the same object is returned on every
    /// access.
    /// </summary>
    private static CorpsBattleMgr m_CorpsBattleMgr = null;

    public static CorpsBattleMgr Instance
    {
        get
        {
            if (null == m_CorpsBattleMgr)
            {
                m_CorpsBattleMgr = new CorpsBattleMgr();
            }

            return m_CorpsBattleMgr;
        }
    }

    // 队伍站位信息
    private Dictionary<int, MsgData_stGuildTroopsInfoItem> m_GuildTroopsDict = new Dictionary<int, MsgData_stGuildTroopsInfoItem>();
    /// <summary>
    /// Maps each troop item's cityid to that item. It is rebuilt on each troops message, so it only
    /// reflects the latest one.
    /// </summary>
    public Dictionary<int, MsgData_stGuildTroopsInfoItem> GuildTroopsDict
    {
        get
        {
            if (null == m_GuildTroopsDict)
            {
                m_GuildTroopsDict = new Dictionary<int, MsgData_stGuildTroopsInfoItem>();
            }
            return m_GuildTroopsDict;
        }
    }

    // 公会战杯赛的时间结构
    public enum GUILDSBATTLE_HALF_COURT
    {
        FIRST,
        SECOND
    }

    public enum GUILDSBATTLE_SLOT
    {
        GUILD_SIGN = 0,							// 公会报名
        MEMBER_SIGN = 1,						// 人员报名
        BATTLE = 3,								// 战斗中
        REST = 4								// 清理中
    }

    private MsgData_sRetGuildWarBaseInfo m_BaseInfo;
    public MsgData_sRetGuildWarBaseInfo BaseInfo { get { return m_BaseInfo; } }

    private MsgData_sRetGuildTroopsInfo m_TroopsInfo;
    public MsgData_sRetGuildTroopsInfo TroopsInfo { get { return m_TroopsInfo; } }

    private MsgData_sRetGuildChallengeResult m_GuildWarChallengeResult;
    public MsgData_sRetGuildChallengeResult GuildWarChallengeResult { get { return m_GuildWarChallengeResult; } }

    /// <summary>
    /// Stays null until BattleInfoList is first read. Score messages are appended here, and no
    /// method in this class clears the list.
    /// </summary>
    private List<MsgData_sRetGuildWarScore> m_BattleInfoList;
    public List<MsgData_sRetGuildWarScore> BattleInfoList 
    {
        get
        {
            if (null == m_BattleInfoList)
            {
                m_BattleInfoList = new List<MsgData_sRetGuildWarScore>();
            }
            return m_BattleInfoList;
        }
    }
    /// <summary>
    /// Only the challenge result is reset; base info, troops and battle scores stay cached.
    /// </summary>
    public void ClearResult()
    {
        m_GuildWarChallengeResult = null;
    }

    public void ResisterMsg()
    {
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_GUILD_WAR_BASE_INFO, GetBaseInfo);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_GUILD_TROOPS_INFO, GetTroopsInfo);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_GUILD_WAR_CHALLENGE_RESULT, onGuildWarFinish);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_GUILD_WAR_BATTLE_INFO, onGuildWarBattleInfo);
    }

    void onGuildWarBattleInfo(GameEvent ge, EventParameter parameter)
    {
        // The as cast gives null when the message is of another type, and that null is still added
        // to the list.
        BattleInfoList.Add(parameter.msgParameter as MsgData_sRetGuildWarScore);
    }

    void onGuildWarFinish(GameEvent ge, EventParameter parameter)
    {
        m_GuildWarChallengeResult = parameter.msgParameter as MsgData_sRetGuildChallengeResult;
    }

    void GetBaseInfo(GameEvent ge, EventParameter paramter)
    {
        m_BaseInfo = paramter.msgParameter as MsgData_sRetGuildWarBaseInfo;
    }

    void GetTroopsInfo(GameEvent ge, EventParameter paramter)
    {
        // Clearing first stops cities from an earlier message from lingering. Add throws if two
        // items in one message share a cityid.
        m_GuildTroopsDict.Clear();
        m_TroopsInfo = paramter.msgParameter as MsgData_sRetGuildTroopsInfo;
        // 根据data 生成队伍中成员布局
        for (int i = 0; i < m_TroopsInfo.info.Count; ++i)
        {
            MsgData_stGuildTroopsInfoItem iteminfo = m_TroopsInfo.info[i];
            m_GuildTroopsDict.Add((int)iteminfo.cityid, iteminfo);
        }
        return;
    }

    public static GUILDSBATTLE_SLOT GetGuildBattleState()
    {
        // week is indexed by DayOfWeek, with Sunday as 0 through Saturday as 6, and a flag of 1
        // marks an active day.
        Activity guildSignActivity = CsvLoader.GetRecordActivity((int)ActivityRealmEnum.REALM_GUILD_ENTER);
        Activity guildWarActivity = CsvLoader.GetRecordActivity((int)ActivityRealmEnum.REALM_GUILD_ATTACK);
        DateTime dateTime = MainRole.Instance.GetServerCurTime();
        // 报名时间，公会报名时间在人员报名时间之前一天
        if (guildSignActivity.week[(int)dateTime.DayOfWeek] == 1)
        {
            return GUILDSBATTLE_SLOT.GUILD_SIGN;
        }

        int secondOfDay = (int)dateTime.TimeOfDay.TotalSeconds;
        // Only the first start and close entries are used. For example, 20:00 to 20:30 gives 72000
        // and 73800, so a time of 20:10 (72600 seconds) falls in BATTLE.
        int startTimeSeconds = guildWarActivity.startHour[0] * 3600 + guildWarActivity.startMin[0] * 60;
        int endTimeSeconds = guildWarActivity.closeHour[0] * 3600 + guildWarActivity.closeMin[0] * 60;

        if (guildWarActivity.week[(int)dateTime.DayOfWeek] == 1)
        {
            if (secondOfDay < startTimeSeconds)
            {
                return GUILDSBATTLE_SLOT.MEMBER_SIGN;
            }
            else if (secondOfDay >= startTimeSeconds && secondOfDay < endTimeSeconds)
            {
                return GUILDSBATTLE_SLOT.BATTLE;
            }
        }

        // Covers non-war days and war days after the close time.
        return GUILDSBATTLE_SLOT.REST;
    }

    public static GUILDSBATTLE_HALF_COURT GetHalfCourt()
    {
        DateTime dateTime = MainRole.Instance.GetServerCurTime();

        // Monday, Wednesday and Thursday count as the first half; every other day counts as the
        // second.
        if (dateTime.DayOfWeek == DayOfWeek.Monday
            || dateTime.DayOfWeek == DayOfWeek.Thursday
            || dateTime.DayOfWeek == DayOfWeek.Wednesday)
        {
            return GUILDSBATTLE_HALF_COURT.FIRST;
        }

        return GUILDSBATTLE_HALF_COURT.SECOND;
    }

    public static double GetNextBattleTimeSeconds()
    {
        DateTime dateTime = MainRole.Instance.GetServerCurTime();
        Activity guildWarActivity = CsvLoader.GetRecordActivity((int)ActivityRealmEnum.REALM_GUILD_ATTACK);
        int addDays = 0;
        int nextWeek = (int)dateTime.DayOfWeek;

        // 如果今天是战斗日那么从下一天开始找
        if (guildWarActivity.week[nextWeek] == 1)
        {
            addDays++;
            nextWeek++;
            if (nextWeek > 6)
            {
                nextWeek = 0;
            }
        }
        while (guildWarActivity.week[nextWeek] != 1)
        {
            addDays++;
            nextWeek++;
            if (nextWeek > 6)
            {
                nextWeek = 0;
            }
        }
        DateTime tomorrowTime = dateTime.AddDays(addDays);
        // Subtracting the hours, minutes and seconds moves the time to about midnight of the
        // target day. The result therefore counts down to that day's start, not to the battle's
        // start hour.
        tomorrowTime = tomorrowTime.AddSeconds(-(tomorrowTime.Hour * 3600 + tomorrowTime.Minute * 60 + tomorrowTime.Second));
        return (tomorrowTime - MainRole.Instance.GetServerCurTime()).TotalSeconds;
    }
    
    public void CalculateResult(int win)
    {
        CoreEntry.gGameMgr.SendJiaoyanData();

        // win is passed on unchanged, together with the actor id of the viewed PvP data, after
        // SendJiaoyanData has run.
        RENNOTIA.NetLogicGame.Instance.sendFinishGuildWarChallenge(win, PvpPlayerDataSource.Instance.ViewActorData.actorid);
    }
}
