/*
 * Lazily created singleton that tallies treasure monsters during a run and holds the award reply
 * for the result screen. RegistStaticEvent must run first: it subscribes to EU_TREASURE_INFO,
 * loads the treasure config for the current map and resets the tallies. Each event adds to a
 * per-monster count and a gold total and forwards UI_TREASURE_INFO. OnTreasureResult stores the
 * first award and opens the TreasureResult UI, which reads the counts and score back through
 * GetTreasureCount and GetScore.
 */
using System;
using System.Collections.Generic;

using Configs;
using RENNOTIA;

public class TreasureUIMgr
{
    static TreasureUIMgr _instance;

    public static TreasureUIMgr Instance
    {
        get 
        {
            if (_instance == null) _instance = new TreasureUIMgr();
            return _instance;
        }
    }

	private Dictionary<int, int> m_TreasureStaticData = new Dictionary<int, int>();
    private treasure m_TreasureCfg;
    private int m_TotalGold;
    private MsgData_sGetBaoXiangAward m_AwardData;
	
    private TreasureUIMgr()
    {
        m_TreasureStaticData.Clear();
    }

    public void RegistStaticEvent()
    {
        EventToUI.RegisterEvent("EU_TREASURE_INFO", OnStaticEvent);

        m_TreasureCfg = CsvLoader.GetRecordtreasure(CoreEntry.gGameMgr.CurMapDesc.iD);

        m_TreasureStaticData.Clear();
        AwardData = null;
        m_TotalGold = 0;
    }

    /// <summary>
    /// Only the gold total is reset here; the monster counts and the award data stay until the next
    /// RegistStaticEvent.
    /// </summary>
    public void UnRegistStaticEvent()
    {
        EventToUI.UnRegisterEvent("EU_TREASURE_INFO", OnStaticEvent);

        m_TotalGold = 0;
    }

    // 统计怪物信息
    void OnStaticEvent()
    {
        if (EventToUI.sEvent.CompareTo("EU_TREASURE_INFO") == 0)
        {
            int monsterId = (int)EventToUI.GetArg(RENNOTIA.UIEventArg.Arg1);
            int monsterCount = (int)EventToUI.GetArg(RENNOTIA.UIEventArg.Arg2);

            // Counts accumulate per monster id: (501, 2) followed by (501, 3) leaves 5.
            if (m_TreasureStaticData.ContainsKey(monsterId))
            {
                m_TreasureStaticData[monsterId] += monsterCount;
            }
            else
            {
                m_TreasureStaticData.Add(monsterId, monsterCount);
            }

            CreatureDesc creature = CsvLoader.GetRecordCreatureDesc(monsterId);
            if (creature != null)
            {
                // Gold grows by the creature's nvalue once per event, not once per counted
                // monster.
                m_TotalGold += creature.nvalue;
            }

            EventToUI.SendEvent("UI_TREASURE_INFO");
        }
    }

    public int GetTreasureCount(int treaureType = 0)    //0-大宝库, 1-小宝库
    {
        // Reads m_TreasureCfg, so RegistStaticEvent must have loaded it first. Index 0 or 1 picks
        // a boxid, and an id that was never reported gives 0.
        if(m_TreasureStaticData.ContainsKey(m_TreasureCfg.boxid[treaureType]))
        {
            return m_TreasureStaticData[m_TreasureCfg.boxid[treaureType]];
        }

        return 0;
    }

    public int TotalGold
    {
        get { return m_TotalGold; }
    }

    public MsgData_sGetBaoXiangAward AwardData
    {
        get { return m_AwardData; }
        set{m_AwardData = value;}
    }

    public int GetScore()
    {
        if (AwardData == null) return 0;

        // Scans the first ncnt items and returns the count of the first one with item id 1.
        // Returns 0 when there is no such item or no award yet.
        for (int i = 0; i < AwardData.ncnt; i++)
        {
            if (AwardData.items[i].itemid == 1 /*积分*/)
            {
                return AwardData.items[i].itemcnt;
            }
        }
        return 0;
    }

    public void OnTreasureResult(MsgData_sGetBaoXiangAward data)
    {
        // Only the first award after RegistStaticEvent is kept, so later replies don't reopen the
        // result UI.
        if (AwardData != null) return;

        AwardData = data;

        FrameManager.FM.LoadUIWithName("Treasure/TreasureResult", FRAMESTRATA_T.FS_DIALOG, true, false);
        FrameManager.FM.ShowUIByName("Treasure/TreasureResult");
        FrameManager.FM.HideAllUIExceptFrame("Treasure/TreasureResult");

        Dictionary<string, string> dicActorInfo = new Dictionary<string, string>();
        dicActorInfo["actorId"] = MainRole.Instance.actorid.ToString();
        dicActorInfo["actorName"] = MainRole.Instance.name;
        dicActorInfo["类型"] = "金币通关";
        DataAnalyser.instance.OnEvent("英雄试炼", dicActorInfo);
    }
}
