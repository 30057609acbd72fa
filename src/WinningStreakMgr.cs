/*
 * Keeps the latest PVP state and streak messages from the server, plus win flags for several
 * modes, in one lazily created instance. RegisterNetMsg subscribes the handlers to the event
 * manager and has to be called before the messages arrive. Result handlers set a win flag when the
 * message reports a win. Data handlers store the last message, and the Get methods read its
 * victory or score field, returning 0 while nothing has been stored. Entering a scene whose mapid
 * is above 1 requests the PVP score rank info, and the reply is stored by onRETPVPSCORERANKINFO.
 */
using System;
using Configs;
using RENNOTIA;

//连胜记录管理器
public class WinningStreakMgr
{
    private static WinningStreakMgr s_Instance;

    /// <summary>
    /// The four win flags start false. Nothing in this class sets them back to false; only the
    /// handlers set them to true, and the public setters are open to other code.
    /// </summary>
    private bool m_GongChengWin = false;
    private bool m_GontCheng1v1MobaWin = false;
    private bool m_AreanWin = false;
    private bool m_FightWin = false;
    public MsgData_sZhanchangData m_ZhangChang = null;
    public MsgData_sRealTimePK1v1Data m_moba1v1Data = null;
    public MsgData_sSkyLadderBattleState m_ArenaState = null;
    public MsgData_sRealTimePK1v1Data m_RealTimePk1v1Data = null;
    public MsgData_sRetPvpScoreRankInfo m_pvpRankInfo = null;

