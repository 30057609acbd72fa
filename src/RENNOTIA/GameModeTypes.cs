using Configs;

namespace RENNOTIA
{
    /// <summary>
    /// The kind of fight the game manager runs (GameMgr.PvpType, OnlineGameMgr.GameType).
    /// </summary>
    public enum PVP_TYPE
    {
        PVP_TYPE_NONE = 0,
        PVP_TYPE_NOPE,
        PVP_TYPE_ARENA,
        PVP_TYPE_COMPETE,
        PVP_TYPE_DUGEON,
        PVP_TYPE_DUOBAO,
        PVP_TYPE_GUILDBOSS,
        PVP_TYPE_GUILDWAR,
        PVP_TYPE_MOBA,
        PVP_TYPE_PLAYGROUND,
        PVP_TYPE_REAL_TIME,
        PVP_TYPE_TAKE_LOVE,
        PVP_TYPE_TEAM_BOSS,
        PVP_TYPE_WORLDBOSS_DOUBLEATK,
        PVP_TYPE_YUANZHENG,
    }

    /// <summary>
    /// A saved lineup of the role (MainRole.GetTeamByType, sendReqTeamSave). Team t is slot t - 1
    /// of a viewed actor's teams: 1 is the main lineup (CardMgr.TeamDict[1]), 2 to 5 the lineups of
    /// the four kingdoms (WangZheTeamUI: kingdom + 1), 7 the league trial team, 8 to 12 the five
    /// league finals teams (round r uses 8 + r), 15 the arena defence (teams[14]).
    /// CAMP_ENEMY is the camp of remote players in a fight (ActorBase.TeamType), 1 as in
    /// OnlineGameMgr.
    /// </summary>
    public enum TeamType
    {
        CAMP_ENEMY = 1,
        TEAM_RESERVER = 1,
        TEAM_LEAGUE_TRIAL = 7,
        TEAM_LEAGUE_FINALS_1 = 8,
        TEAM_LEAGUE_1 = TEAM_LEAGUE_FINALS_1,
        TEAM_ARENA_DEFENDER = 15,
    }

    /// <summary>
    /// Index into a viewed actor's teams (slot = TeamType - 1).
    /// </summary>
    public enum TEAM_TYPE
    {
        CHASION_ARENABATTLE_TEAM = TeamType.TEAM_ARENA_DEFENDER - 1,
    }

    /// <summary>
    /// Keys of CardMgr.TeamDict (team ids from 1).
    /// </summary>
    public static class eBattleArrayType
    {
        public const int GongChengList = (int)TeamType.TEAM_RESERVER;
    }

    public enum CARD_DATASOURCE
    {
        TEAM = TeamType.TEAM_RESERVER,
    }

    /// <summary>
    /// Map function systems (MapDesc.functionSystem, MapDesc.FunctionSystemEnum) under the names
    /// the modes use. They are int constants because the callers compare them with the sbyte
    /// column and pass them to GetByFunctionSystem(sbyte).
    /// </summary>
    public static class GameFunctionSystem
    {
        public const int League = (int)MapDesc.FunctionSystemEnum.LG;
        public const int LeagueReplay = (int)MapDesc.FunctionSystemEnum.LR;
    }

    public static class GameFunctionSystemType
    {
        public const int GFS_1v1_lianzhanMoba = (int)MapDesc.FunctionSystemEnum.MO;
    }

    public static class FunctionSystem
    {
        public const int FS_ARENA = (int)MapDesc.FunctionSystemEnum.ARENA;
        public const int FS_DIVINE_TREE = (int)MapDesc.FunctionSystemEnum.DAILY;
        public const int FS_HERO_WAY = (int)MapDesc.FunctionSystemEnum.CREAM;
        public const int RealMoba = (int)MapDesc.FunctionSystemEnum.MO3;
    }

    public static class FunctionSystemEnum
    {
        public const int ETCDUNGEON_TYPE = (int)MapDesc.FunctionSystemEnum.DAILY;
    }

