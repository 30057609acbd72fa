using RENNOTIA;
using UnityEngine;
using Xunit;
using TestGame = Game.Tests.Screens3Tests.Game;
using static Game.Tests.MainScreenSession;

namespace Game.Tests
{
    /// <summary>The treasure hunt's snatch fights, their result and the sweep (issue 13, indiana6), against the game server's stand-in.</summary>
    [Collection("Engine")]
    public class Indiana6Tests
    {
        private const string Enemy = "UIRoot/DuoBaoEnemyUI/SmallBG/Scroll/Grid/9/", Weaker = "UIRoot/DuoBaoEnemyUI/SmallBG/Scroll/Grid/10/", Result = "UI/UIRoot/IndianaPanel/DuoBaoResult/";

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

        /// <summary>A started game: no connection, page or bag that an earlier test of the process left stays.</summary>
        private static TestGame Start(int level)
        {
            CoreEntry.SetGamePage(CoreEntry.GAME_PAGE.LOGIN);
            EngineLoop.Quit();
            CoreEntry.netMgr = null;
            BagMgr.Instance.ClearData();
            return new TestGame(level);
        }

        /// <summary>The pieces' screen (a task's goto) and the targets of treasure 1003's missing piece: robot 9 stronger than the role's team, robot 10 weaker.</summary>
        internal static void OpenTargets(TestGame g)
        {
            AchieveMgr.Instance.OnGoToActiveTarget("DuoBaoUI");
            g.Frames(10);
            Click(g, "UIRoot/DuoBaoUI/Container/Parts/1003");
            g.Until(() => Launcher.Commands.Find(Enemy + "Name") != null);
        }

        /// <summary>
        /// A snatch's fight, entered after its challenge (map 6001): one side falls, the server's end shows DuoBaoResult;
        /// a won fight's return waits for a card to be turned; the return leaves the fight for the pieces' screen. Returns the main
        /// award's text and the turned card's.
        /// </summary>
        internal static string[] FightTheSnatch(TestGame g, bool win)
        {
            Click(g, Enemy + "ButtonChallenge");
            g.Until(() => CoreEntry.InFightScene && MainRole.Instance.mapid == 6001 && CoreEntry.gChallengeTeamMgr.playerList.Count > 0);
            g.Until(() => PvpPlayerDataSource.Instance.FightStart);
            foreach (GameObject go in (win ? CoreEntry.gChallengeTeamMgr.playerList : CoreEntry.gTeamMgr.playerList).ToArray())
            {
                ActorBase a = go.GetComponent<ActorBase>();
                a.OnDamage(a.curHp, 0, false, null);
            }
            g.Until(() => Active(Result + (win ? "Win/FanPai/Grid/1" : "Fail")));
            g.Frames(10);
            string[] award = new string[2];
            if (win)
            {
                Assert.False(Active(Result + "ButtonReturn"));
                Click(g, Result + "Win/FanPai/Grid/1");
                g.Until(() => Active(Result + "ButtonReturn"));
                Assert.True(Active(Result + "Win/FanPai/Grid/0/Award/Name"));
                award = new[] { Label(Result + "Win/LabelMainAward"), Label(Result + "Win/FanPai/Grid/1/Award/Name") };
            }
            Click(g, Result + "ButtonReturn");
            g.Until(() => MainRole.Instance.mapid == 1 && MainPanelMgr.Instance.CurPanelName == "DuoBaoUI");
            return award;
        }

