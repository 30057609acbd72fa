extern alias server;
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using RENNOTIA;
using UnityEngine;
using Xunit;
using TestGame = Game.Tests.Screens3Tests.Game;
using Writer = server::GameServer.Writer;
using static Game.Tests.MainScreenSession;

namespace Game.Tests
{
    /// <summary>The league's finals (issue 13): the last sixteen drawn by the server from the roles signed up, their rooms and teams.</summary>
    [Collection("Engine")]
    public class League7Tests
    {
        private const string Other = "联赛客", Board = "UIRoot/LeaguePanel/Center/Round16SubPanel/Half1/";
        private const string Battle = "UIRoot/LeagueBattlePanel/BG/";

        /// <summary>
        /// Another role, made after this one, signs up with card 101 in its first finals team, then this role signs up on the
        /// trial's page (Saturday 19:05); at 19:50 (LeagueTime's row 4, before the last sixteen) the league shows the board the server drew.
        /// </summary>
        internal static Socket DrawTheLastSixteen(TestGame g)
        {
            // The game keeps rooms' fights and viewed teams by room and role id, which a fresh server gives out again.
            LeagueMgr.Intance.FightInfo.Clear();
            LeagueMgr.Intance.EnemyTeamData.Clear();
            Socket other = Main11Tests.EnterAnotherRole(g.Server.Port, Other);
            other.Send(Writer.Packet(34, 25, new Writer().U16(101)));
            other.Send(Writer.Packet(45, 14, new Writer()));
            other.Send(Writer.Packet(16, 1, new Writer().I32(8).I32(101).I32(0).I32(0).I32(350)));
            g.Until(() => g.Server.Role(Other) != null && g.Server.Role(Other).savedTeams.ContainsKey(8));
            ServerClock(new DateTime(2026, 12, 12, 19, 5, 0));
            League5Tests.OpenLeague(g);
            g.Until(() => Launcher.Commands.Find("UIRoot/LeaguePanel/Center/TrialSubPanel/Normal/SignBtn/Label") != null);
            League5Tests.Click(g, "UIRoot/LeaguePanel/Center/TrialSubPanel/Normal/SignBtn");
            g.Until(() => Label("UIRoot/LeaguePanel/Center/TrialSubPanel/Normal/SignBtn/Label") == "已报名");
            ServerClock(new DateTime(2026, 12, 12, 19, 50, 0));
            MainPanelMgr.Instance.ShowPanel("PanelMainUI");
            g.Frames(10);
            League5Tests.OpenLeague(g);
            g.Until(() => Launcher.Commands.Find(Board + "0/Name") != null && Label(Board + "1/Name") == Other);
            return other;
        }

        /// <summary>
        /// Before the last sixteen the board holds the two roles signed up in the order they were made, in room 1 (seats 0
        /// and 1), the other seats empty;
        /// a place opens its room's fights (none fought yet, 0:0), its head the player's five finals teams (card 101 in the
        /// first, with its power, the others empty).
        /// </summary>
        [Fact]
        public void TheLastSixteenShowTheirRoomAndTeams()
        {
            using (TestGame g = League5Tests.Start(level: 10))
            using (Socket other = DrawTheLastSixteen(g))
            {
                Assert.Equal("16进8阶段", Label("UIRoot/LeaguePanel/Center/CurStep"));
                Assert.Equal(MainRole.Instance.name, Label(Board + "0/Name"));
                Assert.Equal("350", Label(Board + "1/Power"));
                Assert.Equal(string.Empty, Label(Board + "2/Name"));
                League5Tests.Click(g, Board + "1");
                g.Until(() => Launcher.Commands.Find(Battle + "Title") != null && Label(Battle + "Title") == "16进8");
                Assert.Equal(MainRole.Instance.name, Label(Battle + "Player1/Name"));
                Assert.Equal(Other, Label(Battle + "Player2/Name"));
                Assert.Equal("0:0", Label(Battle + "Score"));
                League5Tests.Click(g, Battle + "BtnClose");
                League5Tests.Click(g, Board + "1/Head");
                const string team = "UIRoot/LeagueEnemyTeamPanel/BG/";
                g.Until(() => Launcher.Commands.Find(team + "Name") != null && Label(team + "Name") == "[ADCBFE]" + Other + "[-] [00FF00]Lv.1[-]");
                Assert.Equal("武将一", Label(team + "Teams/0/Name"));
                Assert.Equal("350", Label(team + "Teams/0/Power"));
                Assert.Null(Launcher.Commands.Find(team + "Teams/Empty0"));
                Assert.NotNull(Launcher.Commands.Find(team + "Teams/Empty1"));
                League5Tests.Click(g, team + "BtnClose");
                ServerClock(new DateTime(2026, 12, 9, 12, 0, 0));
            }
        }

        /// <summary>
        /// A finals fight's result (the game's own report, as LeagueEnterGameMgr sends it: the other role's card won round 1,
        /// the rounds without lineups drawn) decides room 1: the board counts the other role's win (and the later rooms, which no one else
        /// holds), and the room shows 0:1
        /// with the round's card on side 2.
        /// </summary>
        [Fact]
        public void AFightsResultDecidesTheRoom()
        {
            using (TestGame g = League5Tests.Start(level: 10))
            using (Socket other = DrawTheLastSixteen(g))
            {
                var rounds = new List<MsgData_cReqLiansaiJuesaiHuifangInfo>();
                for (int i = 0; i < 5; i++)
                {
                    var fallen = new MsgData_cReqLiansaiJuesaiHuifang { isself = (byte)(i == 0 ? 2 : 1), peiid = i == 0 ? 101u : 0u };
                    rounds.Add(new MsgData_cReqLiansaiJuesaiHuifangInfo { count = 1, items = new List<MsgData_cReqLiansaiJuesaiHuifang> { fallen } });
                }
                NetLogicGame.Instance.sendReqLeagueFinalResult(new List<byte> { 2, 0, 0, 0, 0 }, rounds);
                // Rooms 9, 13 and 15 have no one in their other halves: the winner of room 1 takes them without a fight.
                g.Until(() => Label(Board + "1/WinCount") == "4");
                Assert.Equal("0", Label(Board + "0/WinCount"));
                League5Tests.Click(g, Board + "0");
                g.Until(() => Launcher.Commands.Find(Battle + "Score") != null && Label(Battle + "Score") == "0:1");
                Assert.Equal("TXWDH_Font_02", Launcher.Commands.Find(Battle + "Player2/Result").GetComponent<UISprite>().spriteName);
                Assert.Equal("1", Label(Battle + "Scroll/Grid/1/Team2/Level"));
                Assert.NotNull(Launcher.Commands.Find(Battle + "Scroll/Grid/1/Team1/Empty"));
                League5Tests.Click(g, Battle + "BtnClose");
                ServerClock(new DateTime(2026, 12, 9, 12, 0, 0));
            }
        }
    }
}
