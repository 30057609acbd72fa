extern alias server;
using System.IO;
using RENNOTIA;
using UnityEngine;
using Xunit;
using static Game.Tests.MainScreenSession;

namespace Game.Tests
{
    /// <summary>
    /// The common team adjust (CommonTeamAjustUI) from the stage detail's team button: the main lineup's changes go to the server one
    /// by one (34,26) and come back (34,29); the last card and the locked third slot are refused.
    /// </summary>
    [Collection("Engine")]
    public class TeamAdjustTests : System.IDisposable
    {
        private const string Ui = "UIRoot/CommonTeamAjustUI/SmallBG/";

        /// <summary>The game's page outlives the engine in this process: the next start (StartTests') begins on the login page.</summary>
        public void Dispose()
        {
            CoreEntry.SetGamePage(CoreEntry.GAME_PAGE.LOGIN);
        }

        /// <summary>The game started anew on the same folders and server: the saved account logs in and enters its role.</summary>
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

        private static string Tip { get { return Label("UIRoot/Tips/Content"); } }

        [Fact]
        public void TheStageDetailsTeamButtonAdjustsTheLineupThroughTheServer()
        {
            using (MainScreenSession session = new MainScreenSession())
            {
                server::GameServer.Actor role = session.Server.Role(MainRole.Instance.name);
                role.pets.Add(new server::GameServer.Pet { uid = 2, petid = 102 });
                role.pets.Add(new server::GameServer.Pet { uid = 3, petid = 103 });
                LogInAgain();
                BaseAttr first = CardMgr.Instance.TeamDict[1][0], second = CardMgr.Instance.getCard(102);

                Click("UIRoot/PanelMainUI/Items/RightRoot/RightRoot_icon_chuangguan");
                const string stage = "UIRoot/PanelChooseStage/Scroll/Grid/chapter(Clone)/Stages/stage001001";
                Until(() => Launcher.Commands.Find(stage) != null);
                Frames(5);
                Click(stage);
                Frames(30);
                Click("UIRoot/PanelChooseStage/DialogStageDetail/BtnChangeTeam");
                Until(() => Launcher.Commands.Find(Ui + "All/103") != null);
                Assert.NotNull(Launcher.Commands.Find(Ui + "Team/" + first.ResID));
                Assert.Equal(first.PowerCount.ToString(), Label(Ui + "Power"));

                // The last card of the lineup stays.
                Click(Ui + "Team/" + first.ResID);
                Assert.Equal("主阵容不能为空", Tip);
                Assert.Same(first, CardMgr.Instance.TeamDict[1][0]);

                // A card put in takes the next slot, through the server.
                Click(Ui + "All/102");
                Until(() => CardMgr.Instance.TeamDict[1][1] == second && Launcher.Commands.Find(Ui + "Team/102") != null);
                Assert.Equal((first.PowerCount + second.PowerCount).ToString(), Label(Ui + "Power"));

                // The third slot stays locked until map 9 is passed.
                Click(Ui + "All/103");
                Assert.Equal("冲破重围未通关", Tip);
                Assert.Null(CardMgr.Instance.TeamDict[1][2]);

                // A card taken out: the rest move up.
                Click(Ui + "Team/" + first.ResID);
                Until(() => CardMgr.Instance.TeamDict[1][0] == second && CardMgr.Instance.TeamDict[1][1] == null);
                Assert.Equal(1 << 0, role.pets.Find(p => p.uid == second.ServerID).teamlist);

                Click(Ui + "ButtonOK");
                Assert.Null(Launcher.Commands.Find("UIRoot/CommonTeamAjustUI"));
            }
        }

        /// <summary>
        /// The arena's defence team (SubPanelPK's DefendTeamContainer): a card put in is saved whole (16,1) and shown once the server
        /// answers; its last card stays; closing shows the team on the arena.
        /// </summary>
        [Fact]
        public void TheArenasDefenceTeamIsSavedWholeAndKeepsItsLastCard()
        {
            using (MainScreenSession session = new MainScreenSession())
            {
                MainRole.Instance.level = 10;
                server::GameServer.Actor role = session.Server.Role(MainRole.Instance.name);
                int card = CardMgr.Instance.TeamDict[1][0].ResID;
                MainPanelMgr.Instance.ShowPanel("HuoDong");
                Frames(10);
                Click("UIRoot/HuoDong/Scroll/Grid/HuoDongItem1");
                Until(() => Launcher.Commands.Find("UIRoot/ArenaUI/比武背景/DefendTeamContainer") != null);
                Click("UIRoot/ArenaUI/比武背景/DefendTeamContainer");
                Until(() => Launcher.Commands.Find(Ui + "All/" + card) != null);
                Assert.Null(Launcher.Commands.Find(Ui + "Team/" + card));

                Click(Ui + "All/" + card);
                Until(() => Launcher.Commands.Find(Ui + "Team/" + card) != null);
                Assert.Equal(new[] { card, 0, 0 }, role.savedTeams[(int)TeamType.TEAM_ARENA_DEFENDER]);

                Click(Ui + "Team/" + card);
                Assert.Equal("防守队伍至少要有一个武将", Tip);
                Assert.NotNull(Launcher.Commands.Find(Ui + "Team/" + card));

                Click(Ui + "ButtonOK");
                Assert.NotNull(Launcher.Commands.Find("UIRoot/ArenaUI/比武背景/DefendTeamContainer/GridDefendTeam").transform.GetChild(0));
            }
        }
    }
}
