/*
 * Holds a card's stats and the shared helpers that display and check cards. AttrViewUtil lazily
 * loads star-level color strings from the UI config and turns them into packed colors. It also
 * decides whether any card in the default team can be upgraded, by asking four upgrade checks in
 * turn. BaseAttr stores one card's identity, levels, skills, equipment and combat stats, and
 * several config records. Its methods copy those values to another card, scale them for a summon,
 * fold in attribute bonuses by type id, and keep a cached skill fight power that PowerCount adds
 * to the base power.
 */
using System.Collections.Generic;
using UnityEngine;
namespace RENNOTIA
{
	internal class AttrViewUtil
	{
		/// <summary>
		/// Packed colors, one per star level. These defaults stay in use until strColorStarLevel is
		/// first read; that read overwrites one slot for each configured color string.
		/// </summary>
		public static uint[] colorStarLevel = new uint[]
		{
			4294967295u,
			2060137215u,
			915796991u,
			3311458047u,
			3265479935u,
			3265479935u,
			3265479935u,
			3265479935u,
			3265479935u,
			3265479935u,
			3265479935u
		};
		/// <summary>
		/// Backing cache for strColorStarLevel. While it is null, the next read reloads the config
		/// and rebuilds colorStarLevel.
		/// </summary>
		public static string[] m_strColorStarLevel = null;
		/// <summary>
		/// Maps camp ids 1 to 4 to their word sprite names. Other ids have no entry.
		/// </summary>
		public static Dictionary<int,string> campNameMap=new Dictionary<int, string>()
		{
			{1,"wj_wei_word"},
			{2,"wj_shu_word"},
			{3,"wj_wu_word"},
			{4,"wj_qun_word"}
		};
		
		/// <summary>
		/// Maps job ids 1 to 4 to icon sprite names.
		/// </summary>
		public static Dictionary<int,string> jobMap = new Dictionary<int, string>()
		{
			{1,"zy1_icon"},
			{2,"zy2_icon"},
			{3,"zy3_icon"},
			{4,"zy3_icon"}
		};
		
		public static string[] strColorStarLevel
		{
			get
			{
				// Loads only once. After this, reads return the cached array and do not touch
				// colorStarLevel again.
				if (AttrViewUtil.m_strColorStarLevel == null)
				{
					// Record 1 of the global UI config supplies the star-level color strings.
					Configs.GlobalUIConfigure recordGlobalUIConfigure = Configs.CsvLoader.GetRecordGlobalUIConfigure(1);
					AttrViewUtil.m_strColorStarLevel = recordGlobalUIConfigure.starLevelColor;
					string name = string.Empty;
					uint color = 0u;
					// colorStarLevel has 11 slots, so the configured list must not have more
					// entries than that.
					for (int i = 0; i < AttrViewUtil.m_strColorStarLevel.Length; i++)
					{
						name = AttrViewUtil.m_strColorStarLevel[i].Substring(1, AttrViewUtil.m_strColorStarLevel[i].Length - 2);
						// Parses the color from index 1 onward, skipping the first character of
						// each entry.
						Color color2 = NGUIText.ParseColor(AttrViewUtil.m_strColorStarLevel[i], 1);
						color = (uint)NGUIMath.ColorToInt(color2);
						AttrViewUtil.colorStarLevel[i] = color;
					}
				}
				return AttrViewUtil.m_strColorStarLevel;
			}
			set
			{
				// Stores the array directly without parsing. A non-null value leaves
				// colorStarLevel as it was. Null forces a reload on the next read.
				AttrViewUtil.m_strColorStarLevel = value;
			}
		}

		public static bool IsCanUpgrade(BaseAttr attr)
		{
			// The checks short-circuit in this order: star-up, breakthrough, skill, level. The
			// first one that returns true ends the evaluation, so later checks do not run.
			return CUUpstar.IsCanUp(attr) || CUBreakThrough.IsCanUp(attr) || CUSkill.IsCanUp(attr) || CUUplevel.IsCanUp(attr);
		}

