using RENNOTIA;
using UnityEngine;
using Xunit;
using TestGame = Game.Tests.Screens3Tests.Game;
using static Game.Tests.MainScreenSession;

namespace Game.Tests
{
    /// <summary>
    /// The treasure hunt's snatches and truce and the beasts' rooms (issue 13, indiana5), opened from the game's own
    /// screens after a login against the game server's stand-in.
    /// </summary>
    [Collection("Engine")]
    public class Indiana5Tests
    {
        /// <summary>A started game; the bag, which outlives an earlier game of the process, starts empty (and is emptied after the pieces taken).</summary>
        private static TestGame Start(int level)
        {
            CoreEntry.SetGamePage(CoreEntry.GAME_PAGE.LOGIN);
            BagMgr.Instance.ClearData();
            return new TestGame(level);
        }

        private static void Click(TestGame g, string path)
        {
            Assert.StartsWith("ok", Launcher.Commands.Click(path));
            g.Frames(10);
        }

        private static void OpenHunt(TestGame g)
        {
            MainPanelMgr.Instance.ShowPanel("HuoDong");
            g.Frames(10);
            Click(g, "UIRoot/HuoDong/Scroll/Grid/HuoDongItem2");
            Assert.Equal("IndianaPanel", MainPanelMgr.Instance.CurPanelName);
        }

        /// <summary>
        /// A missing piece opens the hunt for it: the robots nearest the role's level, from the server; a snatch
        /// costs 2 huoli and starts the fight, whose end the server settles: the first won fight misses the piece
        /// (IndianaResult says so), the second takes it into the bag (the robots' rate is one in two).
        /// </summary>
        [Fact]
        public void HuntListsTheServersTargetsAndAWonSnatchTakesThePieceAtItsRate()
        {
            using (TestGame g = Start(level: 10))
            {
                OpenHunt(g);
                Click(g, "UIRoot/IndianaPanel/Pieces/Piece0");
                Assert.Equal("IndianaFight", MainPanelMgr.Instance.CurPanelName);
                g.Until(() => Label("UIRoot/IndianaFight/Enemies/Enemy0/PlayerNameLabel") == "黑山贼");
                Assert.Equal("白波军", Label("UIRoot/IndianaFight/Enemies/Enemy1/PlayerNameLabel"));
                for (int round = 0; round < 2; round++)
                {
                    MainPanelMgr.Instance.ShowPanel("IndianaFight");
                    g.Frames(5);
                    Click(g, "UIRoot/IndianaFight/Enemies/Enemy0/BtnQiangDuo");
                    // The fight itself is not run here: its end reports a win, as the fight's managers do.
                    NetLogicGame.Instance.sendReqDuoBaoFinish(1);
                    g.Until(() => Launcher.Commands.Find("UIRoot/IndianaResult/Result2/YiHuoDeLabel") != null);
                    Assert.Equal(round == 0 ? "没有获得碎片!" : "你获得了：", Label("UIRoot/IndianaResult/Result2/YiHuoDeLabel"));
                    MainPanelMgr.Instance.GetPanel("IndianaResult").Hide(true);
                }
                g.Until(() => BagMgr.Instance.GetItemCountByItemID(1001) == 1);
                Assert.Equal(96, MainRole.Instance.huoli);
                Click(g, "UIRoot/IndianaFight/BtnClose");
                BagMgr.Instance.ClearData();
            }
        }

        /// <summary>Without 2 huoli a snatch is refused before any request.</summary>
        [Fact]
        public void SnatchWithoutHuoliIsRefused()
        {
            using (TestGame g = Start(level: 10))
            {
                OpenHunt(g);
                Click(g, "UIRoot/IndianaPanel/Pieces/Piece1");
                g.Until(() => Label("UIRoot/IndianaFight/Enemies/Enemy0/PlayerNameLabel") == "黑山贼");
                MainRole.Instance.huoli = 1;
                Click(g, "UIRoot/IndianaFight/Enemies/Enemy0/BtnQiangDuo");
                Assert.Equal("活力不足!", Label("UIRoot/TipsDialog/Content"));
                Assert.Equal(1, MainRole.Instance.huoli);
                Click(g, "UIRoot/IndianaFight/BtnClose");
            }
        }

