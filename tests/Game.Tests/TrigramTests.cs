extern alias server;
using RENNOTIA;
using UnityEngine;
using Xunit;
using static Game.Tests.MainScreenSession;
using TestGame = Game.Tests.ModesTests.Game;

namespace Game.Tests
{
    /// <summary>The eight trigrams' trials' fights, played through the game's code against the server's stand-in.</summary>
    [Collection("Engine")]
    public class TrigramTests
    {
        private const string Maps = "UIRoot/DifficultySelectUI/SmallBG/Grid/", Result = "UI/UIRoot/StageResult/PanelResultHuodong/";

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

        /// <summary>A started game on the trigrams' open trial 13, its maps listed.</summary>
        private static TestGame OpenTrial()
        {
            TestGame g = Start(level: 10);
            sourceWindow.ShowSourceItem(302);
            g.Until(() => Launcher.Commands.Find("UIRoot/sourceWindow/ScaleContainer/Sources/Grid/sourceItem[1]/Goto") != null);
            OpenTrialMaps(g, "UIRoot/sourceWindow/ScaleContainer/Sources/Grid/sourceItem[1]/Goto");
            return g;
        }

        /// <summary>The touch that shows the trials' screen, then trial 13's maps once the day's counts (sBaguazhenData) that its touch reads have come.</summary>
        private static void OpenTrialMaps(TestGame g, string path)
        {
            bool counted = false;
            EventMgr.EventFunction onData = (ge, p) => counted = true;
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_BAGUAZHEN_DATA, onData);
            Click(g, path);
            g.Until(() => counted && MainRole.Instance.mapid == 1 && !CoreEntry.InFightScene && MainPanelMgr.Instance.CurPanelName == "BaGuaUI"
                && Launcher.Commands.Find("UIRoot/BaGuaUI/Scroll/Grid/13") != null);
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_BAGUAZHEN_DATA, onData);
            Click(g, "UIRoot/BaGuaUI/Scroll/Grid/13");
            g.Until(() => Launcher.Commands.Find(Maps + "4101") != null);
            Assert.Equal("简单", Label(Maps + "4101/Diff"));
        }

        /// <summary>The trial's map challenged from its details: the server lets the role in and the map's fight (its scene, team and monster) comes up.</summary>
        private static void Challenge(TestGame g)
        {
            Click(g, Maps + "4101");
            Click(g, "UIRoot/CopySpaceInfo/SmallBG/4101");
            g.Until(() => CoreEntry.InFightScene && CoreEntry.GameStart && MainRole.Instance.mapid == 4101 && CoreEntry.gGameMgr.ActorBaseList.Exists(a => a.m_resID == 9001));
        }

        /// <summary>
        /// A trial's challenge enters its map's fight; its monster falls, the server gives the map's award and the activity's
        /// result (PanelResultHuodong) comes up; its OK leaves the fight for the trials' screen, where the challenge is counted.
        /// </summary>
        [Fact]
        public void TrigramChallengeEntersItsFightWhoseWinGivesTheAwardAndGoesBack()
        {
            using (TestGame g = OpenTrial())
            {
                int ore = BagMgr.Instance.GetItemCountByItemID(302);
                Challenge(g);
                foreach (ActorBase monster in CoreEntry.gGameMgr.ActorBaseList.FindAll(a => a.m_resID == 9001))
                {
                    monster.OnDamage(monster.curHp, 0, false, null);
                }
                // The map's award goes to the bag (the result's row is not checked: the result handlers that earlier games of the
                // test process leave ask for the end again and clear the row).
                g.Until(() => Launcher.Commands.Find(Result + "BtnOk") != null && BagMgr.Instance.GetItemCountByItemID(302) >= ore + 5);
                OpenTrialMaps(g, Result + "BtnOk");
                Click(g, Maps + "4101");
                Assert.Equal("今日剩余次数:2", Label("UIRoot/CopySpaceInfo/SmallBG/LabelLeftTimes"));
            }
        }

        /// <summary>A fallen team loses the trial's fight: the stage's fail result, no award; its OK goes back to the trials.</summary>
        [Fact]
        public void AFallenTeamLosesTheTrigramFightWithoutTheAward()
        {
            using (TestGame g = OpenTrial())
            {
                int ore = BagMgr.Instance.GetItemCountByItemID(302);
                Challenge(g);
                foreach (GameObject go in CoreEntry.gTeamMgr.playerList.ToArray())
                {
                    ActorBase a = go.GetComponent<ActorBase>();
                    a.OnDamage(a.curHp, 0, false, null);
                }
                g.Until(() => Launcher.Commands.Find("UI/UIRoot/StageResult/PanelResultFail/BtnOk") != null);
                Click(g, "UI/UIRoot/StageResult/PanelResultFail/BtnOk");
                g.Until(() => MainRole.Instance.mapid == 1 && !CoreEntry.InFightScene && MainPanelMgr.Instance.CurPanelName == "BaGuaUI");
                Assert.Equal(ore, BagMgr.Instance.GetItemCountByItemID(302));
            }
        }
    }
}