		public static bool ISMainUIHint()
		{
			// Copies the default team into a new list, then looks for the first non-null card that
			// can upgrade. Returns false for an empty team or a team of only nulls.
			List<BaseAttr> team = new List<BaseAttr>(CardMgr.Instance.GetDefaultTeam());
			bool result = false;
			foreach (BaseAttr current in team)
			{
				if (current == null)
				{
					continue;
				}
				if (AttrViewUtil.IsCanUpgrade(current))
				{
					result = true;
					break;
				}
			}
			return result;
		}
	}
	public class BaseAttr
	{
		protected int m_resId;
		protected int serverID = 0;
		protected int m_TeamIndex = 0;
		protected ulong serverHandle = 0uL;
		protected uint exp = 0u;
		/// <summary>
		/// Level, star, breakthrough and wakeup levels are kept in IntSwith holders and read back
		/// through Get and Set, not as plain ints.
		/// </summary>
		private IntSwith LevelSwith = new IntSwith();
		private IntSwith StartLevelSwith = new IntSwith();
		private IntSwith TuPoLevelSwith = new IntSwith();
		private IntSwith WakeupLevelSwith = new IntSwith();
		protected Configs.Card mCardRecord;
		protected Configs.CreatureDesc mCreatureDesc;
		protected Configs.CreatureDisplayDesc mCreatureDisplayDesc;
		protected Configs.CreatureDescNum mCreatureDescNum;
		protected MsgData_sRetBeautyInfo_HideMemory m_GirlInfo = null;
		protected List<MsgData_stGuildSkillInfo> m_GuildSkillInfo;
		/// <summary>
		/// Shared with CopyTo targets by reference, not duplicated.
		/// </summary>
		protected List<BaseAttr> m_qinYanCardList;//寝宴伙伴属性
		/// <summary>
		/// Each probability is stored in an IntSwith. The public property converts the list to and
		/// from ushort values.
		/// </summary>
		protected List<IntSwith> m_WakeupPropPercentList = new List<IntSwith>();//觉醒概率
		protected List<int> m_WakeupBuffList = new List<int>();
		protected Configs.CardBase m_cardBase;
		protected int mMaxHP = 0;
		protected int mPAtk = 0;
		protected int mPDef = 0;
		protected int mMAtk = 0;
		protected int mMDef = 0;
		protected float mSpeed = 0f;
		protected int mPAtkrate = 0;
		protected int mPDefrate = 0;
		protected int mMAtkrate = 0;
		protected int mMDefrate = 0;
		protected float mSpeedPercent = 0f;
		protected float mCRIRate = 0f;
		protected float mFreeCRIRate = 0f;
		protected float mCRIDmgRate = 0f;
		protected float m_dmgRatePercent = 0f;
		protected float m_dmgResistRatePercent = 0f;
		protected int mAtkSpeed = 0;
		protected float mAtkSpeedPercent = 0;
		protected float m_suckPercent = 0f;
		protected float mPBouncePercent = 0;
		protected float mMBouncePercent =0;
		/// <summary>
		/// Both resist factors start at 1 and are changed only by direct assignment or by adding
		/// through AddAttribteValue.
		/// </summary>
		protected float phyResist = 1f;
		private float magResist = 1f;
		protected Dictionary<int, int> m_skillLevelDict = new Dictionary<int, int>();
		/// <summary>
		/// Four skill levels. SetSkillLevelData reads this array one slot behind the skill id
		/// array.
		/// </summary>
		int[] m_bigSkillLevelArray = new int[4];
		public int[] m_bigSkillIdArray = new int[4] { 0, 0, 0, 0 };
		public int[] m_giftsSkillIdArray = new int[5] { 0, 0, 0, 0, 0 };
		/// <summary>
		/// Base power only. PowerCount adds m_skillFightPower on top when read.
		/// </summary>
		protected int mPowerCount = 0;
		/// <summary>
		/// Recomputed from scratch by SetSkillLevelData and SetSkillLevel from the
		/// SkillUpgradeFightPower table.
		/// </summary>
		int m_skillFightPower = 0;
		protected int m_fragmentCount = 0;

		public float m_MaxHpPercent = 0;//生命百分比
		public float m_PAtkPercent = 0;//物攻百分比
		public float m_PDefPercent = 0;//物防百分比
		public float m_MaTkPercent = 0;//魔攻百分比
		public float m_MDefPercent = 0; //魔防百分比
		public float m_SpeedPercent = 0; //移速百分比
		public float m_AtkSpeedPercent = 0; //攻速百分比
		/// <summary>
		/// Fifteen equipment guid slots. A value of 0 means the slot is empty, as AllEquipInfo
		/// checks.
		/// </summary>
		private ulong[] mEquipArray = new ulong[15];
		protected float m_heal = 0f; //治疗效果
		protected float m_hit = 0f; //命中
		protected float m_evade = 0f;//闪避
		protected float m_evadeRecover = 0f;//闪避回血
		protected float m_ignore = 0f;//忽视闪避
		private int m_DisplayLevel = 0;// 展示卡牌等级
		/// <summary>
		/// In the shown code this is only checked for null, in GetSkillLevel, to switch to the
		/// GirlMgr skill lookup.
		/// </summary>
		protected ZhuZhanData m_zhuZhanData;
		private int m_AwakeSkillID = 0; //当前觉醒技能Id
		protected List<ItemDataInfo> m_EquipList;
		/// <summary>
		/// Display names for attribute type ids 0 through 29. GetAttrName falls back to a generated
		/// label for other ids.
		/// </summary>
		protected static Dictionary<int, string> m_attrNameMap = new Dictionary<int, string>()
		{
			{ 0, "未知属性"},
			{ 1, "生命"},
			{ 2, "生命百分比"},
			{ 3, "物攻"},
			{ 4, "物攻百分比"},
			{ 5, "物防"},
			{ 6, "物防百分比"},
			{ 7, "法攻"},
			{ 8, "法攻百分比"},
			{ 9, "法防"},
			{ 10, "法防百分比"},
			{ 11, "移动速度值"},
			{ 12, "移动速度百分比"},
			{ 13, "暴击"},
			{ 14, "抗暴"},
			{ 15, "暴伤加成"},
			{ 16, "伤害加成"},
			{ 17, "伤害减免"},
			{ 18, "攻击速度值"},
			{ 19, "攻击速度百分比"},
			{ 20, "吸血"},
			{ 21, "物攻反弹"},
			{ 22, "法攻反弹"},
			{ 23, "治疗效果"},
			{ 24, "命中"},
			{ 25, "闪避"},
			{ 26, "闪避回血"},
			{ 27, "忽视"},
			{ 28, "物理伤害减免"},
			{ 29, "魔法伤害减免"}
		};
		public BaseAttr()
		{
			this.m_EquipList = new List<ItemDataInfo>();
		}

