extern alias server;
using System;
using System.IO;
using System.Threading;
using RENNOTIA;
using UnityEngine;
using Xunit;
using static Game.Tests.MainScreenSession;

namespace Game.Tests
{
    /// <summary>
    /// The cards' state as the server keeps it: the card list after a new login, the level page's exp pills and the
    /// wing screen, from the card info screen's buttons (UIRoot/PanelMainUI/Center/Role1).
    /// </summary>
    [Collection("Engine")]
    public class CardStateTests
    {
        public CardStateTests()
        {
            // The bag of an earlier start outlives it in this process.
            BagMgr.Instance.ClearData();
        }

        private static PlayerAttr Card { get { return CardMgr.Instance.getCard(CardMgr.Instance.CurCardItemID); } }

        /// <summary>The game started anew on the same folders and server: the saved account logs in and enters its role.</summary>
        private static void LogInAgain()
        {
            string resources = Application.dataPath, data = Path.GetDirectoryName(Application.persistentDataPath);
            CoreEntry.SetGamePage(CoreEntry.GAME_PAGE.LOGIN);
            EngineLoop.Quit();
            CoreEntry.netMgr = null;
            if (FrameManager.Inited) FrameManager.FM.DestroyRoot();
            Launcher.Boot.Start(resources, data);
            Launcher.Program.RunFrames(Launcher.Program.StartFrames);
            Click("UIRoot/LoginPanel/SelectArea/Backgroundarea/enterSeRoleBtn");
            Until(() => Launcher.Commands.Find("UIRoot/PanelMainUI/Center/Role1") != null);
            Frames(30);
        }

        /// <summary>
        /// A skill raised on the skill page, and a star, break-through and wake-up the server recorded, come back with
        /// the card list of the next login: the card screen shows them.
        /// </summary>
        [Fact]
        public void TheNextLoginsCardListCarriesTheCardsRecordedState()
        {
            using (MainScreenSession session = new MainScreenSession())
            {
                Click("UIRoot/PanelMainUI/Center/Role1");
                Click("UIRoot/PanelCardInfo/Right/BtnSkillUpGrade");
                Click("UIRoot/PanelCardUpgrade/Pages/Container skill/Skills/1/BtnAdd");
                Until(() => Card.GetSkillLevel(3003) == 1);
                server::GameServer.Actor role = session.Server.Role(MainRole.Instance.name);
                int uid = Card.ServerID;
                role.petStars[uid] = 2;
                role.petTupo[uid] = 2;
                role.petWakeup[uid] = 1;
                role.petWakeupProps[uid] = new int[27];
                role.petWakeupProps[uid][0] = 80;

                LogInAgain();
                Click("UIRoot/PanelMainUI/Center/Role1");
                Assert.Equal("PanelCardInfo", MainPanelMgr.Instance.CurPanelName);
                Assert.Equal(1, Card.GetSkillLevel(3003));
                Assert.Equal(2, Card.StarLevel);
                Assert.Equal(2, Card.TuPoLevel);
                Assert.Equal(1, Card.WakeupLevel);
                Assert.Equal(80, Card.WakeupPropPercentList[0]);
                Click("UIRoot/PanelCardInfo/Right/BtnWakeUp");
                Assert.Equal("1", Label("UIRoot/HeroWakeupUI/Info/LabelWakeupLevel"));
                // The star page previews the card's third star.
                session.Home();
                Click("UIRoot/PanelMainUI/Center/Role1");
                Click("UIRoot/PanelCardInfo/Right/BtnStarUpgrade");
                Assert.Equal("+" + CardMgr.Instance.getCardBase(Card.ResID, 3).baseMaxHP, Label("UIRoot/PanelCardUpgrade/Pages/Container  upstar/Right/Hp"));
            }
        }

        /// <summary>The role on the server, its first card woken (the wake-up's first level, its props unrolled).</summary>
        private static server::GameServer.Actor WokenRole(MainScreenSession session)
        {
            server::GameServer.Actor role = session.Server.Role(MainRole.Instance.name);
            role.petWakeup[1] = 1;
            role.petWakeupProps[1] = new int[27];
            return role;
        }

