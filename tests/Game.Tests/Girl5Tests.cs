extern alias server;
using RENNOTIA;
using UnityEngine;
using Xunit;
using static Game.Tests.MainScreenSession;

namespace Game.Tests
{
    /// <summary>
    /// The beauties' outings and favour, from the beauty's screen as the player opens them, against the server's stand-in.
    /// </summary>
    [Collection("Engine")]
    public class Girl5Tests
    {
        private const string Journeys = "UIRoot/GirlJourneyUI/";

        /// <summary>A role that has won 貂蝉 in the first chapter (the server told, the client asks again), on her screen.</summary>
        internal static server::GameServer.Actor WinFirstBeauty(MainScreenSession session)
        {
            server::GameServer.Actor role = session.Server.Role(MainRole.Instance.name);
            role.beauties.Add(1);
            NetLogicGame.Instance.sendRequestGirlInfo();
            Until(() => GirlMgr.Instance.GirlInfo.beautyid.Contains(1));
            Click("UIRoot/PanelMainUI/Items/BottomRightRoot/BottomRightRoot_icon_meiren");
            Click("UIRoot/GirlSelectUI/Scroll View/Grid/g1");
            return role;
        }

        /// <summary>
        /// The outing: a locked slot refuses; a free one opens the start, a city and 貂蝉 show the prize, the team takes a
        /// card of level 20 (a role started at 20 has its first card at 20; none chosen is refused), and she leaves: the slot shows her outing under way. Once her hours
        /// are gone the slot's button takes the prize into the bag and the slot is free again.
        /// </summary>
        [Fact]
        public void ABeautyGoesOnAnOutingAndBringsItsPrize()
        {
            using (MainScreenSession session = MainScreenSession.AtLevel(20))
            {
                server::GameServer.Actor role = WinFirstBeauty(session);
                Click("UIRoot/GirlUI/ButtonContainer/ButtonTakeLove");
                Until(() => Label(Journeys + "JourneyInfoItem1/LabelLimite") == "等级30级或VIP3开启");
                Click(Journeys + "JourneyInfoItem1");
                Assert.Equal("条件不足", Label("UIRoot/Tips/Content"));

                Click(Journeys + "JourneyInfoItem0");
                Click("UIRoot/GirlJourneyStartUI/小黄背景/GridCity/4");
                Click("UIRoot/GirlJourneyStartUI/小黄背景/GridPhoto/1");
                Assert.Equal("可获得: 精铁X4、体力丹X1、", Label("UIRoot/GirlJourneyStartUI/小黄背景/LabelAward"));
                Click("UIRoot/GirlJourneyStartUI/小黄背景/ButtonJourney");
                int card = CardMgr.Instance.CardList[0].ResID;
                Until(() => Launcher.Commands.Find("UIRoot/JourneyTeamSetUI/小黄背景/Scroll View/GridAllHeroes/" + card) != null);
                Click("UIRoot/JourneyTeamSetUI/小黄背景/ButtonOK");
                Assert.Equal("请选择上阵武将", Label("UIRoot/Tips/Content"));
                Click("UIRoot/JourneyTeamSetUI/小黄背景/Scroll View/GridAllHeroes/" + card);
                Assert.NotNull(Launcher.Commands.Find("UIRoot/JourneyTeamSetUI/小黄背景/GridTeam/" + card));
                Click("UIRoot/JourneyTeamSetUI/小黄背景/ButtonOK");
                Until(() => Launcher.Commands.Find(Journeys + "JourneyInfoItem0/JourneyInfo") != null);
                Assert.Null(MainPanelMgr.Instance.GetDialog("JourneyTeamSetUI"));
                Assert.Equal("貂蝉出游中\n此行获得奖励:\n精铁X4\n体力丹X1\n", Label(Journeys + "JourneyInfoItem0/JourneyInfo/LabelInfo"));
                Assert.StartsWith("剩余:3:59:", Label(Journeys + "JourneyInfoItem0/JourneyInfo/LabelLeftTime"));
                Assert.Null(Launcher.Commands.Find(Journeys + "JourneyInfoItem0/JourneyInfo/0"));
                Assert.Equal(new[] { 1 }, GirlMgr.Instance.JourneyGirlIds);

                // Four hours later: the page asked again shows her there, and her button takes the prize.
                role.journeys[0].start = role.journeys[0].start.AddHours(-4);
                NetLogicGame.Instance.sendGirlJourneyInfo();
                Until(() => Label(Journeys + "JourneyInfoItem0/JourneyInfo/LabelLeftTime") == "抵达目的地");
                Until(() => Launcher.Commands.Find(Journeys + "JourneyInfoItem0/JourneyInfo/0") != null);
                int iron = role.items.Find(x => x.itemid == 302).count;
                Click(Journeys + "JourneyInfoItem0/JourneyInfo/0");
                Until(() => BagMgr.Instance.GetItemCountByItemID(302) == iron + 4);
                Until(() => Launcher.Commands.Find(Journeys + "JourneyInfoItem0/JourneyInfo") == null);
                Assert.Empty(role.journeys);
            }
        }

