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
    public class Audit13Tests : IClassFixture<MainScreenSession>, IDisposable
    {
        private readonly MainScreenSession mSession;

        public Audit13Tests(MainScreenSession session)
        {
            mSession = session;
            mSession.Home();
        }

        /// <summary>A won fight leaves GameStart set in the city, as the game does; the tests after these start as a new process would.</summary>
        public void Dispose()
        {
            if (!CoreEntry.InFightScene) CoreEntry.GameStart = false;
        }

        /// <summary>The main screen's contests button, then a contest's row of the PK table.</summary>
        private static void OpenContest(string item)
        {
            MainScreenSession.Click("UIRoot/PanelMainUI/Items/RightRoot/RightRoot_icon_jingji");
            MainScreenSession.Until(() => Launcher.Commands.Find("UIRoot/PKPanel/Scroll/Grid/" + item) != null);
            MainScreenSession.Click("UIRoot/PKPanel/Scroll/Grid/" + item);
        }

        /// <summary>Frames at the engine's pace (a fight's waits are in game time) until done holds, twenty seconds at most.</summary>
        private static void Paced(Func<bool> done)
        {
            for (int i = 0; i < 600 && !done(); i++) Launcher.Program.RunFramesPaced(1);
            Assert.True(done());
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

        /// <summary>
        /// The daily instance (the main screen's battles, HuoDongItem3) shows each challenge's map awards; a take enters the
        /// challenge's map (3001); its monster falls, the server gives the map's award, the activity's result shows it and
        /// its OK goes back to the daily instance, where the server counted the take. Another role that stood in the city
        /// and leaves meanwhile takes nothing of the fight (its body came from the pool that held the role's hero's).
        /// </summary>
        [Fact]
        public void TheDailyChallengeEntersItsFightWhoseWinGivesTheMapsAward()
        {
            GameMgr.ActorViewDict.Clear();
            Socket other = Main11Tests.EnterAnotherRole(mSession.Server.Port, "路人客");
            // Its avatar stands in the city under its own handle.
            Paced(() => CoreEntry.gGameMgr.ActorBaseList.Exists(a => a.CardAttr != null && a.CardAttr.ServerHandle != 0 && a.CardAttr.ServerHandle != (ulong)MainRole.Instance.handle));
            MainScreenSession.Click("UIRoot/PanelMainUI/Items/RightRoot/RightRoot_icon_zhanyi");
            MainScreenSession.Until(() => Launcher.Commands.Find("UIRoot/HuoDong/Scroll/Grid/HuoDongItem3") != null);
            MainScreenSession.Click("UIRoot/HuoDong/Scroll/Grid/HuoDongItem3");
            MainScreenSession.Until(() => Launcher.Commands.Find("UIRoot/richangPanel/Items/Item0/Award0/number") != null && MainScreenSession.Label("UIRoot/richangPanel/Items/Item0/Award0/number") == "2");
            int ore = BagMgr.Instance.GetItemCountByItemID(302);
            MainScreenSession.Click("UIRoot/richangPanel/Items/Item0/BtnLingqu");
            Paced(() => CoreEntry.InFightScene && CoreEntry.GameStart && MainRole.Instance.mapid == 3001 && CoreEntry.gGameMgr.ActorBaseList.Exists(a => a.m_resID == 9001));
            other.Close();
            Launcher.Program.RunFramesPaced(30);
            foreach (ActorBase monster in CoreEntry.gGameMgr.ActorBaseList.FindAll(a => a.m_resID == 9001))
            {
                monster.OnDamage(monster.curHp, 0, false, null);
            }
            const string result = "UI/UIRoot/StageResult/PanelResultHuodong/";
            Paced(() => Launcher.Commands.Find(result + "BtnOk") != null && BagMgr.Instance.GetItemCountByItemID(302) == ore + 2);
            MainScreenSession.Click(result + "BtnOk");
            Paced(() => !CoreEntry.InFightScene && MainPanelMgr.Instance.CurPanelName == "richangPanel" && Launcher.Commands.Find("UIRoot/richangPanel/TaskCount") != null);
            MainScreenSession.Until(() => MainScreenSession.Label("UIRoot/richangPanel/TaskCount") == "2/3");
        }

        /// <summary>
        /// A campaign (the battles' HuoDongItem5) shows the week's takes; its stage's challenge, asked first below the stage's
        /// power, enters the stage's map (4001) when the server counts the take; the win gives the map's award in the activity's
        /// result, whose OK goes back to the campaigns with the take counted.
        /// </summary>
        [Fact]
        public void TheCampaignsChallengeEntersItsStagesFightAndCountsTheTake()
        {
            const string item = "UIRoot/ZhenZhan/Scroll/Grid/ZhengZhanHuoDongItem";
            MainScreenSession.Click("UIRoot/PanelMainUI/Items/RightRoot/RightRoot_icon_zhanyi");
            MainScreenSession.Until(() => Launcher.Commands.Find("UIRoot/HuoDong/Scroll/Grid/HuoDongItem5") != null);
            MainScreenSession.Click("UIRoot/HuoDong/Scroll/Grid/HuoDongItem5");
            MainScreenSession.Until(() => Launcher.Commands.Find(item + "/Times") != null && MainScreenSession.Label(item + "/Times") == "3/3");
            MainScreenSession.Click(item);
            MainScreenSession.Until(() => Launcher.Commands.Find("UIRoot/DifficultySelectUI/SmallBG/Grid/CopySpaceItem") != null);
            MainScreenSession.Click("UIRoot/DifficultySelectUI/SmallBG/Grid/CopySpaceItem");
            int ore = BagMgr.Instance.GetItemCountByItemID(302);
            MainScreenSession.Click("UIRoot/ConfirmTips/SmallBG/4001");
            Paced(() => CoreEntry.InFightScene && CoreEntry.GameStart && MainRole.Instance.mapid == 4001 && CoreEntry.gGameMgr.ActorBaseList.Exists(a => a.m_resID == 9001));
            foreach (ActorBase monster in CoreEntry.gGameMgr.ActorBaseList.FindAll(a => a.m_resID == 9001))
            {
                monster.OnDamage(monster.curHp, 0, false, null);
            }
            const string result = "UI/UIRoot/StageResult/PanelResultHuodong/";
            Paced(() => Launcher.Commands.Find(result + "BtnOk") != null && BagMgr.Instance.GetItemCountByItemID(302) == ore + 5);
            MainScreenSession.Click(result + "BtnOk");
            Paced(() => !CoreEntry.InFightScene && MainPanelMgr.Instance.CurPanelName == "ZhenZhan" && Launcher.Commands.Find(item + "/Times") != null);
            MainScreenSession.Until(() => MainScreenSession.Label(item + "/Times") == "2/3");
        }
    }
}
