extern alias server;
using System;
using System.IO;
using RENNOTIA;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// A new role logged in as the player does it from the Launcher (the login screen, the server
    /// list pointed at the game server's stand-in, the role screen) and standing on the main screen.
    /// </summary>
    public class MainScreenSession : IDisposable
    {
        public readonly server::GameServer.Server Server = new server::GameServer.Server(0);
        private readonly string mResources = Path.Combine(Path.GetTempPath(), "GameTestsRes-" + Guid.NewGuid().ToString("N"));
        private readonly string mData = Path.Combine(Path.GetTempPath(), "GameTests-" + Guid.NewGuid().ToString("N"));

        public MainScreenSession() : this(null)
        {
        }

        /// <summary>A start whose new role begins at level (the server's --level), its first card with it.</summary>
        public static MainScreenSession AtLevel(int level)
        {
            try
            {
                return new MainScreenSession(s => server::GameServer.Server.StartLevel = level);
            }
            finally
            {
                server::GameServer.Server.StartLevel = 1;
            }
        }

        /// <summary>A start whose beforeEntering runs once the server is up, before the game starts (another role enters first ...).</summary>
        protected MainScreenSession(Action<server::GameServer.Server> beforeEntering)
        {
            Server.Start();
            beforeEntering?.Invoke(Server);
            string resources = Path.Combine(Launcher.Boot.FindRepoRoot(), "Resources");
            foreach (string file in Directory.GetFiles(resources, "*", SearchOption.AllDirectories))
            {
                string copy = Path.Combine(mResources, Path.GetRelativePath(resources, file));
                Directory.CreateDirectory(Path.GetDirectoryName(copy));
                File.Copy(file, copy);
            }
            string list = Path.Combine(mResources, "Data", "ServerList.xml");
            File.WriteAllText(list, File.ReadAllText(list).Replace("port=\"17001\"", "port=\"" + Server.Port + "\""));

            // The game's own statics outlive an engine quit in this process: a new start begins on the login page.
            CoreEntry.SetGamePage(CoreEntry.GAME_PAGE.LOGIN);
            LeaveEarlierStart();
            // So does the main screen's show of newly opened buttons (which hides reward tips while on), if an engine quit cut it short.
            MainUIItemMgr.IsShowNow = false;
            // And its record of the buttons open so far (an earlier start's: its rows would all show again as newly opened).
            typeof(MainUIUnlockItemData).GetField("instance", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
            // And the connection of an earlier test's own client (LoginTests'), which the new start would keep.
            CoreEntry.netMgr = null;
            // And the other roles' views (GameMgr's, by actor id) an earlier start's server sent: this server gives its roles those ids again.
            GameMgr.ActorViewDict.Clear();
            // So do the frames of an earlier start (FrameManager's), gone with its engine.
            if (FrameManager.Inited) FrameManager.FM.DestroyRoot();
            // And the store's SDK, on an earlier start's CoreEntry (the new one gets its own).
            typeof(DataAnalyser).GetField("thirdPartySDK", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(DataAnalyser.instance, null);
            Launcher.Boot.Start(mResources, mData);
            Launcher.Program.RunFrames(Launcher.Program.StartFrames);
            // An account that logged in before in this process is offered again, past the login type.
            if (Launcher.Commands.Find("UIRoot/LoginPanel/LoginType/accountLoginBtn") != null)
            {
                Click("UIRoot/LoginPanel/LoginType/accountLoginBtn");
                Run("type UIRoot/LoginPanel/UserInfo/Sprite/user zhang");
                Run("type UIRoot/LoginPanel/UserInfo/Sprite/password pw");
                Click("UIRoot/LoginPanel/UserInfo/loginBtn");
                Launcher.Program.RunFramesPaced(30);
            }
            Click("UIRoot/LoginPanel/SelectArea/Backgroundarea/enterSeRoleBtn");
            Until(() => Launcher.Commands.Find("UIRoot/RolePanel/CreateRole/backgroundbottom/randomname") != null);
            Until(() => Launcher.Commands.Find("UIRoot/RolePanel/CreateRole/backgroundbottom/randomname").GetComponent<UIInput>().value.Length > 0);
            Click("UIRoot/RolePanel/CreateRole/backgroundbottom/EnterMainBtn");
            Until(() => Launcher.Commands.Find("UIRoot/PanelMainUI/Center/Role1") != null);
            Frames(30);
        }

        /// <summary>
        /// What an earlier start in this process leaves that a new one would take up: the objects its engine's quit put up
        /// again (a fight's, as they go, bring the frames' UI root back, where the new start's screens would go); the
        /// listeners of its objects that went (a screen its test left shown keeps those it added: a gone screen's throw, and
        /// the listeners after it go unheard); the snatch's result screens' report of a fight's end (static, kept from their
        /// first show on: the new start's fights would be reported twice); its fight, and the guild boss's screen that the
        /// boss's fight has the main screen open again after it; the kings' contest's chosen kingdom (its team's).
        /// </summary>
        internal static void LeaveEarlierStart()
        {
            EngineLoop.Quit();
            if (CoreEntry.gEventMgr != null)
            {
                var listeners = (System.Collections.Generic.Dictionary<GameEvent, System.Collections.Generic.List<EventMgr.EventFunction>>)typeof(EventMgr)
                    .GetField("m_listeners", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(CoreEntry.gEventMgr);
                foreach (var list in listeners.Values) list.RemoveAll(f => f.Target is UnityEngine.Object gone && gone == null);
            }
            EventToUI.UnRegisterEvent("EU_SHOWJIESUANFRAME", IndianaResult.OnStaticEvent);
            EventToUI.UnRegisterEvent("EU_SHOWJIESUANFRAME", IndianaResultFail.OnStaticEvent);
            CoreEntry.InFightScene = false;
            GuildDataMgr.sAgainGuildPanel = false;
            DialogWangZheDetail.sIntCurToggle = 0;
        }

        public void Dispose()
        {
            Server.Stop();
            EngineLoop.Quit();
            Directory.Delete(mData, true);
            Directory.Delete(mResources, true);
        }

        public static string Run(string command)
        {
            string result = Launcher.Commands.Run(command);
            Assert.StartsWith("ok", result);
            return result;
        }

        /// <summary>A touch, then the frames of the screens' 0.4 s tweens.</summary>
        public static void Click(string path)
        {
            Run("click " + path);
            Frames(20);
        }

        public static void Frames(int count)
        {
            for (int i = 0; i < count; i++)
            {
                EngineLoop.RunFrame();
            }
        }

        /// <summary>Frames until done, the network's answers coming in meanwhile; given up once 1000 frames and 20 seconds (a loaded machine's) have both passed.</summary>
        public static void Until(Func<bool> done)
        {
            DateTime end = DateTime.Now.AddSeconds(20);
            for (int i = 0; !done() && (i < 1000 || DateTime.Now < end); i++)
            {
                EngineLoop.RunFrame();
                System.Threading.Thread.Sleep(5);
            }
            Assert.True(done());
        }

        /// <summary>Sets the server's clock as the client keeps it (the league's stages and the like follow it).</summary>
        public static void ServerClock(DateTime time)
        {
            MainRole.Instance.curtime = (uint)(time - MainRole.Instance.ServerRelativeTime).TotalSeconds;
            MainRole.Instance.localtime = DateTime.Now;
        }

        public static string Label(string path)
        {
            GameObject go = Launcher.Commands.Find(path);
            Assert.True(go != null, path);
            return go.GetComponent<UILabel>().text;
        }

        /// <summary>Back to the main screen with no dialog over it, as a test begins.</summary>
        public void Home()
        {
            MainPanelMgr.Instance.HideAllDialog();
            MainPanelMgr.Instance.getCurPanelObj().Hide(true);
            MainPanelMgr.Instance.ShowPanel("PanelMainUI");
            Frames(20);
        }
    }

    /// <summary>
    /// The main screen and the card features, each opened from the main screen's button as the
    /// player opens it, its buttons pressed through the Launcher's touches.
    /// </summary>
    [Collection("Engine")]
    public class MainScreenTests : IClassFixture<MainScreenSession>
    {
        private readonly MainScreenSession mSession;

        public MainScreenTests(MainScreenSession session)
        {
            mSession = session;
            mSession.Home();
        }

        [Fact]
        public void TheMainScreenShowsTheRoleAndItsTeam()
        {
            Assert.Equal("PanelMainUI", MainPanelMgr.Instance.CurPanelName);
            Assert.Equal(MainRole.Instance.name + " Lv.1", MainScreenSession.Label("UIRoot/CommonTopBar/Top/RoleName"));
            Assert.Equal("100/100", MainScreenSession.Label("UIRoot/CommonTopBar/Top/TiLi"));
            Assert.Contains(CardMgr.Instance.TeamDict[1][0].CardRecord.name, MainScreenSession.Label("UIRoot/PanelMainUI/Center/Role1/LabelBG/Label"));
            Assert.Null(Launcher.Commands.Find("UIRoot/PanelMainUI/Center/Role2"));
            Assert.NotNull(Launcher.Commands.Find("UIRoot/PanelMainUI/Items/BottomRightRoot/BottomRightRoot_icon_wujiang"));
        }

        /// <summary>
        /// The team screen from the main screen's hero button: the role's card stands in slot 1
        /// and in the list; dragged from the list onto slot 2 (the Launcher's drag), it leaves
        /// slot 1 and joins slot 2 by the server's answers, and back again.
        /// </summary>
        /// <summary>
        /// The main screen names the role's main task (the server's, from the MainTask table); the server refuses
        /// its award while the stage is not passed, and a touch on the task leads to the stages.
        /// </summary>
        [Fact]
        public void TheMainTaskNamesTheGoalAndLeadsToTheStages()
        {
            MainScreenSession.Until(() => MainScreenSession.Label("UIRoot/PanelMainUI/MainTask/LabelDesc") == "通关据点黄巾之乱");
            MsgData_sGetAchieveAward answer = null;
            EventMgr.EventFunction onAward = (ge, p) => answer = (MsgData_sGetAchieveAward)p.msgParameter;
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_ACHIEVE_GETAWARD, onAward);
            NetLogicGame.Instance.sendGetAchieveAward(1, 2);
            MainScreenSession.Until(() => answer != null);
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_ACHIEVE_GETAWARD, onAward);
            Assert.Equal(1, answer.result);
            Assert.Equal(1, AchieveMgr.Instance.MainTaskID);
            MainScreenSession.Click("UIRoot/PanelMainUI/MainTask");
            // A new role's first task starts its guide (Guide rows of level 20001), whose first step is the stages' button.
            MainScreenSession.Click("UIRoot/GuidPanel/transformRoot/RightRoot_icon_chuangguan(Clone)");
            Assert.Equal("PanelChooseStage", MainPanelMgr.Instance.CurPanelName);
        }

        [Fact]
        public void TheTeamScreenMovesACardBetweenSlotsThroughTheServer()
        {
            MainScreenSession.Click("UIRoot/PanelMainUI/Items/BottomRightRoot/BottomRightRoot_icon_wujiang");
            Assert.Equal("PanelCardTeam", MainPanelMgr.Instance.CurPanelName);
            BaseAttr card = CardMgr.Instance.CardList[0];
            Assert.Contains(card.CardRecord.name, MainScreenSession.Label("UIRoot/PanelCardTeam/Center/Drag1/LabelBG/Label"));
            Assert.Equal(card.CardRecord.name, MainScreenSession.Label("UIRoot/PanelCardTeam/Bottom/Scroll/Cards/CardTeamItem0/Name"));

            MoveTo(card, 2);
            Assert.Null(CardMgr.Instance.TeamDict[1][0]);
            Assert.Contains(card.CardRecord.name, MainScreenSession.Label("UIRoot/PanelCardTeam/Center/Drag2/LabelBG/Label"));
            MoveTo(card, 1);
            Assert.Null(CardMgr.Instance.TeamDict[1][1]);
        }

        private static void MoveTo(BaseAttr card, int slot)
        {
            MainScreenSession.Run("drag UIRoot/PanelCardTeam/Bottom/Scroll/Cards/CardTeamItem0 UIRoot/PanelCardTeam/Center/Drag" + slot);
            MainScreenSession.Until(() => CardMgr.Instance.TeamDict[1][slot - 1] == card);
            MainScreenSession.Frames(10);
        }

        /// <summary>The card gallery from the main screen's button shows the role's card; its return button goes back.</summary>
        [Fact]
        public void TheCardGalleryShowsTheRolesCardAndReturns()
        {
            MainScreenSession.Click("UIRoot/PanelMainUI/Buttons/BtnCardList");
            Assert.Equal("PanelCardList", MainPanelMgr.Instance.CurPanelName);
            Assert.Equal(CardMgr.Instance.TeamDict[1][0].CardRecord.name, MainScreenSession.Label("UIRoot/PanelCardList/Info/Name"));
            MainScreenSession.Click("UIRoot/PanelCardList/BtnReturn");
            Assert.Equal("PanelMainUI", MainPanelMgr.Instance.CurPanelName);
        }

        /// <summary>
        /// The card's info from its model on the main screen shows the server's card; its level
        /// button opens the upgrade screen on the level page, where feeding an exp item to a card
        /// already at the role's level is refused with the code's tip and no request.
        /// </summary>
        [Fact]
        public void TheCardInfoOpensTheUpgradeWhichRefusesALevelAboveTheRole()
        {
            MainScreenSession.Click("UIRoot/PanelMainUI/Center/Role1");
            Assert.Equal("PanelCardInfo", MainPanelMgr.Instance.CurPanelName);
            PlayerAttr card = CardMgr.Instance.getCard(CardMgr.Instance.CurCardItemID);
            Assert.Equal(CardMgr.Instance.TeamDict[1][0], card);
            Assert.Equal("Lv.1", MainScreenSession.Label("UIRoot/PanelCardInfo/Left/Level"));
            Assert.Equal(card.MaxHP.ToString(), MainScreenSession.Label("UIRoot/PanelCardInfo/Left/Hp"));

            MainScreenSession.Click("UIRoot/PanelCardInfo/Right/BtnAddExp");
            Assert.Equal("PanelCardUpgrade", MainPanelMgr.Instance.CurPanelName);
            const string page = "UIRoot/PanelCardUpgrade/Pages/Container uplevel/";
            Assert.Equal("LV:1", MainScreenSession.Label(page + "Level"));
            MainScreenSession.Click(page + "Items/Item0");
            Assert.Equal("武将等级不能超过主公等级!", MainScreenSession.Label("UIRoot/Tips/Content"));
            Assert.Equal(1, card.Level);
        }

        /// <summary>
        /// The recommended teams from the team screen: the ChooseCard row's cards, the owned one
        /// opening its info.
        /// </summary>
        [Fact]
        public void TheRecommendedTeamsOpenAnOwnedCardsInfo()
        {
            MainScreenSession.Click("UIRoot/PanelMainUI/Items/BottomRightRoot/BottomRightRoot_icon_wujiang");
            MainScreenSession.Click("UIRoot/PanelCardTeam/Left/BtnChooseCard");
            Assert.Equal("ChooseCardPanel", MainPanelMgr.Instance.CurPanelName);
            GameObject owned = null;
            foreach (CCardItemIcon icon in Launcher.Commands.Find("UIRoot/ChooseCardPanel/Scroll/Grid").GetComponentsInChildren<CCardItemIcon>())
            {
                if (CardMgr.Instance.getCard(icon.CardAttr.ResID) != null) owned = icon.gameObject;
            }
            UICamera.Notify(owned, "OnClick", null);
            MainScreenSession.Frames(20);
            Assert.Equal("PanelCardInfo", MainPanelMgr.Instance.CurPanelName);
        }

        /// <summary>
        /// The card info's star button asks the server for the next star; the role holds no
        /// pieces, so the server refuses and the card keeps its star.
        /// </summary>
        [Fact]
        public void TheStarButtonAsksTheServerWhichRefusesWithoutPieces()
        {
            int result = -1;
            RENNOTIA.EventMgr.EventFunction answer = (ge, p) => result = ((MsgData_sPetUpStar)p.msgParameter).result;
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_CARD_UPSTAR, answer);
            MainScreenSession.Click("UIRoot/PanelMainUI/Center/Role1");
            MainScreenSession.Run("click UIRoot/PanelCardInfo/Right/BtnUpStar");
            MainScreenSession.Until(() => result >= 0);
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_CARD_UPSTAR, answer);
            Assert.Equal(1, result);
            Assert.Equal(1, CardMgr.Instance.getCard(CardMgr.Instance.CurCardItemID).StarLevel);
        }

        /// <summary>
        /// The wake-up screen from the card info: the card at wake-up level 0 with its first talent
        /// hole locked; its wake-up dialog counts the card's pieces against the level's need and
        /// refuses the wake-up without them.
        /// </summary>
        [Fact]
        public void TheWakeupScreenCountsThePiecesAndRefusesWithoutThem()
        {
            MainScreenSession.Click("UIRoot/PanelMainUI/Center/Role1");
            MainScreenSession.Click("UIRoot/PanelCardInfo/Right/BtnWakeUp");
            Assert.Equal("HeroWakeupUI", MainPanelMgr.Instance.CurPanelName);
            Assert.Equal("0", MainScreenSession.Label("UIRoot/HeroWakeupUI/Info/LabelWakeupLevel"));
            Assert.Equal("觉醒度达到1级时开启", MainScreenSession.Label("UIRoot/HeroWakeupUI/GridGenius/0/LabelDesc"));
            MainScreenSession.Click("UIRoot/HeroWakeupUI/ButtonWakeup");
            Assert.Equal("[CC2424]0/5", MainScreenSession.Label("UIRoot/HeroUpgradeWakeupUI/小黄背景/Item2/LabelNumber"));
            MainScreenSession.Click("UIRoot/HeroUpgradeWakeupUI/小黄背景/ButtonUpgrade");
            Assert.Equal("材料不足", MainScreenSession.Label("UIRoot/Tips/Content"));
        }

        /// <summary>
        /// The beauties: the server's answer (level 1, none won) reaches GirlMgr; the beauty button
        /// refuses a role without one with the code's tip; the gallery button lists the Harem rows
        /// with where to win each, and its return button closes it.
        /// </summary>
        [Fact]
        public void TheBeautyButtonsRefuseARoleWithoutOneAndShowTheGallery()
        {
            Assert.Equal(1, GirlMgr.Instance.GirlInfo.level);
            MainScreenSession.Click("UIRoot/PanelMainUI/Items/BottomRightRoot/BottomRightRoot_icon_meiren");
            Assert.Equal("尚未获得美人", MainScreenSession.Label("UIRoot/Tips/Content"));
            Assert.Equal("PanelMainUI", MainPanelMgr.Instance.CurPanelName);

            MainScreenSession.Click("UIRoot/PanelMainUI/Items/BottomLeftRoot/BottomLeftRoot_icon_meirenyindao");
            const string grid = "UIRoot/GirlDisplayUI/小黄背景/Scroll View/Grid/";
            Assert.Equal("闯关第一章获得", MainScreenSession.Label(grid + "1/Source"));
            Assert.Equal("竞技场获得", MainScreenSession.Label(grid + "2/Source"));
            MainScreenSession.Click("UIRoot/GirlDisplayUI/小黄背景/ButtonReturn");
            Assert.Null(MainPanelMgr.Instance.GetDialog("GirlDisplayUI"));
        }

        /// <summary>The main screen's guild boss button shows a role in no guild the boss's open times, locked.</summary>
        [Fact]
        public void TheGuildBossButtonShowsARoleInNoGuildTheBossTimes()
        {
            // GuildDataMgr keeps an earlier test's guild and boss (nothing of the game clears them): this role has none.
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_GUILD_INFO, new EventParameter((MsgData)null));
            GuildDataMgr.Instance.mDataBossInfo = null;
            MainScreenSession.Click("UIRoot/PanelMainUI/Buttons/BtnGuildBoss");
            const string item = "UIRoot/GuildBossPanel/OpenTime/Scroll/Grid/BossOpenTimeInfoItem/";
            Assert.Equal("[0c860c]20:00-20:30[-][4d6574]  开启[-]", MainScreenSession.Label(item + "OpenTime"));
            Assert.Equal("1级开启", MainScreenSession.Label(item + "OpenLevel"));
            Assert.NotNull(Launcher.Commands.Find(item + "Lock"));
        }

        /// <summary>
        /// A level gained in the role's property message opens the level-up dialog over the main
        /// screen, old and new level and the next feature to open; OK closes it once its
        /// animation is over.
        /// </summary>
        [Fact]
        public void ALevelGainedShowsTheLevelUpDialog()
        {
            SetLevel(2);
            MainScreenSession.Frames(60);
            Assert.Equal("1", MainScreenSession.Label("UIRoot/roleLevelUpDlg/Content/LevelPre"));
            Assert.Equal("2", MainScreenSession.Label("UIRoot/roleLevelUpDlg/Content/LevelNext"));
            Assert.Equal("宝物", MainScreenSession.Label("UIRoot/roleLevelUpDlg/Content/NextFuncName"));
            MainScreenSession.Click("UIRoot/roleLevelUpDlg/BtnOk");
            Assert.Null(Launcher.Commands.Find("UIRoot/roleLevelUpDlg"));
            SetLevel(1);
            Assert.Null(Launcher.Commands.Find("UIRoot/roleLevelUpDlg"));
        }

        private static void SetLevel(int level)
        {
            MsgData_sMainactorPropertyChange msg = new MsgData_sMainactorPropertyChange();
            msg.props = new NetPropSet();
            msg.props.props[(ushort)NetPropSet.PropId.level] = level;
            MainRole.Instance.onMainRoleProperty(msg);
            MainScreenSession.Frames(2);
        }

        /// <summary>
        /// The wing screen from the card info's wing button: no wing yet, so the wing its pieces
        /// make and the pieces held against the need (none of three); short of pieces, its button
        /// shows where to get them.
        /// </summary>
        [Fact]
        public void TheWingScreenCountsThePiecesAndShowsWhereToGetThem()
        {
            MainScreenSession.Click("UIRoot/PanelMainUI/Center/Role1");
            MainScreenSession.Click("UIRoot/PanelCardInfo/Equipments/WingBtn");
            Assert.Equal("WingPanel", MainPanelMgr.Instance.CurPanelName);
            Assert.Equal("0/3", MainScreenSession.Label("UIRoot/WingPanel/None/ChipNum"));
            Assert.Equal("前往获取", MainScreenSession.Label("UIRoot/WingPanel/None/GetOrCompose/Label"));
            MainScreenSession.Click("UIRoot/WingPanel/None/GetOrCompose");
            Assert.NotNull(MainPanelMgr.Instance.GetDialog("sourceWindow"));
        }

        /// <summary>
        /// The expedition team as ChallengeReady opens it: none of the role's cards has level 20,
        /// so none is offered and the team's power is 0; OK closes it for the screen before.
        /// </summary>
        [Fact]
        public void TheExpeditionTeamOffersOnlyCardsOfLevelTwenty()
        {
            TeamSetUI panel = (TeamSetUI)MainPanelMgr.Instance.ShowDialog("TeamSetUI", true, 0);
            panel.PrePanelName = "ChallengeReady";
            MainScreenSession.Frames(20);
            Assert.Equal("0", MainScreenSession.Label("UIRoot/TeamSetUI/Power"));
            Assert.Equal(0, Launcher.Commands.Find("UIRoot/TeamSetUI/All").transform.childCount);
            MainScreenSession.Click("UIRoot/TeamSetUI/ButtonOK");
            Assert.Null(MainPanelMgr.Instance.GetDialog("TeamSetUI"));
        }

        /// <summary>
        /// The cards' exp dialog, opened by its registered name (no screen opens it): a row for
        /// the role's card with its name and level; feeding it without an exp pill is refused with
        /// the code's tip; its close button hides it.
        /// </summary>
        [Fact]
        public void TheExpDialogListsTheCardsAndRefusesWithoutAPill()
        {
            MainPanelMgr.Instance.ShowDialog("HeroExpPanel");
            MainScreenSession.Frames(20);
            GameObject row = Launcher.Commands.Find("UIRoot/HeroExpPanel/SmallBG/Heroes/HeroExpItem");
            Assert.Equal(CardMgr.Instance.CardList[0].CreatureDesc.RoleName, row.GetComponent<HeroExpItem>().m_Card.cardName.text);
            Assert.Equal("Lv. 1", MainScreenSession.Label("UIRoot/HeroExpPanel/SmallBG/Heroes/HeroExpItem/Level"));
            MainScreenSession.Click("UIRoot/HeroExpPanel/SmallBG/Heroes/HeroExpItem");
            Assert.Equal("经验丹数量不足", MainScreenSession.Label("UIRoot/Tips/Content"));
            MainScreenSession.Click("UIRoot/HeroExpPanel/SmallBG/BtnClose");
            Assert.Null(Launcher.Commands.Find("UIRoot/HeroExpPanel"));
        }

        /// <summary>
        /// The store list that the main screen asks for at login, once unheard, now reaches the
        /// quick purchase (StoreMgr): the stamina pill's goods carry the server's row.
        /// </summary>
        [Fact]
        public void TheQuickPurchaseKeepsTheStoreListTheServerSentAtLogin()
        {
            MainScreenSession.Until(() => StoreMgr.Instance.GetGoodData(StoreMgr.Instance.GetStoreIdByItemId(301)) != null);
            GoodsData goods = StoreMgr.Instance.GetGoodData(StoreMgr.Instance.GetStoreIdByItemId(301));
            Assert.Equal(20, goods.Price);
            Assert.Equal(10, goods.MaxBuyTimes);
        }

        /// <summary>
        /// The main city: its mode (PlayGroundMgr, whose listeners the start now registers) runs once
        /// the role is in, and the city's scene, once in, puts up the layer of players' name plates.
        /// </summary>
        [Fact]
        public void TheMainCityRunsItsModeAndPutsUpTheNamePlates()
        {
            Assert.NotNull(PlayGroundMgr.Instance);
            Assert.True(PlayGroundMgr.Instance.IsStart());
            GameObject names;
            FrameManager.FM.QueryFrameWithName("MainCity/PanelPlayerNames", out names);
            Assert.NotNull(names);
        }
    }
}
