extern alias server;
using System;
using System.Net.Sockets;
using RENNOTIA;
using UnityEngine;
using Xunit;
using TestGame = Game.Tests.ModesTests.Game;
using static Game.Tests.MainScreenSession;
using Writer = server::GameServer.Writer;

namespace Game.Tests
{
    /// <summary>The guild war's battle: its schedule (Activity 20 and 21), the fight screen, a challenge's fight, the war's end.</summary>
    [Collection("Engine")]
    public class GuildWarFightTests
    {
        private const string Map = "UIRoot/CorpsBattleMapUI/", Fight = "UIRoot/CorpsBattleFightUI/";
        /// <summary>A war day's (Tuesday) end, a sign-up day (Wednesday), the next war day's (Thursday) hours and their end.</summary>
        private static readonly DateTime WarEnded = new DateTime(2026, 12, 8, 21, 0, 5), SignUpDay = new DateTime(2026, 12, 9, 12, 0, 0),
            InTheWar = new DateTime(2026, 12, 10, 20, 30, 0), WarOver = new DateTime(2026, 12, 10, 21, 0, 5);

        /// <summary>The server's clock and the client's, as the server tells its time.</summary>
        private static void Clock(TestGame g, DateTime time)
        {
            ServerClock(time);
            g.Server.WarClock = time;
        }

        private static void Click(TestGame g, string path)
        {
            Assert.StartsWith("ok", Launcher.Commands.Click(path));
            g.Frames(10);
        }

        private static bool Active(string path)
        {
            GameObject go = Launcher.Commands.Find(path);
            return go != null && go.activeInHierarchy;
        }

        /// <summary>Another role, with a card, makes its guild and signs it up for city 1; a war day's end gives it the city.</summary>
        private static Socket HolderOfCity1(TestGame g, string guild)
        {
            Socket other = CityRolesAndTeamButtonsTests.EnterAnotherRole(g.Server.Port, "守城客");
            other.Send(Writer.Packet(34, 25, new Writer().U16(101)));
            other.Send(Writer.Packet(10, 1, new Writer().U8(0).Str(guild).U8(1)));
            other.Send(Writer.Packet(10, 64, new Writer().U32(1)));
            // Its sign-up's answer (10,57), then the war day's end (the server's clock looks each second) as its member hears it (10,67).
            KofFightTests.Receive(other, 10, 57);
            Clock(g, WarEnded);
            KofFightTests.Receive(other, 10, 67);
            return other;
        }

        /// <summary>
        /// A challenge's war fight: once its intro is over, the auto button turns auto on if it is off; the other's team falls and the
        /// won result's return goes back. Returns whether the fight started on auto (the intro's end goes back to the role's choice).
        /// </summary>
        private static bool WinTheWarsFight(TestGame g)
        {
            g.Until(() => CoreEntry.InFightScene && CoreEntry.gTeamMgr.playerList.Count > 0 && CoreEntry.gChallengeTeamMgr.playerList.Count > 0 && PvpPlayerDataSource.Instance.FightStart);
            bool auto = CoreEntry.gGameMgr.AutoFight;
            if (!auto) Click(g, "UI/UIRoot/PanelFightUI/PanelFightUI/Container AutoBtn/AutoBtn");
            Assert.True(CoreEntry.gGameMgr.AutoFight);
            foreach (GameObject go in CoreEntry.gChallengeTeamMgr.playerList.ToArray())
            {
                ActorBase a = go.GetComponent<ActorBase>();
                a.OnDamage(a.curHp, 0, false, null);
            }
            g.Until(() => Active("UI/UIRoot/Balance/BalanceNoAward/Desc"));
            Assert.Equal("挑战成功", Label("UI/UIRoot/Balance/BalanceNoAward/Desc"));
            Click(g, "UI/UIRoot/Balance/BalanceNoAward/ButtonReturn");
            return auto;
        }

