using System.Collections.Generic;
using RENNOTIA;
using UnityEngine;
using Xunit;
using TestGame = Game.Tests.Screens3Tests.Game;
using static Game.Tests.MainScreenSession;

namespace Game.Tests
{
    /// <summary>The conquest's ranking screens (ConquerRankPanel, ConquerRankListPanel, ConquerRankNextReward; issue 13) against the game server's stand-in.</summary>
    [Collection("Engine")]
    public class ConquerRank7Tests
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