        /// <summary>
        /// The truce: without a token the buy page shows its price; buying takes the yuanbao and the server's truce
        /// time counts down on the hunt; a token dearer than the yuanbao left opens the recharge instead.
        /// </summary>
        [Fact]
        public void TruceIsBoughtForItsPriceAndRefusedWithoutTheYuanbao()
        {
            using (TestGame g = Start(level: 10))
            {
                const string truce = "UIRoot/IndianaPanel/MianZhanPanel/";
                OpenHunt(g);
                g.Until(() => MainRole.Instance.yuanbao == 50);
                Click(g, "UIRoot/IndianaPanel/BtnMianZhan");
                Click(g, truce + "Dlg/Items/0");
                Assert.Equal("20", Label(truce + "Buy/Price"));
                Click(g, truce + "Buy/BtnBuy");
                g.Until(() => MainRole.Instance.yuanbao == 30);
                g.Until(() => Label("UIRoot/IndianaPanel/MainZhanTime").StartsWith("00:59:"));
                Click(g, truce + "Buy/BtnClose");
                Click(g, truce + "Dlg/Items/1");
                Click(g, truce + "Buy/BtnBuy");
                Assert.NotNull(Launcher.Commands.Find("UIRoot/TipsChongZhi"));
                Assert.Equal(30, MainRole.Instance.yuanbao);
            }
        }

        /// <summary>
        /// The pieces' screen (a task's goto opens it) shows the treasure's pieces the bag holds; a missing one lists the
        /// server's targets, and a challenge starts the fight. Each snatch gives the day's points: at 100 the award is
        /// claimed once (money from the server), and claiming again is refused. The record lists the snatches.
        /// </summary>
        [Fact]
        public void PiecesScreenSnatchesGivePointsWhoseAwardIsClaimedOnce()
        {
            using (TestGame g = Start(level: 10))
            {
                const string enemy = "UIRoot/DuoBaoEnemyUI/SmallBG/Scroll/Grid/10/";
                AchieveMgr.Instance.OnGoToActiveTarget("DuoBaoUI");
                g.Frames(10);
                Assert.Equal("0", Label("UIRoot/DuoBaoUI/Container/Parts/1003/Number"));
                for (int round = 0; round < 2; round++)
                {
                    Click(g, "UIRoot/DuoBaoUI/Container/Parts/1003");
                    g.Until(() => Launcher.Commands.Find(enemy + "Name") != null);
                    Assert.Equal("黑山贼", Label(enemy + "Name"));
                    Click(g, enemy + "ButtonChallenge");
                    // The fight itself is not run here: its end reports a win, as the fight's managers do.
                    NetLogicGame.Instance.sendReqDuoBaoFinish(1);
                    g.Until(() => MainRole.Instance.huoli == 98 - 2 * round);
                    Click(g, "UIRoot/DuoBaoEnemyUI/SmallBG/ButtonReturn");
                }
                g.Until(() => DuoBaoMgr.Instance.GetDuoBaoPoint() == 100);
                Click(g, "UIRoot/DuoBaoUI/ButtonRecord");
                g.Until(() => Launcher.Commands.Find("UIRoot/DuoBaoRecordUI/SmallBG/Scroll/Grid/DuoBaoRecordItem/Label0") != null);
                Assert.Contains("黑山贼", Label("UIRoot/DuoBaoRecordUI/SmallBG/Scroll/Grid/DuoBaoRecordItem/Label0"));
                Click(g, "UIRoot/DuoBaoRecordUI/大黑背景");
                Click(g, "UIRoot/DuoBaoUI/ButtonJiFen");
                Assert.Equal("100", Label("UIRoot/DuoBaoPointAwardPanel/ScaleContainer/LabelCurrPoint"));
                int money = MainRole.Instance.money;
                Click(g, "UIRoot/DuoBaoPointAwardPanel/ScaleContainer/ButtonGetAward");
                g.Until(() => MainRole.Instance.money == money + 1000);
                g.Until(() => !DuoBaoMgr.Instance.IsAlreadyReceive(1));
                Click(g, "UIRoot/DuoBaoPointAwardPanel/ScaleContainer/ButtonGetAward");
                Assert.Equal("没有可领取奖励", TipText());
                NetLogicGame.Instance.SendReqDouBaoJifenAward(1);
                g.Frames(10);
                Assert.Equal(money + 1000, MainRole.Instance.money);
                MainPanelMgr.Instance.GetPanel("DuoBaoUI").Hide(true);
                BagMgr.Instance.ClearData();
            }
        }

        private static string TipText()
        {
            Tips tips = MainPanelMgr.Instance.GetPanel("Tips") as Tips;
            return tips != null && tips.gameObject.activeInHierarchy ? tips.mContent.text : null;
        }
    }
}
