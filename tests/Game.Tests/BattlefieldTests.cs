extern alias server;
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Threading;
using RENNOTIA;
using UnityEngine;
using Xunit;
using TestGame = Game.Tests.ModesTests.Game;
using Writer = server::GameServer.Writer;
using static Game.Tests.MainScreenSession;

namespace Game.Tests
{
    /// <summary>The siege duel's fight and its result, and the beasts' fight, against the game server's stand-in.</summary>
    [Collection("Engine")]
    public class SiegeDuelAndBeastsFightTests
    {
        private const string Result = "UI/UIRoot/Battlefield/GongChengResult/Parent/";

        private static bool Active(string path)
        {
            GameObject go = Launcher.Commands.Find(path);
            return go != null && go.activeInHierarchy;
        }

        /// <summary>How many of an item the server holds for the role.</summary>
        private static int Held(TestGame g, int itemid)
        {
            int n = 0;
            foreach (server::GameServer.Item it in g.Server.Role(MainRole.Instance.name).items) if (it.itemid == itemid) n += it.count;
            return n;
        }

        private static void Click(TestGame g, string path)
        {
            Assert.StartsWith("ok", Launcher.Commands.Click(path));
            g.Frames(10);
        }

        /// <summary>A started game; the bag, which outlives an earlier game of the process, starts empty (and is emptied after the awards given).</summary>
        private static TestGame Start(int level)
        {
            CoreEntry.SetGamePage(CoreEntry.GAME_PAGE.LOGIN);
            BagMgr.Instance.ClearData();
            EngineLoop.Quit();
            CoreEntry.netMgr = null;
            return new TestGame(level);
        }

        /// <summary>The duel (GongChengUI's a2) matched with the server's opponent, its challenge pressed: the duel's map comes up.</summary>
        private static void EnterTheDuel(TestGame g)
        {
            MainPanelMgr.Instance.ShowPanel("GongChengUI");
            g.Frames(10);
            Click(g, "UIRoot/GongChengUI/Scroll/Grid/a2");
            g.Until(() => Active("UIRoot/SoloGongChengUI/Left/ButtonChallenge"));
            Click(g, "UIRoot/SoloGongChengUI/Left/ButtonChallenge");
            g.Until(() => CoreEntry.InFightScene && MainRole.Instance.mapid == 578 && CoreEntry.gChallengeTeamMgr.playerList.Count > 0
                && CoreEntry.gGameMgr.GetActorObjectByResID(9201) != null);
        }

        /// <summary>
        /// The duel's fight: one card a side and the enemy's camp behind its card. The enemy's card falls: the kill ends the
        /// duel (GongChengKillFinish), the camp falls after it, the map's goal is won and the server's end opens the siege
        /// result (GongChengResult): both sides' cards, the kills, the won tag and the win's awards that the server gives;
        /// its return leaves the fight for the siege battles' list.
        /// </summary>
        [Fact]
        public void TheDuelsKillTakesTheCampAndTheSiegeResultShowsItAndGoesBack()
        {
            using (TestGame g = Start(level: 50))
            {
                try
                {
                    int iron = Held(g, 302);
                    EnterTheDuel(g);
                    Assert.Single(CoreEntry.gTeamMgr.playerList);
                    ActorBase enemy = CoreEntry.gChallengeTeamMgr.playerList[0].GetComponent<ActorBase>();
                    enemy.hitActorObject = CoreEntry.gTeamMgr.MainPlayer;
                    enemy.OnDamage(enemy.curHp, 0, false, null);
                    g.Until(() => Active("UI/UIRoot/Battlefield/GongChengKillFinish/KillHeros"));
                    Assert.Equal("击杀敌方武将1次", Label("UI/UIRoot/Battlefield/GongChengKillFinish/KillHeros"));
                    g.Until(() => Active(Result + "Left/Score") && Active(Result + "Awards/1"));
                    Assert.Equal("DZ_sl_word", Launcher.Commands.Find(Result + "Tag").GetComponent<UISprite>().spriteName);
                    Assert.Equal("1", Label(Result + "Left/Score"));
                    Assert.Equal("1", Label(Result + "Left/GridMine/MatchBattleItemMine/Score"));
                    Assert.Equal("1", Label(Result + "Right/GridEnemy/MatchBattleItemEnemy/ScoreDead"));
                    Assert.Equal(302, Launcher.Commands.Find(Result + "Awards/0").GetComponent<SimpleItem>().mItemId);
                    Click(g, Result + "ButtonReturn");
                    g.Until(() => MainRole.Instance.mapid == 1 && MainPanelMgr.Instance.CurPanelName == "GongChengUI");
                    Assert.Equal(iron + 2, Held(g, 302));
                }
                finally
                {
                    // The duel's fight type, which nothing in the game sets back, is put back for the tests that follow.
                    PvpPlayerDataSource.Instance.GongChengType = PvpPlayerDataSource.GONGCHENG_TYPE.NORMAL;
                    BagMgr.Instance.ClearData();
                }
            }
        }

