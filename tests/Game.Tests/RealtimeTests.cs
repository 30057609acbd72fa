extern alias server;
using System;
using System.Net.Sockets;
using RENNOTIA;
using UnityEngine;
using Xunit;
using Writer = server::GameServer.Writer;

namespace Game.Tests
{
    /// <summary>The real-time fights: the KOF's fight against another role's client, which the server relays.</summary>
    [Collection("Engine")]
    public class KofFightTests : IClassFixture<MainScreenSession>
    {
        private readonly MainScreenSession mSession;

        public KofFightTests(MainScreenSession session)
        {
            mSession = session;
            mSession.Home();
        }

        /// <summary>Frames at the engine's pace (the countdown's and the result's waits are in game time) until done holds, thirty seconds at most.</summary>
        internal static void Paced(Func<bool> done)
        {
            for (int i = 0; i < 900 && !done(); i++) Launcher.Program.RunFramesPaced(1);
            Assert.True(done());
        }

        /// <summary>Reads the other client's packets until one of group/type comes, the game running meanwhile; its body.</summary>
        internal static byte[] Receive(Socket socket, int group, int type)
        {
            byte[] head = new byte[4];
            while (true)
            {
                Paced(() => socket.Available >= 4);
                for (int got = 0; got < 4;) got += socket.Receive(head, got, 4 - got, SocketFlags.None);
                byte[] body = new byte[BitConverter.ToUInt16(head, 0) - 4];
                for (int got = 0; got < body.Length;) got += socket.Receive(body, got, body.Length - got, SocketFlags.None);
                if (head[2] == group && head[3] == type) return body;
            }
        }

        /// <summary>
        /// The KOF match (the contests' a7) paired with another role that signs up: both enter the map 440, each sees the
        /// other's name and loads its card; the fight starts once both have loaded (142,62). The role's hits on auto reach
        /// the other client (5,10); the other's blow that fells the role's only card ends it at the server (142,58): lost,
        /// PanelResultHuodong, whose OK leaves the fight.
        /// </summary>
        [Fact]
        public void TheKofFightIsRelayedToTheOtherRoleAndEndsWhenATeamFalls()
        {
            KofMgr.Instance.targetactorid = 0;
            MainScreenSession.Click("UIRoot/PanelMainUI/Items/RightRoot/RightRoot_icon_jingji");
            MainScreenSession.Click("UIRoot/PKPanel/Scroll/Grid/a7");
            MainScreenSession.Until(() => Launcher.Commands.Find("UIRoot/KofMatching/Myself/PlayerNameLabel") != null);
            using (Socket other = CityRolesAndTeamButtonsTests.EnterAnotherRole(mSession.Server.Port, "拳皇宿敌"))
            {
                other.Send(Writer.Packet(34, 25, new Writer().U16(101)));
                other.Send(Writer.Packet(20, 13, new Writer().I32(440)));
                Assert.Equal((int)MainRole.Instance.actorid, BitConverter.ToInt32(Receive(other, 142, 48), 9));
                Assert.Equal(440, BitConverter.ToUInt16(Receive(other, 0, 13), 0));
                Assert.Equal((int)MainRole.Instance.actorid, BitConverter.ToInt32(Receive(other, 0, 4), 8));
                Paced(() => Launcher.Commands.Find("UIRoot/KofMatching/Enemy/PlayerNameLabel") != null);
                Assert.Equal("拳皇宿敌", MainScreenSession.Label("UIRoot/KofMatching/Enemy/PlayerNameLabel"));
                other.Send(Writer.Packet(142, 62, null));
                Receive(other, 142, 65);
                Paced(() => KofMgr.Instance.IsKofStart() && Launcher.Commands.Find("UI/UIRoot/PanelFightUI/PanelFightUI/Container AutoBtn/AutoBtn") != null);
                MainScreenSession.Run("click UI/UIRoot/PanelFightUI/PanelFightUI/Container AutoBtn/AutoBtn");
                Assert.Equal((long)MainRole.Instance.handle, BitConverter.ToInt64(Receive(other, 5, 10), 8));
                BaseAttr card = Array.Find(CardMgr.Instance.CurTeam, c => c != null);
                Writer blow = new Writer().U64((ulong)KofMgr.Instance.targetactorid).U8(1).I32(-10000).I32(0).I32(0).I32(0).U8(1);
                other.Send(Writer.Packet(5, 2, blow.U64(MainRole.Instance.handle).U8(card.ServerID).I32(0).I32(9999).U8(0).I32(card.ResID)));
                Assert.Equal(1, Receive(other, 142, 58)[0]);
                Paced(() => Launcher.Commands.Find("UI/UIRoot/StageResult/PanelResultHuodong") != null);
            }
            MainScreenSession.Run("click UI/UIRoot/StageResult/PanelResultHuodong/BtnOk");
            Paced(() => !CoreEntry.InFightScene && MainPanelMgr.Instance.CurPanelName == "SoloMatchUI");
        }

