extern alias server;
using System.Collections.Generic;
using System.IO;
using RENNOTIA;
using UnityEngine;
using Xunit;
using static Game.Tests.MainScreenSession;

namespace Game.Tests
{
    /// <summary>
    /// The guide of a new role's first main task (Guide rows of level 20000 + the task, which the main task's touch starts) and the
    /// story of stage 1-2's start (a StoryTigger row the fight's start reaches), against the game server's stand-in.
    /// </summary>
    [Collection("Engine")]
    public class GuideTests : System.IDisposable
    {
        private const string Guide = "UIRoot/GuidPanel/", Story = "UI/UIRoot/StoryDlgSmall/StoryDlgSmall/";

        /// <summary>The game's page and its fight outlive the engine in this process: the fight is left, the next start begins on the login page.</summary>
        public void Dispose()
        {
            if (CoreEntry.InFightScene)
            {
                CoreEntry.GameStart = false;
                CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_FuBen_exit, null);
                CoreEntry.leaveFight();
            }
            CoreEntry.SetGamePage(CoreEntry.GAME_PAGE.LOGIN);
        }

        /// <summary>The guided copy of the control and the step's text, once the overlay has put them up (a step shown again redoes both).</summary>
        private static string StepOn(string control)
        {
            Until(() => Launcher.Commands.Find(Guide + "transformRoot/" + control + "(Clone)") != null && Launcher.Commands.Find(Guide + "storyRoot/Text") != null);
            return Label(Guide + "storyRoot/Text");
        }

        /// <summary>From the main task's touch to stage 1-1's fight, one guided control at a time; the stage's steps wait for its end.</summary>
        private static server::GameServer.Actor GuideIntoTheFirstStage(MainScreenSession session)
        {
            Click("UIRoot/PanelMainUI/MainTask");
            Assert.Equal("主公，点击这里出征", StepOn("RightRoot_icon_chuangguan"));
            Assert.Equal("PanelMainUI", MainPanelMgr.Instance.CurPanelName);
            Click(Guide + "transformRoot/RightRoot_icon_chuangguan(Clone)");
            Assert.Equal("攻打第一个据点黄巾之乱", StepOn("stage001001"));
            Assert.Equal("PanelChooseStage", MainPanelMgr.Instance.CurPanelName);
            Click(Guide + "transformRoot/stage001001(Clone)");
            Assert.Equal("点击出战", StepOn("BtnFight"));
            // GameStart stays set after an earlier fight in this process: cleared, it tells when this one is up.
            CoreEntry.GameStart = false;
            Click(Guide + "transformRoot/BtnFight(Clone)");
            Until(() => CoreEntry.GameStart && CoreEntry.InFightScene);
            Assert.Equal(101, MainRole.Instance.mapid);
            server::GameServer.Actor role = session.Server.Role(MainRole.Instance.name);
            Until(() => role.guides.Count > 0);
            Assert.Equal(new[] { 20101 }, role.guides);
            return role;
        }

        [Fact]
        public void ANewRolesMainTaskGuidesItIntoTheFirstStageWhoseWinEndsTheGuide()
        {
            using (MainScreenSession session = new MainScreenSession())
            {
                server::GameServer.Actor role = GuideIntoTheFirstStage(session);
                NetLogicGame.Instance.sendCompleteFubenTarget(101, 0, 1);
                NetLogicGame.Instance.sendFinishFuben(101, 1, 0, new List<MsgData_cCheckProp>());
                Until(() => role.guides.Count == 3);
                Assert.Equal(new[] { 20101, 20102, 20103 }, role.guides);
                Assert.Null(GuidMgr.Instance.CurrState.mStep);
            }
        }

