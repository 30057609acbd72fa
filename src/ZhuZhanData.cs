/*
 * Holds the client copy of skill progress and turns it into attribute bonuses. The copy covers the
 * owned skills with their level and star, the skill in use and the activated star count.
 * findAtkStar reads star rows from the SkillJoinAtkStar CSV table by linear scan. AddAttrToCard
 * adds every reached star row, plus one star-achievement row, to a PlayerAttr. initData fills the
 * store from the server list, and other code changes records returned by getSkillData in place.
 */
using UnityEngine;
using System.Collections.Generic;

using RENNOTIA;
using Configs;


public class ZhuZhanData
{
    public int curskillid;
    /// <summary>
    /// Activated star total. AddAttrToCard and the milestone items compare it against star
    /// thresholds; it is set from the server list or the achievement reply.
    /// </summary>
    int curActiveStar;

    public int CurActiveStar
    {
        get
        {
            return curActiveStar;
        }
        set
        {
            curActiveStar = value;
        }

    }

    public ushort count;
    public List<MsgData_stSkillJoinAtkInfo> skillList = new List<MsgData_stSkillJoinAtkInfo>();

    /// <summary>
    /// The message's items list becomes this store's list; its entries are not copied.
    /// </summary>
    public void initData( MsgData_sRetSkillJoinAtkList data)
    {
        curskillid = data.curskillid;
        curActiveStar = data.curstar;
        count = data.count;
        skillList = data.items;
    }
    /// <summary>
    /// A newly added skill starts at level 1, star 0. An ID already present gets a second entry,
    /// and getSkillData returns the first one.
    /// </summary>
    public void AddActiveSkill(int skillID)
    {
        MsgData_stSkillJoinAtkInfo skillItem = new MsgData_stSkillJoinAtkInfo();
        skillItem.skillid = skillID;
        skillItem.level = 1;
        skillItem.star = 0;
        skillList.Add(skillItem);
        
    }
    public void SetCurUsedSkill(int skillID)
    {
        curskillid = skillID;
    }
    /// <summary>
    /// Linear search that returns the first matching record, or null when the skill is not owned.
    /// </summary>
    public MsgData_stSkillJoinAtkInfo getSkillData(int skillID)
    {
        foreach (MsgData_stSkillJoinAtkInfo data in skillList)
        {
            if (skillID == data.skillid)
            {
                return data;
            }
        }
        return null;
    }
    /// <summary>
    /// Each level counts seven stars, so level 3 star 2 adds (3 - 1) * 7 + 2 = 16.
    /// </summary>
    public int getStarCount()
    {
        int starCount = 0;
        foreach (MsgData_stSkillJoinAtkInfo data in skillList)
        {
            starCount += (data.level-1)*7+data.star;
        }
        return starCount;
    }
    /// <summary>
    /// Scans the whole table on every call and returns the first row matching all three keys, or
    /// null.
    /// </summary>
    public SkillJoinAtkStar findAtkStar(int skillID, int level, int star)
    {
        CsvTable tbl = CsvMgr.Instance.getTable( "SkillJoinAtkStar");
        for (int i = 0; i < tbl.mList.Count; i++)
        {
            SkillJoinAtkStar rd = (SkillJoinAtkStar)tbl.mList[i];
            if (skillID == rd.skillID && level == rd.level && star == rd.star)
            {
                return rd;
            }
        }
        return null;
    }

