using System;
using System.Collections.Generic;

namespace RENNOTIA
{
    /// <summary>
    /// The player's role as the game server last told it: filled by sCreateMainActor on entering
    /// the game, then kept up by the property changes, scene entries and the handlers that set its
    /// fields.
    /// </summary>
    public class MainRole
    {
        private static MainRole sInstance;

        public static MainRole Instance
        {
            get
            {
                if (sInstance == null)
                {
                    sInstance = new MainRole();
                }
                return sInstance;
            }
        }

        public ulong handle;
        public int actorid;
        public string name = string.Empty;
        public int sex;
        public int level;
        public int exp;
        public int mapid;
        public int sceneid;
        public int yuanbao;
        public int money;
        public int viplevel;
        public int tili;
        public int tili_max;
        public int tili_times;
        public int huoli;
        public int huoli_max;
        public int huoli_times;
        public int Gold_times;
        public int discountstores;
        public int xiyubi;
        public int gongchengbi;
        public int xuezhanbi;
        public int gongxun;
        public int juntuanbi;
        public int heropoints;
        public int guildid;
        public int campid;
        public int totalrechargecount;
        public int firstrechargecount;
        public int skyladderFame;
        public int skyladderTopRank;
        public int skyladderLastTopRank;
        public int skyladderCurrentRank;
        public int reserved3;
        public int reserved4;
        public List<int> teambossTeam = new List<int>();
        public List<MsgData_TeamItem> teams = new List<MsgData_TeamItem>();

        /// <summary>
        /// Server time in seconds from ServerRelativeTime, as of localtime.
        /// </summary>
        public uint curtime;
        public uint serveropentime;
        public DateTime localtime = DateTime.Now;

        public DateTime ServerRelativeTime
        {
            get { return new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).ToLocalTime(); }
        }

        /// <summary>
        /// The server's time now: its last reported time plus what has passed here since.
        /// </summary>
        public DateTime GetServerCurTime()
        {
            return ServerRelativeTime.AddSeconds(curtime + (DateTime.Now - localtime).TotalSeconds);
        }

        public void onInit(MsgData_sCreateMainActor msg)
        {
            MsgData_stActorDBPartData db = msg.actor_db_data;
            handle = msg.handle;
            actorid = CoreEntry.netMgr.getActorId();
            name = msg.showname;
            mapid = msg.mapid;
            sceneid = msg.sceneid;
            level = (int)msg.creature_data.level;
            sex = (int)db.sex;
            exp = (int)db.exp;
            yuanbao = (int)db.yuanbao;
            money = (int)db.gold;
            huoli = (int)db.huoli;
            tili = (int)db.physical;
            tili_max = msg.actor_tail_data.resUpLimit;
            huoli_max = msg.actor_tail_data.resUpLimit;
            xiyubi = (int)db.xiyubi;
            gongchengbi = (int)db.gongchengbi;
            guildid = (int)db.guildid;
            viplevel = db.viplevel;
            firstrechargecount = (int)db.firstrechargecount;
            totalrechargecount = (int)db.totalchargecount;
            discountstores = (int)db.stopfreetimes;
            skyladderFame = db.skyFame;
            skyladderTopRank = db.skyTopRank;
            skyladderLastTopRank = db.skyTopRank;
            campid = (int)db.campid;
            xuezhanbi = (int)db.xuezhanbi;
            reserved3 = db.reserved3;
            reserved4 = db.reserved4;
            heropoints = db.heropoints;
            teams = msg.teams;
            mTeamData.Clear();
        }

        private Dictionary<TeamType, TeamData> mTeamData = new Dictionary<TeamType, TeamData>();

        /// <summary>
        /// The role's lineup of a team type, kept once asked for (the team screens write into it before
        /// their save is answered): at first slot type - 1 of the teams sCreateMainActor gave, three
        /// positions holding card ids, 0 where empty.
        /// </summary>
        public TeamData GetTeamByType(TeamType type)
        {
            TeamData data;
            if (mTeamData.TryGetValue(type, out data)) return data;
            data = mTeamData[type] = new TeamData();
            int index = (int)type - 1;
            MsgData_TeamItem team = index >= 0 && index < teams.Count ? teams[index] : null;
            int[] ids = team != null ? new int[] { team.pos1, team.pos2, team.pos3 } : new int[3];
            foreach (int id in ids)
            {
                TeamMember member = new TeamMember();
                member.ID = id;
                data.m_TeamList.Add(member);
            }
            return data;
        }

