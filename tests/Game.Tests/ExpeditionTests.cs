using System.Collections.Generic;
using RENNOTIA;
using UnityEngine;
using Xunit;
using TestGame = Game.Tests.ModesTests.Game;
using static Game.Tests.MainScreenSession;

namespace Game.Tests
{
    /// <summary>The fights of the expedition and the mine and their ends, and the conquest's requests, against the game server's stand-in.</summary>
    [Collection("Engine")]
    public class ExpeditionMineAndConquestFightsTests
    {
        private const string Expedition = "UIRoot/YuanZhengUI/", Ready = "UIRoot/ChallengeReady/SmallBG/", Balance = "UI/UIRoot/Balance/BalanceNoAward/";

        private static bool Active(string path)
        {
            GameObject go = Launcher.Commands.Find(path);
            return go != null && go.activeInHierarchy;
        }

        private static void Click(TestGame g, string path)
        {
            Assert.StartsWith("ok", Launcher.Commands.Click(path));
            g.Frames(10);
        }

        /// <summary>A started game: no connection or page that an earlier test of the process left stays.</summary>
        private static TestGame Start(int level)
        {
            CoreEntry.SetGamePage(CoreEntry.GAME_PAGE.LOGIN);
            EngineLoop.Quit();
            CoreEntry.netMgr = null;
            return new TestGame(level);
        }

        private static void Fall(System.Collections.Generic.List<GameObject> team)
        {
            foreach (GameObject go in team.ToArray())
            {
                ActorBase a = go.GetComponent<ActorBase>();
                a.OnDamage(a.curHp, 0, false, null);
            }
        }

        /// <summary>The expedition's screen (HuoDong's HuoDongItem8) with the role's first card, of level 20, in its team.</summary>
        internal static void OpenExpedition(TestGame g)
        {
            ((PlayerAttr)CardMgr.Instance.CurTeam[0]).SetLevel(20);
            YuanZhengMgr.Instance.InitTeamData();
            MainPanelMgr.Instance.ShowPanel("HuoDong");
            g.Frames(10);
            Click(g, "UIRoot/HuoDong/Scroll/Grid/HuoDongItem8");
            g.Until(() => Launcher.Commands.Find(Expedition + "Enemy/LabelPower") != null && Label(Expedition + "Enemy/LabelPower") == "5000");
        }

        /// <summary>
        /// The expedition's next stage challenged from its screen with the first ability: the server lets the role in and
        /// its fight comes up; once the intro is over one side falls, the server's end shows the result, whose return leaves
        /// the fight for the main city and the expedition's screen. Returns the result's text.
        /// </summary>
        internal static string FightTheExpeditionsStage(TestGame g, bool win)
        {
            Click(g, Expedition + "Right/ButtonChallenge");
            Click(g, Ready + "Buffs/1");
            Click(g, Ready + "ButtonChallenge");
            return EndTheExpeditionsFight(g, win);
        }

        /// <summary>The expedition's fight, entered from its challenge: once the intro is over one side falls; the result's return goes back.</summary>
        internal static string EndTheExpeditionsFight(TestGame g, bool win)
        {
            g.Until(() => CoreEntry.InFightScene && CoreEntry.gGameMgr.AutoFight && CoreEntry.gChallengeTeamMgr.playerList.Count > 0);
            Fall(win ? CoreEntry.gChallengeTeamMgr.playerList : CoreEntry.gTeamMgr.playerList);
            g.Until(() => Active(Balance + "Desc"));
            Assert.Equal(win, Active(Balance + "Win"));
            Assert.Equal(!win, Active(Balance + "Failed"));
            string desc = Label(Balance + "Desc");
            Click(g, Balance + "ButtonReturn");
            g.Until(() => MainRole.Instance.mapid == 1 && Launcher.Commands.Find(Expedition + "Right/LabelNameCur") != null);
            return desc;
        }

