/*
 * Declares configuration row types, one class per table, each made of public fields plus a
 * CopyData method that returns a separate copy of the row. CopyData always creates the copy with
 * the parameterless constructor, so every array field on the copy starts as a fresh array at the
 * length its initializer declares. It then assigns scalars and strings directly and copies array
 * contents element by element into those fresh arrays. No type here calls a member of another
 * type; each copy stands alone. Three nested enums give names to consecutive integer codes
 * starting at zero.
 */
namespace Configs
{
	/// <summary>
	/// The attribute marks the row for serializers that honour System.Serializable, which read and
	/// write its public fields; such a serializer can also replace the array fields with arrays of
	/// whatever length the stored data holds.
	/// </summary>
	[System.Serializable]
	public class StoryTigger
	{

		public int mStoryID;

		public string storyName;

		/// <summary>
		/// Held as sbyte, so only -128 to 127 fit; the nested enums below are int-based, so moving
		/// a value between an sbyte field and an enum member needs an explicit cast either way.
		/// </summary>
		public sbyte mRepeat;

		public sbyte mTouchStyle;

		public int mMapID;

		public int mNPCID;

		/// <summary>
		/// The only floating-point field in this row; CopyData copies it bit for bit, so no
		/// rounding happens in the copy.
		/// </summary>
		public float mNpcBlood;

		public int speechId;

		/// <summary>
		/// Every field here is a value type or a string, so plain assignment is enough. Strings are
		/// immutable, so the copy and the source sharing one string reference cannot affect each
		/// other. A field added later stays at its default on the copy unless a matching assignment
		/// is added below.
		/// </summary>
		public StoryTigger CopyData()
		{
						StoryTigger storyTigger = new StoryTigger ();

						storyTigger.mStoryID = mStoryID;
						storyTigger.storyName = storyName;
						storyTigger.mRepeat = mRepeat;
						storyTigger.mTouchStyle = mTouchStyle;
						storyTigger.mMapID = mMapID;
						storyTigger.mNPCID = mNPCID;
						storyTigger.mNpcBlood = mNpcBlood;
						storyTigger.speechId = speechId;
						return storyTigger;
		}
		/// <summary>
		/// 自定义表
		/// </summary>

		public enum MRepeatEnum
		{
			/// <summary>
			/// ONCE is pinned to 0, and later members count up from it.
			/// </summary>
			ONCE = 0,

			/// <summary>
			/// Has no explicit value, so it takes 1, one more than ONCE.
			/// </summary>
			LOOP,
		}

		/// <summary>
		/// 自定义表
		/// </summary>

		public enum MTouchStyleEnum
		{
			/// <summary>
			/// CHAPTER is pinned to 0 and each following member is one higher, so NPCBLOOD is 3 and
			/// REACH is 10; inserting or reordering members shifts the number of every member after
			/// the change.
			/// </summary>
			CHAPTER = 0,

			FIGHTFRONT,

			FIGHTAFTER,

			NPCBLOOD,

			NPCFIELD,

			GUID,

			SYSTEMGUIDEFRONT,

			SYSTEMFIGHTINGGUIDE,

			SYSTEMGUIDEAFTER,

			LOGINGUIDE,

			REACH,
		}
	}

	[System.Serializable]
	public class Stronger
	{

		public int strongerID;

		public string systemName;

		public string systemSmallName;

		public int systemLevel;

		public int systemStar;

		public string systemIcon;

		public string systemWord;

		/// <summary>
		/// Held as free text like the other string fields here; CopyData copies it as one string
		/// without looking inside it.
		/// </summary>
		public string systemJump;

		public int itemId;

		/// <summary>
		/// Same pattern as the other rows: a new instance, then one assignment per field, with
		/// strings shared by reference.
		/// </summary>
		public Stronger CopyData()
		{
						Stronger stronger = new Stronger ();

						stronger.strongerID = strongerID;
						stronger.systemName = systemName;
						stronger.systemSmallName = systemSmallName;
						stronger.systemLevel = systemLevel;
						stronger.systemStar = systemStar;
						stronger.systemIcon = systemIcon;
						stronger.systemWord = systemWord;
						stronger.systemJump = systemJump;
						stronger.itemId = itemId;
						return stronger;
		}
	}

	[System.Serializable]
	public class SystemScreenConfig
	{

		public int ID;

		/// <summary>
		/// This field and the two after it hold text, not numbers, so any numeric comparison on
		/// them must parse the string first; an empty or null value stays empty or null in the
		/// copy.
		/// </summary>
		public string processorCount;

		public string systemMemorySize;

		public string graphicsShaderLevel;

		/// <summary>
		/// ScreenSize and ID are the only numeric fields in this row.
		/// </summary>
		public float ScreenSize;

		public SystemScreenConfig CopyData()
		{
						SystemScreenConfig systemScreenConfig = new SystemScreenConfig ();

						systemScreenConfig.ID = ID;
						systemScreenConfig.processorCount = processorCount;
						systemScreenConfig.systemMemorySize = systemMemorySize;
						systemScreenConfig.graphicsShaderLevel = graphicsShaderLevel;
						systemScreenConfig.ScreenSize = ScreenSize;
						return systemScreenConfig;
		}
	}

	[System.Serializable]
	public class TeamBossAI
	{

		public int id;

		/// <summary>
		/// The initializer gives each new instance its own ten-slot array. CopyData depends on
		/// this: the copy's array comes from here, not from the source.
		/// </summary>
		public float[] duration = new float[10];

		public int[] evParInt = new int[10];

		public TeamBossAI CopyData()
		{
						TeamBossAI teamBossAI = new TeamBossAI ();

						teamBossAI.id = id;

						// The loop runs over the source's length but writes into the copy's
						// ten-slot array. A source array of ten or fewer copies cleanly, leaving
						// any untouched slots at 0. One longer than ten throws
						// IndexOutOfRangeException, and a null array throws
						// NullReferenceException.
						for(int i=0;i<duration.Length;i++)
						{
							teamBossAI.duration[i] = duration[i];
						}
						// Copying element by element, not assigning the array reference, means a
						// change to the copy's evParInt later never shows up in the source row.
						for(int i=0;i<evParInt.Length;i++)
						{
							teamBossAI.evParInt[i] = evParInt[i];
						}
						return teamBossAI;
		}
	}