        public void onEnterScene(MsgData_sEnterScene msg)
        {
            mapid = msg.mapid;
            sceneid = msg.sceneid;
        }

        public void onMainRoleProperty(MsgData_sMainactorPropertyChange msg)
        {
            int oldLevel = level;
            foreach (KeyValuePair<ushort, int> prop in msg.props.props)
            {
                switch ((NetPropSet.PropId)prop.Key)
                {
                    case NetPropSet.PropId.level: level = prop.Value; break;
                    case NetPropSet.PropId.exp: exp = prop.Value; break;
                    case NetPropSet.PropId.yuanbao: yuanbao = prop.Value; break;
                    case NetPropSet.PropId.money: money = prop.Value; break;
                    case NetPropSet.PropId.tili: tili = prop.Value; break;
                    case NetPropSet.PropId.huoli: huoli = prop.Value; break;
                    case NetPropSet.PropId.viplevel: viplevel = prop.Value; break;
                    case NetPropSet.PropId.xiyubi: xiyubi = prop.Value; break;
                    case NetPropSet.PropId.gongchengbi: gongchengbi = prop.Value; break;
                    case NetPropSet.PropId.xuezhanbi: xuezhanbi = prop.Value; break;
                    case NetPropSet.PropId.gongxun: gongxun = prop.Value; break;
                    case NetPropSet.PropId.juntuanbi: juntuanbi = prop.Value; break;
                    case NetPropSet.PropId.heropoints: heropoints = prop.Value; break;
                    case NetPropSet.PropId.totalrechargecount: totalrechargecount = prop.Value; break;
                    case NetPropSet.PropId.firstrechargecount: firstrechargecount = prop.Value; break;
                    case NetPropSet.PropId.guildid: guildid = prop.Value; break;
                    case NetPropSet.PropId.campid: campid = prop.Value; break;
                    case NetPropSet.PropId.discountstores: discountstores = prop.Value; break;
                    case NetPropSet.PropId.skyladderFame: skyladderFame = prop.Value; break;
                    case NetPropSet.PropId.reserved3: reserved3 = prop.Value; break;
                    case NetPropSet.PropId.reserved4: reserved4 = prop.Value; break;
                }
            }
            // No parameter: EquipMainPanel's handler shares it with GE_UI_EQUIP_UP and takes a null one for "not a level-up".
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_MAINROLE_PROPERTY, null);
            // A level gained: the old and the new level, as RoleLeveUpMgr and DataAnalyser read them.
            if (level > oldLevel)
            {
                EventParameter levelUp = new EventParameter();
                levelUp.intParameter1 = oldLevel;
                levelUp.intParameter2 = level;
                CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_MAINROLE_LEVELUP, levelUp);
            }
        }

        /// <summary>
        /// Bit index of reserved4, e.g. 0 and 1 as the mall and recharge checks read them.
        /// </summary>
        public bool isReserved4Status(int index)
        {
            return ((reserved4 >> index) & 1) == 1;
        }

        /// <summary>
        /// Bit index of a stage's grade: one bit for each of its three targets.
        /// </summary>
        public bool isCompleteTarget(int grade, int index)
        {
            return ((grade >> index) & 1) == 1;
        }

        /// <summary>
        /// The stars of a grade: how many of its three target bits are set.
        /// </summary>
        public static int getFubenCompleteCnt(int grade)
        {
            int cnt = 0;
            for (int i = 0; i < 3; ++i)
            {
                if (((grade >> i) & 1) == 1)
                {
                    cnt++;
                }
            }
            return cnt;
        }

        /// <summary>
        /// The level reached from level with exp gathered in it, by the ExpChar table: each level
        /// takes its row's Exp.
        /// </summary>
        public int calcActorNextLevel(int level, int exp)
        {
            Configs.ExpChar record = Configs.CsvLoader.GetRecordExpChar(level);
            while (record != null && record.Exp > 0 && exp >= record.Exp)
            {
                exp -= record.Exp;
                level++;
                record = Configs.CsvLoader.GetRecordExpChar(level);
            }
            return level;
        }

        /// <summary>
        /// As calcActorNextLevel, by the Expcard table.
        /// </summary>
        public int calcCardNextLevel(int level, int exp)
        {
            Configs.Expcard record = Configs.CsvLoader.GetRecordExpcard(level);
            while (record != null && record.Exp > 0 && exp >= record.Exp)
            {
                exp -= record.Exp;
                level++;
                record = Configs.CsvLoader.GetRecordExpcard(level);
            }
            return level;
        }
    }
}
