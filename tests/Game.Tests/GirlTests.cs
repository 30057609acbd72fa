extern alias server;
using System.Net.Sockets;
using RENNOTIA;
using UnityEngine;
using Xunit;
using Writer = server::GameServer.Writer;
using static Game.Tests.MainScreenSession;

namespace Game.Tests
{
    /// <summary>
    /// The beauties' outings and favour, from the beauty's screen as the player opens them, against the server's stand-in.
    /// </summary>
    [Collection("Engine")]
    public class GirlOutingAndFavourTests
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
        /// The favour: a gift of 精铁 takes one and gives its favour exp, and does the beauties' task that her screen took up
        /// (DailyTask 6), whose 领取奖励 takes its 2000 gold; the yuanbao favour takes ten yuanbao and the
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
                Until(() => Label("UIRoot/GirlUI/6/LabelTaskName") == "[00CD12]美人赠礼[FFE569](已完成)");
                int money = MainRole.Instance.money;
                Click("UIRoot/GirlUI/6");
                Click("UIRoot/GirlTaskUI/小黄背景/ButtonOpt");
                Until(() => MainRole.Instance.money == money + 2000 && Launcher.Commands.Find("UIRoot/GirlUI/0") != null);
                Assert.Equal("今日任务已完成", Label("UIRoot/GirlUI/0/LabelTaskDesc"));
                Click("UIRoot/GetItemTips/SmallBG/OKBtn");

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
        /// 貂蝉's skill (GirlSkillUI): short of 精铁 its upgrade shows where to get it; with ten the server takes them for the next
        /// HaremSkill row; 启用技能 has the server put her skill in use (已启用); the return goes to the beauties' list, the dialog closed.
        /// </summary>
        [Fact]
        public void ABeautysSkillIsRaisedAndPutInUse()
        {
            using (MainScreenSession session = new MainScreenSession())
            {
                server::GameServer.Actor role = WinFirstBeauty(session);
                Click("UIRoot/GirlUI/ButtonContainer/ButtonSkill");
                Click("UIRoot/GirlSkillUI/ButtonUpgrade");
                Assert.NotNull(MainPanelMgr.Instance.GetDialog("sourceWindow"));
                Click("UIRoot/sourceWindow/ScaleContainer/BtnClose");
                role.items.Find(x => x.itemid == 302).count = 10;
                BagMgr.Instance.ClearData();
                NetLogicGame.Instance.sendQueryItems();
                Until(() => BagMgr.Instance.GetItemCountByItemID(302) == 10);
                Click("UIRoot/GirlSkillUI/ButtonUpgrade");
                Until(() => GirlMgr.Instance.GirlInfo.skillindex == 1 && BagMgr.Instance.GetItemCountByItemID(302) == 0);
                Click("UIRoot/GirlSkillUI/ButtonActive");
                Until(() => Label("UIRoot/GirlSkillUI/ButtonActive/LabelButtonText") == "已启用");
                Click("UIRoot/GirlSkillUI/ButtonReturn");
                Assert.Equal("GirlSelectUI", MainPanelMgr.Instance.CurPanelName);
                Assert.Null(MainPanelMgr.Instance.GetDialog("GirlSkillUI"));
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

    /// <summary>
    /// The beauties' screens, opened from the main screen's beauty button as the player opens them.
    /// </summary>
    [Collection("Engine")]
    public class GirlCarouselTests
    {
        /// <summary>
        /// A role that has won the first beauty: the beauty button opens the carousel, one photo a
        /// Harem row; its return button goes back to the main screen.
        /// </summary>
        [Fact]
        public void TheBeautyButtonOpensTheCarouselOfTheBeauties()
        {
            using (MainScreenSession session = new MainScreenSession())
            {
                GirlMgr.Instance.GirlInfo.beautyid.Add(1);
                MainScreenSession.Click("UIRoot/PanelMainUI/Items/BottomRightRoot/BottomRightRoot_icon_meiren");
                Assert.Equal("GirlSelectUI", MainPanelMgr.Instance.CurPanelName);
                Assert.NotNull(Launcher.Commands.Find("UIRoot/GirlSelectUI/Scroll View/Grid/g1"));
                Assert.NotNull(Launcher.Commands.Find("UIRoot/GirlSelectUI/Scroll View/Grid/g2"));

                MainScreenSession.Click("UIRoot/GirlSelectUI/Scroll View/Grid/g1");
                Assert.Equal("GirlUI", MainPanelMgr.Instance.CurPanelName);
                Assert.Equal("貂蝉(已开启)", MainScreenSession.Label("UIRoot/GirlUI/LabelName"));
                Assert.Equal("0/100", MainScreenSession.Label("UIRoot/GirlUI/Level/LabelExp"));
                Assert.Equal("好感2级开启小乔", MainScreenSession.Label("UIRoot/GirlUI/Level/LabelNextGirl"));
                MainScreenSession.Click("UIRoot/GirlUI/Level/LabelPreview");
                const string preview = "UIRoot/GirlLevelPreviewUI/小黄背景/Scroll View/Grid/";
                Assert.Equal("好感1级", MainScreenSession.Label(preview + "GirlPreviewItem/LabelLevel"));
                Assert.Equal("开启貂蝉", MainScreenSession.Label(preview + "GirlPreviewItem/LabelName"));
                MainScreenSession.Click("UIRoot/GirlLevelPreviewUI/大黑背景");
                Assert.Null(MainPanelMgr.Instance.GetDialog("GirlLevelPreviewUI"));

                MainScreenSession.Click("UIRoot/GirlUI/ButtonReturn");
                Assert.Equal("GirlSelectUI", MainPanelMgr.Instance.CurPanelName);

                MainScreenSession.Click("UIRoot/GirlSelectUI/Scroll View/Grid/g1");
                MainScreenSession.Click("UIRoot/GirlUI/ButtonContainer/ButtonSkill");
                Assert.Equal("技能一", MainScreenSession.Label("UIRoot/GirlSkillUI/Skill/LabelName"));
                Assert.Equal("额外伤害: 10", MainScreenSession.Label("UIRoot/GirlSkillUI/Skill/LabelDamage"));
                Assert.Equal("下级效果: 20", MainScreenSession.Label("UIRoot/GirlSkillUI/Skill/LabelDamageNext"));
                MainScreenSession.Click("UIRoot/GirlSkillUI/ButtonReturn");
                Assert.Equal("GirlSelectUI", MainPanelMgr.Instance.CurPanelName);

                MainScreenSession.Click("UIRoot/GirlSelectUI/ButtonReturn");
                Assert.Equal("PanelMainUI", MainPanelMgr.Instance.CurPanelName);

                MainScreenSession.Click("UIRoot/PanelMainUI/Items/BottomRightRoot/BottomRightRoot_icon_meiren");
                MainScreenSession.Click("UIRoot/GirlSelectUI/Scroll View/Grid/g1");
                MainScreenSession.Click("UIRoot/GirlUI/ButtonContainer/ButtonTakeLove");
                Assert.Equal("GirlJourneyUI", MainPanelMgr.Instance.CurPanelName);

                // The dialogs that no button of these screens opens for a new role; the login task (1) is done, not taken.
                GirlTaskUI task = (GirlTaskUI)MainPanelMgr.Instance.ShowDialog("GirlTaskUI");
                task.InitData(1);
                Assert.Equal("领取奖励", task.m_LabelButton.text);
                GirlViewUI view = (GirlViewUI)MainPanelMgr.Instance.ShowDialog("GirlViewUI");
                view.InitData(1);
                Assert.True(view.gameObject.activeSelf);
                Assert.NotNull(MainPanelMgr.Instance.ShowDialog("GirlQinMiUI"));
                GetGirl won = (GetGirl)MainPanelMgr.Instance.ShowDialog("GetGirl");
                won.Show(1);
                MainScreenSession.Frames(100);
                Assert.Equal("貂蝉", MainScreenSession.Label("UIRoot/GetGirl/小背景/LabelTips"));
                MainScreenSession.Click("UIRoot/GetGirl/大黑背景");
                MainScreenSession.Frames(100);
                Assert.Null(MainPanelMgr.Instance.GetDialog("GetGirl"));
                Assert.NotNull(((GirlAttrTips)MainPanelMgr.Instance.ShowDialog("GirlAttrTips")).m_LabelAttr);
            }
        }
    }

    /// <summary>The beauties' robberies and strike backs played through to their ends, against the server's stand-in.</summary>
    [Collection("Engine")]
    public class GirlRobberyTests
    {
        private const string Journeys = "UIRoot/GirlJourneyUI/JourneyInfoItem0/JourneyInfo/", Rob = "UIRoot/GirlJourneyRobUI/Journeys/JourneyInfoItem0/JourneyInfo/", Balance = "UI/UIRoot/Balance/BalanceNoAward/";

        private static bool Active(string path)
        {
            GameObject go = Launcher.Commands.Find(path);
            return go != null && go.activeInHierarchy;
        }

        /// <summary>The team sent from the team screen (the role's first card): the take-love fight comes up, once its intro is over.</summary>
        private static void SendTheTeam()
        {
            string card = "UIRoot/JourneyTeamSetUI/小黄背景/Scroll View/GridAllHeroes/" + CardMgr.Instance.CardList[0].ResID;
            Until(() => Launcher.Commands.Find(card) != null);
            Click(card);
            Click("UIRoot/JourneyTeamSetUI/小黄背景/ButtonOK");
            Until(() => CoreEntry.InFightScene && CoreEntry.gGameMgr.AutoFight && CoreEntry.gChallengeTeamMgr.playerList.Count > 0);
        }

        /// <summary>One side falls; the server's end shows the result, whose return leaves the fight for the main city. Returns the result's text.</summary>
        private static string EndTheFight(bool win)
        {
            foreach (GameObject go in (win ? CoreEntry.gChallengeTeamMgr.playerList : CoreEntry.gTeamMgr.playerList).ToArray())
            {
                ActorBase a = go.GetComponent<ActorBase>();
                a.OnDamage(a.curHp, 0, false, null);
            }
            Until(() => Active(Balance + "Desc"));
            Assert.Equal(win, Active(Balance + "Win"));
            string desc = Label(Balance + "Desc");
            Click(Balance + "ButtonReturn");
            Until(() => MainRole.Instance.mapid == 1 && !CoreEntry.InFightScene);
            return desc;
        }

        /// <summary>The robbing page's first outing (a robot's) robbed: its fight entered from its team.</summary>
        private static server::GameServer.Actor RobTheFirstOuting(MainScreenSession session)
        {
            server::GameServer.Actor role = GirlOutingAndFavourTests.WinFirstBeauty(session);
            CardMgr.Instance.CardList[0].Level = 20;
            Click("UIRoot/GirlUI/ButtonContainer/ButtonTakeLove");
            Click("UIRoot/GirlJourneyUI/ButtonTakeLove");
            Until(() => Active(Rob + "0") && Label(Rob + "0/LabelButtonText") == "占领");
            Click(Rob + "0");
            Click("UIRoot/GirlRobStartUI/小黄背景/ButtonRob");
            SendTheTeam();
            return role;
        }

        /// <summary>
        /// A robbery's fight won (the robot's team falls): the server holds the outing robbed, the result tells whose
        /// carriage was taken, and its return goes back to the robbing page, where the outing shows the role as its robber
        /// (its 12 hours, the first row's third road) and no button for an hour. An hour later (the server's clock) its 领取 takes the robber's share into the bag.
        /// </summary>
        [Fact]
        public void ARobberyWonHoldsTheOutingWhoseShareIsTakenAnHourLater()
        {
            using (MainScreenSession session = new MainScreenSession())
            {
                server::GameServer.Actor role = RobTheFirstOuting(session);
                Assert.Equal("成功占领黄巾力士的马车", EndTheFight(win: true));
                Until(() => MainPanelMgr.Instance.CurPanelName == "GirlJourneyRobUI" && Active(Rob + "LabelInfo"));
                Assert.Single(role.robbed);
                Until(() => !Active(Rob + "0"));
                Assert.Equal(MainRole.Instance.name, Label("UIRoot/GirlJourneyRobUI/Roads/ProgessBar2/LabelRobName"));

                // An hour and a minute later (the client's clock, told in whole seconds, may be a second behind the server's).
                role.robbed[0].robTime = role.robbed[0].robTime.AddMinutes(-61);
                NetLogicGame.Instance.sendGirlRobList();
                Until(() => Active(Rob + "0") && Label(Rob + "0/LabelButtonText") == "领取");
                int iron = BagMgr.Instance.GetItemCountByItemID(302);
                Click(Rob + "0");
                Until(() => BagMgr.Instance.GetItemCountByItemID(302) == iron + 1);
                Assert.Empty(role.robbed);
                Until(() => Label(Rob + "0/LabelButtonText") == "占领");
            }
        }

        /// <summary>A robbery's fight lost (the role's team falls): the fail result, back to the robbing page; nothing is held, the robbery spent.</summary>
        [Fact]
        public void ARobberyLostHoldsNothing()
        {
            using (MainScreenSession session = new MainScreenSession())
            {
                server::GameServer.Actor role = RobTheFirstOuting(session);
                Assert.Equal("战斗失败", EndTheFight(win: false));
                Until(() => MainPanelMgr.Instance.CurPanelName == "GirlJourneyRobUI" && Active(Rob + "0"));
                Assert.Equal("占领", Label(Rob + "0/LabelButtonText"));
                Assert.Empty(role.robbed);
                Assert.Equal(2, role.beautyRobs);
            }
        }

        /// <summary>
        /// Another role robs her outing: her slot shows the robber and 反击, which opens the strike back with the robber's
        /// view; its team sent, the server starts the fight against the robber's team. Won (that team falls), the server
        /// gives the outing back, and the result's return goes back to the outings' page, where her slot no longer shows
        /// the robber (its button hidden till she arrives).
        /// </summary>
        [Fact]
        public void AStrikeBackWonTakesTheOutingBack()
        {
            using (MainScreenSession session = new MainScreenSession())
            {
                server::GameServer.Actor role = GirlOutingAndFavourTests.WinFirstBeauty(session);
                CardMgr.Instance.CardList[0].Level = 20;
                NetLogicGame.Instance.sendStartJourney(4, 1, CardMgr.Instance.CardList[0].ResID, 0, 0);
                Until(() => role.journeys.Count == 1);
                // Roles seen by earlier starts in this process (a static cache) may share the robber's id.
                GameMgr.ActorViewDict.Clear();
                using (Socket other = CityRolesAndTeamButtonsTests.EnterAnotherRole(session.Server.Port, "抢亲客"))
                {
                    other.Send(Writer.Packet(34, 25, new Writer().U16(101)));
                    other.Send(Writer.Packet(51, 11, new Writer()));
                    other.Send(Writer.Packet(51, 15, new Writer().U8(0).U32(1).U8(1).U8(101)));
                    other.Send(Writer.Packet(51, 5, new Writer().U8(0).I32(role.id).U32(1)));
                    other.Send(Writer.Packet(51, 6, new Writer().U8(0).U8(0).I32(role.id).U32(1)));
                    Until(() => role.journeys[0].robber != null);
                    server::GameServer.Actor robber = role.journeys[0].robber;

                    Click("UIRoot/GirlUI/ButtonContainer/ButtonTakeLove");
                    Until(() => Active(Journeys + "0") && Label(Journeys + "0/LabelButtonText") == "反击");
                    Assert.Equal("抢亲客", Label("UIRoot/GirlJourneyUI/Roads/ProgessBar0/LabelRobName"));
                    Click(Journeys + "0");
                    Until(() => Label("UIRoot/GirlBeatBackUI/小黄背景/LabelName") == "抢亲客");
                    Assert.Equal("Lv.1", Label("UIRoot/GirlBeatBackUI/小黄背景/LabelLevel"));
                    Click("UIRoot/GirlBeatBackUI/小黄背景/ButtonRob");
                    SendTheTeam();
                    Assert.Equal(new[] { 1, robber.id, 1 }, role.beautyWar);
                    Assert.Equal("成功占领抢亲客的马车", EndTheFight(win: true));
                    Until(() => MainPanelMgr.Instance.CurPanelName == "GirlJourneyUI");
                    Assert.Null(role.journeys[0].robber);
                    Assert.Empty(robber.robbed);
                    Until(() => !Active(Journeys + "0") && !Active("UIRoot/GirlJourneyUI/Roads/ProgessBar0/SpriteFuck"));
                }
            }
        }
    }
}
