using RENNOTIA;
using UnityEngine;
using Xunit;
using static Game.Tests.MainScreenSession;
using TestGame = Game.Tests.Screens3Tests.Game;

namespace Game.Tests
{
    /// <summary>The barbarian invasion's fight (issue 13), played through the game's code against the server's stand-in.</summary>
    [Collection("Engine")]
    public class Nanman9Tests
    {
        private const string Stage = "UIRoot/NanManUI/SmallBG/", Result = "UI/UIRoot/Balance/BalanceNoAward/";

        private static void Click(TestGame g, string path)
        {
            Assert.StartsWith("ok", Launcher.Commands.Click(path));
            g.Frames(10);
        }

        private static string TipText()
        {
            Tips tips = MainPanelMgr.Instance.GetPanel("Tips") as Tips;
            return tips != null && tips.gameObject.activeInHierarchy ? tips.mContent.text : null;
        }

        /// <summary>A started game (no connection or page that an earlier test of the process left) on the invasion's first stage.</summary>
        private static TestGame OpenStage()
        {
            CoreEntry.SetGamePage(CoreEntry.GAME_PAGE.LOGIN);
            EngineLoop.Quit();
            CoreEntry.netMgr = null;
            TestGame g = new TestGame(level: 35);
            MainPanelMgr.Instance.ShowPanel("HuoDong");
            g.Frames(10);
            Click(g, "UIRoot/HuoDong/Scroll/Grid/HuoDongItem10");
            g.Until(() => Launcher.Commands.Find("UIRoot/NanManMapUI/Grid/0") != null);
            Click(g, "UIRoot/NanManMapUI/Grid/0");
            g.Until(() => Launcher.Commands.Find(Stage + "Challenge/LeftTimes") != null);
            return g;
        }

        /// <summary>The living monsters of the map.</summary>
        private static System.Collections.Generic.List<ActorBase> Monsters()
        {
            return CoreEntry.gGameMgr.ActorBaseList.FindAll(a => a.m_resID == 9001 && !a.IsDeath());
        }

        /// <summary>
        /// The hard map is refused before the easy one is passed; the easy run enters its map (3101), one hero at a time, whose
        /// seven waves come one after another, each announced by the banner (NanManRound, NanManWave's count); the last one's
        /// fall ends the fight at the server, which pays the map's award once, and BalanceNoAward tells it; its return goes back
        /// to the invasion's map, where the hard map is now refused only for the day's run used.
        /// </summary>
        [Fact]
        public void TheInvasionsRunFightsItsWavesAndItsWinPaysOnceAndGoesBack()
        {
            using (TestGame g = OpenStage())
            {
                Click(g, Stage + "2");
                Click(g, Stage + "Challenge/BtnChallenge");
                Assert.Equal("你还未通关简单难度", TipText());
                Click(g, Stage + "1");
                int ore = BagMgr.Instance.GetItemCountByItemID(302);
                Click(g, Stage + "Challenge/BtnChallenge");
                g.Until(() => CoreEntry.InFightScene && CoreEntry.GameStart && MainRole.Instance.mapid == 3101 && Monsters().Count == 1);
                Assert.Single(CoreEntry.gTeamMgr.playerList);
                GameObject banner;
                Assert.True(FrameManager.FM.QueryFrameWithName("NanManRound", out banner));
                for (int wave = 1; wave <= 7; wave++)
                {
                    // Each wave's monster falls once its banner is gone.
                    g.Until(() => CoreEntry.gGameMgr.CurMonsterWaveSeq == wave && Monsters().Count == 1 && !banner.activeSelf);
                    Monsters()[0].OnDamage(Monsters()[0].curHp, 0, false, null);
                }
                g.Until(() => banner.transform.Find("Wave/Label").GetComponent<UILabel>().text == "第7波[7BD339](7/7)");
                g.Until(() => Launcher.Commands.Find(Result + "Desc") != null && BagMgr.Instance.GetItemCountByItemID(302) == ore + 5);
                Assert.Equal("恭喜主公,挑战完成", Label(Result + "Desc"));
                // A second end of the same entry pays nothing.
                NetLogicGame.Instance.sendFinishFuben(3101, 1, 0, new System.Collections.Generic.List<MsgData_cCheckProp>());
                g.Frames(30);
                Assert.Equal(ore + 5, BagMgr.Instance.GetItemCountByItemID(302));
                Click(g, Result + "ButtonReturn");
                g.Until(() => !CoreEntry.InFightScene && MainPanelMgr.Instance.CurPanelName == "NanManMapUI" && Launcher.Commands.Find("UIRoot/NanManMapUI/Grid/0") != null);
                Click(g, "UIRoot/NanManMapUI/Grid/0");
                g.Until(() => Launcher.Commands.Find(Stage + "2") != null && Label(Stage + "Challenge/LeftTimes") == "0");
                Click(g, Stage + "2");
                Click(g, Stage + "Challenge/BtnChallenge");
                Assert.Equal("请明日再来挑战", TipText());
            }
        }
    }
}