        /// <summary>Past the day's five full-reward fights the duel is still matched and its win's result shows gold only, which the role gets.</summary>
        [Fact]
        public void TheSixthFightIsMatchedAndItsWinGivesGoldOnly()
        {
            using (TestGame g = Start(level: 50))
            {
                try
                {
                    g.Server.Role(MainRole.Instance.name).zhanchangTimes = 5;
                    int money = MainRole.Instance.money;
                    EnterTheDuel(g);
                    ActorBase enemy = CoreEntry.gChallengeTeamMgr.playerList[0].GetComponent<ActorBase>();
                    enemy.hitActorObject = CoreEntry.gTeamMgr.MainPlayer;
                    enemy.OnDamage(enemy.curHp, 0, false, null);
                    g.Until(() => Active(Result + "Awards/0") && MainRole.Instance.money == money + 1000);
                    Assert.Equal(1, Launcher.Commands.Find(Result + "Awards/0").GetComponent<SimpleItem>().mItemId);
                    Assert.False(Active(Result + "Awards/1"));
                }
                finally
                {
                    PvpPlayerDataSource.Instance.GongChengType = PvpPlayerDataSource.GONGCHENG_TYPE.NORMAL;
                    BagMgr.Instance.ClearData();
                }
            }
        }

        /// <summary>The role's card falls in the duel: the own camp falls after it, the result shows the loss and the server gives nothing.</summary>
        [Fact]
        public void TheDuelLostTakesTheOwnCampAndTheResultGivesNoAward()
        {
            using (TestGame g = Start(level: 50))
            {
                try
                {
                    int iron = Held(g, 302);
                    EnterTheDuel(g);
                    ActorBase mine = CoreEntry.gTeamMgr.MainPlayer.GetComponent<ActorBase>();
                    mine.hitActorObject = CoreEntry.gChallengeTeamMgr.playerList[0];
                    mine.OnDamage(mine.curHp, 0, false, null);
                    g.Until(() => Active(Result + "Left/Score"));
                    g.Frames(30);
                    Assert.Equal("DZ_sb_word", Launcher.Commands.Find(Result + "Tag").GetComponent<UISprite>().spriteName);
                    Assert.Equal("1", Label(Result + "Right/Score"));
                    Assert.False(Active(Result + "Awards/0"));
                    Click(g, Result + "ButtonReturn");
                    g.Until(() => MainRole.Instance.mapid == 1 && MainPanelMgr.Instance.CurPanelName == "GongChengUI");
                    Assert.Equal(iron, Held(g, 302));
                }
                finally
                {
                    PvpPlayerDataSource.Instance.GongChengType = PvpPlayerDataSource.GONGCHENG_TYPE.NORMAL;
                    BagMgr.Instance.ClearData();
                }
            }
        }

