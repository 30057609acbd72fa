using System;
using System.IO;
using RENNOTIA;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Items, shops and recharge: the month cards' page of the activity screen, the jewel guess, the mall's
    /// daily counts and the recharge-back's days, with a new role logged in from the Launcher against the game server's stand-in.
    /// </summary>
    [Collection("Engine")]
    public class MonthCardsGuessAndMallTests : IDisposable
    {
        private readonly MainScreenSession mSession;
        private static readonly StringWriter sLog = new StringWriter();

        public MonthCardsGuessAndMallTests()
        {
            Console.SetError(sLog);
            BagMgr.Instance.ClearData();
            CoreEntry.SetGamePage(CoreEntry.GAME_PAGE.LOGIN);
            // The role's data that an earlier game of the process left (the main screen's opened buttons ...) goes, as on a return to the login.
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_CLEANUP_USER_DATA, null);
            CoreEntry.netMgr = null;
            mSession = new MainScreenSession();
            MainScreenSession.Until(() => MainRole.Instance.money == 1000 && MainRole.Instance.yuanbao == 50);
            MainScreenSession.Frames(30);
        }

        public void Dispose()
        {
            mSession.Dispose();
            CoreEntry.SetGamePage(CoreEntry.GAME_PAGE.LOGIN);
        }

        [Fact]
        public void TheMonthCardsShowTheServersTermsBuyNothingUnpaidAndTheirAwardIsRefusedWithoutACard()
        {
            MainScreenSession.Click("UIRoot/PanelMainUI/Items/UpRightRoot/UpRightRoot_icon_yueka");
            Assert.Equal("$4.99", MainScreenSession.Label("UIRoot/MonthCardPanel/ScaleContainer/GameObject/leftsprite/leftGetCard/Label"));
            MainScreenSession.Click("UIRoot/MonthCardPanel/ScaleContainer/returnBtn");
            Assert.Null(Launcher.Commands.Find("UIRoot/MonthCardPanel"));
            MainScreenSession.Click("UIRoot/PanelMainUI/Items/UpRightRoot/UpRightRoot_icon_huodong");
            MainScreenSession.Until(() => Launcher.Commands.Find("UIRoot/OperationalActivityPanel/Left/Scroll/Grid/m_MonthCard") != null);
            MainScreenSession.Click("UIRoot/OperationalActivityPanel/Left/Scroll/Grid/m_MonthCard");
            const string card = "UIRoot/OperationalActivityPanel/MonthCardPanel/ScaleContainer/GameObject/leftsprite/";
            Assert.Equal("$4.99", MainScreenSession.Label(card + "leftGetCard/Label"));
            Assert.Equal("[aeccff]每日可领取100元宝\n持续[7bf02c]30[-]天", MainScreenSession.Label(card + "leftlabel"));
            Assert.Equal("300", MainScreenSession.Label(card + "leftNewDEsclabel"));

            MainScreenSession.Click(card + "leftGetCard");
            MainScreenSession.Frames(30);
            Assert.Equal("$4.99", MainScreenSession.Label(card + "leftGetCard/Label"));
            Assert.Equal(50, MainRole.Instance.yuanbao);

            var results = new System.Collections.Generic.List<MsgData_sGetEveryDayActivityAward>();
            EventMgr.EventFunction onAward = (ge, p) => results.Add((MsgData_sGetEveryDayActivityAward)p.msgParameter);
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_DAILYTASK_GETAWARD, onAward);
            NetLogicGame.Instance.sendDailyTaskGetAward((byte)CsvMgr.GetGlobalConfig().monthcardputuId);
            MainScreenSession.Until(() => results.Count == 1);
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_DAILYTASK_GETAWARD, onAward);
            Assert.Equal(1, results[0].result);
            MainScreenSession.Frames(30);
            Assert.Equal(50, MainRole.Instance.yuanbao);
            Assert.False(DailyTaskMgr.Instance.GetAward(3));
        }

        [Fact]
        public void TheJewelGuessOpensFromTheJewelScreenWinsAGemForYuanbaoThenGuessesFreeThenForGold()
        {
            MainScreenSession.Click("UIRoot/PanelMainUI/Items/BottomRightRoot/BottomRightRoot_icon_baoshi");
            MainScreenSession.Click("UIRoot/JewelUI/BtnGuess");
            const string ui = "UIRoot/JewelGuessUI/";
            Assert.EndsWith("山贼", MainScreenSession.Label(ui + "joinerSelectContainer/nameLabel"));
            Assert.Equal("20", MainScreenSession.Label(ui + "guessCenterContainer/guessStart/yuanbaoBg1/Label1"));
            Assert.Equal("免费1次", MainScreenSession.Label(ui + "guessCenterContainer/guessStart/freeguess"));
            int gems = BagMgr.Instance.GetItemCountByItemID(1401);
            // The awards: the gems of the quality above the opponent's.
            MainScreenSession.Click(ui + "guessCenterContainer/guessGift");
            Assert.Equal(1401, Launcher.Commands.Find("UIRoot/JewelGuessAwardsUI").GetComponentInChildren<JewelItem>().Info.ItemID);
            MainScreenSession.Click("UIRoot/JewelGuessAwardsUI/smallBackground/returnbtn");

            // The sure win takes the opponent's yuanbao, gives the gem, and the next opponent comes once the guess has played out.
            MainScreenSession.Click(ui + "guessCenterContainer/guessStart/guessStartItem3");
            MainScreenSession.Until(() => BagMgr.Instance.GetItemCountByItemID(1401) == gems + 1 && MainRole.Instance.yuanbao == 30
                && Launcher.Commands.Find("UIRoot/JewelGuessProcessUI") != null);
            Assert.NotNull(Launcher.Commands.Find("UIRoot/JewelGuessProcessUI"));
            MainScreenSession.Until(() => Launcher.Commands.Find("UIRoot/JewelGuessProcessUI") == null);
            Assert.EndsWith("游侠", MainScreenSession.Label(ui + "joinerSelectContainer/nameLabel"));

            // The next opponent's sure win costs 40: the server refuses what the yuanbao do not cover.
            NetLogicGame.Instance.sendReqStoneGuess(1);
            MainScreenSession.Frames(30);
            Assert.Equal(30, MainRole.Instance.yuanbao);
            Assert.Equal(gems + 1, BagMgr.Instance.GetItemCountByItemID(1401));

            // The free guess first, then one for gold.
            MainScreenSession.Click(ui + "guessCenterContainer/guessStart/guessStartItem0");
            MainScreenSession.Until(() => JewelGuessMgr.Instance.GuessCount == 0 && Launcher.Commands.Find("UIRoot/JewelGuessProcessUI") != null);
            Assert.Equal(1000, MainRole.Instance.money);
            MainScreenSession.Until(() => Launcher.Commands.Find("UIRoot/JewelGuessProcessUI") == null);
            MainScreenSession.Click(ui + "guessCenterContainer/guessStart/guessStartItem1");
            MainScreenSession.Until(() => MainRole.Instance.money == 900);
        }

        [Fact]
        public void TheMallCountsTheDaysPurchasesLeftOnlyForGoodsWithADailyLimitAndQuitsOpen()
        {
            MainScreenSession.Click("UIRoot/PanelMainUI/Items/UpRightRoot/UpRightRoot_icon_shangcheng");
            // The server's counts of the day's purchases (its answer to the mall's ask) clear the count of goods with no limit.
            MainScreenSession.Until(() => Array.Find(Launcher.Commands.Find("UIRoot/MallUI").GetComponentsInChildren<GoodsItem>(true), g => g.m_StoreId == 2).m_LabelTimes.text == string.Empty);
            GoodsItem[] goods = Launcher.Commands.Find("UIRoot/MallUI").GetComponentsInChildren<GoodsItem>(true);
            Assert.Equal("今日可购买10次", Array.Find(goods, g => g.m_StoreId == 1).m_LabelTimes.text);
            Assert.Equal(string.Empty, Array.Find(goods, g => g.m_StoreId == 2).m_LabelTimes.text);
            // Quitting with the mall open: its hide (PanelBase.OnDestroy, before its children's) reads its toggles.
            int logStart = sLog.ToString().Length;
            EngineLoop.Quit();
            Assert.DoesNotContain("Exception", sLog.ToString().Substring(logStart));
        }

        [Fact]
        public void OnTheSeventhDayTheRechargeBackShowsTheSixDaysRecharged()
        {
            RechargeBackPanel panel = (RechargeBackPanel)MainPanelMgr.Instance.ShowDialog("RechargeBackPanel");
            MainScreenSession.Frames(30);
            // Day 7 is the day the six days' recharges are taken back: every day's slot shows its amount, as the panel shows them then.
            foreach (RechargeBackItem day in panel.m_Items)
            {
                day.Init(7, null, null);
                Assert.Equal("0", day.m_SavedLabel.text);
            }
        }
    }
}