    /// <summary>
    /// Creates the instance on first access with no locking.
    /// </summary>
    public static WinningStreakMgr Instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = new WinningStreakMgr();
            }
            return s_Instance;
        }

    }

    public bool GongChengWin
    {
        get
        {
            return m_GongChengWin;
        }
        set
        {
            m_GongChengWin = value;
        }
    }

    public bool GontCheng1v1MobaWin
    {
        get
        {
            return m_GontCheng1v1MobaWin;
        }
        set
        {
            m_GontCheng1v1MobaWin = value;
        }
    }

    public bool AreanWin
    {
        get
        {
            return m_AreanWin;
        }
        set
        {
            m_AreanWin = value;
        }
    }

    public bool FightWin
    {
        get
        {
            return m_FightWin;
        }
        set
        {
            m_FightWin = value;
        }
    }

    public void RegisterNetMsg()
    {
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_SKYLADDER_STATE, onGetArenaState);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_ZHANCHANG_DATA, onZhangChangData);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_1V1_Moba_DATA, onGet1V1MobaData);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_1V1_DATA, onGet1V1Data);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_FUBEN_SYNRESULT, OnServerPushItemData);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_1V1_FINISH, On1v1Finish);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_1V1_Moba_FINISH, On1v1MobaFinish);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_SKYLADDER_RESULT, onChallengeOver);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_FUBEN_ON_ENTER_SCENE, GE_MSG_FUBEN_ON_ENTER_SCENE);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_RETPVPSCORERANKINFO, onRETPVPSCORERANKINFO);
    }

    private void GE_MSG_FUBEN_ON_ENTER_SCENE(GameEvent ge, EventParameter parameter)
    {
        MsgData_sEnterScene msgData = parameter.msgParameter as MsgData_sEnterScene;
        if (msgData == null)
        {
            return;
        }
        // Only map ids above 1 trigger the request. The reply arrives as
        // GE_MSG_RETPVPSCORERANKINFO.
        if (msgData.mapid > 1)
        {
            NetLogicGame.Instance.SendReqPvpScoreRankInfo();
        }
    }

    //获取副本挑战结果（攻城战）
    public void OnServerPushItemData(GameEvent ge, EventParameter parameter)
    {
        if (parameter == null)
        {
            return;
        }

        MsgData_sSynFuBenResultAndLevelChange msgData = parameter.msgParameter as MsgData_sSynFuBenResultAndLevelChange;
        if (msgData == null)
        {
            return;
        }

        if (msgData.award == null)
        {
            return;
        }

        // The mode is decided by the player's current map at the time the result arrives, not by
        // anything in the message.
        MapDesc mapDesc = CsvLoader.GetRecordMapDesc(MainRole.Instance.mapid);

        // Marks a siege win only on a siege map with an award grade above 0.
        if (mapDesc.functionSystem == GAME_SECNE_TYPE.GAME_SECNE_SIEGEWARFARE && msgData.award.grade > 0)
        {
            Instance.GongChengWin = true;
        }
    }

    //获取实时PVP1V1结果
    public void On1v1Finish(GameEvent ge, EventParameter parameter)
    {
        if (parameter == null)
        {
            return;
        }

        MsgData_sRealTimePK1v1Finish msgData = parameter.msgParameter as MsgData_sRealTimePK1v1Finish;
        if (msgData == null)
        {
            return;
        }

        if (msgData.iswin == (byte)EQUIPFORGEFIGHTRESULT.EQUIPFORGEFIGHTRESULT_WIN)
        {
            Instance.FightWin = true;
        }
    }

    //获取实时PVP1V1:MOBA结果
    public void On1v1MobaFinish(GameEvent ge, EventParameter parameter)
    {
        if (parameter == null)
        {
            return;
        }

        MsgData_sRealTimePK1v1Finish msgData = parameter.msgParameter as MsgData_sRealTimePK1v1Finish;

        // No null check on the cast here, unlike On1v1Finish.
        if (msgData.iswin == (byte)EQUIPFORGEFIGHTRESULT.EQUIPFORGEFIGHTRESULT_WIN)
        {
            Instance.GontCheng1v1MobaWin = true;
        }
    }

    //获取天梯挑战结束并退出的结果
    public static void onChallengeOver(GameEvent ge, EventParameter parameter)
    {
        if (parameter == null)
        {
            return;
        }

        MsgData_sSkyLadderResult msgData = parameter.msgParameter as MsgData_sSkyLadderResult;
        if (msgData.iswin == (byte)EQUIPFORGEFIGHTRESULT.EQUIPFORGEFIGHTRESULT_WIN)
        {
            Instance.AreanWin = true;
        }

    }

    //获得战场的最高连胜记录。
    #region 战场相关
    public void onZhangChangData(GameEvent ge, EventParameter parameter)
    {
        // Stored with an as-cast, so a message of any other type stores null and makes
        // GetZhangChangVectoryCount return 0.
        m_ZhangChang = parameter.msgParameter as MsgData_sZhanchangData;
    }

    private void onGet1V1MobaData(GameEvent ge, EventParameter parameter)
    {
        if (parameter == null)
        {
            return;
        }

        // Unlike the other data handlers, a null payload leaves the last stored moba data in
        // place.
        if (parameter.msgParameter == null)
        {
            return;
        }

        m_moba1v1Data = parameter.msgParameter as MsgData_sRealTimePK1v1Data;
    }

    /// <summary>
    /// Once the moba win flag is set, the moba 1v1 streak is read instead of the battlefield
    /// streak. Either way, a missing message gives 0.
    /// </summary>
    public int GetZhangChangVectoryCount()
    {
        if (GontCheng1v1MobaWin)
        {
            if (m_moba1v1Data == null)
            {
                return 0;
            }

            return (int)m_moba1v1Data.victory;
        }
        else
        {
            if (m_ZhangChang == null)
            {
                return 0;
            }

            return (int)m_ZhangChang.victory;
        }
    }
    #endregion

    //获得竞技场的最高连胜记录。
    #region 竞技场
    public void onGetArenaState(GameEvent ge, EventParameter parameter)
    {
        m_ArenaState = parameter.msgParameter as MsgData_sSkyLadderBattleState;
    }

    public int GetArenaVectoryCount()
    {
        if (m_ArenaState == null)
        {
            return 0;
        }

        return m_ArenaState.victory;
    }
    #endregion

    //获得Pvp1v1的最高连胜记录。
    #region Pvp1v1
    private void onGet1V1Data(GameEvent ge, EventParameter parameter)
    {
        m_RealTimePk1v1Data = parameter.msgParameter as MsgData_sRealTimePK1v1Data;
    }

    public int GetRealTimePk1v1VectoryCount()
    {
        if (m_RealTimePk1v1Data == null)
        {
            return 0;
        }

        return (int)m_RealTimePk1v1Data.victory;
    }
    #endregion

    #region

    public void onRETPVPSCORERANKINFO(GameEvent ge, EventParameter parameter)
    {
        m_pvpRankInfo = parameter.msgParameter as MsgData_sRetPvpScoreRankInfo;
    }
    /// <summary>
    /// Returns the score field of the last rank info reply, or 0 before one has arrived.
    /// </summary>
    public UInt32 OnGetPvpScoreRankInfo()
    {
        if (m_pvpRankInfo == null)
        {
            return 0;
        }

        return m_pvpRankInfo.score;
    }
    #endregion
}
