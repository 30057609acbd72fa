extern alias server;
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using RENNOTIA;
using UnityEngine;
using Xunit;
using TestGame = Game.Tests.ModesTests.Game;
using Writer = server::GameServer.Writer;
using static Game.Tests.MainScreenSession;

namespace Game.Tests
{
    /// <summary>The league's finals: the last sixteen drawn by the server from the roles signed up, their rooms and teams.</summary>
    [Collection("Engine")]
    public class LeagueDrawTests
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
            Socket other = CityRolesAndTeamButtonsTests.EnterAnotherRole(g.Server.Port, Other);
            other.Send(Writer.Packet(34, 25, new Writer().U16(101)));
            other.Send(Writer.Packet(45, 14, new Writer()));
            other.Send(Writer.Packet(16, 1, new Writer().I32(8).I32(101).I32(0).I32(0).I32(350)));
            g.Until(() => g.Server.Role(Other) != null && g.Server.Role(Other).savedTeams.ContainsKey(8));
            ServerClock(new DateTime(2026, 12, 12, 19, 5, 0));
            LeagueAndGuildWarScreensTests.OpenLeague(g);
            g.Until(() => Launcher.Commands.Find("UIRoot/LeaguePanel/Center/TrialSubPanel/Normal/SignBtn/Label") != null);
            LeagueAndGuildWarScreensTests.Click(g, "UIRoot/LeaguePanel/Center/TrialSubPanel/Normal/SignBtn");
            g.Until(() => Label("UIRoot/LeaguePanel/Center/TrialSubPanel/Normal/SignBtn/Label") == "已报名");
            ServerClock(new DateTime(2026, 12, 12, 19, 50, 0));
            MainPanelMgr.Instance.ShowPanel("PanelMainUI");
            g.Frames(10);
            LeagueAndGuildWarScreensTests.OpenLeague(g);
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
            using (TestGame g = LeagueAndGuildWarScreensTests.Start(level: 10))
            using (Socket other = DrawTheLastSixteen(g))
            {
                Assert.Equal("16进8阶段", Label("UIRoot/LeaguePanel/Center/CurStep"));
                Assert.Equal(MainRole.Instance.name, Label(Board + "0/Name"));
                Assert.Equal("350", Label(Board + "1/Power"));
                Assert.Equal(string.Empty, Label(Board + "2/Name"));
                LeagueAndGuildWarScreensTests.Click(g, Board + "1");
                g.Until(() => Launcher.Commands.Find(Battle + "Title") != null && Label(Battle + "Title") == "16进8");
                Assert.Equal(MainRole.Instance.name, Label(Battle + "Player1/Name"));
                Assert.Equal(Other, Label(Battle + "Player2/Name"));
                Assert.Equal("0:0", Label(Battle + "Score"));
                LeagueAndGuildWarScreensTests.Click(g, Battle + "BtnClose");
                LeagueAndGuildWarScreensTests.Click(g, Board + "1/Head");
                const string team = "UIRoot/LeagueEnemyTeamPanel/BG/";
                g.Until(() => Launcher.Commands.Find(team + "Name") != null && Label(team + "Name") == "[ADCBFE]" + Other + "[-] [00FF00]Lv.1[-]");
                Assert.Equal("武将一", Label(team + "Teams/0/Name"));
                Assert.Equal("350", Label(team + "Teams/0/Power"));
                Assert.Null(Launcher.Commands.Find(team + "Teams/Empty0"));
                Assert.NotNull(Launcher.Commands.Find(team + "Teams/Empty1"));
                LeagueAndGuildWarScreensTests.Click(g, team + "BtnClose");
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
            using (TestGame g = LeagueAndGuildWarScreensTests.Start(level: 10))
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
                LeagueAndGuildWarScreensTests.Click(g, Board + "0");
                g.Until(() => Launcher.Commands.Find(Battle + "Score") != null && Label(Battle + "Score") == "0:1");
                Assert.Equal("TXWDH_Font_02", Launcher.Commands.Find(Battle + "Player2/Result").GetComponent<UISprite>().spriteName);
                Assert.Equal("1", Label(Battle + "Scroll/Grid/1/Team2/Level"));
                Assert.NotNull(Launcher.Commands.Find(Battle + "Scroll/Grid/1/Team1/Empty"));
                LeagueAndGuildWarScreensTests.Click(g, Battle + "BtnClose");
                ServerClock(new DateTime(2026, 12, 9, 12, 0, 0));
            }
        }
    }

    /// <summary>The league's finals: the call to a room's fight, the fight and its result, the later rounds' board, the champion and its worship, the guess.</summary>
    [Collection("Engine")]
    public class LeagueFinalsTests
    {
        private const string Dialog = "UIRoot/LeagueDialog/BG/", Result = "UI/UIRoot/Balance/BalanceNoAward/";
        private const string Board = "UIRoot/LeaguePanel/Center/Round16SubPanel/Half1/", Final = "UIRoot/LeaguePanel/Center/FinalSubPanel/Half1/";
        private const string Pool = "UIRoot/LeaguePoolPanel/BG/Champion/Gold/", Worship = "UIRoot/LeaguePanel/Center/WorshipSubPanel/";
        private const string Guess = "UIRoot/LeagueGuessPanel/BG/Rooms/", Other = "联赛客";

        private static bool Active(string path)
        {
            GameObject go = Launcher.Commands.Find(path);
            return go != null && go.activeInHierarchy;
        }

        /// <summary>
        /// The last sixteen's hours (Saturday 20:05): the league screen asks for the role's fight, the server names the other
        /// role of room 1 and the call comes up; its OK enters the league's map (860) with both first finals teams' cards.
        /// The other card falls, the rounds without lineups are drawn, the result shows the win and the server takes it.
        /// </summary>
        private static void WinRoomOne(TestGame g)
        {
            ServerClock(new DateTime(2026, 12, 12, 20, 5, 0));
            MainPanelMgr.Instance.ShowPanel("PanelMainUI");
            g.Frames(10);
            LeagueAndGuildWarScreensTests.OpenLeague(g);
            g.Until(() => Launcher.Commands.Find(Dialog + "BtnOk") != null);
            LeagueAndGuildWarScreensTests.Click(g, Dialog + "BtnOk");
            g.Until(() => MainRole.Instance.mapid == 860 && CoreEntry.gGameMgr.AutoFight);
            LeagueGameMgr league = (LeagueGameMgr)CoreEntry.GetCurrentStandaloneMgr();
            Assert.Single(league.ActorBaseList);
            foreach (ActorBase a in league.ActorBaseList.ToArray()) a.OnDamage(a.curHp, 0, false, null);
            g.Until(() => Active(Result + "Desc"));
            Assert.Equal("战斗成功", Label(Result + "Desc"));
            Assert.True(Active(Result + "Win"));
            LeagueAndGuildWarScreensTests.Click(g, Result + "ButtonReturn");
            g.Until(() => MainRole.Instance.mapid == 1 && MainPanelMgr.Instance.CurPanelName == "PanelMainUI");
        }

        /// <summary>
        /// A finals fight won decides its room: back in the league the board counts the role's rooms (room 1 and the later
        /// ones no one else holds), and in the later rounds' hours (20:35) the board (FinalSubPanel) shows the same.
        /// </summary>
        [Fact]
        public void AFinalsFightIsEnteredPlayedAndDecidesTheRoom()
        {
            using (TestGame g = LeagueAndGuildWarScreensTests.Start(level: 10))
            using (Socket other = LeagueDrawTests.DrawTheLastSixteen(g))
            {
                WinRoomOne(g);
                LeagueAndGuildWarScreensTests.OpenLeague(g);
                g.Until(() => Launcher.Commands.Find(Board + "0/WinCount") != null && Label(Board + "0/WinCount") == "4");
                Assert.Equal("0", Label(Board + "1/WinCount"));
                ServerClock(new DateTime(2026, 12, 12, 20, 35, 0));
                MainPanelMgr.Instance.ShowPanel("PanelMainUI");
                g.Frames(10);
                LeagueAndGuildWarScreensTests.OpenLeague(g);
                g.Until(() => Launcher.Commands.Find(Final + "0/WinCount") != null && Label(Final + "0/WinCount") == "4");
                Assert.Equal(Other, Label(Final + "1/Name"));
                ServerClock(new DateTime(2026, 12, 9, 12, 0, 0));
            }
        }

        /// <summary>
        /// The call turned down (BtnClose): the league screen asks for the fight no more while it is up (its check every 5
        /// seconds), and calls again once the screen is shown again.
        /// </summary>
        [Fact]
        public void ATurnedDownCallComesBackWithTheLeagueScreen()
        {
            using (TestGame g = LeagueAndGuildWarScreensTests.Start(level: 10))
            using (Socket other = LeagueDrawTests.DrawTheLastSixteen(g))
            {
                ServerClock(new DateTime(2026, 12, 12, 20, 5, 0));
                MainPanelMgr.Instance.ShowPanel("PanelMainUI");
                g.Frames(10);
                // The screen asks again every 5 s while the call is up: an answer still to come would bring the call back after it is turned down.
                int asked = 0, answered = 0;
                EventMgr.EventFunction onAsk = (ge, p) => asked++, onAnswer = (ge, p) => answered++;
                CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_LEAGUE_CHECKFIGHT, onAsk);
                CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_LEAGUE_CHECKFIGHTRESULT, onAnswer);
                LeagueAndGuildWarScreensTests.OpenLeague(g);
                g.Until(() => Active(Dialog + "BtnClose") && answered == asked);
                CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_LEAGUE_CHECKFIGHT, onAsk);
                CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_LEAGUE_CHECKFIGHTRESULT, onAnswer);
                LeagueAndGuildWarScreensTests.Click(g, Dialog + "BtnClose");
                g.Frames(240);
                Assert.False(Active(Dialog + "BtnOk"));
                MainPanelMgr.Instance.ShowPanel("PanelMainUI");
                g.Frames(10);
                LeagueAndGuildWarScreensTests.OpenLeague(g);
                g.Until(() => Active(Dialog + "BtnOk"));
                LeagueAndGuildWarScreensTests.Click(g, Dialog + "BtnClose");
                ServerClock(new DateTime(2026, 12, 9, 12, 0, 0));
            }
        }

        /// <summary>
        /// The champion: the prize pool names its gold (60% of the pool and 1000 for each of its 4 rooms won); out of the league's hours the
        /// league screen shows it for worship, once a day, for LeagueAward's 1000 gold.
        /// </summary>
        [Fact]
        public void TheChampionIsNamedInThePoolAndWorshippedOnceADay()
        {
            using (TestGame g = LeagueAndGuildWarScreensTests.Start(level: 10))
            using (Socket other = LeagueDrawTests.DrawTheLastSixteen(g))
            {
                WinRoomOne(g);
                LeagueAndGuildWarScreensTests.OpenLeague(g);
                LeagueAndGuildWarScreensTests.Click(g, "UIRoot/LeaguePanel/BtnPool");
                // The game's float share: 100000 * 0.6 + 1000 * 4 rounds down to 63999.
                string gold = ((int)(100000 * (60 * 0.01f) + 1000 * 4)).ToString();
                g.Until(() => Launcher.Commands.Find(Pool + "Label") != null && Label(Pool + "Label") == gold);
                ServerClock(new DateTime(2026, 12, 9, 12, 0, 0));
                // The game keeps roles' short data by id, which a fresh server gives out again.
                RankData.Instance.mActorDataDic.Clear();
                MainPanelMgr.Instance.ShowPanel("PanelMainUI");
                g.Frames(10);
                LeagueAndGuildWarScreensTests.OpenLeague(g);
                // The champion as the server names it.
                g.Until(() => Active(Worship + "ChampionName") && Label(Worship + "ChampionName") == MainRole.Instance.name && Active(Worship + "AdmireTime"));
                Assert.True(Active(Worship + "AdmireTime"));
                long money = MainRole.Instance.money;
                LeagueAndGuildWarScreensTests.Click(g, Worship + "BtnAdmire");
                g.Until(() => Label(Worship + "AdmireTotal") == "1" && MainRole.Instance.money == money + 1000 && !Active(Worship + "AdmireTime"));
                Assert.Equal(money + 1000, MainRole.Instance.money);
                Assert.False(Active(Worship + "AdmireTime"));
            }
        }

        /// <summary>
        /// Before the last sixteen (19:50) the board's guess lists the rooms: room 1 holds the two roles; a side picked and
        /// sent is counted by the server as that side's support; a room with an empty side takes no pick.
        /// </summary>
        [Fact]
        public void TheLastSixteensGuessCountsAPickedSide()
        {
            using (TestGame g = LeagueAndGuildWarScreensTests.Start(level: 10))
            using (Socket other = LeagueDrawTests.DrawTheLastSixteen(g))
            {
                LeagueAndGuildWarScreensTests.Click(g, "UIRoot/LeaguePanel/Center/Round16SubPanel/BtnGuess");
                Assert.Equal(Other, Label(Guess + "1/Name2"));
                Assert.Equal(string.Empty, Label(Guess + "2/Name1"));
                LeagueAndGuildWarScreensTests.Click(g, Guess + "2/Name1");
                Assert.False(Active(Guess + "2/Picked1"));
                LeagueAndGuildWarScreensTests.Click(g, Guess + "1/Name2");
                Assert.True(Active(Guess + "1/Picked2"));
                LeagueAndGuildWarScreensTests.Click(g, "UIRoot/LeagueGuessPanel/BG/BtnOk");
                g.Until(() => Label(Guess + "1/Support2") == "1");
                Assert.Equal("0", Label(Guess + "1/Support1"));
                LeagueAndGuildWarScreensTests.Click(g, "UIRoot/LeagueGuessPanel/BG/BtnClose");
                ServerClock(new DateTime(2026, 12, 9, 12, 0, 0));
            }
        }
    }

    /// <summary>The league's rest: the later rooms on the finals' board, and a finals fight's replay.</summary>
    [Collection("Engine")]
    public class LeagueRoomsAndReplayTests
    {
        private const string Final = "UIRoot/LeaguePanel/Center/FinalSubPanel/", Board = "UIRoot/LeaguePanel/Center/Round16SubPanel/Half1/";
        private const string Battle = "UIRoot/LeagueBattlePanel/BG/", Result = "UI/UIRoot/Balance/BalanceNoAward/";

        private static bool Active(string path)
        {
            GameObject go = Launcher.Commands.Find(path);
            return go != null && go.activeInHierarchy;
        }

        /// <summary>
        /// Room 1 decided for this role (the game's own report: its round won, the other's card fell), it takes rooms 9, 13 and
        /// 15 with no one in their other halves; in the eight's hours (20:35) the board shows it on those rooms' first sides, the
        /// rooms no one reached empty, and a side opens its room's fights (room 9: the eight's, none fought).
        /// </summary>
        [Fact]
        public void TheLaterRoomsOpenFromTheFinalsBoard()
        {
            using (TestGame g = LeagueAndGuildWarScreensTests.Start(level: 10))
            using (Socket other = LeagueDrawTests.DrawTheLastSixteen(g))
            {
                var rounds = new List<MsgData_cReqLiansaiJuesaiHuifangInfo>();
                for (int i = 0; i < 5; i++)
                {
                    var fallen = new MsgData_cReqLiansaiJuesaiHuifang { isself = 2, peiid = i == 0 ? 101u : 0u };
                    rounds.Add(new MsgData_cReqLiansaiJuesaiHuifangInfo { count = 1, items = new List<MsgData_cReqLiansaiJuesaiHuifang> { fallen } });
                }
                NetLogicGame.Instance.sendReqLeagueFinalResult(new List<byte> { 1, 0, 0, 0, 0 }, rounds);
                g.Until(() => Label(Board + "0/WinCount") == "4");
                ServerClock(new DateTime(2026, 12, 12, 20, 35, 0));
                MainPanelMgr.Instance.ShowPanel("PanelMainUI");
                g.Frames(10);
                LeagueAndGuildWarScreensTests.OpenLeague(g);
                g.Until(() => Launcher.Commands.Find(Final + "Half1/Room9/1/Name") != null && Label(Final + "Half1/Room9/1/Name") == MainRole.Instance.name);
                Assert.Equal(string.Empty, Label(Final + "Half1/Room9/2/Name"));
                Assert.Equal(MainRole.Instance.name, Label(Final + "Half1/Room13/1/Name"));
                Assert.Equal(MainRole.Instance.name, Label(Final + "Room15/1/Name"));
                Assert.Equal(string.Empty, Label(Final + "Half2/Room11/1/Name"));
                LeagueAndGuildWarScreensTests.Click(g, Final + "Half1/Room9/1");
                g.Until(() => Launcher.Commands.Find(Battle + "Title") != null && Label(Battle + "Title") == "8进4");
                Assert.Equal(MainRole.Instance.name, Label(Battle + "Player1/Name"));
                Assert.Equal("0:0", Label(Battle + "Score"));
                LeagueAndGuildWarScreensTests.Click(g, Battle + "BtnClose");
                ServerClock(new DateTime(2026, 12, 9, 12, 0, 0));
            }
        }

        /// <summary>
        /// A finals fight (the last sixteen's hours, room 1) whose other card falls two seconds in: the result names that card
        /// (its attributes are its lineup's, ResID 101), so the room's first round records it with the time it fell; the round's
        /// replay (LeagueAward's luxiangmap 861) puts both cards up again and ends when it falls again.
        /// </summary>
        [Fact]
        public void AFinalsFightIsReplayedFromItsRoom()
        {
            using (TestGame g = LeagueAndGuildWarScreensTests.Start(level: 10))
            using (Socket other = LeagueDrawTests.DrawTheLastSixteen(g))
            {
                ServerClock(new DateTime(2026, 12, 12, 20, 5, 0));
                MainPanelMgr.Instance.ShowPanel("PanelMainUI");
                g.Frames(10);
                LeagueAndGuildWarScreensTests.OpenLeague(g);
                g.Until(() => Launcher.Commands.Find("UIRoot/LeagueDialog/BG/BtnOk") != null);
                LeagueAndGuildWarScreensTests.Click(g, "UIRoot/LeagueDialog/BG/BtnOk");
                g.Until(() => MainRole.Instance.mapid == 860 && CoreEntry.gGameMgr.AutoFight);
                g.Until(() => LeagueEnterGameMgr.Instance.CurTime >= 2);
                ActorBase card = ((LeagueGameMgr)CoreEntry.GetCurrentStandaloneMgr()).ActorBaseList[0];
                Assert.Equal(101, card.CardAttr.ResID);
                card.OnDamage(card.curHp, 0, false, null);
                g.Until(() => Active(Result + "ButtonReturn"));
                LeagueAndGuildWarScreensTests.Click(g, Result + "ButtonReturn");
                g.Until(() => MainRole.Instance.mapid == 1 && MainPanelMgr.Instance.CurPanelName == "PanelMainUI");
                LeagueAndGuildWarScreensTests.OpenLeague(g);
                g.Until(() => Launcher.Commands.Find(Board + "0/WinCount") != null && Label(Board + "0/WinCount") == "4");
                LeagueAndGuildWarScreensTests.Click(g, Board + "1");
                g.Until(() => Launcher.Commands.Find(Battle + "Score") != null && Label(Battle + "Score") == "1:0");
                MsgData_LiansaiJuesaifightInfo round = LeagueMgr.Intance.GetFightInfo(1).rooms[0];
                Assert.Contains(round.pets, p => p.teamid == 2 && p.petid == 101 && p.deadtime >= 2);
                LeagueAndGuildWarScreensTests.Click(g, Battle + "Scroll/Grid/1/BtnReplay");
                g.Until(() => MainRole.Instance.mapid == 861);
                g.Until(() => Active(Result + "Desc"));
                Assert.Equal("战斗结束", Label(Result + "Desc"));
                LeagueReplayGameMgr replay = (LeagueReplayGameMgr)CoreEntry.GetCurrentStandaloneMgr();
                Assert.Equal(101, replay.ActorBaseList2[0].CardAttr.ResID);
                Assert.True(replay.IsAllTeam2Dead());
                Assert.False(replay.IsAllTeam1Dead());
                LeagueAndGuildWarScreensTests.Click(g, Result + "ButtonReturn");
                g.Until(() => MainRole.Instance.mapid == 1);
                ServerClock(new DateTime(2026, 12, 9, 12, 0, 0));
            }
        }
    }
}