        /// <summary>
        /// The challenge of a robot enters the snatch's fight; the robot's team falls, the server's end shows the result:
        /// the first win misses the piece (the robots' rate is one in two), the card turned shows the server's award
        /// (in the bag), and the return goes back to the pieces' screen; the second win takes the piece, and the day's
        /// points it reached claim their award from its row.
        /// </summary>
        [Fact]
        public void ASnatchsChallengeEntersItsFightWhoseEndShowsTheResultAndGoesBack()
        {
            using (TestGame g = Start(level: 10))
            {
                OpenTargets(g);
                int stones = BagMgr.Instance.GetItemCountByItemID(302);
                string[] award = FightTheSnatch(g, win: true);
                Assert.Equal("未抢夺到碎片", award[0]);
                Assert.Contains(Configs.CsvLoader.GetRecordItemDesc(302).itemName, award[1]);
                Assert.Equal(stones + 2, BagMgr.Instance.GetItemCountByItemID(302));
                Click(g, "UIRoot/DuoBaoUI/Container/Parts/1003");
                g.Until(() => Launcher.Commands.Find(Enemy + "Name") != null);
                Assert.StartsWith("恭喜获得碎片", FightTheSnatch(g, win: true)[0]);
                g.Until(() => BagMgr.Instance.GetItemCountByItemID(1003) == 1);
                Assert.Equal(96, MainRole.Instance.huoli);
                // The two snatches' 100 points reach the day's award: its row shows its award (UI/Prefabs/item/CommonItem) and claims it.
                g.Until(() => DuoBaoMgr.Instance.GetDuoBaoPoint() == 100);
                Click(g, "UIRoot/DuoBaoUI/ButtonJiFen");
                DuoBaoPointAwardItem row = System.Array.Find(Launcher.Commands.Find("UIRoot/DuoBaoPointAwardPanel").GetComponentsInChildren<DuoBaoPointAwardItem>(), r => r.m_AwardParent.activeSelf);
                Assert.Equal(1, row.m_AwardGrid.transform.childCount);
                int money = MainRole.Instance.money;
                UICamera.Notify(row.m_CanReceive, "OnClick", null);
                g.Until(() => MainRole.Instance.money == money + 1000);
                MainPanelMgr.Instance.GetPanel("DuoBaoPointAwardPanel").Hide(true);
                MainPanelMgr.Instance.GetPanel("DuoBaoUI").Hide(true);
                BagMgr.Instance.ClearData();
            }
        }

        /// <summary>A fallen team loses the snatch: the fail box and the return, no piece.</summary>
        [Fact]
        public void AFallenTeamLosesTheSnatch()
        {
            using (TestGame g = Start(level: 10))
            {
                OpenTargets(g);
                FightTheSnatch(g, win: false);
                Assert.Equal(0, BagMgr.Instance.GetItemCountByItemID(1003));
                MainPanelMgr.Instance.GetPanel("DuoBaoUI").Hide(true);
                BagMgr.Instance.ClearData();
            }
        }

        /// <summary>
        /// A team stronger than the robot (GlobalConfigure's power_* weigh its cards) at the VIP level of Duobao5timesVip is
        /// offered the sweep: without the huoli it is refused before any request; else five snatches without a fight,
        /// answered by the server until the piece is taken (the second).
        /// </summary>
        [Fact]
        public void AStrongerTeamSweepsTheSnatchAndOneWithoutHuoliIsRefused()
        {
            using (TestGame g = Start(level: 10))
            {
                MainRole.Instance.viplevel = 3;
                OpenTargets(g);
                Assert.Equal("抢夺", Label(Enemy + "ButtonChallenge/Label"));
                Assert.False(Active(Enemy + "ButtonSweep"));
                Assert.Equal("一键抢夺", Label(Weaker + "ButtonChallenge/Label"));
                MainRole.Instance.huoli = 1;
                Click(g, Weaker + "ButtonSweep");
                Assert.Equal("精力不足", Label("UIRoot/Tips/Content"));
                Assert.Null(Launcher.Commands.Find("UIRoot/DuoBaoSweepUI"));
                MainRole.Instance.huoli = 100;
                Click(g, Weaker + "ButtonSweep");
                g.Until(() => BagMgr.Instance.GetItemCountByItemID(1003) == 1 && Active("UIRoot/DuoBaoSweepUI/SmallBG/ButtonFinish"));
                Assert.Equal(96, MainRole.Instance.huoli);
                Assert.False(CoreEntry.InFightScene);
                MainPanelMgr.Instance.HideDialog("DuoBaoSweepUI", true);
                MainPanelMgr.Instance.GetPanel("DuoBaoUI").Hide(true);
                BagMgr.Instance.ClearData();
            }
        }
    }
}
