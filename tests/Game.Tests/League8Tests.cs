extern alias server;
using System;
using System.Net.Sockets;
using RENNOTIA;
using UnityEngine;
using Xunit;
using TestGame = Game.Tests.Screens3Tests.Game;
using static Game.Tests.MainScreenSession;

namespace Game.Tests
{
    /// <summary>The league's finals (issue 13): the call to a room's fight, the fight and its result, the later rounds' board, the champion and its worship, the guess.</summary>
    [Collection("Engine")]
    public class League8Tests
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
            League5Tests.OpenLeague(g);
            g.Until(() => Launcher.Commands.Find(Dialog + "BtnOk") != null);
            League5Tests.Click(g, Dialog + "BtnOk");
            g.Until(() => MainRole.Instance.mapid == 860 && CoreEntry.gGameMgr.AutoFight);
            LeagueGameMgr league = (LeagueGameMgr)CoreEntry.GetCurrentStandaloneMgr();
            Assert.Single(league.ActorBaseList);
            foreach (ActorBase a in league.ActorBaseList.ToArray()) a.OnDamage(a.curHp, 0, false, null);
            g.Until(() => Active(Result + "Desc"));
            Assert.Equal("战斗成功", Label(Result + "Desc"));
            Assert.True(Active(Result + "Win"));
            League5Tests.Click(g, Result + "ButtonReturn");
            g.Until(() => MainRole.Instance.mapid == 1 && MainPanelMgr.Instance.CurPanelName == "PanelMainUI");
        }

        /// <summary>
        /// A finals fight won decides its room: back in the league the board counts the role's rooms (room 1 and the later
        /// ones no one else holds), and in the later rounds' hours (20:35) the board (FinalSubPanel) shows the same.
        /// </summary>
        [Fact]
        public void AFinalsFightIsEnteredPlayedAndDecidesTheRoom()
        {
            using (TestGame g = League5Tests.Start(level: 10))
            using (Socket other = League7Tests.DrawTheLastSixteen(g))
            {
                WinRoomOne(g);
                League5Tests.OpenLeague(g);
                g.Until(() => Launcher.Commands.Find(Board + "0/WinCount") != null && Label(Board + "0/WinCount") == "4");
                Assert.Equal("0", Label(Board + "1/WinCount"));
                ServerClock(new DateTime(2026, 12, 12, 20, 35, 0));
                MainPanelMgr.Instance.ShowPanel("PanelMainUI");
                g.Frames(10);
                League5Tests.OpenLeague(g);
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
            using (TestGame g = League5Tests.Start(level: 10))
            using (Socket other = League7Tests.DrawTheLastSixteen(g))
            {
                ServerClock(new DateTime(2026, 12, 12, 20, 5, 0));
                MainPanelMgr.Instance.ShowPanel("PanelMainUI");
                g.Frames(10);
                League5Tests.OpenLeague(g);
                g.Until(() => Active(Dialog + "BtnClose"));
                League5Tests.Click(g, Dialog + "BtnClose");
                g.Frames(240);
                Assert.False(Active(Dialog + "BtnOk"));
                MainPanelMgr.Instance.ShowPanel("PanelMainUI");
                g.Frames(10);
                League5Tests.OpenLeague(g);
                g.Until(() => Active(Dialog + "BtnOk"));
                League5Tests.Click(g, Dialog + "BtnClose");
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
            using (TestGame g = League5Tests.Start(level: 10))
            using (Socket other = League7Tests.DrawTheLastSixteen(g))
            {
                WinRoomOne(g);
                League5Tests.OpenLeague(g);
                League5Tests.Click(g, "UIRoot/LeaguePanel/BtnPool");
                // The game's float share: 100000 * 0.6 + 1000 * 4 rounds down to 63999.
                string gold = ((int)(100000 * (60 * 0.01f) + 1000 * 4)).ToString();
                g.Until(() => Launcher.Commands.Find(Pool + "Label") != null && Label(Pool + "Label") == gold);
                ServerClock(new DateTime(2026, 12, 9, 12, 0, 0));
                // The game keeps roles' short data by id, which a fresh server gives out again.
                RankData.Instance.mActorDataDic.Clear();
                MainPanelMgr.Instance.ShowPanel("PanelMainUI");
                g.Frames(10);
                League5Tests.OpenLeague(g);
                // The champion as the server names it.
                g.Until(() => Active(Worship + "ChampionName") && Label(Worship + "ChampionName") == MainRole.Instance.name && Active(Worship + "AdmireTime"));
                Assert.True(Active(Worship + "AdmireTime"));
                long money = MainRole.Instance.money;
                League5Tests.Click(g, Worship + "BtnAdmire");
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
            using (TestGame g = League5Tests.Start(level: 10))
            using (Socket other = League7Tests.DrawTheLastSixteen(g))
            {
                League5Tests.Click(g, "UIRoot/LeaguePanel/Center/Round16SubPanel/BtnGuess");
                Assert.Equal(Other, Label(Guess + "1/Name2"));
                Assert.Equal(string.Empty, Label(Guess + "2/Name1"));
                League5Tests.Click(g, Guess + "2/Name1");
                Assert.False(Active(Guess + "2/Picked1"));
                League5Tests.Click(g, Guess + "1/Name2");
                Assert.True(Active(Guess + "1/Picked2"));
                League5Tests.Click(g, "UIRoot/LeagueGuessPanel/BG/BtnOk");
                g.Until(() => Label(Guess + "1/Support2") == "1");
                Assert.Equal("0", Label(Guess + "1/Support1"));
                League5Tests.Click(g, "UIRoot/LeagueGuessPanel/BG/BtnClose");
                ServerClock(new DateTime(2026, 12, 9, 12, 0, 0));
            }
        }
    }
}
