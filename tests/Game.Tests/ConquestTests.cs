using System.Collections.Generic;
using RENNOTIA;
using UnityEngine;
using Xunit;
using TestGame = Game.Tests.ModesTests.Game;
using static Game.Tests.MainScreenSession;

namespace Game.Tests
{
    /// <summary>The conquest's chapter map, its stages' challenge and the sweep, against the game server's stand-in.</summary>
    [Collection("Engine")]
    public class ConquestChapterTests
    {
        private const string Map = "UIRoot/ConquerMapPanel/";
        private const string Chapter = "UIRoot/ConquerChapterPanel/";
        private const string Detail = Chapter + "StageDetail/";
        /// <summary>The role's first card.</summary>
        private const int Card = 102;


        private static string TipText()
        {
            Tips tips = MainPanelMgr.Instance.GetPanel("Tips") as Tips;
            return tips != null && tips.gameObject.activeInHierarchy ? tips.mContent.text : null;
        }

        private static void Click(TestGame g, string path)
        {
            Assert.StartsWith("ok", Launcher.Commands.Click(path));
            g.Frames(10);
        }

        /// <summary>
        /// A started game whose role has its first card (of level 20, the least the conquest takes); no connection, page
        /// or conquest team an earlier test of the process left stays.
        /// </summary>
        private static TestGame Start()
        {
            EngineLoop.Quit();
            CoreEntry.netMgr = null;
            CoreEntry.SetGamePage(CoreEntry.GAME_PAGE.LOGIN);
            ConquerMgr.Instance.CardIdList.Clear();
            ConquerMgr.Instance.TeamHPDict.Clear();
            ConquerChapterPanel.ResetJump();
            // The login screen's online login sets it; the test logs in through the net layer.
            NetLogicLogin.Instance.usenet = 1;
            TestGame g = new TestGame(level: 25);
            g.Until(() => CardMgr.Instance.CardList.Count > 0);
            CardMgr.Instance.getCard(Card).SetLevel(20);
            return g;
        }

        /// <summary>The game's statics back as at a start: no fight, the login page, the net unused.</summary>
        private static void End()
        {
            CoreEntry.GameStart = false;
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_FuBen_exit, null);
            CoreEntry.leaveFight();
            CoreEntry.SetGamePage(CoreEntry.GAME_PAGE.LOGIN);
            NetLogicLogin.Instance.usenet = 0;
        }

        private static void OpenMap(TestGame g)
        {
            MainPanelMgr.Instance.ShowPanel("HuoDong");
            g.Frames(10);
            Click(g, "UIRoot/HuoDong/Scroll/Grid/HuoDongItem18");
            g.Until(() => Launcher.Commands.Find(Map + "ResetTime") != null && Label(Map + "ResetTime").StartsWith("今日可重置次数"));
        }