		public int ServerID
		{
			get { return serverID; }
			set { serverID = value; }
		}

		public int TeamIndex
		{
			get { return m_TeamIndex; }
			set { m_TeamIndex = value; }
		}
		public ulong ServerHandle
		{
			get { return serverHandle; }
			set { serverHandle = value; }
		}

		protected int mLevel
		{
			get { return LevelSwith.Get(); }
			set { LevelSwith.Set(value); }
		}

		protected int mStarLevel
		{
			get { return StartLevelSwith.Get(); }
			set { StartLevelSwith.Set(value); }
		}

		protected int m_TuPoLevel 
		{
			get { return TuPoLevelSwith.Get(); }
			set { TuPoLevelSwith.Set(value); }
		}
		protected int m_WakeupLevel 
		{
			get { return WakeupLevelSwith.Get(); }
			set {WakeupLevelSwith.Set(value);}
		}
		public int TuPoLevel
		{
			get { return m_TuPoLevel; }
			set { m_TuPoLevel = value; }
		}
		public int WakeupLevel
		{
			get { return m_WakeupLevel; }
			set { m_WakeupLevel = value; }
		}
		public MsgData_sRetBeautyInfo_HideMemory GirlInfo
		{
			get { return m_GirlInfo; }
			set { m_GirlInfo = value; }
		}
		public List<MsgData_stGuildSkillInfo> GuildSkillInfo
		{
			get { return m_GuildSkillInfo; }
			set { m_GuildSkillInfo = value; }
		}
		public List<ushort> WakeupPropPercentList 
		{
			get
			{
				// Builds a new list on every read. Callers get a copy, and changing it does not
				// change this card.
				List<ushort> _list = new List<ushort>();
				for (int i = 0; i < m_WakeupPropPercentList.Count; i++)
				{
					_list.Add((ushort)m_WakeupPropPercentList[i].Get());
				}
				return _list;
			}
			set
			{
				// Replaces the whole list. Each ushort is wrapped in a new IntSwith, so the card
				// keeps no link to the list it was given.
				m_WakeupPropPercentList.Clear();
				for (int i = 0; i < value.Count; i++)
				{
					m_WakeupPropPercentList.Add(new IntSwith(value[i]));
				}
			}
		}

		public Configs.CreatureDescNum CreatureDescNum
		{
			get
			{
				return this.mCreatureDescNum;
			}
			set
			{
				this.mCreatureDescNum = value;
			}
		}

		public Configs.CreatureDesc CreatureDesc
		{
			get
			{
				return this.mCreatureDesc;
			}
			set
			{
				this.mCreatureDesc = value;
			}
		}

		public Configs.CreatureDisplayDesc CreatureDisplayDesc
		{
			get
			{
				return this.mCreatureDisplayDesc;
			}
			set
			{
				this.mCreatureDisplayDesc = value;
			}
		}
		public Configs.Card CardRecord
		{
			get
			{
				return this.mCardRecord;
			}
			set
			{
				this.mCardRecord = value;
			}
		}
		public List<BaseAttr> QinYanCardList
		{
			get { return m_qinYanCardList; }
			set { m_qinYanCardList = value; }
		}
		public List<int> WakeupBuffList
		{
			get { return m_WakeupBuffList; }
			set { m_WakeupBuffList = value; }
		}
		public virtual BaseAttr clone()
		{
			return null;
		}
		public virtual void reset()
		{
		}