        /// <summary>
        /// The favour: a gift of 精铁 takes one and gives its favour exp; the yuanbao favour takes ten yuanbao and the
        /// day's one favour, reaches favour level 2 and wins 小乔; a second yuanbao favour is refused, none being left; the
        /// recovery (option 1) gives every whole count of the bag's gifts at once.
        /// </summary>
        [Fact]
        public void GiftsRaiseTheFavourThatWinsTheNextBeauty()
        {
            using (MainScreenSession session = new MainScreenSession())
            {
                int iron = WinFirstBeauty(session).items.Find(x => x.itemid == 302).count;
                Click("UIRoot/GirlUI/ButtonContainer/ButtonGift0");
                Until(() => Label("UIRoot/GirlUI/Level/LabelExp") == "10/100");
                Assert.Equal(iron - 1, BagMgr.Instance.GetItemCountByItemID(302));
                Assert.Equal((iron - 1).ToString(), Label("UIRoot/GirlUI/ButtonContainer/ButtonGift0/Number"));

                Assert.Equal("剩余次数:1", Label("UIRoot/GirlUI/ButtonContainer/ButtonGift3/Award"));
                Click("UIRoot/GirlUI/ButtonContainer/ButtonGift3");
                Until(() => GirlMgr.Instance.GirlInfo.beautyid.Contains(2));
                Frames(100);
                Assert.Equal("小乔", Label("UIRoot/GetGirl/小背景/LabelTips"));
                Assert.Equal(2, GirlMgr.Instance.GirlInfo.level);
                Assert.Equal(40, MainRole.Instance.yuanbao);
                Assert.Equal(0, GirlMgr.Instance.GirlState.flowersnum);

                Click("UIRoot/GetGirl/大黑背景");
                Frames(100);
                Click("UIRoot/GirlUI/ButtonContainer/ButtonGift3");
                Assert.Equal("今日宠幸次数不足", Label("UIRoot/Tips/Content"));

                // The recovery takes all the bag's gifts (4 精铁, 3 体力丹, 2 of 1401: 200 exp) and reaches the last level.
                Click("UIRoot/GirlUI/ButtonContainer/ButtonGift4");
                Until(() => GirlMgr.Instance.GirlInfo.level == 3);
                Assert.Equal(10u, GirlMgr.Instance.GirlInfo.exp);
                Assert.Equal(0, BagMgr.Instance.GetItemCountByItemID(302) + BagMgr.Instance.GetItemCountByItemID(301) + BagMgr.Instance.GetItemCountByItemID(1401));
            }
        }

        /// <summary>
        /// The robbing page lists others' outings, robots where none: a robot's outing opens its robbery (owner, prize an
        /// hour, escort); its team sent, the server starts the take-love fight, taking one of the day's robberies; with
        /// none left it is refused and the team stays.
        /// </summary>
        [Fact]
        public void ARobberyOfARobotsOutingStartsItsFight()
        {
            using (MainScreenSession session = new MainScreenSession())
            {
                server::GameServer.Actor role = WinFirstBeauty(session);
                CardMgr.Instance.CardList[0].Level = 20;
                Click("UIRoot/GirlUI/ButtonContainer/ButtonTakeLove");
                Click("UIRoot/GirlJourneyUI/ButtonTakeLove");
                Assert.Equal("GirlJourneyRobUI", MainPanelMgr.Instance.CurPanelName);
                const string rob = "UIRoot/GirlJourneyRobUI/Journeys/JourneyInfoItem0/JourneyInfo/";
                Until(() => Launcher.Commands.Find(rob + "LabelInfo") != null && Label(rob + "LabelInfo") == "貂蝉出游中\n占领获得奖励:\n精铁X1\n体力丹X0\n");
                Assert.Equal("占领", Label(rob + "0/LabelButtonText"));

                Click(rob + "0");
                const string start = "UIRoot/GirlRobStartUI/小黄背景/";
                Assert.Equal("黄巾力士", Label(start + "LabelName"));
                Assert.Equal("Lv.30", Label(start + "LabelLevel"));
                Assert.Equal("精铁X1、体力丹X0、", Label(start + "LabelResource"));
                Assert.Equal(3, Launcher.Commands.Find(start + "Grid").transform.childCount);
                Click(start + "ButtonRob");
                string card = "UIRoot/JourneyTeamSetUI/小黄背景/Scroll View/GridAllHeroes/" + CardMgr.Instance.CardList[0].ResID;
                Until(() => Launcher.Commands.Find(card) != null);
                Click(card);

                role.beautyRobs = 0;
                Click("UIRoot/JourneyTeamSetUI/小黄背景/ButtonOK");
                Frames(30);
                Assert.Equal(1, MainRole.Instance.mapid);
                Assert.NotNull(MainPanelMgr.Instance.GetDialog("JourneyTeamSetUI"));

                role.beautyRobs = 3;
                Click("UIRoot/JourneyTeamSetUI/小黄背景/ButtonOK");
                Until(() => MainRole.Instance.mapid == 5001);
                Assert.Equal(PVP_TYPE.PVP_TYPE_TAKE_LOVE, CoreEntry.gGameMgr.PvpType);
                Assert.Equal(2, role.beautyRobs);
                Until(() => Application.loadedLevelName == "Fuben101");
                // The fight's end is not played out here: the game leaves the fight as its end would.
                CoreEntry.leaveFight();
            }
        }
    }
}
