/// <summary>
/// Game-wide enumerations for clip shapes, card camps and jobs, mail, main UI areas and buttons,
/// mining levels, ranks, sign-in records, skill tips and version kinds. In MainUIButtonFunType,
/// RankType and VERSION the values are not contiguous, so a member count does not equal the highest
/// value, and looping from the first value to the last reaches numbers that have no name.
/// </summary>
[System.Serializable]
public enum CLIPSHAPE_TYPE
{
    CST_SQUARE = 0,
    CST_SECTOR = 1,
}

/// <summary>
/// Camps start at 1, so default(CardCamp), which is 0, names no camp.
/// </summary>
public enum CardCamp
{
    CAMP_WEI = 1,
    CAMP_SHU = 2,
    CAMP_WU = 3,
    CAMP_QUN = 4,
}

public enum CardJob
{
    JOB_WuJiang = 1,
    JOB_RouDun = 2,
    JOB_MouShi = 3,
    JOB_FuZHu = 4,
}

public enum LuaEnumType
{
    AAA = 1,
    BBB = 2,
    CCC = 3,
    DDD = 4,
}

public enum MailType
{
    MT_NORMAL = 0,
    MT_AWARD = 1,
    MT_HUODONG = 2,
}

public enum MainUIAreaType
{
    LeftBottom = 1,
    BottomLeft = 2,
    BottomRight = 3,
    Right = 4,
    UpRight = 5,
    UpLeft = 6,
}

/// <summary>
/// Values run from 1 to 23 and then jump to 33, skipping 24 to 32, 35, 37, 42 and 45 to 47. Casting
/// an int that falls in a gap, such as 24, gives a value with no member name.
/// </summary>
public enum MainUIButtonFunType
{
    type_RenWu = 1,
    type_YouJian = 2,
    type_HaoYou = 3,
    type_LiaoTian = 4,
    type_WuJiang = 5,
    type_WuJiangTuPo = 6,
    type_BaoWu = 7,
    type_MeiRen = 8,
    type_BaoShi = 9,
    type_BaoGuo = 10,
    type_LianHua = 11,
    type_JunTuan = 12,
    type_ChuangGuan = 13,
    type_ZhanYi = 14,
    type_JingJi = 15,
    type_BianQiang = 16,
    type_ShangCheng = 17,
    type_ZhaoMu = 18,
    type_PaiHangBang = 19,
    type_QiTianFuLi = 20,
    type_JingCaiHuoDong = 21,
    type_DengluSongLi = 22,
    type_ShouChong = 23,
    type_YueKa = 33,
    type_MeiRenYinDao = 34,
    type_Recahrge = 36,
    type_VipRecharge = 38,
    type_MonthSigin = 39,
    type_RechargeBack = 40,
    type_BaoWuOperating = 41,
    type_MeiRenDuoAi = 43,
    type_Discountstores = 44,
    type_AcitiveBox = 48,
    type_AcitiveCard = 49,
    type_League = 50,
    type_FortuneCat = 51,
    type_NewFeature = 52,
    type_Wheel = 53,
}

public enum MiningAreaLevel
{
    Default = 0,
    Level1 = 1,
    Level2 = 2,
    Level3 = 3,
}

/// <summary>
/// All is 3, which is the bitwise OR of U3dObj (1) and NetObj (2).
/// </summary>
public enum ObjAmbig
{
    None = 0,
    U3dObj = 1,
    NetObj = 2,
    All = 3,
}

public enum ROB_TYPE
{
    DEPART = 0,
    ROB = 1,
    BB = 2,
}

/// <summary>
/// Values are sparse: 1, 4 to 7, 21, 23, 24, 26, 27, 29 and 100.
/// </summary>
public enum RankType
{
    None = 0,
    mTeamForceRank = 1,
    mPassLevelStarRank = 4,
    WordBossAtkRank = 5,
    mPvPRank = 6,
    mArmyGroupOffer = 7,
    mConquerTheWorld = 21,
    DaliyTeamForceRank = 23,
    GodCardIntegralRank = 24,
    GodCardIntegralRankOld = 26,
    PvpRongYuAwardRank = 27,
    GuildPointRank = 29,
    mGuildHurtRank = 100,
}

public enum SignRecordItemType
{
    CAN_SIGN = 0,
    CAN_RET = 1,
    REGISTED = 2,
    INVALID = 3,
}

public enum SkillTipsType
{
    AIEventTalk = 0,
    BuffTips = 1,
    DropExpTips = 2,
}

public enum VERSION
{
    GameVersion = 1,
    ProgramVersion = 5,
}