		/// <summary>
		/// Copies identity, levels, skills, equipment ids and combat stats onto targetObj. Arrays
		/// are copied element by element into the target's existing arrays, so its arrays must be
		/// at least as long as this card's. The skill level dictionary, buff list, QinYan list,
		/// GirlInfo and config records are shared by reference. The wakeup percent list is copied
		/// by value, because its getter builds a new list. The percent bonus fields, TeamIndex,
		/// FragmentCount, DisplayLevel and BigSkillLevelArray are not copied.
		/// </summary>
		public virtual void CopyTo(BaseAttr targetObj)
		{
			targetObj.ResID = this.ResID;
			targetObj.ServerID = this.ServerID;
			targetObj.ServerHandle = this.ServerHandle;
			targetObj.StarLevel = StarLevel;
			targetObj.Level = this.Level;
			targetObj.Exp = this.exp;
			targetObj.StarLevel = this.StarLevel;
			targetObj.WakeupLevel = this.WakeupLevel;
			targetObj.GirlInfo = this.GirlInfo;
			targetObj.WakeupPropPercentList = this.WakeupPropPercentList;
			targetObj.WakeupBuffList = this.WakeupBuffList;
			// Both power parts are copied as raw fields. Going through PowerCount would fold the
			// skill power into the base.
			targetObj.m_skillFightPower = m_skillFightPower;
			targetObj.mPowerCount = mPowerCount;
			for (int i = 0; i < this.BigSkillIdArray.Length; i++)
			{
				targetObj.BigSkillIdArray[i] = this.BigSkillIdArray[i];
			}
			for (int i = 0; i < this.GiftsSkillIdArray.Length; i++)
			{
				targetObj.GiftsSkillIdArray[i] = this.GiftsSkillIdArray[i];
			}
			targetObj.AwakeSkillID = this.AwakeSkillID;
			for (int i = 0; i < this.EquipArray.Length; i++)
			{
				targetObj.EquipArray[i] = this.EquipArray[i];
			}
			targetObj.m_skillLevelDict = this.m_skillLevelDict;
			targetObj.CardBase = this.CardBase;
			targetObj.MaxHP = this.MaxHP;
			targetObj.PAtk = this.PAtk;
			targetObj.PDef = this.PDef;
			targetObj.MAtk = this.MAtk;
			targetObj.MDef = this.MDef;
			targetObj.Speed = this.Speed;
			targetObj.SpeedPercent = this.SpeedPercent;
			targetObj.CRIRate = this.CRIRate;
			targetObj.FreeCRIRate = this.FreeCRIRate;
			targetObj.CRIDmgRate = this.CRIDmgRate;
			targetObj.DmgRatePercent = this.DmgRatePercent;
			targetObj.DmgResistRatePercent = this.DmgResistRatePercent;
			targetObj.AtkSpeed = this.AtkSpeed;
			targetObj.AtkSpeedPercent = this.AtkSpeedPercent;
			targetObj.SuckPercent = this.SuckPercent;
			targetObj.PBouncePercent = this.PBouncePercent;
			targetObj.MBouncePercent = this.MBouncePercent;
			targetObj.PAtkrate = this.PAtkrate;
			targetObj.PDefrate = this.PDefrate;
			targetObj.MAtkrate = this.MAtkrate;
			targetObj.MDefrate = this.MDefrate;
			targetObj.CreatureDesc = this.CreatureDesc;
			targetObj.CreatureDisplayDesc = this.CreatureDisplayDesc;
			targetObj.CardRecord = this.CardRecord;
			targetObj.Heal = this.Heal;
			targetObj.Evade = this.Evade;
			targetObj.Hit = this.Hit;
			targetObj.EvadeRecover = this.EvadeRecover;
			targetObj.Ignore = this.Ignore;
			targetObj.TuPoLevel = this.TuPoLevel;
			targetObj.QinYanCardList = this.QinYanCardList;
			targetObj.PhyResist = this.PhyResist;
			targetObj.MagResist = this.MagResist;
		}

		/// <summary>
		/// Treats this card's stats as percentages of targetObj's stats. For example, a target
		/// MaxHP of 2000 and this MaxHP of 50 give 2000 * 50 / 100 = 1000. Int stats use integer
		/// division, so 333 * 50 / 100 gives 166. The product is taken before the division and must
		/// fit in an int. The two resist factors are copied as they are, not scaled.
		/// </summary>
		public virtual void SummonTo(BaseAttr targetObj)
		{
			targetObj.CardBase = this.CardBase;
			targetObj.MaxHP = targetObj.MaxHP * this.MaxHP / 100;
			targetObj.PAtk = targetObj.PAtk * this.PAtk / 100;
			targetObj.PDef = targetObj.PDef * this.PDef / 100;
			targetObj.MAtk = targetObj.MAtk * this.MAtk / 100;
			targetObj.MDef = targetObj.MDef * this.MDef / 100;
			targetObj.Speed = targetObj.Speed * this.Speed / 100;
			targetObj.SpeedPercent = targetObj.SpeedPercent * this.SpeedPercent / 100;
			targetObj.CRIRate = targetObj.CRIRate * this.CRIRate / 100;
			targetObj.FreeCRIRate = targetObj.FreeCRIRate * this.FreeCRIRate / 100;
			targetObj.CRIDmgRate = targetObj.CRIDmgRate * this.CRIDmgRate / 100;
			targetObj.DmgRatePercent = targetObj.DmgRatePercent * this.DmgRatePercent / 100;
			targetObj.DmgResistRatePercent = targetObj.DmgResistRatePercent * this.DmgResistRatePercent / 100;
			targetObj.AtkSpeed = targetObj.AtkSpeed * this.AtkSpeed / 100;
			targetObj.AtkSpeedPercent = targetObj.AtkSpeedPercent * this.AtkSpeedPercent / 100;
			targetObj.SuckPercent = targetObj.SuckPercent * this.SuckPercent / 100;
			targetObj.PBouncePercent = targetObj.PBouncePercent * this.PBouncePercent / 100;
			targetObj.MBouncePercent = targetObj.MBouncePercent * this.MBouncePercent / 100;
			targetObj.PAtkrate = targetObj.PAtkrate * this.PAtkrate / 100;
			targetObj.PDefrate = targetObj.PDefrate * this.PDefrate / 100;
			targetObj.MAtkrate = targetObj.MAtkrate * this.MAtkrate / 100;
			targetObj.MDefrate = targetObj.MDefrate * this.MDefrate / 100;
			targetObj.Heal = targetObj.Heal * this.Heal / 100;
			targetObj.Evade = targetObj.Evade * this.Evade / 100;
			targetObj.Hit = targetObj.Hit * this.Hit / 100;
			targetObj.EvadeRecover = targetObj.EvadeRecover * this.EvadeRecover / 100;
			targetObj.Ignore = targetObj.Ignore * this.Ignore / 100;
			targetObj.MagResist = this.MagResist;
			targetObj.PhyResist = this.PhyResist;
		}