        /// <summary>A lost stage records none of its steps: the guide goes back to the stage's own step.</summary>
        [Fact]
        public void ALostStagePutsTheGuideBackOnTheStage()
        {
            using (MainScreenSession session = new MainScreenSession())
            {
                server::GameServer.Actor role = GuideIntoTheFirstStage(session);
                NetLogicGame.Instance.sendFinishFuben(101, 0, 0, new List<MsgData_cCheckProp>());
                Until(() => GuidMgr.Instance.CurrState.mStep != null);
                Assert.Equal(20102, GuidMgr.Instance.CurrState.mStep.mGData.id);
                Frames(30);
                Assert.Equal(new[] { 20101 }, role.guides);
            }
        }

        /// <summary>A guide left after its first step is picked up at the next login (GuidMgr.EnterGame, from the server's record): the main screen shows it again.</summary>
        [Fact]
        public void AGuideLeftAfterItsFirstStepIsPickedUpAtTheNextLogin()
        {
            using (MainScreenSession session = new MainScreenSession())
            {
                Click("UIRoot/PanelMainUI/MainTask");
                Click(Guide + "transformRoot/RightRoot_icon_chuangguan(Clone)");
                Assert.Equal("攻打第一个据点黄巾之乱", StepOn("stage001001"));

                string resources = Application.dataPath, data = Path.GetDirectoryName(Application.persistentDataPath);
                CoreEntry.SetGamePage(CoreEntry.GAME_PAGE.LOGIN);
                EngineLoop.Quit();
                CoreEntry.netMgr = null;
                if (FrameManager.Inited) FrameManager.FM.DestroyRoot();
                Launcher.Boot.Start(resources, data);
                Launcher.Program.RunFrames(Launcher.Program.StartFrames);
                Click("UIRoot/LoginPanel/SelectArea/Backgroundarea/enterSeRoleBtn");
                Until(() => Launcher.Commands.Find("UIRoot/PanelMainUI/Center/Role1") != null);
                Assert.Equal("主公，点击这里出征", StepOn("RightRoot_icon_chuangguan"));
            }
        }

        /// <summary>
        /// Stage 1-2's story (StoryTigger's FIGHTFRONT row for map 102, Data/StoryDlg's lines) opens as its fight starts and holds the
        /// fight until it is stopped; its after-story holds the result until stopped.
        /// </summary>
        [Fact]
        public void TheSecondStagesStoriesHoldItsFightAndItsResultUntilStopped()
        {
            using (MainScreenSession session = new MainScreenSession())
            {
                session.Server.Role(MainRole.Instance.name).passedStages[101] = new[] { 1, 1 };
                NetLogicGame.Instance.sendGetFubenPassList();
                Until(() => FbPassMgr.Instance.IsPass(101));
                Click("UIRoot/PanelMainUI/Items/RightRoot/RightRoot_icon_chuangguan");
                const string stage = "UIRoot/PanelChooseStage/Scroll/Grid/chapter(Clone)/Stages/stage001002";
                Until(() => Launcher.Commands.Find(stage) != null);
                Frames(5);
                Click(stage);
                Frames(30);
                Click("UIRoot/PanelChooseStage/DialogStageDetail/BtnFight");
                Until(() => Launcher.Commands.Find(Story + "Words") != null);
                Assert.Equal("张宝", Label(Story + "SpeakerName"));
                Assert.Equal("大哥虽败，我张宝还在！", Label(Story + "Words"));
                Assert.Equal(0f, Time.timeScale);
                Frames(150);
                Assert.Equal("大哥虽败，我张宝还在！", Label(Story + "Words"));

                Click(Story + "StopBtn");
                Assert.Null(Launcher.Commands.Find(Story + "Words"));
                Assert.Equal(1f, Time.timeScale);

                // Won (the hero's buttons touched as they come off cooldown), the stage's after-story (its FIGHTAFTER row) comes before the result.
                SkillButtonImpl[] buttons = System.Array.ConvertAll(Object.FindObjectsOfType(typeof(SkillButtonImpl)), o => (SkillButtonImpl)o);
                for (int frame = 1; frame < 20000 && Launcher.Commands.Find(Story + "Words") == null; frame++)
                {
                    if (frame % 10 == 0) UICamera.Notify(buttons[frame / 10 % buttons.Length].gameObject, "OnClick", null);
                    EngineLoop.RunFrame();
                }
                Assert.Equal("大势已去，撤！", Label(Story + "Words"));
                Assert.False(FrameManager.FM.QueryFrameWithName("StageResult/PanelResult1", out GameObject _));
                Click(Story + "StopBtn");
                Until(() => FrameManager.FM.QueryFrameWithName("StageResult/PanelResult1", out GameObject _));
            }
        }
    

