extern alias server;
using System;
using System.Net.Sockets;
using RENNOTIA;
using Xunit;
using Writer = server::GameServer.Writer;

namespace Game.Tests
{
    /// <summary>The audit of the stages and modes (issue 13): the modes that no other test went through, each from the main screen's own button.</summary>
    [Collection("Engine")]
    public class Audit13Tests : IClassFixture<MainScreenSession>
    {
        private readonly MainScreenSession mSession;

        public Audit13Tests(MainScreenSession session)
        {
            mSession = session;
            mSession.Home();
        }

        /// <summary>The main screen's contests button, then a contest's row of the PK table.</summary>
        private static void OpenContest(string item)
        {
            MainScreenSession.Click("UIRoot/PanelMainUI/Items/RightRoot/RightRoot_icon_jingji");
            MainScreenSession.Until(() => Launcher.Commands.Find("UIRoot/PKPanel/Scroll/Grid/" + item) != null);
            MainScreenSession.Click("UIRoot/PKPanel/Scroll/Grid/" + item);
        }

        /// <summary>Reads the other client's packets until one of group/type comes; its body.</summary>
        private static byte[] Receive(Socket socket, int group, int type)
        {
            socket.ReceiveTimeout = 10000;
            while (true)
            {
                byte[] head = new byte[4];
                for (int got = 0; got < 4;) got += socket.Receive(head, got, 4 - got, SocketFlags.None);
                byte[] body = new byte[BitConverter.ToUInt16(head, 0) - 4];
                for (int got = 0; got < body.Length;) got += socket.Receive(body, got, body.Length - got, SocketFlags.None);
                if (head[2] == group && head[3] == type) return body;
            }
        }

        /// <summary>
        /// The contests' KOF match (a7) shows the role and its team and signs it up as it shows; the next role
        /// that signs up is paired with it (each side hears its opponent, 142,48); leaving goes back to the contests.
        /// </summary>
        [Fact]
        public void TheKofMatchSignsTheRoleUpAndPairsItWithTheNextRole()
        {
            KofMgr.Instance.targetactorid = 0;
            OpenContest("a7");
            MainScreenSession.Until(() => Launcher.Commands.Find("UIRoot/KofMatching/Myself/PlayerNameLabel") != null);
            Assert.Equal(MainRole.Instance.name, MainScreenSession.Label("UIRoot/KofMatching/Myself/PlayerNameLabel"));
            Assert.NotNull(Launcher.Commands.Find("UIRoot/KofMatching/Myself/Hero0/headIcon"));
            using (Socket other = Main11Tests.EnterAnotherRole(mSession.Server.Port, "拳皇客"))
            {
                other.Send(Writer.Packet(20, 13, new Writer().I32(440)));
                Assert.Equal((int)MainRole.Instance.actorid, BitConverter.ToInt32(Receive(other, 142, 48), 9));
                MainScreenSession.Until(() => KofMgr.Instance.targetactorid != 0);
            }
            MainScreenSession.Click("UIRoot/KofMatching/BtnLeave");
            MainScreenSession.Until(() => MainPanelMgr.Instance.CurPanelName == "PKPanel");
        }

        /// <summary>
        /// The contests' team fight (a14) opens the beast hall, which asks to leave any fight as it shows; the
        /// role, in the main city, stays on it (the server sends no city to enter again), and its challenge opens the match.
        /// </summary>
        [Fact]
        public void TheBeastHallStaysOpenInTheCityAndItsChallengeOpensTheMatch()
        {
            OpenContest("a14");
            MainScreenSession.Until(() => Launcher.Commands.Find("UIRoot/TeamBossPanel/BtnTiaoZhan") != null);
            Launcher.Program.RunFramesPaced(60);
            Assert.Equal("TeamBossPanel", MainPanelMgr.Instance.CurPanelName);
            MainScreenSession.Click("UIRoot/TeamBossPanel/BtnTiaoZhan");
            MainScreenSession.Until(() => Launcher.Commands.Find("UIRoot/TeamBossMatching/TeamBossPlayerInfo_0/PlayerNameLabel") != null);
            Assert.Equal(MainRole.Instance.name, MainScreenSession.Label("UIRoot/TeamBossMatching/TeamBossPlayerInfo_0/PlayerNameLabel"));
        }
    }
}