    /// <summary>
    /// Expedition (YuanZhengMgr) fights run on arena maps, so FUNCTION_SYSTEM_YUANZHENG is the
    /// arena code.
    /// </summary>
    public static class FUNCTION_SYSTEM
    {
        public const int FUNCTION_SYSTEM_ARENA = (int)MapDesc.FunctionSystemEnum.ARENA;
        public const int FUNCTION_SYSTEM_DUOBAO = (int)MapDesc.FunctionSystemEnum.DUOBAO;
        public const int FUNCTION_SYSTEM_YUANZHENG = (int)MapDesc.FunctionSystemEnum.ARENA;
        public const int FUNCTION_SYSTEM_BREAK_ARRAY = (int)MapDesc.FunctionSystemEnum.CONQUERTHEWORLD;
    }

    /// <summary>
    /// FUNCTION_NCCOPY is the elite copy (1), counted with the common copies (0) as FbPassMgr
    /// counts stars.
    /// </summary>
    public static class EFuctionSystem
    {
        public const int FUNCTION_NONE = (int)MapDesc.FunctionSystemEnum.COMMON;
        public const int FUNCTION_NCCOPY = (int)MapDesc.FunctionSystemEnum.CREAM;
    }

    public static class GAME_SECNE_TYPE
    {
        public const int GAME_SECNE_SIEGEWARFARE = (int)MapDesc.FunctionSystemEnum.MO;
    }

    public static class FUBENTYPE
    {
        public const int FUBENTYPE_DUOBAO = (int)MapDesc.FunctionSystemEnum.DUOBAO;
    }

    /// <summary>
    /// Chapter kind of a map (MapDesc.type).
    /// </summary>
    public enum MPA_CHAPTER_TYPE
    {
        EM_CHAPTER_TYPE_SELECTION = 0,
    }

    /// <summary>
    /// Activity table ids of the guild war: 20 the sign-up, 21 the war (CorpsBattleMgr).
    /// </summary>
    public enum ActivityRealmEnum
    {
        REALM_GUILD_ENTER = 20,
        REALM_GUILD_ATTACK = 21,
    }

    /// <summary>
    /// Store ids of CommonMallUI.m_StoreType (Store table storetype): the arena store of the
    /// offline arena, and the store of the real-time arenas (SoloMatchUI and GongChengUI use 4).
    /// </summary>
    public enum MallSource
    {
        mPvPStore = 3,
    }

    public enum MallStoreType
    {
        ArenaStore = 4,
    }

    /// <summary>
    /// The battlefield's rune store (store id 6, the one no other screen opens).
    /// </summary>
    public enum ShopType
    {
        STORE_RUNE = 6,
    }

    /// <summary>
    /// Chat channel (cid) of a chat message: 0 private, 3 guild, 10 world, 11 system.
    /// </summary>
    public enum CHAT_TYPE
    {
        CHAT_TYPE_PRIVATE = 0,
        CHAT_TYPE_AREA = 1,
        CHAT_TYPE_JUNTUAN = 3,
        CHAT_TYPE_PUBLIC = 10,
        CHAT_TYPE_SYSTEM = 11,
    }

    /// <summary>
    /// Channel argument of NetLogicGame.sendChat (an int).
    /// </summary>
    public static class EnumChatType
    {
        public const int ECT_WORLD = (int)CHAT_TYPE.CHAT_TYPE_PUBLIC;
    }

    /// <summary>
    /// Kind of a system message (ShellMgr.OutputSysMsg); the same order as
    /// ScreenFlyoutTextImpl.FLYOUT_TYPE, whose 0 flies right.
    /// </summary>
    public enum SYSMSG_TYPE
    {
        SMT_PUSHUP = 1,
        SMT_TIMEOUT = 2,
    }

    public enum SYSMSG_COLOR
    {
        SMC_NORMAL = 0,
        SMC_RED = 1,
    }

    /// <summary>
    /// The type argument of NetLogicGame.sendReqActorViewData (a byte); 2 is the plain look at a
    /// player that most screens send.
    /// </summary>
    public static class eActorViewActorDataReqType
    {
        public const byte OnClickLook = 2;
    }

