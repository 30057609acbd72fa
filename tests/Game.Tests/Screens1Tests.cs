extern alias server;
using System;
using System.IO;
using RENNOTIA;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// A new role logged in as the player does it from the Launcher (the login screen, the server
    /// list pointed at the game server's stand-in, the role screen) and standing on the main screen.
    /// </summary>
    public class MainScreenSession : IDisposable
    {
        public readonly server::GameServer.Server Server = new server::GameServer.Server(0);
        private readonly string mResources = Path.Combine(Path.GetTempPath(), "GameTestsRes-" + Guid.NewGuid().ToString("N"));
        private readonly string mData = Path.Combine(Path.GetTempPath(), "GameTests-" + Guid.NewGuid().ToString("N"));

        public MainScreenSession()
        {
            Server.Start();
            string resources = Path.Combine(Launcher.Boot.FindRepoRoot(), "Resources");
            foreach (string file in Directory.GetFiles(resources, "*", SearchOption.AllDirectories))
            {
                string copy = Path.Combine(mResources, Path.GetRelativePath(resources, file));
                Directory.CreateDirectory(Path.GetDirectoryName(copy));
                File.Copy(file, copy);
            }
            string list = Path.Combine(mResources, "Data", "ServerList.xml");
            File.WriteAllText(list, File.ReadAllText(list).Replace("port=\"17001\"", "port=\"" + Server.Port + "\""));

            Launcher.Boot.Start(mResources, mData);
            Launcher.Program.RunFrames(Launcher.Program.StartFrames);
            Click("UIRoot/LoginPanel/LoginType/accountLoginBtn");
            Run("type UIRoot/LoginPanel/UserInfo/Sprite/user zhang");
            Run("type UIRoot/LoginPanel/UserInfo/Sprite/password pw");
            Click("UIRoot/LoginPanel/UserInfo/loginBtn");
            Launcher.Program.RunFrames(30);
            Click("UIRoot/LoginPanel/SelectArea/Backgroundarea/enterSeRoleBtn");
            Until(() => Launcher.Commands.Find("UIRoot/RolePanel/CreateRole/backgroundbottom/randomname") != null);
            Until(() => Launcher.Commands.Find("UIRoot/RolePanel/CreateRole/backgroundbottom/randomname").GetComponent<UIInput>().value.Length > 0);
            Click("UIRoot/RolePanel/CreateRole/backgroundbottom/EnterMainBtn");
            Until(() => Launcher.Commands.Find("UIRoot/PanelMainUI/Center/Role1") != null);
            Frames(30);
        }

        public void Dispose()
        {
            Server.Stop();
            EngineLoop.Quit();
            Directory.Delete(mData, true);
            Directory.Delete(mResources, true);
        }

        public static string Run(string command)
        {
            string result = Launcher.Commands.Run(command);
            Assert.StartsWith("ok", result);
            return result;
        }

        /// <summary>A touch, then the frames of the screens' 0.4 s tweens.</summary>
        public static void Click(string path)
        {
            Run("click " + path);
            Frames(20);
        }

        public static void Frames(int count)
        {
            for (int i = 0; i < count; i++)
            {
                EngineLoop.RunFrame();
            }
        }

        /// <summary>Frames until done, the network's answers coming in meanwhile.</summary>
        public static void Until(Func<bool> done)
        {
            for (int i = 0; i < 1000 && !done(); i++)
            {
                EngineLoop.RunFrame();
                System.Threading.Thread.Sleep(5);
            }
            Assert.True(done());
        }

        public static string Label(string path)
        {
            GameObject go = Launcher.Commands.Find(path);
            Assert.True(go != null, path);
            return go.GetComponent<UILabel>().text;
        }

        /// <summary>Back to the main screen with no dialog over it, as a test begins.</summary>
        public void Home()
        {
            MainPanelMgr.Instance.HideAllDialog();
            MainPanelMgr.Instance.getCurPanelObj().Hide(true);
            MainPanelMgr.Instance.ShowPanel("PanelMainUI");
            Frames(20);
        }
    }

    /// <summary>
    /// The main screen and the card features, each opened from the main screen's button as the
    /// player opens it, its buttons pressed through the Launcher's touches.
    /// </summary>
    [Collection("Engine")]
    public class Screens1Tests : IClassFixture<MainScreenSession>
    {
        private readonly MainScreenSession mSession;

        public Screens1Tests(MainScreenSession session)
        {
            mSession = session;
            mSession.Home();
        }

        [Fact]
        public void TheMainScreenShowsTheRoleAndItsTeam()
        {
            Assert.Equal("PanelMainUI", MainPanelMgr.Instance.CurPanelName);
            Assert.Equal(MainRole.Instance.name + " Lv.1", MainScreenSession.Label("UIRoot/CommonTopBar/Top/RoleName"));
            Assert.Equal("100/100", MainScreenSession.Label("UIRoot/CommonTopBar/Top/TiLi"));
            Assert.Contains(CardMgr.Instance.TeamDict[1][0].CardRecord.name, MainScreenSession.Label("UIRoot/PanelMainUI/Center/Role1/LabelBG/Label"));
            Assert.Null(Launcher.Commands.Find("UIRoot/PanelMainUI/Center/Role2"));
            Assert.NotNull(Launcher.Commands.Find("UIRoot/PanelMainUI/Items/BottomRightRoot/BottomRightRoot_icon_wujiang"));
        }

        /// <summary>
        /// The team screen from the main screen's hero button: the role's card stands in slot 1
        /// and in the list; picked up from the list (a press and an upward drag) and put on slot
        /// 2, it leaves slot 1 and joins slot 2 by the server's answers, and back again.
        /// </summary>
        [Fact]
        public void TheTeamScreenMovesACardBetweenSlotsThroughTheServer()
        {
            MainScreenSession.Click("UIRoot/PanelMainUI/Items/BottomRightRoot/BottomRightRoot_icon_wujiang");
            Assert.Equal("PanelCardTeam", MainPanelMgr.Instance.CurPanelName);
            BaseAttr card = CardMgr.Instance.CardList[0];
            Assert.Contains(card.CardRecord.name, MainScreenSession.Label("UIRoot/PanelCardTeam/Center/Drag1/LabelBG/Label"));
            Assert.Equal(card.CardRecord.name, MainScreenSession.Label("UIRoot/PanelCardTeam/Bottom/Scroll/Cards/CardTeamItem0/Name"));

            MoveTo(card, 2);
            Assert.Null(CardMgr.Instance.TeamDict[1][0]);
            Assert.Contains(card.CardRecord.name, MainScreenSession.Label("UIRoot/PanelCardTeam/Center/Drag2/LabelBG/Label"));
            MoveTo(card, 1);
            Assert.Null(CardMgr.Instance.TeamDict[1][1]);
        }

        private static void MoveTo(BaseAttr card, int slot)
        {
            GameObject item = Launcher.Commands.Find("UIRoot/PanelCardTeam/Bottom/Scroll/Cards/CardTeamItem0");
            UICamera.Notify(item, "OnPress", true);
            UICamera.Notify(item, "OnDrag", new Vector2(0, 10));
            UICamera.Notify(item, "OnPress", false);
            MainScreenSession.Run("click UIRoot/PanelCardTeam/Center/Drag" + slot);
            MainScreenSession.Until(() => CardMgr.Instance.TeamDict[1][slot - 1] == card);
            MainScreenSession.Frames(10);
        }
    }
}