        /// <summary>
        /// A KOF fight in which no team falls ends at its time (GlobalConfigure PVP_time, shortened here): the other role dealt
        /// more damage and has won, a time's end (kind 1): the damage screen says 时间终了 before the result.
        /// </summary>
        [Fact]
        public void TheKofFightEndsAtItsTimeWonByTheMoreDamage()
        {
            KofMgr.Instance.targetactorid = 0;
            mSession.Server.RealtimeSeconds = 5;
            MainScreenSession.Click("UIRoot/PanelMainUI/Items/RightRoot/RightRoot_icon_jingji");
            MainScreenSession.Click("UIRoot/PKPanel/Scroll/Grid/a7");
            using (Socket other = CityRolesAndTeamButtonsTests.EnterAnotherRole(mSession.Server.Port, "拳皇计时"))
            {
                other.Send(Writer.Packet(34, 25, new Writer().U16(101)));
                other.Send(Writer.Packet(20, 13, new Writer().I32(440)));
                Receive(other, 142, 48);
                other.Send(Writer.Packet(142, 62, null));
                Receive(other, 142, 65);
                Paced(() => KofMgr.Instance.IsKofStart());
                BaseAttr card = Array.Find(CardMgr.Instance.CurTeam, c => c != null);
                Writer hit = new Writer().U64((ulong)KofMgr.Instance.targetactorid).U8(1).I32(-10000).I32(0).I32(0).I32(0).U8(1);
                other.Send(Writer.Packet(5, 2, hit.U64(MainRole.Instance.handle).U8(card.ServerID).I32(50).I32(9000).U8(0).I32(card.ResID)));
                byte[] end = Receive(other, 142, 58);
                Assert.Equal(1, end[0]);
                Assert.Equal(1, BitConverter.ToInt32(end, end.Length - 4));
                Paced(() => Launcher.Commands.Find("UI/UIRoot/Battlefield/GongChengKillFinish/KillHeros") != null);
                Assert.Equal("时间终了", MainScreenSession.Label("UI/UIRoot/Battlefield/GongChengKillFinish/KillHeros"));
                Paced(() => Launcher.Commands.Find("UI/UIRoot/StageResult/PanelResultHuodong") != null);
            }
            mSession.Server.RealtimeSeconds = 90;
            MainScreenSession.Run("click UI/UIRoot/StageResult/PanelResultHuodong/BtnOk");
            Paced(() => !CoreEntry.InFightScene && MainPanelMgr.Instance.CurPanelName == "SoloMatchUI");
        }