    public enum ACTORVIEWTYPE
    {
        ACTORVIEWTYPE_DUOBAO = 2,
    }

    public enum ViewDataType
    {
        VIEWDATATYPE_SKYLADDER = 2,
    }

    /// <summary>
    /// Kind of a sendGetAchieveAward claim: 1 an achievement (DailyTaskPanel), 2 the main task.
    /// </summary>
    public enum AWARD
    {
        AT_ACHIEVE = 1,
    }

    /// <summary>
    /// Event ids of the Achieve table (Achieve.eventid); 3 is a cleared dungeon (AchieveMgr).
    /// </summary>
    public enum ACHIEVEMENT_TYPE
    {
        AT_DROP_EQUIP = 3,
        AT_BUY_BAOWU,
    }

    /// <summary>
    /// The type argument of NetLogicGame.sendGetReqEnterBossFB (a byte, 1 by default).
    /// </summary>
    public static class BossEnterType
    {
        public const byte BET_NORMAL_ENTERBOSS = 1;
    }

    /// <summary>
    /// Result byte of a server reply; 0 is success.
    /// </summary>
    public enum ERROR_STATE
    {
        SUC = 0,
    }

    /// <summary>
    /// Result byte of a challenge; 0 is the loss ChallengeTeamManager reports when the team died.
    /// </summary>
    public enum CHALLENGE_RESULT
    {
        CHALLENGE_FAIL = 0,
    }

    public enum EQUIPFORGEFIGHTRESULT
    {
        EQUIPFORGEFIGHTRESULT_WIN = 1,
    }

    /// <summary>
    /// The win argument of CorpsBattleMgr.CalculateResult (an int).
    /// </summary>
    public static class PVP_RET_TAG
    {
        public const int PVP_RET_NONE = 0;
    }

    /// <summary>
    /// Target kinds of sendCompleteFubenTarget (an int).
    /// </summary>
    public enum CfgTargetType
    {
        TreasureHunting = 1,
    }

    /// <summary>
    /// Loaded scenes the loading code tells apart (ResourceLoader.LoadLevel).
    /// </summary>
    public enum ESceneState
    {
        ESS_RoleSelection,
    }

    /// <summary>
    /// Common UI sound ids (AudioDesc ids) for AudioMgr.PlayUISound; a hero level-up sounds as in
    /// CUUplevel.
    /// </summary>
    public static class AUDIO_SOUND_COMMON_ID
    {
        public const int ASCI_UI_WUJIANGUP = 100056;
        public const int ASCI_UI_WUJIANGTUPO = 100057;
    }

    /// <summary>
    /// The attribute a buff effect changes (ChangeAttrEffect.GetChangeAttrType); None for a key
    /// that names no attribute.
    /// </summary>
    public enum ChangeAttrType
    {
        None = 0,
    }
}

namespace RENNOTIA
{
    /// <summary>
    /// Where an item's source row (ItemSourceType table) leads, in the order sourceWindow checks
    /// them: a stage or gathering map (param is a map id) or a feature's screen.
    /// </summary>
    public enum ItemJumpType
    {
        JT_Stage = 1,
        JT_CaiJi,
        JT_Shop,
        JT_ChouKa,
        JT_Pvp,
        JT_ZhanQuTask,
        JT_ZhenGuanZhanJiang,
        JT_DuoBao,
        JT_DailyDungeon,
        JT_SouthSavagry,
        JT_HeroChallenge,
        JT_EightDiamondDungeon,
        JT_Arena,
        JT_LegionCraft,
        JT_GodBeastHall,
        JT_BloodHall,
        JT_Recahrge,
        JT_Sign,
        JT_VipPanel,
        JT_WorldBossPanel,
        JT_DailyTask,
        JT_NewZhenZhan,
        JT_OnlineGift,
        JT_Activity,
        JT_WuDaoHui,
        GT_Friend,
        GT_SpecialHero,
        GT_Convert,
    }
}