        /// <summary>
        /// A mine's fight, entered after its challenge: the challenged team falls, the server's end shows the won result
        /// (MineCrackResult), whose return leaves the fight for the main city and the mine's screen. Returns how many stood against the role.
        /// </summary>
        internal static int WinTheMinesFight(TestGame g)
        {
            const string result = "UI/UIRoot/KuangDongResult/MineCrackResult/";
            g.Until(() => CoreEntry.InFightScene && MainRole.Instance.mapid == 808 && CoreEntry.gChallengeTeamMgr.playerList.Count > 0);
            int count = CoreEntry.gChallengeTeamMgr.playerList.Count;
            Fall(CoreEntry.gChallengeTeamMgr.playerList);
            g.Until(() => Active(result + "GoNext"));
            Assert.False(Active(result + "Fail"));
            Click(g, result + "GoNext");
            g.Until(() => MainRole.Instance.mapid == 1 && MainPanelMgr.Instance.CurPanelName == "MinecrackPanel");
            return count;
        }

        /// <summary>
        /// The expedition's challenge enters its fight (the map of function system 2): the intro shows the role's and the
        /// robot's names, the fight is played for the team; the robot's team falls, the server passes the stage, the result
        /// (BalanceNoAward) tells the stage taken, and its return goes back to the expedition, whose stage's box now waits.
        /// </summary>
        [Fact]
        public void TheExpeditionsChallengeEntersItsFightWhoseEndShowsTheResultAndGoesBack()
        {
            using (TestGame g = Start(level: 20))
            {
                OpenExpedition(g);
                Click(g, Expedition + "Right/ButtonChallenge");
                Click(g, Ready + "Buffs/1");
                Click(g, Ready + "ButtonChallenge");
                g.Until(() => Active("UI/UIRoot/ChallengeStart/Panel1/Sub/Name"));
                Assert.Equal(MainRole.Instance.name, Label("UI/UIRoot/ChallengeStart/Panel0/Sub/Name"));
                Assert.Equal("黄巾力士", Label("UI/UIRoot/ChallengeStart/Panel1/Sub/Name"));
                Assert.Equal(5001, MainRole.Instance.mapid);
                g.Until(() => CoreEntry.gGameMgr.AutoFight && !Active("UI/UIRoot/ChallengeStart"));
                Fall(CoreEntry.gChallengeTeamMgr.playerList);
                g.Until(() => Active(Balance + "Desc"));
                Assert.Equal("攻克黄巾余党", Label(Balance + "Desc"));
                Assert.True(Active(Balance + "Win"));
                Click(g, Balance + "ButtonReturn");
                g.Until(() => MainRole.Instance.mapid == 1 && Active(Expedition + "Scroll View/Grid/0/SpriteBox/SpriteHint"));
                Assert.Equal(1, YuanZhengMgr.Instance.YuanZhengData.fubenprogress);
            }
        }

        /// <summary>The robot's health bars on the expedition's screen are those of its heroes at their level and stars, full, as the challenge's enemy list shows them.</summary>
        [Fact]
        public void TheExpeditionsRobotHealthBarsAreOfItsHeroesLevelAndStars()
        {
            using (TestGame g = Start(level: 20))
            {
                OpenExpedition(g);
                UISliderEx bar = Launcher.Commands.Find(Expedition + "Enemy/TopInfo1/Health").GetComponent<UISliderEx>();
                Click(g, Expedition + "Right/ButtonChallenge");
                g.Until(() => Launcher.Commands.Find(Ready + "GridEnemy/101/Health") != null);
                int max = Launcher.Commands.Find(Ready + "GridEnemy/101/Health").GetComponent<UISliderEx>().MaxValue;
                Assert.Equal(max, bar.MaxValue);
                Assert.Equal(max, bar.CurValue);
            }
        }

        /// <summary>A fallen team loses the expedition's fight: the fail result, and the stage is not passed.</summary>
        [Fact]
        public void AFallenTeamLosesTheExpeditionsFight()
        {
            using (TestGame g = Start(level: 20))
            {
                OpenExpedition(g);
                FightTheExpeditionsStage(g, win: false);
                Assert.Equal("第1/3关", Label(Expedition + "Right/LabelNameCur"));
                Assert.False(Active(Expedition + "Scroll View/Grid/0/SpriteBox/SpriteHint"));
            }
        }