	[System.Serializable]
	public class TeamBossUIPanel
	{

		public int id;

		public string name;

		public string desc;

		public string iconClose;

		public string icon;

		public int mapId;

		public string panelName;

		public int level;

		public int order;

		public int parentID;

		/// <summary>
		/// These four two-slot arrays and the seven-slot week array all get fresh instances from
		/// their initializers, which CopyData relies on as its copy targets.
		/// </summary>
		public int[] closeMin = new int[2];

		public int[] startMin = new int[2];

		public int[] startHour = new int[2];

		public int[] closeHour = new int[2];

		/// <summary>
		/// Seven slots; as with the other arrays, a deserialized array of a different length
		/// replaces this one, and CopyData then copies only up to its own seven slots.
		/// </summary>
		public int[] week = new int[7];

		public TeamBossUIPanel CopyData()
		{
						TeamBossUIPanel teamBossUIPanel = new TeamBossUIPanel ();

						teamBossUIPanel.id = id;
						teamBossUIPanel.name = name;
						teamBossUIPanel.desc = desc;
						teamBossUIPanel.iconClose = iconClose;
						teamBossUIPanel.icon = icon;
						teamBossUIPanel.mapId = mapId;
						teamBossUIPanel.panelName = panelName;
						teamBossUIPanel.level = level;
						teamBossUIPanel.order = order;
						teamBossUIPanel.parentID = parentID;

						// The five loops are independent of each other and could run in any order.
						// Each one is bound by the source array's length, so each source array
						// must be no longer than the length its initializer declares.
						for(int i=0;i<closeMin.Length;i++)
						{
							teamBossUIPanel.closeMin[i] = closeMin[i];
						}
						for(int i=0;i<startMin.Length;i++)
						{
							teamBossUIPanel.startMin[i] = startMin[i];
						}
						for(int i=0;i<startHour.Length;i++)
						{
							teamBossUIPanel.startHour[i] = startHour[i];
						}
						for(int i=0;i<closeHour.Length;i++)
						{
							teamBossUIPanel.closeHour[i] = closeHour[i];
						}
						for(int i=0;i<week.Length;i++)
						{
							teamBossUIPanel.week[i] = week[i];
						}
						return teamBossUIPanel;
		}
	}

	[System.Serializable]
	public class Teamboss
	{

		public int id;

		public string name;

		public string iconclose;

		public string iconopen;

		public int level;

		public int times;

		public int mapId;

		public string panelName;

		public int LaststrawAwrdID;

		public int ExtraAwrdID;

		/// <summary>
		/// Lengths differ per array: 3 for KillMin, 6 for each zuduibossfuhuo array and 9 for
		/// AwrdID. Each CopyData loop must fit inside these lengths.
		/// </summary>
		public int[] KillMin = new int[3];

		public int[] zuduibossfuhuoMoney = new int[6];

		public int[] AwrdID = new int[9];

		public int[] zuduibossfuhuoTime = new int[6];

		public Teamboss CopyData()
		{
						Teamboss teamboss = new Teamboss ();

						teamboss.id = id;
						teamboss.name = name;
						teamboss.iconclose = iconclose;
						teamboss.iconopen = iconopen;
						teamboss.level = level;
						teamboss.times = times;
						teamboss.mapId = mapId;
						teamboss.panelName = panelName;
						teamboss.LaststrawAwrdID = LaststrawAwrdID;
						teamboss.ExtraAwrdID = ExtraAwrdID;

						// For example, if a deserializer filled AwrdID with 9 values and KillMin
						// with 2, the loops copy 9 and 2 elements, and the copy's third KillMin
						// slot stays 0.
						for(int i=0;i<KillMin.Length;i++)
						{
							teamboss.KillMin[i] = KillMin[i];
						}
						for(int i=0;i<zuduibossfuhuoMoney.Length;i++)
						{
							teamboss.zuduibossfuhuoMoney[i] = zuduibossfuhuoMoney[i];
						}
						for(int i=0;i<AwrdID.Length;i++)
						{
							teamboss.AwrdID[i] = AwrdID[i];
						}
						for(int i=0;i<zuduibossfuhuoTime.Length;i++)
						{
							teamboss.zuduibossfuhuoTime[i] = zuduibossfuhuoTime[i];
						}
						return teamboss;
		}
	}

	[System.Serializable]
	public class Turntable
	{

		public int id;

		/// <summary>
		/// Only one string field carries the row's content; CopyData shares its reference and does
		/// no parsing.
		/// </summary>
		public string data;

		public int onecost;

		public int morecost;

		public Turntable CopyData()
		{
						Turntable turntable = new Turntable ();

						turntable.id = id;
						turntable.data = data;
						turntable.onecost = onecost;
						turntable.morecost = morecost;
						return turntable;
		}
	}

	[System.Serializable]
	public class UniqueTaskDesc
	{

		public int task;

		public string taskdesc;

		public int smallzoneid;

		public int bigzoneid;

		/// <summary>
		/// Held as sbyte, like mRepeat above; TimetermEnum is int-based, so converting between the
		/// field and the enum needs a cast.
		/// </summary>
		public /*0按天1按周2按月3特定时间点4start结束时间*/ sbyte timeterm;

		public int staryear;

		public int starmonth;

		public int starday;

		public int starhour;

		public int starminute;

		public string timesection;

		public UniqueTaskDesc CopyData()
		{
						UniqueTaskDesc uniqueTaskDesc = new UniqueTaskDesc ();

						// The "this." qualifier reads the same field as a plain "task" would; it
						// changes nothing.
						uniqueTaskDesc.task = this. task;
						uniqueTaskDesc.taskdesc = taskdesc;
						uniqueTaskDesc.smallzoneid = smallzoneid;
						uniqueTaskDesc.bigzoneid = bigzoneid;
						uniqueTaskDesc.timeterm = timeterm;
						uniqueTaskDesc.staryear = staryear;
						uniqueTaskDesc.starmonth = starmonth;
						uniqueTaskDesc.starday = starday;
						uniqueTaskDesc.starhour = starhour;
						uniqueTaskDesc.starminute = starminute;
						uniqueTaskDesc.timesection = timesection;
						return uniqueTaskDesc;
		}
		/// <summary>
		/// 自定义表
		/// </summary>

