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
    /// <summary>The league's finals fights (issue 13): the call to a room's fight, the fight itself and its result.</summary>
    [Collection("Engine")]
    public class League8Tests
    {
        private const string Dialog = "UIRoot/LeagueDialog/BG/", Result = "UI/UIRoot/Balance/BalanceNoAward/";
        private const string Board = "UIRoot/LeaguePanel/Center/Round16SubPanel/Half1/";

        private static bool Active(string path)
        {
            GameObject go = Launcher.Commands.Find(path);
            return go != null && go.activeInHierarchy;
        }

        /// <summary>
        /// In the last sixteen's hours (Saturday 20:05) the league screen asks for the role's fight: the server names the
        /// other role of room 1, the call comes up, its OK enters the league's map with the two first finals teams' cards;
        /// the fight runs to its end on the fighters' AI, the result shows, the server takes it and decides the room.
        /// </summary>
        [Fact]
        public void AFinalsFightIsEnteredPlayedAndDecidesTheRoom()
        {
            using (TestGame g = League5Tests.Start(level: 10))
            using (Socket other = League7Tests.DrawTheLastSixteen(g))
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
                League5Tests.OpenLeague(g);
                g.Until(() => Launcher.Commands.Find(Board + "0/WinCount") != null && Label(Board + "0/WinCount") == "4");
                Assert.Equal("0", Label(Board + "1/WinCount"));
                ServerClock(new DateTime(2026, 12, 9, 12, 0, 0));
            }
        }
    }
}