        /// <summary>
        /// A woken card's first talent slot, with no stone of its quality, leads to the wake-up shop (Store type 7), closing its
        /// dialog; the server sells the stone for gongxun (a new role's 100; more refused: 你的功勋不足); back on the wake-up screen
        /// the slot offers it and the server sets it: the talent 勇武 (Awakenskill) shows.
        /// </summary>
        [Fact]
        public void AWakeupStoneBoughtForGongxunBecomesTheCardsTalent()
        {
            using (MainScreenSession session = new MainScreenSession())
            {
                WokenRole(session);
                LogInAgain();
                Click("UIRoot/PanelMainUI/Center/Role1");
                Click("UIRoot/PanelCardInfo/Right/BtnWakeUp");
                Click("UIRoot/HeroWakeupUI/GridGenius/0");
                Click("UIRoot/HeroWakeupGeniusSelectUI/小黄背景/ButtonGoTo");
                Assert.Null(MainPanelMgr.Instance.GetDialog("HeroWakeupGeniusSelectUI"));
                Click("UIRoot/WakeupMall/Scroll/Grid/701/BtnBuy");
                Click("UIRoot/CommonPurchaseTips/BG/BtnMax");
                Click("UIRoot/CommonPurchaseTips/BG/BtnBuy");
                Assert.Equal("你的功勋不足", Label("UIRoot/Tips/Content"));
                Click("UIRoot/WakeupMall/Scroll/Grid/701/BtnBuy");
                Click("UIRoot/CommonPurchaseTips/BG/BtnBuy");
                Until(() => BagMgr.Instance.GetItemCountByItemID(5001) == 1 && MainRole.Instance.gongxun == 50);
                Click("UIRoot/CommonTopBar/Top/BtnReturn");
                Until(() => MainPanelMgr.Instance.CurPanelName == "HeroWakeupUI");
                Click("UIRoot/HeroWakeupUI/GridGenius/0");
                Click("UIRoot/HeroWakeupGeniusSelectUI/小黄背景/GridGenius/5001");
                Until(() => Label("UIRoot/HeroWakeupUI/GridGenius/0/LabelName") == "[1D6EFB]勇武");
            }
        }

        /// <summary>
        /// A set talent's handle screen: its gongxun tile (6655) tips 功勋; its protect, for the hole's cost (Awakendata: a
        /// stone and 50 gongxun), takes the stone out into the bag: the slot is open to learn again.
        /// </summary>
        [Fact]
        public void AProtectedTalentsStoneGoesBackToTheBag()
        {
            using (MainScreenSession session = new MainScreenSession())
            {
                server::GameServer.Actor role = WokenRole(session);
                role.petStones.Add((1, 5001));
                role.items.Add(new server::GameServer.Item { guid = role.nextItemGuid++, itemid = 5001, count = 1, level = 1 });
                LogInAgain();
                Click("UIRoot/PanelMainUI/Center/Role1");
                Click("UIRoot/PanelCardInfo/Right/BtnWakeUp");
                Click("UIRoot/HeroWakeupUI/GridGenius/0");
                Click("UIRoot/HeroWakeupGeniusHandleUI/小黄背景/6655");
                Assert.Equal("[EEEEEE]功勋", Label("UIRoot/ItemDetailDynamicTips/小黄背景/名字底/LabelName"));
                Click("UIRoot/HeroWakeupGeniusHandleUI/小黄背景/ButtonProtect");
                Until(() => Label("UIRoot/HeroWakeupUI/GridGenius/0/LabelDesc") == "[B1CAFF]点击学习" && MainRole.Instance.gongxun == 50);
                Assert.Equal(1, BagMgr.Instance.GetItemCountByItemID(5001));
                Assert.Empty(role.petStones);
            }
        }