		public enum /*0按天1按周2按月3特定时间点4start结束时间*/ TimetermEnum
		{
			/// <summary>
			/// Members count up from 0, so EACHWEEK is 1, EACHMONTH 2, SPECTIME 3 and NULL 4. NULL
			/// is an ordinary enum member and has nothing to do with the C# null literal.
			/// </summary>
			EACHDAY = 0,

			EACHWEEK,

			EACHMONTH,

			SPECTIME,

			NULL,
		}
	}

	[System.Serializable]
	public class UnlockUIConfig
	{

		public int id;

		/// <summary>
		/// Every field in this row is an int; any field the source data leaves out keeps the
		/// default of 0.
		/// </summary>
		public int LVL_ZhanYi;

		public int LVL_BiWu;

		public int LVL_RenWu;

		public int LVL_BingShu;

		public int LVL_LianHua;

		public int LVL_ShangCheng;

		public int LVL_DianJingShou;

		public int LVL_JunTun;

		public int LVL_RankPanel;

		public int LVL_MiningAreaPanel;

		public int LVL_Equip_Icon;

		public int LVL_Equip_Uprade;

		public int LVL_Equip_JinJie;

		public int LVL_Equip_QiangHua;

		public int LVL_Bingshu_Uprade;

		public int LVL_Bingshu_JinLian;

		public int LVL_Bingshu_TuPo;

		public int LVL_ZhuZhan_SkillLvlUp;

		public int ZhuZhan_openLevel;

		public int LVL_CARD_SkillUp;

		public int LVL_CARD_UpStar;

		public int LVL_CARD_TuPo;

		public int LVL_CARD_WakeUp;

		public int LVL_STRONG;

		public int LVL_HaremLove;

		public int LVL_HaremSkill;

		public int LVL_CARD_LevelUp;

		/// <summary>
		/// Copies id and 27 further int fields by plain assignment. A field added to the class
		/// needs its own line here, or the copy leaves it at 0.
		/// </summary>
		public UnlockUIConfig CopyData()
		{
						UnlockUIConfig unlockUIConfig = new UnlockUIConfig ();

						unlockUIConfig.id = id;
						unlockUIConfig.LVL_ZhanYi = LVL_ZhanYi;
						unlockUIConfig.LVL_BiWu = LVL_BiWu;
						unlockUIConfig.LVL_RenWu = LVL_RenWu;
						unlockUIConfig.LVL_BingShu = LVL_BingShu;
						unlockUIConfig.LVL_LianHua = LVL_LianHua;
						unlockUIConfig.LVL_ShangCheng = LVL_ShangCheng;
						unlockUIConfig.LVL_DianJingShou = LVL_DianJingShou;
						unlockUIConfig.LVL_JunTun = LVL_JunTun;
						unlockUIConfig.LVL_RankPanel = LVL_RankPanel;
						unlockUIConfig.LVL_MiningAreaPanel = LVL_MiningAreaPanel;
						unlockUIConfig.LVL_Equip_Icon = LVL_Equip_Icon;
						unlockUIConfig.LVL_Equip_Uprade = LVL_Equip_Uprade;
						unlockUIConfig.LVL_Equip_JinJie = LVL_Equip_JinJie;
						unlockUIConfig.LVL_Equip_QiangHua = LVL_Equip_QiangHua;
						unlockUIConfig.LVL_Bingshu_Uprade = LVL_Bingshu_Uprade;
						unlockUIConfig.LVL_Bingshu_JinLian = LVL_Bingshu_JinLian;
						unlockUIConfig.LVL_Bingshu_TuPo = LVL_Bingshu_TuPo;
						unlockUIConfig.LVL_ZhuZhan_SkillLvlUp = LVL_ZhuZhan_SkillLvlUp;
						unlockUIConfig.ZhuZhan_openLevel = ZhuZhan_openLevel;
						unlockUIConfig.LVL_CARD_SkillUp = LVL_CARD_SkillUp;
						unlockUIConfig.LVL_CARD_UpStar = LVL_CARD_UpStar;
						unlockUIConfig.LVL_CARD_TuPo = LVL_CARD_TuPo;
						unlockUIConfig.LVL_CARD_WakeUp = LVL_CARD_WakeUp;
						unlockUIConfig.LVL_STRONG = LVL_STRONG;
						unlockUIConfig.LVL_HaremLove = LVL_HaremLove;
						unlockUIConfig.LVL_HaremSkill = LVL_HaremSkill;
						unlockUIConfig.LVL_CARD_LevelUp = LVL_CARD_LevelUp;
						return unlockUIConfig;
		}
	}

	[System.Serializable]
	public class VIP
	{

		public int id;

		public string name;

		///<summary>
		///原价
		///</summary>

		public int price;

		public string desc;

		///<summary>
		///直接获得元宝数
		///</summary>

		public int yuanbao;

		///<summary>
		///折后价
		///</summary>

		public int discount;

		///<summary>
		///礼包物品Id
		///</summary>

		public int itemid;

		/// <summary>
		/// Copies seven fields, all ints or strings; none are arrays, so no length rules apply.
		/// </summary>
		public VIP CopyData()
		{
						VIP vIP = new VIP ();

						vIP.id = id;
						vIP.name = name;
						vIP.price = price;
						vIP.desc = desc;
						vIP.yuanbao = yuanbao;
						vIP.discount = discount;
						vIP.itemid = itemid;
						return vIP;
		}
	}

	[System.Serializable]
	public class VIPEffect
	{

		///<summary>
		///按照VIPEffectTp顺序排序
		///</summary>

		public int id;

		/// <summary>
		/// The eighteen numbered slots, 0 through 17, are separate fields rather than arrays, each
		/// with a tp and two params. Code cannot loop over them, so reading slot n means naming
		/// tp_n, param1_n and param2_n directly.
		/// </summary>
		public int tp_0;

		public int param1_0;

		public int param2_0;

		public int tp_1;

		public int param1_1;

		public int param2_1;

		public int tp_2;

		public int param1_2;

		public int param2_2;

		public int tp_3;

		public int param1_3;

		public int param2_3;

		public int tp_4;

		public int param1_4;

		public int param2_4;

		public int tp_5;

