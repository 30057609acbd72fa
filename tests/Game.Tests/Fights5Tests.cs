using RENNOTIA;
using UnityEngine;
using Xunit;
using TestGame = Game.Tests.Screens3Tests.Game;
using static Game.Tests.MainScreenSession;

namespace Game.Tests
{
    /// <summary>The fights of the expedition and the mine and their ends, and the conquest's requests (issue 13), against the game server's stand-in.</summary>
    [Collection("Engine")]
    public class Fights5Tests
    {
        private const string Expedition = "UIRoot/YuanZhengUI/", Ready = "UIRoot/ChallengeReady/SmallBG/", Balance = "UI/UIRoot/Balance/BalanceNoAward/";

        private static bool Active(string path)
        {
            GameObject go = Launcher.Commands.Find(path);
            return go != null && go.activeInHierarchy;
        }

        private static void Click(TestGame g, string path)
        {
            Assert.StartsWith("ok", Launcher.Commands.Click(path));
            g.Frames(10);
        }

        /// <summary>A started game: no connection or page that an earlier test of the process left stays.</summary>
        private static TestGame Start(int level)
        {
            CoreEntry.SetGamePage(CoreEntry.GAME_PAGE.LOGIN);
            EngineLoop.Quit();
            CoreEntry.netMgr = null;
            return new TestGame(level);
        }

        private static void Fall(System.Collections.Generic.List<GameObject> team)
        {
            foreach (GameObject go in team.ToArray())
            {
                ActorBase a = go.GetComponent<ActorBase>();
                a.OnDamage(a.curHp, 0, false, null);
            }
        }

        /// <summary>The expedition's screen (HuoDong's HuoDongItem8) with the role's first card, of level 20, in its team.</summary>
        internal static void OpenExpedition(TestGame g)
        {
            ((PlayerAttr)CardMgr.Instance.CurTeam[0]).SetLevel(20);
            YuanZhengMgr.Instance.InitTeamData();
            MainPanelMgr.Instance.ShowPanel("HuoDong");
            g.Frames(10);
            Click(g, "UIRoot/HuoDong/Scroll/Grid/HuoDongItem8");
            g.Until(() => Launcher.Commands.Find(Expedition + "Enemy/LabelPower") != null && Label(Expedition + "Enemy/LabelPower") == "5000");
        }

        /// <summary>
        /// The expedition's next stage challenged from its screen with the first ability: the server lets the role in and
        /// its fight comes up; once the intro is over one side falls, the server's end shows the result, whose return leaves
        /// the fight for the main city and the expedition's screen. Returns the result's text.
        /// </summary>
        internal static string FightTheExpeditionsStage(TestGame g, bool win)
        {
            Click(g, Expedition + "Right/ButtonChallenge");
            Click(g, Ready + "Buffs/1");
            Click(g, Ready + "ButtonChallenge");
            return EndTheExpeditionsFight(g, win);
        }

        /// <summary>The expedition's fight, entered from its challenge: once the intro is over one side falls; the result's return goes back.</summary>
        internal static string EndTheExpeditionsFight(TestGame g, bool win)
        {
            g.Until(() => CoreEntry.InFightScene && CoreEntry.gGameMgr.AutoFight && CoreEntry.gChallengeTeamMgr.playerList.Count > 0);
            Fall(win ? CoreEntry.gChallengeTeamMgr.playerList : CoreEntry.gTeamMgr.playerList);
            g.Until(() => Active(Balance + "Desc"));
            Assert.Equal(win, Active(Balance + "Win"));
            Assert.Equal(!win, Active(Balance + "Failed"));
            string desc = Label(Balance + "Desc");
            Click(g, Balance + "ButtonReturn");
            g.Until(() => MainRole.Instance.mapid == 1 && Launcher.Commands.Find(Expedition + "Right/LabelNameCur") != null);
            return desc;
        }

        /// <summary>
        /// A mine's fight, entered after its challenge: the challenged team falls, the server's end shows the won result
        /// (MineCrackResult), whose return leaves the fight for the main city and the mine's screen. Returns how many stood against the role.
        /// </summary>
        internal static int WinTheMinesFight(TestGame g)
        {
            const string result = "UI/UIRoot/KuangDongResult/MineCrackResult/";
            g.Until(() => CoreEntry.InFightScene && MainRole.Instance.mapid == 808 && CoreEntry.gChallengeTeamMgr.playerList.Count > 0);
            int count = CoreEntry.gChallengeTeamMgr.playerList.Count;
            Fall(CoreEntry.gChallengeTeamMgr.playerList);
            g.Until(() => Active(result + "GoNext"));
            Assert.False(Active(result + "Fail"));
            Click(g, result + "GoNext");
            g.Until(() => MainRole.Instance.mapid == 1 && MainPanelMgr.Instance.CurPanelName == "MinecrackPanel");
            return count;
        }