		/// <summary>
		/// Scales this card's own stats by percent. For example, percent 80 and PAtk 1234 give
		/// 98720 / 100 = 987 after integer division. SuckPercent and the resist factors stay
		/// unchanged.
		/// </summary>
		public virtual void SummonTo(int percent)
		{
			
			MaxHP = percent * MaxHP / 100;
			PAtk =  percent * PAtk/100;
			PDef =  percent * PDef / 100;
			MAtk = percent * MAtk / 100;
			MDef =  percent * MDef / 100;
			Speed =  percent * Speed / 100;
			SpeedPercent =  percent * SpeedPercent / 100;
			CRIRate = percent * CRIRate / 100;
			FreeCRIRate =  percent * FreeCRIRate / 100;
			CRIDmgRate = percent * CRIDmgRate / 100;
			DmgRatePercent = percent * DmgRatePercent / 100;
			DmgResistRatePercent =  percent * DmgResistRatePercent / 100;
			AtkSpeed =  percent * AtkSpeed / 100;
			AtkSpeedPercent = percent * AtkSpeedPercent / 100;
			PBouncePercent = percent *  PBouncePercent /100;
			MBouncePercent = percent * MBouncePercent / 100;
			PAtkrate = percent * PAtkrate / 100;
			PDefrate = percent * PDefrate / 100;
			MAtkrate =  percent * MAtkrate / 100;
			MDefrate =  percent * MDefrate / 100;
			Heal = percent * Heal / 100;
			Evade =  percent * Evade / 100;
			Hit = percent * Hit / 100;
			EvadeRecover =  percent * EvadeRecover / 100;
			Ignore = percent * Ignore / 100;
			MagResist =MagResist;
			PhyResist = PhyResist;
		}

		public Configs.CardBase CardBase
		{
			get { return m_cardBase; }
			set { m_cardBase = value; }
		}
		public float DmgResistRatePercent
		{
			get { return m_dmgResistRatePercent; }
			set { m_dmgResistRatePercent = value; }
		}
		public float DmgRatePercent
		{
			get { return m_dmgRatePercent; }
			set { m_dmgRatePercent = value; }
		}
		public float SuckPercent
		{
			get { return m_suckPercent; }
			set { m_suckPercent = value; }
		}
		public float PhyResist
		{
			get { return phyResist; }
			set { phyResist = value; }
		}
		public float MagResist
		{
			get { return magResist; }
			set { magResist = value; }
		}
		public float Heal
		{
			get { return m_heal; }
			set { m_heal = value; }
		}
		public float Hit
		{
			get { return m_hit; }
			set { m_hit = value; }
		}
		public float Evade
		{
			get { return m_evade; }
			set { m_evade = value; }
		}
		public int FragmentCount
		{
			get { return m_fragmentCount; }
			set { m_fragmentCount = value; }
		}
		public float EvadeRecover
		{
			get { return m_evadeRecover; }
			set { m_evadeRecover = value; }
		}
		public float Ignore
		{
			get { return m_ignore; }
			set { m_ignore = value; }
		}
		public bool IsFragmentFull
		{
			get
			{
				Configs.GlobalConfigure configure = Configs.CsvLoader.GetRecordGlobalConfigure(1);
				string name = this.CardRecord.name;
				// Only star levels above 0 and below CardMgr.MAX_STAR_LEVEL can count as full. All
				// other star levels report false.
				if (StarLevel > 0 && StarLevel < CardMgr.MAX_STAR_LEVEL)
				{
					int fragmentsNeeded = 0;
					// Adds up the fragment costs of the first StarLevel entries in global config
					// record 1. For example, StarLevel 2 with costs starting 10, 20 needs 30
					// fragments.
					for (int i = 0; i < StarLevel; i++)
					{
						fragmentsNeeded += configure.cardUpStar[i];
					}
					return this.m_fragmentCount >= fragmentsNeeded;
				}
				return false;
			}
		}

		public int Level
		{
			get { return mLevel; }
			set { mLevel = value; }
		}
		public int DisplayLevel
		{
			get { return m_DisplayLevel; }
			set { m_DisplayLevel = value; }
		}
		public uint Exp
		{
			get { return exp; }
			set { exp = value; }
		}
		public int StarLevel
		{
			get { return this.mStarLevel; }
			set { this.mStarLevel = value; }
		}
		public string StarLevelView
		{
			// Returns the quality number from QualityInt as text, not the star level.
			get
			{
				return QualityInt.ToString();
			}
		}

		public int QualityInt
		{
			get
			{
				// Caps the card record quality at 5 and adds 1, so values run up to 6. Quality 3
				// gives 4, and quality 7 gives 6.
				return Mathf.Min((int)this.CardRecord.quality, 5) + 1;
			}
		}
		public int QualityTextIndex
		{
			get
			{
				// Offset from QualityInt, so a quality of 1 gives text index 0.
				return QualityInt - 2;
			}
		}