		public int param1_5;

		public int param2_5;

		public int tp_6;

		public int param1_6;

		public int param2_6;

		public int tp_7;

		public int param1_7;

		public int param2_7;

		public int tp_8;

		public int param1_8;

		public int param2_8;

		public int tp_9;

		public int param1_9;

		public int param2_9;

		public int tp_10;

		public int param1_10;

		public int param2_10;

		public int tp_11;

		public int param1_11;

		public int param2_11;

		public int tp_12;

		public int param1_12;

		public int param2_12;

		public int tp_13;

		public int param1_13;

		public int param2_13;

		public int tp_14;

		public int param1_14;

		public int param2_14;

		public int tp_15;

		public int param1_15;

		public int param2_15;

		public int tp_16;

		public int param1_16;

		public int param2_16;

		public int tp_17;

		public int param1_17;

		public int param2_17;

		/// <summary>
		/// Copies id plus 54 slot fields, three per slot for 18 slots. A new slot needs three new
		/// fields and three new assignments here, or the copy leaves them at 0.
		/// </summary>
		public VIPEffect CopyData()
		{
						VIPEffect vIPEffect = new VIPEffect ();

						vIPEffect.id = id;
						vIPEffect.tp_0 = tp_0;
						vIPEffect.param1_0 = param1_0;
						vIPEffect.param2_0 = param2_0;
						vIPEffect.tp_1 = tp_1;
						vIPEffect.param1_1 = param1_1;
						vIPEffect.param2_1 = param2_1;
						vIPEffect.tp_2 = tp_2;
						vIPEffect.param1_2 = param1_2;
						vIPEffect.param2_2 = param2_2;
						vIPEffect.tp_3 = tp_3;
						vIPEffect.param1_3 = param1_3;
						vIPEffect.param2_3 = param2_3;
						vIPEffect.tp_4 = tp_4;
						vIPEffect.param1_4 = param1_4;
						vIPEffect.param2_4 = param2_4;
						vIPEffect.tp_5 = tp_5;
						vIPEffect.param1_5 = param1_5;
						vIPEffect.param2_5 = param2_5;
						vIPEffect.tp_6 = tp_6;
						vIPEffect.param1_6 = param1_6;
						vIPEffect.param2_6 = param2_6;
						vIPEffect.tp_7 = tp_7;
						vIPEffect.param1_7 = param1_7;
						vIPEffect.param2_7 = param2_7;
						vIPEffect.tp_8 = tp_8;
						vIPEffect.param1_8 = param1_8;
						vIPEffect.param2_8 = param2_8;
						vIPEffect.tp_9 = tp_9;
						vIPEffect.param1_9 = param1_9;
						vIPEffect.param2_9 = param2_9;
						vIPEffect.tp_10 = tp_10;
						vIPEffect.param1_10 = param1_10;
						vIPEffect.param2_10 = param2_10;
						vIPEffect.tp_11 = tp_11;
						vIPEffect.param1_11 = param1_11;
						vIPEffect.param2_11 = param2_11;
						vIPEffect.tp_12 = tp_12;
						vIPEffect.param1_12 = param1_12;
						vIPEffect.param2_12 = param2_12;
						vIPEffect.tp_13 = tp_13;
						vIPEffect.param1_13 = param1_13;
						vIPEffect.param2_13 = param2_13;
						vIPEffect.tp_14 = tp_14;
						vIPEffect.param1_14 = param1_14;
						vIPEffect.param2_14 = param2_14;
						vIPEffect.tp_15 = tp_15;
						vIPEffect.param1_15 = param1_15;
						vIPEffect.param2_15 = param2_15;
						vIPEffect.tp_16 = tp_16;
						vIPEffect.param1_16 = param1_16;
						vIPEffect.param2_16 = param2_16;
						vIPEffect.tp_17 = tp_17;
						vIPEffect.param1_17 = param1_17;
						vIPEffect.param2_17 = param2_17;
						return vIPEffect;
		}
	}

	[System.Serializable]
	public class VipDiscount
	{

		public int id;

		public string desc;

		public int vipLevel;

		public int DiscountFirst;

		public int DiscountLast;

		/// <summary>
		/// itemcnt and itemid both have five slots. Each is copied over its own source length, so
		/// nothing in CopyData checks that the two arrays stay the same length.
		/// </summary>
		public int[] itemcnt = new int[5];

		public int[] itemid = new int[5];

		public VipDiscount CopyData()
		{
						VipDiscount vipDiscount = new VipDiscount ();

						vipDiscount.id = id;
						vipDiscount.desc = desc;
						vipDiscount.vipLevel = vipLevel;
						vipDiscount.DiscountFirst = DiscountFirst;
						vipDiscount.DiscountLast = DiscountLast;

						for(int i=0;i<itemcnt.Length;i++)
						{
							vipDiscount.itemcnt[i] = itemcnt[i];
						}
						for(int i=0;i<itemid.Length;i++)
						{
							vipDiscount.itemid[i] = itemid[i];
						}
						return vipDiscount;
		}
	}

	[System.Serializable]
	public class VipPrize
	{

		///<summary>
		///VIP等级
		///</summary>

		public int viplevel;

		///<summary>
		///奖励元宝数
		///</summary>

		public int yuanbao;

		public string desc;

		public VipPrize CopyData()
		{
						VipPrize vipPrize = new VipPrize ();

						// Copies three fields, including one string shared by reference.
						vipPrize.viplevel = viplevel;
						vipPrize.yuanbao = yuanbao;
						vipPrize.desc = desc;
						return vipPrize;
		}
	}

	[System.Serializable]
	public class Wangzhebaye
	{

		///<summary>
		///全局状态
		///</summary>

		public int stateid;

		public string name;

		public string desc;

		public string icon;

		public int coordinateX;

		public int coordinateY;

		///<summary>
		///开启的王者霸业等级
		///</summary>

		public int level;

		/// <summary>
		/// Nine slots, copied element by element in CopyData; a source longer than nine throws, and
		/// a shorter one leaves the copy's tail at 0.
		/// </summary>
		public int[] showCardID = new int[9];

