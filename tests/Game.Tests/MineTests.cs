extern alias server;
using System.Net.Sockets;
using RENNOTIA;
using UnityEngine;
using Xunit;
using Writer = server::GameServer.Writer;
using TestGame = Game.Tests.ModesTests.Game;
using static Game.Tests.MainScreenSession;

namespace Game.Tests
{
    /// <summary>The mine battle, opened from the contests screen after a login against the game server's stand-in.</summary>
    [Collection("Engine")]
    public class MineTests
    {

        private static string TipText()
        {
            Tips tips = MainPanelMgr.Instance.GetPanel("Tips") as Tips;
            return tips != null && tips.gameObject.activeInHierarchy ? tips.mContent.text : null;
        }

        private static void Click(TestGame g, string path)
        {
            Assert.StartsWith("ok", Launcher.Commands.Click(path));
            g.Frames(10);
        }

        /// <summary>
        /// The mine opens on the first tier's page that the server gives (its mines unheld, each kept by its robot);
        /// the second tier's button asks the server for that tier's page, whose mine above the role's level is refused.
        /// </summary>
        [Fact]
        public void MineShowsTheServersPageOfATierAndRefusesAMineAboveTheRolesLevel()
        {
            using (TestGame g = StartAtLogin(level: 25))
            {
                const string area = "UIRoot/MinecrackPanel/Area/";
                MainPanelMgr.Instance.ShowPanel("PKPanel");
                g.Frames(10);
                Click(g, "UIRoot/PKPanel/Scroll/Grid/a9");
                g.Until(() => Launcher.Commands.Find(area + "Page") != null && Label(area + "Page") == "当前矿区：1/1");
                Assert.NotNull(Launcher.Commands.Find("UIRoot/MinecrackPanel/Tabs/Level1/Active"));
                Assert.Equal("黄巾力士", Label(area + "Grid/MiningAreaPanel/Seat1/SIngleMiningBtn/Name"));
                Click(g, "UIRoot/MinecrackPanel/Tabs/Level2");
                g.Until(() => Launcher.Commands.Find("UIRoot/MinecrackPanel/Tabs/Level2/Active") != null);
                MinecrackPanel mine = MainPanelMgr.Instance.GetPanel("MinecrackPanel") as MinecrackPanel;
                g.Until(() => mine.mNetData != null && mine.mNetData.ntype == 2);
                Click(g, area + "Grid/MiningAreaPanel/Seat1/SIngleMiningBtn");
                Assert.Equal("该矿区需要达到40级开放占领", TipText());
            }
        }

        /// <summary>
        /// A role taken into a guild while away from the guild's screen (its info not asked for) sees a mine held by a
        /// member of another guild: the holder's guild shows, not the same army's colour.
        /// </summary>
        [Fact]
        public void AMineOfAnotherGuildShowsToARoleWhoseGuildInfoIsNotLoaded()
        {
            using (TestGame g = StartAtLogin(level: 25))
            {
                // GuildDataMgr keeps an earlier start's guild (nothing of the game clears it); this role has none.
                CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_GUILD_INFO, new EventParameter((MsgData)null));
                using (Socket leader = CityRolesAndTeamButtonsTests.EnterAnotherRole(g.Server.Port, "甲营长"))
                using (Socket holder = CityRolesAndTeamButtonsTests.EnterAnotherRole(g.Server.Port, "乙营矿主"))
                {
                    leader.Send(Writer.Packet(10, 1, new Writer().U8(2).Str("甲营").U8(1)));
                    g.Until(() => g.Server.Role("甲营长").guildid != 0);
                    MainPanelMgr.Instance.ShowDialog("CreateGuildPanel");
                    const string row = "UIRoot/CreateGuildPanel/ScaleContainer/List/Grid/CreateGuildItem0";
                    g.Until(() => Launcher.Commands.Find(row + "/Name") != null && Label(row + "/Name") == "甲营");
                    Click(g, row + "/CreateGuildItem0");
                    g.Until(() => GuildDataMgr.Instance.InAppliyList(GuildDataMgr.Instance.GuildList.items[0].guildid));
                    MainPanelMgr.Instance.HideDialog("CreateGuildPanel");
                    holder.Send(Writer.Packet(10, 1, new Writer().U8(2).Str("乙营").U8(1)));
                    holder.Send(Writer.Packet(50, 4, new Writer().I32(0).I32(101).U8(1)));
                    g.Until(() => g.Server.Role("乙营矿主").mineHolds < 3);
                    leader.Send(Writer.Packet(10, 5, new Writer().U8(1).I32(MainRole.Instance.actorid)));
                    g.Until(() => MainRole.Instance.guildid != 0);

                    const string seat = "UIRoot/MinecrackPanel/Area/Grid/MiningAreaPanel/Seat1/SIngleMiningBtn/";
                    MainPanelMgr.Instance.ShowPanel("PKPanel");
                    g.Frames(10);
                    Click(g, "UIRoot/PKPanel/Scroll/Grid/a9");
                    g.Until(() => Launcher.Commands.Find(seat + "Name") != null && Label(seat + "Name") == "乙营矿主");
                    g.Frames(10);
                    Assert.Null(GuildDataMgr.Instance.GuildInfo);
                    // 乙营 is the server's second guild.
                    Assert.Equal("101", Label(seat + "Army"));
                }
            }
        }

        /// <summary>A started game: the game's statics, which an earlier test of the process may have left in a fight, back on the login page first.</summary>
        private static TestGame StartAtLogin(int level)
        {
            CoreEntry.SetGamePage(CoreEntry.GAME_PAGE.LOGIN);
            return new TestGame(level);
        }
    }
}