        /// <summary>
        /// A new account (the server has no role for it) hears the opening story (GlobalConfigure.LoginStoryID's Login story, on
        /// StoryDlgLoginPanel) before the role screen; its stop button goes on to the role screen.
        /// </summary>
        [Fact]
        public void ANewAccountsOpeningStoryComesBeforeTheRoleScreen()
        {
            string data = Path.Combine(Path.GetTempPath(), "GameTests-" + System.Guid.NewGuid().ToString("N")), resources = data + "-res";
            server::GameServer.Server srv = new server::GameServer.Server(0);
            srv.Start();
            try
            {
                // The game's own settings, its server list pointed at this server.
                string repo = Path.Combine(Launcher.Boot.FindRepoRoot(), "Resources");
                foreach (string file in Directory.GetFiles(repo, "*", SearchOption.AllDirectories))
                {
                    string copy = Path.Combine(resources, Path.GetRelativePath(repo, file));
                    Directory.CreateDirectory(Path.GetDirectoryName(copy));
                    File.Copy(file, copy);
                }
                string list = Path.Combine(resources, "Data", "ServerList.xml");
                File.WriteAllText(list, File.ReadAllText(list).Replace("port=\"17001\"", "port=\"" + srv.Port + "\""));
                EngineLoop.Quit();
                CoreEntry.netMgr = null;
                if (FrameManager.Inited) FrameManager.FM.DestroyRoot();
                Launcher.Boot.Start(resources, data);
                Launcher.Program.RunFrames(Launcher.Program.StartFrames);
                // An account that logged in before in this process is offered again, past the login type (new on this server too).
                if (Launcher.Commands.Find("UIRoot/LoginPanel/LoginType/accountLoginBtn") != null)
                {
                    Click("UIRoot/LoginPanel/LoginType/accountLoginBtn");
                    Run("type UIRoot/LoginPanel/UserInfo/Sprite/user guide7story");
                    Run("type UIRoot/LoginPanel/UserInfo/Sprite/password pw");
                    Click("UIRoot/LoginPanel/UserInfo/loginBtn");
                }
                Until(() => Launcher.Commands.Find("UIRoot/LoginPanel/SelectArea/Backgroundarea/enterSeRoleBtn") != null);
                Click("UIRoot/LoginPanel/SelectArea/Backgroundarea/enterSeRoleBtn");
                const string story = "UIRoot/StoryDlgLoginPanel/";
                Until(() => Launcher.Commands.Find(story + "Words") != null);
                Assert.Equal("东汉末年，黄巾四起，天下大乱。", Label(story + "Words"));
                Assert.Null(Launcher.Commands.Find("UIRoot/RolePanel"));

                Click(story + "StopBtn");
                Until(() => Launcher.Commands.Find("UIRoot/RolePanel/CreateRole") != null);
                Assert.Null(Launcher.Commands.Find(story + "Words"));
            }
            finally
            {
                srv.Stop();
                EngineLoop.Quit();
                Directory.Delete(data, true);
                Directory.Delete(resources, true);
            }
        }
    }

    /// <summary>
    /// The main task's tips: the main screen left idle (MainTaskMonoBehaviour on its view, MainTaskTimeOut's 10 s) with no dialog over
    /// it and no guide step points at the main task (Guide rows of level -2, by step) through MainTaskTipsPanel.
    /// </summary>
    [Collection("Engine")]
    public class MainTaskTipsTests : System.IDisposable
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