        /// <summary>
        /// The siege's three against three (GongChengUI's a3, LolGongChengUI): its challenge loads map 579 with the robot's three
        /// cards; three kills (GlobalConfigure's victory_3V3) end it, the enemy's camp falls and the result shows the win's awards;
        /// its return leaves for the siege battles, where the settled fight has taken one of the day's five.
        /// </summary>
        [Fact]
        public void TheThreeAgainstThreesThreeKillsWinItAndTakeOneOfTheDaysFights()
        {
            using (TestGame g = Start(level: 60))
            {
                try
                {
                    MainPanelMgr.Instance.ShowPanel("GongChengUI");
                    g.Until(() => Label("UIRoot/GongChengUI/LabelTimes") == "剩余全额奖励次数:5/5");
                    Click(g, "UIRoot/GongChengUI/Scroll/Grid/a3");
                    g.Until(() => Active("UIRoot/LolGongChengUI/Left/ButtonChallenge"));
                    Click(g, "UIRoot/LolGongChengUI/Left/ButtonChallenge");
                    g.Until(() => CoreEntry.InFightScene && MainRole.Instance.mapid == 579 && CoreEntry.gChallengeTeamMgr.playerList.Count > 0 && CoreEntry.gGameMgr.GetActorObjectByResID(9201) != null);
                    Assert.Equal(3, CoreEntry.gChallengeTeamMgr.playerList.Count);
                    foreach (GameObject go in CoreEntry.gChallengeTeamMgr.playerList.ToArray())
                    {
                        ActorBase enemy = go.GetComponent<ActorBase>();
                        enemy.hitActorObject = CoreEntry.gTeamMgr.MainPlayer;
                        enemy.OnDamage(enemy.curHp, 0, false, null);
                    }
                    g.Until(() => Active(Result + "Left/Score") && Active(Result + "Awards/1"));
                    Assert.Equal("DZ_sl_word", Launcher.Commands.Find(Result + "Tag").GetComponent<UISprite>().spriteName);
                    Assert.Equal("3", Label(Result + "Left/Score"));
                    Click(g, Result + "ButtonReturn");
                    g.Until(() => MainRole.Instance.mapid == 1 && MainPanelMgr.Instance.CurPanelName == "GongChengUI" && Label("UIRoot/GongChengUI/LabelTimes") == "剩余全额奖励次数:4/5");
                }
                finally
                {
                    PvpPlayerDataSource.Instance.GongChengType = PvpPlayerDataSource.GONGCHENG_TYPE.NORMAL;
                    BagMgr.Instance.ClearData();
                }
            }
        }

        /// <summary>The battlefield's match (BattlefieldReady) challenged: it loads the map the server sent, the three against three's, with the robot's three cards facing the role's.</summary>
        [Fact]
        public void TheBattlefieldsChallengeLoadsTheThreeAgainstThreeWithTheRobotsThreeCards()
        {
            using (TestGame g = Start(level: 50))
            {
                MainPanelMgr.Instance.ShowPanel("BattlefieldUI");
                g.Until(() => Label("UIRoot/BattlefieldUI/SmallBG/LabelTimes") == "剩余次数: 5");
                Click(g, "UIRoot/BattlefieldUI/SmallBG/Grid/huodong id");
                g.Until(() => Active("UIRoot/BattlefieldReady/Left/ButtonChallenge"));
                Click(g, "UIRoot/BattlefieldReady/Left/ButtonChallenge");
                g.Until(() => CoreEntry.InFightScene && MainRole.Instance.mapid == 579 && CoreEntry.gChallengeTeamMgr.playerList.Count > 0 && CoreEntry.gGameMgr.GetActorObjectByResID(9202) != null);
                Assert.Equal(3, CoreEntry.gChallengeTeamMgr.playerList.Count);
                Assert.Single(CoreEntry.gTeamMgr.playerList);
            }
        }

        private const string Balance = "UI/UIRoot/Balance/TeamBossBalanceUI/";

