extern alias server;
using RENNOTIA;
using UnityEngine;
using Xunit;
using static Game.Tests.MainScreenSession;
using TestGame = Game.Tests.ModesTests.Game;

namespace Game.Tests
{
    /// <summary>The barbarian invasion's fight, played through the game's code against the server's stand-in.</summary>
    [Collection("Engine")]
    public class InvasionTests : System.IDisposable
    {
        private const string Stage = "UIRoot/NanManUI/SmallBG/", Result = "UI/UIRoot/Balance/BalanceNoAward/";

        /// <summary>The game's page outlives the engine in this process: the next start begins on the login page.</summary>
        public void Dispose()
        {
            CoreEntry.SetGamePage(CoreEntry.GAME_PAGE.LOGIN);
        }

        private static void Click(TestGame g, string path)
        {
            Assert.StartsWith("ok", Launcher.Commands.Click(path));
            g.Frames(10);
        }

        private static string TipText()
        {
            Tips tips = MainPanelMgr.Instance.GetPanel("Tips") as Tips;
            return tips != null && tips.gameObject.activeInHierarchy ? tips.mContent.text : null;
        }

        /// <summary>A started game (no connection or page that an earlier test of the process left) on the invasion's first stage, its runs left (the server's data, which the challenge reads) shown.</summary>
        private static TestGame OpenStage()
        {
            CoreEntry.SetGamePage(CoreEntry.GAME_PAGE.LOGIN);
            EngineLoop.Quit();
            CoreEntry.netMgr = null;
            TestGame g = new TestGame(level: 35);
            MainPanelMgr.Instance.ShowPanel("HuoDong");
            g.Frames(10);
            Click(g, "UIRoot/HuoDong/Scroll/Grid/HuoDongItem10");
            g.Until(() => Launcher.Commands.Find("UIRoot/NanManMapUI/Grid/0") != null);
            Click(g, "UIRoot/NanManMapUI/Grid/0");
            g.Until(() => Launcher.Commands.Find(Stage + "Challenge/LeftTimes") != null && Label(Stage + "Challenge/LeftTimes") == "1");
            return g;
        }

        /// <summary>The living monsters of the map.</summary>
        private static System.Collections.Generic.List<ActorBase> Monsters()
        {
            return CoreEntry.gGameMgr.ActorBaseList.FindAll(a => a.m_resID == 9001 && !a.IsDeath());
        }

        /// <summary>
        /// The hard map is refused before the easy one is passed; the easy run enters its map (3101), one hero at a time, whose
        /// seven waves come one after another, each announced by the banner (NanManRound, NanManWave's count); the last one's
        /// fall ends the fight at the server, which pays the map's award once, and BalanceNoAward tells it; its return goes back
        /// to the invasion's map, where the day's run used offers one to buy (VIPEffect param1_13, one at VIP 0, for BuyTili's
        /// resetNanManRuQin_yuanbao), which opens the challenge again.
        /// </summary>
        [Fact]
        public void TheInvasionsRunFightsItsWavesAndItsWinPaysOnceAndGoesBackWhereARunIsBought()
        {
            using (TestGame g = OpenStage())
            {
                Click(g, Stage + "2");
                Click(g, Stage + "Challenge/BtnChallenge");
                Assert.Equal("你还未通关简单难度", TipText());
                Click(g, Stage + "1");
                int ore = BagMgr.Instance.GetItemCountByItemID(302);
                Click(g, Stage + "Challenge/BtnChallenge");
                g.Until(() => CoreEntry.InFightScene && CoreEntry.GameStart && MainRole.Instance.mapid == 3101 && Monsters().Count == 1);
                Assert.Single(CoreEntry.gTeamMgr.playerList);
                GameObject banner;
                Assert.True(FrameManager.FM.QueryFrameWithName("NanManRound", out banner));
                for (int wave = 1; wave <= 7; wave++)
                {
                    // Each wave's monster falls once its banner is gone.
                    g.Until(() => CoreEntry.gGameMgr.CurMonsterWaveSeq == wave && Monsters().Count == 1 && !banner.activeSelf);
                    Monsters()[0].OnDamage(Monsters()[0].curHp, 0, false, null);
                }
                g.Until(() => banner.transform.Find("Wave/Label").GetComponent<UILabel>().text == "第7波[7BD339](7/7)");
                g.Until(() => Launcher.Commands.Find(Result + "Desc") != null && BagMgr.Instance.GetItemCountByItemID(302) == ore + 5);
                Assert.Equal("恭喜主公,挑战完成", Label(Result + "Desc"));
                // A second end of the same entry pays nothing.
                NetLogicGame.Instance.sendFinishFuben(3101, 1, 0, new System.Collections.Generic.List<MsgData_cCheckProp>());
                g.Frames(30);
                Assert.Equal(ore + 5, BagMgr.Instance.GetItemCountByItemID(302));
                Click(g, Result + "ButtonReturn");
                g.Until(() => !CoreEntry.InFightScene && MainPanelMgr.Instance.CurPanelName == "NanManMapUI" && Launcher.Commands.Find("UIRoot/NanManMapUI/Grid/0") != null);
                Click(g, "UIRoot/NanManMapUI/Grid/0");
                g.Until(() => Launcher.Commands.Find(Stage + "BuyTime/Yuanbao") != null && Label(Stage + "BuyTime/Yuanbao") == "50");
                Assert.Null(Launcher.Commands.Find(Stage + "Challenge/BtnChallenge"));
                int yuanbao = MainRole.Instance.yuanbao;
                Click(g, Stage + "BuyTime/BtnBuy");
                Click(g, "UIRoot/TipsDialog/Background/OKBtn");
                g.Until(() => Launcher.Commands.Find(Stage + "Challenge/LeftTimes") != null && Label(Stage + "Challenge/LeftTimes") == "1" && MainRole.Instance.yuanbao == yuanbao - 50);
                Assert.Null(Launcher.Commands.Find(Stage + "BuyTime/BtnBuy"));
            }
        }

