using RENNOTIA;
using UnityEngine;
using Xunit;
using TestGame = Game.Tests.Screens3Tests.Game;
using static Game.Tests.MainScreenSession;

namespace Game.Tests
{
    /// <summary>
    /// The stages and game modes, second part (issue 13): the treasure hunt, the kings' contest and the guild
    /// battle, each opened as the game opens it after a login against the game server's stand-in.
    /// </summary>
    [Collection("Engine")]
    public class Screens3bTests
    {

        private static string TipText()
        {
            Tips tips = MainPanelMgr.Instance.GetPanel("Tips") as Tips;
            return tips != null && tips.gameObject.activeInHierarchy ? tips.mContent.text : null;
        }

        /// <summary>A started game: the game's statics, which an earlier test of the process may have left in a fight, back on the login page first.</summary>
        private static TestGame Start(int level)
        {
            CoreEntry.SetGamePage(CoreEntry.GAME_PAGE.LOGIN);
            return new TestGame(level);
        }

        private static void Click(TestGame g, string path)
        {
            Assert.StartsWith("ok", Launcher.Commands.Click(path));
            g.Frames(10);
        }

        /// <summary>
        /// The treasure hunt lists the Duobao treasure with the pieces the role's bag holds of it (none for a new
        /// role); combining without every piece is refused before any request (the slots keep their counts).
        /// </summary>
        [Fact]
        public void TreasureHuntShowsTheBagsPiecesAndRefusesToCombineWithoutThem()
        {
            using (TestGame g = Start(level: 10))
            {
                MainPanelMgr.Instance.ShowPanel("HuoDong");
                g.Frames(10);
                Click(g, "UIRoot/HuoDong/Scroll/Grid/HuoDongItem2");
                Assert.Equal("IndianaPanel", MainPanelMgr.Instance.CurPanelName);
                Assert.Equal("孙子兵法", Label("UIRoot/IndianaPanel/Scroll/Grid/IndianaViewItem/name"));
                Assert.Equal("0/3", Label("UIRoot/IndianaPanel/Scroll/Grid/IndianaViewItem/Number"));
                Assert.Null(Launcher.Commands.Find("UIRoot/IndianaPanel/Pieces/Piece3"));
                Click(g, "UIRoot/IndianaPanel/HeCheng_Btn/BtnHeCheng");
                Assert.Equal("0", Label("UIRoot/IndianaPanel/Pieces/Piece2/Label"));
                Assert.Null(Launcher.Commands.Find("UIRoot/IndianaPanel/GetItemPanel"));
            }
        }

        /// <summary>
        /// The kings' contest opens on the first state's challengers, which the server lists, with the day's attempts
        /// it counts; another state's tab lists its own; a challenger's fight opens the team, which refuses an empty
        /// team; with the role's card of that state in it the challenge goes to the server, which takes one attempt.
        /// </summary>
        [Fact]
        public void KingsContestListsTheServersChallengersAndSendsAChallengeWithATeam()
        {
            using (TestGame g = Start(level: 10))
            {
                const string boss = "UIRoot/PanelWangZheBaYe/Bosses/Boss0/";
                MainPanelMgr.Instance.ShowPanel("HuoDong");
                g.Frames(10);
                Click(g, "UIRoot/HuoDong/Scroll/Grid/HuoDongItem4");
                g.Until(() => Launcher.Commands.Find(boss + "Name") != null);
                Assert.EndsWith("武将一", Label(boss + "Name"));
                Assert.Equal("5/5", Label("UIRoot/PanelWangZheBaYe/Times"));
                Click(g, "UIRoot/PanelWangZheBaYe/Tabs/Tab2");
                g.Until(() => Label(boss + "Name").EndsWith("武将二"));
                Click(g, boss + "BtnFight");
                Click(g, "UIRoot/WangZheTeamUI/Bg/BtnOk");
                Assert.Equal("请至少选择一个上阵武将", TipText());
                Click(g, "UIRoot/WangZheTeamUI/Bg/Items/102");
                DialogWangZheDetail contest = MainPanelMgr.Instance.GetPanel("PanelWangZheBaYe") as DialogWangZheDetail;
                Click(g, "UIRoot/WangZheTeamUI/Bg/BtnOk");
                g.Until(() => contest.Times == 1);
            }
        }

        /// <summary>
        /// The guild battle (a guild's leader, the guild of level 1) shows the GuildFight cities, none held, and the level
        /// each needs; a city above the guild's level is refused; the other's sign-up, once confirmed, goes to the server,
        /// which takes it: the city's button then offers the bidding.
        /// </summary>
        [Fact]
        public void GuildBattleRefusesACityAboveTheGuildsLevelAndSignsUpForAnother()
        {
            using (TestGame g = Start(level: 40))
            {
                const string map = "UIRoot/CorpsBattleMapUI/Map/Texture/", city = "UIRoot/CorpsBattleEnteredUI/小黄背景/";
                string name = "魏" + System.Guid.NewGuid().ToString("N").Substring(0, 6);
                League5Tests.OnAWednesday();
                MainPanelMgr.Instance.ShowDialog("CreateGuildPanel");
                g.Frames(10);
                Click(g, "UIRoot/CreateGuildPanel/ScaleContainer/CreateBtn");
                Assert.StartsWith("ok", Launcher.Commands.Run("type UIRoot/CreateGuildPanel/ScaleContainer/Create/Name " + name));
                Click(g, "UIRoot/CreateGuildPanel/ScaleContainer/Create/OKBtn");
                g.Until(() => GuildDataMgr.Instance.GuildInfo != null && GuildDataMgr.Instance.GuildInfo.guildname == name);
                MainPanelMgr.Instance.ShowPanel("HuoDong");
                g.Frames(10);
                Click(g, "UIRoot/HuoDong/Scroll/Grid/HuoDongItem21");
                g.Until(() => Launcher.Commands.Find(map + "2/3") != null);
                Assert.Equal("[AECCFF]未被占领", Label(map + "1/LabelCorpsName"));
                Assert.Null(Launcher.Commands.Find(map + "1/1"));
                Click(g, map + "2");
                Click(g, city + "ButtonEntered");
                Assert.Equal("军团等级不足", TipText());
                Click(g, map + "1");
                g.Until(() => Label(city + "ButtonEntered/LabelButtonText") == "报名攻打");
                Click(g, city + "ButtonEntered");
                Click(g, "UIRoot/ConfirmTips/SmallBG/OKBtn");
                g.Until(() => TipText() == "报名成功");
                g.Until(() => CorpsBattleMgr.Instance.BaseInfo.state == 1);
                g.Until(() => Label(city + "ButtonEntered/LabelButtonText") == "竞价");
            }
        }
    }
}
