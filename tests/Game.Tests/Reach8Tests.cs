extern alias server;
using System;
using System.Net.Sockets;
using System.Threading;
using RENNOTIA;
using UnityEngine;
using Xunit;
using TestGame = Game.Tests.Screens3Tests.Game;
using Writer = server::GameServer.Writer;

namespace Game.Tests
{
    /// <summary>The siege duel and the beasts' fight played to their end on the fight screen's auto button (issue 13, reach8).</summary>
    [Collection("Engine")]
    public class Reach8Tests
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
                    MainPanelMgr.Instance.ShowPanel("PKPanel");
                    g.Frames(10);
                    Click(g, "UIRoot/PKPanel/Scroll/Grid/a3");
                    g.Until(() => Launcher.Commands.Find("UIRoot/TeamBossSelectUI/Info/GridBossInfo/0") != null);
                    Click(g, "UIRoot/TeamBossSelectUI/Info/GridBossInfo/0");
                    Click(g, "UIRoot/TeamBossSelectUI/ButtonEnter");
                    Click(g, "UIRoot/TeamBossHallUI/Team/ButtonAdjust");
                    string card = "UIRoot/TeamBossAdjustUI/SmallBG/Scroll/GridHeroes/" + CardMgr.Instance.CardList[0].ResID;
                    g.Until(() => Launcher.Commands.Find(card) != null);
                    Click(g, card);
                    Click(g, "UIRoot/TeamBossAdjustUI/SmallBG/ButtonOK");
                    g.Until(() => Launcher.Commands.Find("UIRoot/TeamBossHallUI/Team/GridHeroes/TeamSetItemEx") != null);
                    Click(g, "UIRoot/TeamBossHallUI/Rooms/ButtonCreate");
                    g.Until(() => Active("UIRoot/TeamBossRoomUI/ButtonStart"));
                    Click(g, "UIRoot/TeamBossRoomUI/ButtonStart");
                    g.Until(() => CoreEntry.InFightScene && MainRole.Instance.mapid == 4201 && CoreEntry.gGameMgr.GetActorObjectByResID(9101) != null);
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
            using (TestGame g = League5Tests.Start(level: 40))
            {
                using (Socket other = Main11Tests.EnterAnotherRole(g.Server.Port, "守城客"))
                {
                    other.Send(Writer.Packet(34, 25, new Writer().U16(101)));
                    other.Send(Writer.Packet(10, 1, new Writer().U8(0).Str("守" + Guid.NewGuid().ToString("N").Substring(0, 6)).U8(1)));
                    other.Send(Writer.Packet(10, 64, new Writer().U32(1)));
                    Realtime9Tests.Receive(other, 10, 57);
                    // A war day's end (the server's clock looks each second) gives the other's guild city 1, as its member hears (10,67);
                    // the role's guild signs up the next day and fights in the war's hours.
                    g.Server.WarClock = new DateTime(2026, 12, 8, 21, 0, 5);
                    Realtime9Tests.Receive(other, 10, 67);
                    GameMgr.ActorViewDict.Clear();
                    CorpsBattleMgr.Instance.BattleInfoList.Clear();
                    g.Server.WarClock = new DateTime(2026, 12, 9, 12, 0, 0);
                    League5Tests.MakeGuild(g);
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
