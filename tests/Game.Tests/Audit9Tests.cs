extern alias server;
using System;
using System.Net.Sockets;
using RENNOTIA;
using UnityEngine;
using Xunit;
using Writer = server::GameServer.Writer;

namespace Game.Tests
{
    /// <summary>The final audit of the stages and modes (issue 13) from the Launcher: what it found, each through the main screen's own button.</summary>
    [Collection("Engine")]
    public class Audit9Tests : IClassFixture<MainScreenSession>, IDisposable
    {
        private readonly MainScreenSession mSession;

        public Audit9Tests(MainScreenSession session)
        {
            mSession = session;
            mSession.Home();
        }

        /// <summary>A won fight leaves GameStart set in the city, as the game does; the tests after these start as a new process would.</summary>
        public void Dispose()
        {
            if (!CoreEntry.InFightScene) CoreEntry.GameStart = false;
        }

        /// <summary>Frames at the engine's pace (a fight's waits are in game time) until done holds, twenty seconds at most.</summary>
        private static void Paced(Func<bool> done)
        {
            for (int i = 0; i < 600 && !done(); i++) Launcher.Program.RunFramesPaced(1);
            Assert.True(done());
        }

        /// <summary>
        /// The arena's challenge (the battles' HuoDongItem1, an opponent's model, its confirm's OK) enters the arena's map 2,
        /// the two teams facing each other; the opponent's team falls, the end goes to the server, which gives the role the
        /// beaten one's place, and the result shows it with three cards to turn (the one turned is the server's award, to the
        /// bag); its return goes back to the arena at the new rank.
        /// </summary>
        [Fact]
        public void TheArenasChallengeEntersItsFightWhoseWinTakesTheOpponentsPlace()
        {
            const string arena = "UIRoot/ArenaUI/比武背景/", result = "UI/UIRoot/ArenaPanel/ChallengeResult/";
            MainScreenSession.Click("UIRoot/PanelMainUI/Items/RightRoot/RightRoot_icon_zhanyi");
            MainScreenSession.Until(() => Launcher.Commands.Find("UIRoot/HuoDong/Scroll/Grid/HuoDongItem1") != null);
            MainScreenSession.Click("UIRoot/HuoDong/Scroll/Grid/HuoDongItem1");
            MainScreenSession.Until(() => Launcher.Commands.Find(arena + "GameObject/a1/Rank") != null && MainScreenSession.Label(arena + "GameObject/a1/Rank").Length > 4);
            string rank = MainScreenSession.Label(arena + "GameObject/a1/Rank").Replace("排名: ", "");
            MainScreenSession.Click(arena + "GameObject/a1");
            MainScreenSession.Until(() => Launcher.Commands.Find("UIRoot/ArenaConfirmTips/小黄背景/b1") != null);
            MainScreenSession.Click("UIRoot/ArenaConfirmTips/小黄背景/b1");
            Paced(() => CoreEntry.InFightScene && CoreEntry.GameStart && MainRole.Instance.mapid == 2 && CoreEntry.gChallengeTeamMgr.playerList.Count > 0);
            // The intro over, the fight panel shows the arena's parts (ChallengeStart).
            Paced(() => PvpPlayerDataSource.Instance.FightStart);
            int ore = BagMgr.Instance.GetItemCountByItemID(302);
            foreach (GameObject enemy in CoreEntry.gChallengeTeamMgr.playerList.ToArray())
            {
                ActorBase actor = enemy.GetComponent<ActorBase>();
                actor.OnDamage(actor.curHp, 0, false, null);
            }
            Paced(() => Launcher.Commands.Find(result + "FanPai/Grid/0") != null);
            Assert.Equal(MainRole.Instance.name, MainScreenSession.Label(result + "Winer/Name"));
            Assert.Equal(rank, MainScreenSession.Label(result + "Winer/Rank"));
            MainScreenSession.Click(result + "FanPai/Grid/0");
            Paced(() => Launcher.Commands.Find(result + "ButtonReturn") != null && BagMgr.Instance.GetItemCountByItemID(302) == ore + 2);
            MainScreenSession.Click(result + "ButtonReturn");
            Paced(() => !CoreEntry.InFightScene && MainPanelMgr.Instance.CurPanelName == "ArenaUI" && Launcher.Commands.Find(arena + "左边背景/下蓝条条/LabelCurrentRank") != null);
            MainScreenSession.Until(() => MainScreenSession.Label(arena + "左边背景/下蓝条条/LabelCurrentRank") == rank);

            // Stage 1-1 fought after it: the fight panel, kept, shows the hero's skills again and not the arena's blood bars.
            const string stage = "UIRoot/PanelChooseStage/Scroll/Grid/chapter(Clone)/Stages/stage001001", fight = "UI/UIRoot/PanelFightUI/PanelFightUI/";
            mSession.Home();
            MainScreenSession.Until(() => Launcher.Commands.Find("UIRoot/PanelMainUI/Items/RightRoot/RightRoot_icon_chuangguan") != null);
            MainScreenSession.Click("UIRoot/PanelMainUI/Items/RightRoot/RightRoot_icon_chuangguan");
            MainScreenSession.Until(() => Launcher.Commands.Find(stage) != null);
            MainScreenSession.Click(stage);
            MainScreenSession.Click("UIRoot/PanelChooseStage/DialogStageDetail/BtnFight");
            Paced(() => CoreEntry.InFightScene && MainRole.Instance.mapid == 101 && Launcher.Commands.Find(fight + "SkillUI/Attack") != null);
            Assert.Null(Launcher.Commands.Find(fight + "PvpPlayerBloodMgr"));
            GameMgr.QuitGame();
            Paced(() => !CoreEntry.InFightScene && MainPanelMgr.Instance.getCurPanelObj() != null);
        }

