extern alias server;
using System;
using System.Net.Sockets;
using RENNOTIA;
using UnityEngine;
using Xunit;
using Writer = server::GameServer.Writer;

namespace Game.Tests
{
    /// <summary>The main city's other roles, and the screens that only a button or a view argument opens.</summary>
    [Collection("Engine")]
    public class Main11Tests : IClassFixture<MainScreenSession>
    {
        private const string Plate = "UI/UIRoot/MainCity/PanelPlayerNames/PlayerHead/LabelName";
        private readonly MainScreenSession mSession;

        public Main11Tests(MainScreenSession session)
        {
            mSession = session;
            mSession.Home();
        }

        /// <summary>Another player's client: logs in, makes its role and enters the game with it.</summary>
        internal static Socket EnterAnotherRole(int port, string name)
        {
            Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            socket.Connect("127.0.0.1", port);
            int account = Ask(socket, (int)eNetNode.LoginServer, (int)LoginMsgType.LM_LOGIN, new Writer().U16(0).Str(name).Str("pw"), 1);
            int actor = Ask(socket, (int)MsgGroup.MsgGroup_User, (int)MsgUserId.cCreateActor, new Writer().Str(name).U8(0).U8(0).U8(1), 0);
            socket.Send(Writer.Packet(0, 1, new Writer().I32(account).I32(actor)));
            return socket;
        }

        /// <summary>Sends a request and reads the Int32 at offset of its answer's body.</summary>
        private static int Ask(Socket socket, int group, int type, Writer body, int offset)
        {
            socket.Send(Writer.Packet(group, type, body));
            byte[] head = new byte[4];
            for (int got = 0; got < 4;) got += socket.Receive(head, got, 4 - got, SocketFlags.None);
            byte[] answer = new byte[BitConverter.ToUInt16(head, 0) - 4];
            for (int got = 0; got < answer.Length;) got += socket.Receive(answer, got, answer.Length - got, SocketFlags.None);
            return BitConverter.ToInt32(answer, offset);
        }

        /// <summary>
        /// A role that enters the game stands in the main city of the roles there, under its name plate
        /// (the server tells of it, the city's mode loads it); when its client leaves, it is gone.
        /// </summary>
        [Fact]
        public void AnotherRoleAppearsInTheMainCityAndLeavesIt()
        {
            // Roles seen by earlier starts in this process (a static cache) may share the new role's id.
            GameMgr.ActorViewDict.Clear();
            Socket other = EnterAnotherRole(mSession.Server.Port, "城南客");
            MainScreenSession.Until(() => Launcher.Commands.Find(Plate) != null);
            Assert.Equal("[00ff00]城南客  lv.1", MainScreenSession.Label(Plate));
            other.Close();
            MainScreenSession.Until(() => Launcher.Commands.Find(Plate) == null);
        }

        /// <summary>
        /// A slot's take-off button on the team screen calls onBtnDownTeam with the slot's index, written
        /// in the view; the team's last card stays, with the screen's tip.
        /// </summary>
        [Fact]
        public void TheTeamScreensTakeOffButtonKeepsTheLastCard()
        {
            MainScreenSession.Click("UIRoot/PanelMainUI/Items/BottomRightRoot/BottomRightRoot_icon_wujiang");
            MainScreenSession.Click("UIRoot/PanelCardTeam/Center/Drag1/BtnDown");
            Assert.Equal("必须留一个武将!", MainScreenSession.Label("UIRoot/Tips/Content"));
            Assert.NotNull(CardMgr.Instance.TeamDict[1][0]);
        }

        /// <summary>
        /// The team screen's kits button opens the kits screen (JingNangUpgrade's PanelJinNangUp) on its kits'
        /// page; its tab turns to the dragon balls' page.
        /// </summary>
        [Fact]
        public void TheTeamScreensKitsButtonOpensTheKitsScreen()
        {
            MainScreenSession.Click("UIRoot/PanelMainUI/Items/BottomRightRoot/BottomRightRoot_icon_wujiang");
            MainScreenSession.Click("UIRoot/PanelCardTeam/Left/BtnJinNang");
            Assert.Equal("PanelJinNangUp", MainPanelMgr.Instance.CurPanelName);
            Assert.NotNull(Launcher.Commands.Find("UIRoot/PanelJinNangUp/Left"));
            MainScreenSession.Click("UIRoot/PanelJinNangUp/Tabs/DragonBall");
            Assert.NotNull(Launcher.Commands.Find("UIRoot/PanelJinNangUp/Right"));
            Assert.Null(Launcher.Commands.Find("UIRoot/PanelJinNangUp/Left"));
        }
    }
}
