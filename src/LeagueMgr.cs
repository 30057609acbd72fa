/*
 * A lazily created singleton that holds the league state the panels read. The finals bracket,
 * per-room fight info and two watched actor views come from listeners registered in its
 * constructor; the enemy-team cache is filled by LeagueEnemyTeam. Bracket results are derived from
 * the 16 bracket entries by comparing win counts. The current league step, and the seconds until
 * it changes, come from the LeagueTime table and the server clock. The player's league teams are
 * checked against the minimum hero level in league award record 1: empty teams are filled and
 * under-level heroes removed before saving to the server.
 */
using System.Collections.Generic;
using System;
using Configs;
using RENNOTIA;
using System.Linq;
using UnityEngine;

public class LeagueMgr
{
	public enum LEAGUESTEP
	{
		/// <summary>
		/// Step values are not in time order: ZHANBAO is 13, and GetCurrentStep never returns
		/// TRIAL.
		/// </summary>
		NONE = -1,
		BEFORESIGN = 0,
		SIGN = 1,
		BEFORETRIAL = 2,
		TRIAL = 3,	//海选
		ZHANBAO = 13,	//战报

		BEFOREROUND16 = 4,	//16强之前
		ROUND16 = 5,		//16强
		BEFOREROUND8 = 6,	//8强之前
		ROUND8 = 7,		//8强
		BEFORESEMIFINAL = 8,//半决赛之前
		SEMIFINAL = 9,		//半决赛
		BEFOREFINAL = 10,	//决赛之前
		FINAL = 11,		//决赛
		WORSHIP = 12,		//膜拜
	}

	private static LeagueMgr _instance = null;
	public static LeagueMgr Intance
	{
		get
		{
			// First access creates the instance and subscribes its three listeners, so those
			// events are only captured after something has touched Intance.
			if (_instance == null) {
				_instance = new LeagueMgr();
			}
			return _instance;
		}
	}

