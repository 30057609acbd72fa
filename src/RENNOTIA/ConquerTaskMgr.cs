/*
 * Tracks one map run of the conquer mode and turns it into a score and team report for the server.
 * SetMapData loads the map's two time limits from config, the time-finish event stores the elapsed
 * time, and blood-change UI events copy team members' current HP into ConquerMgr's shared HP
 * table. OnConquerFinished then scores the run from those values and sends both the score and the
 * HP list. RegisterMsg must run before play so the time and HP updates arrive in time.
 */
using System.Collections.Generic;

namespace RENNOTIA
{
    public class ConquerTaskMgr
    {
        private static ConquerTaskMgr _instance;
        public static ConquerTaskMgr Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ConquerTaskMgr();
                }
                return _instance;
            }

        }

        private int m_CostTime;
        private int m_Score;
        public int Score { get { return m_Score; } }
        private int m_TimeScore;
        public int TimeScore { get { return m_TimeScore; } }
        private int m_ConquerID;
        public int ConquerID { get { return m_ConquerID; } }
        private int m_MapID;
        private int m_MapIndex;
        public int MapIndex { get { return m_MapIndex; } }
        private int m_WinTime;
        public int WinTime { get { return m_WinTime; } }
        private int m_FullTime;
        //消息注册
        public void RegisterMsg()
        {
            //! 注册地图满足时间条件的消息
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_FBMAP_FINISH_TIME, OnTimeFinished);
            //! 注册血量变化的消息通知UI
            EventToUI.RegisterEvent("EU_SETPLAYERBLOODVALUE", OnEventBloodChange);
        }
        //! 取消消息注册
        public void UnRegisterMsg()
        {
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_FBMAP_FINISH_TIME, OnTimeFinished);
            EventToUI.UnRegisterEvent("EU_SETPLAYERBLOODVALUE", OnEventBloodChange);
        }

        public void SetMapData(int conquerID, int mapID, int mapIndex)
        {
            m_ConquerID = conquerID;
            m_MapID = mapID;
            m_MapIndex = mapIndex;
            Configs.ConquerTheWorld record = Configs.CsvLoader.GetRecordConquerTheWorld(m_ConquerID);
            // Per-map arrays indexed by mapIndex: win is the time at or past which the score drops
            // to zero, time is the time up to which the score stays full.
            m_WinTime = record.win[m_MapIndex];
            m_FullTime = record.time[m_MapIndex];
        }
        /// <summary>
        /// 太阁演武结束 
        /// </summary>
        public void OnConquerFinished()
        {
            if (CoreEntry.gGameMgr.CurMapDesc.functionSystem != (int)Configs.MapDesc.FunctionSystemEnum.CONQUERTHEWORLD)
                return;
            m_TimeScore = 10000;
            // Cost at or beyond WinTime scores zero, which also keeps the division below from
            // running when WinTime equals FullTime.
            if (m_CostTime >= m_WinTime)
                m_TimeScore = 0;
            else if (m_CostTime > m_FullTime)
            {
                // Linear falloff between the two limits, e.g. WinTime 120, FullTime 60, cost 90:
                // 10000 - 30*10000/60 = 5000.
                m_TimeScore -= (m_CostTime - m_FullTime) * 10000 / (m_WinTime - m_FullTime);
            }
            m_Score = m_TimeScore;
            NetLogicGame.Instance.sendReqConquerScore(m_MapID, (ushort)m_Score);
            List<MsgData_sC2SBushidoTeamInfo> list = new List<MsgData_sC2SBushidoTeamInfo>();
            // One entry per card in CardIdList, each carrying its last HP recorded in TeamHPDict.
            for (int i = 0; i < ConquerMgr.Instance.CardIdList.Count; i++)
            {
                int CardId = ConquerMgr.Instance.CardIdList[i];
                MsgData_sC2SBushidoTeamInfo info = new MsgData_sC2SBushidoTeamInfo();
                info.petuid = (byte)CardId;
                info.hp = (uint)ConquerMgr.Instance.TeamHPDict[CardId];
                list.Add(info);
            }
            NetLogicGame.Instance.sendReqConquerTeamSet(1, 0, (byte)list.Count, list);
        }
        //! 执行副本响应的消息
        void OnTimeFinished(GameEvent ge, EventParameter parameter)
        {
            // Each event overwrites the stored time, so the last one before finishing is scored.
            m_CostTime = parameter.intParameter;
        }

        void OnEventBloodChange()
        {
            if (EventToUI.sEvent.CompareTo("EU_SETPLAYERBLOODVALUE") == 0)
            {
                ActorBase arg = (ActorBase)EventToUI.GetArg(UIEventArg.Arg3);
                // Summoned monsters are skipped, and only ResIDs already in the HP table are
                // updated, so no new entries are added.
                if (arg != null && !arg.m_bSummonMonster)
                {
                    int nResid = arg.CardAttr.ResID;
                    if (ConquerMgr.Instance.TeamHPDict.ContainsKey(nResid))
                    {
                        ConquerMgr.Instance.TeamHPDict[nResid] = arg.curHp;
                    }
                }
            }
        }
    }
}
