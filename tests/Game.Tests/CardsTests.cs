using System;
using RENNOTIA;
using UnityEngine;
using Xunit;
using static Game.Tests.MainScreenSession;

namespace Game.Tests
{
    /// <summary>A new role on the main screen, started afresh (an empty bag): no connection an earlier test left (LoginTests makes its own) stays up.</summary>
    public class CardsSession : IDisposable
    {
        public readonly MainScreenSession Session;

        public CardsSession()
        {
            BagMgr.Instance.ClearData();
            CoreEntry.SetGamePage(CoreEntry.GAME_PAGE.LOGIN);
            EngineLoop.Quit();
            CoreEntry.netMgr = null;
            Session = new MainScreenSession();
        }

        public void Dispose()
        {
            Session.Dispose();
            CoreEntry.SetGamePage(CoreEntry.GAME_PAGE.LOGIN);
        }
    }

    /// <summary>The team screen's sort menu, a card made from its pieces, and the kits screen's pages.</summary>
    [Collection("Engine")]
    public class CardTeamAndKitsTests : IClassFixture<CardsSession>
    {
        private const string Team = "UIRoot/PanelMainUI/Items/BottomRightRoot/BottomRightRoot_icon_wujiang";
        private const string FirstCard = "UIRoot/PanelCardTeam/Bottom/Scroll/Cards/CardTeamItem0";

        private readonly MainScreenSession mSession;

        public CardTeamAndKitsTests(CardsSession session)
        {
            mSession = session.Session;
            mSession.Home();
        }

        /// <summary>
        /// The team screen's sort menu (CardTeamPopImpl) lists the cards of the job its button stands for
        /// (onSortBtn with the button's place): the role's only card is of job 1, so job 2 lists none.
        /// </summary>
        [Fact]
        public void TheTeamScreensSortMenuListsTheCardsOfAJob()
        {
            MainScreenSession.Click(Team);
            Assert.NotNull(Launcher.Commands.Find(FirstCard));
            MainScreenSession.Click("UIRoot/PanelCardTeam/Left/Sort");
            MainScreenSession.Click("UIRoot/PanelCardTeam/Left/Sort/Menu/2");
            Assert.Equal("盾", MainScreenSession.Label("UIRoot/PanelCardTeam/Left/Sort/Label"));
            Assert.Null(Launcher.Commands.Find(FirstCard));
            Assert.Null(Launcher.Commands.Find("UIRoot/PanelCardTeam/Left/Sort/Menu"));
            MainScreenSession.Click("UIRoot/PanelCardTeam/Left/Sort");
            MainScreenSession.Click("UIRoot/PanelCardTeam/Left/Sort/Menu/1");
            Assert.NotNull(Launcher.Commands.Find(FirstCard));
        }