    /// <summary>
    /// Adds star bonuses cumulatively: every row of an owned skill at a lower level, or at the same
    /// level with a star up to the owned one, is added. For example level 2 star 3 adds all level-1
    /// rows and level-2 rows with star 0 to 3.
    /// </summary>
    public void AddAttrToCard(PlayerAttr first)
    {
        foreach (MsgData_stSkillJoinAtkInfo data in skillList)
        {
            CsvTable tbl = CsvMgr.Instance.getTable( "SkillJoinAtkStar");
            for (int i = 0; i < tbl.mList.Count; i++)
            {
                SkillJoinAtkStar rd = (SkillJoinAtkStar)tbl.mList[i];
                if (data.skillid == rd.skillID)
                {
                    if (rd.level < data.level)
                    {
                        AddToPlaerAttrSkillJoinAtkStar(first, rd);
                    }
                    else if (rd.level == data.level && rd.star <= data.star)
                    {
                        AddToPlaerAttrSkillJoinAtkStar(first, rd);
                    }
                }
            }
        }


        CsvTable tblSkillStarAchieve = CsvMgr.Instance.getTable( "SkillStarAchieve");

        int length = getStarCount();
        int lastIndex = -1;
        // Picks the last row in table order whose star threshold is reached. With thresholds 10,
        // 20 and 30 and 25 active stars, only the 20 row is added, not the rows below it.
        for (int i = 0; i < tblSkillStarAchieve.mList.Count; i++)
        {
            SkillStarAchieve rdTemp = (SkillStarAchieve)tblSkillStarAchieve.mList[i];

            if (this.CurActiveStar >= rdTemp.star)
            {
                lastIndex = i;
            }
        }

        // If no threshold is reached, lastIndex stays at -1 and no achievement bonus is added.
        if (lastIndex >= 0)
        {
            SkillStarAchieve rd = (SkillStarAchieve)tblSkillStarAchieve.mList[lastIndex];
            AddToPlaerAttr(first, rd);
        }

    }


    /// <summary>
    /// Adds each field of an achievement row onto the attribute totals; the method below sums the
    /// same fields for star rows.
    /// </summary>
    public static void AddToPlaerAttr(PlayerAttr first, SkillStarAchieve scecond)
    {
        first.MaxHP += scecond.maxHP;
        first.m_MaxHpPercent += scecond.maxHpPercent;
        first.PAtk += scecond.pAtk;
        first.m_PAtkPercent += scecond.pAtkPercent;
        first.PDef += scecond.pDef;
        first.m_PDefPercent += scecond.pDefPercent;
        first.MAtk += scecond.mAtk;
        first.m_MaTkPercent += scecond.maTkPercent;
        first.MDef += scecond.mDef;
        first.m_MDefPercent += scecond.mDefPercent;
        first.Speed += scecond.speed;
        first.SpeedPercent += scecond.speedPercent;
        first.CRIRate += scecond.cRIRate;
        first.FreeCRIRate += scecond.freeCRIRate;
        first.CRIDmgRate += scecond.cRIDmgRate;
        first.DmgRatePercent += scecond.dmgRatePercent;
        first.DmgResistRatePercent += scecond.dmgResistRatePercent;
        first.AtkSpeed += scecond.atkSpeed;
        first.AtkSpeedPercent += scecond.atkSpeedPercent;
        first.SuckPercent += scecond.suckPercent;
        first.PBouncePercent += scecond.pBouncePercent;
        first.MBouncePercent += scecond.mBouncePercent;
        first.Heal += scecond.heal;
        first.Hit += scecond.hit;
        first.Evade += scecond.evade;
        first.EvadeRecover += scecond.evadeRecover;
        first.Ignore += scecond.ignore;
    }

    public void AddToPlaerAttrSkillJoinAtkStar(PlayerAttr first, SkillJoinAtkStar scecond)
    {
        first.MaxHP += scecond.maxHP;
        first.m_MaxHpPercent += scecond.maxHpPercent;
        first.PAtk += scecond.pAtk;
        first.m_PAtkPercent += scecond.pAtkPercent;
        first.PDef += scecond.pDef;
        first.m_PDefPercent += scecond.pDefPercent;
        first.MAtk += scecond.mAtk;
        first.m_MaTkPercent += scecond.maTkPercent;
        first.MDef += scecond.mDef;
        first.m_MDefPercent += scecond.mDefPercent;
        first.Speed += scecond.speed;
        first.SpeedPercent += scecond.speedPercent;
        first.CRIRate += scecond.cRIRate;
        first.FreeCRIRate += scecond.freeCRIRate;
        first.CRIDmgRate += scecond.cRIDmgRate;
        first.DmgRatePercent += scecond.dmgRatePercent;
        first.DmgResistRatePercent += scecond.dmgResistRatePercent;
        first.AtkSpeed += scecond.atkSpeed;
        first.AtkSpeedPercent += scecond.atkSpeedPercent;
        first.SuckPercent += scecond.suckPercent;
        first.PBouncePercent += scecond.pBouncePercent;
        first.MBouncePercent += scecond.mBouncePercent;
        first.Heal += scecond.heal;
        first.Hit += scecond.hit;
        first.Evade += scecond.evade;
        first.EvadeRecover += scecond.evadeRecover;
        first.Ignore += scecond.ignore;
    }

}