        /// <summary>
        /// A mine's challenge (the first tier's first mine, held by its robot) enters the mine's fight (map 808); the robot's
        /// team falls, the server takes the end, the result (MineCrackResult) shows the win, and its return leaves for the
        /// mine's screen, which asks to move into the won mine.
        /// </summary>
        [Fact]
        public void AMinesChallengeEntersItsFightWhoseWinShowsTheResultAndGoesBackToMoveIn()
        {
            using (TestGame g = Start(level: 25))
            {
                try
                {
                    const string mine = "UIRoot/MinecrackPanel/", seat = mine + "Area/Grid/MiningAreaPanel/Seat1/SIngleMiningBtn";
                    const string detail = mine + "SelectMiningBtnDesPanel/";
                    MainPanelMgr.Instance.ShowPanel("PKPanel");
                    g.Frames(10);
                    Click(g, "UIRoot/PKPanel/Scroll/Grid/a9");
                    g.Until(() => Launcher.Commands.Find(seat + "/Name") != null && MiningcrackData.Instance.mMineralWarcraftSeftData.warnum == 5);
                    Click(g, seat);
                    Click(g, detail + "AtkBtn");
                    Click(g, detail + "CommonTeamSetUI/GoBtn");
                    Assert.Equal(3, WinTheMinesFight(g));
                    g.Until(() => Active(mine + "SelectMinecrackMsgBox"));
                    Assert.Contains("黄巾力士", Label(mine + "SelectMinecrackMsgBox/Msg"));
                }
                finally
                {
                    // The mine's fight type, which nothing in the game sets back, is put back for the tests that follow.
                    PvpPlayerDataSource.Instance.GongChengType = PvpPlayerDataSource.GONGCHENG_TYPE.NORMAL;
                }
            }
        }

        private const string Map = "UIRoot/ConquerMapPanel/", Chapter = "UIRoot/ConquerChapterPanel/";

        /// <summary>A started game, online, whose role's first card (102) is of level 20 (the least the conquest takes); no conquest team of an earlier test stays.</summary>
        private static TestGame StartConquest()
        {
            ConquerMgr.Instance.CardIdList.Clear();
            ConquerMgr.Instance.TeamHPDict.Clear();
            ConquerChapterPanel.ResetJump();
            NetLogicLogin.Instance.usenet = 1;
            TestGame g = Start(level: 25);
            g.Until(() => CardMgr.Instance.CardList.Count > 0);
            CardMgr.Instance.getCard(102).SetLevel(20);
            // The server's too: a stage's win gives the card exp and tells the client its level.
            g.Server.Role(MainRole.Instance.name).petLevel[CardMgr.Instance.getCard(102).ServerID] = 20;
            return g;
        }

        private static void OpenConquest(TestGame g)
        {
            MainPanelMgr.Instance.ShowPanel("HuoDong");
            g.Frames(10);
            Click(g, "UIRoot/HuoDong/Scroll/Grid/HuoDongItem18");
            g.Until(() => Launcher.Commands.Find(Map + "ResetTime") != null && Label(Map + "ResetTime").StartsWith("今日可重置次数"));
        }