        /// <summary>
        /// The expedition's challenge enters its fight (the map of function system 2): the intro shows the role's and the
        /// robot's names, the fight is played for the team; the robot's team falls, the server passes the stage, the result
        /// (BalanceNoAward) tells the stage taken, and its return goes back to the expedition, whose stage's box now waits.
        /// </summary>
        [Fact]
        public void TheExpeditionsChallengeEntersItsFightWhoseEndShowsTheResultAndGoesBack()
        {
            using (TestGame g = Start(level: 20))
            {
                OpenExpedition(g);
                Click(g, Expedition + "Right/ButtonChallenge");
                Click(g, Ready + "Buffs/1");
                Click(g, Ready + "ButtonChallenge");
                g.Until(() => Active("UI/UIRoot/ChallengeStart/Panel1/Sub/Name"));
                Assert.Equal(MainRole.Instance.name, Label("UI/UIRoot/ChallengeStart/Panel0/Sub/Name"));
                Assert.Equal("黄巾力士", Label("UI/UIRoot/ChallengeStart/Panel1/Sub/Name"));
                Assert.Equal(5001, MainRole.Instance.mapid);
                g.Until(() => CoreEntry.gGameMgr.AutoFight && !Active("UI/UIRoot/ChallengeStart"));
                Fall(CoreEntry.gChallengeTeamMgr.playerList);
                g.Until(() => Active(Balance + "Desc"));
                Assert.Equal("攻克黄巾余党", Label(Balance + "Desc"));
                Assert.True(Active(Balance + "Win"));
                Click(g, Balance + "ButtonReturn");
                g.Until(() => MainRole.Instance.mapid == 1 && Active(Expedition + "Scroll View/Grid/0/SpriteBox/SpriteHint"));
                Assert.Equal(1, YuanZhengMgr.Instance.YuanZhengData.fubenprogress);
            }
        }

        /// <summary>A fallen team loses the expedition's fight: the fail result, and the stage is not passed.</summary>
        [Fact]
        public void AFallenTeamLosesTheExpeditionsFight()
        {
            using (TestGame g = Start(level: 20))
            {
                OpenExpedition(g);
                FightTheExpeditionsStage(g, win: false);
                Assert.Equal("第1/3关", Label(Expedition + "Right/LabelNameCur"));
                Assert.False(Active(Expedition + "Scroll View/Grid/0/SpriteBox/SpriteHint"));
            }
        }

        /// <summary>
        /// A mine's challenge (the first tier's first mine, held by its robot) enters the mine's fight (map 808); the robot's
        /// team falls, the server takes the end, the result (MineCrackResult) shows the win, and its return leaves for the
        /// mine's screen, which asks to move into the won mine.
        /// </summary>
        [Fact]
        public void AMinesChallengeEntersItsFightWhoseWinShowsTheResultAndGoesBackToMoveIn()
        {
            using (TestGame g = Start(level: 25))
            {
                try
                {
                    const string mine = "UIRoot/MinecrackPanel/", seat = mine + "Area/Grid/MiningAreaPanel/Seat1/SIngleMiningBtn";
                    const string detail = mine + "SelectMiningBtnDesPanel/";
                    MainPanelMgr.Instance.ShowPanel("PKPanel");
                    g.Frames(10);
                    Click(g, "UIRoot/PKPanel/Scroll/Grid/a9");
                    g.Until(() => Launcher.Commands.Find(seat + "/Name") != null && MiningcrackData.Instance.mMineralWarcraftSeftData.warnum == 5);
                    Click(g, seat);
                    Click(g, detail + "AtkBtn");
                    Click(g, detail + "CommonTeamSetUI/GoBtn");
                    Assert.Equal(3, WinTheMinesFight(g));
                    g.Until(() => Active(mine + "SelectMinecrackMsgBox"));
                    Assert.Contains("黄巾力士", Label(mine + "SelectMinecrackMsgBox/Msg"));
                }
                finally
                {
                    // The mine's fight type, which nothing in the game sets back, is put back for the tests that follow.
                    PvpPlayerDataSource.Instance.GongChengType = PvpPlayerDataSource.GONGCHENG_TYPE.NORMAL;
                }
            }
        }
    }
}
