extern alias server;
using System;
using System.Net.Sockets;
using RENNOTIA;
using UnityEngine;
using Xunit;
using Writer = server::GameServer.Writer;

namespace Game.Tests
{
    /// <summary>The real-time fight's moves and casts (issue 13): what the role's hero does reaches the other side, and the other's move moves its avatar.</summary>
    [Collection("Engine")]
    public class Moves9Tests : IClassFixture<MainScreenSession>
    {
        private readonly MainScreenSession mSession;

        public Moves9Tests(MainScreenSession session)
        {
            mSession = session;
            mSession.Home();
        }

        /// <summary>
        /// A KOF pair (the contests' a7): the role's hero run by the joystick's move (GE_PLAYER_MOVE_BEGIN, sent as cMove 1,1)
        /// and casting on auto (AttackStateEnter, 5,2): the other client hears both under the role's handle. The other's move (1,1)
        /// walks its avatar here to the move's destination.
        /// </summary>
        [Fact]
        public void TheKofHerosRunAndCastReachTheOtherAndTheOthersMoveWalksItsAvatar()
        {
            KofMgr.Instance.targetactorid = 0;
            MainScreenSession.Click("UIRoot/PanelMainUI/Items/RightRoot/RightRoot_icon_jingji");
            MainScreenSession.Click("UIRoot/PKPanel/Scroll/Grid/a7");
            MainScreenSession.Until(() => Launcher.Commands.Find("UIRoot/KofMatching/Myself/PlayerNameLabel") != null);
            using (Socket other = Main11Tests.EnterAnotherRole(mSession.Server.Port, "走位宿敌"))
            {
                other.Send(Writer.Packet(34, 25, new Writer().U16(101)));
                other.Send(Writer.Packet(20, 13, new Writer().I32(440)));
                Realtime9Tests.Receive(other, 142, 48);
                other.Send(Writer.Packet(142, 62, null));
                Realtime9Tests.Receive(other, 142, 65);
                Realtime9Tests.Paced(() => KofMgr.Instance.IsKofStart() && Launcher.Commands.Find("UI/UIRoot/PanelFightUI/PanelFightUI/Container AutoBtn/AutoBtn") != null);
                Assert.True(CoreEntry.gTeamMgr.MainPlayer.GetComponent<PlayerMove>().MoveDir(Vector3.right));
                byte[] move = Realtime9Tests.Receive(other, 1, 1);
                Assert.Equal((long)MainRole.Instance.handle, BitConverter.ToInt64(move, 0));
                Assert.True(BitConverter.ToSingle(move, 20) > BitConverter.ToSingle(move, 8));
                Transform avatar = CoreEntry.gGameMgr.GetActorObjectByHandle((ulong)KofMgr.Instance.targetactorid).transform;
                Vector3 from = avatar.position;
                other.Send(Writer.Packet(1, 1, new Writer().U16(440).F32(from.x).F32(from.z).F32(0).F32(from.x + 3).F32(from.z).U8(1).I32(0).I32(0)));
                Realtime9Tests.Paced(() => Mathf.Abs(avatar.position.x - (from.x + 3)) < 0.1f);
                MainScreenSession.Run("click UI/UIRoot/PanelFightUI/PanelFightUI/Container AutoBtn/AutoBtn");
                byte[] cast;
                do cast = Realtime9Tests.Receive(other, 5, 10);
                while (BitConverter.ToInt32(cast, 17) == -10000);
                Assert.Equal((long)MainRole.Instance.handle, BitConverter.ToInt64(cast, 0));
            }
            Realtime9Tests.Paced(() => Launcher.Commands.Find("UI/UIRoot/StageResult/PanelResultHuodong") != null);
            MainScreenSession.Run("click UI/UIRoot/StageResult/PanelResultHuodong/BtnOk");
            Realtime9Tests.Paced(() => !CoreEntry.InFightScene && MainPanelMgr.Instance.CurPanelName == "SoloMatchUI");
        }
    }
}