        /// <summary>
        /// With the first chapter passed, the conquest's second chapter opens on its stages (its MapDesc rows); the team set
        /// there (card 102, in the protocol's one byte) is the server's; the first chapter's box gives its Libao items once
        /// (a second claim is refused); after a later login the conquest's map brings the team back from the server.
        /// </summary>
        [Fact]
        public void TheConquestsNextChapterOpensItsBoxIsGivenOnceAndItsTeamSurvivesALaterLogin()
        {
            List<int> boxes = new List<int>();
            EventMgr.EventFunction onBox = (ge, p) => boxes.Add((p.msgParameter as MsgData_sBushidoPassPrizeResult).result);
            using (TestGame g = StartConquest())
            {
                try
                {
                    for (ushort m = 15001; m <= 15008; m++)
                    {
                        NetLogicGame.Instance.sendEnterFuben(m);
                        NetLogicGame.Instance.sendCompleteFubenTarget(m, 0, 1);
                        NetLogicGame.Instance.sendFinishFuben(m, 1, 0, new List<MsgData_cCheckProp>());
                    }
                    NetLogicGame.Instance.sendGetFubenPassList();
                    g.Until(() => FbPassMgr.Instance.GetPassData(15008)?.times == 1);
                    // A stage's detail that an earlier test left open (its listener stays) takes the server's entries into
                    // its fight: the game leaves it as its result does.
                    g.Frames(10);
                    if (CoreEntry.InFightScene)
                    {
                        g.Until(() => LoadingWindowImpl.getIsLoaded());
                        GameMgr.QuitGame();
                        g.Until(() => MainRole.Instance.mapid == 1 && !CoreEntry.InFightScene);
                    }
                    OpenConquest(g);
                    Click(g, Map + "Texture/1");
                    g.Until(() => Launcher.Commands.Find(Chapter + "MapName") != null && Label(Chapter + "MapName") == "讨伐董卓");
                    Assert.Equal("第1关", Label(Chapter + "Scroll/Grid/2/Stages/2-0/Name"));
                    Assert.Equal("第8关", Label(Chapter + "BoxPanel/Box/Num"));

                    Click(g, Chapter + "TeamPanel/TeamSet");
                    g.Until(() => Launcher.Commands.Find("UIRoot/ConquerTeamUI/BG/Items/102") != null);
                    Click(g, "UIRoot/ConquerTeamUI/BG/Items/102");
                    Click(g, "UIRoot/ConquerTeamUI/BG/BtnOK");
                    g.Until(() => ConquerMgr.Instance.CardIdList.Count == 1);

                    // The first chapter's box: its Libao row's items, once.
                    int pills = BagMgr.Instance.GetItemCountByItemID(301);
                    CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_CONQUER_PASSREWARD, onBox);
                    Click(g, Chapter + "BtnPre");
                    g.Until(() => Label(Chapter + "MapName") == "黄巾之乱" && Label(Chapter + "BoxPanel/Box/Num") == "黄巾覆灭");
                    Click(g, Chapter + "BoxPanel/Box");
                    Assert.Equal("可以领取奖励", Label("UIRoot/GetItemTipsEx/SmallBG/Text"));
                    Click(g, "UIRoot/GetItemTipsEx/SmallBG/OKBtn");
                    g.Until(() => boxes.Count == 1 && BagMgr.Instance.GetItemCountByItemID(301) == pills + 2);
                    Assert.True(FbPassMgr.Instance.IsPassReward(15008));
                    NetLogicGame.Instance.sendReqConquerPassReward(15008);
                    g.Until(() => boxes.Count == 2);
                    Assert.Equal(new[] { 0, 1 }, boxes.ToArray());

                    // A later login: the client starts with no conquest team; the conquest's map asks the server for it.
                    ConquerMgr.Instance.CardIdList.Clear();
                    ConquerMgr.Instance.TeamHPDict.Clear();
                    string name = MainRole.Instance.name;
                    GameObject mainScreen = Launcher.Commands.Find("UIRoot/PanelMainUI");
                    MainRole.Instance.name = string.Empty;
                    NetLogicLogin.Instance.connectLogin();
                    g.Until(() => MainRole.Instance.name == name && MainRole.Instance.mapid == 1);
                    g.Until(() => Launcher.Commands.Find("UIRoot/PanelMainUI") != null && Launcher.Commands.Find("UIRoot/PanelMainUI") != mainScreen);
                    g.Frames(5);
                    // The levels of the test (which the server does not keep) again: the conquest drops a card below 20.
                    MainRole.Instance.level = 25;
                    CardMgr.Instance.getCard(102).SetLevel(20);
                    OpenConquest(g);
                    g.Until(() => ConquerMgr.Instance.CardIdList.Count == 1);
                    Assert.Equal(102, ConquerMgr.Instance.CardIdList[0]);
                }
                finally
                {
                    CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_CONQUER_PASSREWARD, onBox);
                    NetLogicLogin.Instance.usenet = 0;
                }
            }
        }

        /// <summary>
        /// A conquest stage fought from its chapter: its monsters fall, the score of its time goes to the server with the
        /// end, which counts it in the total that the state brings back, and the result (ConquerResult) shows it; its return
        /// leaves the fight for the main city.
        /// </summary>
        [Fact]
        public void AConquestStagesWinReportsItsScoreWhichTheServerCountsInTheTotal()
        {
            using (TestGame g = StartConquest())
            {
                try
                {
                    OpenConquest(g);
                    Click(g, Map + "Texture/0");
                    g.Until(() => Launcher.Commands.Find(Chapter + "Scroll/Grid/1/Stages/1-0") != null);
                    Click(g, Chapter + "TeamPanel/TeamSet");
                    g.Until(() => Launcher.Commands.Find("UIRoot/ConquerTeamUI/BG/Items/102") != null);
                    Click(g, "UIRoot/ConquerTeamUI/BG/Items/102");
                    Click(g, "UIRoot/ConquerTeamUI/BG/BtnOK");
                    g.Until(() => ConquerMgr.Instance.CardIdList.Count == 1);
                    Click(g, Chapter + "Scroll/Grid/1/Stages/1-0");
                    Click(g, Chapter + "StageDetail/BtnFight");
                    g.Until(() => CoreEntry.InFightScene && CoreEntry.GameStart && MainRole.Instance.mapid == 15001 && CoreEntry.gGameMgr.ActorBaseList.Count > 1);
                    Assert.Equal(0, FbPassMgr.Instance.GetConquerAllScore());
                    foreach (ActorBase monster in CoreEntry.gGameMgr.ActorBaseList.FindAll(a => a.m_resID == 9001))
                    {
                        monster.OnDamage(monster.curHp, 0, false, null);
                    }
                    const string result = "UI/UIRoot/ConquerTheWorld/ConquerResult/";
                    g.Until(() => Active(result + "Win/Score") && FbPassMgr.Instance.GetConquerAllScore() > 0);
                    Assert.Equal(Label(result + "Win/Score"), FbPassMgr.Instance.GetConquerAllScore().ToString());
                    g.Until(() => Active(result + "GoNext"));
                    Click(g, result + "GoNext");
                    g.Until(() => MainRole.Instance.mapid == 1 && !CoreEntry.InFightScene);
                    // Back on the chapter, its stage's detail closes (and stops listening for entries).
                    g.Until(() => Active(Chapter + "StageDetail/BtnClose"));
                    Click(g, Chapter + "StageDetail/BtnClose");

                    // A score for a stage the role is not in counts nothing: the state comes back with the same total.
                    int total = FbPassMgr.Instance.GetConquerAllScore(), states = 0;
                    EventMgr.EventFunction onState = (ge, p) => states++;
                    CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_CONQUER_STATE, onState);
                    NetLogicGame.Instance.sendReqConquerScore(15002, 5000);
                    g.Until(() => states == 1);
                    CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_CONQUER_STATE, onState);
                    Assert.Equal(total, FbPassMgr.Instance.GetConquerAllScore());
                }
                finally
                {
                    NetLogicLogin.Instance.usenet = 0;
                }
            }
        }
    }

    /// <summary>The expedition's reroll, prize and reset, and the mine's detail, team, challenge and claim, against the game server's stand-in.</summary>
    [Collection("Engine")]
    public class ExpeditionAndMinePagesTests
    {

        private static bool Active(string path)
        {
            GameObject go = Launcher.Commands.Find(path);
            return go != null && go.activeInHierarchy;
        }

        private static void Click(TestGame g, string path)
        {
            Assert.StartsWith("ok", Launcher.Commands.Click(path));
            g.Frames(10);
        }

        /// <summary>A started game: the game's statics, which an earlier test of the process may have left in a fight, back on the login page first.</summary>
        private static TestGame Start(int level)
        {
            CoreEntry.SetGamePage(CoreEntry.GAME_PAGE.LOGIN);
            return new TestGame(level);
        }

        /// <summary>
        /// The expedition's reroll takes the server's next abilities at the table's price; a passed stage's box gives the
        /// server's prize and moves the expedition on; its one reset of the day starts it over, and a second is refused
        /// (the server keeps the stage passed since).
        /// </summary>
        [Fact]
        public void ExpeditionRerollsTheAbilitiesGivesThePassedStagesPrizeAndResetsOnce()
        {
            using (TestGame g = Start(level: 20))
            {
                const string ui = "UIRoot/YuanZhengUI/", ready = "UIRoot/ChallengeReady/SmallBG/";
                ((PlayerAttr)CardMgr.Instance.CurTeam[0]).SetLevel(20);
                YuanZhengMgr.Instance.InitTeamData();
                MainPanelMgr.Instance.ShowPanel("HuoDong");
                g.Frames(10);
                Click(g, "UIRoot/HuoDong/Scroll/Grid/HuoDongItem8");
                g.Until(() => Launcher.Commands.Find(ui + "Enemy/LabelPower") != null && Label(ui + "Enemy/LabelPower") == "5000");
                Click(g, ui + "Right/ButtonChallenge");
                Click(g, ready + "ButtonUse");
                g.Until(() => Label(ready + "Buffs/1/Desc") == "破甲");
                Assert.Equal("20", Label(ready + "ButtonUse/LabelPrice"));
                g.Until(() => MainRole.Instance.yuanbao == 40);

                // Stage 1 is fought and won.
                MainPanelMgr.Instance.HideDialog("ChallengeReady");
                g.Frames(5);
                ExpeditionMineAndConquestFightsTests.FightTheExpeditionsStage(g, win: true);
                g.Until(() => Active(ui + "Scroll View/Grid/0/SpriteBox/SpriteHint"));
                int money = MainRole.Instance.money;
                Click(g, ui + "Scroll View/Grid/0");
                g.Until(() => Label(ui + "Right/LabelNameCur") == "第2/3关");
                Assert.Equal(money + 1000, MainRole.Instance.money);

                Click(g, ui + "Right/ButtonReset");
                g.Until(() => Label(ui + "Right/LabelNameCur") == "第1/3关" && Label(ui + "Right/LabelResetTimes") == "剩余重置次数: 0");
                ExpeditionMineAndConquestFightsTests.FightTheExpeditionsStage(g, win: true);
                Click(g, ui + "Right/ButtonReset");
                g.Until(() => Active(ui + "Scroll View/Grid/0/SpriteBox/SpriteHint"));
                Assert.Equal("剩余重置次数: 0", Label(ui + "Right/LabelResetTimes"));
            }
        }

        /// <summary>
        /// A mine's detail shows its row and robot and the server's attempts left; its challenge opens the team (the
        /// role's team first), refuses an empty one, sends the team, then the challenge, which the server allows (its fight,
        /// map 808); won, the screen asks to move in, and its claim makes the mine the role's.
        /// </summary>
        [Fact]
        public void MineDetailSetsTheTeamChallengesAndClaimsTheWonMine()
        {
            using (TestGame g = Start(level: 25))
            {
                const string mine = "UIRoot/MinecrackPanel/", seat = mine + "Area/Grid/MiningAreaPanel/Seat1/SIngleMiningBtn";
                const string detail = mine + "SelectMiningBtnDesPanel/", team = detail + "CommonTeamSetUI/";
                MainPanelMgr.Instance.ShowPanel("PKPanel");
                g.Frames(10);
                Click(g, "UIRoot/PKPanel/Scroll/Grid/a9");
                g.Until(() => Launcher.Commands.Find(seat + "/Name") != null && MiningcrackData.Instance.mMineralWarcraftSeftData.warnum == 5);
                Click(g, seat);
                Assert.Equal("初级矿一", Label(detail + "Name"));
                Assert.Equal("剩余挑战次数：5", Label(detail + "AtkTimes"));
                Assert.Equal(Label(seat + "/Name"), Label(detail + "RoleName"));
                Click(g, detail + "AtkBtn");
                string card = team + "Cards/Scroll/Grid/TeamSetSingleRoleItem";
                Assert.True(Active(card + "/Select"));
                Click(g, card);
                Click(g, team + "GoBtn");
                Assert.Equal("请选择队伍", ((Tips)MainPanelMgr.Instance.GetPanel("Tips")).mContent.text);
                Click(g, card);
                Click(g, team + "GoBtn");
                g.Until(() => MiningcrackData.Instance.mMiningIndex == 101 && CoreEntry.PanelNameBeforeEnterGame == "MinecrackPanel");

                // The fight is won and its result's return goes back to the mine's screen; the mine's fight type, which
                // nothing in the game sets back, is put back for the tests that follow.
                string robot = MiningcrackData.Instance.TempKuangDongRoleName;
                ExpeditionMineAndConquestFightsTests.WinTheMinesFight(g);
                PvpPlayerDataSource.Instance.GongChengType = PvpPlayerDataSource.GONGCHENG_TYPE.NORMAL;
                g.Until(() => Active(mine + "SelectMinecrackMsgBox"));
                Assert.Contains(robot, Label(mine + "SelectMinecrackMsgBox/Msg"));
                Assert.Equal("[aeccff]当日剩余次数[-]：[25ea00]3/3[-]", Label(mine + "SelectMinecrackMsgBox/LeftNum"));
                g.Frames(2);
                Click(g, mine + "SelectMinecrackMsgBox/SureBtn");
                g.Until(() => Label(seat + "/Name") == MainRole.Instance.name && MiningcrackData.Instance.mMineralWarcraftSeftData.holdnum == 2);
                Assert.Equal(4, MiningcrackData.Instance.mMineralWarcraftSeftData.warnum);
            }
        }
    }
}
