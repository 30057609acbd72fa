/*
 * Keeps one MainPanelMgr component alive across scene loads and uses it to register the game's
 * screens by name. The Instance getter finds or creates the component, and the Unity callbacks
 * (Awake, OnDestroy, OnApplicationQuit) keep the static m_instance pointing at that one object.
 * Start adds two helper components to the same GameObject. Init drops what was registered before,
 * registers every path/name pair, and then opens a first screen. A caller can choose that screen
 * by calling gotoPanel before Init, through a static field that is read once and then cleared.
 */
using UnityEngine;
using System;
using RENNOTIA;

/// <summary>
/// Derives from PanelManager, which supplies RegPanel, ShowPanel, ShowDialog and Release.
/// AddComponent&lt;MainPanelMgr&gt; compiles here, so the class is a Unity component and lives on a
/// GameObject.
/// </summary>
public class MainPanelMgr : PanelManager
{
    /// <summary>
    /// Holds the single live instance. Awake and the Instance getter set it, and OnDestroy and
    /// OnApplicationQuit clear it. Comparisons to null use Unity's overloaded equality, so a
    /// destroyed component counts as null.
    /// </summary>
    private static MainPanelMgr m_instance;
    /// <summary>
    /// Static, so the name outlives any one instance and any scene load. gotoPanel sets it and
    /// showFirstPanel reads it once, then sets it back to null.
    /// </summary>
    private static string m_firstPanel;
    /// <summary>
    /// Stays null until Start runs. Code that reads mutexDialogMgr before this component's first
    /// Start gets null.
    /// </summary>
    private MutexDialogMgr m_mutexDialogMgr;

    /// <summary>
    /// A protected constructor stops outside code from calling new on this component. Instances
    /// come only from the scene or from AddComponent in the Instance getter.
    /// </summary>
    protected MainPanelMgr()
    {
    }

    /// <summary>
    /// Exposes the MutexDialogMgr that Start attached to this same GameObject.
    /// </summary>
    public MutexDialogMgr mutexDialogMgr
    {
        get
        {
            return this.m_mutexDialogMgr;
        }
    }

    /// <summary>
    /// Lazy accessor. It reuses the cached instance, otherwise searches the loaded scenes, and as a
    /// last step builds a new GameObject to hold the component.
    /// </summary>
    public static MainPanelMgr Instance
    {
        get
        {
            // A destroyed instance also passes this test because of Unity's null overload, so the
            // getter then finds or builds a replacement.
            if (m_instance == null)
            {
                // FindObjectOfType returns only active objects. If the only MainPanelMgr in the
                // scene is inactive, the code falls through and creates a second one.
                m_instance = UnityEngine.Object.FindObjectOfType(typeof(MainPanelMgr)) as MainPanelMgr;
                // Runs only when no active MainPanelMgr exists anywhere in the loaded scenes.
                if (m_instance == null)
                {
                    // The log line appears only on this creation path, not when an existing object
                    // is found.
                    LogMgr.UnityLog("Create Instance : " + typeof(MainPanelMgr).ToString());
                    // The new GameObject is named after the type, which makes the created instance
                    // easy to pick out in the hierarchy.
                    GameObject obj = new GameObject(typeof(MainPanelMgr).ToString());
                    // On an active object, AddComponent runs Awake at once. Awake sees m_instance
                    // still null and stores the new component, so this assignment stores the same
                    // reference again.
                    m_instance = obj.AddComponent<MainPanelMgr>();
                }
            }

            // Runs on every access, not only on creation, so a scene-placed instance also survives
            // later scene loads once Instance has been read. Unity applies DontDestroyOnLoad only
            // to root GameObjects.
            UnityEngine.Object.DontDestroyOnLoad(m_instance.gameObject);
            return m_instance;
        }
    }

    /// <summary>
    /// Only records the name and opens nothing. It takes effect only if Init runs afterwards. For
    /// example, gotoPanel("ArenaUI") followed by Init shows ArenaUI instead of PanelMainUI.
    /// </summary>
    public static void gotoPanel(string panelName)
    {
        m_firstPanel = panelName;
    }

    /// <summary>
    /// Enforces a single instance when a second MainPanelMgr appears, for example when a scene that
    /// holds one is loaded again after the first instance was kept alive.
    /// </summary>
    public virtual void Awake()
    {
        // The m_instance == this case covers a component that the Instance getter already found by
        // search before its own Awake ran.
        if (m_instance == null || m_instance == this)
        {
            m_instance = this;
        }
        else
        {
            // Destroys the whole GameObject, not just this component, so anything else on a
            // duplicate object goes too. Unity defers the destruction to the end of the frame.
            UnityEngine.Object.Destroy(gameObject);
        }
    }

