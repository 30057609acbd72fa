using RENNOTIA;
using UnityEngine;
using Xunit;
using TestGame = Game.Tests.ModesTests.Game;
using static Game.Tests.MainScreenSession;

namespace Game.Tests
{
    /// <summary>The mine battle (issue 13), opened from the contests screen after a login against the game server's stand-in.</summary>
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

        /// <summary>A started game: the game's statics, which an earlier test of the process may have left in a fight, back on the login page first.</summary>
        private static TestGame StartAtLogin(int level)
        {
            CoreEntry.SetGamePage(CoreEntry.GAME_PAGE.LOGIN);
            return new TestGame(level);
        }
    }
}
