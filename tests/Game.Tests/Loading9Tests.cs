using System.IO;
using RENNOTIA;
using UnityEngine;
using Xunit;
using static Game.Tests.MainScreenSession;

namespace Game.Tests
{
    /// <summary>The entry's loading screen (MainSceneLoadUI).</summary>
    [Collection("Engine")]
    public class Loading9Tests
    {
        /// <summary>
        /// A new start on the data folder that remembers the account opens on the server choice; its enter puts up the
        /// loading screen with a LoadingTipsDecs tip as the role logs in, and the screen goes once the main city is in.
        /// It stands from the login's answer to the stages' pass list's (whose enter-scene loads the city and releases
        /// the screens): a frame or two, so every frame is looked at.
        /// </summary>
        [Fact]
        public void EnteringFromTheServerChoiceShowsTheLoadingScreenWithItsTip()
        {
            using (new MainScreenSession())
            {
                string resources = Application.dataPath, data = Path.GetDirectoryName(Application.persistentDataPath);
                CoreEntry.SetGamePage(CoreEntry.GAME_PAGE.LOGIN);
                EngineLoop.Quit();
                CoreEntry.netMgr = null;
                if (FrameManager.Inited) FrameManager.FM.DestroyRoot();
                Launcher.Boot.Start(resources, data);
                Launcher.Program.RunFrames(Launcher.Program.StartFrames);
                Run("click UIRoot/LoginPanel/SelectArea/Backgroundarea/enterSeRoleBtn");
                const string tip = "UIRoot/MainSceneLoadingUI/LoadingWindow/LoadingFrame/Label";
                string seen = null;
                Until(() => (seen ??= Launcher.Commands.Find(tip)?.GetComponent<UILabel>().text) != null
                    && Launcher.Commands.Find("UIRoot/PanelMainUI/Center/Role1") != null);
                Assert.Equal("每天登录都有奖励可以领取", seen);
                Until(() => Launcher.Commands.Find("UIRoot/MainSceneLoadingUI") == null);
            }
        }
    }
}
