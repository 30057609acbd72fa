using RENNOTIA;
using UnityEngine;
using Xunit;
using TestGame = Game.Tests.Screens3Tests.Game;
using static Game.Tests.MainScreenSession;

namespace Game.Tests
{
    /// <summary>The royal-city war's map and the conquest's map (issue 13), opened from the battles screen after a login against the game server's stand-in.</summary>
    [Collection("Engine")]
    public class Modes13aTests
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

        /// <summary>A started game: the game's statics, which an earlier test of the process may have left in a fight, back on the login page first.</summary>
        private static TestGame Start(int level)
        {
            CoreEntry.SetGamePage(CoreEntry.GAME_PAGE.LOGIN);
            return new TestGame(level);
        }

        /// <summary>
        /// The royal-city war's map shows its six countries, each a touch that the code takes by its index;
        /// the top bar's return, once the bar is up, leads back to the battles screen.
        /// </summary>
        [Fact]
        public void RoyalCityMapShowsTheCountriesAndReturnsToTheBattles()
        {
            using (TestGame g = Start(level: 1))
            {
                const string map = "UIRoot/NewZhengZhanTianXiaMapUI/世界地图/";
                MainPanelMgr.Instance.ShowPanel("HuoDong");
                g.Frames(10);
                Click(g, "UIRoot/HuoDong/Scroll/Grid/HuoDongItem12");
                Assert.Equal("东瀛", Label(map + "0"));
                Assert.Equal("吐蕃", Label(map + "5"));
                Click(g, map + "3");
                Assert.Equal("NewZhengZhanTianXiaMapUI", MainPanelMgr.Instance.CurPanelName);
                Click(g, "UIRoot/CommonTopBar/Top/BtnReturn");
                g.Until(() => MainPanelMgr.Instance.CurPanelName == "HuoDong");
            }
        }

        /// <summary>
        /// The conquest's map shows the ConquerTheWorld chapters past the role's progress masked, the resets the
        /// server's state leaves and the next one's price; a masked chapter and a sweep with nothing passed are refused;
        /// a reset goes to the server, which takes its yuanbao, and the day's last used, another is refused.
        /// </summary>
        [Fact]
        public void ConquestMapRefusesALockedChapterAndTheServerTakesTheDaysReset()
        {
            using (TestGame g = Start(level: 25))
            {
                const string panel = "UIRoot/ConquerMapPanel/";
                MainPanelMgr.Instance.ShowPanel("HuoDong");
                g.Frames(10);
                Click(g, "UIRoot/HuoDong/Scroll/Grid/HuoDongItem18");
                g.Until(() => Launcher.Commands.Find(panel + "ResetTime") != null && Label(panel + "ResetTime") == "今日可重置次数1");
                Assert.Equal("20", Label(panel + "Reset/Cost"));
                Assert.Equal("无", Label(panel + "Highest"));
                UISprite open = Launcher.Commands.Find(panel + "Texture/0/Name").GetComponent<UISprite>(), locked = Launcher.Commands.Find(panel + "Texture/1/Name").GetComponent<UISprite>();
                Assert.Equal(Color.white, open.color);
                Assert.Equal(Color.gray, locked.color);
                Assert.NotSame(open.atlas, locked.atlas);
                Click(g, panel + "Texture/1");
                Assert.Equal("章节尚未开启", TipText());
                Click(g, panel + "BtnSweep");
                Assert.Equal("没有可扫荡关卡", TipText());
                Click(g, panel + "Reset/BtnReset");
                g.Until(() => Label(panel + "ResetTime") == "今日可重置次数0" && MainRole.Instance.yuanbao == 30);
                Assert.Equal("50", Label(panel + "Reset/Cost"));
                Click(g, panel + "Reset/BtnReset");
                Assert.Equal("今日无剩余重置次数", TipText());
            }
        }
    }
}
