extern alias server;
using RENNOTIA;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("Engine")]
    public class LoginTests
    {
        /// <summary>
        /// The login as the game runs it, from NetLogicLogin.connectLogin to the main city's
        /// scene, against the game server's stand-in: account login, server choice, the empty
        /// role list, a role created under a chosen name, the role list again, entering the game,
        /// the main actor and the scene.
        /// </summary>
        [Fact]
        public void LoginCreatesARoleAndEntersTheMainCity()
        {
            server::GameServer.Server srv = new server::GameServer.Server(0);
            srv.Start();
            NetMgr net = new GameObject("net").AddComponent<NetMgr>();
            CoreEntry.netMgr = net;
            net.registerMsgTypes();
            bool askedForRole = false;
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_CREATEACTOR, (ge, p) => askedForRole = true);

            NetLogicLogin.Instance.host = "127.0.0.1";
            NetLogicLogin.Instance.port = srv.Port;
            NetLogicLogin.Instance.username = "tester";
            NetLogicLogin.Instance.password = NetCommon.GetMd5Hash("secret");
            NetLogicLogin.Instance.connectLogin();
            NetTests.Pump(net, () => askedForRole && NetLogicActor.Instance.m_actorRandomName.Length > 0);

            NetLogicActor.Instance.sendCreateActor(1, "赵云", 1);
            NetTests.Pump(net, () => MainRole.Instance.name == "赵云" && MainRole.Instance.mapid == 1);
            Assert.Equal(net.getActorId(), MainRole.Instance.actorid);
            Assert.Equal(1, MainRole.Instance.sex);
            srv.Stop();
            EngineLoop.Quit();
        }

        /// <summary>
        /// Once the role list has come, the login screen takes the role screen's scene, and still
        /// hears there that the game was entered: it loads the main city's scene, whose first
        /// screen is the main screen.
        /// </summary>
        [Fact]
        public void TheRoleScreenGivesWayToTheMainScreenWhenTheGameIsEntered()
        {
            string data = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "GameTests-" + System.Guid.NewGuid().ToString("N"));
            try
            {
                CoreEntry.SetGamePage(CoreEntry.GAME_PAGE.LOGIN);
                Launcher.Boot.Start(System.IO.Path.Combine(Launcher.Boot.FindRepoRoot(), "Resources"), data);
                Launcher.Program.RunFrames(Launcher.Program.StartFrames);
                CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_CONNECTINFO, new EventParameter(HostServerType.WORLD));
                CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_STORY_Guide_LoginSelectRole_finish, null);
                Launcher.Program.RunFrames(2);
                Assert.Equal("RoleUI", Application.loadedLevelName);
                Assert.Equal("RolePanel", MainPanelMgr.Instance.CurPanelName);

                CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_LOGINGAME, null);
                Launcher.Program.RunFrames(2);
                Assert.Equal("MainUI", Application.loadedLevelName);
                Assert.Equal("PanelMainUI", MainPanelMgr.Instance.CurPanelName);
            }
            finally
            {
                EngineLoop.Quit();
                System.IO.Directory.Delete(data, true);
            }
        }

        /// <summary>
        /// The login screen drops the last role's bag: a role entered next in the same process holds only what its
        /// own server sent (an earlier role's item stayed in the bag and hid the new role's item of its place).
        /// </summary>
        [Fact]
        public void TheNextRoleEnteredHoldsOnlyTheBagItsServerSent()
        {
            using (new MainScreenSession())
            {
                BagMgr.Instance.AddItem(new ItemDataInfo { ItemID = 2002, Count = 1, Index = 999 });
            }
            using (new MainScreenSession())
            {
                Assert.Equal(0, BagMgr.Instance.GetItemCountByItemID(2002));
            }
        }

        /// <summary>
        /// The role screen, from the start as the Launcher runs it, refuses an empty name as its
        /// code does: the illegal-name tip shows and the create button stays on (no request);
        /// the second hero's touch shows that hero's skills.
        /// </summary>
        [Fact]
        public void TheRoleScreenRefusesAnEmptyNameAndShowsTheChosenHerosSkills()
        {
            string data = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "GameTests-" + System.Guid.NewGuid().ToString("N"));
            try
            {
                Launcher.Boot.Start(System.IO.Path.Combine(Launcher.Boot.FindRepoRoot(), "Resources"), data);
                Launcher.Program.RunFrames(Launcher.Program.StartFrames);
                // The role screen in its scene (the heroes' stage), as the login opens it.
                CoreEntry.gResLoader.LoadLevel("RoleUI", 8);
                MainPanelMgr.gotoPanel("RolePanel");
                Launcher.Program.RunFrames(Launcher.Program.StartFrames);
                const string bottom = "UIRoot/RolePanel/CreateRole/backgroundbottom/";
                Assert.StartsWith("ok", Launcher.Commands.Run("type " + bottom + "randomname"));
                Assert.StartsWith("ok", Launcher.Commands.Run("click " + bottom + "EnterMainBtn"));

                Assert.Equal("输入非法字符", Launcher.Commands.Find("UIRoot/Tips/Content").GetComponent<UILabel>().text);
                Assert.True(Launcher.Commands.Find(bottom + "EnterMainBtn").GetComponent<BoxCollider>().enabled);

                // The second hero shows its own three skills (its CreatureDesc's).
                const string skills = "UIRoot/RolePanel/CreateRole/skills/";
                Assert.StartsWith("ok", Launcher.Commands.Run("click UIRoot/RolePanel/CreateRole/heroes/2bg"));
                MainScreenSession.Until(() => MainScreenSession.Label(skills + "skill3/name") == "技能七");
                Assert.Equal("技能四", MainScreenSession.Label(skills + "skill2/name"));
            }
            finally
            {
                EngineLoop.Quit();
                System.IO.Directory.Delete(data, true);
                // The chosen hero outlives the engine in this process: the next roles are made with the first.
                RoleSelectCardMgr.Instance.m_SelectFirstPetId = 1;
            }
        }
    }
}
