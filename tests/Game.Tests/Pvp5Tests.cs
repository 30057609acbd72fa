using RENNOTIA;
using Xunit;
using static Game.Tests.MainScreenSession;
using Session = Game.Tests.Screens3Tests.Game;

namespace Game.Tests
{
    /// <summary>
    /// The PvP modes' inner screens (issue 13): the arena's point and rank awards, the duel ranking's prizes and
    /// whole list, the beasts' team challenge, opened from their modes' first screens against the server's stand-in.
    /// </summary>
    [Collection("Engine")]
    public class Pvp5Tests
    {
        private static string TipText()
        {
            Tips tips = MainPanelMgr.Instance.GetPanel("Tips") as Tips;
            return tips != null && tips.gameObject.activeInHierarchy ? tips.mContent.text : null;
        }

        private static void Click(Session g, string path)
        {
            Assert.StartsWith("ok", Launcher.Commands.Click(path));
            g.Frames(10);
        }

        private static bool Shown(string path)
        {
            return Launcher.Commands.Find(path) != null;
        }

        private static void OpenArena(Session g)
        {
            MainPanelMgr.Instance.ShowPanel("HuoDong");
            g.Frames(10);
            Click(g, "UIRoot/HuoDong/Scroll/Grid/HuoDongItem1");
            g.Until(() => Shown("UIRoot/ArenaUI/比武背景/Scroll View Enemy/Grid/0/Name"));
        }

        /// <summary>
        /// The arena's point awards show the points that the fights' ends gave; a reached award is claimed from the
        /// server, whose items go to the bag, and shows claimed; with nothing more reached the claim of all is refused.
        /// </summary>
        [Fact]
        public void ArenaPointAwardIsClaimedOnceReachedAndClaimAllRefusesWithNothingLeft()
        {
            using (Session g = new Session(level: 10))
            {
                OpenArena(g);
                for (int i = 0; i < 5; i++) NetLogicGame.Instance.sendSkyLadderFinish(1);
                g.Until(() => ArenaMgr.Instance.GetSkyLaddyPoint() == 10);
                Click(g, "UIRoot/ArenaUI/比武背景/左边背景/元素/ButtonPoint");
                const string rows = "UIRoot/ArenaPointAwardPanel/ScaleContainer/Scroll/Grid/ArenaPointAwardItem";
                g.Until(() => Shown(rows + "[2]/Award/NotReached"));
                Assert.Equal("10", Label("UIRoot/ArenaPointAwardPanel/ScaleContainer/LabelCurrPoint"));
                Assert.Equal("20", Label(rows + "[2]/Award/Points"));
                int pills = BagMgr.Instance.GetItemCountByItemID(301);
                Click(g, rows + "[1]/Award/CanReceive");
                g.Until(() => Shown(rows + "[1]/Award/AlreadyReceive"));
                Assert.False(Shown(rows + "[1]/Award/CanReceive"));
                Assert.Equal(pills + 1, BagMgr.Instance.GetItemCountByItemID(301));
                Click(g, "UIRoot/ArenaPointAwardPanel/ScaleContainer/ButtonGetAward");
                Assert.Equal("没有可领取奖励", TipText());
            }
        }

        /// <summary>The arena's next award opens the rank awards: a row an ArenaAward tier, from the first place down.</summary>
        [Fact]
        public void ArenaRankAwardsListTheTiers()
        {
            using (Session g = new Session(level: 10))
            {
                OpenArena(g);
                Click(g, "UIRoot/ArenaUI/比武背景/左边背景/LabelNextAward");
                const string rows = "UIRoot/ArenaRankAwardPanel/ScaleContainer/Scroll/Grid/ArenaRankAwardItem";
                g.Until(() => Shown(rows + "[2]/Rank"));
                Assert.Equal("第1名", Label(rows + "/Rank"));
                Assert.Equal("第2-10名", Label(rows + "[1]/Rank"));
                Assert.Equal("第11-5000名", Label(rows + "[2]/Rank"));
                Assert.Equal("x30", Label(rows + "/Grid/CommonItem[1]/Number"));
            }
        }
            /// <summary>
        /// The contests' team fight opens the beasts' team challenge with the day's challenges from the server and this role's
        /// card; its start signs up (the KOF match's sign-up, as the game's debug switch has it) and searches; its return lists the challenges, where one above the role's
        /// level is refused and another opens its own challenge.
        /// </summary>
        [Fact]
        public void TeamChallengeSignsUpAndItsListRefusesOneAboveTheRolesLevel()
        {
            using (Session g = new Session(level: 10))
            {
                MainPanelMgr.Instance.ShowPanel("PKPanel");
                g.Frames(10);
                Click(g, "UIRoot/PKPanel/Scroll/Grid/a14");
                g.Until(() => Shown("UIRoot/TeamBossPanel/BtnTiaoZhan"));
                Click(g, "UIRoot/TeamBossPanel/BtnTiaoZhan");
                g.Until(() => Shown("UIRoot/TeamBossMatching/Left_Times/Left_Times_Num") && Label("UIRoot/TeamBossMatching/Left_Times/Left_Times_Num") == "2/2");
                Assert.Equal(MainRole.Instance.name, Label("UIRoot/TeamBossMatching/TeamBossPlayerInfo_0/PlayerNameLabel"));
                Click(g, "UIRoot/TeamBossMatching/BtnStart");
                Assert.Equal("正在匹配：0秒", Label("UIRoot/TeamBossMatching/PanelTips/Countdown"));
                Click(g, "UIRoot/CommonTopBar/Top/BtnReturn");
                g.Until(() => Shown("UIRoot/TeamBossUIPanel/Info/LabelTimes") && Label("UIRoot/TeamBossUIPanel/Info/LabelTimes") == "2/2");
                Assert.Equal("40级开启", Label("UIRoot/TeamBossUIPanel/Scroll/ItemGrid/451/LabelLevel"));
                Click(g, "UIRoot/TeamBossUIPanel/Scroll/ItemGrid/451");
                Assert.Equal("等级不足", TipText());
                Click(g, "UIRoot/TeamBossUIPanel/Scroll/ItemGrid/450");
                g.Until(() => Shown("UIRoot/TeamBossMatching/Title"));
                Assert.Equal("讨伐黄巾余党", Label("UIRoot/TeamBossMatching/Title"));
            }
        }
    }
}