        /// <summary>
        /// An open chapter shows its stages (ConquerTheWorld's maps, named from MapDesc), the one to challenge lit; a locked
        /// stage's detail can't be challenged, nor one with no team; the team set goes to the server; the server refuses a
        /// locked stage and lets the role into the open one, whose fight's scene loads.
        /// </summary>
        [Fact]
        public void AnOpenChapterShowsItsStagesAndTheServerLetsInOnlyTheOpenOne()
        {
            using (TestGame g = Start())
            {
                try
                {
                    OpenMap(g);
                    Click(g, Map + "Texture/0");
                    g.Until(() => Launcher.Commands.Find(Chapter + "Scroll/Grid/1/Stages/1-7") != null);
                    Assert.Equal("黄巾之乱", Label(Chapter + "MapName"));
                    Assert.Equal("黄巾初起", Label(Chapter + "Scroll/Grid/1/Stages/1-0/Name"));
                    Assert.Equal(0, Launcher.Commands.Find(Chapter + "Scroll/Grid/1/Stages/1-0/Light").transform.localPosition.z);
                    Assert.Equal(-10000, Launcher.Commands.Find(Chapter + "Scroll/Grid/1/Stages/1-1/Light").transform.localPosition.z);

                    Click(g, Chapter + "Scroll/Grid/1/Stages/1-1");
                    Assert.Equal("未开启", Label(Detail + "BtnFight/Label"));
                    Click(g, Chapter + "Scroll/Grid/1/Stages/1-0");
                    Assert.Equal("闯关", Label(Detail + "BtnFight/Label"));
                    Click(g, Detail + "BtnFight");
                    Assert.Equal("没有选择上阵武将，无法进入战斗", TipText());

                    Click(g, Chapter + "TeamPanel/TeamSet");
                    g.Until(() => Launcher.Commands.Find("UIRoot/ConquerTeamUI/BG/Items/" + Card) != null);
                    Click(g, "UIRoot/ConquerTeamUI/BG/Items/" + Card);
                    Click(g, "UIRoot/ConquerTeamUI/BG/BtnOK");
                    g.Until(() => ConquerMgr.Instance.CardIdList.Count == 1);

                    NetLogicGame.Instance.sendEnterFuben(15002);
                    g.Frames(15);
                    Assert.Equal(1, MainRole.Instance.mapid);
                    Click(g, Detail + "BtnFight");
                    g.Until(() => MainRole.Instance.mapid == 15001 && Application.loadedLevelName == "Fuben101");
                    Assert.Equal("ConquerChapterPanel", CoreEntry.PanelNameBeforeEnterGame);
                }
                finally
                {
                    End();
                }
            }
        }

        /// <summary>
        /// The chapter's team screen, closed and opened again, lists the role's card again; the chapter screen opened a
        /// second time holds each open chapter's page once.
        /// </summary>
        [Fact]
        public void TheTeamAndChapterScreensOpenedAgainListTheirRowsOnce()
        {
            using (TestGame g = Start())
            {
                try
                {
                    OpenMap(g);
                    Click(g, Map + "Texture/0");
                    for (int i = 0; i < 2; i++)
                    {
                        g.Until(() => Launcher.Commands.Find(Chapter + "TeamPanel/TeamSet") != null);
                        Click(g, Chapter + "TeamPanel/TeamSet");
                        g.Until(() => Launcher.Commands.Find("UIRoot/ConquerTeamUI/BG/Items/" + Card) != null);
                        Click(g, "UIRoot/ConquerTeamUI/BG/BtnCancel");
                        g.Frames(30);
                    }
                    g.Until(() => Launcher.Commands.Find(Chapter + "Scroll/Grid/1/Stages/1-7") != null);
                    MainPanelMgr.Instance.ShowPanel("PanelMainUI");
                    g.Frames(10);
                    OpenMap(g);
                    Click(g, Map + "Texture/0");
                    g.Until(() => Launcher.Commands.Find(Chapter + "Scroll/Grid/1/Stages/1-7") != null);
                    Assert.Equal(1, Launcher.Commands.Find(Chapter + "Scroll/Grid").transform.childCount);
                }
                finally
                {
                    End();
                }
            }
        }