	private LeagueMgr()
	{
		CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_LEAGUE_FINAL_INFO,OnGetFinalInfo);
		CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_LEAGUE_FIGHT_INFO, OnGetFightInfo);
		CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_VIEWACTOR, GE_MSG_VIEWACTOR);
	}


	/// <summary>
	/// Actor ids watched by GE_MSG_VIEWACTOR; if both ids are equal, a reply fills only slot 1.
	/// </summary>
	public int ActorID1 = 0;
	public MsgData_sActorViewActorData ActorViewData1;
	public int ActorID2 = 0;
	public MsgData_sActorViewActorData ActorViewData2;
	private void GE_MSG_VIEWACTOR(GameEvent ge, EventParameter parameter)
	{
		MsgData_sActorViewActorData data = parameter.msgParameter as MsgData_sActorViewActorData;
		if (data.actorid == ActorID1) {
			ActorViewData1 = data;
		} else if (data.actorid == ActorID2) {
			ActorViewData2 = data;
		}
	}

	/// <summary>
	/// Bracket from the latest GE_MSG_LEAGUE_FINAL_INFO; null until the first one arrives, and
	/// GetFinalInfoByRoomId and FindWinner dereference it.
	/// </summary>
	private MsgData_sLiansaiJuesaiInfo m_InfoData = null;
	public MsgData_sLiansaiJuesaiInfo FinalData 
	{get {return m_InfoData;} }
	private void OnGetFinalInfo(GameEvent ge, EventParameter paramter)
	{
		m_InfoData = paramter.msgParameter as MsgData_sLiansaiJuesaiInfo;
	}

	private Dictionary<byte,MsgData_sLiansaiJuesaiRoomInfo> m_fightInfo = new Dictionary<byte, MsgData_sLiansaiJuesaiRoomInfo>();
	/// <summary>
	/// Cache for LeagueEnemyTeam: the reply time in whole seconds of Time.time and the view reply,
	/// both keyed by actor id.
	/// </summary>
	public Dictionary<int, int> EnemyShowTime = new Dictionary<int, int>();
	public Dictionary<int, MsgData_sActorViewActorData> EnemyTeamData = new Dictionary<int, MsgData_sActorViewActorData>();
	public Dictionary<byte,MsgData_sLiansaiJuesaiRoomInfo> FightInfo
	{
		get { return m_fightInfo ;}
	}
	/// <summary>
	/// Returns null for a room with no stored fight info.
	/// </summary>
	public MsgData_sLiansaiJuesaiRoomInfo GetFightInfo(byte roomId)
	{
		if (m_fightInfo.ContainsKey (roomId)) {
			return m_fightInfo[roomId];
		}
		return null ;
	}

	/// <summary>
	/// Rooms number the 16-entry bracket: 1-8 are first-round pairs, 9-12 cover four entries each,
	/// 13-14 eight each, and 15 all sixteen. Each side's representative is the entry with the most
	/// wins in that side's range, the earlier one on ties. Rooms outside 1-15 give two nulls.
	/// </summary>
	public void GetFinalInfoByRoomId(byte roomId,out MsgData_LiansaiJuesaiItem info1,out MsgData_LiansaiJuesaiItem info2)
	{

		int st = -1;
		int index1 = -1;
		int index2 = -1;
		// Room 3 gives st 4, index1 4 and index2 5, so info1 is entry 4 and info2 is entry 5 with
		// no comparison.
		if (roomId > 0 && roomId <9) {
			st = (roomId - 1) * 2;
			index1 = st;
			index2 = index1 + 1;
		} 
		else if (roomId >= 9 && roomId < 13) {
			// Room 10 gives st 4, index1 5 and index2 7: info1 is the best of entries 4-5, info2
			// the best of 6-7.
			st = 4 * (roomId - 9) ;
			index1 = st + 1;
			index2 = st + 3;
		} else if (roomId >= 13 && roomId <15) {
			// Room 14 gives st 8, index1 11 and index2 15, so its sides are entries 8-11 and
			// 12-15.
			st = 8 * (roomId -13);
			index1 = st + 3;
			index2 = st + 7;
		} else if (roomId == 15) {
			st = 0;
			index1 = 7;
			index2 = 15;
		}
		else {
			info1 = null ;
			info2 = null ;
			return ;
		}

		info1 = m_InfoData.Notices [st];
		for (int i = st+1; i <= index1 ; i ++) {
			if (m_InfoData.Notices[i].wincount > info1.wincount) {
				info1 = m_InfoData.Notices[i];
			}
		}

		info2 = m_InfoData.Notices [index1 + 1];
		for (int i = index1 + 2; i <= index2; i ++) {
			if (m_InfoData.Notices[i].wincount > info2.wincount) {
				info2 = m_InfoData.Notices[i];
			}
		}
	}

	public byte CurRoomID { get; set; }
	public int RoundId { get; set; }
	/// <summary>
	/// The reply is stored under whatever CurRoomID holds when it arrives, so CurRoomID must name
	/// the requested room.
	/// </summary>
	private void OnGetFightInfo(GameEvent ge, EventParameter parameter)
	{
		if (m_fightInfo.ContainsKey (CurRoomID)) {
			m_fightInfo[CurRoomID] = parameter.msgParameter as MsgData_sLiansaiJuesaiRoomInfo ;
		}
		else{
			m_fightInfo.Add(CurRoomID,parameter.msgParameter as MsgData_sLiansaiJuesaiRoomInfo);
		}
	}
	/// <summary>
	/// Returns the index with the highest wincount in from..to, capped at the last entry; ties keep
	/// the lower index. Wins 2, 5, 5 at indexes 0-2 give 1. A from above 15 gives -1.
	/// </summary>
	public int FindWinner(int from,int to)
	{
		if (from > 15)
			return -1 ;
		
		int maxIndex = from;
		for (int i = from +1; i <= to && i< Intance.FinalData.Notices.Count; i ++)
		{
			if (m_InfoData.Notices[i].wincount > m_InfoData.Notices[maxIndex].wincount)
			{
				maxIndex = i ;
			}
		}
		return maxIndex;
	}

	/// <summary>
	/// Tells whether a bracket index lies in the first half of a room's range; only the upper bound
	/// is compared. Room 10 is true for index &lt; 6. Rooms 1-8 test the single first slot, so room
	/// 3 is true only for index 4.
	/// </summary>
	public bool FindRoomHalf(int index,int roomID)
	{
		if (roomID < 9) 
		{
			return index == (roomID -1)*2;
		}
		else if(roomID <13)
		{
			return index < (roomID-9)*4+2 ;
		}
		else if(roomID<15)
		{
			return index < (roomID- 13)*8 +4 ;
		}
		return index < 8;
	}

	public DayOfWeek GetServerDayOfWeek()
	{
		return MainRole.Instance.GetServerCurTime().DayOfWeek;
	}

	public LEAGUESTEP CurrentStep{ get; set;}
	/// <summary>
	/// Finds the LeagueTime row whose window holds the server time, sets CurrentStep from its ID
	/// and returns the seconds until that window closes. With no matching row the step is WORSHIP
	/// and the seconds run to the next start of the first row. The table's last row is never
	/// checked.
	/// </summary>
	public LEAGUESTEP GetCurrentStep(ref int leftSecond)
	{
		DateTime now = MainRole.Instance.GetServerCurTime();
		DayOfWeek curDay = now.DayOfWeek;
		CsvTable table = CsvMgr.Instance.getTable ("LeagueTime");
		CurrentStep = LEAGUESTEP.NONE;

		DateTime dueTime, tempDate;
		dueTime = default(DateTime);
		// DayOfWeek counts Sunday as 0; the table uses 1 for Monday through 7 for Sunday.
		int weekday = (int)curDay;
		if (weekday == 0)
			weekday = 7;
		int i;
		Configs.LeagueTime one = null;
		for (i = 0; i < table.Count - 1; i++) {
			one = table.mList [i] as Configs.LeagueTime;
			// A row matches if either of its two weekdays is today and start <= now < close, at
			// minute resolution.
			if ((one.week [0] == weekday || one.week [1] == weekday) &&
				(one.startHour < now.Hour || (one.startHour == now.Hour && one.startMin <= now.Minute)) &&
				((now.Hour < one.closeHour) || (now.Hour == one.closeHour && now.Minute < one.closeMin)))
				break;
		}

		if (i == table.Count - 1) {
			Configs.LeagueTime first = table.mList [0] as Configs.LeagueTime;
			Configs.LeagueTime last = table.mList [ table.Count - 2] as Configs.LeagueTime;
			// Before the first row's start on its first weekday this week, count down to it. With
			// a first row at Monday 10:00 and now Monday 09:30, leftSecond is 1800.
			if (weekday < first.week [0] ||
				(weekday == first.week [0] && now.Hour < first.startHour) ||
				(weekday == first.week [0] && now.Hour == first.startHour && now.Minute < first.startMin)) {
				// startHour 24 is read as midnight at the end of that day, hence the extra day.
				if (first.startHour == 24) {
					tempDate = new DateTime (now.Year, now.Month, now.Day);
					dueTime = tempDate.AddDays (first.week [0] - weekday + 1);
				} else {
					tempDate = new DateTime (now.Year, now.Month, now.Day, first.startHour, first.startMin, 0);
					dueTime = tempDate.AddDays (first.week [0] - weekday);
				}
			} else if (weekday > last.week [0] ||
				(weekday == last.week [0] && now.Hour > last.closeHour) ||
				(weekday == last.week [0] && now.Hour == last.closeHour && now.Minute > last.closeMin)) {
				if (weekday < first.week [1] ||
					(weekday == first.week [1] && now.Hour < first.startHour) ||
					(weekday == first.week [1] && now.Hour == first.startHour && now.Minute < first.startMin)) {
					if (first.startHour == 24) {
						tempDate = new DateTime (now.Year, now.Month, now.Day);
						dueTime = tempDate.AddDays (first.week [1] - weekday + 1);
					} else {
						tempDate = new DateTime (now.Year, now.Month, now.Day, first.startHour, first.startMin, 0);
						dueTime = tempDate.AddDays (first.week [1] - weekday);
					}
				} else {
					if (first.startHour == 24) {
						tempDate = new DateTime (now.Year, now.Month, now.Day);
						dueTime = tempDate.AddDays (7 + first.week [0] - weekday + 1);
					} else {
						tempDate = new DateTime (now.Year, now.Month, now.Day, first.startHour, first.startMin, 0);
						dueTime = tempDate.AddDays (7 + first.week [0] - weekday);
					}
				}
			} else {
				if (first.startHour == 24) {
					tempDate = new DateTime (now.Year, now.Month, now.Day);
					dueTime = tempDate.AddDays (7 + first.week [0] - weekday + 1);
				} else {
					tempDate = new DateTime (now.Year, now.Month, now.Day, first.startHour, first.startMin, 0);
					dueTime = tempDate.AddDays (7 + first.week [0] - weekday);
				}
			}

			CurrentStep = LEAGUESTEP.WORSHIP;
		} else {
			// Row IDs 1-11 map to steps; ID 3 gives ZHANBAO, and any other ID leaves NONE.
			switch (one.ID) {
			case 1:
				CurrentStep = LEAGUESTEP.SIGN;
				break;
			case 2:
				CurrentStep = LEAGUESTEP.BEFORETRIAL;
				break;
			case 3:
				CurrentStep = LEAGUESTEP.ZHANBAO;
				break;
			case 4:
				CurrentStep = LEAGUESTEP.BEFOREROUND16;
				break;
			case 5:
				CurrentStep = LEAGUESTEP.ROUND16;
				break;
			case 6:
				CurrentStep = LEAGUESTEP.BEFOREROUND8;
				break;
			case 7:
				CurrentStep = LEAGUESTEP.ROUND8;
				break;
			case 8:
				CurrentStep = LEAGUESTEP.BEFORESEMIFINAL;
				break;
			case 9:
				CurrentStep = LEAGUESTEP.SEMIFINAL;
				break;
			case 10:
				CurrentStep = LEAGUESTEP.BEFOREFINAL;
				break;
			case 11:
				CurrentStep = LEAGUESTEP.FINAL;
				break;
			}
			// closeHour 24 means the window runs until midnight.
			if (one.closeHour == 24) {
				tempDate = new DateTime (now.Year, now.Month, now.Day);
				dueTime = tempDate.AddDays (1);
			} else {
				dueTime = new DateTime (now.Year, now.Month, now.Day, one.closeHour, one.closeMin, 0);
			}

		}
		TimeSpan delt = dueTime - now;
		leftSecond = (int)delt.TotalSeconds;
		return CurrentStep;
	}

	/// <summary>
	/// True if any card reaches the minimum hero level from league award record 1; false when that
	/// record is missing.
	/// </summary>
	public bool HasMatchHero()
	{
		LeagueAward award = CsvLoader.GetRecordLeagueAward(1);
		if (award == null)
		{
			return false;
		}

		List<BaseAttr> quatition = CardMgr.Instance.CardList;
		for (int i = 0; i < quatition.Count; i++)
		{
			if (quatition[i].Level >= award.heroleve)
			{
				return true;
			}
		}

		return false;
	}

	//检查是否为空队伍
	//海选队伍整队上了的情况为空，某几个上了默认为不为空
	public bool IsTeamEmpty(TeamType type)
	{
		// A null team counts as empty. The trial team is empty only when all three slots are zero;
		// other league teams look only at slot 0.
		TeamData teamData = MainRole.Instance.GetTeamByType(type);
		if (teamData == null)
		{
			return true;//新加的队伍
		}
		if (type == TeamType.TEAM_LEAGUE_TRIAL)
		{
			if (teamData.m_TeamList[0].ID == 0 &&
				teamData.m_TeamList[1].ID == 0 &&
				teamData.m_TeamList[2].ID == 0)
				return true;
		}
		else
		{
			if (teamData.m_TeamList[0].ID == 0)
			{
				return true;
			}
		}

		return false;
	}


	//满足0级的，如果没有上阵，则加上。。如果有一个，则不需要添加;
	//如果上了的等级大于满足条件，则不处理
	public void InitLeagueTeam(TeamType type)
	{
		// Fills an empty league team with the first cards in CardMgr order that meet the award
		// level. The local team is updated, then saved. A team that already has any member is left
		// alone.
		TeamData teamData = MainRole.Instance.GetTeamByType(type);
		if (teamData == null)
		{
			return;//新加的队伍
		}

		if (type == TeamType.TEAM_LEAGUE_TRIAL)
		{
			if (teamData.m_TeamList[0].ID != 0 ||
				teamData.m_TeamList[1].ID != 0 ||
				teamData.m_TeamList[2].ID != 0)
			{
				return;
			}
		}
		else
		{
			if (teamData.m_TeamList[0].ID != 0)
			{
				return;
			}
		}

		//上阵队伍
		LeagueAward award = CsvLoader.GetRecordLeagueAward(1);

		MsgData_TeamItem msgTeam = new MsgData_TeamItem();
		int i = 0;
		int member = 0;
		for (; i < CardMgr.Instance.CardList.Count; ++i)
		{
			BaseAttr card = CardMgr.Instance.CardList[i];
			if (card == null || card.Level < award.heroleve)
				continue;

			if (member == 0)
			{
				msgTeam.pos1 = card.ResID;
			}
			else if (member == 1)
			{
				msgTeam.pos2 = card.ResID;
			}
			else if (member == 2)
			{
				msgTeam.pos3 = card.ResID;
			}

			teamData.m_TeamList[member].ID = card.ResID;
			member++;

			// Trial teams take up to three cards; TEAM_LEAGUE_FINALS_1 takes one.
			if (type == TeamType.TEAM_LEAGUE_TRIAL && member > 2)
			{
				break;
			}
			else if (type == TeamType.TEAM_LEAGUE_FINALS_1)
			{
				break;
			}
		}

		// When no qualifying card is found, nothing is sent.
		if (msgTeam.pos1 == 0 && msgTeam.pos2 == 0 && msgTeam.pos3 == 0)
		{
			return;
		}

		NetLogicGame.Instance.sendReqTeamSave((uint)type, msgTeam);
	}

	/// <summary>
	/// 检查队伍,海选，8强
	/// </summary>
	public void CheckTeam()
	{
		// Removes heroes below the award level from the trial team and the five finals teams,
		// moving the remaining heroes forward and saving only when something changed.
		LeagueAward award = CsvLoader.GetRecordLeagueAward(1);

		if (award == null)
			return;

		int level = award.heroleve;

		bool isChanged = false;
		//海选有三个
		TeamData teamData = MainRole.Instance.GetTeamByType(TeamType.TEAM_LEAGUE_TRIAL);
		isChanged = false;
		int count = 0;
		int unFitID = 0;
		for (int i = 0; i < 3; ++i)
		{
			// The scan stops at the first empty slot or unknown card.
			int id = teamData.m_TeamList[i].ID;
			if (id == 0)
				break;

			PlayerAttr attr = CardMgr.Instance.getCard(id);
			if (attr == null)
				break;

			if (attr.Level < level)
			{
				unFitID = id;
				count++;
				// Later slots shift left over the removed one, and i-- re-checks the slot that
				// received the next hero. For example, A, B (low), C becomes A, C, 0; C is checked
				// at slot 1, then the empty slot 2 ends the loop.
				for (int j = i; j < 3; ++j)
				{
					teamData.m_TeamList[j].ID = 0;
					if ((j + 1) < 3)
					{
						teamData.m_TeamList[j].ID = teamData.m_TeamList[j + 1].ID;
					}
				}

				i--;
				isChanged = true;
			}
		}

		if (isChanged)
		{
			// If every hero was removed, the last removed one goes back into slot 0 so the team is
			// not left empty.
			if (teamData.m_TeamList[0].ID == 0 &&
				teamData.m_TeamList[1].ID == 0 &&
				teamData.m_TeamList[2].ID == 0)
			{
				teamData.m_TeamList[0].ID = unFitID;
			}
			MsgData_TeamItem msgTeam = new MsgData_TeamItem();
			msgTeam.pos1 = teamData.m_TeamList[0].ID;
			msgTeam.pos2 = teamData.m_TeamList[1].ID;
			msgTeam.pos3 = teamData.m_TeamList[2].ID;
			NetLogicGame.Instance.sendReqTeamSave((uint)(7), msgTeam);
		}

		//8强
		int[] teamIDs = new int[5];
		for (int i = 0; i < 5; ++i)
		{
			teamData = MainRole.Instance.GetTeamByType(TeamType.TEAM_LEAGUE_FINALS_1 + i);
			teamIDs[i] = teamData.m_TeamList[0].ID;
		}

		isChanged = false;
		count = 0;
		unFitID = 0;
		for (int i = 0; i < 5; ++i)
		{
			int id = teamIDs[i];
			PlayerAttr attr = CardMgr.Instance.getCard(id);
			if (attr == null)
				break;

			if (attr.Level < level)
			{
				unFitID = id;
				count++;
				for (int j = i; j < 5; ++j)
				{
					teamIDs[j] = 0;
					if ((j + 1) < 5)
					{
						teamIDs[j] = teamIDs[j + 1];
					}
				}

				i--;
				isChanged = true;
			}
		}

		if (isChanged)
		{
			if (teamIDs[0] == 0)
			{
				teamIDs[0] = unFitID;
			}
			for (int i = 0; i < 5; ++i)
			{
				teamData = MainRole.Instance.GetTeamByType((TeamType)(8 + i));
				teamData.m_TeamList[0].ID = teamIDs[i];
				MsgData_TeamItem msgTeam = new MsgData_TeamItem();
				msgTeam.pos1 = teamIDs[i];
				msgTeam.pos2 = 0;
				msgTeam.pos3 = 0;
				NetLogicGame.Instance.sendReqTeamSave((uint)(8 + i), msgTeam);
			}
		}
	}

	/// <summary>
	/// 判断当前是否处于联赛开放时间
	/// </summary>
	public bool IsShowInMainUI()
	{
		// Gated by PK record 10's level, then the same window test as GetCurrentStep, which also
		// skips the table's last row.
		PK pkData = CsvLoader.GetRecordPK(10);
		if (pkData == null)
		{
			return false;
		}
		if (MainRole.Instance.level < pkData.level)
		{
			return false;
		}
		CsvTable table = CsvMgr.Instance.getTable("LeagueTime");
		if (table == null)
		{
			return false;
		}
		DateTime now = MainRole.Instance.GetServerCurTime();
		DayOfWeek curDay = now.DayOfWeek;
		int weekday = (int)curDay;
		if (weekday == 0)
			weekday = 7;
		Configs.LeagueTime one = null;
		for (int i = 0; i < table.Count - 1; i++)
		{
			one = table.mList[i] as Configs.LeagueTime;
			if ((one.week[0] == weekday || one.week[1] == weekday) &&
				(one.startHour < now.Hour || (one.startHour == now.Hour && one.startMin <= now.Minute)) &&
				((now.Hour < one.closeHour) || (now.Hour == one.closeHour && now.Minute < one.closeMin)))
			{
				return true;
			}
		}
		return false;
	}
}
