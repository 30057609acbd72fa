using System;
using System.IO;
using RENNOTIA;
using UnityEngine;
using Xunit;
using TestGame = Game.Tests.Screens3Tests.Game;

namespace Game.Tests
{
    /// <summary>The start errors on the way to the main screen, and the expedition's and the mine's fights (issue 13), against the game server's stand-in.</summary>
    [Collection("Engine")]
    public class Fights3Tests
    {
        private static TestGame Start(int level)
        {
            CoreEntry.SetGamePage(CoreEntry.GAME_PAGE.LOGIN);
            EngineLoop.Quit();
            CoreEntry.netMgr = null;
            return new TestGame(level);
        }

        /// <summary>
        /// A new role enters the main city again just after its main screen opened (the guide map's check on its first
        /// team loads the city's scene once more): the main screen of the new load opens its top bar; the tip of the
        /// opened trial (PK 10) shows its text, not its key.
        /// </summary>
        [Fact]
        public void TheMainCityLoadedAgainOpensItsTopBarAndTheTrialsTipShowsItsText()
        {
            TextWriter old = Console.Error;
            StringWriter log = new StringWriter();
            Console.SetError(log);
            try
            {
                // Each tip shows once a run of the game; an earlier test of the process may have shown it.
                CoreEntry.WuDaoAlreadyCheck = false;
                using (TestGame g = Start(level: 1))
                {
                    MainPanelMgr.Instance.ShowPanel("HuoDong");
                    g.Frames(5);
                    MainPanelMgr.Instance.ShowPanel("PanelMainUI");
                    MapMgr.Instance.EnterMainCity();
                    g.Frames(30);
                    Assert.NotNull(MainPanelMgr.Instance.GetDialog("CommonTopBar"));
                    ActivityOpenTips tips = MainPanelMgr.Instance.GetDialog("ActivityOpenTips") as ActivityOpenTips;
                    Assert.Equal("武道试炼已开启", tips.m_LabelText.text);
                }
            }
            finally
            {
                Console.SetError(old);
            }
        }
    }
}
