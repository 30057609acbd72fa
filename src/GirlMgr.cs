/*
 * Keeps the client's copy of the player's beauty (harem) state and related config lookups in a
 * lazily created singleton. The first access to Instance builds static lookup tables from the
 * SkillUpgrade and BeautyTravelPrize CSV files, plus a fixed map of attribute labels. ResisterMsg
 * then subscribes handlers that store incoming server messages for travel, rob reports, beauty
 * info, state broadcasts, upgrades, new beauties and viewed actors. Several handlers then pass the
 * shared beauty info object to every PlayerAttr card held by CardMgr. GetSkill and
 * CalculateGirlPower read the stored state back against the HaremSkill, Harem and HaremExp tables
 * to produce the active skill-upgrade row and a combat power figure.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using RENNOTIA;
using Configs;

public class GirlMgr
{
	#region __data

	/// <summary>
	/// Index i holds the Chinese numeral text for i, filled by the static constructor for 0 through
	/// 41; any index above 41 is out of range.
	/// </summary>
	public static List<string> g_NumberStringMap;
    /// <summary>
    /// Maps attribute field names to display label prefixes ending in " +"; filled once, when
    /// Instance first creates the singleton.
    /// </summary>
    public static Dictionary<string, string> g_AttrMapping;

	//存放一些卡信息
	private List<int> m_CardIdList;

	private int m_JourneyGirlId;
	private int m_JourneyCityId;

	MsgData_sRetBeautyInfo_HideMemory m_GirlInfo = new MsgData_sRetBeautyInfo_HideMemory();	//玩家美女信息(自己)
	MsgData_sBeautyStates m_GirlState = null;	//国家美女状态广播

	Configs.robot m_RobotPlayerDesc = null;		//机器人玩家


	MsgData_sActorViewActorData m_ViewActorData;		//用于战报

	int m_LastFuckGirlId = 0;
	int m_FuckType = 0;		//显示种类
	/// <summary>
	/// Hero ids from the pos1 to pos3 slots of journeys that were not robbed; rebuilt on every
	/// GetGirlJourneyInfo call.
	/// </summary>
	private List<int> m_JourneyHeroIds = new List<int>();
	/// <summary>
	/// Hero ids from rob report rows whose robtime is above zero; rebuilt on every GetRobList call.
	/// </summary>
	private List<int> m_RobHeroIds = new List<int>();
	private List<int> m_JourneyGirlIds = new List<int>();
	private List<MsgData_StBeautyRobData> m_RobData = new List<MsgData_StBeautyRobData>();
	private List<MsgData_StBeautyTravelData> m_JourneyData = new List<MsgData_StBeautyTravelData>();

    static GirlMgr m_GirlMgr = null;
	/// <summary>
	/// Travel prize rows grouped by beautyId, kept in table order within each list.
	/// </summary>
	public static Dictionary<int, List<Configs.BeautyTravelPrize>> gTravelPrizeMap;
	/// <summary>
	/// SkillUpgrade rows keyed by skillID, then by skillLevel; only rows whose cardID is 10001 are
	/// stored.
	/// </summary>
	public static Dictionary<int, Dictionary<int, Configs.SkillUpgrade>> g_SkillUpgradeDict;

	#endregion

	/// <summary>
	/// Creates the static containers before any access to Instance, so Instance can Clear them and
	/// fill them.
	/// </summary>
	static GirlMgr()
	{
		g_NumberStringMap = new List<string>();
		g_NumberStringMap.Add("零");
		g_NumberStringMap.Add("一");
		g_NumberStringMap.Add("二");
		g_NumberStringMap.Add("三");
		g_NumberStringMap.Add("四");
		g_NumberStringMap.Add("五");
		g_NumberStringMap.Add("六");
		g_NumberStringMap.Add("七");
		g_NumberStringMap.Add("八");
		g_NumberStringMap.Add("九");
		g_NumberStringMap.Add("十");
		g_NumberStringMap.Add("十一");
		g_NumberStringMap.Add("十二");
		g_NumberStringMap.Add("十三");
		g_NumberStringMap.Add("十四");
		g_NumberStringMap.Add("十五");
		g_NumberStringMap.Add("十六");
		g_NumberStringMap.Add("十七");
		g_NumberStringMap.Add("十八");
		g_NumberStringMap.Add("十九");
		g_NumberStringMap.Add("二十");
		g_NumberStringMap.Add("二十一");
		g_NumberStringMap.Add("二十二");
		g_NumberStringMap.Add("二十三");
		g_NumberStringMap.Add("二十四");
		g_NumberStringMap.Add("二十五");
		g_NumberStringMap.Add("二十六");
		g_NumberStringMap.Add("二十七");
		g_NumberStringMap.Add("二十八");
		g_NumberStringMap.Add("二十九");
		g_NumberStringMap.Add("三十");
		g_NumberStringMap.Add("三十一");
		g_NumberStringMap.Add("三十二");
		g_NumberStringMap.Add("三十三");
		g_NumberStringMap.Add("三十四");
		g_NumberStringMap.Add("三十五");
		g_NumberStringMap.Add("三十六");
		g_NumberStringMap.Add("三十七");
		g_NumberStringMap.Add("三十八");
		g_NumberStringMap.Add("三十九");
		g_NumberStringMap.Add("四十");
		g_NumberStringMap.Add("四十一");

		g_AttrMapping = new Dictionary<string, string>();
		gTravelPrizeMap = new Dictionary<int, List<Configs.BeautyTravelPrize>>();
		g_SkillUpgradeDict = new Dictionary<int, Dictionary<int, Configs.SkillUpgrade>>();
	}

    /// <summary>
    /// Builds the singleton and loads its static tables on first access only; later accesses return
    /// the same object without reloading. CsvMgr must be able to load the files at that first
    /// access.
    /// </summary>
    public static GirlMgr Instance
	{
        get 
        { 
            if(m_GirlMgr == null)
            {
                m_GirlMgr = new GirlMgr();
                // These two tables are cleared before filling, so the Add calls below start on
                // empty dictionaries; gTravelPrizeMap is not cleared here.
                g_AttrMapping.Clear();
                g_SkillUpgradeDict.Clear();

				m_GirlMgr.CardIdList = new List<int>();
				
				//加载技能升级表
				List<SkillUpgrade> skillUpgradeList = new List<SkillUpgrade>();
				CsvTable tableSkill = CsvMgr.Instance.loadFile("SkillUpgrade");

				if(tableSkill != null)
				{
					for(int i = 0; i < tableSkill.mList.Count; ++i)
					{
						SkillUpgrade dataSkill = tableSkill.mList[i] as SkillUpgrade;
						if(dataSkill.cardID == 10001)
						{
							skillUpgradeList.Add(dataSkill);
						}
					}
				}
				
				for(int i = 0; i < skillUpgradeList.Count; ++i)
				{
					SkillUpgrade dataSkill = skillUpgradeList[i];
					if(!g_SkillUpgradeDict.ContainsKey(dataSkill.skillID))
					{
						g_SkillUpgradeDict.Add(dataSkill.skillID, new Dictionary<int, SkillUpgrade>());
					}
					
					// Dictionary.Add throws if the same skillID and skillLevel pair appears twice
					// among the filtered rows.
					g_SkillUpgradeDict[dataSkill.skillID].Add(dataSkill.skillLevel, dataSkill);
				}
                // Some keys share a label; for example, pAtk and mAtk both map to the same attack
                // text.
                g_AttrMapping.Add("maxHP",          "生命值 +");
                g_AttrMapping.Add("maxHpPercent",   "生命提升 +");
                g_AttrMapping.Add("pAtk",           "攻击 +");
                g_AttrMapping.Add("pAtkPercent",    "攻击提升 +");
                g_AttrMapping.Add("pDef",           "物防 +");
                g_AttrMapping.Add("pDefPercent",    "物防百分比 +");
                g_AttrMapping.Add("mAtk",           "攻击 +");
                g_AttrMapping.Add("maTkPercent",    "攻击提升 +");
                g_AttrMapping.Add("mDef",           "法防 +");
                g_AttrMapping.Add("mDefPercent",    "法防百分比 +");
                g_AttrMapping.Add("speed",          "移动速度 +");
                g_AttrMapping.Add("speedPercent",   "移速百分比 +");
                g_AttrMapping.Add("cRIRate",        "暴击 +");
                g_AttrMapping.Add("freeCRIRate",    "抗暴 +");
                g_AttrMapping.Add("cRIDmgRate",     "暴伤加成 +");
                g_AttrMapping.Add("dmgRatePercent", "伤害加成 +");
                g_AttrMapping.Add("dmgResistRatePercent",   "伤害减免 +");
                g_AttrMapping.Add("atkSpeed",       "攻击速度值 +");
                g_AttrMapping.Add("atkSpeedPercent","攻速百分比 +");
                g_AttrMapping.Add("suckPercent",    "吸血 +");
                g_AttrMapping.Add("pBouncePercent", "物攻反弹 +");
                g_AttrMapping.Add("mBouncePercent", "法攻反弹 +");
                g_AttrMapping.Add("heal",            "治疗效果 +");
                g_AttrMapping.Add("hit", "命中 +");
                g_AttrMapping.Add("evade", "闪避 +");
                g_AttrMapping.Add("evadeRecover", "闪避回血 +");
                g_AttrMapping.Add("ignore", "忽视 +");

                //加载 travelPrizeList
				CsvTable tableBeauty = CsvMgr.Instance.loadFile("BeautyTravelPrize");
                // Each prize row is appended to the list for its beautyId, and that list is
                // created the first time the id appears.
                for(int i = 0; i < tableBeauty.Count; i ++)
				{
					Configs.BeautyTravelPrize data = tableBeauty.mList[i] as Configs.BeautyTravelPrize;
					if(!gTravelPrizeMap.ContainsKey(data.beautyId))
					{
						gTravelPrizeMap.Add(data.beautyId, new List<Configs.BeautyTravelPrize>());
					}
					gTravelPrizeMap[data.beautyId].Add(data);
				}
            } 
            return m_GirlMgr;
        }
    }

    /// <summary>
    /// 征服Hero
    /// </summary>
    public List<int> CardIdList
    {
        get
        {
            return m_CardIdList;
        }

        set
        {
            m_CardIdList = value;
        }
    }

	public int JourneyGirlId
    {
		get
		{
			return m_JourneyGirlId;
		}
		
		set
		{
			m_JourneyGirlId = value;
		}
	}

	public int JourneyCityId
    {
		get
		{
			return m_JourneyCityId;
		}
		
		set
		{
			m_JourneyCityId = value;
		}
	}

	
	public MsgData_sRetBeautyInfo_HideMemory GirlInfo
	{
		get
		{
			return m_GirlInfo;
		}
	}
	
	public MsgData_sBeautyStates GirlState
	{
		get
		{
			return m_GirlState;
		}
	}

	/// <summary>
	/// 机器人玩家
	/// </summary>
	public Configs.robot RobotPlayerDesc
	{
		get
		{
			return m_RobotPlayerDesc;
		}
		
		set
		{
			m_RobotPlayerDesc = value;
		}
	}
    
	public MsgData_sActorViewActorData ViewActorData
	{
		get
		{
			return m_ViewActorData;
		}
		
		set
		{
			m_ViewActorData = value;
		}
	}

	public int LastFuckGirlId
	{
		get
		{
			return m_LastFuckGirlId;
		}
		
		set
		{
			m_LastFuckGirlId = value;
		}
	}
	
	
	
	public int FuckType
	{
		get
		{
			return m_FuckType;
		}
		
		set
		{
		m_FuckType = value;
		}
	}
	
	MsgData_sRetChallengBeautyResult m_ChallengHaremResult;
	public MsgData_sRetChallengBeautyResult ChallengHaremResult
	{
		get
		{
			return m_ChallengHaremResult;
		}
		
		set
		{
			m_ChallengHaremResult = value;
		}
	}
	
	public void ClearChallengeResult()
	{
		m_ChallengHaremResult = null;
	}	
	
	
	//征服新宠
	MsgData_sAddNewBeauty m_NewGirlMsg;
	public MsgData_sAddNewBeauty NewGirlMsg
	{
		get
		{
			return m_NewGirlMsg;
		}
	}
	
	public void ClearNewGirlMsg()
	{
		m_NewGirlMsg = null;
	}

	public List<int> JourneyHeroIds
	{
		get
		{
			return m_JourneyHeroIds;
		}
	}

	public List<int> RobHeroIds
	{
		get
		{
			return m_RobHeroIds;
		}
	}
	public List<int> JourneyGirlIds
	{
		get
		{
			return m_JourneyGirlIds;
		}
	}
	public List<MsgData_StBeautyRobData> RobData
	{
		get
		{
			return m_RobData;
		}
	}
	public List<MsgData_StBeautyTravelData> JourneyData
	{
		get
		{
			return m_JourneyData;
		}
	}

	//获取美女旅行信息
	void GetGirlJourneyInfo(GameEvent ge, EventParameter paramter)
	{
		// Handler for GE_MSG_GIRL_JOURNEY_INFO; msgParameter must be an MsgData_sBeautyTravelList.
		// m_JourneyData holds the message's own list, not a copy.
		MsgData_sBeautyTravelList msg = paramter.msgParameter as MsgData_sBeautyTravelList;		
		m_JourneyData = msg.items;

		// Both id lists are rebuilt from scratch. Every travelling beauty id is recorded, but hero
		// ids are taken only from rows whose robactorid is zero or below, and only from nonzero
		// slots; for example, pos1 = 5, pos2 = 0, pos3 = 7 adds 5 and 7.
		m_JourneyGirlIds.Clear();
		m_JourneyHeroIds.Clear();
		for(int i = 0; i < msg.items.Count; ++i)
		{
			MsgData_StBeautyTravelData t = msg.items[i];
			m_JourneyGirlIds.Add((int)t.beautyid);
			if(t.robactorid <= 0)
			{
				//没有被抢
				if(t.pos1 != 0)
				{
					m_JourneyHeroIds.Add(t.pos1);
				}
				if(t.pos2 != 0)
				{
					m_JourneyHeroIds.Add(t.pos2);
				}
				if(t.pos3 != 0)
				{
					m_JourneyHeroIds.Add(t.pos3);
				}
			}
		}
	}

    //注册监听
    public void ResisterMsg()
    {
		//战报
		CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_VIEWACTOR, this.onGetActorContext);
        
		//美女信息
		CoreEntry.gEventMgr.AddListener(GameEvent.GE_GIRL_INFO, this.OnGetGirlInfo);
		//获取状态
		CoreEntry.gEventMgr.AddListener(GameEvent.GE_GIRL_STATE, this.onGetGirlState);
		//结婚成功，满级升级， 美女技招换
		CoreEntry.gEventMgr.AddListener(GameEvent.GE_GIRL_UPGRADE, this.onGirlUpgrade);
		//获得新宠
		CoreEntry.gEventMgr.AddListener(GameEvent.GE_GIRL_GET_NEW, this.OnGetNewGirl);
		//美女技升级
		CoreEntry.gEventMgr.AddListener(GameEvent.GE_GIRL_SKILL_UPGRADE_RESULT, this.OnSkillUpgrade);
		//获取美女旅行信息
		CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_GIRL_JOURNEY_INFO, this.GetGirlJourneyInfo);
		//获取美女旅行战报
		CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_GIRL_ROB_LIST, this.GetRobList);
    }

	//获取美女旅行战报
	void GetRobList(GameEvent ge, EventParameter paramter)
	{
		// Handler for GE_MSG_GIRL_ROB_LIST; rows are edited in place before the list is stored.
		MsgData_sBeautyRobList msg = paramter.msgParameter as MsgData_sBeautyRobList;		

		DateTime serTime = MainRole.Instance.GetServerCurTime();
		CsvTable tableRobot = CsvMgr.Instance.loadFile("robot");
		CsvTable tableHarem = CsvMgr.Instance.loadFile("Harem");


		for(int i = 0; i < msg.items.Count; ++i)
		{
			// An actorid no larger than the robot table's row count is treated as a robot, and its
			// empty fields are filled locally.
			if(msg.items[i].actorid <= tableRobot.Count)
			{
				//机器人数据，补全时间、类型和美女
				if(msg.items[i].starttime == 0)
				{
                    // Random.Range with int bounds excludes the upper bound, so the start time
                    // falls 1 to 9 whole hours before server time. It is stored as seconds since a
                    // fixed reference time parsed from a literal.
                    DateTime t = serTime.AddHours(-UnityEngine.Random.Range(1, 10));
					TimeSpan span = t.Subtract(DateTime.Parse(DateTime.Now.ToString("2010-01-01 00:00:00")));
					msg.items[i].starttime = (uint)span.TotalSeconds;

				}
				if(msg.items[i].timetype == 0)
				{
					msg.items[i].timetype = 12;
				}
				if(msg.items[i].beautyid == 0)
				{
					// Picks a beauty id from 1 to the Harem row count, inclusive; with 20 rows the
					// result is 1 to 20.
					msg.items[i].beautyid = (uint)(UnityEngine.Random.Range(1 , tableHarem.Count + 1));
				}
			}
		}

		m_RobData = msg.items;

		m_RobHeroIds.Clear();
		// Only rows whose robtime is above zero contribute hero ids, and only positive slot values
		// are kept.
		for(int i = 0; i < msg.items.Count; ++i)
		{
			MsgData_StBeautyRobData t = msg.items[i];
			if(t.robtime > 0)
			{
				if(t.pos1 > 0)
				{
					m_RobHeroIds.Add(t.pos1);
				}
				if(t.pos2 > 0)
				{
					m_RobHeroIds.Add(t.pos2);
				}
				if(t.pos3 > 0)
				{
					m_RobHeroIds.Add(t.pos3);
				}
			}
		}

	}

	//重新获取美女信息
    void OnGetGirlInfo(GameEvent ge, EventParameter paramter)
	{
        // The level is read before the overwrite so that the analytics event below fires only when
        // the level actually changes.
        int cacheLevel = m_GirlInfo.level;

        MsgData_sRetBeautyInfo msg = paramter.msgParameter as MsgData_sRetBeautyInfo;
		m_GirlInfo.level = msg.level;
		m_GirlInfo.exp = msg.exp;
		m_GirlInfo.skillindex = msg.skillindex;
		m_GirlInfo.count = msg.count;

		// The message's beautyid list itself is stored, so OnGetNewGirl later appends to that same
		// list.
		m_GirlInfo.beautyid = msg.beautyid;

        if(cacheLevel != msg.level)
        {
            //增加征服美人的埋点
            Dictionary<string, string> singleData = new Dictionary<string, string>();
            singleData["actorId"] = MainRole.Instance.actorid.ToString();
            singleData["美人等级"] = msg.level.ToString();
            singleData["更改时间"] = MainRole.Instance.GetServerCurTime().ToString("yyyy-MM-dd HH:mm:ss");
            DataAnalyser.instance.OnEvent("美人等级", singleData);
        }
	}
	
	//获取状态
	void onGetGirlState(GameEvent ge, EventParameter paramter)
	{
		MsgData_sBeautyStates msg = paramter.msgParameter as MsgData_sBeautyStates;
		m_GirlState = msg;
	}

	//美女技招换回应
	void OnSkillUpgrade(GameEvent ge, EventParameter paramter)
	{
        // Cached so that the analytics event below fires only when the skill index changes.
        int cacheSkillIndex = m_GirlInfo.skillindex;
		MsgData_sRetBeautySkillUp msg = paramter.msgParameter as MsgData_sRetBeautySkillUp;
		m_GirlInfo.skillindex = msg.skillindex;
		
		// Every card that is a PlayerAttr is handed the shared m_GirlInfo object; other entries
		// are skipped.
		for(int i = 0; i < CardMgr.Instance.CardList.Count; ++i)
		{
			PlayerAttr attr = CardMgr.Instance.CardList[i] as PlayerAttr;
			if(attr != null)
			{
				attr.SetGirlInfo(m_GirlInfo);
			}
		}

        if(cacheSkillIndex != msg.skillindex)
        {
            //增加征服美人的埋点
            Dictionary<string, string> singleData = new Dictionary<string, string>();
            singleData["actorId"] = MainRole.Instance.actorid.ToString();
            singleData["美人技id"] = msg.skillindex.ToString();
            singleData["更改时间"] = MainRole.Instance.GetServerCurTime().ToString("yyyy-MM-dd HH:mm:ss");
            DataAnalyser.instance.OnEvent("美人技等级", singleData);
        }
	}

	//美女升级回应,满级逻辑冲突
	void onGirlUpgrade(GameEvent ge, EventParameter paramter)
	{
		MsgData_sBeautyUpgradeResult msg = paramter.msgParameter as MsgData_sBeautyUpgradeResult;
		// Cards are refreshed only when the level differs; exp is written afterwards in every
		// case, after the cards have already been handed the object.
		if(m_GirlInfo.level != msg.level)
		{
            m_GirlInfo.level = msg.level;
			for(int i = 0; i < CardMgr.Instance.CardList.Count; ++i)
			{
				PlayerAttr attr = CardMgr.Instance.CardList[i] as PlayerAttr;
				if(attr != null)
				{
					attr.SetGirlInfo(m_GirlInfo);
				}
			}
		}
		m_GirlInfo.exp = msg.exp;
	}
	
	//获得新宠
	void OnGetNewGirl(GameEvent ge, EventParameter paramter)
	{
		// Keeps the message for NewGirlMsg until ClearNewGirlMsg is called. It then increments
		// count, appends the new id without checking for duplicates, and refreshes every
		// PlayerAttr card.
		m_NewGirlMsg = paramter.msgParameter as MsgData_sAddNewBeauty;
		m_GirlInfo.count++;
		m_GirlInfo.beautyid.Add(m_NewGirlMsg.id);

		for(int i = 0; i < CardMgr.Instance.CardList.Count; ++i)
		{
			PlayerAttr attr = CardMgr.Instance.CardList[i] as PlayerAttr;
			if(attr != null)
			{
				attr.SetGirlInfo(m_GirlInfo);
			}
		}
	}
	/*---------------------------------------------*/
	public void onGetActorContext(GameEvent ge, EventParameter parameter)
	{
		// Stores the latest view data per actor id, replacing any earlier entry for the same id.
		MsgData_sActorViewActorData msg = parameter.msgParameter as MsgData_sActorViewActorData;
		if(m_ViewDict.ContainsKey((uint)msg.actorid))
		{
			m_ViewDict[(uint)msg.actorid] = msg;
		}
		else
		{
			m_ViewDict.Add((uint)msg.actorid, msg);
		}
	}

	private Dictionary<uint, MsgData_sActorViewActorData> m_ViewDict = new Dictionary<uint, MsgData_sActorViewActorData>();
	public Dictionary<uint, MsgData_sActorViewActorData> ViewDict
	{
		get
		{
			return m_ViewDict;
		}
	}

	//-----------------------------------
	public SkillUpgrade TryGetSkillUpgrade(int id, int level)
	{
		// Returns null when either the skill id or the level is absent, instead of throwing as the
		// indexer would.
		if(!g_SkillUpgradeDict.ContainsKey(id))
		{
			return null;
		}
		
		if(!g_SkillUpgradeDict[id].ContainsKey(level))
		{
			return null;
		}
		
		return g_SkillUpgradeDict[id][level];
	}
	
	
	/// <summary>
	/// Returns the upgrade row for the active beauty skill, capped at the last skill the currently
	/// broadcast harem has in HaremSkill; returns null when any lookup along the way fails.
	/// </summary>
	public SkillUpgrade GetSkill()
	{

		//遍历美人技配置，生成一个haremId和技能Id映射表（ 技能以级别最大的为基准）
		CsvTable t = CsvMgr.Instance.loadFile("HaremSkill");
		// Maps each haremID to the id of its last row in table order; that is the highest level
		// only if rows are ordered by ascending level.
		Dictionary<int , int >dith = new Dictionary<int, int>();
		if(t != null)
		{
			for(int i = 0; i < t.Count; ++i)
			{
				HaremSkill data = t.mList[i] as HaremSkill ;
				if(dith.ContainsKey(data.haremID))
				{
					dith[data.haremID] = data.id;//级别高的会覆盖级别低的
				}
				else
				{
					dith.Add(data.haremID, data.id);
				}	
			}
		}
		
		//还原当前等级
		HaremSkill skillData = CsvLoader.GetRecordHaremSkill(m_GirlInfo.skillindex);
		if(skillData == null)
		{
			return null;
		}
		
		// A skill level below 1 is treated as having no active skill.
		if(skillData.skilllevel < 1)
		{
			return null;
		}
		
		// Nothing can be returned without a state broadcast, or when its haremid has no HaremSkill
		// rows.
		if(m_GirlState == null || !dith.ContainsKey((int)m_GirlState.haremid))
		{
			//美人什么都没有
			return null;
		}
		
		//自带美人属性大于当前等级，按id搜索
		if(m_GirlInfo.skillindex >= dith[(int)m_GirlState.haremid])
		{
			skillData = CsvLoader.GetRecordHaremSkill(dith[(int)m_GirlState.haremid]);
		}
		
		if(skillData == null)
		{
			return null;
		}
		
		// The chosen HaremSkill row supplies the skill id and level used as keys into
		// g_SkillUpgradeDict.
		return TryGetSkillUpgrade(skillData.skillid, skillData.skilllevel);
	}
    

    /// <summary>
    /// 计算战力
    /// </summary>
    /// <returns>The power.</returns>
    /// <param name="girlInfo">Player attr.</param>
    public int CalculateGirlPower(MsgData_sRetBeautyInfo_HideMemory girlInfo, out GirlAttr girlAttr)
    {
        // Returns the power and, through girlAttr, the summed attributes; a null girlInfo yields
        // zero attributes and power 0.
        GirlAttr attr = new GirlAttr();
        
        if(girlInfo == null)
        {
            girlAttr = attr;
            return 0;
        }
        
        attr.mMaxHP = 0;
        attr.mPAtk = 0;
		attr.mPDef = 0;
		attr.mMAtk = 0;
		attr.mMDef = 0;
        attr.mCRIRate = 0;
        attr.mFreeCRIRate = 0;

        attr.m_hit = 0;
        attr.m_evade = 0;

        // With no beauty ids, the level and skill bonuses are skipped as well, so every total
        // stays zero.
        if(girlInfo.beautyid.Count > 0)
        {
            for(int i = 0; i < girlInfo.beautyid.Count; ++i)
            {
                // Each owned beauty adds its base Harem stats; ids without a Harem row are
                // skipped.
                Harem haremItem = CsvLoader.GetRecordHarem((int)girlInfo.beautyid[i]);
                if(haremItem == null)
                {
                    continue;
                }
                attr.mMaxHP += haremItem.hp;
                attr.mPAtk += haremItem.phy_atk;
                attr.mPDef += haremItem.phy_def;
                attr.mMAtk += haremItem.mgc_atk;
                attr.mMDef += haremItem.mgc_def;

            }
            HaremExp haremExp = CsvLoader.GetRecordHaremExp(girlInfo.level);
            if(haremExp != null)
            {
                attr.mMaxHP += haremExp.hp;
                attr.mPAtk += haremExp.phy_atk;
                attr.mPDef += haremExp.phy_def;
                attr.mMAtk += haremExp.mgc_atk;
                attr.mMDef += haremExp.mgc_def;
            }

            // Only the skill row adds crit, anti-crit, hit and evade, and none of these enter the
            // power formula below.
            HaremSkill haremSkill = CsvLoader.GetRecordHaremSkill(girlInfo.skillindex);
            if(haremSkill != null)
            {
                attr.mMaxHP += haremSkill.hp;
                attr.mPAtk += haremSkill.phy_atk;
                attr.mPDef += haremSkill.phy_def;
                attr.mMAtk += haremSkill.mgc_atk;
                attr.mMDef += haremSkill.mgc_def;
                attr.mCRIRate += haremSkill.cRIRate;
                attr.mFreeCRIRate += haremSkill.freeCRIRate;
                attr.m_hit += haremSkill.hit;
                attr.m_evade += haremSkill.evade;
            }
            
        }
        girlAttr = attr;
		Configs.GlobalConfigure configure = CsvMgr.GetGlobalConfig(); 
        // power = floor(hp × power_blood + (pAtk + mAtk) × power_atk + (pDef + mDef) × power_def);
        // for example, hp 1000 at 0.5, attack 200 at 2 and defence 100 at 1 give 500 + 400 + 100 =
        // 1000.
        return Mathf.FloorToInt(attr.mMaxHP * configure.power_blood + 
            (float)(attr.mPAtk + attr.mMAtk) * configure.power_atk + 
            (float)(attr.mPDef + attr.mMDef) * configure.power_def);  
    }
}

/// <summary>
/// Plain attribute totals filled by CalculateGirlPower.
/// </summary>
public class GirlAttr
{
    public int mMaxHP;
    public int mPAtk;
    public int mPDef;
    public int mMAtk;
    public int mMDef;
    public float mCRIRate;
    public float mFreeCRIRate;
    public float m_hit;
    public float m_evade;
}