		public void SetLevel(int value)
		{
			// Writes only on a change, so an unchanged value is never set again.
			if (value == this.mLevel)
			{
				return;
			}
			this.mLevel = value;
		}
		public void SetStarLevel(int value)
		{
			if (value == this.mStarLevel)
			{
				return;
			}
			this.mStarLevel = value;
		}
		public int[] BigSkillLevelArray
		{
			get { return m_bigSkillLevelArray; }
			set { m_bigSkillLevelArray = value; }
		}
		/// <summary>
		/// Stores the given array by reference, then rebuilds skill levels and skill fight power.
		/// Skill id slot i takes its level from level array slot i - 1. A slot counts only when the
		/// id and that level are both positive.
		/// </summary>
		public void SetSkillLevelData(int[] skillLevelArray)
		{
			m_bigSkillLevelArray = skillLevelArray;
			this.m_skillFightPower = 0;
			for (int i = 0, imax = this.m_bigSkillIdArray.Length; i < imax; i++)
			{
				if (this.m_bigSkillIdArray[i] > 0 && m_bigSkillLevelArray[i - 1] > 0)
				{
					Configs.SkillDesc skillDesc = Configs.CsvLoader.GetRecordSkillDesc(m_bigSkillIdArray[i]);
					// Adds the entry or overwrites it, so repeated calls never throw on duplicate
					// skill ids.
					if (m_skillLevelDict.ContainsKey(this.m_bigSkillIdArray[i]))
					{
						m_skillLevelDict[this.m_bigSkillIdArray[i]] = m_bigSkillLevelArray[i - 1];
					}
					else
					{
						m_skillLevelDict.Add(this.m_bigSkillIdArray[i], m_bigSkillLevelArray[i - 1]);
					}
					// The power table is keyed by skill level. A level with no row is logged and
					// adds no power.
					Configs.SkillUpgradeFightPower skillLevel = Configs.CsvLoader.GetRecordSkillUpgradeFightPower(m_bigSkillLevelArray[i - 1]);
					if (skillLevel == null)
					{
						LogMgr.UnityError(string.Format("技能:{0}  等级{1} 没有找到配置: SkillUpgradeFightPower.xls ",skillDesc.name, i - 1));
						continue;
					}
					this.m_skillFightPower += skillLevel.fightPower;
				}
			}
		}
		/// <summary>
		/// Adds or overwrites one skill's level, then recomputes skill fight power from the
		/// dictionary for every positive big skill id it contains.
		/// </summary>
		public void SetSkillLevel(int skillID,int level)
		{
			if (m_skillLevelDict.ContainsKey(skillID))
			{
				m_skillLevelDict[skillID] = level;
			}
			else
			{
				m_skillLevelDict.Add(skillID, level);
			}
			this.m_skillFightPower = 0;
			for (int i = 0, imax = this.m_bigSkillIdArray.Length; i < imax; i++)
			{
				if (this.m_bigSkillIdArray[i] > 0 && m_skillLevelDict.ContainsKey(m_bigSkillIdArray[i]))
				{
					Configs.SkillUpgradeFightPower skillLevel = Configs.CsvLoader.GetRecordSkillUpgradeFightPower(m_skillLevelDict[this.m_bigSkillIdArray[i]]);
					this.m_skillFightPower += skillLevel.fightPower;
				}
			}
		}
		public int GetSkillLevel(int skillID)
		{
			int level = -1;
			// TryGetValue sets level to 0 when the skill is missing, so an unknown skill reads as
			// 0 here, not -1.
			m_skillLevelDict.TryGetValue(skillID, out level);
			// A skill with no positive level on a card that has ZhuZhan data is looked up through
			// GirlMgr. That skill's level is returned only when its id matches, and 0 is returned
			// otherwise.
			if (level <= 0 && m_zhuZhanData != null)
			{
				Configs.SkillUpgrade skillUpgrade = GirlMgr.Instance.GetSkill();
				if (skillUpgrade != null)
				{
					if (skillID == skillUpgrade.skillID)
					{
						return skillUpgrade.skillLevel;
					}
					else
					{
						return 0;
					}
				}
				else
				{
					return 0;
				}
			}
			else
			{
				return level;
			}
		}
		public bool checkSkillOpen(int skillID)
		{
			// Id 0 marks an empty skill slot and is never open.
			if (skillID == 0)
			{
				return false;
			}
			int level = GetSkillLevel(skillID);
			Configs.SkillDesc skill = Configs.CsvLoader.GetRecordSkillDesc(skillID);
			// A skill is open once the card's star level reaches the skill's openStarLevel. The
			// skill level does not affect the result.
			if (this.StarLevel < skill.openStarLevel)
			{
				return false;
			}
			return true;
		}
		public int[] BigSkillIdArray
		{
			get
			{
				return m_bigSkillIdArray;
			}
			set
			{
				this.m_bigSkillIdArray = value;
			}
		}
		public int[] GiftsSkillIdArray
		{
			get
			{
				return m_giftsSkillIdArray;
			}
			set
			{
				this.m_giftsSkillIdArray = value;
			}
		}
		public int AwakeSkillID
		{
			get { return m_AwakeSkillID; }
			set { m_AwakeSkillID = value; }
		}
		public ulong[] EquipArray
		{
			get
			{
				return mEquipArray;
			}
			// Clears the cached equipment list so it does not keep entries from the old guid
			// array.
			set
			{
				this.m_EquipList.Clear();
				mEquipArray = value;
			}
		}
		public List<ItemDataInfo> AllEquipInfo
		{
			get
			{
				// When every slot is 0, the cached list is returned as it is, without any bag
				// lookups.
				bool ishave = false;
				for (int i = 0; i < EquipArray.Length; i++)
				{
					if (EquipArray[i] != 0)
					{
						ishave = true;
						break;
					}
				}
				if (ishave)
				{
					this.m_EquipList.Clear();
					// Rebuilds the list from the bag. Guids the bag does not return, including
					// empty slots, are skipped, so the list can be shorter than the slot count.
					for (int i = 0; i < EquipArray.Length; i++)
					{
						ulong guid = EquipArray[i];
						ItemDataInfo info = BagMgr.Instance.GetItemByIndex(guid);
						if (info != null)
						{
							this.m_EquipList.Add(info);
						}
					}
					// Fewer than four resolved items is logged with card and player details, but
					// the partial list is still returned.
					if (m_EquipList.Count < 4)
					{
						LogMgr.UnityError(string.Format("本地数据:卡牌名称：{0} 卡牌id: {1} 装备小于四件，请检查玩家areaId :{2},actorid: {3} ,名称:{4} 数据!!!!!!!!!!!!"
														,mCardRecord.name,mCardRecord.id,LoginWndMgr.mSelServerId,MainRole.Instance.actorid,MainRole.Instance.name));
					}
					return this.m_EquipList;
				}
				else
				{
					return this.m_EquipList;
				}
			}
			set { m_EquipList = value; }
		}

