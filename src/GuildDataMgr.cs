/*
 * Keeps the client's copy of guild state: the player's guild info, the member roster, join
 * applications in both directions, paged guild listings, the event log, guild skills and
 * guild-boss data. It is a lazily created singleton. RegisterNetMsg subscribes its handlers to the
 * global event manager. Most handlers cast the event's msgParameter to one message type, then
 * either replace a cached field or patch it in place, and unRegisterNetMsg removes the same set.
 * Query methods read those caches together with config tables. Boss methods combine the latest
 * boss-info message with damage counted locally in DamageInt and the boss HP taken from the guild
 * level table.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using RENNOTIA;
using System.Linq;

/// <summary>
/// All cached state lives in instance fields, so callers must go through Instance to share it. An
/// object built with the public constructor starts with empty caches and gets no messages until its
/// own RegisterNetMsg runs.
/// </summary>
public class GuildDataMgr
{
    /// <summary>
    /// Running total of damage dealt to boss actors in the current scene. OnDamageChuange adds to
    /// it and OnActorBaseLoadComplete resets it to 0 on every scene load. The boss HP bar subtracts
    /// it from the server HP, and the percentage text divides it by BossMaxHp.
    /// </summary>
    public IntSwith DamageInt = new IntSwith();
    private static GuildDataMgr mInstance;
    /// <summary>
    /// Null until the first guild-info message arrives, which is why most readers check it.
    /// On_GUILD_INFO replaces it whole. The donation, contribution, boom and skill-upgrade handlers
    /// overwrite single fields on whatever object is cached at that time.
    /// </summary>
    private MsgData_sGuildInfo mGuildInfo;

    public GuildDataMgr()
    {
    }
    public static GuildDataMgr Instance
    {
        get
        {
            // Created on first access, so the first reader of Instance decides when the object
            // exists; RegisterNetMsg still has to be called separately.
            if (mInstance == null)
            {
                mInstance = new GuildDataMgr();
            }
            return mInstance;
        }
    }
    ~GuildDataMgr()
    {

    }

    public MsgData_sGuildInfo GuildInfo
    {
        get
        {
            return mGuildInfo;
        }
    }

    /// <summary>
    /// Guilds the player has applied to join. GE_MSG_GUILD_APPLIST replaces it whole.
    /// On_GUILD_JOINAPPLY adds or removes single entries and creates an empty list first if none
    /// has arrived.
    /// </summary>
    private MsgData_sReqGetGuildAppList mGuildApplist;
    public MsgData_sReqGetGuildAppList GuildApplist
    {
        get
        {
            return mGuildApplist;
        }
    }

    /// <summary>
    /// Member roster. On_GUILD_MEMBER replaces it whole. The position, leader, contribution,
    /// donation and delete handlers edit its entries or remove them in place.
    /// </summary>
    private MsgData_sGuildMember mMemberData;
    public MsgData_sGuildMember MemberInfo
    {
        get
        {
            return mMemberData;
        }
    }

    public string GuildName()
    {
        // Returns the cached name only while the main role's guildid is nonzero. A guild-info
        // object left over after the player leaves therefore yields an empty string instead of the
        // old name.
        if (RENNOTIA.MainRole.Instance.guildid != 0 && mGuildInfo != null)
        {
            return mGuildInfo.guildname;
        }
        return string.Empty;
    }

    /// <summary>
    /// boss最大血量
    /// </summary>
    public float BossMaxHp
    {
        get
        {
            // Starts at 1 rather than 0, so the slider methods divide by a nonzero value when
            // guild info or the level record is missing.
            int hp = 1;
            if (Instance.GuildInfo == null)
                return hp;
            int level = Instance.GuildInfo.level;
            Configs.GuildLevel roleItem = Configs.CsvLoader.GetRecordGuildLevel(level);
            if (roleItem != null)
            {
                // The GuildLevel row's bossHP is scaled by 10000 in int arithmetic and then
                // widened to float on return. For example, bossHP 50 gives 500000.
                hp = roleItem.bossHP * 10000;
            }
            return hp;
        }
    }

    /// <summary>
    /// Linear search of the application list by guild id. Returns false until an application list
    /// exists.
    /// </summary>
    public bool InAppliyList(int guildid)
    {
        if (mGuildApplist == null)
        {
            return false;
        }
        for (int i = 0; i < mGuildApplist.items.Count; ++i)
        {
            if (mGuildApplist.items[i].guildid == guildid)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 根据ID获取军团成员的军团职务
    /// </summary>
    /// <param name="guildId"></param>
    /// <returns></returns>
    public int GetPosByGuildID(int guildId)
    {
        // Returns -1 when no roster has arrived or no entry matches. The argument is compared with
        // each member's actorid, and the first match supplies pos.
        if (mMemberData == null)
            return -1;
        MsgData_stGuildMemberInfo memberInfo = null;
        for (int i = 0; i < mMemberData.memberinfo.Count; i++)
        {
            if (mMemberData.memberinfo[i].actorid == guildId)
            {
                // MemberInfo returns the same mMemberData object, so this reads the element that
                // was just matched.
                memberInfo = MemberInfo.memberinfo[i];
                break;
            }
        }
        if (memberInfo == null)
            return -1;
        else
            return memberInfo.pos;
    }

    /// <summary>
    /// Same search as GetPosByGuildID, but returns the whole member entry, or null when there is no
    /// roster or no match.
    /// </summary>
    public MsgData_stGuildMemberInfo GetMemberInfoByGuildID(int guildId)
    {
        MsgData_stGuildMemberInfo memberInfo = null;
        if (mMemberData == null)
            return memberInfo;
        for (int i = 0; i < mMemberData.memberinfo.Count; i++)
        {
            if (mMemberData.memberinfo[i].actorid == guildId)
            {
                memberInfo = MemberInfo.memberinfo[i];
                break;
            }
        }
        return memberInfo;
    }

    /// <summary>
    /// Accumulates guild-list pages across requests. It is created with the object and only ever
    /// appended to by On_GUILD_LIST, so pages that were already loaded stay in it.
    /// </summary>
    private GuildList mGuildList = new GuildList();
    public GuildList GuildList
    {
        get
        {
            return mGuildList;
        }
    }

    /// <summary>
    /// Applications from other players to the player's guild. The first message is stored as it
    /// arrives. Later messages add or remove single entries and adjust count to match.
    /// </summary>
    public MsgData_sOtherApply mOtherApplyItem;
    public MsgData_sOtherApply OtherApplyItem
    {
        get
        {
            return mOtherApplyItem;
        }
    }

    /// <summary>
    /// Called when the main role is removed from the roster. It clears the cached boss info and
    /// stores the current server time as whole seconds since a fixed moment. The format pattern
    /// holds only literal digits and separators, so formatting DateTime.Now gives the same text on
    /// every call, and Parse turns it back into that constant moment. Convert.ToUInt32 rounds the
    /// seconds and throws OverflowException if the value is negative or exceeds uint.
    /// </summary>
    public void SetExitSecond()
    {
        mDataBossInfo = null;
        DateTime startTime = DateTime.Parse(DateTime.Now.ToString("2010-01-01 00:00:00"));
        TimeSpan ts = RENNOTIA.MainRole.Instance.GetServerCurTime() - startTime;
        leftGuildTime = System.Convert.ToUInt32(ts.TotalSeconds);
    }
    /// <summary>
    /// Rebuilds the stored leave moment from leftGuildTime on the same fixed base and returns the
    /// seconds of server time since then. For example, a leave recorded 2400 seconds ago returns
    /// 2400.0, and a moment still in the future returns a negative value.
    /// </summary>
    public double GetSecond()
    {
        DateTime nowDate = DateTime.Now;
        DateTime startTime = DateTime.Parse(nowDate.ToString("2010-01-01 00:00:00"));
        DateTime endTime = startTime.AddSeconds(leftGuildTime);
        TimeSpan ts = RENNOTIA.MainRole.Instance.GetServerCurTime() - endTime;
        return ts.TotalSeconds;
    }

    /// <summary>
    /// Seconds from the fixed base used by SetExitSecond and GetSecond. GE_MSG_MAINACTOR_CREATE
    /// also writes it straight from the server, so that value must count from the same base for
    /// GetSecond to be meaningful.
    /// </summary>
    public uint leftGuildTime;

    /// <summary>
    /// OnGuildSkillInfo replaces this list. OnGuildSkillUpgrade changes the level of matching
    /// entries and never adds or removes entries.
    /// </summary>
    private List<MsgData_stGuildSkillInfo> m_GuildSkillInfo;
    public List<MsgData_stGuildSkillInfo> GuildSkillInfo
    {
        get {
            return m_GuildSkillInfo;
        }
    }

    private MsgData_sGetGuildEventList mGuildEventList;
    public MsgData_sGetGuildEventList GuildEventList { 
        get { 
            return mGuildEventList; 
        } 
    }

    /// <summary>
    /// Builds the displayed event log. Events with id 1 or 2 each become one formatted line, and
    /// items with any other id are skipped. A newline is added after an item unless that item's
    /// index is the last index in the list. Returns an empty string when no event list has arrived.
    /// </summary>
    public string GetGuildEventList()
    {
        string liststr = string.Empty;
        if (mGuildEventList == null)
            return liststr;
        for (int i = 0; i < mGuildEventList.items.Count; i++)
        {
            MsgData_sGetGuildEventInfo eventInfo = mGuildEventList.items[i];
            string str = string.Empty;
            // The two formats differ only in spacing. szParam4 is the name shown and nParam3 the
            // amount. On_CAMP_GUILD_DONATE appends local id-1 entries in this same shape.
            if (eventInfo.nEventId == 1)
                str = string.Format("{0} 提供了{1}军团贡献", eventInfo.szParam4, eventInfo.nParam3);
            else if (eventInfo.nEventId == 2)
                str = string.Format("{0}  提供了{1}军团贡献",eventInfo.szParam4, eventInfo.nParam3);
            else
                continue;
            liststr += str;
            if(i!=mGuildEventList.items.Count-1)
                liststr += "\n";
        }
        return liststr;
    }

    /// <summary>
    /// 滚动条到达下边的时候获取下一页的军团列表
    /// </summary>
    public void SendGetNextGuildList()
    {
        if (mGuildList == null)
        {
            return;
        }
        if (mGuildList.items == null)
        {
            return;
        }
        // The guard is strictly greater-than, so a cache holding exactly maxCount guilds can still
        // request another page.
        if (mGuildList.items.Count > mGuildList.maxCount)
        {
            return;
        }
        // Requests the next page only while the server reports more guilds than are loaded. For
        // example, total 45 with 20 loaded on page 2 requests page 3, and 45 loaded requests
        // nothing.
        if (mGuildList.total > mGuildList.items.Count)
        {
            RENNOTIA.NetLogicGame.Instance.sendGetGuildList(mGuildList.page+1);
        }
    }

    /// <summary>
    /// Every AddListener here has a matching RemoveListener in unRegisterNetMsg with the same event
    /// and handler. Adding or renaming a handler means editing both lists, or the old delegate
    /// stays subscribed.
    /// </summary>
    public void RegisterNetMsg()
    {
        RENNOTIA.CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_GUILD_CREATE, On_GUILD_CREATE);
        RENNOTIA.CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_GUILD_NEW, On_MSG_GUILD_NEW);
        RENNOTIA.CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_GUILD_LIST, On_GUILD_LIST);
        RENNOTIA.CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_GUILD_INFO, On_GUILD_INFO);
        RENNOTIA.CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_GUILD_MEMBER, On_GUILD_MEMBER);
        RENNOTIA.CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_GUILD_VIEW, On_GUILD_VIEW);
        RENNOTIA.CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_GUILD_JOINAPPLY, On_GUILD_JOINAPPLY);
        RENNOTIA.CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_GUILD_OTHERAPPLY, On_GUILD_OTHERAPPLY);
        RENNOTIA.CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_GUILD_APPLYRESULT, On_GUILD_APPLYRESULT);
        RENNOTIA.CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_GUILD_DELETEAPPLY, On_GUILD_DELETEAPPLY);
        RENNOTIA.CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_GUILD_MODIFYNOTICE, On_GUILD_MODIFYNOTICE);
        RENNOTIA.CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_GUILD_NOTICEINVITEJOIN, On_GUILD_NOTICEINVITEJOIN);
        RENNOTIA.CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_GUILD_CHANGEPOS, On_GUILD_CHANGEPOS);
        RENNOTIA.CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_GUILD_ABDICATE, On_GUILD_ABDICATE);
        RENNOTIA.CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_GUILD_LEADERCHANGE, On_GUILD_LEADERCHANGE);
        RENNOTIA.CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_GUILD_ADDMEMBER, On_GUILD_ADDMEMBER);
        RENNOTIA.CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_GUILD_DELETEMEMBER, On_GUILD_DELTEMEMBER);
        RENNOTIA.CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_GUILD_KICK, GE_MSG_GUILD_KICK);
        RENNOTIA.CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_CAMP_JOIN, On_CAMP_JOIN);
        RENNOTIA.CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_GUILD_DONATE, On_CAMP_GUILD_DONATE);
        RENNOTIA.CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_GUILD_MEMBERGXUPDATE, On_GUILD_MEMBERGXUPDATE);
        RENNOTIA.CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_GUILD_BOOMUPDATE, GE_MSG_GUILD_BOOMUPDATE);
        RENNOTIA.CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_GUILD_APPLIST, GE_MSG_GUILD_APPLIST);
        RENNOTIA.CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_GUILD_FASTJOIN, GE_MSG_GUILD_FASTJOIN);
        RENNOTIA.CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_GUILD_SETTING, GE_MSG_GUILD_SETTING);
        RENNOTIA.CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_MAINACTOR_CREATE, GE_MSG_MAINACTOR_CREATE);
        RENNOTIA.CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_GUILD_EVENTLIST, GE_MSG_GUILD_EVENTLIST);
        RENNOTIA.CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_GUILD_BOSSINFO, GE_MSG_GUILD_BOSSINFO);
        RENNOTIA.CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_DAMAGE_CHANGE, OnDamageChuange);
        RENNOTIA.CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_EVENT_AFTER_ALL_LOADED_OF_SCENE, OnActorBaseLoadComplete);
        RENNOTIA.CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_GUILD_BOSSAWARD, OnGuildBossAward);
        RENNOTIA.CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_GUILD_BOSSAWARDINFO, OnGuildBossAwardInfo);
        RENNOTIA.CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_GUILD_BOSSGUWU, OnGuildBossAwardGuwu);
        RENNOTIA.CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_GUILD_SKILL_INFO, OnGuildSkillInfo);
        RENNOTIA.CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_GUILD_SKILL_UPGRADE, OnGuildSkillUpgrade);
    }

    /// <summary>
    /// Must remove exactly the delegates RegisterNetMsg added. Removal only matches handlers bound
    /// to this same instance.
    /// </summary>
    public void unRegisterNetMsg()
    {
        RENNOTIA.CoreEntry.gEventMgr.RemoveListener(RENNOTIA.GameEvent.GE_MSG_GUILD_CREATE, On_GUILD_CREATE);
        RENNOTIA.CoreEntry.gEventMgr.RemoveListener(RENNOTIA.GameEvent.GE_MSG_GUILD_NEW, On_MSG_GUILD_NEW);
        RENNOTIA.CoreEntry.gEventMgr.RemoveListener(RENNOTIA.GameEvent.GE_MSG_GUILD_LIST, On_GUILD_LIST);
        RENNOTIA.CoreEntry.gEventMgr.RemoveListener(RENNOTIA.GameEvent.GE_MSG_GUILD_INFO, On_GUILD_INFO);
        RENNOTIA.CoreEntry.gEventMgr.RemoveListener(RENNOTIA.GameEvent.GE_MSG_GUILD_MEMBER, On_GUILD_MEMBER);
        RENNOTIA.CoreEntry.gEventMgr.RemoveListener(RENNOTIA.GameEvent.GE_MSG_GUILD_VIEW, On_GUILD_VIEW);
        RENNOTIA.CoreEntry.gEventMgr.RemoveListener(RENNOTIA.GameEvent.GE_MSG_GUILD_JOINAPPLY, On_GUILD_JOINAPPLY);
        RENNOTIA.CoreEntry.gEventMgr.RemoveListener(RENNOTIA.GameEvent.GE_MSG_GUILD_OTHERAPPLY, On_GUILD_OTHERAPPLY);
        RENNOTIA.CoreEntry.gEventMgr.RemoveListener(RENNOTIA.GameEvent.GE_MSG_GUILD_APPLYRESULT, On_GUILD_APPLYRESULT);
        RENNOTIA.CoreEntry.gEventMgr.RemoveListener(RENNOTIA.GameEvent.GE_MSG_GUILD_DELETEAPPLY, On_GUILD_DELETEAPPLY);
        RENNOTIA.CoreEntry.gEventMgr.RemoveListener(RENNOTIA.GameEvent.GE_MSG_GUILD_MODIFYNOTICE, On_GUILD_MODIFYNOTICE);
        RENNOTIA.CoreEntry.gEventMgr.RemoveListener(RENNOTIA.GameEvent.GE_MSG_GUILD_NOTICEINVITEJOIN, On_GUILD_NOTICEINVITEJOIN);
        RENNOTIA.CoreEntry.gEventMgr.RemoveListener(RENNOTIA.GameEvent.GE_MSG_GUILD_CHANGEPOS, On_GUILD_CHANGEPOS);
        RENNOTIA.CoreEntry.gEventMgr.RemoveListener(RENNOTIA.GameEvent.GE_MSG_GUILD_ABDICATE, On_GUILD_ABDICATE);
        RENNOTIA.CoreEntry.gEventMgr.RemoveListener(RENNOTIA.GameEvent.GE_MSG_GUILD_LEADERCHANGE, On_GUILD_LEADERCHANGE);
        RENNOTIA.CoreEntry.gEventMgr.RemoveListener(RENNOTIA.GameEvent.GE_MSG_GUILD_ADDMEMBER, On_GUILD_ADDMEMBER);
        RENNOTIA.CoreEntry.gEventMgr.RemoveListener(RENNOTIA.GameEvent.GE_MSG_GUILD_DELETEMEMBER, On_GUILD_DELTEMEMBER);
        RENNOTIA.CoreEntry.gEventMgr.RemoveListener(RENNOTIA.GameEvent.GE_MSG_GUILD_KICK, GE_MSG_GUILD_KICK);
        RENNOTIA.CoreEntry.gEventMgr.RemoveListener(RENNOTIA.GameEvent.GE_MSG_CAMP_JOIN, On_CAMP_JOIN);
        RENNOTIA.CoreEntry.gEventMgr.RemoveListener(RENNOTIA.GameEvent.GE_MSG_GUILD_DONATE, On_CAMP_GUILD_DONATE);
        RENNOTIA.CoreEntry.gEventMgr.RemoveListener(RENNOTIA.GameEvent.GE_MSG_GUILD_MEMBERGXUPDATE, On_GUILD_MEMBERGXUPDATE);
        RENNOTIA.CoreEntry.gEventMgr.RemoveListener(RENNOTIA.GameEvent.GE_MSG_GUILD_BOOMUPDATE, GE_MSG_GUILD_BOOMUPDATE);
        RENNOTIA.CoreEntry.gEventMgr.RemoveListener(RENNOTIA.GameEvent.GE_MSG_GUILD_APPLIST, GE_MSG_GUILD_APPLIST);
        RENNOTIA.CoreEntry.gEventMgr.RemoveListener(RENNOTIA.GameEvent.GE_MSG_GUILD_FASTJOIN, GE_MSG_GUILD_FASTJOIN);
        RENNOTIA.CoreEntry.gEventMgr.RemoveListener(RENNOTIA.GameEvent.GE_MSG_GUILD_SETTING, GE_MSG_GUILD_SETTING);
        RENNOTIA.CoreEntry.gEventMgr.RemoveListener(RENNOTIA.GameEvent.GE_MSG_MAINACTOR_CREATE, GE_MSG_MAINACTOR_CREATE);
        RENNOTIA.CoreEntry.gEventMgr.RemoveListener(RENNOTIA.GameEvent.GE_MSG_GUILD_EVENTLIST, GE_MSG_GUILD_EVENTLIST);
        RENNOTIA.CoreEntry.gEventMgr.RemoveListener(RENNOTIA.GameEvent.GE_MSG_GUILD_BOSSINFO, GE_MSG_GUILD_BOSSINFO);

        RENNOTIA.CoreEntry.gEventMgr.RemoveListener(RENNOTIA.GameEvent.GE_DAMAGE_CHANGE, OnDamageChuange);
        RENNOTIA.CoreEntry.gEventMgr.RemoveListener(RENNOTIA.GameEvent.GE_EVENT_AFTER_ALL_LOADED_OF_SCENE, OnActorBaseLoadComplete);
        RENNOTIA.CoreEntry.gEventMgr.RemoveListener(RENNOTIA.GameEvent.GE_MSG_GUILD_BOSSAWARD, OnGuildBossAward);
        RENNOTIA.CoreEntry.gEventMgr.RemoveListener(RENNOTIA.GameEvent.GE_MSG_GUILD_BOSSAWARDINFO, OnGuildBossAwardInfo);
        RENNOTIA.CoreEntry.gEventMgr.RemoveListener(RENNOTIA.GameEvent.GE_MSG_GUILD_BOSSGUWU, OnGuildBossAwardGuwu);
        RENNOTIA.CoreEntry.gEventMgr.RemoveListener(RENNOTIA.GameEvent.GE_MSG_GUILD_SKILL_INFO, OnGuildSkillInfo);
        RENNOTIA.CoreEntry.gEventMgr.RemoveListener(RENNOTIA.GameEvent.GE_MSG_GUILD_SKILL_UPGRADE, OnGuildSkillUpgrade);
    }

    private void OnGuildSkillInfo(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter paramter){
        MsgData_sRetGuildSkillInfo data = paramter.msgParameter as MsgData_sRetGuildSkillInfo;
        // Replaces the cached list with the message's own list object, so later upgrades edit that
        // list.
        m_GuildSkillInfo = data.items;
    }

    /// <summary>
    /// Acts only on result 0. It copies the returned personal contribution into guild info, then
    /// sets the new level on every skill entry with the upgraded id, with no early break. It ends
    /// by asking CardMgr to refresh guild skills. Guild info and a skill list must already have
    /// arrived, because both are dereferenced without checks.
    /// </summary>
    private void OnGuildSkillUpgrade(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter paramter) {
        MsgData_cRetGuildSkillUpgrade data = paramter.msgParameter as MsgData_cRetGuildSkillUpgrade;
        if (data.result == 0) {
            this.mGuildInfo.mygx = data.gx;
            for (int i = 0; i < m_GuildSkillInfo.Count; i++) {
                MsgData_stGuildSkillInfo sinfo = m_GuildSkillInfo[i];
                if (sinfo.skillid == data.skillid) {
                    sinfo.level = data.level;
                }
            }
            CardMgr.Instance.RefreshAllGuildSkill();
        }
    }

    public void On_GUILD_CREATE(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter paramter)
    {
    }
    public void On_MSG_GUILD_NEW(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter paramter)
    {
    }
    /// <summary>
    /// Merges one page into the accumulated list. total and count are overwritten each time. page
    /// advances only when the reply holds items, so an empty reply does not move the paging cursor.
    /// </summary>
    public void On_GUILD_LIST(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter paramter)
    {
        RENNOTIA.MsgData_sGuildList data = paramter.msgParameter as RENNOTIA.MsgData_sGuildList;
        mGuildList.total = data.total;
        mGuildList.count = data.count;
        if (data.count > 0)
        {
            mGuildList.page = data.page;
        }

        for (int index = 0; index < data.items.Count; index++)
        {
            // Skips guilds already present by guildid, so repeated or overlapping pages do not
            // duplicate rows. For example, a page with guilds 5 and 6 when 6 is loaded adds only
            // 5.
            if (mGuildList.items.FirstOrDefault(C => C.guildid == data.items[index].guildid) == null)
                mGuildList.items.Add(new MsgData_stGuildItemEx(data.items[index]));
        }
    }
    public void On_GUILD_INFO(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter paramter)
    {
        // The `as` cast yields null for any other message type, which clears the cached info.
        mGuildInfo = paramter.msgParameter as RENNOTIA.MsgData_sGuildInfo;
    }
    public void On_GUILD_MEMBER(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter paramter)
    {
        RENNOTIA.MsgData_sGuildMember data = paramter.msgParameter as RENNOTIA.MsgData_sGuildMember;
        mMemberData = data;
    }
    public void On_GUILD_VIEW(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter paramter)
    {
        RENNOTIA.MsgData_sGuildView data = paramter.msgParameter as RENNOTIA.MsgData_sGuildView;
        
    }
    public void On_GUILD_JOINAPPLY(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter paramter)
    {
        RENNOTIA.MsgData_sJoinApply data = paramter.msgParameter as RENNOTIA.MsgData_sJoinApply;
        // Any positive result is a failure: the cache is left untouched, and only result 7 shows a
        // tip.
        if (data.result > 0)
        {
            if (data.result == 7)
            {
                Tips.SetTipsText("你离开军团的时间不足一小时","On_GUILD_JOINAPPLY");
            }
            return;
        }
        // ntype 1 records a new application and any other ntype withdraws one. Adding does not
        // check for an existing entry for the same guild, and withdrawing removes only the first
        // match.
        if (data.ntype == 1)
        {           
           for (int i = 0; i < mGuildList.items.Count; ++i)
            {
                if (mGuildList.items[i].guildid == data.guildid)
                {
                    // ApplyStatus receives data.result, which by this point is zero or negative.
                    mGuildList.items[i].ApplyStatus = data.result;
                    break;
                }
            }
            if(mGuildApplist==null)
            {
                // Creates an empty list so that InAppliyList sees this application even if the
                // full list never arrived from the server.
                mGuildApplist = new RENNOTIA.MsgData_sReqGetGuildAppList();
                mGuildApplist.items = new List<MsgData_sAppGuildInfo>();
            }
            MsgData_sAppGuildInfo info = new MsgData_sAppGuildInfo();
            info.guildid = data.guildid;
            mGuildApplist.items.Add(info);
        }
        else
        {
            if (mGuildApplist == null)
            {
                mGuildApplist = new RENNOTIA.MsgData_sReqGetGuildAppList();
                mGuildApplist.items = new List<MsgData_sAppGuildInfo>();
            }
            for (int i = 0; i < mGuildApplist.items.Count; ++i )
            {
                if (mGuildApplist.items[i].guildid == data.guildid)
                {
                    mGuildApplist.items.Remove(mGuildApplist.items[i]);
                    break;
                }
            }
        }
    }
    public void On_GUILD_OTHERAPPLY(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter paramter)
    {
        RENNOTIA.MsgData_sOtherApply data = paramter.msgParameter as RENNOTIA.MsgData_sOtherApply;
        // The first message is kept whole, whatever its ntype. Only later messages are read as
        // single add (ntype 1) or remove (ntype 2) updates.
        if (mOtherApplyItem == null)
        {
            mOtherApplyItem = data;
        }
        else
        {
            if (data.ntype == 1)
            {
                if (data.items.Count == 0)
                    return;
                // Only the first item of an add message is used, and count is bumped by hand to
                // stay equal to items.Count.
                mOtherApplyItem.items.Add(data.items[0]);
                mOtherApplyItem.count++;
            }
            else if (data.ntype == 2)
            {
                if (mOtherApplyItem == null)
                {
                    return;
                }
                if (data.items.Count <= 0)
                    return;
                for (int i = 0; i < mOtherApplyItem.items.Count; ++i)
                {
                    // Matches by actorid and removes the first match only, decrementing count
                    // alongside.
                    if (mOtherApplyItem.items[i].actorid == data.items[0].actorid)
                    {
                        mOtherApplyItem.items.Remove(mOtherApplyItem.items[i]);
                        mOtherApplyItem.count--;
                        break;
                    }
                }
            }
        }
    }
    public void On_GUILD_APPLYRESULT(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter paramter)
    {
        RENNOTIA.MsgData_sApplyResult data = paramter.msgParameter as RENNOTIA.MsgData_sApplyResult;
        // On result 1, it requests a fresh roster and guild info from the server and drops the
        // handled application by applyid from the local list.
        if (data.result == 1)
        {
            NetLogicGame.Instance.sendGetGuildMember();
            NetLogicGame.Instance.sendGetGuildInfo();
            if (mOtherApplyItem != null)
            {
                for (int i = 0; i < mOtherApplyItem.count; ++i)
                {
                    if (mOtherApplyItem.items[i].actorid == data.applyid)
                    {
                        mOtherApplyItem.items.Remove(mOtherApplyItem.items[i]);
                        mOtherApplyItem.count--;
                        break;
                    }
                }
            }
        }
    }
    /// <summary>
    /// Removes the first application whose actorid equals applyid and decrements count. Does
    /// nothing if no applications are cached.
    /// </summary>
    public void On_GUILD_DELETEAPPLY(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter paramter)
    {
        RENNOTIA.MsgData_sDeleteApply data = paramter.msgParameter as RENNOTIA.MsgData_sDeleteApply;
        if (mOtherApplyItem != null)
        {
            for (int i = 0; i < mOtherApplyItem.count; ++i)
            {
                if (mOtherApplyItem.items[i].actorid == data.applyid)
                {
                    mOtherApplyItem.items.Remove(mOtherApplyItem.items[i]);
                    mOtherApplyItem.count--;
                    break;
                }
            }
        }
    }
    public void On_GUILD_MODIFYNOTICE(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter paramter)
    {
    }
    public void On_GUILD_NOTICEINVITEJOIN(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter paramter)
    {
    }
    public void On_GUILD_CHANGEPOS(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter paramter)
    {
        RENNOTIA.MsgData_sGuildChangePos data = paramter.msgParameter as RENNOTIA.MsgData_sGuildChangePos;
        // Tolerates a missing roster, a null member list and null entries. Only the first member
        // whose actorid matches gets the new position.
        if (mMemberData == null)
        {
            return;
        }
        if(mMemberData.memberinfo == null)
        {
            return;
        }
        for (int i = 0; i < mMemberData.memberinfo.Count; ++i)
        {
            if (mMemberData.memberinfo[i] == null)
            {
                continue;
            }
            if (mMemberData.memberinfo[i].actorid == data.actorid)
            {
                mMemberData.memberinfo[i].pos = data.newpos;
                break;
             }
        }      
    }
    public void On_GUILD_ABDICATE(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter paramter)
    {
        RENNOTIA.MsgData_sAbdicate data = paramter.msgParameter as RENNOTIA.MsgData_sAbdicate;
    }
    /// <summary>
    /// There is no break, so one pass can promote the new leader to Guild_mast and demote the old
    /// leader to guild_general. For example, leader 11 handing over to 22 leaves 22 at 2 and 11 at
    /// 0.
    /// </summary>
    public void On_GUILD_LEADERCHANGE(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter paramter)
    {
        RENNOTIA.MsgData_sLeaderChange data = paramter.msgParameter as RENNOTIA.MsgData_sLeaderChange;
        if (mMemberData != null)
        {
            for (int i = 0; i < mMemberData.memberinfo.Count; ++i)
            {
                if (mMemberData.memberinfo[i].actorid == data.newleader)
                {
                    mMemberData.memberinfo[i].pos = (byte)Guild_Pos.Guild_mast;
                }
                if (mMemberData.memberinfo[i].actorid == data.oldleader)
                {
                    mMemberData.memberinfo[i].pos = (byte)Guild_Pos.guild_general;
                }
            }
        }
    }
    public void On_GUILD_ADDMEMBER(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter paramter)
    {
        RENNOTIA.MsgData_sGuildAddMember data = paramter.msgParameter as RENNOTIA.MsgData_sGuildAddMember;
    }
    public void On_GUILD_DELTEMEMBER(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter paramter)
    {

        RENNOTIA.MsgData_sGuildDeleteMember data = paramter.msgParameter as RENNOTIA.MsgData_sGuildDeleteMember;
        // If the removed actor is the main role, the leave time is recorded first, which also
        // clears the boss info. The roster entry is then removed and count decremented.
        if ((long)RENNOTIA.MainRole.Instance.actorid == data.actorid)
        {
            GuildDataMgr.Instance.SetExitSecond();
        }
        if (mMemberData != null)
        {
            for (int i = 0; i < mMemberData.memberinfo.Count; ++i)
            {
                if (mMemberData.memberinfo[i].actorid == data.actorid)
                {
                    mMemberData.memberinfo.Remove(mMemberData.memberinfo[i]);
                    mMemberData.count--;
                    break;
                }
            }
        }                    
    }
    public void GE_MSG_GUILD_KICK(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter paramter)
    {
        RENNOTIA.MsgData_sGuildKick data = paramter.msgParameter as RENNOTIA.MsgData_sGuildKick;
        // Any nonzero err shows the kick-limit tip. Success has no local effect here.
        if (data.err != 0)
        {
            Tips.SetTipsText("每个军团每天只有三次踢出成员机会","GE_MSG_GUILD_KICK");
        }
    }
    public void On_CAMP_JOIN(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter paramter)
    {
    }
    public void On_CAMP_GUILD_DONATE(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter paramter)
    {
        RENNOTIA.MsgData_sDonate data = paramter.msgParameter as RENNOTIA.MsgData_sDonate;
        // Everything is skipped unless guild info is cached. Adding juntuanbi to gold and bumping
        // donatecount also switches off GetGongFengSpriteHint until new guild info arrives.
        if (mGuildInfo != null)
        {
            mGuildInfo.gold = mGuildInfo.gold + data.juntuanbi;
            mGuildInfo.donatecount++;
            // Mathf.Round(1000) is always 1000, so the second argument always formats to the same
            // text.
            Tips.SetTipsText(string.Format("获得军团贡献:{0} 个人贡献:{1} 军团币:{2}", data.boom, data.gx, data.juntuanbi), string.Format("On_CAMP_GUILD_DONATE{0}", Mathf.Round(1000)));
            if (mMemberData != null)
            {
                for (int i = 0; i < mMemberData.memberinfo.Count; ++i)
                {
                    // Adds gx to the main role's todaygx, matching on actorid cast to int.
                    if (mMemberData.memberinfo[i].actorid == (int)RENNOTIA.MainRole.Instance.actorid)
                    {
                        mMemberData.memberinfo[i].todaygx += data.gx;
                        break;
                    }
                }
            }
            // Appends an event-id-1 entry with the player's name and the boom value, so
            // GetGuildEventList shows the donation without fetching the log again.
            if (mGuildEventList != null)
            {
                MsgData_sGetGuildEventInfo info = new MsgData_sGetGuildEventInfo();
                info.szParam4 = RENNOTIA.MainRole.Instance.name;
                info.nParam3 = data.boom;
                info.nEventId = 1;
                mGuildEventList.items.Add(info);
            }
        }
    }
    /// <summary>
    /// Sets contribute on the first member whose actorid matches the actor id cast to int.
    /// </summary>
    public void On_GUILD_MEMBERGXUPDATE(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter paramter)
    {
        RENNOTIA.MsgData_sMemberGXUpdate data = paramter.msgParameter as RENNOTIA.MsgData_sMemberGXUpdate;
        if (mMemberData != null)
        {
            for (int i = 0; i < mMemberData.memberinfo.Count; ++i )
            {
                if (mMemberData.memberinfo[i].actorid == (int)data.actorid)
                {
                    mMemberData.memberinfo[i].contribute = data.contribute;                 
                    break;
                }
            }
        }
        if (RENNOTIA.MainRole.Instance.actorid == data.actorid && mGuildInfo != null)
        {
            // Applies to mGuildInfo only once guild info has arrived; that message carries mygx itself.
            mGuildInfo.mygx = data.contribute;
        }
    }
    public void GE_MSG_GUILD_BOOMUPDATE(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter paramter)
    {
        RENNOTIA.MsgData_sBoomUpdate data = paramter.msgParameter as RENNOTIA.MsgData_sBoomUpdate;
        // Rank and boom updates that arrive before guild info are dropped.
        if (mGuildInfo != null)
        {
            mGuildInfo.rank = data.rank;
            mGuildInfo.boom = data.boom;
        }
    }
    public void GE_MSG_GUILD_APPLIST(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter paramter)
    {
        // Replaces the application list outright, discarding any entries added or removed locally
        // by On_GUILD_JOINAPPLY.
        mGuildApplist = paramter.msgParameter as RENNOTIA.MsgData_sReqGetGuildAppList; ;
    }
    public void GE_MSG_GUILD_FASTJOIN(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter paramter)
    {
        RENNOTIA.MsgData_sFastJoin data = paramter.msgParameter as RENNOTIA.MsgData_sFastJoin;
        // Any nonzero result shows a failure tip. Success does not change the cache.
        if (data.result != 0)
        {
            Tips.SetTipsText("加入失败","GE_MSG_GUILD_SETTING");
        }
    }
    public void GE_MSG_GUILD_SETTING(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter paramter)
    {
        RENNOTIA.MsgData_sGuildSetting data = paramter.msgParameter as RENNOTIA.MsgData_sGuildSetting;
        // Only result 0 produces feedback. Other results are ignored.
        if (data.result == 0)
        {
            Tips.SetTipsText("设置成功","GE_MSG_GUILD_SETTING");
        }
    }
    void GE_MSG_MAINACTOR_CREATE(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter paramter)
    {
        RENNOTIA.MsgData_sCreateMainActor createActor = paramter.msgParameter as RENNOTIA.MsgData_sCreateMainActor;
        // Seeds leftGuildTime from the server at actor creation, in the same seconds-from-base
        // form that GetSecond reads.
        leftGuildTime = createActor.leftGuildTime;
    }
    void GE_MSG_GUILD_EVENTLIST(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter paramter)
    {
        mGuildEventList = paramter.msgParameter as RENNOTIA.MsgData_sGetGuildEventList;
    }

    /// <summary>
    /// MyAward 0 makes CanAward true and 1 makes ISGetAward true. Any other value, or no message
    /// yet, makes both false.
    /// </summary>
    public MsgData_sGBBossAwardInfo mGuildBossAwardInfo;
    /// <summary>
    /// Latest boss-info message, holding the server-side hp, state, guwu and award items. Replaced
    /// by GE_MSG_GUILD_BOSSINFO and cleared by SetExitSecond.
    /// </summary>
    public MsgData_sGuildBossInfo mDataBossInfo;
    public static bool sAgainGuildPanel=false;
    void GE_MSG_GUILD_BOSSINFO(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter paramter)
    {
       mDataBossInfo = paramter.msgParameter as MsgData_sGuildBossInfo;
     
    }
    private void OnDamageChuange(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter param)
    {
        ActorBase actorBase = param.objParameter as ActorBase;
        // Only damage to an actor that SkillTargetSelector treats as a boss counts. For example,
        // three 1200-point hits add 3600.
        if (SkillTargetSelector.IsBoss(actorBase))
        {
            DamageInt.Set(DamageInt.Get() + param.intParameter2);
        }
    }

    private void OnActorBaseLoadComplete(RENNOTIA.GameEvent mge, RENNOTIA.EventParameter param)
    {
        // Damage is reset on every scene load, before the map check, so each scene starts counting
        // from 0.
        DamageInt.Set(0);
        // A MapDesc record must exist for the current mapid, since its functionSystem is read
        // without a null check.
        Configs.MapDesc roleItem = Configs.CsvLoader.GetRecordMapDesc(MainRole.Instance.mapid);
        if (roleItem.functionSystem != (int)Configs.MapDesc.FunctionSystemEnum.GUILDBOSS)
            return;
        // On a guild-boss map the boss's current HP comes from the server and its max from the
        // level table. For example, hp 300000 with BossMaxHp 500000 starts the boss at 60 percent,
        // so boss info must already be cached.
        ActorBase actorBase = CoreEntry.gGameMgr.GetBossActorBase();
        if (actorBase != null)
        {
            actorBase.curHp = (int)mDataBossInfo.hp;
            actorBase.CardAttr.MaxHP = (int)BossMaxHp;
        }
    }

    private void OnGuildBossAward(RENNOTIA.GameEvent mge, RENNOTIA.EventParameter param)
    {
        MsgData_sGBBossAward mData = param.msgParameter as RENNOTIA.MsgData_sGBBossAward;
        if (mData.errcode != 0)
        {
            return;
        }
    }
    private void OnGuildBossAwardInfo(RENNOTIA.GameEvent mge, RENNOTIA.EventParameter param)
    {
        mGuildBossAwardInfo = param.msgParameter as RENNOTIA.MsgData_sGBBossAwardInfo;
    }
    private void OnGuildBossAwardGuwu(RENNOTIA.GameEvent mge, RENNOTIA.EventParameter param)
    {
        // On success it asks the server for fresh boss info and shows a tip. The guwu write that
        // follows also needs mDataBossInfo to be non-null.
        MsgData_sGBGuwu mData = param.msgParameter as RENNOTIA.MsgData_sGBGuwu;
        if(mData.errcode == 0)
        {
            NetLogicGame.Instance.sendGetGuildBossInfo();
            Tips.SetTipsText("鼓舞成功!","OnGuildBossAwardGuwu");
        }
        mDataBossInfo.guwu = 1;
    }
    #region
    /// <summary>
    /// 获得军团BOSS表和等级表联结读出的数据
    /// </summary>
    public List<Configs.GuildLevel> GetGuildBossIDAndLevel()
    {
        // Walks the GuildLevel table in stored order and keeps the first row seen for each bossId.
        // For example, rows with (level 1, boss 10), (level 2, boss 10) and (level 3, boss 11)
        // keep the level 1 and level 3 rows.
        CsvTable csvTable = CsvMgr.Instance.getTable("GuildLevel");
        List<Configs.GuildLevel> newGLList = new List<Configs.GuildLevel>();

        for (int i = 0; i < csvTable.mList.Count; i++)
        {
            Configs.GuildLevel gl = csvTable.mList[i] as Configs.GuildLevel;
            if (newGLList.Find(aa => aa.bossId == gl.bossId) == null)
            {
                newGLList.Add(gl);
            }
        }
        return newGLList;
    }

    /// <summary>
    /// 军团BOSS开启时间
    /// </summary>
    /// <returns></returns>
    public Configs.Activity GetGuildBossOpenTime()
    {
        return Configs.CsvLoader.GetRecordActivity(19);
    }

    /// <summary>
    /// 鼓舞返回BUFFID
    /// </summary>
    public List<int> GetInspireBuffID()
    {
        List<int> dataList = new List<int>();
        // Returns null, not an empty list, when no boss info exists, so callers must handle both.
        if (mDataBossInfo == null)
        {
            return null;
        }
        for (int i = 0; i < mDataBossInfo.items.Count; ++i)
        {
            MsgData_sGuildBossAwardInfo item = mDataBossInfo.items[i];
            // Items whose viplevel has no VIPEffect row are skipped.
            Configs.VIPEffect vipItem = Configs.CsvLoader.GetRecordVIPEffect(item.viplevel);
            if (vipItem == null)
            {
                continue;
            }
            // Adds the row's param1_10 once per count, and adds nothing if it is 0. For example,
            // count 2 with param1_10 700 adds 700 twice.
            for (int j = 0; j < item.count; ++j)
            {
                if (vipItem.param1_10 == 0)
                {
                    break;
                }
                dataList.Add(vipItem.param1_10);
            }
        }
        return dataList;
    }

    /// <summary>
    /// Buff数量
    /// </summary>
    /// <returns></returns>
    public int GetInspireBuffCount()
    {
        return 1;
    }

    /// <summary>
    /// 是否可以领取奖励
    /// </summary>
    public bool CanAward()
    {
        if (mGuildBossAwardInfo == null)
        {
            return false;
        }
        if (mGuildBossAwardInfo.MyAward == 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 是否已经获取军团BOSS奖励
    /// </summary>
    /// <returns></returns>
    public bool ISGetAward()
    {
        if (mGuildBossAwardInfo == null)
        {
            return false;
        }
        if (mGuildBossAwardInfo.MyAward == 1)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 军团Boss血条计算
    /// </summary>
    /// <returns></returns>
    public float GetNewBossSliderValue()
    {
        // Returns 1, a full bar, before boss info arrives. Otherwise it returns (hp minus local
        // damage) / BossMaxHp, without clamping. For example, hp 400000, damage 100000 and max
        // 500000 give 0.6.
        if (mDataBossInfo == null)
            return 1;
        float p = (mDataBossInfo.hp - DamageInt.Get()) / (float)BossMaxHp;
        return p;
    }
    /// <summary>
    /// 军团Boss血量
    /// </summary>
    /// <returns></returns>
    public string GetBossSliderDistanceValue()
    {
        // Damage as a percentage of max HP with two decimals. For example, 12345 of 500000 shows
        // "2.47%".
        float p = DamageInt.Get() / (float)BossMaxHp;
        p *= 100;
        // NaN appears only when both damage and BossMaxHp are 0, for instance with a level row
        // whose bossHP is 0. It is shown as 0.00%.
        if (float.IsNaN(p))
        {
            p = 0;
        }
        return string.Format("{0}%", p.ToString("0.00"));
    }
    /// <summary>
    /// Requires the player level to be at least UIConfig.LVL_JunTun, guild info to be cached, and
    /// boss info to be cached with state 1. Any missing piece returns false.
    /// </summary>
    public bool CanChangelleBoss()
    {
        if (UIConfig.LVL_JunTun > MainRole.Instance.level)
        {
            return false;
        }
        if (GuildInfo==null)
        {
            return false;
        }
        if (mDataBossInfo == null)
        {
            return false;
        }
        return mDataBossInfo.state == 1;
    }

    /// <summary>
    /// 今日尚未捐献时是否显示军团供奉提示  bool true 显示 false 不显示
    /// </summary>
    /// <returns></returns>
    public bool GetGongFengSpriteHint()
    {
        // Uses the same level gate as CanChangelleBoss. Returns true only when guild info exists
        // and donatecount is still 0.
        if (UIConfig.LVL_JunTun > MainRole.Instance.level)
        {
            return false;
        }
        bool issType = false;
        if (GuildDataMgr.Instance.GuildInfo != null)
        {
            if (GuildDataMgr.Instance.GuildInfo.donatecount == 0)
            {
                issType = true;
            }
        }
        return issType;
    }
    #endregion

    /// <summary>
    /// Maps skill group to level to config row. Built once, on the first call to either
    /// GetSkillDesc or GetGuildSkillDict, which contain identical build loops that must stay in
    /// step. The first row for each group and level pair wins, and later duplicates are ignored.
    /// </summary>
    private Dictionary<int, Dictionary<int, Configs.juntuanskill>> m_GuildSkillDict;
    public Configs.juntuanskill GetSkillDesc(int id, int level) {
        if (m_GuildSkillDict == null) {
            m_GuildSkillDict = new Dictionary<int, Dictionary<int, Configs.juntuanskill>>();
            CsvTable table = CsvMgr.Instance.loadFile("juntuanskill");
            for (int i = 0; i < table.Count; i++) {
                Configs.juntuanskill item = table.mList[i] as Configs.juntuanskill;
                if (!m_GuildSkillDict.ContainsKey(item.group)) {
                    m_GuildSkillDict.Add(item.group, new Dictionary<int, Configs.juntuanskill>());
                }
                if (!m_GuildSkillDict[item.group].ContainsKey(item.level)) {
                    m_GuildSkillDict[item.group].Add(item.level, item);
                }
            }
        }
        // Returns null for an unknown group or an unknown level within a known group. For example,
        // GetSkillDesc(3, 5) returns the group 3, level 5 row if the table has one.
        if (!m_GuildSkillDict.ContainsKey(id)) {
            return null;
        }
        if (!m_GuildSkillDict[id].ContainsKey(level)) {
            return null;
        }
        return m_GuildSkillDict[id][level];
    }

    public Dictionary<int, Dictionary<int, Configs.juntuanskill>> GetGuildSkillDict() {
        if (m_GuildSkillDict == null) {
            m_GuildSkillDict = new Dictionary<int, Dictionary<int, Configs.juntuanskill>>();
            CsvTable table = CsvMgr.Instance.loadFile("juntuanskill");
            for (int i = 0; i < table.Count; i++) {
                Configs.juntuanskill item = table.mList[i] as Configs.juntuanskill;
                if (!m_GuildSkillDict.ContainsKey(item.group)) {
                    m_GuildSkillDict.Add(item.group, new Dictionary<int, Configs.juntuanskill>());
                }
                if (!m_GuildSkillDict[item.group].ContainsKey(item.level)) {
                    m_GuildSkillDict[item.group].Add(item.level, item);
                }
            }
        }
        // Returns the cached dictionary itself, so any change a caller makes is also seen by
        // GetSkillDesc.
        return m_GuildSkillDict;
    }

    /// <summary>
    /// Position values of memberinfo.pos and GuildInfo.mypos.
    /// </summary>
    public enum Guild_Pos
    {
        /// <summary>
        /// On_GUILD_LEADERCHANGE stores these values as bytes in pos: 2 for the new leader and 0
        /// for the old one.
        /// </summary>
        guild_general = 0,//军团成员
        Guild_vicemast = 1,//军团副团长
        Guild_mast = 2,//军团团长
    }

}