        /// <summary>
        /// A role that signed up for the KOF match and left is no one's opponent: the contests' KOF match (a7) signs the
        /// role up and it waits; the next role that signs up is paired with it (before, the role was paired with the one
        /// that had left, and the server dropped the role's connection).
        /// </summary>
        [Fact]
        public void TheKofMatchPairsTheRoleWithTheNextRoleNotWithOneThatLeft()
        {
            KofMgr.Instance.targetactorid = 0;
            Socket gone = Main11Tests.EnterAnotherRole(mSession.Server.Port, "离场客");
            gone.Send(Writer.Packet(20, 13, new Writer().I32(440)));
            // Gone once the server has read its sign-up and closed its end (else the role might sign up first).
            gone.Shutdown(SocketShutdown.Send);
            gone.ReceiveTimeout = 20000;
            while (gone.Receive(new byte[4096]) > 0) { }
            gone.Close();
            MainScreenSession.Click("UIRoot/PanelMainUI/Items/RightRoot/RightRoot_icon_jingji");
            MainScreenSession.Until(() => Launcher.Commands.Find("UIRoot/PKPanel/Scroll/Grid/a7") != null);
            MainScreenSession.Click("UIRoot/PKPanel/Scroll/Grid/a7");
            MainScreenSession.Until(() => Launcher.Commands.Find("UIRoot/KofMatching/Myself/PlayerNameLabel") != null);
            Launcher.Program.RunFramesPaced(30);
            Assert.Equal(0, KofMgr.Instance.targetactorid);
            using (Socket other = Main11Tests.EnterAnotherRole(mSession.Server.Port, "后来客"))
            {
                other.Send(Writer.Packet(20, 13, new Writer().I32(440)));
                MainScreenSession.Until(() => KofMgr.Instance.targetactorid != 0);
            }
            MainScreenSession.Click("UIRoot/KofMatching/BtnLeave");
            MainScreenSession.Until(() => MainPanelMgr.Instance.CurPanelName == "PKPanel");
        }
    }
}