		public int ResID
		{
			get { return m_resId; }
			set { m_resId = value; }
		}
		public int MaxHP
		{
			get
			{
				return mMaxHP;
			}
			set
			{
				mMaxHP = value;
			}
		}

		public int PAtk
		{
			get
			{
				return mPAtk;
			}
			set
			{
				mPAtk = value;
			}
		}

		public int PDef
		{
			get
			{
				return mPDef;
			}
			set
			{
				mPDef = value;
			}
		}

		public int MAtk
		{
			get
			{
				return mMAtk;
			}
			set
			{
				mMAtk = value;
			}
		}

		public int MDef
		{
			get
			{
				return mMDef;
			}
			set
			{
				mMDef = value;
			}
		}

		public int getAtk()
		{
			// Returns the larger of magic and physical attack, so the card's main attack type
			// decides the value.
			return Mathf.Max(mMAtk, mPAtk);
			}

		public float Speed
		{
			get
			{
				return mSpeed;
			}
			set
			{
				mSpeed = value;
			}
		}

		public int PAtkrate
		{
			get
			{
				return mPAtkrate;
			}
			set
			{
				mPAtkrate = value;
			}
		}

		public int PDefrate
		{
			get
			{
				return mPDefrate;
			}
			set
			{
				mPDefrate = value;
			}
		}

		public int MAtkrate
		{
			get
			{
				return mMAtkrate;
			}
			set
			{
				mMAtkrate = value;
			}
		}

		public int MDefrate
		{
			get
			{
				return mMDefrate;
			}
			set
			{
				mMDefrate = value;
			}
		}

		public float SpeedPercent
		{
			get
			{
				return mSpeedPercent;
			}
			set
			{
				mSpeedPercent = value;
			}
		}

		public float CRIRate
		{
			get
			{
				return mCRIRate;
			}
			set
			{
				mCRIRate = value;
			}
		}

		public float FreeCRIRate
		{
			get
			{
				return mFreeCRIRate;
			}
			set
			{
				mFreeCRIRate = value;
			}
		}

		public float CRIDmgRate
		{
			get
			{
				return mCRIDmgRate;
			}
			set
			{
				mCRIDmgRate = value;
			}
		}

		public int AtkSpeed
		{
			get
			{
				return mAtkSpeed;
			}
			set
			{
				mAtkSpeed = value;
			}
		}

		public float AtkSpeedPercent
		{
			get
			{
				return mAtkSpeedPercent;
			}
			set
			{
				mAtkSpeedPercent = value;
			}
		}

		public float PBouncePercent
		{
			get
			{
				return mPBouncePercent;
			}
			set
			{
				mPBouncePercent = value;
			}
		}

		public float MBouncePercent
		{
			get
			{
				return mMBouncePercent;
			}
			set
			{
				mMBouncePercent = value;
			}
		}

		public int PowerCount
		{
			get
			{
				// Reads as base power plus skill fight power, but the setter replaces only the
				// base. Writing PowerCount back to itself would count the skill power twice.
				return mPowerCount + this.m_skillFightPower;
			}
			set
			{
				mPowerCount = value;
			}
		}