        /// <summary>
        /// The sweep goes to the server: with nothing passed it answers none; with the first chapter passed, a sweep before
        /// a reset is refused by the map, and after it the server sweeps the chapter's eight stages, gives their gold and
        /// shows them in the sweep's result; a second sweep since the reset is refused.
        /// </summary>
        [Fact]
        public void TheServerSweepsTheChapterPassedBeforeOnceAReset()
        {
            List<int> counts = new List<int>();
            EventMgr.EventFunction onSweep = (ge, p) => counts.Add((p.msgParameter as MsgData_sBushidoSweepResult).count);
            using (TestGame g = Start())
            {
                try
                {
                    CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_CONQUER_SWEEP_RESULT, onSweep);
                    NetLogicGame.Instance.sendReqConquerSweep();
                    g.Until(() => counts.Count == 1);
                    Assert.Equal(0, counts[0]);
                    for (ushort m = 15001; m <= 15008; m++)
                    {
                        NetLogicGame.Instance.sendEnterFuben(m);
                        NetLogicGame.Instance.sendCompleteFubenTarget(m, 0, 1);
                        NetLogicGame.Instance.sendFinishFuben(m, 1, 0, new List<MsgData_cCheckProp>());
                    }
                    NetLogicGame.Instance.sendGetFubenPassList();
                    g.Until(() => FbPassMgr.Instance.GetPassData(15008)?.times == 1);

                    OpenMap(g);
                    Assert.Equal("黄巾之乱", Label(Map + "Highest"));
                    Click(g, Map + "BtnSweep");
                    Assert.Equal("没有可扫荡关卡", TipText());
                    Click(g, Map + "Reset/BtnReset");
                    g.Until(() => Label(Map + "ResetTime") == "今日可重置次数0");
                    int money = MainRole.Instance.money;
                    Click(g, Map + "BtnSweep");
                    g.Until(() => Launcher.Commands.Find("UIRoot/ConquerSweepPanel/BG/Scroll/Grid/ConquerSweepItem[7]") != null);
                    Assert.Equal(8, counts[1]);
                    g.Until(() => MainRole.Instance.money == money + 8 * 50);
                    Click(g, "UIRoot/ConquerSweepPanel/BG/BtnClose");
                    Click(g, Map + "BtnSweep");
                    Assert.Equal("没有可扫荡关卡", TipText());
                    Assert.Equal(2, counts.Count);
                }
                finally
                {
                    CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_CONQUER_SWEEP_RESULT, onSweep);
                    End();
                }
            }
        }
    }

    /// <summary>The royal-city war's map and the conquest's map, opened from the battles screen after a login against the game server's stand-in.</summary>
    [Collection("Engine")]
    public class RoyalCityAndConquestMapTests
    {

        private static string TipText()
        {
            Tips tips = MainPanelMgr.Instance.GetPanel("Tips") as Tips;
            return tips != null && tips.gameObject.activeInHierarchy ? tips.mContent.text : null;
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
        /// The royal-city war's map shows its six countries, each a touch that the code takes by its index;
        /// the top bar's return, once the bar is up, leads back to the battles screen.
        /// </summary>
        [Fact]
        public void RoyalCityMapShowsTheCountriesAndReturnsToTheBattles()
        {
            using (TestGame g = Start(level: 1))
            {
                const string map = "UIRoot/NewZhengZhanTianXiaMapUI/世界地图/";
                MainPanelMgr.Instance.ShowPanel("HuoDong");
                g.Frames(10);
                Click(g, "UIRoot/HuoDong/Scroll/Grid/HuoDongItem12");
                Assert.Equal("东瀛", Label(map + "0"));
                Assert.Equal("吐蕃", Label(map + "5"));
                Click(g, map + "3");
                Assert.Equal("NewZhengZhanTianXiaMapUI", MainPanelMgr.Instance.CurPanelName);
                Click(g, "UIRoot/CommonTopBar/Top/BtnReturn");
                g.Until(() => MainPanelMgr.Instance.CurPanelName == "HuoDong");
            }
        }

        /// <summary>
        /// The conquest's map shows the ConquerTheWorld chapters past the role's progress masked, the resets the
        /// server's state leaves and the next one's price; a masked chapter and a sweep with nothing passed are refused;
        /// a reset goes to the server, which takes its yuanbao, and the day's last used, another is refused.
        /// </summary>
        [Fact]
        public void ConquestMapRefusesALockedChapterAndTheServerTakesTheDaysReset()
        {
            using (TestGame g = Start(level: 25))
            {
                const string panel = "UIRoot/ConquerMapPanel/";
                MainPanelMgr.Instance.ShowPanel("HuoDong");
                g.Frames(10);
                Click(g, "UIRoot/HuoDong/Scroll/Grid/HuoDongItem18");
                g.Until(() => Launcher.Commands.Find(panel + "ResetTime") != null && Label(panel + "ResetTime") == "今日可重置次数1");
                Assert.Equal("20", Label(panel + "Reset/Cost"));
                Assert.Equal("无", Label(panel + "Highest"));
                UISprite open = Launcher.Commands.Find(panel + "Texture/0/Name").GetComponent<UISprite>(), locked = Launcher.Commands.Find(panel + "Texture/1/Name").GetComponent<UISprite>();
                Assert.Equal(Color.white, open.color);
                Assert.Equal(Color.gray, locked.color);
                Assert.NotSame(open.atlas, locked.atlas);
                Click(g, panel + "Texture/1");
                Assert.Equal("章节尚未开启", TipText());
                Click(g, panel + "BtnSweep");
                Assert.Equal("没有可扫荡关卡", TipText());
                Click(g, panel + "Reset/BtnReset");
                g.Until(() => Label(panel + "ResetTime") == "今日可重置次数0" && MainRole.Instance.yuanbao == 30);
                Assert.Equal("50", Label(panel + "Reset/Cost"));
                Click(g, panel + "Reset/BtnReset");
                Assert.Equal("今日无剩余重置次数", TipText());
            }
        }
    }

    /// <summary>The conquest's ranking screens (ConquerRankPanel, ConquerRankListPanel, ConquerRankNextReward) against the game server's stand-in.</summary>
    [Collection("Engine")]
    public class ConquestRankingTests
    {
        private const string Rank = "UIRoot/ConquerRankPanel/";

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

        /// <summary>An online game of a new role; with a score, the role won the conquest's first stage and reported it.</summary>
        private static TestGame Start(ushort score)
        {
            CoreEntry.SetGamePage(CoreEntry.GAME_PAGE.LOGIN);
            EngineLoop.Quit();
            CoreEntry.netMgr = null;
            ConquerChapterPanel.ResetJump();
            NetLogicLogin.Instance.usenet = 1;
            TestGame g = new TestGame(25);
            g.Until(() => CardMgr.Instance.CardList.Count > 0);
            if (score > 0)
            {
                NetLogicGame.Instance.sendEnterFuben(15001);
                NetLogicGame.Instance.sendCompleteFubenTarget(15001, 0, 1);
                NetLogicGame.Instance.sendFinishFuben(15001, 1, 0, new List<MsgData_cCheckProp>());
                NetLogicGame.Instance.sendReqConquerScore(15001, score);
                g.Until(() => FbPassMgr.Instance.GetConquerAllScore() == score);
                g.Frames(10);
                if (CoreEntry.InFightScene)
                {
                    g.Until(() => LoadingWindowImpl.getIsLoaded());
                    GameMgr.QuitGame();
                    g.Until(() => MainRole.Instance.mapid == 1 && !CoreEntry.InFightScene);
                }
            }
            return g;
        }

        /// <summary>The conquest's map (HuoDong's HuoDongItem18), then its rank button: the ranking comes from the server.</summary>
        private static void OpenRank(TestGame g)
        {
            MainPanelMgr.Instance.ShowPanel("HuoDong");
            g.Frames(10);
            Click(g, "UIRoot/HuoDong/Scroll/Grid/HuoDongItem18");
            g.Until(() => Active("UIRoot/ConquerMapPanel/BtnRank"));
            Click(g, "UIRoot/ConquerMapPanel/BtnRank");
            g.Until(() => Active(Rank + "Right/MyRank/MyRank/MyRank") && Label(Rank + "Right/MyRank/MyRank/MyRank").Length > 0);
        }

        /// <summary>
        /// A role that won a conquest stage is first of the ranking by its score: the rank screen shows its place, score and
        /// row 1 of ConquerAward; its list holds its row; the reward is given once, a second claim is refused with nothing.
        /// </summary>
        [Fact]
        public void TheConquestsRankingShowsTheRoleByItsScoreAndItsRewardIsGivenOnce()
        {
            List<MsgData_sBushidoRankPrizeResult> prizes = new List<MsgData_sBushidoRankPrizeResult>();
            EventMgr.EventFunction onPrize = (ge, p) => prizes.Add(p.msgParameter as MsgData_sBushidoRankPrizeResult);
            using (TestGame g = Start(300))
            {
                try
                {
                    OpenRank(g);
                    Assert.Equal("1", Label(Rank + "Right/MyRank/MyRank/MyRank"));
                    Assert.Equal("300", Label(Rank + "Right/MyScore/MyScore/MyScore"));
                    Assert.Equal(MainRole.Instance.name, Label(Rank + "RankInfo/Info0/Sprite/LabelName"));
                    Assert.False(Active(Rank + "RankInfo/Info1"));
                    Assert.Equal("上周排名可领取", Label(Rank + "Right/RewardTips/RewardTips"));
                    Assert.Equal("10", Label(Rank + "Right/801/RewardNum0"));

                    Click(g, Rank + "Right/ButtonRank");
                    g.Until(() => Launcher.Commands.Find("UIRoot/ConquerRankListPanel/BG/Panel/ItemRoot/ConquerRankItem/Label_Score") != null);
                    Assert.Equal("300", Label("UIRoot/ConquerRankListPanel/BG/Panel/ItemRoot/ConquerRankItem/Label_Score"));
                    Assert.Equal("1", Label("UIRoot/ConquerRankListPanel/BG/My/MyRank"));
                    Click(g, "UIRoot/ConquerRankListPanel/BG/BtnClose");

                    int medals = BagMgr.Instance.GetItemCountByItemID(801);
                    CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_CONQUER_REWARD, onPrize);
                    Click(g, Rank + "Right/GetBtn");
                    g.Until(() => prizes.Count == 1 && BagMgr.Instance.GetItemCountByItemID(801) == medals + 10);
                    Assert.False(Active(Rank + "Right/GetBtn"));
                    NetLogicGame.Instance.sendReqConquerReward();
                    g.Until(() => prizes.Count == 2);
                    Assert.Equal(1, prizes[1].state);
                    Assert.Equal(0, prizes[1].count);
                    Assert.Equal(medals + 10, BagMgr.Instance.GetItemCountByItemID(801));
                }
                finally
                {
                    CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_CONQUER_REWARD, onPrize);
                    NetLogicLogin.Instance.usenet = 0;
                }
            }
        }

        /// <summary>
        /// A role with no conquest score is not ranked: the screen says so, its claim is refused by the client and by the
        /// server (state 2, nothing given), and the next tier shown is ConquerAward's last row.
        /// </summary>
        [Fact]
        public void AnUnrankedRolesRewardIsRefusedAndItsNextTierIsTheLastRow()
        {
            List<MsgData_sBushidoRankPrizeResult> prizes = new List<MsgData_sBushidoRankPrizeResult>();
            EventMgr.EventFunction onPrize = (ge, p) => prizes.Add(p.msgParameter as MsgData_sBushidoRankPrizeResult);
            using (TestGame g = Start(0))
            {
                try
                {
                    OpenRank(g);
                    Assert.Equal("未入榜", Label(Rank + "Right/MyRank/MyRank/MyRank"));
                    Assert.Equal("上周奖励不能领取", Label(Rank + "Right/RewardTips/RewardTips"));
                    Assert.False(Active(Rank + "RankInfo/Info0"));

                    Click(g, Rank + "Right/LabelNextAward");
                    g.Until(() => Active("UIRoot/ConquerRankNextReward/BG/LabelNextRank"));
                    Assert.Equal("目标排名:3", Label("UIRoot/ConquerRankNextReward/BG/LabelNextRank"));
                    Assert.Equal("2", Label("UIRoot/ConquerRankNextReward/BG/Center/301/RewardNum1"));

                    CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_CONQUER_REWARD, onPrize);
                    Assert.False(Active(Rank + "Right/GetBtn"));
                    NetLogicGame.Instance.sendReqConquerReward();
                    g.Until(() => prizes.Count == 1);
                    Assert.Equal(2, prizes[0].state);
                    Assert.Equal(0, prizes[0].count);
                }
                finally
                {
                    CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_CONQUER_REWARD, onPrize);
                    NetLogicLogin.Instance.usenet = 0;
                }
            }
        }
    }
}
