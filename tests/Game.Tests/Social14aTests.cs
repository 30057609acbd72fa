extern alias server;
using System;
using System.IO;
using System.Threading;
using RENNOTIA;
using UnityEngine;
using Xunit;
using static Game.Tests.MainScreenSession;

namespace Game.Tests
{
    /// <summary>
    /// The treasure activity and the arena's confirm pop-up, started as the Launcher starts the game,
    /// against the game server's stand-in.
    /// </summary>
    [Collection("Engine")]
    public class Social14aTests : IDisposable
    {
        private readonly server::GameServer.Server mServer = new server::GameServer.Server(0);
        private readonly string mData = Path.Combine(Path.GetTempPath(), "GameTests-" + Guid.NewGuid().ToString("N"));

        public Social14aTests()
        {
            // A test before may have left the game's page in the game, its connection and the role's data (a login, a fight):
            // back to the login page with the role's data cleaned up, as the game goes back to it, and a fresh connection.
            CoreEntry.SetGamePage(CoreEntry.GAME_PAGE.LOGIN);
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_CLEANUP_USER_DATA, null);
            EngineLoop.Quit();
            CoreEntry.netMgr = null;
            mServer.Start();
            Launcher.Boot.Start(Path.Combine(Launcher.Boot.FindRepoRoot(), "Resources"), mData);
            Launcher.Program.RunFrames(Launcher.Program.StartFrames);
        }

        public void Dispose()
        {
            CoreEntry.netMgr.disconnect();
            EngineLoop.Quit();
            mServer.Stop();
            CoreEntry.SetGamePage(CoreEntry.GAME_PAGE.LOGIN);
            Directory.Delete(mData, true);
        }

        private static void Until(Func<bool> done)
        {
            DateTime end = DateTime.Now.AddSeconds(20);
            while (!done() && DateTime.Now < end)
            {
                Launcher.Program.RunFrames(1);
                Thread.Sleep(5);
            }
            Assert.True(done());
        }

        private static void Frames(int n)
        {
            for (int i = 0; i < n; i++)
            {
                Launcher.Program.RunFrames(1);
                Thread.Sleep(5);
            }
        }