		/// <summary>
		/// Applies one bonus, chosen by its AttrEnum type id. For stats with two branches, a value
		/// above 1 is added as a flat amount, truncated for int stats. A value of 1 or less is a
		/// fraction that multiplies the stat. For example, PAtk 200 with 0.15 becomes (int)(200 *
		/// 1.15) = 230, and with 50 it becomes 250. Exactly 1 doubles the stat. Percent-type and
		/// single-branch stats just accumulate the value. Unknown and unlisted ids change nothing.
		/// </summary>
		public void AddAttribteValue(int ntype, float newValue)
		{
			BaseAttr _attr = this;
			AttrEnum attrKey = (AttrEnum)ntype;
			switch (attrKey)
			{
				case AttrEnum.unKnow:
					break;
				case AttrEnum.maxHP:
					if (newValue > 1)
					{
						_attr.MaxHP += (int)newValue;
					}
					else
					{
						_attr.MaxHP = (int)(_attr.MaxHP * (1 + newValue));
					}
					break;
				// The separate percent fields only accumulate here. This method never applies them
				// to the base stats.
				case AttrEnum.maxHpPercent:
					{
						_attr.m_MaxHpPercent += newValue;
						break;
					}
				case AttrEnum.pAtk:
					if (newValue > 1)
					{
						_attr.PAtk += (int)newValue;
					}
					else
					{
						_attr.PAtk = (int)(_attr.PAtk * (1 + newValue));
					}
					break;
				case AttrEnum.pAtkPercent:
					{
						_attr.m_PAtkPercent += newValue;
						break;
					}
				case AttrEnum.pDef:
					if (newValue > 1)
					{
						_attr.PDef += (int)newValue;
					}
					else
					{
						_attr.PDef = (int)(_attr.PDef * (1 + newValue));
					}
					break;
				case AttrEnum.pDefPercent:
					{
						_attr.m_PDefPercent += newValue;
						break;
					}
				case AttrEnum.mAtk:
					if (newValue > 1)
					{
						_attr.MAtk += (int)newValue;
					}
					else
					{
						_attr.MAtk = (int)(_attr.MAtk * (1 + newValue));
					}
					break;
				case AttrEnum.maTkPercent:
					{
						_attr.m_MaTkPercent += newValue;
						break;
					}
				case AttrEnum.mDef:
					if (newValue > 1)
					{
						_attr.MDef += (int)newValue;
					}
					else
					{
						_attr.MDef = (int)(_attr.MDef * (1 + newValue));
					}
					break;
				case AttrEnum.mDefPercent:
					{
						_attr.m_MDefPercent += newValue;
						break;
					}
				case AttrEnum.speed:
					if (newValue > 1)
					{
						_attr.Speed += newValue;
					}
					else
					{
						_attr.Speed = _attr.Speed * (1 + newValue);
					}
					break;
				case AttrEnum.speedPercent:
					_attr.SpeedPercent += newValue;
					break;
				case AttrEnum.cRIRate:
					if (newValue > 1)
					{
						_attr.CRIRate += newValue;
					}
					else
					{
						_attr.CRIRate = _attr.CRIRate * (1 + newValue);
					}
					break;
				case AttrEnum.freeCRIRate:
					if (newValue > 1)
					{
						_attr.FreeCRIRate += newValue;
					}
					else
					{
						_attr.FreeCRIRate = _attr.FreeCRIRate * (1 + newValue);
					}
					break;
				case AttrEnum.cRIDmgRate:
					_attr.CRIDmgRate += newValue;
					break;
				case AttrEnum.dmgRatePercent:
					_attr.DmgRatePercent += newValue;
					break;
				case AttrEnum.dmgResistRatePercent:
					_attr.DmgResistRatePercent += newValue;
					break;
				case AttrEnum.atkSpeed:
					if (newValue > 1)
					{
						_attr.AtkSpeed += (int)newValue;
					}
					else
					{
						_attr.AtkSpeed = (int)(_attr.AtkSpeed * (1 + newValue));
					}
					break;
				case AttrEnum.atkSpeedPercent:
					_attr.AtkSpeedPercent += newValue;
					break;
				case AttrEnum.pBouncePercent:
					_attr.PBouncePercent += newValue;
					break;
				case AttrEnum.mBouncePercent:
					_attr.MBouncePercent += newValue;
					break;
				case AttrEnum.heal:
					_attr.Heal += newValue;
					break;
				case AttrEnum.hit:
					if (newValue > 1)
					{
						_attr.Hit += newValue;
					}
					else
					{
						_attr.Hit = _attr.Hit * (1 + newValue);
					}
					break;
				case AttrEnum.evade:
					if (newValue > 1)
					{
						_attr.Evade += newValue;
					}
					else
					{
						_attr.Evade = _attr.Evade * (1 + newValue);
					}
					break;
				case AttrEnum.evadeRecover:
					if (newValue > 1)
					{
						_attr.EvadeRecover += newValue;
					}
					else
					{
						_attr.EvadeRecover = _attr.EvadeRecover * (1 + newValue);
					}
					break;
				case AttrEnum.ignore:
					_attr.Ignore += newValue;
					break;
				// Resist factors are changed through their fields directly, by plain addition to
				// the starting value of 1.
				case AttrEnum.phyResist:
					_attr.phyResist += newValue;
					break;
				case AttrEnum.magResist:
					_attr.magResist += newValue;
					break;
			}
		}
		/// <summary>
		/// 属性名
		/// </summary>
		public static string GetAttrName(int key)
		{
			// Unmapped keys get a label with the key appended. For example, key 30 becomes the
			// unknown-attribute text followed by 30.
			string value = null;
			m_attrNameMap.TryGetValue(key, out value);
			if (value == null)
			{
				value = "未知属性:" + key;
			}
			return value;
		}
	}
}
