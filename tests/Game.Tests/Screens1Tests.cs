extern alias server;
using System;
using System.IO;
using RENNOTIA;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The main screen and the card features, as the player reaches them: a role logs in to the
    /// game server's stand-in through the game's own net classes, the main screen opens as a
    /// loaded scene opens its screens, and the Launcher's touches press the buttons.
    /// </summary>
    [Collection("Engine")]
    public class Screens1Tests : IDisposable
    {
        private readonly server::GameServer.Server mServer = new server::GameServer.Server(0);
        private readonly string mData = Path.Combine(Path.GetTempPath(), "GameTests-" + Guid.NewGuid().ToString("N"));

        public Screens1Tests()
        {
            mServer.Start();
            Launcher.Boot.Start(Path.Combine(Launcher.Boot.FindRepoRoot(), "Resources"), mData);
            Launcher.Program.RunFrames(Launcher.Program.StartFrames);
            MainPanelMgr.Instance.Release();
            NetLogicLogin.Instance.host = "127.0.0.1";
            NetLogicLogin.Instance.port = mServer.Port;
            NetLogicLogin.Instance.username = "tester";
            NetLogicLogin.Instance.password = NetCommon.GetMd5Hash("secret");
            NetLogicLogin.Instance.connectLogin();
            Until(() => NetLogicActor.Instance.m_actorRandomName.Length > 0);
            NetLogicActor.Instance.sendCreateActor(1, "张飞", 1);
            Until(() => CardMgr.Instance.TeamDict[1][0] != null);
            CoreEntry.InitUI();
            Launcher.Program.RunFrames(60);
        }

        public void Dispose()
        {
            mServer.Stop();
            EngineLoop.Quit();
            Directory.Delete(mData, true);
        }

        private static void Until(Func<bool> done)
        {
            for (int i = 0; i < 400 && !done(); i++)
            {
                Launcher.Program.RunFrames(1);
                System.Threading.Thread.Sleep(5);
            }
            Assert.True(done());
        }

        private static string Label(string path)
        {
            return Launcher.Commands.Find(path).GetComponent<UILabel>().text;
        }

        [Fact]
        public void TheMainScreenShowsTheRoleAndItsTeam()
        {
            Assert.Equal("PanelMainUI", MainPanelMgr.Instance.CurPanelName);
            Assert.Equal("张飞 Lv.1", Label("UIRoot/CommonTopBar/Top/RoleName"));
            Assert.Equal("100/100", Label("UIRoot/CommonTopBar/Top/TiLi"));
            Assert.Contains("武将二", Label("UIRoot/PanelMainUI/Center/Role1/LabelBG/Label"));
            Assert.Null(Launcher.Commands.Find("UIRoot/PanelMainUI/Center/Role2"));
            Assert.NotNull(Launcher.Commands.Find("UIRoot/PanelMainUI/Items/BottomRightRoot/BottomRightRoot_icon_wujiang"));
        }
    }
}
