using System;
using RENNOTIA;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>A new role on the main screen, started afresh (an empty bag): no connection an earlier test left (LoginTests makes its own) stays up.</summary>
    public class Cards3Session : IDisposable
    {
        public readonly MainScreenSession Session;

        public Cards3Session()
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
    public class Cards3Tests : IClassFixture<Cards3Session>
    {
        private const string Team = "UIRoot/PanelMainUI/Items/BottomRightRoot/BottomRightRoot_icon_wujiang";
        private const string FirstCard = "UIRoot/PanelCardTeam/Bottom/Scroll/Cards/CardTeamItem0";

        public Cards3Tests(Cards3Session session)
        {
            session.Session.Home();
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
        /// A card the role has not, its pieces enough (可合成), is made at the confirm of its touch: the server adds it,
        /// the award shows it with its bonds, and its card background goes back to the team screen, where the Launcher's
        /// drag puts it from the list on slot 2.
        /// </summary>
        [Fact]
        public void AMadeCardIsDraggedFromTheListIntoTheTeam()
        {
            const string Cards = "UIRoot/PanelCardTeam/Bottom/Scroll/Cards/";
            MainScreenSession.Click(Team);
            MainScreenSession.Click(Cards + ItemOf(102).name);
            MainScreenSession.Click("UIRoot/TipsDialog/Background/OKBtn");
            MainScreenSession.Until(() => MainPanelMgr.Instance.GetDialog("DialogJiBanNewCard") != null);
            PlayerAttr card = CardMgr.Instance.getCard(102);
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
}