        /// <summary>
        /// The first beast's hall, the role's first card sent, a room hosted and started: the server puts the room into the
        /// beast's map (4201), where the sent card stands against the beast.
        /// </summary>
        internal static void StartTheBeastsFight(TestGame g)
        {
            TreasureHuntTests.OpenHall(g);
            Click(g, "UIRoot/TeamBossHallUI/Team/ButtonAdjust");
            string card = "UIRoot/TeamBossAdjustUI/SmallBG/Scroll/GridHeroes/" + CardMgr.Instance.CardList[0].ResID;
            g.Until(() => Launcher.Commands.Find(card) != null);
            Click(g, card);
            Click(g, "UIRoot/TeamBossAdjustUI/SmallBG/ButtonOK");
            g.Until(() => Launcher.Commands.Find("UIRoot/TeamBossHallUI/Team/GridHeroes/TeamSetItemEx") != null);
            Click(g, "UIRoot/TeamBossHallUI/Rooms/ButtonCreate");
            g.Until(() => Active("UIRoot/TeamBossRoomUI/ButtonStart"));
            Click(g, "UIRoot/TeamBossRoomUI/ButtonStart");
            g.Until(() => CoreEntry.InFightScene && MainRole.Instance.mapid == 4201 && CoreEntry.gTeamMgr.playerList.Count > 0
                && CoreEntry.gGameMgr.GetActorObjectByResID(9101) != null);
        }

        /// <summary>
        /// The beasts' fight: the room's start enters the beast's map with the card sent; its hits go to the server, which
        /// takes the beast's blood; at none the fight is won: the result (TeamBossBalanceUI) names the role first by hurt
        /// and the last blow, with their gifts, which the server gives; its return leaves for the beasts' screen.
        /// </summary>
        [Fact]
        public void TheBeastsFightIsWonWhenTheServerCountsTheBeastsBloodGoneAndGoesBack()
        {
            using (TestGame g = Start(level: 25))
            {
                int souls = Held(g, 801);
                StartTheBeastsFight(g);
                Assert.Equal(CardMgr.Instance.CardList[0].ResID, CoreEntry.gTeamMgr.MainPlayer.GetComponent<ActorBase>().CardAttr.ResID);
                ActorBase beast = CoreEntry.gGameMgr.GetActorObjectByResID(9101).GetComponent<ActorBase>();
                BehitParam hit = new BehitParam();
                hit.damgageInfo = new DamageParam();
                hit.damgageInfo.attackActorBase = CoreEntry.gTeamMgr.MainPlayer.GetComponent<ActorBase>();
                beast.OnDamage(beast.curHp, 0, true, hit);
                g.Until(() => Active(Balance + "ButtonReturn"));
                g.Frames(10);
                Assert.Equal("白金奖励", Label(Balance + "LabelAward"));
                Assert.Equal("第一名:" + MainRole.Instance.name, Label(Balance + "Ranks/LabelName0"));
                Assert.Equal("最后一击:" + MainRole.Instance.name, Label(Balance + "LastHit/Name"));
                Assert.Equal(2, Launcher.Commands.Find(Balance + "Ranks/GridAward0").transform.childCount);
                g.Until(() => Held(g, 801) == souls + 10);
                Click(g, Balance + "ButtonReturn");
                g.Frames(150);
                g.Until(() => MainRole.Instance.mapid == 1 && MainPanelMgr.Instance.CurPanelName == "TeamBossSelectUI");
                BagMgr.Instance.ClearData();
            }
        }

        /// <summary>The card sent falls to the beast: the server counts the role's cards fallen and ends the fight lost (the fail result), using no run.</summary>
        [Fact]
        public void TheBeastsFightIsLostWhenTheServerCountsEveryCardSentFallen()
        {
            using (TestGame g = Start(level: 25))
            {
                StartTheBeastsFight(g);
                ActorBase mine = CoreEntry.gTeamMgr.MainPlayer.GetComponent<ActorBase>();
                BehitParam hit = new BehitParam();
                hit.damgageInfo = new DamageParam();
                hit.damgageInfo.attackActorBase = CoreEntry.gGameMgr.GetActorObjectByResID(9101).GetComponent<ActorBase>();
                mine.OnDamage(mine.curHp, 0, false, hit);
                g.Until(() => Active("UI/UIRoot/StageResult/PanelResultFail/BtnOk"));
                Assert.False(Active(Balance + "ButtonReturn"));
                Assert.Equal(3, g.Server.Role(MainRole.Instance.name).teamBossRuns);
            }
        }
    }