        /// <summary>
        /// The role's guild signs up for city 1, held by another's guild; in the war's hours the map offers the fight, whose
        /// screen lists both sides; a touch on the other's member challenges it: the server enters the war's fight, won when the
        /// other's team falls; its result's return leads back to the fight screen with the points and the news; the next
        /// challenge waits (refused), the wait cleared for yuanbao, its fight starts on the auto the role chose in the first; the other's client quits; at the hours' end the war's end shows the win and the city is held, its last record naming the guild it was taken from.
        /// </summary>
        [Fact]
        public void GuildWarFightsInItsHoursAndEnds()
        {
            using (TestGame g = LeagueAndGuildWarScreensTests.Start(level: 40))
            {
                string holder = "守" + Guid.NewGuid().ToString("N").Substring(0, 6);
                using (Socket other = HolderOfCity1(g, holder))
                {
                    server::GameServer.Actor rival = g.Server.Role("守城客");
                    GameMgr.ActorViewDict.Clear();
                    CorpsBattleMgr.Instance.BattleInfoList.Clear();
                    Clock(g, SignUpDay);
                    LeagueAndGuildWarScreensTests.MakeGuild(g);
                    NetLogicGame.Instance.sendGuildWarSignUp(1);
                    g.Frames(10);
                    Clock(g, InTheWar);
                    Click(g, "UIRoot/GuildPanel/Places/spriteGuidBattle");
                    g.Until(() => Active(Map + "Button") && Label(Map + "Button/LabelButtonText") == "加入战斗");
                    Assert.Equal("[00CD12]" + holder + "[AECCFF]军团占领", Label(Map + "Map/Texture/1/LabelCorpsName"));
                    Click(g, Map + "Button");
                    string enemy = Fight + "Other/GridOtherCorps/" + rival.id;
                    g.Until(() => Active(enemy) && Label(Fight + "Other/LabelOtherName") == "军团: " + holder);
                    Assert.Equal("守城客", Label(enemy + "/LabelName"));
                    Assert.Equal(MainRole.Instance.name, Label(Fight + "My/GridMyCorps/" + MainRole.Instance.actorid + "/LabelName"));

                    Click(g, enemy);
                    // The fight starts on the role's own auto choice: none yet.
                    Assert.False(WinTheWarsFight(g));
                    g.Until(() => !CoreEntry.InFightScene && Active(Fight + "My/LabelMyStars") && Label(Fight + "My/LabelMyStars") == "积分: 10");
                    Assert.Contains("战胜了" + holder + "军团的守城客赢得10积分", Launcher.Commands.Find(Fight + "Info/GridInfo").GetComponentInChildren<UILabel>().text);

                    // Shown again after the fight, the screen lists the other side after the role's (whose points came).
                    g.Until(() => Active(enemy));
                    Click(g, enemy);
                    g.Until(() => LeagueAndGuildWarScreensTests.TipText() == "挑战次数不足");
                    g.Until(() => Active(Fight + "ButtonRefresh"));
                    Click(g, Fight + "ButtonRefresh");
                    g.Until(() => Label(Fight + "LabelFightTime") == "可挑战");
                    // The next fight starts on the auto chosen in the last (a second win in a row: 20 points).
                    Click(g, enemy);
                    Assert.True(WinTheWarsFight(g));
                    g.Until(() => !CoreEntry.InFightScene && Active(Fight + "My/LabelMyStars") && Label(Fight + "My/LabelMyStars") == "积分: 30");

                    // The holder's client quits before the war's end, which the server's stand-in outlives.
                    DateTime seen = rival.lastSeen;
                    other.Close();
                    g.Until(() => rival.lastSeen != seen);
                    Clock(g, WarOver);
                    g.Until(() => Active("UIRoot/GuildWarCloseUI/WinEffect"));
                    Assert.Equal("积分: 30", Label("UIRoot/GuildWarCloseUI/LabelSelfStars"));
                    Assert.Equal("军团: " + holder, Label("UIRoot/GuildWarCloseUI/LabelOtherName"));
                    Click(g, "UIRoot/GuildWarCloseUI");
                    g.Until(() => Active(Map + "Map/Texture/1/SpriteSelftCapture"));
                    Click(g, Map + "Map/Texture/1");
                    Click(g, "UIRoot/CorpsBattleEnteredUI/小黄背景/ButtonLastRecord");
                    Assert.Equal(GuildDataMgr.Instance.GuildInfo.guildname + "军团战胜了" + holder + "军团\n获得了该城池的控制权", LeagueAndGuildWarScreensTests.TipText());
                }
                CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_GUILD_INFO, new EventParameter((MsgData)null));
            }
        }

        /// <summary>
        /// Out of the war's hours the map offers no fight, its tip counts to the sign-up's end (a sign-up day) or to the war's start
        /// (a war day before 20:00), and the server refuses a challenge; a city no guild held goes to its attacker at the hours' end,
        /// whose member takes its prize once from the map's award button.
        /// </summary>
        [Fact]
        public void OutOfTheHoursNoFightAndTheHeldCitysPrizeIsTakenOnce()
        {
            using (TestGame g = LeagueAndGuildWarScreensTests.Start(level: 40))
            {
                Clock(g, SignUpDay);
                LeagueAndGuildWarScreensTests.MakeGuild(g);
                NetLogicGame.Instance.sendGuildWarSignUp(1);
                Click(g, "UIRoot/GuildPanel/Places/spriteGuidBattle");
                g.Until(() => Active(Map + "LabelTips") && Label(Map + "LabelTips").EndsWith("[ffd668]后军团战报名结束"));
                Assert.False(Active(Map + "Button"));
                MsgData_sRetGuildChallengeTar refused = null;
                EventMgr.EventFunction onChallenge = (ge, p) => refused = (MsgData_sRetGuildChallengeTar)p.msgParameter;
                CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_GUILD_WAR_REQUET_CHALLENGE, onChallenge);
                NetLogicGame.Instance.sendChallengeGuildWarTarget(MainRole.Instance.actorid);
                g.Until(() => refused != null);
                CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_GUILD_WAR_REQUET_CHALLENGE, onChallenge);
                Assert.Equal(1, refused.result);

                Clock(g, InTheWar.AddHours(-1));
                g.Until(() => Label(Map + "LabelTips").EndsWith("[ffd668]后军团战开始"));
                server::GameServer.Item ore = g.Server.Role(MainRole.Instance.name).items.Find(i => i.itemid == 302);
                int before = ore.count;
                Clock(g, WarOver);
                g.Until(() => Active(Map + "ButtonAward") && Label(Map + "ButtonAward/LabelCountDown") == "当前可领取奖励");
                Click(g, Map + "ButtonAward");
                // The prize's tip comes with the award's answer and closes itself 2 s on, before the base info after it may come.
                g.Until(() => Active("UIRoot/GetItemTips/SmallBG/Text"));
                Assert.Equal("获得奖励", Label("UIRoot/GetItemTips/SmallBG/Text"));
                g.Until(() => Active(Map + "Map/Texture/1/SpriteSelftCapture") && !Active(Map + "ButtonAward"));
                Assert.Equal(before + 20, ore.count);
            }
        }
    }
}
