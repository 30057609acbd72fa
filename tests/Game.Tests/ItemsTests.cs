/*
 * Drives the game's item, equipment and shop screens end to end through the Launcher's frame loop.
 * xUnit builds a fresh instance for each test, and its constructor logs in a new role and waits
 * for the server's starting bag and money. Tests open screens through MainPanelMgr or main screen
 * buttons and press buttons by hierarchy path or by UICamera notification. They then pump frames
 * so the server's answers land, and check BagMgr counts, MainRole currencies and the rendered
 * screen text. Standard error goes into a shared log, which is used for failure messages and for
 * checks on what the game printed.
 */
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
    public class ItemsEquipmentAndShopsTests : IDisposable
    {
        /// <summary>
        /// Created in the constructor and disposed in Dispose, so every test gets its own logged-in
        /// session.
        /// </summary>
        private readonly MainScreenSession mSession;
        /// <summary>
        /// Static, so it keeps growing across every test in the class. Readers take only its tail,
        /// or a slice from a remembered length, rather than trusting the whole text.
        /// </summary>
        private static readonly StringWriter sLog = new StringWriter();

        public ItemsEquipmentAndShopsTests()
        {
            // Redirected first so that everything the game writes while logging in is captured for
            // failure messages.
            Console.SetError(sLog);
            // Cleared before the session starts, so the wait below can only pass on the new role's
            // bag and not on items left from an earlier test.
            BagMgr.Instance.ClearData();
            // A new start is a new process's: its first page is the login (an earlier role's game set it to GAME).
            CoreEntry.SetGamePage(CoreEntry.GAME_PAGE.LOGIN);
            // Starting the session logs the new role in; the bag and money arrive later, as server
            // answers during frames.
            mSession = new MainScreenSession();
            // Item 302 and 1000 gold are the new role's starting bag and money. Both come from the
            // server, so frames are pumped until they are in.
            Until(() => BagMgr.Instance.GetItemByItemID(302) != null && MainRole.Instance.money == 1000);
            // The rest of what the role's entry asked for (VIP packs, draws ...).
            Wait(10);
        }

        public void Dispose()
        {
            mSession.Dispose();
            // Leaves the page at login again for whatever runs next in the Engine collection.
            CoreEntry.SetGamePage(CoreEntry.GAME_PAGE.LOGIN);
        }

        /// <summary>Runs frames until done holds, the server's answers coming in meanwhile; fails after ten seconds.</summary>
        private static void Until(Func<bool> done)
        {
            // The deadline is twenty seconds of wall-clock time, checked once per loop after each
            // frame.
            DateTime end = DateTime.Now.AddSeconds(20);
            while (!done() && DateTime.Now < end)
            {
                Wait(1);
            }
            // done is asked once more after the loop so the last frame's answer still counts. A
            // failure reports only the final 6000 characters of the log, enough to show the latest
            // errors.
            if (!done()) { string l = sLog.ToString(); Assert.Fail(l.Substring(Math.Max(0, l.Length - 6000))); }
        }

        /// <summary>Frames with time between them for the server's answers.</summary>
        private static void Wait(int frames)
        {
            for (int i = 0; i < frames; i++)
            {
                // One frame, then a 5 ms sleep, so the server's replies have real time to arrive
                // between frames.
                Launcher.Program.RunFrames(1);
                Thread.Sleep(5);
            }
        }

        private static void Click(string path)
        {
            // Fails at once unless the Launcher's answer begins with "ok"; the three frames after
            // it let the click's effects run.
            Assert.StartsWith("ok", Launcher.Commands.Click(path));
            Wait(3);
        }

        private static void ClickObject(GameObject go)
        {
            // Sends OnClick straight to the object, for cells that are found by component rather
            // than by path.
            UICamera.Notify(go, "OnClick", null);
            Wait(3);
        }

        private static int Count(int itemid)
        {
            // Counts across the whole bag for that item id, so 0 means none held.
            return BagMgr.Instance.GetItemCountByItemID(itemid);
        }

        private static PanelBase Open(string name)
        {
            // The returned panel is checked before the 20 frames that let the screen build and
            // fill.
            PanelBase panel = MainPanelMgr.Instance.ShowPanel(name);
            Assert.NotNull(panel);
            Wait(20);
            return panel;
        }

        private static void SelectBagItem(int itemid)
        {
            // Bag cells are matched by slot: each cell's index is compared with the bag entry's
            // Index for the item.
            foreach (BagItemDynamic cell in Launcher.Commands.Find("UIRoot/BagUI").GetComponentsInChildren<BagItemDynamic>())
            {
                if (cell.index == BagMgr.Instance.GetItemByItemID(itemid).Index)
                {
                    ClickObject(cell.gameObject);
                    return;
                }
            }
            // Reached only when no cell under the bag screen has that item's slot.
            Assert.Fail("no bag cell for item " + itemid);
        }

        [Fact]
        public void TheBagSellsTheWholeStackOfTheChosenItemForItsPrice()
        {
            Open("BagUI");
            SelectBagItem(302);
            // The tips show the item's name once the cell is selected, which proves the selection
            // took.
            Assert.Contains("精铁", Launcher.Commands.Screen());
            // Sell opens the sell window, Max fills in the whole stack, and the window's own Sell
            // sends the sale.
            Click("UIRoot/BagUI/Tips/BtnSell");
            Click("UIRoot/BagUI/SellWindow/Window/BtnMax");
            Click("UIRoot/BagUI/SellWindow/Window/BtnSell");
            // The sale's gold shows as item 1, gold.
            Until(() => MainRole.Instance.money == 1250 && Launcher.Commands.Screen().Contains("Grid/Item/Name  label=\"[EEEEEE]铜钱\""));
            // The stack of five is gone and money went from 1000 to 1250, so it fetched 250, or 50
            // a piece.
            Assert.Equal(0, Count(302));
        }

        [Fact]
        public void ThePillIsUsedFromTheBagAndGivesItsTili()
        {
            Open("BagUI");
            SelectBagItem(301);
            // Read before use, so the check below holds whatever tili the role starts with.
            int tili = MainRole.Instance.tili;
            Click("UIRoot/BagUI/Tips/BtnDetail");
            Click("UIRoot/BagUI/UseWindow/Window/BtnUse");
            // The role starts with three pills; one use leaves two and adds 10 tili.
            Until(() => Count(301) == 2 && MainRole.Instance.tili == tili + 10);
        }

        [Fact]
        public void AnItemThatIsNotUsedOpensWhereItComesFromInstead()
        {
            Open("BagUI");
            SelectBagItem(302);
            Click("UIRoot/BagUI/Tips/BtnDetail");
            // Item 302 has no use, so the detail button opens its source window and the stack of
            // five stays whole.
            Assert.NotNull(Launcher.Commands.Find("UIRoot/sourceWindow"));
            Assert.Equal(5, Count(302));
        }

        [Fact]
        public void TheMallSellsAPillForYuanbao()
        {
            Open("MallUI");
            Click("UIRoot/MallUI/Toggles/1");
            // The props' tab is the only page up.
            Assert.Null(Launcher.Commands.Find("UIRoot/MallUI/Pages/0/Grid"));
            // Row 1 on the props page, confirmed in the purchase tip.
            Click("UIRoot/MallUI/Pages/1/Grid/1/BtnBuy");
            Click("UIRoot/CommonPurchaseTips/BG/BtnBuy");
            // Three pills plus the one bought, and 50 yuanbao less 20; the gain message must also
            // show.
            Until(() => Count(301) == 4 && MainRole.Instance.yuanbao == 30 && Launcher.Commands.Screen().Contains("你获得了[00cd12]体力丹"));
        }

        [Fact]
        public void TheMallRefusesWhatTheYuanbaoDoNotCoverAndOffersRecharge()
        {
            Open("MallUI");
            Click("UIRoot/MallUI/Toggles/2");
            // Row 2 on tab 2 costs more than the role's 50 yuanbao.
            Click("UIRoot/MallUI/Pages/2/Grid/2/BtnBuy");
            Click("UIRoot/CommonPurchaseTips/BG/BtnBuy");
            // The recharge tip shows straight after the confirm. Twenty frames later the gems are
            // still 2 and the yuanbao still 50.
            Assert.NotNull(Launcher.Commands.Find("UIRoot/TipsChongZhi"));
            Wait(20);
            Assert.Equal(2, Count(1401));
            Assert.Equal(50, MainRole.Instance.yuanbao);
        }

        [Fact]
        public void TheMallsBoxPageBuysTheBoxNotHeldOpensItAndListsTheOpen()
        {
            Open("MallUI");
            // The box page (tab 0) is up first, its page Store row 11's box.
            Assert.Equal("拥有0件", MainScreenSession.Label("UIRoot/MallUI/Pages/0/BoxNum"));
            // Opening ten at once is refused with the day's purchase-limit message.
            Click("UIRoot/MallUI/Pages/0/BtnOpen10");
            Assert.Contains("今日购买次数不足", Launcher.Commands.Screen());
            // A single open with no box held goes through FastPurchaseTips, which buys and opens
            // in one step.
            Click("UIRoot/MallUI/Pages/0/BtnOpen");
            Click("UIRoot/FastPurchaseTips/SmallBG/ButtonOK");
            // Afterwards there is one more gem (2 to 3), item 1601 is still at zero, 20 yuanbao
            // are spent (50 to 30), and the gained item shows.
            Until(() => Count(1401) == 3 && Count(1601) == 0 && MainRole.Instance.yuanbao == 30
                && Launcher.Commands.Screen().Contains("LocateItem/CommonItem/Name  label=\"[00cd12]红宝石\""));
            // The continuous-get tip comes after the gain, so its button is waited for before it
            // is pressed.
            Until(() => Launcher.Commands.Find("UIRoot/ContinuousGetItemTips/SmallBG/ButtonOK") != null);
            Click("UIRoot/ContinuousGetItemTips/SmallBG/ButtonOK");
            Click("UIRoot/CommonTopBar/Top/BtnReturn");
            Wait(20);
            // The opens listed as the mall shows.
            Open("MallUI");
            // After leaving and reopening the mall, the broadcast list names this role.
            Until(() => Launcher.Commands.Screen().Contains("Broadcast/BroadcastItem/Name  label=\"" + MainRole.Instance.name + "\""));
        }

        [Fact]
        public void TheDiscountStoreSellsItsGoodsOnceADrawAndRefreshesFreeThenForYuanbao()
        {
            Open("RandomMallUI");
            // The goods come with the server's answer to the store's ask.
            const string Gem = "UIRoot/RandomMallUI/Scroll/Grid/1401/BtnBuy";
            // Waits for the free count 3/3 and for the gem's buy button to have an onClick
            // listener. The button can exist before its handler is set, and a click then could
            // miss it.
            Until(() => MainScreenSession.Label("UIRoot/RandomMallUI/FreeCounts") == "免费: 3/3"
                && Launcher.Commands.Find(Gem) != null && UIEventListener.Get(Launcher.Commands.Find(Gem)).onClick != null);
            // The gem is dearer than the role's 50 yuanbao at any discount.
            Click(Gem);
            Assert.Contains("你的元宝不足", Launcher.Commands.Screen());
            // The pill row sells after a confirm dialog.
            Click("UIRoot/RandomMallUI/Scroll/Grid/301/BtnBuy");
            Click("UIRoot/TipsDialog/Background/OKBtn");
            // Pills go from 3 to 8, and the row shows Purchased where its buy button was.
            Until(() => Count(301) == 8 && Launcher.Commands.Find("UIRoot/RandomMallUI/Scroll/Grid/301/Purchased") != null);
            // Three refreshes use up the free ones; the label then prices the next at 20 yuanbao
            // with one left.
            for (int i = 0; i < 3; i++) Click("UIRoot/RandomMallUI/BtnRefresh");
            Until(() => MainScreenSession.Label("UIRoot/RandomMallUI/BtnRefresh/Label") == "20元宝 剩余1次");
            // The refresh has put the pill back on sale.
            Assert.NotNull(Launcher.Commands.Find("UIRoot/RandomMallUI/Scroll/Grid/301/BtnBuy"));
            // The paid refresh needs a confirm and takes 20 of the 50 yuanbao, leaving 30 and no
            // refreshes.
            Click("UIRoot/RandomMallUI/BtnRefresh");
            Click("UIRoot/TipsDialog/Background/OKBtn");
            Until(() => MainRole.Instance.yuanbao == 30 && MainScreenSession.Label("UIRoot/RandomMallUI/BtnRefresh/Label") == "剩余0次");
            Click("UIRoot/RandomMallUI/BtnRefresh");
            // With none left, pressing refresh gives the day's limit message.
            Assert.Contains("今日购买次数不足!", Launcher.Commands.Screen());
        }

        [Fact]
        public void ARechargePackageBuysNothingWhileTheStoreAnswersUnpaid()
        {
            MainPanelMgr.Instance.ShowDialog("RechargePanel");
            Wait(20);
            // The panel has been built once its 60 yuanbao package text shows.
            Assert.Contains("60元宝", Launcher.Commands.Screen());
            // The log length is taken now, so only what the package click prints is searched.
            int logStart = sLog.ToString().Length;
            ClickObject(Launcher.Commands.Find("UIRoot/RechargePanel").GetComponentInChildren<RechargeItem>().gameObject);
            // The store's SDK (joined at the start) answers unpaid.
            Assert.Contains("payCallback:{\"resultCode\":6}", sLog.ToString().Substring(logStart));
            Wait(20);
            // Unpaid, so yuanbao stays at 50 and the VIP level at 0.
            Assert.Equal(50, MainRole.Instance.yuanbao);
            Assert.Equal(0, MainRole.Instance.viplevel);
        }
        [Fact]
        public void AMiddleDrawIsFreeOnceAndBringsACardChip()
        {
            Open("ChoukaPanel");
            Click("UIRoot/ChoukaPanel/1Middle");
            // The middle draw's free use gives one card chip (801) and leaves the yuanbao
            // untouched.
            Until(() => Count(801) == 1);
            Assert.Equal(50, MainRole.Instance.yuanbao);
        }

        [Fact]
        public void AHighDrawThatTheYuanbaoDoNotCoverIsRefusedBeforeItIsSent()
        {
            Open("ChoukaPanel");
            Click("UIRoot/ChoukaPanel/2High");
            // With 50 yuanbao the high draw brings the recharge tip at once. Twenty frames later
            // there is still no chip.
            Assert.NotNull(Launcher.Commands.Find("UIRoot/TipsChongZhi"));
            Wait(20);
            Assert.Equal(0, Count(801));
        }

        [Fact]
        public void AStrongerModuleOpensTheScreenItsRowNames()
        {
            MainPanelMgr.Instance.ShowDialog("StrongPanel");
            Wait(30);
            // The first module row in the panel; its goto button must lead to the mall.
            StrongModuleItem module = Launcher.Commands.Find("UIRoot/StrongPanel").GetComponentInChildren<StrongModuleItem>();
            ClickObject(module.m_GotoBtn);
            Assert.Equal("MallUI", MainPanelMgr.Instance.CurPanelName);
        }

        [Fact]
        public void TheAwardShowRunsItsOpenersCallbackAndClosesOnReturn()
        {
            AwardShowUI award = (AwardShowUI)MainPanelMgr.Instance.ShowDialog("AwardShowUI", true);
            bool filled = false;
            // Registered before any frame runs, so the callback is in place when the show
            // finishes.
            award.RegisterShowFinishCallback(go => filled = true);
            Wait(30);
            Assert.True(filled);
            Click("UIRoot/AwardShowUI/SmallBG/BtnReturn");
            Wait(30);
            // GetDialog gives null once the return button has closed the dialog.
            Assert.Null(MainPanelMgr.Instance.GetDialog("AwardShowUI"));
        }
        [Fact]
        public void TheVipPackOfTheRolesLevelIsBoughtWithYuanbao()
        {
            Open("vipPanel");
            Click("UIRoot/vipPanel/Pack/BtnBuy");
            // The level 0 pack costs 40 yuanbao (50 to 10) and gives two pills (3 to 5).
            // ISVipBag(0) then reads true.
            Until(() => Count(301) == 5 && MainRole.Instance.yuanbao == 10 && RechargeMgr.Instance.ISVipBag(0));
            Assert.True(RechargeMgr.Instance.ISVipBag(0));
            // Its return goes back to the screen before it.
            Click("UIRoot/vipPanel/BtnReturn");
            Assert.Equal("PanelMainUI", MainPanelMgr.Instance.CurPanelName);
            Assert.Null(Launcher.Commands.Find("UIRoot/vipPanel"));
        }

        [Fact]
        public void AVipPackThatTheYuanbaoDoNotCoverIsRefused()
        {
            // Buys store item 1 directly through the network layer: one pill for 20 yuanbao,
            // leaving 30, which is below the pack's 40.
            NetLogicGame.Instance.sendReqBuyStoreItem(1, 1);
            Until(() => MainRole.Instance.yuanbao == 30 && Count(301) == 4);
            Open("vipPanel");
            Click("UIRoot/vipPanel/Pack/BtnBuy");
            Wait(20);
            Assert.Contains("元宝不足", Launcher.Commands.Screen());
            // The refused pack leaves the pills at 4 and the pack unbought.
            Assert.Equal(4, Count(301));
            Assert.False(RechargeMgr.Instance.ISVipBag(0));
        }
        [Fact]
        public void TheExpeditionShopSellsForXiyubi()
        {
            Open("YuanZhengMallUI");
            Click("UIRoot/YuanZhengMallUI/Scroll/Grid/3/BtnBuy");
            Click("UIRoot/CommonPurchaseTips/BG/BtnBuy");
            // Row 3 costs 30 of the 100 xiyubi and gives a gem (2 to 3).
            Until(() => Count(1401) == 3 && MainRole.Instance.xiyubi == 70);
        }

        [Fact]
        public void TheExpeditionShopRefusesMoreThanTheXiyubiCover()
        {
            Open("YuanZhengMallUI");
            Click("UIRoot/YuanZhengMallUI/Scroll/Grid/3/BtnBuy");
            // Three adds raise the amount to four, 120 xiyubi, which is past the 100 held. Nothing
            // is spent and no gem is added.
            for (int i = 0; i < 3; i++) Click("UIRoot/CommonPurchaseTips/BG/BtnAdd");
            Click("UIRoot/CommonPurchaseTips/BG/BtnBuy");
            Wait(20);
            Assert.Contains("西域币不足", Launcher.Commands.Screen());
            Assert.Equal(100, MainRole.Instance.xiyubi);
            Assert.Equal(2, Count(1401));
        }
        [Fact]
        public void TheExpeditionsStoreShowsAndChecksTheXiyubiThatTheServerCharges()
        {
            // Set before the screen opens, so it is built as the expedition store.
            CommonMallUI.m_StoreType = 2;
            Open("CommonMallUI");
            Assert.Equal("100", Launcher.Commands.Find("UIRoot/CommonMallUI/Money").GetComponent<UILabel>().text);
            // The price's currency sprite must be the xiyubi one.
            Assert.Equal("Prop_xiyubi", Launcher.Commands.Find("UIRoot/CommonMallUI/Scroll/Grid/3/PriceBG/MoneyType").GetComponent<UISprite>().spriteName);
            Click("UIRoot/CommonMallUI/Scroll/Grid/3/BtnBuy");
            // The same four-at-30 over-spend, refused by this screen too.
            for (int i = 0; i < 3; i++) Click("UIRoot/CommonPurchaseTips/BG/BtnAdd");
            Click("UIRoot/CommonPurchaseTips/BG/BtnBuy");
            Assert.Contains("你的西域币不足", Launcher.Commands.Screen());
            // A card's pieces (103's, a card not had), twenty a day: the ten its making takes; the tip's close opens that card's collection.
            Click("UIRoot/CommonMallUI/Scroll/Grid/7/BtnBuy");
            // Max then one Reduce picks the amount. Afterwards the row shows ten buys left for the
            // day, and the collection later reads 10/10.
            Click("UIRoot/CommonPurchaseTips/BG/BtnMax");
            Click("UIRoot/CommonPurchaseTips/BG/BtnReduce");
            Click("UIRoot/CommonPurchaseTips/BG/BtnBuy");
            Until(() => Launcher.Commands.Find("UIRoot/GetItemTips/SmallBG/OKBtn") != null);
            Assert.Contains("Grid/7/Times  label=\"今日可购买10次\"", Launcher.Commands.Screen());
            Click("UIRoot/GetItemTips/SmallBG/OKBtn");
            Until(() => Launcher.Commands.Screen().Contains("DialogCardCollect/SmallBG/Slider/Label  label=\"10/10\""));
            Assert.NotNull(Launcher.Commands.Find("UIRoot/DialogCardCollect/SmallBG/CallHero"));
            // The collection screen opened by the tip is on card 103.
            Assert.Equal(103, DialogCardCollect.CurSelAttr.ResID);
        }

        /// <summary>The recharge back of the server's schedule opens from its main screen icon on its first day, its prize six days off.</summary>
        [Fact]
        public void TheRechargeBackOpensFromItsIconOnItsFirstDay()
        {
            Click("UIRoot/PanelMainUI/Items/UpRightRoot/UpRightRoot_icon_rechargeback");
            const string bg = "UIRoot/RechargeBackPanel/BG/";
            // Waits for the panel and its day label, since the panel arrives some frames after the
            // click.
            Until(() => Launcher.Commands.Find(bg + "CurDay") != null && Launcher.Commands.Find(bg + "CurDay").GetComponent<UILabel>().text == "第1天");
            Assert.Equal("6天", Launcher.Commands.Find(bg + "ReceiveDay").GetComponent<UILabel>().text);
            // The receive button's collider is off until the prize day.
            Assert.False(Launcher.Commands.Find(bg + "BtnReceive").GetComponent<BoxCollider>().enabled);
        }
        [Fact]
        public void EachFeatureOpensFromItsMainScreenButton()
        {
            string[][] buttons =
            {
                new[] { "BottomRightRoot/BottomRightRoot_icon_baoguo", "BagUI" },
                new[] { "UpRightRoot/UpRightRoot_icon_shangcheng", "MallUI" },
                new[] { "BottomRightRoot/BottomRightRoot_icon_zhaomu", "ChoukaPanel" },
                new[] { "UpLeftRoot/UpLeftRoot_icon_bianqiang", "StrongPanel" },
                new[] { "UpRightRoot/UpRightRoot_icon_viprecharge", "vipPanel" },
                new[] { "UpRightRoot/UpRightRoot_icon_chongzhi", "RechargePanel" },
                new[] { "UpRightRoot/UpRightRoot_icon_shouchong", "shouchongPanel" },
                new[] { "BottomRightRoot/BottomRightRoot_icon_baowu", "BSBagPanel" },
            };
            foreach (string[] b in buttons)
            {
                // Each button must open its screen. All dialogs are then hidden and the main panel
                // shown again, so the next button is on screen.
                Click("UIRoot/PanelMainUI/Items/" + b[0]);
                Wait(30);
                Assert.NotNull(Launcher.Commands.Find("UIRoot/" + b[1]));
                MainPanelMgr.Instance.HideAllDialog();
                MainPanelMgr.Instance.ShowPanel("PanelMainUI");
                Wait(30);
            }
        }
        [Fact]
        public void TheFirstRechargeGiftSendsARoleThatNeverRechargedToRecharge()
        {
            MainPanelMgr.Instance.ShowDialog("shouchongPanel");
            Wait(30);
            Assert.Contains("储值", Launcher.Commands.Screen());
            // A role that never recharged is sent to the recharge panel, and no chip is given.
            Click("UIRoot/shouchongPanel/ScaleContainer/eventButton");
            Wait(20);
            Assert.NotNull(Launcher.Commands.Find("UIRoot/RechargePanel"));
            Assert.Equal(0, Count(801));
        }
        [Fact]
        public void TheWarBookIsStrengthenedWithGoldAndIronButNotPastTheRolesLevel()
        {
            Open("BSBagPanel");
            Click("UIRoot/BSBagPanel/Pages/1");
            Click("UIRoot/BSBagPanel/Sub/1/BtnStrong");
            // One strengthen of war book 1101 takes it from level 0 to 1 for 100 gold (1000 to
            // 900) and two iron (302, 5 to 3).
            Until(() => BagMgr.Instance.GetItemByItemID(1101).ItemEquipAttr.mLevel == 1 && MainRole.Instance.money == 900 && Count(302) == 3);
            // Sixty frames let the first strengthen settle before the second try.
            Wait(60);
            Click("UIRoot/BSBagPanel/Sub/1/BtnStrong");
            Wait(20);
            // The second try is refused by the role-level cap, leaving money and level as they
            // were.
            Assert.Contains("宝物等级不能超过当前主公等级", Launcher.Commands.Screen());
            Assert.Equal(900, MainRole.Instance.money);
            Assert.Equal(1, BagMgr.Instance.GetItemByItemID(1101).ItemEquipAttr.mLevel);
        }
        [Fact]
        public void TheVipAdvertSendsARoleBelowVip5ToRecharge()
        {
            MainPanelMgr.Instance.ShowDialog("AdVipPanel");
            Wait(30);
            // Below VIP 5, the Vip5 button leads to recharge and not to the VIP panel.
            Click("UIRoot/AdVipPanel/ScaleContainer/Vip5");
            Wait(20);
            Assert.NotNull(Launcher.Commands.Find("UIRoot/RechargePanel"));
            Assert.Null(Launcher.Commands.Find("UIRoot/vipPanel"));
        }
        [Fact]
        public void TheEquipmentScreenLevelsUpTheCardsFourPiecesForGoldButNotPastTheRolesLevel()
        {
            // As the card screen's equipment button does.
            EquipDataMgr.Instance.CurCardItemID = CardMgr.Instance.GetDefaultResID();
            Open("EquipMainPanel");
            // The first card's cell must be in the screen's card grid.
            Assert.NotNull(Launcher.Commands.Find("UIRoot/EquipMainPanel/Cards/Grid/CardItemAux0"));
            // The first card's equipment as CardMgr holds it; four pieces are expected.
            System.Collections.Generic.List<ItemDataInfo> pieces = CardMgr.Instance.CardList[0].AllEquipInfo;
            Assert.Equal(4, pieces.Count);
            Click("UIRoot/EquipMainPanel/Sub/0/BtnUpgrade");
            // One press raises all four pieces to level 1 for 400 gold, 100 each (1000 to 600),
            // and the shown piece's label reads level 1.
            Until(() => pieces.TrueForAll(p => p.ItemEquipAttr.mLevel == 1) && MainRole.Instance.money == 600
                && Launcher.Commands.Find("UIRoot/EquipMainPanel/Sub/0/EquipItem/Level").GetComponent<UILabel>().text == "[fce2b1]等级:[fffc00]1");
            // The money's change is no level-up to the screen.
            Assert.DoesNotContain("EquipMainPanel.onEvenUpgrade", sLog.ToString());
            // Sixty frames let the upgrade settle before the second, capped press.
            Wait(60);
            Click("UIRoot/EquipMainPanel/Sub/0/BtnUpgrade");
            Wait(20);
            Assert.Contains("装备等级不能超过当前主公等级", Launcher.Commands.Screen());
            // The refused press spends nothing.
            Assert.Equal(600, MainRole.Instance.money);
        }
        private static T Dialog<T>(string name) where T : PanelBase
        {
            // Casts the named open dialog to T; a missing dialog fails here.
            T panel = (T)MainPanelMgr.Instance.GetDialog(name);
            Assert.NotNull(panel);
            return panel;
        }

        [Fact]
        public void TheJewelScreenDecomposesABagGemForSoulAndSetsTheOtherInTheCardsFirstSlot()
        {
            Click("UIRoot/PanelMainUI/Items/BottomRightRoot/BottomRightRoot_icon_baoshi");
            Wait(30);
            // The jewel screen must list a hero row before a gem is touched.
            Assert.NotNull(Launcher.Commands.Find("UIRoot/JewelUI/Heroes/Grid").GetComponentInChildren<JewelHeroItem>());
            // The first bag gem's cell opens JewelInfoUI, whose decompose button is pressed next.
            ClickObject(Launcher.Commands.Find("UIRoot/JewelUI/Jewels/Grid").GetComponentInChildren<JewelItem>().gameObject);
            Wait(10);
            ClickObject(Dialog<JewelInfoUI>("JewelInfoUI").m_ButtonDecompose.gameObject);
            // Decomposing takes the gems from 2 to 1 and raises soul (reserved3) to 100, and the
            // Soul label shows it.
            Until(() => Count(1401) == 1 && MainRole.Instance.reserved3 == 100);
            Assert.Equal("100", Launcher.Commands.Find("UIRoot/JewelUI/Soul").GetComponent<UILabel>().text);
            // The first blank opens SelectJewelUI; picking its gem sets that gem.
            Click("UIRoot/JewelUI/Blanks/0");
            Wait(10);
            ClickObject(Launcher.Commands.Find("UIRoot/SelectJewelUI").GetComponentInChildren<JewelItem>().gameObject);
            ItemDataInfo gem = BagMgr.Instance.GetItemByItemID(1401);
            // mRoleID turns nonzero once the gem is on a card.
            Until(() => gem.ItemEquipAttr.mRoleID != 0);
            // Blank 0 is the card's EQUIP_10 slot, and it holds the gem's bag index.
            Assert.Equal(gem.Index, CardMgr.Instance.CardList[0].EquipArray[(int)EQUIP_INDEX_TYPE.EQUIP_10]);
            Assert.NotNull(Launcher.Commands.Find("UIRoot/JewelUI/Blanks/0/Jewel").GetComponentInChildren<JewelItem>());
        }

        [Fact]
        public void ASetGemIsNotUpgradedWhileTheSoulFallsShort()
        {
            Open("JewelUI");
            Click("UIRoot/JewelUI/Blanks/0");
            Wait(10);
            // Sets a gem exactly as in the test above, before any soul has been gained.
            ClickObject(Launcher.Commands.Find("UIRoot/SelectJewelUI").GetComponentInChildren<JewelItem>().gameObject);
            ItemDataInfo gem = BagMgr.Instance.GetItemByItemID(1401);
            Until(() => gem.ItemEquipAttr.mRoleID != 0);
            Wait(20);
            // Clicking a filled blank opens the upgrade dialog instead of the selector.
            Click("UIRoot/JewelUI/Blanks/0");
            Wait(10);
            ClickObject(Dialog<JewelUpgradeUI>("JewelUpgradeUI").m_ButtonUpgrade.gameObject);
            Wait(20);
            // With no soul, the upgrade is refused and the gem stays at level 1.
            Assert.Contains("石灵不足", Launcher.Commands.Screen());
            Assert.Equal(1, gem.ItemEquipAttr.mLevel);
        }
        [Fact]
        public void TheWarBooksBreakThroughPageShowsWhatTheNextStarTakes()
        {
            Open("BSBagPanel");
            Click("UIRoot/BSBagPanel/Pages/3");
            Wait(10);
            // Material count, coin cost, and the absence of Completely are read straight after
            // switching to page 3.
            Assert.Equal("5/2", Launcher.Commands.Find("UIRoot/BSBagPanel/Sub/3/Metrial0/Number").GetComponent<UILabel>().text);
            Assert.Equal("500", Launcher.Commands.Find("UIRoot/BSBagPanel/Sub/3/Coin").GetComponent<UILabel>().text);
            Assert.Null(Launcher.Commands.Find("UIRoot/BSBagPanel/Sub/3/Completely"));
        }
    }

    /// <summary>
    /// Items and shops: the screens that the main screen's buttons open and that had no view, with a new role
    /// logged in from the Launcher against the game server's stand-in.
    /// </summary>
    [Collection("Engine")]
    public class StoresAndExchangesTests : IDisposable
    {
        /// <summary>
        /// Created per test and disposed in Dispose, as in the class above.
        /// </summary>
        private readonly MainScreenSession mSession;
        /// <summary>
        /// A log of its own, separate from the other class's.
        /// </summary>
        private static readonly StringWriter sLog = new StringWriter();

        public StoresAndExchangesTests()
        {
            Console.SetError(sLog);
            BagMgr.Instance.ClearData();
            CoreEntry.SetGamePage(CoreEntry.GAME_PAGE.LOGIN);
            // The user-data cleanup event fires and netMgr is dropped before the session is built,
            // so the new session sets up its own.
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_CLEANUP_USER_DATA, null);
            CoreEntry.netMgr = null;
            mSession = new MainScreenSession();
            // Waits on the starting gold and yuanbao, then runs 30 frames for the rest of the
            // login's answers.
            MainScreenSession.Until(() => MainRole.Instance.money == 1000 && MainRole.Instance.yuanbao == 50);
            MainScreenSession.Frames(30);
        }

        public void Dispose()
        {
            mSession.Dispose();
            CoreEntry.SetGamePage(CoreEntry.GAME_PAGE.LOGIN);
        }

        [Fact]
        public void TheStoresJewelRealmChipsExchangeAndEquipMastersOpenFromTheirScreensButtons()
        {
            MainScreenSession.Click("UIRoot/PanelMainUI/Items/UpRightRoot/UpRightRoot_icon_discountstores");
            // Built from the role's discountstores and the config maximum; for example, 3 and 3
            // give the label with 3/3.
            Assert.Equal(string.Format("免费: {0}/{1}", MainRole.Instance.discountstores, CsvMgr.GetGlobalConfig().RSFTValueMax),
                MainScreenSession.Label("UIRoot/RandomMallUI/FreeCounts"));
            // The refresh label only has to be filled.
            Assert.NotEqual("", MainScreenSession.Label("UIRoot/RandomMallUI/BtnRefresh/Label"));
            MainScreenSession.Click("UIRoot/CommonTopBar/Top/BtnReturn");
            MainScreenSession.Frames(30);

            MainScreenSession.Click("UIRoot/PanelMainUI/Items/BottomRightRoot/BottomRightRoot_icon_baoshi");
            MainScreenSession.Click("UIRoot/JewelUI/BtnJingJie");
            MainScreenSession.Frames(10);
            // A new role has no set gems, so both the total and the realm are at 0.
            Assert.Equal("当前宝石总等级:0级", MainScreenSession.Label("UIRoot/JewelJingJieUI/SmallBG/TotalLevel"));
            Assert.Equal("当前宝石境界: 0级", MainScreenSession.Label("UIRoot/JewelJingJieUI/SmallBG/0/Level"));
            MainScreenSession.Click("UIRoot/JewelJingJieUI/SmallBG/BtnReturn");
            MainScreenSession.Frames(10);
            MainScreenSession.Click("UIRoot/CommonTopBar/Top/BtnReturn");
            MainScreenSession.Frames(30);

            MainScreenSession.Click("UIRoot/PanelMainUI/Items/BottomRightRoot/BottomRightRoot_icon_zhaomu");
            MainScreenSession.Click("UIRoot/ChoukaPanel/DuiHuan");
            MainScreenSession.Frames(10);
            int perDay = CsvMgr.GetGlobalConfig().GeneralChipsExchangePerDay;
            // Remaining is perDay less the exchanges used; for example, 5 a day with 2 used reads
            // 3/5.
            Assert.Equal(string.Format("剩余次数:{0}/{1}", perDay - ChoukaWnd.data.exchangetimes, perDay),
                MainScreenSession.Label("UIRoot/ChoukaExchangePanel/ScaleContainer/CanChangeChipCount"));
            // Clicking the background closes the exchange panel.
            MainScreenSession.Click("UIRoot/ChoukaExchangePanel/Background");
            MainScreenSession.Frames(10);
            MainScreenSession.Click("UIRoot/ChoukaPanel/BtnReturn");
            MainScreenSession.Frames(30);

            // Role1 opens the card's info, and its detail button opens the equipment masters.
            MainScreenSession.Click("UIRoot/PanelMainUI/Center/Role1");
            MainScreenSession.Click("UIRoot/PanelCardInfo/Right/BtnDetailData");
            MainScreenSession.Frames(10);
            // The card's four green pieces: quality master 1 (EquipQualityMaster), the next at green+1.
            Assert.Equal("武将一", MainScreenSession.Label("UIRoot/EquipSuitPanel/ScaleContainer/CardName"));
            Assert.Equal("装备品质大师1级", MainScreenSession.Label("UIRoot/EquipSuitPanel/ScaleContainer/Pages/00Quality/CurLevelTitle"));
            Assert.Equal("(全部装备品质绿色+1)", MainScreenSession.Label("UIRoot/EquipSuitPanel/ScaleContainer/Pages/00Quality/Nextconditionattr"));
            MainScreenSession.Click("UIRoot/EquipSuitPanel/ScaleContainer/Toggles/01Strong");
            Assert.Equal("装备强化大师[ffffff]0[-]级", MainScreenSession.Label("UIRoot/EquipSuitPanel/ScaleContainer/Pages/01Strong/CurLevelTitle"));

            // The league's store (the league screen, as the main screen's league button shows it), out of the league's hours.
            MainScreenSession.ServerClock(new DateTime(2026, 12, 9, 12, 0, 0));
            MainPanelMgr.Instance.ShowPanel("LeaguePanel", true, null);
            MainScreenSession.Frames(10);
            MainScreenSession.Click("UIRoot/LeaguePanel/BtnMall");
            MainScreenSession.Frames(10);
            // The store's Stone label shows the role's gongxun.
            Assert.Equal(MainRole.Instance.gongxun.ToString(), MainScreenSession.Label("UIRoot/WakeupMall/Stone"));
        }
    }
}