        /// <summary>
        /// The run's heroes come one at a time: as the first falls the team's next card takes its place; the last one's fall
        /// loses the fight (BalanceNoAward's fail), with no award.
        /// </summary>
        [Fact]
        public void TheInvasionsHeroesComeOneByOneAndTheLastFallLosesWithoutAward()
        {
            using (MainScreenSession session = new MainScreenSession())
            {
                // The role's second card in the team's second slot, sent at the next entry.
                session.Server.Role(MainRole.Instance.name).pets.Add(new server::GameServer.Pet { uid = 2, petid = 102, teamlist = 2 });
                string resources = Application.dataPath, data = System.IO.Path.GetDirectoryName(Application.persistentDataPath);
                CoreEntry.SetGamePage(CoreEntry.GAME_PAGE.LOGIN);
                EngineLoop.Quit();
                CoreEntry.netMgr = null;
                if (FrameManager.Inited) FrameManager.FM.DestroyRoot();
                Launcher.Boot.Start(resources, data);
                Launcher.Program.RunFrames(Launcher.Program.StartFrames);
                MainScreenSession.Click("UIRoot/LoginPanel/SelectArea/Backgroundarea/enterSeRoleBtn");
                Until(() => Launcher.Commands.Find("UIRoot/PanelMainUI/Center/Role1") != null && CardMgr.Instance.TeamDict[1][1] != null);
                Frames(30);
                MainScreenSession.Click("UIRoot/PanelMainUI/Items/RightRoot/RightRoot_icon_zhanyi");
                Until(() => Launcher.Commands.Find("UIRoot/HuoDong/Scroll/Grid/HuoDongItem10") != null);
                MainScreenSession.Click("UIRoot/HuoDong/Scroll/Grid/HuoDongItem10");
                Until(() => Launcher.Commands.Find("UIRoot/NanManMapUI/Grid/0") != null);
                MainScreenSession.Click("UIRoot/NanManMapUI/Grid/0");
                Until(() => Launcher.Commands.Find(Stage + "Challenge/LeftTimes") != null && Label(Stage + "Challenge/LeftTimes") == "1");
                int ore = BagMgr.Instance.GetItemCountByItemID(302);
                MainScreenSession.Click(Stage + "Challenge/BtnChallenge");
                Until(() => CoreEntry.InFightScene && CoreEntry.GameStart && MainRole.Instance.mapid == 3101 && Monsters().Count == 1);
                for (int card = 0; card < 2; card++)
                {
                    Assert.Single(CoreEntry.gTeamMgr.playerList);
                    ActorBase hero = CoreEntry.gTeamMgr.playerList[0].GetComponent<ActorBase>();
                    Assert.Equal(CardMgr.Instance.TeamDict[1][card].CreatureDesc.ID, hero.resid);
                    hero.OnDamage(hero.curHp, 0, false, null);
                    if (card == 0) Until(() => CoreEntry.gTeamMgr.playerList.Count == 1 && !CoreEntry.gTeamMgr.playerList[0].GetComponent<ActorBase>().IsDeath());
                }
                Until(() => Launcher.Commands.Find(Result + "Failed") != null);
                Assert.Null(Launcher.Commands.Find(Result + "Win"));
                Assert.Equal(ore, BagMgr.Instance.GetItemCountByItemID(302));
            }
        }

        /// <summary>The server lets no run of a map above the role's level in (result 2): no entry, and the day's run is not used.</summary>
        [Fact]
        public void TheServerRefusesARunOfAMapAboveTheLevel()
        {
            using (TestGame g = OpenStage())
            {
                MsgData_sNanmanruqinChallenge answer = null;
                EventMgr.EventFunction onAnswer = (ge, p) => answer = (MsgData_sNanmanruqinChallenge)p.msgParameter;
                CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_NANMANRUQIN_CHALLENGE, onAnswer);
                NetLogicGame.Instance.sendReqNanmanruqinChallenge(3103);
                g.Until(() => answer != null);
                CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_NANMANRUQIN_CHALLENGE, onAnswer);
                Assert.Equal(2, answer.result);
                g.Frames(30);
                Assert.False(CoreEntry.InFightScene);
                Assert.Equal("1", Label(Stage + "Challenge/LeftTimes"));
            }
        }
    }
}