    /// <summary>
    /// Start runs after Awake and before this component's first Update. Callers that need
    /// mutexDialogMgr must wait until then.
    /// </summary>
    void Start()
    {
        // Stored, so other code can reach this manager through the mutexDialogMgr property.
        m_mutexDialogMgr = base.gameObject.AddComponent<MutexDialogMgr>();

        // Added to the same object without keeping a reference. It shares this GameObject's
        // lifetime and its DontDestroyOnLoad status.
        base.gameObject.AddComponent<RoleLeveUpMgr>();
    }

    /// <summary>
    /// Drops the static reference at quit. A later read of Instance, while the last objects are
    /// torn down, would search or create again.
    /// </summary>
    public virtual void OnApplicationQuit()
    {
        m_instance = null;
    }

    /// <summary>
    /// Unity calls this when the component or its GameObject is destroyed, including the duplicate
    /// that Awake destroys.
    /// </summary>
    protected virtual void OnDestroy()
    {
        // The check matters for duplicates. Destroying a second copy must not clear the reference
        // that the kept instance owns.
        if (m_instance == this)
        {
            LogMgr.UnityLog("[SingletonMonoBehaviour] destory singleton. type=" + typeof(MainPanelMgr));
            m_instance = null;
        }
    }

    /// <summary>
    /// Order matters here: release, base set-up, registration, then showFirstPanel. The first
    /// screen is shown by name, so it can open only after the names below are registered.
    /// </summary>
    public override void Init()
    {
        // Release comes first so that calling Init again starts with no screen loaded; registering
        // again overwrites each entry rather than stacking a second copy.
        Release();
        // The base set-up runs between Release and the first RegPanel, so new registrations should
        // stay below this call.
        base.Init();

        //login
        RegPanel("UI/Prefabs/Login/LoginPanel", "LoginPanel");
        RegPanel("UI/Prefabs/Login/RolePanel", "RolePanel");

        //main
        RegPanel("UI/Prefabs/MainUI/PanelMainUI", "PanelMainUI");

        // CardList
        RegPanel("UI/Prefabs/CardList/PanelCardList", "PanelCardList");

        // CardInfo
        RegPanel("UI/Prefabs/CardInfo/PanelCardInfo", "PanelCardInfo");
        RegPanel("UI/Prefabs/CardInfo/PanelCardInfoDetail", "PanelCardInfoDetail");

        // ChooseCard
        RegPanel("UI/Prefabs/ChooseCard/ChooseCardPanel", "ChooseCardPanel");

        // bag
        RegPanel("UI/Prefabs/Bag/BagUI", "BagUI");
        RegPanel("UI/Prefabs/Bag/sourceWindow", "sourceWindow");
        RegPanel("UI/Prefabs/Bag/BatchUseItemPanel", "BatchUseItemPanel");

        // card Team
        RegPanel("UI/Prefabs/CardTeam/PanelCardTeam", "PanelCardTeam");

        // stroyPanel
        RegPanel("UI/Prefabs/StoryDlgSmall/StoryDlgSmall", "StoryDlgSmall");
        RegPanel("UI/Prefabs/StoryDlgSmall/StoryDlgLoginPanel", "StoryDlgLoginPanel");

        // stage
        RegPanel("UI/Prefabs/StagePanel/PanelChooseStage", "PanelChooseStage");

        // equipment
        RegPanel("UI/Prefabs/Equip/EquipMainPanel", "EquipMainPanel");

        // equipmemt upgrade success
        RegPanel("UI/Prefabs/Equip/EquipUpSuccessPanel", "EquipUpSuccessPanel");

        // daily task
        RegPanel("UI/Prefabs/DailyTask/DailyTaskPanel", "DailyTaskPanel");
       
        //card Chip
        RegPanel("UI/Prefabs/Equip/ChipPanel", "ChipPanel");

        //weapon
        RegPanel("UI/Prefabs/Bingshu/BSBagPanel", "BSBagPanel");
        RegPanel("UI/Prefabs/Bingshu/BSLianHuaPanel", "BSLianHuaPanel");
        RegPanel("UI/Prefabs/Bingshu/LianHuaItemTips", "LianHuaItemTips");
        RegPanel("UI/Prefabs/Bingshu/RefineSelectPanel", "RefineSelectPanel");
        RegPanel("UI/Prefabs/Bingshu/BSCompoundSelectPanel", "BSCompoundSelectPanel");
        RegPanel("UI/Prefabs/Bingshu/BSTupoPanel", "BSTupoPanel");
        RegPanel("UI/Prefabs/Bingshu/BSMainPanel", "BSMainPanel");
        RegPanel("UI/Prefabs/Bingshu/BSChangePanel", "BSChangePanel");

        RegPanel("UI/Prefabs/Bingshu/BSSkilllUI", "BSSkilllUI");
        RegPanel("UI/Prefabs/SevenDaysWelfare/SevenDaysAwardPanel", "SevenDaysAwardPanel");

        // guid
        RegPanel("UI/Prefabs/Guid/GuidPanel", "GuidPanel");
        RegPanel("UI/Prefabs/Guid/GuidMaskPanel", "GuidMaskPanel");
        RegPanel("UI/Prefabs/Guid/GuidePoint", "GuidePoint");
        RegPanel("UI/Prefabs/Guid/GuideWujiang", "GuideWujiang");
        RegPanel("UI/Prefabs/Guid/MainTaskTipsPanel", "MainTaskTipsPanel");

        //guild
        RegPanel("UI/Prefabs/Guild/GuildSkill/GuildSkillPanel", "GuildSkillPanel");
        RegPanel("UI/Prefabs/Guild/GuildPanel", "GuildPanel");
        RegPanel("UI/Prefabs/Guild/GuildGongFengPanel", "GuildGongFengPanel");
        RegPanel("UI/Prefabs/Guild/GuildMgrSetPanel", "GuildMgrSetPanel");
        RegPanel("UI/Prefabs/Guild/GuildBossPanel", "GuildBossPanel");
        RegPanel("UI/Prefabs/Guild/GuildMemberInfoPanel", "GuildMemberInfoPanel");
        RegPanel("UI/Prefabs/Guild/GuildMgrZhaomuPanel", "GuildMgrZhaomuPanel");
        RegPanel("UI/Prefabs/Guild/CreateGuildPanel", "CreateGuildPanel");
        RegPanel("UI/Prefabs/Guild/BossHurtRankPanel", "BossHurtRankPanel");
        RegPanel("UI/Prefabs/Guild/BossAwardRankPanel", "BossAwardRankPanel");
        RegPanel("UI/Prefabs/Guild/BossAwardBrowerPanel", "BossAwardBrowerPanel");
        //WangzheBaye
        RegPanel("UI/Prefabs/WangZheBaYe/PanelWangZheBaYe", "PanelWangZheBaYe");
        RegPanel("UI/Prefabs/WangZheBaYe/WangZheTeamUI", "WangZheTeamUI");

        //jingjichang
        RegPanel("UI/Prefabs/ArenaPanel/ArenaUI", "ArenaUI");
        RegPanel("UI/Prefabs/ArenaPanel/ArenaRankAwardPanel", "ArenaRankAwardPanel");
        RegPanel("UI/Prefabs/ArenaPanel/ArenaPointAwardPanel", "ArenaPointAwardPanel");

        //huodong
        RegPanel("UI/Prefabs/HuoDong/HuoDong", "HuoDong");
        RegPanel("UI/Prefabs/HuoDong/PKPanel", "PKPanel");

        //zhenzhan
        RegPanel("UI/Prefabs/ZhenZhan/ZhenZhan", "ZhenZhan");

        RegPanel("UI/Prefabs/DifficultySelect/DifficultySelectUI", "DifficultySelectUI");
        RegPanel("UI/Prefabs/AwardShow/AwardShowUI", "AwardShowUI");

		// Name strings must match exactly what callers pass later. A screen that is never
		// registered here has no name to be shown by.
		RegPanel("UI/Prefabs/Battlefield/BattlefieldUI", "BattlefieldUI");
        RegPanel("UI/Prefabs/Battlefield/BattlefieldReady", "BattlefieldReady");

		RegPanel("UI/Prefabs/Battlefield/GongChengResult", "GongChengResult");

        RegPanel("UI/Prefabs/Battlefield/SoloGongChengUI", "SoloGongChengUI");
        RegPanel("UI/Prefabs/Battlefield/LolGongChengUI", "LolGongChengUI");

        // moba
        RegPanel("UI/Prefabs/Moba/RealMoba1v1UI", "RealMoba1v1UI");
        RegPanel("UI/Prefabs/Moba/RealMoba3v3UI", "RealMoba3v3UI");

        RegPanel("UI/Prefabs/Battlefield/GongChengUI", "GongChengUI");


        //夺宝
        RegPanel("UI/Prefabs/IndianaPanel/IndianaPanel", "IndianaPanel");
        RegPanel("UI/Prefabs/IndianaPanel/IndianaFight", "IndianaFight");
        RegPanel("UI/Prefabs/IndianaPanel/DuoBaoEnemyUI", "DuoBaoEnemyUI");
        RegPanel("UI/Prefabs/IndianaPanel/DuoBaoUI", "DuoBaoUI");
        RegPanel("UI/Prefabs/IndianaPanel/DuoBaoBookInfo", "DuoBaoBookInfo");
        RegPanel("UI/Prefabs/IndianaPanel/DuoBaoSweepUI", "DuoBaoSweepUI");
        RegPanel("UI/Prefabs/IndianaPanel/DuoBaoRecordUI", "DuoBaoRecordUI");
        RegPanel("UI/Prefabs/IndianaPanel/DuoBaoMianZhanUI", "DuoBaoMianZhanUI");
        RegPanel("UI/Prefabs/IndianaPanel/DuoBaoPointAwardPanel", "DuoBaoPointAwardPanel");
        RegPanel("UI/Prefabs/IndianaPanel/IndianaResult", "IndianaResult");
        RegPanel("UI/Prefabs/IndianaPanel/IndianaResultFail", "IndianaResultFail");

        RegPanel("UI/Prefabs/KofPanel/KofMatching", "KofMatching");

        //独战
        RegPanel("UI/Prefabs/KofPanel/SoloMatchUI", "SoloMatchUI");
        RegPanel("UI/Prefabs/KofPanel/SoloMatch3v3UI", "SoloMatch3v3UI");

        //组队打土匪
        RegPanel("UI/Prefabs/KofPanel/TeamBossPanel", "TeamBossPanel");
        RegPanel("UI/Prefabs/KofPanel/TeamBossMatching", "TeamBossMatching");
        RegPanel("UI/Prefabs/KofPanel/TeamBossUIPanel", "TeamBossUIPanel");

        //mail
        RegPanel("UI/Prefabs/Mail/MailPanel", "MailPanel");


        //Tips
        RegPanel("UI/Prefabs/Tips/Tips", "Tips");
        RegPanel("UI/Prefabs/Tips/RuleTips", "RuleTips");
        RegPanel("UI/Prefabs/Tips/ScrollLampText", "ScrollLampText");
        RegPanel("UI/Prefabs/Tips/TipsDialog", "TipsDialog");
        RegPanel("UI/Prefabs/Tips/TipsFightDialog", "TipsFightDialog");
        RegPanel("UI/Prefabs/Tips/PowerChangeTips", "PowerChangeTips");
        RegPanel("UI/Prefabs/Tips/SelectTips", "SelectTips");
        RegPanel("UI/Prefabs/Tips/ActivityOpenTips", "ActivityOpenTips");
        RegPanel("UI/Prefabs/Tips/DialogCardCollect", "DialogCardCollect");
        RegPanel("UI/Prefabs/Tips/TipsMoneyBuy", "TipsMoneyBuy");
        //充值tip
        RegPanel("UI/Prefabs/Tips/TipsChongZhi", "TipsChongZhi");
        RegPanel("UI/Prefabs/Tips/TipsPower", "TipsPower");
        RegPanel("UI/Prefabs/Tips/GetItemTips", "GetItemTips");
        RegPanel("UI/Prefabs/Tips/TextToast", "TextToast");
        RegPanel("UI/Prefabs/Tips/ConfirmTips", "ConfirmTips");
        RegPanel("UI/Prefabs/Tips/ArenaConfirmTips", "ArenaConfirmTips");
        RegPanel("UI/Prefabs/Tips/GetItemTipsEx", "GetItemTipsEx");
        RegPanel("UI/Prefabs/Tips/ScrollTipHorizontal", "ScrollTipHorizontal");
        RegPanel("UI/Prefabs/Tips/ScrollTipsVertical", "ScrollTipsVertical");

        //Mall
        RegPanel("UI/Prefabs/Mall/RandomMallUI", "RandomMallUI");
        RegPanel("UI/Prefabs/Mall/MallUI", "MallUI");
        RegPanel("UI/Prefabs/Mall/CommonMallUI", "CommonMallUI");
        RegPanel("UI/Prefabs/Mall/WakeupMall", "WakeupMall");


        //Shoppe
        // 抽卡界面
        RegPanel("UI/Prefabs/Shoppe/ChoukaPanel", "ChoukaPanel");
        RegPanel("UI/Prefabs/Shoppe/PreviewCardPanel", "PreviewCardPanel");
        RegPanel("UI/Prefabs/Shoppe/ShoppeBuyPanel", "ShoppeBuyPanel");
        RegPanel("UI/Prefabs/Shoppe/choukaAwardPanel", "choukaAwardPanel");
        RegPanel("UI/Prefabs/Shoppe/ChoukaExchangePanel", "ChoukaExchangePanel");

        //gm
        RegPanel("UI/Prefabs/GmWindow/GmDialog", "GmDialog");

        //config
        RegPanel("UI/Prefabs/SysConfig/SysConfig", "SysConfig");

        RegPanel("UI/Prefabs/Mail/ChatPanel", "ChatPanel");

        RegPanel("UI/Prefabs/RoleInfo/RoleInfoPanel", "RoleInfoPanel");

        //日常系统
        RegPanel("UI/Prefabs/richang/richangPanel", "richangPanel");

        //充值
        RegPanel("UI/Prefabs/viprecharge/RechargePanel", "RechargePanel");
        RegPanel("UI/Prefabs/viprecharge/vipPanel", "vipPanel");
        RegPanel("UI/Prefabs/viprecharge/shouchongPanel", "shouchongPanel");
        RegPanel("UI/Prefabs/viprecharge/MonthCardPanel", "MonthCardPanel");
        //套装预览
        RegPanel("UI/Prefabs/Equip/EquipSuitPanel", "EquipSuitPanel");

        //广告Vip
        RegPanel("UI/Prefabs/viprecharge/AdVipPanel", "AdVipPanel");
        RegPanel("UI/Prefabs/GongGao/GongGaoPanel", "GongGaoPanel");

        // yuanzheng
        RegPanel("UI/Prefabs/YuanZheng/YuanZhengUI", "YuanZhengUI");

        //准备战斗
        RegPanel("UI/Prefabs/ChallengeReady/ChallengeReady", "ChallengeReady");

        RegPanel("UI/Prefabs/TeamSet/TeamSetUI", "TeamSetUI");
        RegPanel("UI/Prefabs/TeamSet/CommonTeamAjustUI", "CommonTeamAjustUI");
        RegPanel("UI/Prefabs/YuanZhengMall/YuanZhengMallUI", "YuanZhengMallUI");

        //Operational Activity
        RegPanel("UI/Prefabs/OperationalActivityPanel/OperationalActivityPanel", "OperationalActivityPanel");
        RegPanel("UI/Prefabs/OperationalActivityPanel/MonthSignInPanel", "MonthSignInPanel");

        // 限时活动宝箱
        RegPanel("UI/Prefabs/OperationalActivityPanel/AcitiveBox/AcitiveBoxPanel", "AcitiveBoxPanel");
        RegPanel("UI/Prefabs/OperationalActivityPanel/AcitiveBox/AcitiveBoxBrowerPanel", "AcitiveBoxBrowerPanel");
        RegPanel("UI/Prefabs/OperationalActivityPanel/AcitiveBox/AcitiveBoxRankPanel", "AcitiveBoxRankPanel");

        // 限时活动卡牌
        RegPanel("UI/Prefabs/OperationalActivityPanel/AcitiveBox/AcitiveCardPanel", "AcitiveCardPanel");
        RegPanel("UI/Prefabs/OperationalActivityPanel/AcitiveBox/AcitiveCardAwardPanel", "AcitiveCardAwardPanel");

        // 福气猫
        RegPanel("UI/Prefabs/OperationalActivityPanel/FortuneCat/FortuneCatPanel", "FortuneCatPanel");
        // 轮盘
        RegPanel("UI/Prefabs/OperationalActivityPanel/WheelPanel", "WheelPanel");

        //HeroExpPanel
        RegPanel("UI/Prefabs/HeroExpPanel/HeroExpPanel", "HeroExpPanel");
        RegPanel("UI/Prefabs/MainUI/CommonTopBar", "CommonTopBar");

        RegPanel("UI/Prefabs/MainUI/WaitDialog", "WaitDialog");
        RegPanel("UI/Prefabs/Tips/ContinuousGetItemTips", "ContinuousGetItemTips");
        RegPanel("UI/Prefabs/Tips/FastPurchaseTips", "FastPurchaseTips");
        RegPanel("UI/Prefabs/Tips/CommonPurchaseTips", "CommonPurchaseTips");
        RegPanel("UI/Prefabs/Tips/CommonPurchaseAndUseTips", "CommonPurchaseAndUseTips");
        RegPanel("UI/Prefabs/Tips/LoadingTips", "LoadingTips");
        RegPanel("UI/Prefabs/Tips/ItemTips", "ItemTips");
        RegPanel("UI/Prefabs/Tips/ItemDetailTips", "ItemDetailTips");
        RegPanel("UI/Prefabs/Tips/ItemDetailDynamicTips", "ItemDetailDynamicTips");
        RegPanel("UI/Prefabs/Tips/CheatTips", "CheatTips");
        RegPanel("UI/Prefabs/Tips/NoBGTips", "NoBGTips");

        RegPanel("UI/Prefabs/CopySpaceInfo/CopySpaceInfo", "CopySpaceInfo");

        //八卦
        RegPanel("UI/Prefabs/ZhenZhan/BaGuaUI", "BaGuaUI");

        //南蛮入侵
        RegPanel("UI/Prefabs/NanMan/NanManUI", "NanManUI");
        RegPanel("UI/Prefabs/NanMan/NanManMapUI", "NanManMapUI");

        //精囊
        RegPanel("UI/Prefabs/JingNangUpgrade/PanelJinNangUp", "PanelJinNangUp");
        RegPanel("UI/Prefabs/JingNangUpgrade/PanelDragonBallUpgrade", "PanelDragonBallUpgrade");
        RegPanel("UI/Prefabs/JingNangUpgrade/PanelJinNangChangeTeam", "PanelJinNangChangeTeam");
        RegPanel("UI/Prefabs/JingNangUpgrade/DialogViewJinNang", "DialogViewJinNang");

        RegPanel("UI/Prefabs/WaitDialog/WaitDialogEx", "WaitDialogEx");
        RegPanel("UI/Prefabs/roleLevelUpDlg/roleLevelUpDlg", "roleLevelUpDlg");
        RegPanel("UI/Prefabs/CardUpgrade/PanelCardUpgrade", "PanelCardUpgrade");
        RegPanel("UI/Prefabs/CardUpgrade/DialogSkillInfo", "DialogSkillInfo");
        RegPanel("UI/Prefabs/CardUpgrade/effect/PanelTupoEffect", "PanelTupoEffect");
        RegPanel("UI/Prefabs/CardUpgrade/effect/PanelUpstarEffect", "PanelUpstarEffect");


        //好友界面
        RegPanel("UI/Prefabs/Mail/FriendUI", "FriendUI");
        RegPanel("UI/Prefabs/Mail/FriendViewUI", "FriendViewUI");
        RegPanel("UI/Prefabs/Mail/AddFriendUI", "AddFriendUI");
        RegPanel("UI/Prefabs/Mail/AddFriendAskUI", "AddFriendAskUI");

        // 竖版技能描述界面
        RegPanel("UI/Prefabs/CardInfo/CardInfoDetail/DialogJiBanNewCard", "DialogJiBanNewCard");
        RegPanel("UI/Prefabs/CardInfo/CardInfoDetail/DialogTianFuActive", "DialogTianFuActive");

        //焕神背包
        RegPanel("UI/Prefabs/Girl/GirlUI", "GirlUI");
        RegPanel("UI/Prefabs/Girl/GetGirl", "GetGirl");
        RegPanel("UI/Prefabs/Girl/GirlAttrTips", "GirlAttrTips");
        RegPanel("UI/Prefabs/Girl/GirlQinMiUI", "GirlQinMiUI");
        RegPanel("UI/Prefabs/Girl/GirlTakeLoveUI", "GirlTakeLoveUI");
        RegPanel("UI/Prefabs/Girl/GirlDisplayUI", "GirlDisplayUI");

        RegPanel("UI/Prefabs/Girl/GirlTaskUI", "GirlTaskUI");

        RegPanel("UI/Prefabs/Girl/GirlTakeLoveRecordUI", "GirlTakeLoveRecordUI");
        RegPanel("UI/Prefabs/Girl/GirlChallengeResultUI", "GirlChallengeResultUI");
        RegPanel("UI/Prefabs/Girl/GirlNudeUI", "GirlNudeUI");
        RegPanel("UI/Prefabs/Girl/GirlViewUI", "GirlViewUI");

        RegPanel("UI/Prefabs/Girl/GirlTakeOffUI", "GirlTakeOffUI");

        RegPanel("UI/Prefabs/Girl/GirlSkillUI", "GirlSkillUI");

       RegPanel("UI/Prefabs/Girl/GirlSelectUI", "GirlSelectUI");

       RegPanel("UI/Prefabs/Girl/GirlLevelPreviewUI", "GirlLevelPreviewUI");

        //历程
        RegPanel("UI/Prefabs/Girl/GirlJourneyUI", "GirlJourneyUI");

        RegPanel("UI/Prefabs/Girl/JourneyTeamSetUI", "JourneyTeamSetUI");

        RegPanel("UI/Prefabs/Girl/GirlJourneyStartUI", "GirlJourneyStartUI");

        //抢亲
        RegPanel("UI/Prefabs/Girl/GirlJourneyRobUI", "GirlJourneyRobUI");
        RegPanel("UI/Prefabs/Girl/GirlRobStartUI", "GirlRobStartUI");
        RegPanel("UI/Prefabs/Girl/GirlBeatBackUI", "GirlBeatBackUI");

        //阵战技能升级相关
        RegPanel("UI/Prefabs/SkillZhuZhan/ZhuZhanSkillDescDialog", "ZhuZhanSkillDescDialog");
        RegPanel("UI/Prefabs/SkillZhuZhan/PanelZhuZhanSkillUp", "PanelZhuZhanSkillUp");

        RegPanel("UI/Prefabs/SkillZhuZhan/DialogZhuZhanStarChengJiu", "DialogZhuZhanStarChengJiu");

        // 珠宝相关界面

        RegPanel("UI/Prefabs/Jewel/JewelUI", "JewelUI");
        RegPanel("UI/Prefabs/Jewel/SelectJewelUI", "SelectJewelUI");
        RegPanel("UI/Prefabs/Jewel/JewelInfoUI", "JewelInfoUI");
        RegPanel("UI/Prefabs/Jewel/JewelUpgradeUI", "JewelUpgradeUI");
        RegPanel("UI/Prefabs/Jewel/JewelDecomposeUI", "JewelDecomposeUI");
        RegPanel("UI/Prefabs/Jewel/JewelJingJieUI", "JewelJingJieUI");
        RegPanel("UI/Prefabs/Jewel/JewelJingJieActiveUI", "JewelJingJieActiveUI");
        RegPanel("UI/Prefabs/Jewel/JewelGuessUI", "JewelGuessUI");
        RegPanel("UI/Prefabs/Jewel/JewelGuessAwardsUI", "JewelGuessAwardsUI");
        RegPanel("UI/Prefabs/Jewel/JewelGuessProcessUI", "JewelGuessProcessUI");

        //竞技场次日奖励

        RegPanel("UI/Prefabs/ArenaPanel/ArenaNextAwardUI", "ArenaNextAwardUI");
        RegPanel("UI/Prefabs/ArenaPanel/ArenaRankUI", "ArenaRankUI");
        RegPanel("UI/Prefabs/ArenaPanel/ArenaTeamViewUI", "ArenaTeamViewUI");

        //七日登录
        RegPanel("UI/Prefabs/SevendayLogin/SevendayLoginPanel", "SevendayLoginPanel");

        //排行版
        RegPanel("UI/Prefabs/RankList/RankListPanel", "RankListPanel");


        // 世界Boss
        RegPanel("UI/Prefabs/WordBoss/WordBossPanel", "WordBossPanel");



        // 主场景界面
        RegPanel("UI/Prefabs/MainSceneLoadUI/MainSceneLoadingUI", "MainSceneLoadingUI");

        //王城争霸界面
        RegPanel("UI/Prefabs/NewZhengZhanTianXia/NewZhengZhanTianXiaMapUI", "NewZhengZhanTianXiaMapUI");

        //战力强化路线界面
        RegPanel("UI/Prefabs/Strong/StrongPanel", "StrongPanel");
        //游戏设置界面      
        RegPanel("UI/Prefabs/SysConfig/GameOptions", "GameOptions");

        //公告界面
        RegPanel("UI/Prefabs/Notice/NoticePanel", "NoticePanel");

        //一统天下界面
        RegPanel("UI/Prefabs/ConquerTheWorld/ConquerMapPanel", "ConquerMapPanel");
        RegPanel("UI/Prefabs/ConquerTheWorld/ConquerChapterPanel", "ConquerChapterPanel");

        RegPanel("UI/Prefabs/ConquerTheWorld/ConquerRankPanel", "ConquerRankPanel");
        RegPanel("UI/Prefabs/ConquerTheWorld/ConquerRankListPanel", "ConquerRankListPanel");
        RegPanel("UI/Prefabs/ConquerTheWorld/ConquerRankNextReward", "ConquerRankNextReward");
        RegPanel("UI/Prefabs/ConquerTheWorld/ConquerSweepPanel", "ConquerSweepPanel");

        RegPanel("UI/Prefabs/TeamSet/ConquerTeamUI", "ConquerTeamUI");

        //冲级返钻
        RegPanel("UI/Prefabs/RechargeBack/RechargeBackPanel", "RechargeBackPanel");

        RegPanel("UI/Prefabs/BaowuOperatingActivityprefabs/BaowuOperatingActivityPanel", "BaowuOperatingActivityPanel");

        //hero wakeup
        RegPanel("UI/Prefabs/HeroWakeup/HeroWakeupUI", "HeroWakeupUI");
        RegPanel("UI/Prefabs/HeroWakeup/HeroUpgradeWakeupUI", "HeroUpgradeWakeupUI");
        RegPanel("UI/Prefabs/HeroWakeup/HeroWakeupGeniusSelectUI", "HeroWakeupGeniusSelectUI");
        RegPanel("UI/Prefabs/HeroWakeup/HeroWakeupGeniusHandleUI", "HeroWakeupGeniusHandleUI");
        RegPanel("UI/Prefabs/HeroWakeup/HeroWakeupRefreshUI", "HeroWakeupRefreshUI");

        RegPanel("UI/Prefabs/HeroWakeup/HeroWakeupTipsUI", "HeroWakeupTipsUI");

        //修炼界面
        RegPanel("UI/Prefabs/Minecrack/MinecrackPanel", "MinecrackPanel");

        //主城界面
        RegPanel("UI/Prefabs/MainCity/PanelPlayerNames", "PanelPlayerNames");
        RegPanel("UI/Prefabs/MainCity/DialogViewPlayer", "DialogViewPlayer");

        //联盟
        RegPanel("UI/Prefabs/League/LeaguePanel", "LeaguePanel");

        RegPanel("UI/Prefabs/League/LeagueBattlePanel", "LeagueBattlePanel");

        RegPanel("UI/Prefabs/League/LeagueDialog", "LeagueDialog");


        RegPanel("UI/Prefabs/League/LeagueGuessPanel", "LeagueGuessPanel");
        RegPanel("UI/Prefabs/League/LeagueTeamPanel", "LeagueTeamPanel");
        RegPanel("UI/Prefabs/League/LeagueTeamSetUI", "LeagueTeamSetUI");
        RegPanel("UI/Prefabs/League/LeaguePoolPanel", "LeaguePoolPanel");
        RegPanel("UI/Prefabs/League/LeagueEnemyTeamPanel", "LeagueEnemyTeamPanel");

        //军团战
        RegPanel("UI/Prefabs/CorpsBattle/CorpsBattleMapUI", "CorpsBattleMapUI");
        RegPanel("UI/Prefabs/CorpsBattle/CorpsBattleEnteredUI", "CorpsBattleEnteredUI");
        RegPanel("UI/Prefabs/CorpsBattle/CorpsBattleBidUI", "CorpsBattleBidUI");
        RegPanel("UI/Prefabs/CorpsBattle/CorpsBattleJoinUI", "CorpsBattleJoinUI");
        RegPanel("UI/Prefabs/CorpsBattle/CorpsBattleFightUI", "CorpsBattleFightUI");
        RegPanel("UI/Prefabs/CorpsBattle/GuildWarCloseUI", "GuildWarCloseUI");
		RegPanel("UI/Prefabs/CorpsBattle/CorpsBattleMapUI", "CorpsBattleMapUI");
        RegPanel("UI/Prefabs/CorpsBattle/CorpsBattleResultUI", "CorpsBattleResultUI");
        RegPanel("UI/Prefabs/CorpsBattle/CorpsBattleEnteredUI", "CorpsBattleEnteredUI");
        RegPanel("UI/Prefabs/CorpsBattle/CorpsBattlePointUI", "CorpsBattlePointUI");
        RegPanel("UI/Prefabs/CorpsBattle/CorpsBattleFoodExchangeUI", "CorpsBattleFoodExchangeUI");

        //装备
        RegPanel("UI/Prefabs/CardInfo/FastSwapEquipmentUI", "FastSwapEquipmentUI");

        //无双
        RegPanel("UI/Prefabs/Simriti/SimritiPanel", "SimritiPanel");
        RegPanel("UI/Prefabs/Simriti/SimritiChoosePanel", "SimritiChoosePanel");

        //连胜提示
        RegPanel("UI/Prefabs/Tips/WinningStreakTips", "WinningStreakTips");

        //pvp排行榜
        RegPanel("UI/Prefabs/PvpRank/PvpRankPanel", "PvpRankPanel");
        RegPanel("UI/Prefabs/PvpRank/PvpRankListPanel", "PvpRankListPanel");
        RegPanel("UI/Prefabs/PvpRank/PvpRankAwardPanel", "PvpRankAwardPanel");

        //boss
        RegPanel("UI/Prefabs/TeamBoss/TeamBossSelectUI", "TeamBossSelectUI");
        RegPanel("UI/Prefabs/TeamBoss/TeamBossHallUI", "TeamBossHallUI");
        RegPanel("UI/Prefabs/TeamBoss/TeamBossAdjustUI", "TeamBossAdjustUI");
        RegPanel("UI/Prefabs/TeamBoss/TeamBossRoomUI", "TeamBossRoomUI");
        RegPanel("UI/Prefabs/TeamBoss/TeamBossInviteUI", "TeamBossInviteUI");


        //翅膀界面
        RegPanel("UI/Prefabs/Wing/WingPanel", "WingPanel");
        RegPanel("UI/Prefabs/Wing/WingSkillPanel", "WingSkillPanel");
        
        RegPanel("UI/Prefabs/Wing/WingSkillStonePanel", "WingSkillStonePanel");

        RegPanel("UI/Prefabs/Wing/WingSelectPanel", "WingSelectPanel");

        RegPanel("UI/Prefabs/Tips/PayTips", "PayTips");

        // Called last, so both the gotoPanel target and PanelMainUI are registered before either
        // is shown.
        showFirstPanel();
    }

    /// <summary>
    /// Chooses the opening screen. It uses the stored gotoPanel name if one is set, and PanelMainUI
    /// otherwise.
    /// </summary>
    private void showFirstPanel()
    {
        // Only null means unset. An empty string from gotoPanel takes this branch and is passed to
        // ShowPanel as a name.
        if (m_firstPanel != null)
        {
            // The requested screen opens before the dialog below, so the dialog is shown on top of
            // it.
            ShowPanel(m_firstPanel);

            // Goes through Instance, which in the normal case is this same component, and also
            // reapplies DontDestroyOnLoad. The as cast yields null if the returned dialog is not a
            // WinningStreakTips.
            WinningStreakTips dlg =  Instance.ShowDialog("WinningStreakTips", true, DialogManager.DIALOG_WIN.DW_DEFAULT) as WinningStreakTips;

            // Clearing makes the target one-shot. After gotoPanel("ArenaUI"), the first Init shows
            // ArenaUI plus the dialog, and a second Init shows PanelMainUI.
            m_firstPanel = null;
        }
        else
        {
            // Default path: no winning-streak dialog is shown, and m_firstPanel is already null.
            ShowPanel("PanelMainUI");
        }
    }
}