        /// <summary>
        /// The duel's challenge (the contests' a4, SoloMatchUI) signs up on the KOF's map (142,53) and is paired into the same
        /// fight; the other role's client leaving once both have loaded, the role has won it (142,58), and the result's OK goes back.
        /// </summary>
        [Fact]
        public void TheDuelsChallengeEntersTheKofFightWonWhenTheOtherLeaves()
        {
            KofMgr.Instance.targetactorid = 0;
            WinningStreakMgr.Instance.FightWin = false;
            MainScreenSession.Click("UIRoot/PanelMainUI/Items/RightRoot/RightRoot_icon_jingji");
            MainScreenSession.Click("UIRoot/PKPanel/Scroll/Grid/a4");
            MainScreenSession.Until(() => Launcher.Commands.Find("UIRoot/SoloMatchUI/ButtonChallenge") != null);
            MainScreenSession.Click("UIRoot/SoloMatchUI/ButtonChallenge");
            using (Socket other = CityRolesAndTeamButtonsTests.EnterAnotherRole(mSession.Server.Port, "单挑宿敌"))
            {
                other.Send(Writer.Packet(34, 25, new Writer().U16(101)));
                other.Send(Writer.Packet(142, 53, new Writer().I32(440).U8(0)));
                Assert.Equal((int)MainRole.Instance.actorid, BitConverter.ToInt32(Receive(other, 142, 48), 9));
                Paced(() => Launcher.Commands.Find("UIRoot/SoloMatchUI/Right/LabelEnemyName") != null && MainScreenSession.Label("UIRoot/SoloMatchUI/Right/LabelEnemyName").EndsWith("单挑宿敌"));
                other.Send(Writer.Packet(142, 62, null));
                Receive(other, 142, 65);
            }
            Paced(() => Launcher.Commands.Find("UI/UIRoot/StageResult/PanelResultHuodong") != null);
            Assert.True(WinningStreakMgr.Instance.FightWin);
            MainScreenSession.Run("click UI/UIRoot/StageResult/PanelResultHuodong/BtnOk");
            Paced(() => !CoreEntry.InFightScene && MainPanelMgr.Instance.CurPanelName == "SoloMatchUI");
        }
    }

    /// <summary>The real-time 3v3, in a game of its own: its screen opens at level 30.</summary>
    [Collection("Engine")]
    public class ThreeAgainstThreeFightTests
    {
        /// <summary>
        /// The 3v3 (the contests' a13, SoloMatch3v3UI, level 30) signs up on its map 864 (142,53): paired, each side's cards
        /// fight under their own handles (the target info's); the other's blow that fells the role's only card ends it (142,58).
        /// </summary>
        [Fact]
        public void TheThreeAgainstThreeFightsUnderTheCardsHandlesAndEndsWhenATeamFalls()
        {
            using (ModesTests.Game g = new ModesTests.Game(level: 30))
            {
                MainPanelMgr.Instance.ShowPanel("PKPanel");
                g.Frames(10);
                MainScreenSession.Run("click UIRoot/PKPanel/Scroll/Grid/a13");
                g.Until(() => Launcher.Commands.Find("UIRoot/SoloMatch3v3UI/ButtonChallenge") != null);
                MainScreenSession.Run("click UIRoot/SoloMatch3v3UI/ButtonChallenge");
                g.Frames(10);
                using (Socket other = CityRolesAndTeamButtonsTests.EnterAnotherRole(g.Server.Port, "仙魔宿敌"))
                {
                    other.Send(Writer.Packet(34, 25, new Writer().U16(101)));
                    other.Send(Writer.Packet(142, 53, new Writer().I32(864).U8(0)));
                    byte[] target = KofFightTests.Receive(other, 142, 48);
                    ulong card = BitConverter.ToUInt64(target, target.Length - 8);
                    Assert.Equal((long)MainRole.Instance.actorid, (long)(card >> 8));
                    other.Send(Writer.Packet(142, 62, null));
                    KofFightTests.Receive(other, 142, 65);
                    KofFightTests.Paced(() => CoreEntry.InFightScene && LoadingWindowImpl.getIsLoaded() && CoreEntry.gTeamMgr.MainPlayer != null);
                    ActorBase mine = CoreEntry.gTeamMgr.MainPlayer.GetComponent<ActorBase>();
                    Assert.Equal(card, mine.CardAttr.ServerHandle);
                    Writer blow = new Writer().U64((ulong)KofMgr.Instance.targetactorid << 8 | 1).U8(1).I32(-10000).I32(0).I32(0).I32(0).U8(1);
                    other.Send(Writer.Packet(5, 2, blow.U64(card).U8(mine.CardAttr.ServerID).I32(0).I32(9999).U8(0).I32(mine.CardAttr.ResID)));
                    Assert.Equal(1, KofFightTests.Receive(other, 142, 58)[0]);
                    KofFightTests.Paced(() => Launcher.Commands.Find("UI/UIRoot/StageResult/PanelResultHuodong") != null);
                }
                MainScreenSession.Run("click UI/UIRoot/StageResult/PanelResultHuodong/BtnOk");
                KofFightTests.Paced(() => !CoreEntry.InFightScene && MainPanelMgr.Instance.CurPanelName == "SoloMatch3v3UI");
            }
        }
    }

