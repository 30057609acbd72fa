extern alias server;
using System;
using System.IO;
using RENNOTIA;
using UnityEngine;
using Xunit;
using static Game.Tests.MainScreenSession;

namespace Game.Tests
{
    /// <summary>A stage fought again: after its result the stage's detail opens again, and a fight's end goes to the server once, also after a relogin.</summary>
    [Collection("Engine")]
    public class StageReplayTests : IDisposable
    {
        private const string Stage = "UIRoot/PanelChooseStage/Scroll/Grid/chapter(Clone)/Stages/stage001001";
        private int mFinishes;
        private readonly Action<object> mLog = LogMgr.UnityLog;

        /// <summary>A fight an earlier test left outlives its engine in this process: it is left before and after these tests.</summary>
        private static void LeaveFight()
        {
            if (!CoreEntry.InFightScene) return;
            CoreEntry.GameStart = false;
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_FuBen_exit, null);
            CoreEntry.leaveFight();
        }

        public StageReplayTests()
        {
            LeaveFight();
            LogMgr.UnityLog = message =>
            {
                if (message != null && message.ToString().StartsWith("sendFinishFuben")) mFinishes++;
                mLog(message);
            };
        }

        public void Dispose()
        {
            LogMgr.UnityLog = mLog;
            LeaveFight();
            CoreEntry.SetGamePage(CoreEntry.GAME_PAGE.LOGIN);
            BagMgr.Instance.ClearData();
        }

        /// <summary>From the stage screen: stage 1-1's detail, its fight won with the skill buttons, the result's OK back to the stage screen.</summary>
        private void WinStage(string stage = Stage)
        {
            Until(() => Launcher.Commands.Find(stage) != null);
            Frames(5);
            Click(stage);
            Frames(30);
            Click("UIRoot/PanelChooseStage/DialogStageDetail/BtnFight");
            // GameStart stays set after an earlier won fight in this process: the skill buttons tell that this one is up.
            Until(() => CoreEntry.GameStart && CoreEntry.InFightScene && UnityEngine.Object.FindObjectsOfType(typeof(SkillButtonImpl)).Length > 0);
            mFinishes = 0;
            SkillButtonImpl[] buttons = Array.ConvertAll(UnityEngine.Object.FindObjectsOfType(typeof(SkillButtonImpl)), o => (SkillButtonImpl)o);
            int frame = 0;
            GameObject result = null;
            Until(() =>
            {
                if (++frame % 10 == 0) UICamera.Notify(buttons[frame / 10 % buttons.Length].gameObject, "OnClick", null);
                return FrameManager.FM.QueryFrameWithName("StageResult/PanelResult1", out result) && result.activeInHierarchy;
            });
            GameObject ok = result.GetComponent<PanelResult1>().btnOk.gameObject;
            Until(() => ok.activeInHierarchy);
            Assert.Equal(1, mFinishes);
            UICamera.Notify(ok, "OnClick", null);
            Until(() => Launcher.Commands.Find(Stage) != null && !CoreEntry.InFightScene);
        }

        /// <summary>
        /// Stage 1-2 passed, stage 1-1 won: the stage screen the fight's return left marks 1-3 (map 9, the next section) as the next
        /// stage; 1-1 touched again is refused with a tip until chapter 1's last stage 1-3 is passed; 1-3 is won (its result opens: the
        /// next chapter's row is there), then stage 1-1's detail opens again and it is won again.
        /// </summary>
        [Fact]
        public void AStageWonIsFoughtAgainOnceChapterOnesLastStageIsWon()
        {
            using (MainScreenSession session = new MainScreenSession())
            {
                server::GameServer.Actor role = session.Server.Role(MainRole.Instance.name);
                role.passedStages[102] = new[] { 1, 1 };
                NetLogicGame.Instance.sendGetFubenPassList();
                Until(() => FbPassMgr.Instance.IsPass(102));
                Click("UIRoot/PanelMainUI/Items/RightRoot/RightRoot_icon_chuangguan");
                WinStage();
                Until(() => Launcher.Commands.Find("UIRoot/PanelChooseStage/Scroll/Grid/chapter(Clone)/Stages/stage001003/LightPoint") != null);
                Frames(30);
                Click(Stage);
                Assert.Equal("完成第一章后，才可攻打前面回合", Label("UIRoot/Tips/Content"));
                Assert.Null(Launcher.Commands.Find("UIRoot/PanelChooseStage/DialogStageDetail/BtnFight"));
                WinStage("UIRoot/PanelChooseStage/Scroll/Grid/chapter(Clone)/Stages/stage001003");
                Assert.True(LockRoleMgr.LockRoleFubenPass());
                WinStage();
                Assert.Equal(2, role.passedStages[101][1]);
            }
        }

        /// <summary>The game started again in the same process (a relogin): the stage's end goes to the server once, not once for every start.</summary>
        [Fact]
        public void AFightEndIsSentOnceAfterARelogin()
        {
            using (MainScreenSession session = new MainScreenSession())
            {
                string resources = Application.dataPath, data = Path.GetDirectoryName(Application.persistentDataPath);
                CoreEntry.SetGamePage(CoreEntry.GAME_PAGE.LOGIN);
                EngineLoop.Quit();
                CoreEntry.netMgr = null;
                if (FrameManager.Inited) FrameManager.FM.DestroyRoot();
                Launcher.Boot.Start(resources, data);
                Launcher.Program.RunFrames(Launcher.Program.StartFrames);
                Click("UIRoot/LoginPanel/SelectArea/Backgroundarea/enterSeRoleBtn");
                Until(() => Launcher.Commands.Find("UIRoot/PanelMainUI/Center/Role1") != null);
                Frames(30);
                Click("UIRoot/PanelMainUI/Items/RightRoot/RightRoot_icon_chuangguan");
                WinStage();
            }
        }
    }
}