        /// <summary>Logs a new account in and enters the main city with a role made under that name.</summary>
        private void Enter(string name)
        {
            GameObject loginPanel = Launcher.Commands.Find("UIRoot/LoginPanel");
            if (loginPanel != null)
            {
                UnityEngine.Object.Destroy(loginPanel);
                Frames(1);
            }
            bool askedForRole = false;
            EventMgr.EventFunction onCreate = (ge, p) => askedForRole = true;
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_CREATEACTOR, onCreate);
            MainRole.Instance.name = string.Empty;
            MainRole.Instance.mapid = 0;
            BaowuOperatingActivityMgr.Instance.mBaoWuHDInfo = null;
            NetLogicLogin.Instance.host = "127.0.0.1";
            NetLogicLogin.Instance.port = mServer.Port;
            NetLogicLogin.Instance.username = name;
            NetLogicLogin.Instance.password = NetCommon.GetMd5Hash("secret");
            NetLogicLogin.Instance.connectLogin();
            Until(() => askedForRole);
            NetLogicActor.Instance.sendCreateActor(1, name, 1);
            Until(() => MainRole.Instance.name == name && MainRole.Instance.mapid == 1);
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_CREATEACTOR, onCreate);
            Until(() => MainPanelMgr.Instance.CurPanelName == "PanelMainUI");
            Frames(5);
        }


        private static void Click(string path)
        {
            Assert.StartsWith("ok", Launcher.Commands.Click(path));
        }

        [Fact]
        public void TheTreasureActivityOpensFromTheMainScreenAndADoneDayTaskGivesItsPointsOnce()
        {
            Enter("甘宁");
            int answers = 0;
            EventMgr.EventFunction onTask = (ge, p) => answers++;
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_GET_BAOWU_FINISHTASK, onTask);
            Until(() => BaowuOperatingActivityMgr.Instance.mBaoWuHDInfo != null);
            Click("UIRoot/PanelMainUI/Items/UpRightRoot/UpRightRoot_icon_baowuoperating");
            Frames(5);
            Assert.Equal("BaowuOperatingActivityPanel", MainPanelMgr.Instance.CurPanelName);
            const string tasks = "UIRoot/BaowuOperatingActivityPanel/Tasks/";
            // The first day: logging in is done, chatting is not yet; the treasure is bought towards.
            Assert.Equal("登录游戏\n奖励：20进度", Label(tasks + "0/Desc"));
            Assert.NotNull(Launcher.Commands.Find(tasks + "0/GetAward"));
            Assert.Equal("0/1", Label(tasks + "1/Count"));
            Assert.Null(Launcher.Commands.Find(tasks + "1/GetAward"));
            Assert.Equal("30元宝", Label("UIRoot/BaowuOperatingActivityPanel/BtnBuy/Yuanbao"));

            Click(tasks + "0/GetAward");
            Until(() => answers == 1);
            Frames(2);
            Assert.NotNull(Launcher.Commands.Find(tasks + "0/Finish"));
            Assert.Null(Launcher.Commands.Find(tasks + "0/GetAward"));
            Assert.Equal(0.2f, Launcher.Commands.Find("UIRoot/BaowuOperatingActivityPanel/Slider").GetComponent<UISlider>().value);

            // The server gives a task's points once, and none for a task not done.
            NetLogicGame.Instance.sendGetBaoWuHdFinishTask(1);
            NetLogicGame.Instance.sendGetBaoWuHdFinishTask(2);
            NetLogicGame.Instance.sendGetBaoWuHdInfo();
            BaowuOperatingActivityMgr.Instance.mBaoWuHDInfo = null;
            Until(() => BaowuOperatingActivityMgr.Instance.mBaoWuHDInfo != null);
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_GET_BAOWU_FINISHTASK, onTask);
            Assert.Equal(1, answers);
            Assert.Equal(20, BaowuOperatingActivityMgr.Instance.mBaoWuHDInfo.Infos[0].point);
        }

        [Fact]
        public void TheArenasConfirmShowsTheRobotsTeamFromItsTableAndItsOkSendsTheChallenge()
        {
            Enter("凌统");
            MainRole.Instance.level = 10;
            const string arena = "UIRoot/ArenaUI/比武背景/";
            MainPanelMgr.Instance.ShowPanel("HuoDong");
            Frames(10);
            Click("UIRoot/HuoDong/Scroll/Grid/HuoDongItem1");
            Until(() => Launcher.Commands.Find(arena + "Scroll View Enemy/Grid/3/Name") != null);
            // The second of the four above the role (rank 8) is the robot 匈奴骑士: three cards of level 16, three stars.
            Click(arena + "GameObject/a1");
            const string tips = "UIRoot/ArenaConfirmTips/小黄背景/";
            Until(() => Launcher.Commands.Find(tips + "Grid/ArenaTeamItem[2]") != null);
            Assert.Equal("挑战匈奴骑士?", Label(tips + "LabelText"));
            Assert.Equal("Lv.16", Label(tips + "Grid/ArenaTeamItem/Level"));
            Assert.Equal("4", Launcher.Commands.Find(tips + "Grid/ArenaTeamItem/Quality").GetComponent<UISprite>().spriteName);
            Assert.Equal(3, Launcher.Commands.Find(tips + "Grid/ArenaTeamItem[1]/Stars").GetComponent<UIStart>().CurValue);

            // Its OK button challenges that robot: the server takes one of the day's five.
            Click(tips + "b1");
            // The server takes one of the day's five and enters the arena's fight (map 2; the fight: Audit9Tests).
            Until(() => ArenaMgr.Instance.m_ArenaState.times == 1 && MainRole.Instance.mapid == 2);
            Assert.Equal("匈奴骑士", ArenaMgr.Instance.m_RobotPlayerDesc.name);
        }
    }
}
