/*
 * Keeps the client-side state for the jewel guessing game in a lazily created singleton. Once
 * RegisterNetMsg has been called, each stone-NPC network event overwrites the current NPC id and
 * the guess count. UI code reads them to decide which opponents are passed, which NPC to use and
 * whether to show a hint.
 */
using RENNOTIA;
using UnityEngine;

/// <summary>
/// guessmgr.
/// 宝石猜拳的数据管理
/// </summary>
public class JewelGuessMgr 
{
    private static JewelGuessMgr sInstance;

    //已经猜拳的次数
    private int m_guesscount;

    /// <summary>
    /// Starts at 1 and is replaced by each stone-NPC message.
    /// </summary>
    private int m_npcid = 1;

    public static JewelGuessMgr Instance
    {
       get 
       {
           // The instance is created on first access.
           if (null == sInstance)
           {
               sInstance = new JewelGuessMgr();
           }
           return sInstance; 
       }
    }

    public int GuessCount
    {
        get { return m_guesscount; }
        set { m_guesscount = value; }
    }
    
    //注册相关的网络消息
    public void RegisterNetMsg()
    {
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_BAG_STONE_GUESS_NPC, onStoneNPC);
        
    }
    public void onStoneNPC(GameEvent ge, EventParameter param)
    {
        MsgData_sStoneNPC rep = param.msgParameter as MsgData_sStoneNPC;
        m_npcid = rep.npcid;
        m_guesscount = rep.num;
    }

    public bool IsThreatNpc(int pos)
    {
        // Positions below the current NPC id return true; with an id of 3, positions 1 and 2 do.
        return m_npcid > pos;
    }

    public int GetThreadNpc()
    {
        // Any id outside 1 to 4 is reset to 1 and stored, so later calls also see 1.
        if (m_npcid < 1 || m_npcid > 4)
        {
            m_npcid = 1;
        }
        return m_npcid;
    }

    /// <summary>
    /// 宝石猜拳的红点提示
    /// </summary>
    public bool IsHintMainUI()
    {
        // The hint is shown while at least one guess count remains.
        return GuessCount > 0;
    }

}