        /// <summary>
        /// The inheritance (the card screen's simritiBtn, SimritiPanel over it, on the card shown): the heir chosen (a card of the master's
        /// quality, 103 of 102's, listed again when the chooser opens again) becomes what the master was, its level, star and team place,
        /// and the master what the heir was, as the card screen then shows; the server keeps it; the panel's return goes back to the card screen.
        /// </summary>
        [Fact]
        public void TheInheritanceGivesTheHeirWhatTheMasterWas()
        {
            using (MainScreenSession session = new MainScreenSession())
            {
                server::GameServer.Actor role = session.Server.Role(MainRole.Instance.name);
                role.pets[0].petid = 102;
                role.pets.Add(new server::GameServer.Pet { uid = 2, petid = 103 });
                role.petLevel[1] = 5;
                role.petStars[1] = 2;
                LogInAgain();
                Click("UIRoot/PanelMainUI/Center/Role1");
                Click("UIRoot/PanelCardInfo/Right/Gain/simritiBtn");
                for (int i = 0; i < 2; i++)
                {
                    Click("UIRoot/SimritiPanel/ScaleContainer/PrenticBottom");
                    Until(() => Launcher.Commands.Find("UIRoot/SimritiChoosePanel/Bg/Scroll/Items/103") != null);
                    if (i == 0) Click("UIRoot/SimritiChoosePanel/Bg/BtnCancel");
                }
                Click("UIRoot/SimritiChoosePanel/Bg/Scroll/Items/103");
                Click("UIRoot/SimritiPanel/ScaleContainer/BtnOk");
                Until(() => CardMgr.Instance.getCard(103).ServerID == 1 && Label("UIRoot/PanelCardInfo/Left/Level") == "Lv.1");
                Assert.Equal(5, CardMgr.Instance.getCard(103).Level);
                Assert.Equal(2, CardMgr.Instance.getCard(103).StarLevel);
                Assert.Equal(1, CardMgr.Instance.getCard(102).Level);
                Assert.Same(CardMgr.Instance.getCard(103), CardMgr.Instance.TeamDict[1][0]);
                Assert.Equal(new[] { 103, 102 }, role.pets.ConvertAll(p => p.petid));
                Click("UIRoot/SimritiPanel/ScaleContainer/BtnReturn");
                Until(() => Launcher.Commands.Find("UIRoot/SimritiPanel") == null);
                Assert.Equal("PanelCardInfo", MainPanelMgr.Instance.CurPanelName);
                Assert.NotNull(Launcher.Commands.Find("UIRoot/PanelCardInfo/Right/BtnReturn"));
            }
        }

        /// <summary>
        /// The equipment swap (the card screen's ButtonSwapEquip): refused by the dialog before a target is picked; with the
        /// second card picked, the two cards trade what they wear and the server keeps it.
        /// </summary>
        [Fact]
        public void TheEquipmentSwapTradesWhatTheTwoCardsWear()
        {
            using (MainScreenSession session = new MainScreenSession())
            {
                server::GameServer.Actor role = session.Server.Role(MainRole.Instance.name);
                role.pets.Add(new server::GameServer.Pet { uid = 2, petid = 102 });
                LogInAgain();
                Click("UIRoot/PanelMainUI/Center/Role1");
                ulong sword = Card.EquipArray[0], other = CardMgr.Instance.getCard(102).EquipArray[0];
                Click("UIRoot/PanelCardInfo/Equipments/ButtonSwapEquip");
                Click("UIRoot/FastSwapEquipmentUI/小黄背景/ButtonSwap");
                Assert.Equal("请选择目标武将", Label("UIRoot/Tips/Content"));
                Click("UIRoot/FastSwapEquipmentUI/小黄背景/TargetContainer");
                Click("UIRoot/SimritiChoosePanel/Bg/Scroll/Items/102");
                Click("UIRoot/FastSwapEquipmentUI/小黄背景/ButtonSwap");
                Until(() => CardMgr.Instance.getCard(102).EquipArray[0] == sword && Card.EquipArray[0] == other);
                Until(() => Launcher.Commands.Find("UIRoot/FastSwapEquipmentUI") == null);
                Assert.Equal("交换成功!", Label("UIRoot/Tips/Content"));
                Assert.Equal(2, BagMgr.Instance.GetItemByIndex(sword).ItemEquipAttr.mRoleID);
                Assert.Equal(sword, role.petEquips[2][0]);
            }
        }