		public Wangzhebaye CopyData()
		{
						Wangzhebaye wangzhebaye = new Wangzhebaye ();

						wangzhebaye.stateid = stateid;
						wangzhebaye.name = name;
						wangzhebaye.desc = desc;
						wangzhebaye.icon = icon;
						wangzhebaye.coordinateX = coordinateX;
						wangzhebaye.coordinateY = coordinateY;
						wangzhebaye.level = level;

						for(int i=0;i<showCardID.Length;i++)
						{
							wangzhebaye.showCardID[i] = showCardID[i];
						}
						return wangzhebaye;
		}
	}

	[System.Serializable]
	public class WangzhebayeChallenge
	{

		///<summary>
		///挑战的王者对全局状态id
		///</summary>

		public int id;

		/// <summary>
		/// A plain int like the other fields in this row; CopyData copies it without any check.
		/// </summary>
		public int state;

		///<summary>
		///奖励精灵ID
		///</summary>

		public int cardID;

		///<summary>
		///奖励品质
		///</summary>

		public int quality;

		///<summary>
		///缩放比例
		///</summary>

		public int scale;

		///<summary>
		///奖励物品
		///</summary>

		public int itemID;

		/// <summary>
		/// Paired by name with itemID, but nothing here enforces that the two values go together.
		/// </summary>
		public int itemCnt;

		///<summary>
		///挑战的精灵创建ID
		///</summary>

		public int creatureID;

		///<summary>
		///消耗物品ID
		///</summary>

		public int itemID1;

		///<summary>
		///数量
		///</summary>

		public int itemCnt1;

		public WangzhebayeChallenge CopyData()
		{
						WangzhebayeChallenge wangzhebayeChallenge = new WangzhebayeChallenge ();

						wangzhebayeChallenge.id = id;
						wangzhebayeChallenge.state = state;
						wangzhebayeChallenge.cardID = cardID;
						wangzhebayeChallenge.quality = quality;
						wangzhebayeChallenge.scale = scale;
						wangzhebayeChallenge.itemID = itemID;
						wangzhebayeChallenge.itemCnt = itemCnt;
						wangzhebayeChallenge.creatureID = creatureID;
						wangzhebayeChallenge.itemID1 = itemID1;
						wangzhebayeChallenge.itemCnt1 = itemCnt1;
						return wangzhebayeChallenge;
		}
	}

	[System.Serializable]
	public class WbDailyReward
	{

		public int id;

		public string desc;

		public int level;

		/// <summary>
		/// A plain int; CopyData copies it as is, and a missing value defaults to 0.
		/// </summary>
		public int accruedhonor;

		public int itemid;

		public int itemcnt;

		public WbDailyReward CopyData()
		{
						WbDailyReward wbDailyReward = new WbDailyReward ();

						wbDailyReward.id = id;
						wbDailyReward.desc = desc;
						wbDailyReward.level = level;
						wbDailyReward.accruedhonor = accruedhonor;
						wbDailyReward.itemid = itemid;
						wbDailyReward.itemcnt = itemcnt;
						return wbDailyReward;
		}
	}

	[System.Serializable]
	public class WbDamageRank
	{

		public int id;

		///<summary>
		///伤害排名
		///</summary>

		public int rank;

		/// <summary>
		/// Three slots each; the copy loops below depend on these initial lengths.
		/// </summary>
		public int[] itemcnt = new int[3];

		public int[] itemid = new int[3];

		public WbDamageRank CopyData()
		{
						WbDamageRank wbDamageRank = new WbDamageRank ();

						wbDamageRank.id = id;
						wbDamageRank.rank = rank;

						for(int i=0;i<itemcnt.Length;i++)
						{
							wbDamageRank.itemcnt[i] = itemcnt[i];
						}
						for(int i=0;i<itemid.Length;i++)
						{
							wbDamageRank.itemid[i] = itemid[i];
						}
						return wbDamageRank;
		}
	}

	[System.Serializable]
	public class WeekPackage
	{

		public int id;

		///<summary>
		///vip等级
		///</summary>

		public int viplevel;

		public string desc;

		///<summary>
		///原价
		///</summary>

		public int original_price;

		///<summary>
		///折后价
		///</summary>

		public int discount_price;

		/// <summary>
		/// Four slots each, one more than the damage-rank arrays above; the copy loops are bound by
		/// the source length, so the source must not exceed four.
		/// </summary>
		public int[] itemcnt = new int[4];

		public int[] itemid = new int[4];

		public WeekPackage CopyData()
		{
						WeekPackage weekPackage = new WeekPackage ();

						weekPackage.id = id;
						weekPackage.viplevel = viplevel;
						weekPackage.desc = desc;
						weekPackage.original_price = original_price;
						weekPackage.discount_price = discount_price;

						for(int i=0;i<itemcnt.Length;i++)
						{
							weekPackage.itemcnt[i] = itemcnt[i];
						}
						for(int i=0;i<itemid.Length;i++)
						{
							weekPackage.itemid[i] = itemid[i];
						}
						return weekPackage;
		}
	}

	[System.Serializable]
	public class Wing
	{

		/// <summary>
		/// Wing, gem and gemsuit share the same stat block from maxHP through ignore. In that
		/// block, int fields alternate with float fields whose names end in Percent, so a change to
		/// one class's block is likely needed in the other two.
		/// </summary>
		public int id;

		public int type;

		public int level;

		public string name;

		public string show;

		public string uishow;

		public string describe;

		public int skillnum;

		public int upexp;

		public int crit;

		public int item1;

		public int item1num;

		public int item2;

		public int item2num;

		public int maxHP;

		/// <summary>
		/// A float, unlike maxHP just above; CopyData keeps the types apart, so the copy holds both
		/// values unchanged.
		/// </summary>
		public float maxHpPercent;

		public int pAtk;

		public float pAtkPercent;

		public int pDef;

		public float pDefPercent;

		public int mAtk;

		public float maTkPercent;

		public int mDef;

		public float mDefPercent;

		public int speed;

		public float speedPercent;

		public float cRIRate;

		public float freeCRIRate;

		public float cRIDmgRate;

		public float dmgRatePercent;

		public float dmgResistRatePercent;

		public int atkSpeed;

		public float atkSpeedPercent;

		public float suckPercent;

		public float pBouncePercent;

		public float mBouncePercent;

		public float heal;

		public float hit;

		public float evade;

		public float evadeRecover;