        /// <summary>
        /// The kits screen from the team screen: the kit that the role's five dragon balls (from the bag the server
        /// sent) make is listed and chosen, with the bars of its balls; a bar's upgrade button opens the ball's upgrade,
        /// whose button the server answers from its state: the ball becomes its next quality for the material and
        /// gold, and the next ball, short of material, is refused and kept.
        /// </summary>
        [Fact]
        public void TheKitsScreenListsTheRolesKitAndUpgradesItsDragonBalls()
        {
            const string Bars = "UIRoot/PanelJinNangUp/Left/Balls/JinNangDrogBar(Clone)";
            MainScreenSession.Click(Team);
            MainScreenSession.Click("UIRoot/PanelCardTeam/Left/BtnJinNang");
            MainScreenSession.Until(() => Launcher.Commands.Find(Bars + "[4]") != null);
            Assert.NotNull(Launcher.Commands.Find("UIRoot/PanelJinNangUp/Left/Scroll/Grid/JinNangDrogItem(Clone)"));
            Assert.EndsWith("锦囊一", MainScreenSession.Label("UIRoot/PanelJinNangUp/Left/Name"));
            Assert.Equal("对前方敌人造成物理伤害", MainScreenSession.Label("UIRoot/PanelJinNangUp/Left/Detail/Effect"));

            MainScreenSession.Click(Bars + "/BtnUpgrade");
            Assert.Equal("PanelDragonBallUpgrade", MainPanelMgr.Instance.CurPanelName);
            Assert.Equal("5/3", MainScreenSession.Label("UIRoot/PanelDragonBallUpgrade/Need1/Info"));
            MainScreenSession.Click("UIRoot/PanelDragonBallUpgrade/BtnUpgrade");
            MainScreenSession.Until(() => BagMgr.Instance.GetItemByItemID(1511) != null && MainRole.Instance.money == 700);
            Assert.Null(BagMgr.Instance.GetItemByItemID(1501));
            // The page goes on to the upgraded ball's own upgrade (its EquipJinjie row).
            MainScreenSession.Until(() => MainScreenSession.Label("UIRoot/PanelDragonBallUpgrade/Need1/Info") == "2/3");

            MainScreenSession.Click("UIRoot/CommonTopBar/Top/BtnReturn");
            MainScreenSession.Click(Bars + "[1]/BtnUpgrade");
            Assert.Equal("2/3", MainScreenSession.Label("UIRoot/PanelDragonBallUpgrade/Need1/Info"));
            MsgData_sDragonBallJinjie answer = null;
            EventMgr.EventFunction heard = (ge, p) => answer = p.msgParameter as MsgData_sDragonBallJinjie;
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_DRAGONBALLJINJIE, heard);
            MainScreenSession.Click("UIRoot/PanelDragonBallUpgrade/BtnUpgrade");
            MainScreenSession.Until(() => answer != null);
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_DRAGONBALLJINJIE, heard);
            Assert.Equal(1, answer.result);
            Assert.NotNull(BagMgr.Instance.GetItemByItemID(1502));
            Assert.Null(BagMgr.Instance.GetItemByItemID(1512));
            Assert.Equal(700, MainRole.Instance.money);
        }

        /// <summary>
        /// A card the role has not, its ten pieces (可合成) bought in the expedition shop for the role's xiyubi, is made at the
        /// confirm of its touch for them: the server takes them and adds it,
        /// the award shows it with its bonds, and its card background goes back to the team screen, where the Launcher's
        /// drag puts it from the list on slot 2.
        /// </summary>
        [Fact]
        public void AMadeCardIsDraggedFromTheListIntoTheTeam()
        {
            const string Cards = "UIRoot/PanelCardTeam/Bottom/Scroll/Cards/";
            CommonMallUI.m_StoreType = 2;
            MainPanelMgr.Instance.ShowPanel("CommonMallUI");
            const string Buy = "UIRoot/CommonMallUI/Scroll/Grid/8/BtnBuy";
            MainScreenSession.Until(() => Launcher.Commands.Find(Buy) != null && UIEventListener.Get(Launcher.Commands.Find(Buy)).onClick != null);
            MainScreenSession.Click(Buy);
            MainScreenSession.Click("UIRoot/CommonPurchaseTips/BG/BtnMax");
            MainScreenSession.Click("UIRoot/CommonPurchaseTips/BG/BtnReduce");
            MainScreenSession.Click("UIRoot/CommonPurchaseTips/BG/BtnBuy");
            MainScreenSession.Until(() => BagMgr.Instance.GetItemCountByItemID(803) == 10);
            mSession.Home();
            MainScreenSession.Click(Team);
            MainScreenSession.Click(Cards + ItemOf(102).name);
            MainScreenSession.Click("UIRoot/TipsDialog/Background/OKBtn");
            MainScreenSession.Until(() => MainPanelMgr.Instance.GetDialog("DialogJiBanNewCard") != null);
            PlayerAttr card = CardMgr.Instance.getCard(102);
            Assert.Equal(0, BagMgr.Instance.GetItemCountByItemID(803));
            Assert.Equal("武将二", MainScreenSession.Label("UIRoot/choukaAwardPanel/Contain3d/cardNameBackground/Name"));
            MainScreenSession.Click("UIRoot/choukaAwardPanel/Contain3d/CardBackground");
            Assert.Equal("PanelCardTeam", MainPanelMgr.Instance.CurPanelName);

            MainScreenSession.Run("drag " + Cards + ItemOf(102).name + " UIRoot/PanelCardTeam/Center/Drag2");
            MainScreenSession.Until(() => card != null && CardMgr.Instance.TeamDict[1][1] == card);
        }

        private static CardTeamItem ItemOf(int cardId)
        {
            foreach (CardTeamItem item in Launcher.Commands.Find("UIRoot/PanelCardTeam/Bottom/Scroll/Cards").GetComponentsInChildren<CardTeamItem>())
            {
                if (item.CardAttr.ResID == cardId) return item;
            }
            return null;
        }
    }

    /// <summary>
    /// The card upgrade screen's skill, star and break-through pages, the wake-up and the card details' skill and talent
    /// pages, from the card info's buttons; the kits' details and team from the kits screen. One role for all: the tests
    /// share its iron ores (five: a skill's two levels take three, the break two) and draws.
    /// </summary>
    [Collection("Engine")]
    public class CardUpgradeTests : IClassFixture<CardsSession>
    {
        private const string Pages = "UIRoot/PanelCardUpgrade/Pages/";

        private readonly MainScreenSession mSession;

        public CardUpgradeTests(CardsSession session)
        {
            mSession = session.Session;
            mSession.Home();
            Click("UIRoot/PanelMainUI/Center/Role1");
        }

        private static PlayerAttr Card { get { return CardMgr.Instance.getCard(CardMgr.Instance.CurCardItemID); } }

        /// <summary>
        /// The skill button opens the skill page: the card's skills, the third locked until its third star, and the
        /// role's iron ores; a skill's add button asks the server, which raises it for the ore its next level costs (1,
        /// then 2); short of ore (3 for level 3) the page shows where to get it and asks nothing. The server refuses the
        /// locked skill.
        /// </summary>
        [Fact]
        public void TheSkillPageRaisesASkillForItsOre()
        {
            Click("UIRoot/PanelCardInfo/Right/BtnSkillUpGrade");
            string skill = Pages + "Container skill/";
            int ore = BagMgr.Instance.GetItemCountByItemID(302);
            Assert.Equal(ore.ToString(), Label(skill + "Remain"));
            Assert.Equal("技能三", Label(skill + "Skills/1/Name"));
            Assert.Equal("武将3星开启", Label(skill + "Skills/2/OpenStar"));
            Click(skill + "Skills/1/BtnAdd");
            Until(() => Card.GetSkillLevel(3003) == 1);
            Until(() => Label(skill + "Skills/1/Level") == "等级 1");
            Click(skill + "Skills/1/BtnAdd");
            Until(() => Card.GetSkillLevel(3003) == 2);
            Until(() => Label(skill + "Remain") == (ore - 3).ToString());
            Click(skill + "Skills/1/BtnAdd");
            Assert.NotNull(MainPanelMgr.Instance.GetDialog("sourceWindow"));
            Assert.Equal(2, Card.GetSkillLevel(3003));

            int result = -1;
            EventMgr.EventFunction answer = (ge, p) => result = ((MsgData_sPetSkillUpgrade)p.msgParameter).result;
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_CARD_SKILLUPGRADE, answer);
            NetLogicGame.Instance.sendPetSkillUpgrade((byte)Card.ServerID, 3006, 3);
            Until(() => result >= 0);
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_CARD_SKILLUPGRADE, answer);
            Assert.Equal(1, result);
        }

        /// <summary>A skill's icon opens its details: 技能二's burn (skillBuffEffect 8011's detailDesc, its fParam filled in); 技能三's text, no buff.</summary>
        [Fact]
        public void ASkillsIconShowsItsDetails()
        {
            Click("UIRoot/PanelCardInfo/Right/BtnSkillUpGrade");
            Click(Pages + "Container skill/Skills/0/IconBG");
            Assert.Equal("[aeccff]灼烧目标，每秒造成0.5倍攻击的伤害", Label("UIRoot/DialogSkillInfo/BG/AttachInfo/Desc"));
            Click("UIRoot/DialogSkillInfo/BG/BtnClose");
            Click(Pages + "Container skill/Skills/1/IconBG");
            Assert.Equal("[00C800]8秒冷却\n[aeccff]对范围内敌人造成物理伤害", Label("UIRoot/DialogSkillInfo/BG/BaseDesc"));
            Assert.Null(Launcher.Commands.Find("UIRoot/DialogSkillInfo/BG/AttachInfo"));
        }

        /// <summary>
        /// The break button opens the break-through page with its costs (two iron ores, 200 gold); its button
        /// asks the server, which breaks the card through (quality 1 to 2) for them and shows the effect; that break is
        /// the last (no next CardBreakthroughSpecial row), so the next press is refused with the code's tip.
        /// </summary>
        [Fact]
        public void TheBreakPageBreaksTheCardThroughOnceForOreAndGold()
        {
            Click("UIRoot/PanelCardInfo/Right/BtnBreak");
            string page = Pages + "Container CUBreakThrough/";
            Assert.Equal("[00ff00] " + BagMgr.Instance.GetItemCountByItemID(302) + " / 2", Label(page + "Need1/Count"));
            Assert.Equal("200", Label(page + "Money"));
            Assert.Equal("初露锋芒", Label(page + "TuPo/Name"));
            int money = MainRole.Instance.money;
            Click(page + "BtnTupo");
            Until(() => Card.TuPoLevel == 2);
            Until(() => MainRole.Instance.money == money - 200);
            Assert.NotNull(MainPanelMgr.Instance.GetDialog("PanelTupoEffect"));
            Click(page + "BtnTupo");
            Assert.Equal("已到最高!", Label("UIRoot/Tips/Content"));
        }

        /// <summary>The star button opens the star page on the card's pieces against the star's ten; short of them, its button shows where to get them.</summary>
        [Fact]
        public void TheStarPageCountsThePiecesAndShowsWhereToGetThem()
        {
            Click("UIRoot/PanelCardInfo/Right/BtnStarUpgrade");
            string page = Pages + "Container  upstar/";
            Assert.EndsWith("/10", Label(page + "Pieces/Label"));
            Click(page + "BtnUpStar");
            Assert.NotNull(MainPanelMgr.Instance.GetDialog("sourceWindow"));
            Assert.Equal(1, Card.StarLevel);
        }

        /// <summary>
        /// The five free draws give the role five of the card's pieces, the first wake-up level's need: the wake-up
        /// dialog's button asks the server, which wakes the card up for them and the tips show; the next level
        /// (ten pieces) is refused by the dialog. The refresh draws the woken card's percents anew on the server for gold
        /// and a stamina pill, and its save makes them the card's.
        /// </summary>
        [Fact]
        public void TheWakeupTakesTheCardsPiecesFromTheDraws()
        {
            // Each draw's result, after its piece, opens the draws' award screen.
            int draws = 0;
            EventMgr.EventFunction onDraw = (ge, p) => draws++;
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_LOTTERY_RESULT, onDraw);
            for (int i = 0; i < 5; i++) NetLogicGame.Instance.sendReqLottery(0);
            Until(() => draws == 5 && BagMgr.Instance.GetItemCountByItemID(801) == 5);
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_LOTTERY_RESULT, onDraw);
            // The draws' award screen took the card's place: back to it from the main screen.
            MainPanelMgr.Instance.ShowPanel("PanelMainUI");
            Frames(20);
            Click("UIRoot/PanelMainUI/Center/Role1");
            Click("UIRoot/PanelCardInfo/Right/BtnWakeUp");
            Click("UIRoot/HeroWakeupUI/ButtonWakeup");
            Click("UIRoot/HeroUpgradeWakeupUI/小黄背景/ButtonUpgrade");
            Until(() => Card.WakeupLevel == 1);
            Frames(5);
            Assert.NotNull(MainPanelMgr.Instance.GetDialog("HeroWakeupTipsUI"));
            Assert.Equal("1", Label("UIRoot/HeroWakeupUI/Info/LabelWakeupLevel"));
            Assert.Equal(0, BagMgr.Instance.GetItemCountByItemID(801));
            MainPanelMgr.Instance.HideAllDialog();
            Click("UIRoot/HeroWakeupUI/ButtonWakeup");
            Click("UIRoot/HeroUpgradeWakeupUI/小黄背景/ButtonUpgrade");
            Assert.Equal("材料不足", Label("UIRoot/Tips/Content"));

            MainPanelMgr.Instance.HideAllDialog();
            Click("UIRoot/HeroWakeupUI/ButtonRefresh");
            const string Refresh = "UIRoot/HeroWakeupRefreshUI/小黄背景/";
            Assert.Equal("100%", Label(Refresh + "Now/LabelHpPercent"));
            int money = MainRole.Instance.money;
            Assert.Equal(money + "/" + CsvMgr.GetGlobalConfig().xilianGoldCount, Label(Refresh + "1/LabelName"));
            Click(Refresh + "ButtonRefresh");
            Until(() => Launcher.Commands.Find(Refresh + "ButtonSave") != null);
            Assert.Equal(money - 100, MainRole.Instance.money);
            string rolled = Label(Refresh + "Next/LabelHpPercentNext");
            Click(Refresh + "ButtonSave");
            Until(() => Launcher.Commands.Find(Refresh + "ButtonSave") == null);
            Assert.Equal(rolled, Card.WakeupPropPercentList[0] + "%");
            Assert.Equal(rolled, Label(Refresh + "Now/LabelHpPercent"));
        }

        /// <summary>
        /// The card detail's skill tab shows its page with the card's first skill; a skill button shows that skill (the
        /// third, locked until the third star); the talent tab lists the nine break-through talents, those past the
        /// card's break-through unlit.
        /// </summary>
        [Fact]
        public void TheDetailsSkillAndTalentTabsShowTheirPages()
        {
            const string Detail = "UIRoot/PanelCardInfoDetail/";
            Click("UIRoot/PanelCardInfo/Left/BtnViewDetail");
            Click(Detail + "Toggles/2");
            Assert.Equal("技能二", Label(Detail + "Pages/2/Name"));
            Click(Detail + "Pages/2/Skills/2");
            Assert.Equal("技能六", Label(Detail + "Pages/2/Name"));
            Assert.Equal("(3星开启)", Label(Detail + "Pages/2/OpenCondition"));
            Click(Detail + "Toggles/3");
            Assert.Null(Launcher.Commands.Find(Detail + "Pages/2"));
            Assert.Equal("[6983b0]小有所成", Label(Detail + "Pages/3/Scroll/Grid/TianFuItem(Clone)[2]/name"));
            Assert.EndsWith("生命+800(突破+9) 激活", Label(Detail + "Pages/3/Scroll/Grid/TianFuItem(Clone)[8]/desc"));
        }

        /// <summary>
        /// The dragon balls' page of the kits screen lists the kits of the chosen ball; one opens its details: its name,
        /// effect and the five balls of its group that the role holds; the close button hides it.
        /// </summary>
        [Fact]
        public void AKitOfTheDragonBallsPageOpensItsDetails()
        {
            mSession.Home();
            Click("UIRoot/PanelMainUI/Items/BottomRightRoot/BottomRightRoot_icon_wujiang");
            Click("UIRoot/PanelCardTeam/Left/BtnJinNang");
            Click("UIRoot/PanelJinNangUp/Tabs/DragonBall");
            Click("UIRoot/PanelJinNangUp/Right/Container/JinNangs/JinNangDrogItem(Clone)");
            Assert.EndsWith("锦囊一", Label("UIRoot/DialogViewJinNang/Name"));
            Assert.Equal("对前方敌人造成物理伤害", Label("UIRoot/DialogViewJinNang/Effect"));
            Assert.NotNull(Launcher.Commands.Find("UIRoot/DialogViewJinNang/Balls/JinNangDrogBar(Clone)[4]"));
            Click("UIRoot/DialogViewJinNang/BtnClose");
            Assert.Null(Launcher.Commands.Find("UIRoot/DialogViewJinNang"));
        }

        /// <summary>
        /// The kits' page's team button opens the kits' team: its kit slot lists the kits, one of which the server puts in
        /// the team; a ball slot lists the role's dragon balls, one of which goes in that place and is marked in the team. The
        /// server refuses a kit in a ball's place, and the place keeps its ball.
        /// </summary>
        [Fact]
        public void TheKitsTeamTakesAKitAndADragonBallThroughTheServer()
        {
            const string Team = "UIRoot/PanelJinNangChangeTeam/";
            OpenKitsTeam();
            Click(Team + "Team/Kit");
            Click(Team + "Kits/Grid/TeamJinNangBar(Clone)");
            Until(() => JinNangMgr.Instance.TeamList[0] == 1);
            Until(() => Label(Team + "Name") == "锦囊一");

            Click(Team + "Team/Ball0");
            int ball = JinNangMgr.Instance.DragonBallList[0].ItemID;
            Click(Team + "Balls/Grid/TeamDragonBallBar(Clone)");
            Until(() => JinNangMgr.Instance.TeamList[1] == ball);
            Until(() => Launcher.Commands.Find(Team + "Balls/Grid/TeamDragonBallBar(Clone)/InTeam") != null);

            int result = -1;
            EventMgr.EventFunction answer = (ge, p) => result = ((MsgData_sUpdateJinNang)p.msgParameter).result;
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_UPDATEJINNANG, answer);
            NetLogicGame.Instance.sendUpdateJinNang(0, 0, 2, 1);
            Until(() => result >= 0);
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_UPDATEJINNANG, answer);
            Assert.Equal(1, result);
            Assert.Equal(ball, JinNangMgr.Instance.TeamList[1]);
        }

        /// <summary>The kits' team from the main screen: the team, its kits' page, the team button.</summary>
        private void OpenKitsTeam()
        {
            mSession.Home();
            Click("UIRoot/PanelMainUI/Items/BottomRightRoot/BottomRightRoot_icon_wujiang");
            Click("UIRoot/PanelCardTeam/Left/BtnJinNang");
            Click("UIRoot/PanelJinNangUp/Tabs/JinNang");
            Click("UIRoot/PanelJinNangUp/Left/BtnUpTeam");
        }

        /// <summary>The kits' team opened a second time lists each kit and each dragon ball once, not the first opening's rows too.</summary>
        [Fact]
        public void TheKitsTeamOpenedAgainListsEachKitAndBallOnce()
        {
            const string Team = "UIRoot/PanelJinNangChangeTeam/";
            OpenKitsTeam();
            Click(Team + "Team/Kit");
            Until(() => Launcher.Commands.Find(Team + "Kits/Grid/TeamJinNangBar(Clone)") != null);
            Click("UIRoot/CommonTopBar/Top/BtnReturn");
            Click("UIRoot/PanelJinNangUp/Left/BtnUpTeam");
            Click(Team + "Team/Kit");
            Assert.Equal(CsvMgr.Instance.loadFile("JingNang").mList.Count, Launcher.Commands.Find(Team + "Kits/Grid").transform.childCount);
            Click(Team + "Team/Ball0");
            Assert.Equal(JinNangMgr.Instance.DragonBallList.Count, Launcher.Commands.Find(Team + "Balls/Grid").transform.childCount);
        }
    }
}