        /// <summary>
        /// 103's star page (its buttons 2 to 4: 技能五, 技能八 and 技能十, which its third star opens) stars the card up for its
        /// pieces (804); the server's answer shows the second star and the skill the next star opens.
        /// </summary>
        [Fact]
        public void TheStarPageStarsUpACardOfItsOwnSkills()
        {
            using (MainScreenSession session = new MainScreenSession())
            {
                server::GameServer.Actor role = session.Server.Role(MainRole.Instance.name);
                role.pets[0].petid = 103;
                role.items.Add(new server::GameServer.Item { guid = role.nextItemGuid++, itemid = 804, count = 50, level = 1 });
                LogInAgain();
                Click("UIRoot/PanelMainUI/Center/Role1");
                Click("UIRoot/PanelCardInfo/Right/BtnStarUpgrade");
                Click("UIRoot/PanelCardUpgrade/Pages/Container  upstar/BtnUpStar");
                Until(() => Card.StarLevel == 2 && Label("UIRoot/PanelCardUpgrade/Pages/Container  upstar/NextSkill") == "解锁技能 技能十");
            }
        }

        /// <summary>
        /// The promote page at the chain's last piece: the sword promoted twice for its iron (501, 505, then 509 黄金剑, of the
        /// suit quality) shows the last piece's view, not a next one.
        /// </summary>
        [Fact]
        public void ThePromotePageShowsTheChainsLastPieceAsTheLast()
        {
            using (MainScreenSession session = new MainScreenSession())
            {
                session.Server.Role(MainRole.Instance.name).items.Find(i => i.itemid == 302).count = 6;
                LogInAgain();
                Click("UIRoot/PanelMainUI/Center/Role1");
                Click("UIRoot/PanelCardInfo/Equipments/WujiangEquipBingshuContain(Clone)/Equip0");
                Click("UIRoot/EquipMainPanel/Toggles/1Jinjie");
                Click("UIRoot/EquipMainPanel/Sub/1/BtnJinjie");
                Until(() => Label("UIRoot/EquipMainPanel/Sub/1/Jinjie/ItemNext/Name") == "黄金剑");
                Click("UIRoot/EquipMainPanel/Sub/1/BtnJinjie");
                Until(() => Launcher.Commands.Find("UIRoot/EquipMainPanel/Sub/1/Jinjie1") != null);
                Assert.Equal("黄金剑", Label("UIRoot/EquipMainPanel/Sub/1/Jinjie1/ItemMax/Name"));
                Assert.Null(Launcher.Commands.Find("UIRoot/EquipMainPanel/Sub/1/Jinjie"));
            }
        }