    /// <summary>The siege duel and the beasts' fight played to their end on the fight screen's auto button.</summary>
    [Collection("Engine")]
    public class AutoFightsAndWarPowerTests
    {
        private const string Result = "UI/UIRoot/Battlefield/GongChengResult/Parent/";
        private const string Auto = "UI/UIRoot/PanelFightUI/PanelFightUI/Container AutoBtn/AutoBtn";

        private static bool Active(string path)
        {
            GameObject go = Launcher.Commands.Find(path);
            return go != null && go.activeInHierarchy;
        }

        private static void Click(TestGame g, string path)
        {
            Assert.StartsWith("ok", Launcher.Commands.Click(path));
            g.Frames(10);
        }

        private static TestGame Start(int level)
        {
            CoreEntry.SetGamePage(CoreEntry.GAME_PAGE.LOGIN);
            BagMgr.Instance.ClearData();
            EngineLoop.Quit();
            CoreEntry.netMgr = null;
            return new TestGame(level);
        }

        /// <summary>Frames until done holds, for a fight's length of game time (given up once three minutes of it and a minute of real time have both passed).</summary>
        private static void Fight(Func<bool> done)
        {
            DateTime end = DateTime.Now.AddSeconds(60);
            for (int i = 0; !done() && (i < 5400 || DateTime.Now < end); i++)
            {
                Launcher.Program.RunFrames(1);
                Thread.Sleep(1);
            }
            Assert.True(done());
        }

        /// <summary>
        /// The duel's map, both cards standing apart: the enemy's card comes for the role's (its PVP tree's aim is the other side),
        /// the auto button hands the role's card to its tree, and the two fight it out until a kill ends the duel and its result shows.
        /// </summary>
        [Fact]
        public void TheDuelOnAutoIsFoughtToItsResult()
        {
            using (TestGame g = Start(level: 50))
            {
                try
                {
                    MainPanelMgr.Instance.ShowPanel("GongChengUI");
                    g.Frames(10);
                    Click(g, "UIRoot/GongChengUI/Scroll/Grid/a2");
                    g.Until(() => Active("UIRoot/SoloGongChengUI/Left/ButtonChallenge"));
                    Click(g, "UIRoot/SoloGongChengUI/Left/ButtonChallenge");
                    g.Until(() => CoreEntry.InFightScene && MainRole.Instance.mapid == 578 && CoreEntry.gChallengeTeamMgr.playerList.Count > 0);
                    Assert.False(CoreEntry.gGameMgr.AutoFight);
                    Click(g, Auto);
                    Assert.True(CoreEntry.gGameMgr.AutoFight);
                    Assert.True(CoreEntry.gTeamMgr.MainPlayer.GetComponent<PlayerAgent>().enabled);
                    Fight(() => Active(Result + "Left/Score"));
                    g.Frames(30);
                    // One side's kill decided it.
                    Assert.Equal(1, int.Parse(MainScreenSession.Label(Result + "Left/Score")) + int.Parse(MainScreenSession.Label(Result + "Right/Score")));
                    Click(g, Result + "ButtonReturn");
                    g.Until(() => MainRole.Instance.mapid == 1 && MainPanelMgr.Instance.CurPanelName == "GongChengUI");
                }
                finally
                {
                    PvpPlayerDataSource.Instance.GongChengType = PvpPlayerDataSource.GONGCHENG_TYPE.NORMAL;
                    CoreEntry.gGameMgr.AutoFight = false;
                    BagMgr.Instance.ClearData();
                }
            }
        }

