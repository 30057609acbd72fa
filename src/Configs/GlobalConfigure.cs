/*
 * Holds one record of global tuning values as public fields and lets callers take an independent
 * copy through CopyData. The field initializers give each array a fixed length whenever an
 * instance is constructed, so a fresh object already has zero-filled int arrays and null-filled
 * string arrays. CopyData builds such a fresh object, assigns the scalar and string fields
 * directly, then copies the 22 arrays element by element. The copy therefore shares no array with
 * the source, and callers that edit the copy's arrays leave the source's arrays unchanged.
 */
using System;

namespace Configs
{
	/// <summary>
	/// The Serializable attribute lets .NET serializers that honour it store and restore the
	/// instance's fields. An array restored from data has whatever length the data held, not the
	/// initializer's length, and that length matters to CopyData.
	/// </summary>
	[Serializable]
	public class GlobalConfigure
	{
		/// <summary>
		/// Plain int fields default to 0 until set, so a value that was never loaded reads as 0 in
		/// both the source and any copy.
		/// </summary>
		public int id;
		public int chouka1;
		public int chouka10;
		public int pubtongCoung;
		public int zhaomulinId;
		public int wzbyTimes;
		public int wzbyMapId;
		public int wzbyFreeNumber;
		public int wzbyFreshCast;
		public int wzbyFirstBuyTimesMoney;
		public int wzbyBuyTimesMoney;
		public int richangfubensecondrefreshyuanbao;
		public int richangfubenfirstrefreshyuanbao;
		public int richangfubenfreerefreshtimes;
		public int richangfubentimes;
		public int richangfubenstar;
		public int shouchongId;
		public int jingyanshu1;
		public int jingyanshu2;
		public int jingyanshu3;
		public int jingyanshu4;
		public int jingyanshu5;
		public int LoginStoryID;
		public int fightStoryID;
		public int GuideSwitchCaptain;
		public int GuideMapid;
		public int GongChengTimes;
		public int TaoFaTimes;
		public int YuanZhengTimes;
		public int JiGuanTimes;
		public int baguazhen_feng;
		public int baguazhen_huo;
		public int baguazhen_lei;
		public int baguazhen_bing;
		public int GeneralChipsExchangePerDay;
		public int goldchest;
		public int goldkey;
		public int goldkeypack;
		public int goldkeypacksale;
		public int westernmoney;
		public int fly;
		public int commonsoul;
		public int buytili;
		public int buyhuoli;
		public int skyladderCDEraseYuanbao;
		public int skyladderBuyTimesYuanbao;
		public int duobaohuoli;
		public int bloodbattlecoin;
		public int siegecoin;
		public int createGuildCost;
		/// <summary>
		/// String fields start as null; CopyData hands the same string reference to the copy, which
		/// is enough because strings cannot be changed in place.
		/// </summary>
		public string GuildGuizhe;
		public int sevendayTimeout;
		public int openServerFund;
		public int PetLianHuaLevel;
		public int siege;
		public int makeloveyuanbao;
		public int GemSourceId;
		public int SceneGold;
		public int BagCountLimitJewel;
		public int BagCountLimitBaoWu;
		public int BagCountLimitEquip;
		public int BagCountLimitOther;
		public int FingerGuessingvip;
		public int FingerGuessingTime;
		public int FingerGuessingCost;
		public int friendMinLevel;
		public int friend_acceptphy_times;
		public int friend_giveasphy_value;
		public int DailyHaremRob;
		public int powerrank;
		public int powerranksettlement;
		public int powerrankclose;
		public int VipPrize;
		public int VipPrizeclose;
		public int SingleRechargeLag;
		public int SingleRechargeclose;
		public int FundTotalPrizeclose;
		public int powerranklibao;
		public int HaremProbability;
		public int SignWeekOpenTime;
		public int DepositpakOpenTime;
		public int monthcardputuId;
		public int monthcardpzhizunId;
		public int monthcardpZhongShenId;
		public int monthcardputuBuyId;
		public int monthcardpzhizunBuyId;
		public int monthcardpZhongShenBuyId;
		public int ZhanzhanSweepLevel;
		public int Duobao5timesVip;
		public int Duobao5timesLvl;
		public int DailyHaremRobPrize;
		public int BattleTargetFrame;
		public int TargetFrame;
		public int ZztxSweepMoney;
		public int HaremSwitch;
		public int BaoWuHDOpenDay;
		public int xilianGoldCount;
		public int xilianItem;
		public int xilianItemcount;
		public int xilianmin;
		public int xilianmax;
		public int kuangdongTime;
		public int defendTime;
		public int gainTime;
		public int delayTime;
		public int delayCost;
		public int spyCost;
		public int captureTime;
		public int monthbuqianyuanbao1;
		public int monthbuqianlimit;
		public int guildmoney;
		public int guilddevote;
		public int fightauto;
		public string Wdbossgift;
		public int spyCost_id;
		public int recoverRSFTInterval;
		public int recoverRSFTValue;
		public int RSFTValueMax;
		public int ConquerYuanbao;
		public int Heram;
		public string DateTaskOpenTime;
		public string DateTaskCloseTime;
		public int juexingOpenStar;
		public int GodCardBox1;
		public int GodCardBox10;
		public int GodCardBox50;
		public int GodCardBoxID;
		public int PointSetsitem;
		public string ProblemFeedback;
		/// <summary>
		/// Arrays are allocated here with fixed lengths (six entries for this one), so an instance
		/// made by the constructor, including the target inside CopyData, starts with arrays of
		/// exactly these sizes filled with zeros.
		/// </summary>
		public int[] lianhuaYuanbao = new int[6];
		public int ForageMoney;
		public int ForageNum;
		/// <summary>
		/// Three entries; MeirenTeamOpenVIP further down has the same length but is a separate
		/// array with its own copy loop.
		/// </summary>
		public int[] MeirenTeamOpenLV = new int[3];
		public int GuildFightNum;
		public int[] HaremMaterialPrize = new int[4];
		public int realtime1v1timesMoba1;
		public int realtime1v1timesMoba2;
		public int[] CardTrans = new int[5];
		/// <summary>
		/// A string array starts with three null entries; CopyData copies the references one by
		/// one, so a null entry stays null in the copy.
		/// </summary>
		public string[] wujiangmiaoshu = new string[3];
		public int[] DepositID = new int[5];
		public int[] HaremMaterial = new int[4];
		public int[] DepositNum = new int[5];
		public int SevenexStart;
		/// <summary>
		/// Eight entries here and fifteen in cardUpStar further down; the two arrays are sized and
		/// copied independently.
		/// </summary>
		public int[] cardUpStarLevel = new int[8];
		public int[] GeneralChipsCount = new int[5];
		public int[] BingShuUnlock = new int[4];
		public int victory_1V1;
		public int victory_3V3;
		public int RechargeBackLoop;
		public int GuildForage;
		public int GuildFightSwitch;
		public int LiansaiSwitch;
		public string[] HaremSound = new string[3];
		public int[] LoginCard = new int[3];
		public int[] MeirenTeamOpenVIP = new int[3];
		public int match_1V1;
		public int[] GeneralChipsPerChouKa = new int[3];
		public int SimritiLevel;
		public int SimritiYuanbao;
		/// <summary>
		/// jingyanshuid is an array separate from the scalar fields jingyanshu1 to jingyanshu5;
		/// CopyData copies the scalars by assignment and this array by its own loop.
		/// </summary>
		public int[] jingyanshuid = new int[5];
		public string[] wujiangjineng = new string[3];
		public int ChangeLevel;
		public int WdBfreetimes;
		public int JiFen;
		public int JiFenMax;
		public int JiFenMin;
		public int GuildFightMoney;
		public int GuildFightCd;
		public int MeirenTjiangli;
		public int MeirenTtime;
		public int MeirenWujLv;
		public int PVP_time;
		public int DuoBao_fen;
		public int First_Meiren;
		public int First_MeirenOpenLevel;
		public int SoloMatchWinRank;
		public int SoloMatchLoseRank;
		public int GongChengWinRank;
		public int GongChengLoseRank;
		/// <summary>
		/// The float fields default to 0.0f and are copied by plain assignment, so CopyData does no
		/// rounding or conversion.
		/// </summary>
		public float power_atk;
		public float power_def;
		public float power_blood;
		public int skyladderMinLevel;
		public int[] HaremAudio = new int[3];
		public int[] cardUpStar = new int[15];
		public float hurtEffect;
		public float hurtShowEffect;
		public float bossqijue;
		public int Ywulianchou;
		public int XwulianchouTimes;
		public int zuduibosschuzhan;
		public int zuduibosszongcishu;
		public int wingskillyuanbao;
		public int liangcaoduihuan;
		public int wingdrop;
		public int wingskilldrop;
		public int wingbaseexp;
		public int GuildSkillUpItem;
		public int gongchengzhanbaoming;
		public int[] gem = new int[6];
		public int ForageAwarditem;
		public int ForageAwardcnt;
		public int Foragetoplimit;
		public int[] BSChooseItemID = new int[4];
		/// <summary>
		/// Last declared array; like the others it is copied in its own loop near the end of
		/// CopyData.
		/// </summary>
		public int[] HaremMaterialNum = new int[4];

