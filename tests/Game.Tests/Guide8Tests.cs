using RENNOTIA;
using Xunit;
using static Game.Tests.MainScreenSession;

namespace Game.Tests
{
    /// <summary>
    /// The main task's tips: the main screen left idle (MainTaskMonoBehaviour on its view, MainTaskTimeOut's 10 s) with no dialog over
    /// it and no guide step points at the main task (Guide rows of level -2, by step) through MainTaskTipsPanel.
    /// </summary>
    [Collection("Engine")]
    public class Guide8Tests : System.IDisposable
    {
        private const string Tips = "UIRoot/MainTaskTipsPanel/";

        /// <summary>The game's page outlives the engine in this process: the next start begins on the login page.</summary>
        public void Dispose()
        {
            CoreEntry.SetGamePage(CoreEntry.GAME_PAGE.LOGIN);
        }

        /// <summary>The frames of an idle spell (10 s at the engine's 30 a second), then whether a tip is up.</summary>
        private static bool TipAfterIdle()
        {
            Frames(330);
            UnityEngine.GameObject clone = Launcher.Commands.Find(Tips + "transformRoot/MainTask(Clone)");
            return clone != null && clone.activeInHierarchy;
        }

        /// <summary>The activities' openings announced (each once a process; an announcement is a dialog too) and an open one closed.</summary>
        private static void ActivityNoticesSeen()
        {
            CoreEntry.MoShenAlreadyCheck = CoreEntry.XianMoAlreadyCheck = CoreEntry.WuDaoAlreadyCheck = CoreEntry.ShenShouAlreadyCheck = true;
            UnityEngine.GameObject notice = Launcher.Commands.Find("UIRoot/ActivityOpenTips/SmallBG/ButtonReturn");
            if (notice != null && notice.activeInHierarchy)
            {
                Click("UIRoot/ActivityOpenTips/SmallBG/ButtonReturn");
            }
        }

        [Fact]
        public void TheIdleMainScreenPointsAtTheMainTaskWhoseTouchStartsItsGuide()
        {
            using (MainScreenSession session = new MainScreenSession())
            {
                ActivityNoticesSeen();
                Assert.True(TipAfterIdle());
                Assert.Equal("主公，点击这里完成主线任务", Label(Tips + "storyRoot/Text"));

                Click(Tips + "transformRoot/MainTask(Clone)");
                Assert.Null(Launcher.Commands.Find(Tips + "transformRoot/MainTask(Clone)"));
                Until(() => Launcher.Commands.Find("UIRoot/GuidPanel/transformRoot/RightRoot_icon_chuangguan(Clone)") != null);
                Assert.Equal(20101, GuidMgr.Instance.CurrState.mStep.mGData.id);
                // A guide step under way holds the tips.
                Assert.False(TipAfterIdle());
            }
        }

        /// <summary>A dialog over the main screen holds the tip until it closes; a tip waved away comes back as the next step's.</summary>
        [Fact]
        public void ADialogHoldsTheTipAndAWavedTipComesBackAsTheNextStep()
        {
            using (MainScreenSession session = new MainScreenSession())
            {
                ActivityNoticesSeen();
                Click("UIRoot/PanelMainUI/Items/UpRightRoot/UpRightRoot_icon_yueqian");
                Assert.False(TipAfterIdle());
                Click("UIRoot/MonthSignInPanel/SmallBG/CloseBtn");
                Assert.True(TipAfterIdle());
                Click(Tips + "Background");
                Assert.Null(Launcher.Commands.Find(Tips + "storyRoot/Text"));
                Assert.True(TipAfterIdle());
                Assert.Equal("主公，主线任务在这里", Label(Tips + "storyRoot/Text"));
            }
        }
    }
}