		public float ignore;

		/// <summary>
		/// Copies every field by assignment; no arrays here. A stat added to the block must get a
		/// matching line, or the copy reads 0.
		/// </summary>
		public Wing CopyData()
		{
						Wing wing = new Wing ();

						wing.id = id;
						wing.type = type;
						wing.level = level;
						wing.name = name;
						wing.show = show;
						wing.uishow = uishow;
						wing.describe = describe;
						wing.skillnum = skillnum;
						wing.upexp = upexp;
						wing.crit = crit;
						wing.item1 = item1;
						wing.item1num = item1num;
						wing.item2 = item2;
						wing.item2num = item2num;
						wing.maxHP = maxHP;
						wing.maxHpPercent = maxHpPercent;
						wing.pAtk = pAtk;
						wing.pAtkPercent = pAtkPercent;
						wing.pDef = pDef;
						wing.pDefPercent = pDefPercent;
						wing.mAtk = mAtk;
						wing.maTkPercent = maTkPercent;
						wing.mDef = mDef;
						wing.mDefPercent = mDefPercent;
						wing.speed = speed;
						wing.speedPercent = speedPercent;
						wing.cRIRate = cRIRate;
						wing.freeCRIRate = freeCRIRate;
						wing.cRIDmgRate = cRIDmgRate;
						wing.dmgRatePercent = dmgRatePercent;
						wing.dmgResistRatePercent = dmgResistRatePercent;
						wing.atkSpeed = atkSpeed;
						wing.atkSpeedPercent = atkSpeedPercent;
						wing.suckPercent = suckPercent;
						wing.pBouncePercent = pBouncePercent;
						wing.mBouncePercent = mBouncePercent;
						wing.heal = heal;
						wing.hit = hit;
						wing.evade = evade;
						wing.evadeRecover = evadeRecover;
						wing.ignore = ignore;
						return wing;
		}
	}

	[System.Serializable]
	public class Wingskill
	{

		public int id;

		///<summary>
		///目标对象_主技能 id , 目标对象_辅技能 id
		///</summary>

		public string skillarr;

		public Wingskill CopyData()
		{
						Wingskill wingskill = new Wingskill ();

						wingskill.id = id;
						// skillarr is copied whole as one string; CopyData does not split or check
						// the format its note describes.
						wingskill.skillarr = skillarr;
						return wingskill;
		}
	}

	[System.Serializable]
	public class Yuanzheng
	{

		///<summary>
		///支线任务ID
		///</summary>

		public int id;

		public string name;

		public int firstleft;

		public int firstright;

		public int secondleft;

		public int secondright;

		public int targethp;

		public int money;

		public int zhanjiangbi;

		public int diaoluo_id;

		public int diaoluo_num;

		public int dropid;

		/// <summary>
		/// Three slots, copied element by element at the end of CopyData.
		/// </summary>
		public int[] fun = new int[3];

		public Yuanzheng CopyData()
		{
						Yuanzheng yuanzheng = new Yuanzheng ();

						yuanzheng.id = id;
						yuanzheng.name = name;
						yuanzheng.firstleft = firstleft;
						yuanzheng.firstright = firstright;
						yuanzheng.secondleft = secondleft;
						yuanzheng.secondright = secondright;
						yuanzheng.targethp = targethp;
						yuanzheng.money = money;
						yuanzheng.zhanjiangbi = zhanjiangbi;
						yuanzheng.diaoluo_id = diaoluo_id;
						yuanzheng.diaoluo_num = diaoluo_num;
						yuanzheng.dropid = dropid;

						for(int i=0;i<fun.Length;i++)
						{
							yuanzheng.fun[i] = fun[i];
						}
						return yuanzheng;
		}
	}

	[System.Serializable]
	public class YuanzhengBuff
	{

		public int id;

		public int buffid;

		///<summary>
		///概率为万分之n
		///</summary>

		public int rate;

		public YuanzhengBuff CopyData()
		{
						YuanzhengBuff yuanzhengBuff = new YuanzhengBuff ();

						yuanzhengBuff.id = id;
						yuanzhengBuff.buffid = buffid;
						// rate is copied as the raw integer, with no scaling. For example, 2500
						// stays 2500 in the copy, which under the field's note is 2500 out of
						// 10000, or 25 percent.
						yuanzhengBuff.rate = rate;
						return yuanzhengBuff;
		}
	}

	[System.Serializable]
	public class YuanzhengBuffRefresh
	{

		public int id;

		///<summary>
		///刷新BUFF消耗银两数
		///</summary>

		public int gold;

		///<summary>
		///刷新BUFF消耗元宝数
		///</summary>

		public int yuanbao;

		public YuanzhengBuffRefresh CopyData()
		{
						YuanzhengBuffRefresh yuanzhengBuffRefresh = new YuanzhengBuffRefresh ();

						yuanzhengBuffRefresh.id = id;
						// Both costs are copied as raw ints, and neither is checked against zero
						// or a negative value.
						yuanzhengBuffRefresh.gold = gold;
						yuanzhengBuffRefresh.yuanbao = yuanbao;
						return yuanzhengBuffRefresh;
		}
	}

	[System.Serializable]
	public class Zhanchang
	{

		public int id;

		///<summary>
		///战场支持最低等级
		///</summary>

		public int minlevel;

		public int maxlevel;

		public int mapid;

		/// <summary>
		/// min and max each have five slots and are copied by separate loops, so the copy keeps
		/// whatever pairing the source held, element by element.
		/// </summary>
		public int[] min = new int[5];

		public int[] max = new int[5];

		public Zhanchang CopyData()
		{
						Zhanchang zhanchang = new Zhanchang ();

						zhanchang.id = id;
						zhanchang.minlevel = minlevel;
						zhanchang.maxlevel = maxlevel;
						zhanchang.mapid = mapid;

						for(int i=0;i<min.Length;i++)
						{
							zhanchang.min[i] = min[i];
						}
						for(int i=0;i<max.Length;i++)
						{
							zhanchang.max[i] = max[i];
						}
						return zhanchang;
		}
	}

	[System.Serializable]
	public class baguazhen
	{

		///<summary>
		///序号
		///</summary>

		public int id;

		public int[] awarditem = new int[5];

		public int[] mapid = new int[10];

