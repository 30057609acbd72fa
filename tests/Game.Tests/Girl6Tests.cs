extern alias server;
using RENNOTIA;
using System.Net.Sockets;
using UnityEngine;
using Xunit;
using static Game.Tests.MainScreenSession;
using Writer = server::GameServer.Writer;

namespace Game.Tests
{
    /// <summary>The beauties' robberies and strike backs played through to their ends, against the server's stand-in.</summary>
    [Collection("Engine")]
    public class Girl6Tests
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
            server::GameServer.Actor role = Girl5Tests.WinFirstBeauty(session);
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
                server::GameServer.Actor role = Girl5Tests.WinFirstBeauty(session);
                CardMgr.Instance.CardList[0].Level = 20;
                NetLogicGame.Instance.sendStartJourney(4, 1, CardMgr.Instance.CardList[0].ResID, 0, 0);
                Until(() => role.journeys.Count == 1);
                // Roles seen by earlier starts in this process (a static cache) may share the robber's id.
                GameMgr.ActorViewDict.Clear();
                using (Socket other = Main11Tests.EnterAnotherRole(session.Server.Port, "抢亲客"))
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