        /// <summary>
        /// The beasts' fight: the role's card stands on the map's ground (no ground under the server's place: the spawn point),
        /// the beast comes for it, the auto button sends it at the beast (a boss is the player tree's aim too) until the fight ends.
        /// </summary>
        [Fact]
        public void TheBeastsFightOnAutoIsFoughtToItsEnd()
        {
            using (TestGame g = Start(level: 25))
            {
                try
                {
                    SiegeDuelAndBeastsFightTests.StartTheBeastsFight(g);
                    Assert.Equal(0f, CoreEntry.gTeamMgr.MainPlayer.transform.position.y);
                    Click(g, Auto);
                    Fight(() => Active("UI/UIRoot/Balance/TeamBossBalanceUI/ButtonReturn") || Active("UI/UIRoot/StageResult/PanelResultFail/BtnOk"));
                    Assert.True(CoreEntry.gGameMgr.GetActorObjectByResID(9101).GetComponent<ActorBase>().curHp < 1000);
                    g.Frames(10);
                    Click(g, Active("UI/UIRoot/Balance/TeamBossBalanceUI/ButtonReturn") ? "UI/UIRoot/Balance/TeamBossBalanceUI/ButtonReturn" : "UI/UIRoot/StageResult/PanelResultFail/BtnOk");
                    g.Until(() => MainRole.Instance.mapid == 1 && !CoreEntry.InFightScene);
                }
                finally
                {
                    CoreEntry.gGameMgr.AutoFight = false;
                    BagMgr.Instance.ClearData();
                    // The beasts' manager, which outlives the game, keeps the fight's scene entry: a later test's room screen would load it again.
                    TeamBossMgr.Instance.SimulatedClientMapId(0);
                }
            }
        }

        /// <summary>The guild war's fight screen lists the other side's members with their fight power (a hundred a level), as the snatch's targets show a role's.</summary>
        [Fact]
        public void TheGuildWarsOtherSideShowsItsMembersPower()
        {
            using (TestGame g = LeagueAndGuildWarScreensTests.Start(level: 40))
            {
                using (Socket other = CityRolesAndTeamButtonsTests.EnterAnotherRole(g.Server.Port, "守城客"))
                {
                    other.Send(Writer.Packet(34, 25, new Writer().U16(101)));
                    other.Send(Writer.Packet(10, 1, new Writer().U8(0).Str("守" + Guid.NewGuid().ToString("N").Substring(0, 6)).U8(1)));
                    other.Send(Writer.Packet(10, 64, new Writer().U32(1)));
                    KofFightTests.Receive(other, 10, 57);
                    // A war day's end (the server's clock looks each second) gives the other's guild city 1, as its member hears (10,67);
                    // the role's guild signs up the next day and fights in the war's hours.
                    g.Server.WarClock = new DateTime(2026, 12, 8, 21, 0, 5);
                    KofFightTests.Receive(other, 10, 67);
                    GameMgr.ActorViewDict.Clear();
                    CorpsBattleMgr.Instance.BattleInfoList.Clear();
                    g.Server.WarClock = new DateTime(2026, 12, 9, 12, 0, 0);
                    LeagueAndGuildWarScreensTests.MakeGuild(g);
                    NetLogicGame.Instance.sendGuildWarSignUp(1);
                    g.Frames(10);
                    DateTime war = new DateTime(2026, 12, 10, 20, 30, 0);
                    MainScreenSession.ServerClock(war);
                    g.Server.WarClock = war;
                    server::GameServer.Actor rival = g.Server.Role("守城客");
                    rival.level = 12;
                    Click(g, "UIRoot/GuildPanel/Places/spriteGuidBattle");
                    g.Until(() => Active("UIRoot/CorpsBattleMapUI/Button"));
                    Click(g, "UIRoot/CorpsBattleMapUI/Button");
                    string enemy = "UIRoot/CorpsBattleFightUI/Other/GridOtherCorps/" + rival.id;
                    g.Until(() => Active(enemy));
                    Assert.Equal("战力:1200", MainScreenSession.Label(enemy + "/LabelPowerOrTimes"));
                }
            }
        }
    }
}