        /// <summary>
        /// The level page (the card info's BtnAddExp): the role's first exp pill asks the server, which takes it and
        /// levels the card up to the role's level 2; the next is refused by the page at the role's level; a pill the
        /// role has none of shows where to get it; the server refuses an item that is no exp pill.
        /// </summary>
        [Fact]
        public void TheLevelPagesExpPillsLevelTheCardUpToTheRolesLevel()
        {
            using (MainScreenSession session = new MainScreenSession())
            {
                server::GameServer.Actor role = session.Server.Role(MainRole.Instance.name);
                role.level = MainRole.Instance.level = 2;
                Click("UIRoot/PanelMainUI/Center/Role1");
                Click("UIRoot/PanelCardInfo/Right/BtnAddExp");
                const string Page = "UIRoot/PanelCardUpgrade/Pages/Container uplevel/";
                Assert.Equal("5", Label(Page + "Items/Item0/Count"));
                Click(Page + "Items/Item0");
                Until(() => Card.Level == 2 && BagMgr.Instance.GetItemCountByItemID(1301) == 4);
                // The page refreshes with the card's next level (its CardUpgrade rows) and the pills left.
                Until(() => Label(Page + "Items/Item0/Count") == "4" && Label(Page + "Level") == "LV:2");
                Click(Page + "Items/Item0");
                Assert.Equal("武将等级不能超过主公等级!", Label("UIRoot/Tips/Content"));
                role.level = 3;
                MainRole.Instance.level = 3;
                Click(Page + "Items/Item1");
                Assert.NotNull(MainPanelMgr.Instance.GetDialog("sourceWindow"));

                int result = -1;
                EventMgr.EventFunction answer = (ge, p) => result = ((MsgData_sPetUseExpItem)p.msgParameter).result;
                CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_USEEXPITEM, answer);
                NetLogicGame.Instance.sendPetUseExpItem((byte)Card.ServerID, BagMgr.Instance.GetItemByItemID(302).Index);
                Until(() => result >= 0);
                CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_USEEXPITEM, answer);
                Assert.Equal(1, result);
                Assert.Equal(2, Card.Level);
            }
        }

        /// <summary>
        /// A pill the server refuses (no longer in the role's bag there) leaves the level page taking the next one: once the
        /// server has the pill again, the page's next touch feeds it to the card.
        /// </summary>
        [Fact]
        public void TheLevelPageTakesAPillAfterTheServerRefusedOne()
        {
            using (MainScreenSession session = new MainScreenSession())
            {
                server::GameServer.Actor role = session.Server.Role(MainRole.Instance.name);
                role.level = MainRole.Instance.level = 2;
                server::GameServer.Item pill = role.items.Find(x => x.itemid == 1301);
                role.items.Remove(pill);
                int result = -1;
                EventMgr.EventFunction answer = (ge, p) => result = ((MsgData_sPetUseExpItem)p.msgParameter).result;
                CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_USEEXPITEM, answer);
                Click("UIRoot/PanelMainUI/Center/Role1");
                Click("UIRoot/PanelCardInfo/Right/BtnAddExp");
                const string Page = "UIRoot/PanelCardUpgrade/Pages/Container uplevel/";
                Click(Page + "Items/Item0");
                Until(() => result >= 0);
                CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_USEEXPITEM, answer);
                Assert.Equal(1, result);
                role.items.Add(pill);
                Click(Page + "Items/Item0");
                Until(() => Card.Level == 2 && BagMgr.Instance.GetItemCountByItemID(1301) == 4);
            }
        }

        /// <summary>
        /// The upgrade screen's pages follow the card picked in its list: the skill page shows the second card's skills
        /// (their SkillUpgrade rows), and the level page, hidden meanwhile, that card's level, whose pill the server feeds it.
        /// </summary>
        [Fact]
        public void TheUpgradePagesFollowTheCardPickedInTheList()
        {
            using (MainScreenSession session = MainScreenSession.AtLevel(2))
            {
                session.Server.Role(MainRole.Instance.name).pets.Add(new server::GameServer.Pet { uid = 2, petid = 102 });
                LogInAgain();
                Click("UIRoot/PanelMainUI/Center/Role1");
                Click("UIRoot/PanelCardInfo/Right/BtnAddExp");
                const string Page = "UIRoot/PanelCardUpgrade/Pages/Container uplevel/";
                Assert.Equal("LV:2", Label(Page + "Level"));
                Click("UIRoot/PanelCardUpgrade/Tabs/Skill");
                Click("UIRoot/PanelCardUpgrade/Scroll/Grid/CardGradeItem1");
                Assert.Equal("技能四", Label("UIRoot/PanelCardUpgrade/Pages/Container skill/Skills/0/Name"));
                Assert.Equal("技能七", Label("UIRoot/PanelCardUpgrade/Pages/Container skill/Skills/1/Name"));
                Click("UIRoot/PanelCardUpgrade/Tabs/Level");
                Assert.Equal("LV:1", Label(Page + "Level"));
                Click(Page + "Items/Item0");
                Until(() => CardMgr.Instance.getCard(102).Level == 2 && Label(Page + "Level") == "LV:2");
            }
        }

        /// <summary>
        /// The wing from the mall's pieces: the card info's wing button opens the wing screen, which makes the wing of the
        /// three pieces; its add button wears it on the card, and its upgrade raises it for two iron ores and 100 gold.
        /// The server refuses the next level on a shortfall of gold, and the wing keeps its level. The stone picker's More shows the
        /// stones' source (GlobalConfigure wingskilldrop); the new role's skill stone set in its first slot shows its skill on the
        /// wing's skill screen.
        /// </summary>
        [Fact]
        public void TheWingMadeOfTheMallsPiecesLevelsUpOnTheWingScreen()
        {
            using (MainScreenSession session = new MainScreenSession())
            {
                Click("UIRoot/PanelMainUI/Items/UpRightRoot/UpRightRoot_icon_shangcheng");
                Click("UIRoot/MallUI/Toggles/1");
                for (int n = 1; n <= 3; n++)
                {
                    Click("UIRoot/MallUI/Pages/1/Grid/5/BtnBuy");
                    Click("UIRoot/CommonPurchaseTips/BG/BtnBuy");
                    Until(() => BagMgr.Instance.GetItemCountByItemID(2002) == n);
                }
                session.Home();
                Click("UIRoot/PanelMainUI/Center/Role1");
                Click("UIRoot/PanelCardInfo/Equipments/WingBtn");
                Assert.Equal("3/3", Label("UIRoot/WingPanel/None/ChipNum"));
                Assert.Equal("合成", Label("UIRoot/WingPanel/None/GetOrCompose/Label"));
                Click("UIRoot/WingPanel/None/GetOrCompose");
                Until(() => BagMgr.Instance.GetItemCountByItemID(2001) == 1);
                Frames(10);
                Click("UIRoot/WingPanel/Attr/AddBtn");
                Click("UIRoot/WingSelectPanel/BG/Scroll/Grid/WSPItem/AddBtn");
                ItemDataInfo wing = BagMgr.Instance.GetItemByItemID(2001);
                Until(() => Card.EquipArray[14] == wing.Index);
                Frames(10);
                // The worn wing's skill slots: its level's three open, the rest locked.
                Assert.NotNull(Launcher.Commands.Find("UIRoot/WingPanel/Skills/2/AddBtn"));
                Assert.Null(Launcher.Commands.Find("UIRoot/WingPanel/Skills/2/Locked"));
                Assert.Null(Launcher.Commands.Find("UIRoot/WingPanel/Skills/3/AddBtn"));

                int money = MainRole.Instance.money, ore = BagMgr.Instance.GetItemCountByItemID(302);
                Click("UIRoot/WingPanel/Up/UpBtn");
                Until(() => wing.ItemEquipAttr.mLevel == 2);
                Until(() => MainRole.Instance.money == money - 100 && BagMgr.Instance.GetItemCountByItemID(302) == ore - 2);

                session.Server.Role(MainRole.Instance.name).money = 0;
                int answers = 0;
                EventMgr.EventFunction answer = (ge, p) => answers++;
                CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_WING_UP, answer);
                Click("UIRoot/WingPanel/Up/UpBtn");
                Until(() => answers == 1);
                CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_WING_UP, answer);
                Assert.Equal(2, wing.ItemEquipAttr.mLevel);
                Assert.Equal(ore - 2, BagMgr.Instance.GetItemCountByItemID(302));

                Click("UIRoot/WingPanel/Skills/0");
                Click("UIRoot/WingSkillStonePanel/BG/More");
                Until(() => Launcher.Commands.Find("UIRoot/sourceWindow/ScaleContainer/Name") != null && Label("UIRoot/sourceWindow/ScaleContainer/Name") == "[138de3]神翼技能石");
                Click("UIRoot/sourceWindow/ScaleContainer/BtnClose");
                Click("UIRoot/WingSkillStonePanel/BG/Scroll/Grid/WSSPItem/AddBtn");
                Until(() => wing.ItemArray[0] == BagMgr.Instance.GetItemByItemID(2101).Index);
                Frames(10);
                Click("UIRoot/WingPanel/Skills/0");
                Assert.Equal("疾风", Label("UIRoot/WingSkillPanel/Detail/Name"));
            }
        }

        /// <summary>A stone the server keeps set in the first slot of the card's wing comes back with the next login's bag: the wing screen shows it set.</summary>
        [Fact]
        public void AWingsSetStoneStaysSetAfterTheNextLogin()
        {
            using (MainScreenSession session = new MainScreenSession())
            {
                Click("UIRoot/PanelMainUI/Center/Role1");
                server::GameServer.Actor role = session.Server.Role(MainRole.Instance.name);
                ulong wing = role.nextItemGuid++;
                role.items.Add(new server::GameServer.Item { guid = wing, itemid = 2001, count = 1, level = 1 });
                role.petEquips[Card.ServerID][14] = wing;
                role.wingStones[(wing, 0)] = BagMgr.Instance.GetItemByItemID(2101).Index;

                LogInAgain();
                Click("UIRoot/PanelMainUI/Center/Role1");
                Click("UIRoot/PanelCardInfo/Equipments/WingBtn");
                Assert.NotNull(Launcher.Commands.Find("UIRoot/WingPanel/Skills/0/Icon"));
            }
        }

        /// <summary>A card the role lacks (103, of item 804), viewed from its pieces' dialog, shows the card screen's recruit button, not its star-up.</summary>
        [Fact]
        public void ACardNotHadShowsTheRecruitButton()
        {
            using (new MainScreenSession())
            {
                DialogCardCollect.showPanel(804);
                Until(() => Launcher.Commands.Find("UIRoot/DialogCardCollect/SmallBG/View") != null);
                Click("UIRoot/DialogCardCollect/SmallBG/View");
                Until(() => MainPanelMgr.Instance.CurPanelName == "PanelCardInfo");
                Frames(10);
                Assert.Equal("招募", Label("UIRoot/PanelCardInfo/Right/BtnUpStar/Label"));
            }
        }
    }

    /// <summary>
    /// The card screen's feature screens: a new role logged in against the game server's stand-in, the card screen
    /// opened from the main screen (Role1) and its buttons walked into the screens they open.
    /// </summary>
    [Collection("Engine")]
    public class CardInfoButtonsTests : IDisposable
    {
        private readonly MainScreenSession mSession;
        private static readonly StringWriter sLog = new StringWriter();

        public CardInfoButtonsTests()
        {
            Console.SetError(sLog);
            CoreEntry.SetGamePage(CoreEntry.GAME_PAGE.LOGIN);
            EngineLoop.Quit();
            CoreEntry.netMgr = null;
            mSession = new MainScreenSession();
            Until(() => CardMgr.Instance.CardList.Count >= 1);
            Wait(10);
            Click("UIRoot/PanelMainUI/Center/Role1");
            Wait(30);
        }

        public void Dispose()
        {
            mSession.Dispose();
            CoreEntry.SetGamePage(CoreEntry.GAME_PAGE.LOGIN);
        }

        private static void Until(Func<bool> done)
        {
            DateTime end = DateTime.Now.AddSeconds(20);
            while (!done() && DateTime.Now < end)
            {
                Wait(1);
            }
            if (!done()) { string l = sLog.ToString(); Assert.Fail(l.Substring(Math.Max(0, l.Length - 6000))); }
        }

        private static void Wait(int frames)
        {
            for (int i = 0; i < frames; i++)
            {
                Launcher.Program.RunFrames(1);
                Thread.Sleep(5);
            }
        }

        private static void Click(string path)
        {
            Assert.StartsWith("ok", Launcher.Commands.Click(path));
            Wait(20);
        }


        [Fact]
        public void TheCardScreensButtonsOpenItsFeatureScreens()
        {
            BaseAttr card = CardMgr.Instance.CardList[0];
            string name = CardMgr.Instance.getCard(card.ResID).CardRecord.name;

            Click("UIRoot/PanelCardInfo/Equipments/ButtonSwapEquip");
            Assert.Equal(name, Label("UIRoot/FastSwapEquipmentUI/小黄背景/SwapEquipmentHero0/LabelName"));
            Click("UIRoot/FastSwapEquipmentUI/小黄背景/ButtonReturn");

            Click("UIRoot/PanelCardInfo/Left/BtnViewDetail");
            Wait(10);
            Assert.StartsWith("资质", Label("UIRoot/PanelCardInfoDetail/Container - Top/ZiZhi"));
            Assert.Contains(name, Label("UIRoot/PanelCardInfoDetail/Container - Top/Name"));
            Click("UIRoot/PanelCardInfoDetail/BtnReturn");
        }
    }
}
