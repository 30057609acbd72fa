extern alias server;
using System;
using System.IO;
using System.Threading;
using RENNOTIA;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Items, equipment and shops: the game started as the Launcher starts it, a new role logged in
    /// against the game server's stand-in (which sends its bag and money), then each screen opened
    /// as the game opens it and its buttons touched.
    /// </summary>
    [Collection("Engine")]
    public class Screens2Tests : IDisposable
    {
        private readonly server::GameServer.Server mServer;
        private readonly string mData;

        public Screens2Tests()
        {
            Console.SetError(sLog);
            mData = Path.Combine(Path.GetTempPath(), "GameTests-" + Guid.NewGuid().ToString("N"));
            Launcher.Boot.Start(Path.Combine(Launcher.Boot.FindRepoRoot(), "Resources"), mData);
            Launcher.Program.RunFramesPaced(Launcher.Program.StartFrames);
            // The role is made here through the login's own messages, not its panel.
            UnityEngine.Object.Destroy(Launcher.Commands.Find("UIRoot/LoginPanel"));
            Launcher.Program.RunFramesPaced(1);
            mServer = new server::GameServer.Server(0);
            mServer.Start();
            BagMgr.Instance.ClearData();
            bool asked = false;
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_CREATEACTOR, (ge, p) => asked = true);
            NetLogicLogin.Instance.host = "127.0.0.1";
            NetLogicLogin.Instance.port = mServer.Port;
            NetLogicLogin.Instance.username = "s2" + Guid.NewGuid().ToString("N").Substring(0, 8);
            NetLogicLogin.Instance.password = NetCommon.GetMd5Hash("secret");
            NetLogicLogin.Instance.connectLogin();
            Until(() => asked && NetLogicActor.Instance.m_actorRandomName.Length > 0);
            NetLogicActor.Instance.sendCreateActor(1, NetLogicActor.Instance.m_actorRandomName, 1);
            Until(() => BagMgr.Instance.GetItemByItemID(302) != null && MainRole.Instance.money == 1000);
            // The rest of what the role's entry asked for (VIP packs, draws ...).
            Launcher.Program.RunFramesPaced(10);
        }

        public void Dispose()
        {
            CoreEntry.netMgr.disconnect();
            mServer.Stop();
            EngineLoop.Quit();
            Directory.Delete(mData, true);
        }

        /// <summary>Runs frames until done holds; fails after ten seconds.</summary>
        private static void Until(Func<bool> done)
        {
            DateTime end = DateTime.Now.AddSeconds(10);
            while (!done() && DateTime.Now < end)
            {
                Launcher.Program.RunFramesPaced(1);
                Thread.Sleep(5);
            }
            if (!done()) { string l = sLog.ToString(); Assert.Fail(l.Substring(Math.Max(0, l.Length - 6000))); }
        }
        static StringWriter sLog = new StringWriter();

        private static void Click(string path)
        {
            Assert.StartsWith("ok", Launcher.Commands.Click(path));
            Launcher.Program.RunFramesPaced(3);
        }

        private static void ClickObject(GameObject go)
        {
            UICamera.Notify(go, "OnClick", null);
            Launcher.Program.RunFramesPaced(3);
        }

        private static int Count(int itemid)
        {
            return BagMgr.Instance.GetItemCountByItemID(itemid);
        }

        private static PanelBase Open(string name)
        {
            PanelBase panel = MainPanelMgr.Instance.ShowPanel(name);
            Assert.NotNull(panel);
            Launcher.Program.RunFramesPaced(20);
            return panel;
        }

        private static void SelectBagItem(int itemid)
        {
            foreach (BagItemDynamic cell in Launcher.Commands.Find("UIRoot/BagUI").GetComponentsInChildren<BagItemDynamic>())
            {
                if (cell.index == BagMgr.Instance.GetItemByItemID(itemid).Index)
                {
                    ClickObject(cell.gameObject);
                    return;
                }
            }
            Assert.Fail("no bag cell for item " + itemid);
        }

        [Fact]
        public void TheBagSellsTheWholeStackOfTheChosenItemForItsPrice()
        {
            Open("BagUI");
            SelectBagItem(302);
            Assert.Contains("精铁", Launcher.Commands.Screen());
            Click("UIRoot/BagUI/Tips/BtnSell");
            Click("UIRoot/BagUI/SellWindow/Window/BtnMax");
            Click("UIRoot/BagUI/SellWindow/Window/BtnSell");
            Until(() => MainRole.Instance.money == 1250);
            Assert.Equal(0, Count(302));
        }

        [Fact]
        public void ThePillIsUsedFromTheBagAndGivesItsTili()
        {
            Open("BagUI");
            SelectBagItem(301);
            int tili = MainRole.Instance.tili;
            Click("UIRoot/BagUI/Tips/BtnDetail");
            Click("UIRoot/BagUI/UseWindow/Window/BtnUse");
            Until(() => Count(301) == 2);
            Assert.Equal(tili + 10, MainRole.Instance.tili);
        }

        [Fact]
        public void AnItemThatIsNotUsedOpensWhereItComesFromInstead()
        {
            Open("BagUI");
            SelectBagItem(302);
            Click("UIRoot/BagUI/Tips/BtnDetail");
            Assert.NotNull(Launcher.Commands.Find("UIRoot/sourceWindow"));
            Assert.Equal(5, Count(302));
        }

        [Fact]
        public void TheMallSellsAPillForYuanbao()
        {
            Open("MallUI");
            Click("UIRoot/MallUI/Pages/1/Grid/1/BtnBuy");
            Click("UIRoot/CommonPurchaseTips/BG/BtnBuy");
            Until(() => Count(301) == 4 && MainRole.Instance.yuanbao == 30);
        }

        [Fact]
        public void TheMallRefusesWhatTheYuanbaoDoNotCoverAndOffersRecharge()
        {
            Open("MallUI");
            Click("UIRoot/MallUI/Pages/2/Grid/2/BtnBuy");
            Click("UIRoot/CommonPurchaseTips/BG/BtnBuy");
            Assert.NotNull(Launcher.Commands.Find("UIRoot/TipsChongZhi"));
            Launcher.Program.RunFramesPaced(20);
            Assert.Equal(2, Count(1401));
            Assert.Equal(50, MainRole.Instance.yuanbao);
        }

        [Fact]
        public void ARechargePackageBuysNothingWhileTheStoreAnswersUnpaid()
        {
            // The store SDK is attached as a third-party login would attach it.
            DataAnalyser.instance.InitThirdParty(new GameObject("sdk"), true);
            MainPanelMgr.Instance.ShowDialog("RechargePanel");
            Launcher.Program.RunFramesPaced(20);
            Assert.Contains("60元宝", Launcher.Commands.Screen());
            ClickObject(Launcher.Commands.Find("UIRoot/RechargePanel").GetComponentInChildren<RechargeItem>().gameObject);
            Launcher.Program.RunFramesPaced(20);
            Assert.Equal(50, MainRole.Instance.yuanbao);
            Assert.Equal(0, MainRole.Instance.viplevel);
            Assert.Contains("payCallback:{\"resultCode\":6}", sLog.ToString());
        }
        [Fact]
        public void AMiddleDrawIsFreeOnceAndBringsACardChip()
        {
            Open("ChoukaPanel");
            Click("UIRoot/ChoukaPanel/1Middle");
            Until(() => Count(801) == 1);
            Assert.Equal(50, MainRole.Instance.yuanbao);
        }

        [Fact]
        public void AHighDrawThatTheYuanbaoDoNotCoverIsRefusedBeforeItIsSent()
        {
            Open("ChoukaPanel");
            Click("UIRoot/ChoukaPanel/2High");
            Assert.NotNull(Launcher.Commands.Find("UIRoot/TipsChongZhi"));
            Launcher.Program.RunFramesPaced(20);
            Assert.Equal(0, Count(801));
        }

        [Fact]
        public void AStrongerModuleOpensTheScreenItsRowNames()
        {
            MainPanelMgr.Instance.ShowDialog("StrongPanel");
            Launcher.Program.RunFramesPaced(30);
            StrongModuleItem module = Launcher.Commands.Find("UIRoot/StrongPanel").GetComponentInChildren<StrongModuleItem>();
            ClickObject(module.m_GotoBtn);
            Assert.Equal("MallUI", MainPanelMgr.Instance.CurPanelName);
        }

        [Fact]
        public void TheAwardShowRunsItsOpenersCallbackAndClosesOnReturn()
        {
            AwardShowUI award = (AwardShowUI)MainPanelMgr.Instance.ShowDialog("AwardShowUI", true);
            bool filled = false;
            award.RegisterShowFinishCallback(go => filled = true);
            Launcher.Program.RunFramesPaced(30);
            Assert.True(filled);
            Click("UIRoot/AwardShowUI/SmallBG/BtnReturn");
            Launcher.Program.RunFramesPaced(30);
            Assert.Null(MainPanelMgr.Instance.GetDialog("AwardShowUI"));
        }
        [Fact]
        public void TheVipPackOfTheRolesLevelIsBoughtWithYuanbao()
        {
            Open("vipPanel");
            Click("UIRoot/vipPanel/Pack/BtnBuy");
            Until(() => Count(301) == 5 && MainRole.Instance.yuanbao == 10);
            Assert.True(RechargeMgr.Instance.ISVipBag(0));
        }

        [Fact]
        public void AVipPackThatTheYuanbaoDoNotCoverIsRefused()
        {
            NetLogicGame.Instance.sendReqBuyStoreItem(1, 1);
            Until(() => MainRole.Instance.yuanbao == 30 && Count(301) == 4);
            Open("vipPanel");
            Click("UIRoot/vipPanel/Pack/BtnBuy");
            Launcher.Program.RunFramesPaced(20);
            Assert.Contains("元宝不足", Launcher.Commands.Screen());
            Assert.Equal(4, Count(301));
            Assert.False(RechargeMgr.Instance.ISVipBag(0));
        }
        [Fact]
        public void TheExpeditionShopSellsForXiyubi()
        {
            Open("YuanZhengMallUI");
            Click("UIRoot/YuanZhengMallUI/Scroll/Grid/3/BtnBuy");
            Click("UIRoot/CommonPurchaseTips/BG/BtnBuy");
            Until(() => Count(1401) == 3 && MainRole.Instance.xiyubi == 70);
        }

        [Fact]
        public void TheExpeditionShopRefusesMoreThanTheXiyubiCover()
        {
            Open("YuanZhengMallUI");
            Click("UIRoot/YuanZhengMallUI/Scroll/Grid/3/BtnBuy");
            for (int i = 0; i < 3; i++) Click("UIRoot/CommonPurchaseTips/BG/BtnAdd");
            Click("UIRoot/CommonPurchaseTips/BG/BtnBuy");
            Launcher.Program.RunFramesPaced(20);
            Assert.Contains("西域币不足", Launcher.Commands.Screen());
            Assert.Equal(100, MainRole.Instance.xiyubi);
            Assert.Equal(2, Count(1401));
        }
        [Fact]
        public void TheRechargeBackAsksForItsDaysAndClosesWhileNoRechargeBackActivityRuns()
        {
            MainPanelMgr.Instance.ShowDialog("RechargeBackPanel");
            Launcher.Program.RunFramesPaced(30);
            Assert.Contains("活动已经结束", Launcher.Commands.Screen());
            Assert.Null(MainPanelMgr.Instance.GetDialog("RechargeBackPanel"));
        }
    }
}