    /// <summary>The real-time fight's moves and casts: what the role's hero does reaches the other side, and the other's move moves its avatar.</summary>
    [Collection("Engine")]
    public class KofMovesTests : IClassFixture<MainScreenSession>
    {
        private readonly MainScreenSession mSession;

        public KofMovesTests(MainScreenSession session)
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
            using (Socket other = CityRolesAndTeamButtonsTests.EnterAnotherRole(mSession.Server.Port, "走位宿敌"))
            {
                other.Send(Writer.Packet(34, 25, new Writer().U16(101)));
                other.Send(Writer.Packet(20, 13, new Writer().I32(440)));
                KofFightTests.Receive(other, 142, 48);
                other.Send(Writer.Packet(142, 62, null));
                KofFightTests.Receive(other, 142, 65);
                KofFightTests.Paced(() => KofMgr.Instance.IsKofStart() && Launcher.Commands.Find("UI/UIRoot/PanelFightUI/PanelFightUI/Container AutoBtn/AutoBtn") != null);
                Assert.True(CoreEntry.gTeamMgr.MainPlayer.GetComponent<PlayerMove>().MoveDir(Vector3.right));
                byte[] move = KofFightTests.Receive(other, 1, 1);
                Assert.Equal((long)MainRole.Instance.handle, BitConverter.ToInt64(move, 0));
                Assert.True(BitConverter.ToSingle(move, 20) > BitConverter.ToSingle(move, 8));
                Transform avatar = CoreEntry.gGameMgr.GetActorObjectByHandle((ulong)KofMgr.Instance.targetactorid).transform;
                Vector3 from = avatar.position;
                other.Send(Writer.Packet(1, 1, new Writer().U16(440).F32(from.x).F32(from.z).F32(0).F32(from.x + 3).F32(from.z).U8(1).I32(0).I32(0)));
                KofFightTests.Paced(() => Mathf.Abs(avatar.position.x - (from.x + 3)) < 0.1f);
                MainScreenSession.Run("click UI/UIRoot/PanelFightUI/PanelFightUI/Container AutoBtn/AutoBtn");
                byte[] cast;
                do cast = KofFightTests.Receive(other, 5, 10);
                while (BitConverter.ToInt32(cast, 17) == -10000);
                Assert.Equal((long)MainRole.Instance.handle, BitConverter.ToInt64(cast, 0));
            }
            KofFightTests.Paced(() => Launcher.Commands.Find("UI/UIRoot/StageResult/PanelResultHuodong") != null);
            MainScreenSession.Run("click UI/UIRoot/StageResult/PanelResultHuodong/BtnOk");
            KofFightTests.Paced(() => !CoreEntry.InFightScene && MainPanelMgr.Instance.CurPanelName == "SoloMatchUI");
        }
    }
}
