extern alias server;
using System;
using System.IO;
using RENNOTIA;
using UnityEngine;
using Xunit;
using static Game.Tests.MainScreenSession;

namespace Game.Tests
{
    /// <summary>
    /// The role's level: the exp a stage win gives fills the role's ExpChar level on the server, whose level, exp and stamina
    /// come to the client; the fight's result shows the level-up dialog (roleLevelUpDlg), and card levels follow the role's.
    /// </summary>
    [Collection("Engine")]
    public class RoleLevelTests : IDisposable
    {
        /// <summary>The game's page and bag outlive the engine in this process: the next start begins on the login page, with no items.</summary>
        public void Dispose()
        {
            CoreEntry.SetGamePage(CoreEntry.GAME_PAGE.LOGIN);
            BagMgr.Instance.ClearData();
        }

        /// <summary>The game started anew on the same folders and server: the saved account enters its role.</summary>
        private static void LogInAgain()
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
        }

        /// <summary>A role past level 30: at level 50, its rows' top, the top bar's head opens its info with its exp and stamina.</summary>
        [Fact]
        public void ALevel50RolesInfoShowsItsExp()
        {
            using (MainScreenSession.AtLevel(50))
            {
                Click("UIRoot/CommonTopBar/Top/Icon/HeadBG");
                const string info = "UIRoot/GameOptions/SmallBG/Info/";
                Assert.Equal("Lv.50", Label(info + "m_Level"));
                Assert.Equal("0/0", Label(info + "m_ExpLabel"));
                Assert.Equal("100/100", Label(info + "m_Tili"));
            }
        }

        /// <summary>
        /// A role 5 exp short of level 2 wins stage 1-1 (10 exp, 6 stamina): the result's level-up dialog shows 1 to 2 and the stamina
        /// before the level's 10, its OK closes it; the server keeps level 2, the 5 exp over and the stamina for the next login.
        /// The team's card, 5 exp short of its level 2 too, takes the result's card exp (10) up to the role's new level.
        /// </summary>
        [Fact]
        public void AStageWinFillsTheRolesLevelAndTheResultShowsTheLevelUp()
        {
            using (MainScreenSession session = new MainScreenSession())
            {
                server::GameServer.Actor role = session.Server.Role(MainRole.Instance.name);
                role.exp = MainRole.Instance.exp = 95;
                PlayerAttr card = (PlayerAttr)CardMgr.Instance.CurTeam[0];
                role.petExp[card.ServerID] = 95;
                Click("UIRoot/PanelMainUI/Items/RightRoot/RightRoot_icon_chuangguan");
                const string stage = "UIRoot/PanelChooseStage/Scroll/Grid/chapter(Clone)/Stages/stage001001";
                Until(() => Launcher.Commands.Find(stage) != null);
                Frames(5);
                Click(stage);
                Frames(30);
                // GameStart stays set after an earlier fight in this process: cleared, it tells when this one is up.
                CoreEntry.GameStart = false;
                Click("UIRoot/PanelChooseStage/DialogStageDetail/BtnFight");
                Until(() => CoreEntry.GameStart && CoreEntry.InFightScene);
                SkillButtonImpl[] buttons = Array.ConvertAll(UnityEngine.Object.FindObjectsOfType(typeof(SkillButtonImpl)), o => (SkillButtonImpl)o);
                int frame = 0;
                const string dialog = "UI/UIRoot/roleLevelUpDlg/roleLevelUpDlg/";
                Until(() =>
                {
                    if (++frame % 10 == 0) UICamera.Notify(buttons[frame / 10 % buttons.Length].gameObject, "OnClick", null);
                    return Launcher.Commands.Find(dialog + "BtnOk") != null;
                });
                Frames(60);
                Assert.Equal("1", Label(dialog + "Content/LevelPre"));
                Assert.Equal("2", Label(dialog + "Content/LevelNext"));
                Assert.Equal(new[] { 2, 1 }, new[] { role.level, role.passedStages[101][1] });
                Assert.Equal(5, MainRole.Instance.exp);
                Assert.Equal("94", Label(dialog + "Content/TiLiPre"));
                Until(() => card.Level == 2);
                Assert.Equal(5u, card.Exp);
                Click(dialog + "BtnOk");
                Assert.Null(Launcher.Commands.Find(dialog + "BtnOk"));
                // The result goes on to its OK, which leaves the fight for the stage screen.
                FrameManager.FM.QueryFrameWithName("StageResult/PanelResult1", out GameObject result);
                GameObject ok = result.GetComponent<PanelResult1>().btnOk.gameObject;
                Until(() => ok.activeInHierarchy);
                UICamera.Notify(ok, "OnClick", null);
                Until(() => Launcher.Commands.Find(stage) != null && !CoreEntry.InFightScene);
                // The next login brings the level, its exp and the stamina back.
                LogInAgain();
                Until(() => MainRole.Instance.level == 2 && MainRole.Instance.exp == 5 && MainRole.Instance.tili == 104);
            }
        }
    }
}
