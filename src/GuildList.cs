/*
 * Holds one page of guild list entries and orders them for display. Each entry is copied from a
 * received MsgData_stGuildItem into a subclass with an extra ApplyStatus field. Both sort orders
 * put guilds that GuildDataMgr reports as applied to ahead of the rest. Each group is then ordered
 * by a descending key: level or creation time.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using RENNOTIA;

public class MsgData_stGuildItemEx : MsgData_stGuildItem
{
    /// <summary>
    /// Stays -1 until set elsewhere; the copy constructor does not touch it.
    /// </summary>
    public int ApplyStatus = -1;

    public MsgData_stGuildItemEx(MsgData_stGuildItem item)
    {
        guildid = item.guildid;
        rank = item.rank;
        level = item.level;
        boom = item.boom;
        member = item.member;
        guildname = item.guildname;
        leadername = item.leadername;
        createtime = item.createtime;
        joinpower = item.joinpower;
        joinlevel = item.joinlevel;
    }
}

public class GuildList
{
    public int total;
    public byte count;
    public int maxCount = 100;
    public System.UInt16 page = 1;

    public List<MsgData_stGuildItemEx> items = new List<MsgData_stGuildItemEx>();

    public void SortByLevel()
    {
        items.Sort(sortLevel);
    }

    public void SortByTime()
    {
        items.Sort(sortTime);
    }

    public static int sortLevel(MsgData_stGuildItemEx a, MsgData_stGuildItemEx b)
    {
        bool alive = GuildDataMgr.Instance.InAppliyList(a.guildid);
        int alevel = a.level;
        bool blive = GuildDataMgr.Instance.InAppliyList(b.guildid);
        int blevel = b.level;

        // Application status outranks level: an applied guild at level 1 sorts before an unapplied
        // one at level 5.
        if (alive && !blive)
            return -1;
        if (!alive && blive )
            return 1;

        // Higher level comes first; equal levels return 0, and List.Sort does not keep their
        // original order.
        if (alevel > blevel)
        {
            return -1;
        }
        else if (alevel < blevel)
        {
            return 1;
        }
        else
            return 0;
    }

    public static int sortTime(MsgData_stGuildItemEx a, MsgData_stGuildItemEx b)
    {
        bool alive = GuildDataMgr.Instance.InAppliyList(a.guildid);
        uint atime = a.createtime;
        bool blive = GuildDataMgr.Instance.InAppliyList(b.guildid);
        uint btime = b.createtime;

        if (alive && !blive)
            return -1;

        if (!alive && blive)
            return 1;

        // Larger createtime values sort first within each group.
        if (atime > btime)
        {
            return -1;
        }
        else if (atime < btime)
        {
            return 1;
        }
        else
            return 0;
    }
}
