extern alias server;
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using RENNOTIA;
using UnityEngine;
using Xunit;
using TestGame = Game.Tests.Screens3Tests.Game;
using static Game.Tests.MainScreenSession;

namespace Game.Tests
{
    /// <summary>The league's rest (issue 13): the later rooms on the finals' board, and a finals fight's replay.</summary>
    [Collection("Engine")]
    public class League9Tests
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
            using (TestGame g = League5Tests.Start(level: 10))
            using (Socket other = League7Tests.DrawTheLastSixteen(g))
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
                League5Tests.OpenLeague(g);
                g.Until(() => Launcher.Commands.Find(Final + "Half1/Room9/1/Name") != null && Label(Final + "Half1/Room9/1/Name") == MainRole.Instance.name);
                Assert.Equal(string.Empty, Label(Final + "Half1/Room9/2/Name"));
                Assert.Equal(MainRole.Instance.name, Label(Final + "Half1/Room13/1/Name"));
                Assert.Equal(MainRole.Instance.name, Label(Final + "Room15/1/Name"));
                Assert.Equal(string.Empty, Label(Final + "Half2/Room11/1/Name"));
                League5Tests.Click(g, Final + "Half1/Room9/1");
                g.Until(() => Launcher.Commands.Find(Battle + "Title") != null && Label(Battle + "Title") == "8进4");
                Assert.Equal(MainRole.Instance.name, Label(Battle + "Player1/Name"));
                Assert.Equal("0:0", Label(Battle + "Score"));
                League5Tests.Click(g, Battle + "BtnClose");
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
            using (TestGame g = League5Tests.Start(level: 10))
            using (Socket other = League7Tests.DrawTheLastSixteen(g))
            {
                ServerClock(new DateTime(2026, 12, 12, 20, 5, 0));
                MainPanelMgr.Instance.ShowPanel("PanelMainUI");
                g.Frames(10);
                League5Tests.OpenLeague(g);
                g.Until(() => Launcher.Commands.Find("UIRoot/LeagueDialog/BG/BtnOk") != null);
                League5Tests.Click(g, "UIRoot/LeagueDialog/BG/BtnOk");
                g.Until(() => MainRole.Instance.mapid == 860 && CoreEntry.gGameMgr.AutoFight);
                g.Until(() => LeagueEnterGameMgr.Instance.CurTime >= 2);
                ActorBase card = ((LeagueGameMgr)CoreEntry.GetCurrentStandaloneMgr()).ActorBaseList[0];
                Assert.Equal(101, card.CardAttr.ResID);
                card.OnDamage(card.curHp, 0, false, null);
                g.Until(() => Active(Result + "ButtonReturn"));
                League5Tests.Click(g, Result + "ButtonReturn");
                g.Until(() => MainRole.Instance.mapid == 1 && MainPanelMgr.Instance.CurPanelName == "PanelMainUI");
                League5Tests.OpenLeague(g);
                g.Until(() => Launcher.Commands.Find(Board + "0/WinCount") != null && Label(Board + "0/WinCount") == "4");
                League5Tests.Click(g, Board + "1");
                g.Until(() => Launcher.Commands.Find(Battle + "Score") != null && Label(Battle + "Score") == "1:0");
                MsgData_LiansaiJuesaifightInfo round = LeagueMgr.Intance.GetFightInfo(1).rooms[0];
                Assert.Contains(round.pets, p => p.teamid == 2 && p.petid == 101 && p.deadtime >= 2);
                League5Tests.Click(g, Battle + "Scroll/Grid/1/BtnReplay");
                g.Until(() => MainRole.Instance.mapid == 861);
                g.Until(() => Active(Result + "Desc"));
                Assert.Equal("战斗结束", Label(Result + "Desc"));
                LeagueReplayGameMgr replay = (LeagueReplayGameMgr)CoreEntry.GetCurrentStandaloneMgr();
                Assert.Equal(101, replay.ActorBaseList2[0].CardAttr.ResID);
                Assert.True(replay.IsAllTeam2Dead());
                Assert.False(replay.IsAllTeam1Dead());
                League5Tests.Click(g, Result + "ButtonReturn");
                g.Until(() => MainRole.Instance.mapid == 1);
                ServerClock(new DateTime(2026, 12, 9, 12, 0, 0));
            }
        }
    }
}