		public baguazhen CopyData()
		{
						// The local shares the class's name. Within this method, baguazhen.id and
						// the other member accesses after the declaration refer to the local
						// instance, not the type; the same pattern repeats in the classes below.
						baguazhen baguazhen = new baguazhen ();

						baguazhen.id = id;

						for(int i=0;i<awarditem.Length;i++)
						{
							baguazhen.awarditem[i] = awarditem[i];
						}
						for(int i=0;i<mapid.Length;i++)
						{
							baguazhen.mapid[i] = mapid[i];
						}
						return baguazhen;
		}
	}

	[System.Serializable]
	public class baohutaozhuanghd
	{

		public int id;

		///<summary>
		///物品id
		///</summary>

		public int itemid;

		///<summary>
		///可领取时积分
		///</summary>

		public int needpoint;

		///<summary>
		///购买积分
		///</summary>

		public int buypoint;

		///<summary>
		///任务图标
		///</summary>

		public string[] taskicon = new string[3];

		///<summary>
		///点击Goto (1任务,2战场， 3元宝商店 4限时商店 5 公会 6王者副本 7武器 8护甲 9宠物
		///</summary>

		public string[] taskgoto = new string[3];

		///<summary>
		///任务描述
		///</summary>

		public string[] taskdesc = new string[3];

		///<summary>
		///花钱购买积分做的任务
		///</summary>

		public int[] buyprice = new int[3];

		///<summary>
		///参与任务时积分
		///</summary>

		public int[] taskid = new int[3];

		///<summary>
		///参与任务积分
		///</summary>

		public int[] itempoint = new int[3];

		///<summary>
		///完成文字
		///</summary>

		public string[] taskiconword = new string[3];

		///<summary>
		///条件id
		///</summary>

		public int[] tiaojian = new int[3];

		/// <summary>
		/// All eight arrays have three slots, so each source array must hold at most three
		/// elements. Shorter ones leave the copy's tail at 0 for int arrays and null for string
		/// arrays.
		/// </summary>
		public baohutaozhuanghd CopyData()
		{
						baohutaozhuanghd baohutaozhuanghd = new baohutaozhuanghd ();

						baohutaozhuanghd.id = id;
						baohutaozhuanghd.itemid = itemid;
						baohutaozhuanghd.needpoint = needpoint;
						baohutaozhuanghd.buypoint = buypoint;

						// String elements are copied by reference, which still gives an
						// independent copy because strings cannot be changed in place.
						for(int i=0;i<taskicon.Length;i++)
						{
							baohutaozhuanghd.taskicon[i] = taskicon[i];
						}
						for(int i=0;i<taskgoto.Length;i++)
						{
							baohutaozhuanghd.taskgoto[i] = taskgoto[i];
						}
						for(int i=0;i<taskdesc.Length;i++)
						{
							baohutaozhuanghd.taskdesc[i] = taskdesc[i];
						}
						for(int i=0;i<buyprice.Length;i++)
						{
							baohutaozhuanghd.buyprice[i] = buyprice[i];
						}
						for(int i=0;i<taskid.Length;i++)
						{
							baohutaozhuanghd.taskid[i] = taskid[i];
						}
						for(int i=0;i<itempoint.Length;i++)
						{
							baohutaozhuanghd.itempoint[i] = itempoint[i];
						}
						for(int i=0;i<taskiconword.Length;i++)
						{
							baohutaozhuanghd.taskiconword[i] = taskiconword[i];
						}
						for(int i=0;i<tiaojian.Length;i++)
						{
							baohutaozhuanghd.tiaojian[i] = tiaojian[i];
						}
						return baohutaozhuanghd;
		}
	}

	[System.Serializable]
	public class bingshuSkill
	{

		public int Id;

		public int Itemid;

		public int skillid;

		public int tupolevel;

		public string desc;

		public bingshuSkill CopyData()
		{
						// Copies five fields; the local named bingshuSkill hides the type name
						// within the method, just as in baguazhen.
						bingshuSkill bingshuSkill = new bingshuSkill ();

						bingshuSkill.Id = Id;
						bingshuSkill.Itemid = Itemid;
						bingshuSkill.skillid = skillid;
						bingshuSkill.tupolevel = tupolevel;
						bingshuSkill.desc = desc;
						return bingshuSkill;
		}
	}

	[System.Serializable]
	public class dengluhuodong
	{

		public int id;

		///<summary>
		///数字1开始， 流水阶段
		///</summary>

		public int indexs;

		///<summary>
		///活动类型，1新区登录礼，2、开服礼   3、登录礼
		///</summary>

		public int activityid;

		///<summary>
		///大类型1 累计资源  2累计充值
		///</summary>

		public int type;

		///<summary>
		///描述
		///</summary>

		public string decs;

		///<summary>
		///物品ID
		///</summary>

		public int itemid;

		///<summary>
		///物品数量
		///</summary>

		public int count;

		public dengluhuodong CopyData()
		{
						dengluhuodong dengluhuodong = new dengluhuodong ();

						// Seven scalar or string assignments and no arrays; decs is copied under
						// its own spelling.
						dengluhuodong.id = id;
						dengluhuodong.indexs = indexs;
						dengluhuodong.activityid = activityid;
						dengluhuodong.type = type;
						dengluhuodong.decs = decs;
						dengluhuodong.itemid = itemid;
						dengluhuodong.count = count;
						return dengluhuodong;
		}
	}

	[System.Serializable]
	public class gem
	{

		///<summary>
		///id+宝石等级（不存表）
		///</summary>

		public int id;

		/// <summary>
		/// gemid is a separate field from id and is copied on its own; CopyData does not derive one
		/// from the other.
		/// </summary>
		public int gemid;

		public int level;

		public int soul;

		public int maxHP;

		public float maxHpPercent;

		public int pAtk;

		public float pAtkPercent;

		public int pDef;

		public float pDefPercent;

		public int mAtk;

		public float maTkPercent;

		public int mDef;

		public float mDefPercent;

		public int speed;

		public float speedPercent;

		public float cRIRate;

		public float freeCRIRate;

		public float cRIDmgRate;

		public float dmgRatePercent;

		public float dmgResistRatePercent;

		public int atkSpeed;

		public float atkSpeedPercent;

		public float suckPercent;

