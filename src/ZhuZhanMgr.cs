/*
 * Lazily created singleton that owns the ZhuZhanData store. init registers its event listeners
 * once, guarded by bInit, and the list event refills the store from the server. ClearData swaps in
 * a new empty store, so a reference kept from before still points at the old one.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using RENNOTIA;

public class ZhuZhanMgr
{
    private static ZhuZhanMgr m_instance;

    public static ZhuZhanMgr Instance
    {
        get
		{
            if(m_instance ==null)
            {
                m_instance = new ZhuZhanMgr();
            }
			return m_instance;
        }
    }
    bool bInit = false;
    public ZhuZhanData localZhuZhanData = new ZhuZhanData();

    public void ClearData()
    {
        localZhuZhanData = new ZhuZhanData();
    }
    public void init()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_SKILL_JOIN_ATK_LIST, On_GE_SKILL_JOIN_ATK_LIST);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_MAINROLE_PROPERTY_HEROPOINTS, On_GE_MSG_MAINROLE_PROPERTY_HEROPOINTS);
    }
    

    void On_GE_SKILL_JOIN_ATK_LIST(GameEvent ge, EventParameter para)
    {
        MsgData_sRetSkillJoinAtkList p = para.msgParameter as MsgData_sRetSkillJoinAtkList;
        localZhuZhanData.initData(p);
    }

    void On_GE_MSG_MAINROLE_PROPERTY_HEROPOINTS(GameEvent ge, EventParameter para)
    {
    }



    /// <summary>
    /// Updates the activated star count only when the reply's result is 0.
    /// </summary>
    public void On_GE_SKILL_JOIN_ATK_ACTIEVE(GameEvent ge, EventParameter para)
    {
        MsgData_sRetSkillJAAchieve data = para.msgParameter as MsgData_sRetSkillJAAchieve;
        if (data.result != 0)
        {
            return;
        }
        localZhuZhanData.CurActiveStar = data.starnum;
    }

    /// <summary>
    /// Coroutine that waits half a second before showing the hero point tip.
    /// </summary>
    IEnumerator showHeroPointTips(int point)
    {
        yield return new WaitForSeconds(0.5f);
        Tips.SetTipsText("获得英雄点:" + point, "showHeroPointTips");
    }


}
