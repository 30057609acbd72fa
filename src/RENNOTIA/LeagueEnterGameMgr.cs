/*
 * Coordinates entry into a league fight and the recording of its results. After RegisterNetMsg, a
 * CHECKFIGHT event runs level, panel and schedule checks and then asks the server whether a fight
 * is possible. A positive reply stores the opponent id and opens a dialog. RequestEnterGame waits
 * for that opponent's actor data and loads the league map; entering the league map by server
 * message resets the five round results. During the fight, CheckRound settles rounds, SetWin and
 * SetRoundInfo store outcomes and death times, and SendLeagueResult sends everything to the
 * server.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Configs;
namespace RENNOTIA
{
	public class LeagueEnterGameMgr
	{
		private static LeagueEnterGameMgr _instance;

        /// <summary>
        /// Opponent actor id from the fight-check reply; GE_MSG_VIEWACTOR and WaitForMsg match
        /// incoming actor data against it.
        /// </summary>
        private int m_ActorID;

        /// <summary>
        /// Index of the round being fought. It selects the slot in m_IsWin and m_RoundInfo and the
        /// team pair compared in CheckRound.
        /// </summary>
        private int m_CurRound;
        public int Round
        {
            set { m_CurRound = value; }
            get { return m_CurRound; }
        }
        /// <summary>
        /// One recorded unit per round. As CheckRound uses it, team is 1 for the own side and 2 for
        /// the opponent. time stays 0 until the same unit is reported a second time.
        /// </summary>
        public class DeathInfo
        {
            public byte team;
            public int id;
            public int time;
        }
        public class RoundInfo
        {
            public List<DeathInfo> deathInfo;
        }
        /// <summary>
        /// One entry per round. It is null until ResetRoundInfo runs, and SetRoundInfo and
        /// SendLeagueResult both need it set.
        /// </summary>
        private List<RoundInfo> m_RoundInfo;
        private int m_EnterMapId;

        private byte m_EnterState;

        private MsgData_sActorViewActorData m_AcotorData;

        /// <summary>
        /// Result per round: -1 unset, 0 draw, 1 own win, 2 opponent win. The slots start as zeros,
        /// so SetWin can store results only after they are reset to -1.
        /// </summary>
        private int[] m_IsWin = new int[5];

        private LeagueEnterGameMgr()
        {
            // The league map id comes from award record 1. If that record is missing, the id stays
            // 0.
            LeagueAward award = CsvLoader.GetRecordLeagueAward(1);
            if (award != null)
            {
                m_EnterMapId = award.liansaimap;
            }
        }

        public int IsWin(int round)
        {
            return m_IsWin[round];
        }
        public bool SetWin(int round, int isWin)
        {
            // Writing -1 always clears a slot. Any other value is stored only when the slot holds
            // -1, otherwise the call returns false, so the first result of a round is kept. For
            // example, SetWin(2, 1) followed by SetWin(2, 2) keeps 1. round must be 0 to 4.
            if (isWin != -1)
            {
                if (m_IsWin[round] != -1)
                {
                    return false;
                }
            }
            m_IsWin[round] = isWin;
            return true;
        }

        public void ResetRoundInfo()
        {
            m_RoundInfo = new List<RoundInfo>();
        }

        public int CurTime
        {
            get;
            set;
        }
        public void SetRoundInfo(byte team, int id)
        {
            // If the same team and id are already recorded for this round, the call stamps the
            // death time from CurTime. A first call instead adds the unit with time 0.
            if(m_CurRound < m_RoundInfo.Count)
            {
                for (int i = 0; i < m_RoundInfo[m_CurRound].deathInfo.Count; i++)
                {
                    if (m_RoundInfo[m_CurRound].deathInfo[i].team == team && m_RoundInfo[m_CurRound].deathInfo[i].id == id)
                    {
                        m_RoundInfo[m_CurRound].deathInfo[i].time = CurTime;
                        return ;
                    }
                }
            }
            
            DeathInfo tmpinfo = new DeathInfo();
            tmpinfo.team = team;
            tmpinfo.id = id;
            tmpinfo.time = 0;

            // A missing round entry is appended at the end, so it lines up with m_CurRound only
            // when rounds are recorded in order without gaps.
            if (m_CurRound < m_RoundInfo.Count)
            {
                m_RoundInfo[m_CurRound].deathInfo.Add(tmpinfo);
            }
            else
            {
                RoundInfo tmpround = new RoundInfo();
                tmpround.deathInfo = new List<DeathInfo>();
                tmpround.deathInfo.Add(tmpinfo);
                m_RoundInfo.Add(tmpround);
            }
        }

        public bool CheckRound()
        {
            // Round n compares the opponent team at teams[7 + n] with the own team of type 8 + n;
            // a side counts as present when its first slot is non-zero. AcotorData must already be
            // set, which RequestEnterGame waits for.
            MsgData_TeamItem otherInfo = AcotorData.teams[7 + m_CurRound];
            TeamData team = MainRole.Instance.GetTeamByType((TeamType)(8 + m_CurRound));

            bool other = otherInfo.pos1 != 0;
            bool my = team.m_TeamList[0].ID != 0;

            if (other && my)//双方都符合
            {
                CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_LEAGUE_NEXT_ROUND, null);
                EventToUI.SendEvent("NEXT_LEAGUE_ROUND");
                return true;
            }
            else if (other && !my)
            {
                SetWin(m_CurRound, 2);//2为对方胜利
                int id = otherInfo.pos1;
                if (id != 0)
                {
                    SetRoundInfo(2, id);
                }
            }
            else if (!other && my)//对方没阵容
            {
                SetWin(m_CurRound, 1);//1为我胜利
                if (team.m_TeamList[0].ID != 0)
                {
                    SetRoundInfo(1, team.m_TeamList[0].ID);
                }
            }
            else if (!other && !my)//双方都没阵容
            {
                SetWin(m_CurRound, 0);//0为双方平局
                SetRoundInfo(1, 0);
            }

            return false;
        }

        public void SendLeagueResult()
        {
            // Converts each round into a message entry: isself carries the team byte, id and time
            // are sent as uint, and each round's count is stored as a byte.
            List<MsgData_cReqLiansaiJuesaiHuifangInfo> items = new List<MsgData_cReqLiansaiJuesaiHuifangInfo>();
            
            for (int i = 0; i < m_RoundInfo.Count; i++)
            {
                MsgData_cReqLiansaiJuesaiHuifangInfo info = new MsgData_cReqLiansaiJuesaiHuifangInfo();
                info.items = new List<MsgData_cReqLiansaiJuesaiHuifang>();
                for (int j = 0; j < m_RoundInfo[i].deathInfo.Count; j++)
                {
                    MsgData_cReqLiansaiJuesaiHuifang item = new MsgData_cReqLiansaiJuesaiHuifang();
                    item.isself = m_RoundInfo[i].deathInfo[j].team;
                    item.peiid = (uint)m_RoundInfo[i].deathInfo[j].id;
                    item.longtime = (uint)m_RoundInfo[i].deathInfo[j].time;
                    info.items.Add(item);
                }
                info.count = (byte)info.items.Count;
                items.Add(info);
            }

            List<byte> winInfo = new List<byte>();
            // Results are sent as bytes, so an unset -1 slot goes out as 255.
            for (int i = 0; i < m_IsWin.Length; i++)
            {
                winInfo.Add((byte)m_IsWin[i]);
            }

            CoreEntry.gGameMgr.SendJiaoyanData();

            NetLogicGame.Instance.sendReqLeagueFinalResult(winInfo, items);
            CoreEntry.gEventMgr.TriggerEvent(global::RENNOTIA.GameEvent.GE_MSG_LEAGUE_FIGHT_RESULT, null);
        }

        public void ShowPower()
        {
            // Sums PowerCount over the own team's actors and publishes the total. ShowEnemyPower
            // does the same for the league game manager's actors.
            int power = 0;
            for (int i = 0; i < CoreEntry.gTeamMgr.ActorBaseList.Count; i++)
            {
                power += CoreEntry.gTeamMgr.ActorBaseList[i].CardAttr.PowerCount;            
            }
            EventParameter param = new EventParameter();
            param.intParameter = power;
            CoreEntry.gEventMgr.TriggerEvent(global::RENNOTIA.GameEvent.GE_UPDATE_TEAM_POWER, param);
        }

        public void ShowEnemyPower()
        {
            LeagueGameMgr gamemgr = (LeagueGameMgr)CoreEntry.gStandaloneGameMgrHub.GetByFunctionSystem(GameFunctionSystem.League);
            int power = 0;
            for (int i = 0; i < gamemgr.ActorBaseList.Count; i++)
            {
                power += gamemgr.ActorBaseList[i].CardAttr.PowerCount;
            }
            EventParameter param = new EventParameter();
            param.intParameter = power;
            CoreEntry.gEventMgr.TriggerEvent(global::RENNOTIA.GameEvent.GE_UPDATE_CHALLENGE_TEAM_POWER, param);
        }
		public static LeagueEnterGameMgr Instance {
			get
			{
				// Created on first access, so the constructor reads the map id at that moment.
				if(_instance == null)
				{
					_instance = new LeagueEnterGameMgr();
				}
				
				return _instance;
			}
		}

        public void RegisterNetMsg()
        {
            // None of the handlers below run until this is called. The CHECKFIGHT event raised by
            // LeagueMainPanel.CheckFight arrives at GE_MSG_LEAGUE_ENTERGAME.
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_LEAGUE_CHECKFIGHT, GE_MSG_LEAGUE_ENTERGAME);
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_LEAGUE_CHECKFIGHTRESULT, GE_MSG_LEAGUE_CHECKFIGHTRESULT);
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_VIEWACTOR, GE_MSG_VIEWACTOR);
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_FUBEN_ON_ENTER_SCENE, GE_MSG_FUBEN_ON_ENTER_SCENE);
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_LEAGUE_FIGHT_TIME, GE_MSG_LEAGUE_FIGHT_TIME);
        }

        private void GE_MSG_LEAGUE_FIGHT_TIME(GameEvent ge, EventParameter parameter)
        {
            // Server fight time; SetRoundInfo stamps it onto a unit reported a second time.
            CurTime = parameter.intParameter;
        }

        // 进入组队检查
        private void GE_MSG_LEAGUE_ENTERGAME(GameEvent ge, EventParameter parameter)
        {
            // 还没开放，不弹
            PK pk = CsvLoader.GetRecordPK(10);
            if (pk == null)
            {
                return;
            }
            if (MainRole.Instance.level < pk.level)
            {
                return;
            }

            // The check proceeds only while the main UI or the league panel is the current panel.
            if (!MainPanelMgr.Instance.CurPanelName.Equals("PanelMainUI") && !MainPanelMgr.Instance.CurPanelName.Equals("LeaguePanel"))
            {
                return;
            }

            // 是否在组队时间
            System.DateTime dt = MainRole.Instance.GetServerCurTime();
            // DayOfWeek gives Sunday as 0. Mapping it to 7 yields Monday 1 through Sunday 7, which
            // is compared with the week fields.
            int week = (int)dt.DayOfWeek;
            if (week == 0)
            {
                week = 7;
            }
            LeagueTime deadLine = null;
            int i = 0;
            // Four windows come from LeagueTime records 5, 7, 9 and 11, each on its two listed
            // weekdays. Both bounds are exclusive at minute level: for a 20:00 to 20:30 window,
            // 20:00 and 20:30 fail while 20:01 to 20:29 pass. A missing record ends the check, and
            // i reaching 4 means no window matched.
            for(; i < 4; i++)
            {
                deadLine = CsvLoader.GetRecordLeagueTime(5 + i * 2);
                if (deadLine == null)
                {
                    return;
                }
                if (week != deadLine.week[0] && week != deadLine.week[1])
                {
                    continue;
                }
                if((dt.Hour > deadLine.startHour || (dt.Hour == deadLine.startHour && dt.Minute > deadLine.startMin))
                    && (dt.Hour < deadLine.closeHour || (dt.Hour == deadLine.closeHour && dt.Minute < deadLine.closeMin)))
                {
                    break;
                }
            }
            if (i == 4)
            {
                return;
            }
            

            NetLogicGame.Instance.sendReqLeagueFightCheck();
        }

        /// <summary>
        /// LeagueMainPanel.CheckFight reads this: 0 lets it raise the check event, and 2 or 3 stop
        /// its polling. LeagueMainPanel.Init resets it to 0.
        /// </summary>
        public byte EnterState
        {
            get { return m_EnterState; }
            set { m_EnterState = value; }
        }

        // 检查队伍结果
        private void GE_MSG_LEAGUE_CHECKFIGHTRESULT(GameEvent ge, EventParameter paramter)
        {
            MsgData_sLiansaiJuesaiCanFight data = paramter.msgParameter as MsgData_sLiansaiJuesaiCanFight;
            if (data.canin == 1)//组队人数正确，可以进入副本
            {
                // The target id is kept so that later actor data can be matched against it.
                m_ActorID = (int)data.tarid;
                MainPanelMgr.Instance.ShowDialog("LeagueDialog", true, 0);
            }
        }

        public MsgData_sActorViewActorData AcotorData
        {
            get { return m_AcotorData; }
        }

        private void GE_MSG_VIEWACTOR(GameEvent ge, EventParameter parameter)
        {
            MsgData_sActorViewActorData actordata = parameter.msgParameter as MsgData_sActorViewActorData;
            // Actor data for any other actor is ignored, so WaitForMsg finishes only on the
            // opponent's data.
            if (actordata.actorid == m_ActorID)
            {
                m_AcotorData = actordata;
            }
        }

        private void GE_MSG_FUBEN_ON_ENTER_SCENE(GameEvent ge, EventParameter parameter)
        {
            MsgData_sEnterScene data = parameter.msgParameter as MsgData_sEnterScene;
            // Only the league map is handled. There all five results are reset to -1 so SetWin can
            // record new ones, and LeaguePanel is stored as the panel to come back to.
            if (data.mapid != m_EnterMapId)
            {
                return;
            }

            SetWin(0, -1);
            SetWin(1, -1);
            SetWin(2, -1);
            SetWin(3, -1);
            SetWin(4, -1);

            CoreEntry.SetGamePage(CoreEntry.GAME_PAGE.GAME);
            CoreEntry.CoreInit();
            CoreEntry.enterFight();

            CoreEntry.PanelNameBeforeEnterGame = "LeaguePanel";
            MapDesc mapdesc = CsvLoader.GetRecordMapDesc(data.mapid);
            LoadingWindowImpl.LoadScene(mapdesc.sceneName);
        }

        public void RequestEnterGame()
        {
            // Clearing the data first makes WaitForMsg wait for a reply to this request instead of
            // reusing earlier data.
            m_AcotorData = null;
            NetLogicGame.Instance.sendReqActorViewData((uint)m_ActorID, eActorViewActorDataReqType.OnClickLook);
            CoreEntry.Helper.StartCoroutine(WaitForMsg());
        }

        private IEnumerator WaitForMsg()
        {
            // Polls every 0.1 s until data for m_ActorID arrives. Entry is abandoned if the
            // current map stops being a playground, and the map is checked once more after the
            // wait ends.
            while (m_AcotorData == null || m_AcotorData.actorid != m_ActorID)
            {
                if (CoreEntry.gCurrentMapDesc.functionSystem != (int)MapDesc.FunctionSystemEnum.PLAYGROUND)//离开了当前场景
                {
                    yield break;
                }
                yield return new UnityEngine.WaitForSeconds(0.1f);
            }

            if (CoreEntry.gCurrentMapDesc.functionSystem != (int)MapDesc.FunctionSystemEnum.PLAYGROUND)//离开了当前场景
            {
                yield break;
            }

            // Enters the league map with PanelMainUI stored as the panel before the game, then
            // resets the five results.
            CoreEntry.SetGamePage(CoreEntry.GAME_PAGE.GAME);
            CoreEntry.CoreInit();
            CoreEntry.enterFight();

            CoreEntry.PanelNameBeforeEnterGame = "PanelMainUI";
            MapDesc mapdesc = CsvLoader.GetRecordMapDesc(m_EnterMapId);
            LoadingWindowImpl.LoadScene(mapdesc.sceneName);

            MainRole.Instance.mapid = m_EnterMapId;
            CoreEntry.gGameMgr.PvpType = PVP_TYPE.PVP_TYPE_NOPE;

            SetWin(0, -1);
            SetWin(1, -1);
            SetWin(2, -1);
            SetWin(3, -1);
            SetWin(4, -1);
        }

        /// <summary>
        /// Test helpers with fixed ids: testscene runs the normal entry path for one actor, and
        /// testreplay loads a fixed map directly without actor data.
        /// </summary>
        public void testscene()
        {
            m_ActorID = 524289;
            RequestEnterGame();
        }

        public void testreplay()
        {
            CoreEntry.SetGamePage(CoreEntry.GAME_PAGE.GAME);
            CoreEntry.CoreInit();
            CoreEntry.enterFight();

            CoreEntry.PanelNameBeforeEnterGame = "PanelMainUI";
            MapDesc mapdesc = CsvLoader.GetRecordMapDesc(861);
            LoadingWindowImpl.LoadScene(mapdesc.sceneName);

            MainRole.Instance.mapid = 861;
            CoreEntry.gGameMgr.PvpType = PVP_TYPE.PVP_TYPE_NOPE;
        }
	}
}