		public float pBouncePercent;

		public float mBouncePercent;

		public float heal;

		public float hit;

		public float evade;

		public float evadeRecover;

		public float ignore;

		/// <summary>
		/// Same stat-block copy as Wing, plus the gem-specific id, gemid, level and soul.
		/// </summary>
		public gem CopyData()
		{
						gem gem = new gem ();

						gem.id = id;
						gem.gemid = gemid;
						gem.level = level;
						gem.soul = soul;
						gem.maxHP = maxHP;
						gem.maxHpPercent = maxHpPercent;
						gem.pAtk = pAtk;
						gem.pAtkPercent = pAtkPercent;
						gem.pDef = pDef;
						gem.pDefPercent = pDefPercent;
						gem.mAtk = mAtk;
						gem.maTkPercent = maTkPercent;
						gem.mDef = mDef;
						gem.mDefPercent = mDefPercent;
						gem.speed = speed;
						gem.speedPercent = speedPercent;
						gem.cRIRate = cRIRate;
						gem.freeCRIRate = freeCRIRate;
						gem.cRIDmgRate = cRIDmgRate;
						gem.dmgRatePercent = dmgRatePercent;
						gem.dmgResistRatePercent = dmgResistRatePercent;
						gem.atkSpeed = atkSpeed;
						gem.atkSpeedPercent = atkSpeedPercent;
						gem.suckPercent = suckPercent;
						gem.pBouncePercent = pBouncePercent;
						gem.mBouncePercent = mBouncePercent;
						gem.heal = heal;
						gem.hit = hit;
						gem.evade = evade;
						gem.evadeRecover = evadeRecover;
						gem.ignore = ignore;
						return gem;
		}
	}

	[System.Serializable]
	public class gemsuit
	{

		public int id;

		/// <summary>
		/// The only field that gemsuit adds before the shared stat block; it is copied like the
		/// rest.
		/// </summary>
		public int totallevel;

		public int maxHP;

		public float maxHpPercent;

		public int pAtk;

		public float pAtkPercent;

		public int pDef;

		public float pDefPercent;

		public int mAtk;

		public float maTkPercent;

		public int mDef;

		public float mDefPercent;

		public int speed;

		public float speedPercent;

		public float cRIRate;

		public float freeCRIRate;

		public float cRIDmgRate;

		public float dmgRatePercent;

		public float dmgResistRatePercent;

		public int atkSpeed;

		public float atkSpeedPercent;

		public float suckPercent;

		public float pBouncePercent;

		public float mBouncePercent;

		public float heal;

		public float hit;

		public float evade;

		public float evadeRecover;

		public float ignore;

		/// <summary>
		/// Copies id, totallevel and the full stat block by assignment.
		/// </summary>
		public gemsuit CopyData()
		{
						gemsuit gemsuit = new gemsuit ();

						gemsuit.id = id;
						gemsuit.totallevel = totallevel;
						gemsuit.maxHP = maxHP;
						gemsuit.maxHpPercent = maxHpPercent;
						gemsuit.pAtk = pAtk;
						gemsuit.pAtkPercent = pAtkPercent;
						gemsuit.pDef = pDef;
						gemsuit.pDefPercent = pDefPercent;
						gemsuit.mAtk = mAtk;
						gemsuit.maTkPercent = maTkPercent;
						gemsuit.mDef = mDef;
						gemsuit.mDefPercent = mDefPercent;
						gemsuit.speed = speed;
						gemsuit.speedPercent = speedPercent;
						gemsuit.cRIRate = cRIRate;
						gemsuit.freeCRIRate = freeCRIRate;
						gemsuit.cRIDmgRate = cRIDmgRate;
						gemsuit.dmgRatePercent = dmgRatePercent;
						gemsuit.dmgResistRatePercent = dmgResistRatePercent;
						gemsuit.atkSpeed = atkSpeed;
						gemsuit.atkSpeedPercent = atkSpeedPercent;
						gemsuit.suckPercent = suckPercent;
						gemsuit.pBouncePercent = pBouncePercent;
						gemsuit.mBouncePercent = mBouncePercent;
						gemsuit.heal = heal;
						gemsuit.hit = hit;
						gemsuit.evade = evade;
						gemsuit.evadeRecover = evadeRecover;
						gemsuit.ignore = ignore;
						return gemsuit;
		}
	}

	[System.Serializable]
	public class heroPoints
	{

		///<summary>
		///流水ID
		///</summary>

		public int id;

		///<summary>
		///宠物ID
		///</summary>

		public int PetID;

		///<summary>
		///升级单个属性点增加的英雄点数
		///</summary>

		public int Points;

		public heroPoints CopyData()
		{
						heroPoints heroPoints = new heroPoints ();

						// Three int fields copied directly; a value of 0 in Points copies as 0
						// with no check.
						heroPoints.id = id;
						heroPoints.PetID = PetID;
						heroPoints.Points = Points;
						return heroPoints;
		}
	}

	[System.Serializable]
	public class illegalChar
	{

		///<summary>
		///序号
		///</summary>

		public int id;

		///<summary>
		///类型
		///</summary>

		public string name;

		public illegalChar CopyData()
		{
						illegalChar illegalChar = new illegalChar ();

						// Copies the two fields; a null name stays null in the copy.
						illegalChar.id = id;
						illegalChar.name = name;
						return illegalChar;
		}
	}

	/// <summary>
	/// Unlike the other rows here, this class has no System.Serializable attribute; its CopyData
	/// works the same way regardless.
	/// </summary>
	public class itempower
	{

		///<summary>
		///序号
		///</summary>

		public int id;

		///<summary>
		///道具名称
		///</summary>

		public string name;

		///<summary>
		///道具ID
		///</summary>

		public int itemid;

		///<summary>
		///技能ID
		///</summary>

		public int skillid;

		///<summary>
		///战力值
		///</summary>

		public int power;

		/// <summary>
		/// Copies all five fields by assignment, and the local named itempower hides the type name
		/// inside the method.
		/// </summary>
		public itempower CopyData()
		{
						itempower itempower = new itempower ();

						itempower.id = id;
						itempower.name = name;
						itempower.itemid = itemid;
						itempower.skillid = skillid;
						itempower.power = power;
						return itempower;
		}
	}
}