		/// <summary>
		/// Does nothing itself, but the field initializers above still run on each call, and they
		/// give a new instance its fixed-size arrays before CopyData writes into them.
		/// </summary>
		public GlobalConfigure()
		{
		}

		/// <summary>
		/// Returns a new instance whose fields hold the same values as this one, with arrays that
		/// are new objects rather than shared references. Each loop reads the source array's length
		/// and writes into the target's fixed-length array, so a source array must not be longer
		/// than its initializer length: if lianhuaYuanbao held 7 entries, the write at index 6 into
		/// the target's 6-entry array would throw IndexOutOfRangeException. A shorter source leaves
		/// the remaining target entries at 0 or null. A null source array throws
		/// NullReferenceException when its Length is read.
		/// </summary>
		public GlobalConfigure CopyData()
		{
			// The new object is built through the parameterless constructor, so its arrays already
			// exist at their initializer sizes and only need their elements filled.
			GlobalConfigure pDst = new GlobalConfigure();

			// Value fields are copied by assignment; their order has no effect, because no
			// assignment reads a field of the target.
			pDst.id = this.id;
			pDst.chouka1 = this.chouka1;
			pDst.chouka10 = this.chouka10;
			pDst.pubtongCoung = this.pubtongCoung;
			pDst.zhaomulinId = this.zhaomulinId;
			pDst.wzbyTimes = this.wzbyTimes;
			pDst.wzbyMapId = this.wzbyMapId;
			pDst.wzbyFreeNumber = this.wzbyFreeNumber;
			pDst.wzbyFreshCast = this.wzbyFreshCast;
			pDst.wzbyFirstBuyTimesMoney = this.wzbyFirstBuyTimesMoney;
			pDst.wzbyBuyTimesMoney = this.wzbyBuyTimesMoney;
			pDst.richangfubensecondrefreshyuanbao = this.richangfubensecondrefreshyuanbao;
			pDst.richangfubenfirstrefreshyuanbao = this.richangfubenfirstrefreshyuanbao;
			pDst.richangfubenfreerefreshtimes = this.richangfubenfreerefreshtimes;
			pDst.richangfubentimes = this.richangfubentimes;
			pDst.richangfubenstar = this.richangfubenstar;
			pDst.shouchongId = this.shouchongId;
			pDst.jingyanshu1 = this.jingyanshu1;
			pDst.jingyanshu2 = this.jingyanshu2;
			pDst.jingyanshu3 = this.jingyanshu3;
			pDst.jingyanshu4 = this.jingyanshu4;
			pDst.jingyanshu5 = this.jingyanshu5;
			pDst.LoginStoryID = this.LoginStoryID;
			pDst.fightStoryID = this.fightStoryID;
			pDst.GuideSwitchCaptain = this.GuideSwitchCaptain;
			pDst.GuideMapid = this.GuideMapid;
			pDst.GongChengTimes = this.GongChengTimes;
			pDst.TaoFaTimes = this.TaoFaTimes;
			pDst.YuanZhengTimes = this.YuanZhengTimes;
			pDst.JiGuanTimes = this.JiGuanTimes;
			pDst.baguazhen_feng = this.baguazhen_feng;
			pDst.baguazhen_huo = this.baguazhen_huo;
			pDst.baguazhen_lei = this.baguazhen_lei;
			pDst.baguazhen_bing = this.baguazhen_bing;
			pDst.GeneralChipsExchangePerDay = this.GeneralChipsExchangePerDay;
			pDst.goldchest = this.goldchest;
			pDst.goldkey = this.goldkey;
			pDst.goldkeypack = this.goldkeypack;
			pDst.goldkeypacksale = this.goldkeypacksale;
			pDst.westernmoney = this.westernmoney;
			pDst.fly = this.fly;
			pDst.commonsoul = this.commonsoul;
			pDst.buytili = this.buytili;
			pDst.buyhuoli = this.buyhuoli;
			pDst.skyladderCDEraseYuanbao = this.skyladderCDEraseYuanbao;
			pDst.skyladderBuyTimesYuanbao = this.skyladderBuyTimesYuanbao;
			pDst.duobaohuoli = this.duobaohuoli;
			pDst.bloodbattlecoin = this.bloodbattlecoin;
			pDst.siegecoin = this.siegecoin;
			pDst.createGuildCost = this.createGuildCost;
			// Only the string reference is copied; both objects point at the same immutable text,
			// and a null source value stays null.
			pDst.GuildGuizhe = this.GuildGuizhe;
			pDst.sevendayTimeout = this.sevendayTimeout;
			pDst.openServerFund = this.openServerFund;
			pDst.PetLianHuaLevel = this.PetLianHuaLevel;
			pDst.siege = this.siege;
			pDst.makeloveyuanbao = this.makeloveyuanbao;
			pDst.GemSourceId = this.GemSourceId;
			pDst.SceneGold = this.SceneGold;
			pDst.BagCountLimitJewel = this.BagCountLimitJewel;
			pDst.BagCountLimitBaoWu = this.BagCountLimitBaoWu;
			pDst.BagCountLimitEquip = this.BagCountLimitEquip;
			pDst.BagCountLimitOther = this.BagCountLimitOther;
			pDst.FingerGuessingvip = this.FingerGuessingvip;
			pDst.FingerGuessingTime = this.FingerGuessingTime;
			pDst.FingerGuessingCost = this.FingerGuessingCost;
			pDst.friendMinLevel = this.friendMinLevel;
			pDst.friend_acceptphy_times = this.friend_acceptphy_times;
			pDst.friend_giveasphy_value = this.friend_giveasphy_value;
			pDst.DailyHaremRob = this.DailyHaremRob;
			pDst.powerrank = this.powerrank;
			pDst.powerranksettlement = this.powerranksettlement;
			pDst.powerrankclose = this.powerrankclose;
			pDst.VipPrize = this.VipPrize;
			pDst.VipPrizeclose = this.VipPrizeclose;
			pDst.SingleRechargeLag = this.SingleRechargeLag;
			pDst.SingleRechargeclose = this.SingleRechargeclose;
			pDst.FundTotalPrizeclose = this.FundTotalPrizeclose;
			pDst.powerranklibao = this.powerranklibao;
			pDst.HaremProbability = this.HaremProbability;
			pDst.SignWeekOpenTime = this.SignWeekOpenTime;
			pDst.DepositpakOpenTime = this.DepositpakOpenTime;
			pDst.monthcardputuId = this.monthcardputuId;
			pDst.monthcardpzhizunId = this.monthcardpzhizunId;
			pDst.monthcardpZhongShenId = this.monthcardpZhongShenId;
			pDst.monthcardputuBuyId = this.monthcardputuBuyId;
			pDst.monthcardpzhizunBuyId = this.monthcardpzhizunBuyId;
			pDst.monthcardpZhongShenBuyId = this.monthcardpZhongShenBuyId;
			pDst.ZhanzhanSweepLevel = this.ZhanzhanSweepLevel;
			pDst.Duobao5timesVip = this.Duobao5timesVip;
			pDst.Duobao5timesLvl = this.Duobao5timesLvl;
			pDst.DailyHaremRobPrize = this.DailyHaremRobPrize;
			pDst.BattleTargetFrame = this.BattleTargetFrame;
			pDst.TargetFrame = this.TargetFrame;
			pDst.ZztxSweepMoney = this.ZztxSweepMoney;
			pDst.HaremSwitch = this.HaremSwitch;
			pDst.BaoWuHDOpenDay = this.BaoWuHDOpenDay;
			pDst.xilianGoldCount = this.xilianGoldCount;
			pDst.xilianItem = this.xilianItem;
			pDst.xilianItemcount = this.xilianItemcount;
			pDst.xilianmin = this.xilianmin;
			pDst.xilianmax = this.xilianmax;
			pDst.kuangdongTime = this.kuangdongTime;
			pDst.defendTime = this.defendTime;
			pDst.gainTime = this.gainTime;
			pDst.delayTime = this.delayTime;
			pDst.delayCost = this.delayCost;
			pDst.spyCost = this.spyCost;
			pDst.captureTime = this.captureTime;
			pDst.monthbuqianyuanbao1 = this.monthbuqianyuanbao1;
			pDst.monthbuqianlimit = this.monthbuqianlimit;
			pDst.guildmoney = this.guildmoney;
			pDst.guilddevote = this.guilddevote;
			pDst.fightauto = this.fightauto;
			// This string is copied by reference like the others, so later assigning a new string
			// to either object's field leaves the other object's field unchanged.
			pDst.Wdbossgift = this.Wdbossgift;
			pDst.spyCost_id = this.spyCost_id;
			pDst.recoverRSFTInterval = this.recoverRSFTInterval;
			pDst.recoverRSFTValue = this.recoverRSFTValue;
			pDst.RSFTValueMax = this.RSFTValueMax;
			pDst.ConquerYuanbao = this.ConquerYuanbao;
			pDst.Heram = this.Heram;
			pDst.DateTaskOpenTime = this.DateTaskOpenTime;
			pDst.DateTaskCloseTime = this.DateTaskCloseTime;
			pDst.juexingOpenStar = this.juexingOpenStar;
			pDst.GodCardBox1 = this.GodCardBox1;
			pDst.GodCardBox10 = this.GodCardBox10;
			pDst.GodCardBox50 = this.GodCardBox50;
			pDst.GodCardBoxID = this.GodCardBoxID;
			pDst.PointSetsitem = this.PointSetsitem;
			pDst.ProblemFeedback = this.ProblemFeedback;
			pDst.ForageMoney = this.ForageMoney;
			pDst.ForageNum = this.ForageNum;
			pDst.GuildFightNum = this.GuildFightNum;
			pDst.realtime1v1timesMoba1 = this.realtime1v1timesMoba1;
			pDst.realtime1v1timesMoba2 = this.realtime1v1timesMoba2;
			pDst.SevenexStart = this.SevenexStart;
			pDst.victory_1V1 = this.victory_1V1;
			pDst.victory_3V3 = this.victory_3V3;
			pDst.RechargeBackLoop = this.RechargeBackLoop;
			pDst.GuildForage = this.GuildForage;
			pDst.GuildFightSwitch = this.GuildFightSwitch;
			pDst.LiansaiSwitch = this.LiansaiSwitch;
			pDst.match_1V1 = this.match_1V1;
			pDst.SimritiLevel = this.SimritiLevel;
			pDst.SimritiYuanbao = this.SimritiYuanbao;
			pDst.ChangeLevel = this.ChangeLevel;
			pDst.WdBfreetimes = this.WdBfreetimes;
			pDst.JiFen = this.JiFen;
			pDst.JiFenMax = this.JiFenMax;
			pDst.JiFenMin = this.JiFenMin;
			pDst.GuildFightMoney = this.GuildFightMoney;
			pDst.GuildFightCd = this.GuildFightCd;
			pDst.MeirenTjiangli = this.MeirenTjiangli;
			pDst.MeirenTtime = this.MeirenTtime;
			pDst.MeirenWujLv = this.MeirenWujLv;
			pDst.PVP_time = this.PVP_time;
			pDst.DuoBao_fen = this.DuoBao_fen;
			pDst.First_Meiren = this.First_Meiren;
			pDst.First_MeirenOpenLevel = this.First_MeirenOpenLevel;
			pDst.SoloMatchWinRank = this.SoloMatchWinRank;
			pDst.SoloMatchLoseRank = this.SoloMatchLoseRank;
			pDst.GongChengWinRank = this.GongChengWinRank;
			pDst.GongChengLoseRank = this.GongChengLoseRank;
			// Floats are copied by assignment, so values such as 0.5f or NaN arrive unchanged.
			pDst.power_atk = this.power_atk;
			pDst.power_def = this.power_def;
			pDst.power_blood = this.power_blood;
			pDst.skyladderMinLevel = this.skyladderMinLevel;
			pDst.hurtEffect = this.hurtEffect;
			pDst.hurtShowEffect = this.hurtShowEffect;
			pDst.bossqijue = this.bossqijue;
			pDst.Ywulianchou = this.Ywulianchou;
			pDst.XwulianchouTimes = this.XwulianchouTimes;
			pDst.zuduibosschuzhan = this.zuduibosschuzhan;
			pDst.zuduibosszongcishu = this.zuduibosszongcishu;
			pDst.wingskillyuanbao = this.wingskillyuanbao;
			pDst.liangcaoduihuan = this.liangcaoduihuan;
			pDst.wingdrop = this.wingdrop;
			pDst.wingskilldrop = this.wingskilldrop;
			pDst.wingbaseexp = this.wingbaseexp;
			pDst.GuildSkillUpItem = this.GuildSkillUpItem;
			pDst.gongchengzhanbaoming = this.gongchengzhanbaoming;
			pDst.ForageAwarditem = this.ForageAwarditem;
			pDst.ForageAwardcnt = this.ForageAwardcnt;
			pDst.Foragetoplimit = this.Foragetoplimit;

			// Arrays are copied by index rather than by assigning the reference, so the copy owns
			// its storage: setting pDst.lianhuaYuanbao[0] = 5 later does not change
			// this.lianhuaYuanbao[0]. The loop bound is the source length, which is six for an
			// array built by the initializer, giving indices 0 to 5.
			for (int i = 0; i < lianhuaYuanbao.Length; i++)
			{
				pDst.lianhuaYuanbao[i] = this.lianhuaYuanbao[i];
			}

			for (int i = 0; i < MeirenTeamOpenLV.Length; i++)
			{
				pDst.MeirenTeamOpenLV[i] = this.MeirenTeamOpenLV[i];
			}

			for (int i = 0; i < HaremMaterialPrize.Length; i++)
			{
				pDst.HaremMaterialPrize[i] = this.HaremMaterialPrize[i];
			}

			for (int i = 0; i < CardTrans.Length; i++)
			{
				pDst.CardTrans[i] = this.CardTrans[i];
			}

			// For string arrays the loop copies references, so each entry in the copy points at
			// the same string as the matching source entry, while the array object itself is new.
			for (int i = 0; i < wujiangmiaoshu.Length; i++)
			{
				pDst.wujiangmiaoshu[i] = this.wujiangmiaoshu[i];
			}

			for (int i = 0; i < DepositID.Length; i++)
			{
				pDst.DepositID[i] = this.DepositID[i];
			}

			for (int i = 0; i < HaremMaterial.Length; i++)
			{
				pDst.HaremMaterial[i] = this.HaremMaterial[i];
			}

			for (int i = 0; i < DepositNum.Length; i++)
			{
				pDst.DepositNum[i] = this.DepositNum[i];
			}

			// The source length drives the loop, so if this array had been replaced with a shorter
			// one of three entries, only indices 0 to 2 would be written and indices 3 to 7 of the
			// target would stay 0.
			for (int i = 0; i < cardUpStarLevel.Length; i++)
			{
				pDst.cardUpStarLevel[i] = this.cardUpStarLevel[i];
			}

			for (int i = 0; i < GeneralChipsCount.Length; i++)
			{
				pDst.GeneralChipsCount[i] = this.GeneralChipsCount[i];
			}

			for (int i = 0; i < BingShuUnlock.Length; i++)
			{
				pDst.BingShuUnlock[i] = this.BingShuUnlock[i];
			}

			// This string array is also copied by reference per entry, so a null entry in the
			// source stays null in the copy.
			for (int i = 0; i < HaremSound.Length; i++)
			{
				pDst.HaremSound[i] = this.HaremSound[i];
			}

			for (int i = 0; i < LoginCard.Length; i++)
			{
				pDst.LoginCard[i] = this.LoginCard[i];
			}

			for (int i = 0; i < MeirenTeamOpenVIP.Length; i++)
			{
				pDst.MeirenTeamOpenVIP[i] = this.MeirenTeamOpenVIP[i];
			}

			for (int i = 0; i < GeneralChipsPerChouKa.Length; i++)
			{
				pDst.GeneralChipsPerChouKa[i] = this.GeneralChipsPerChouKa[i];
			}

			for (int i = 0; i < jingyanshuid.Length; i++)
			{
				pDst.jingyanshuid[i] = this.jingyanshuid[i];
			}

			for (int i = 0; i < wujiangjineng.Length; i++)
			{
				pDst.wujiangjineng[i] = this.wujiangjineng[i];
			}

			for (int i = 0; i < HaremAudio.Length; i++)
			{
				pDst.HaremAudio[i] = this.HaremAudio[i];
			}

			// The longest array in the class, fifteen entries, is copied the same way as the
			// others.
			for (int i = 0; i < cardUpStar.Length; i++)
			{
				pDst.cardUpStar[i] = this.cardUpStar[i];
			}

			for (int i = 0; i < gem.Length; i++)
			{
				pDst.gem[i] = this.gem[i];
			}

			for (int i = 0; i < BSChooseItemID.Length; i++)
			{
				pDst.BSChooseItemID[i] = this.BSChooseItemID[i];
			}

			// HaremMaterialNum, HaremMaterial and HaremMaterialPrize all hold four entries, but
			// each has its own loop, so resizing one initializer affects only that array's copy.
			for (int i = 0; i < HaremMaterialNum.Length; i++)
			{
				pDst.HaremMaterialNum[i] = this.HaremMaterialNum[i];
			}

			// The caller receives the only reference to the new object; the copy leaves this
			// instance unmodified.
			return pDst;
		}

	}

}
