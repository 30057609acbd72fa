/*
 * Drives whole game screens from start to finish: war books, equipment, refining, wing pieces and
 * card draws. Each test class logs a new role in through MainScreenSession and waits until the
 * role's starting bag, card and money have arrived. It then clicks UI paths through
 * Launcher.Commands and runs frames until the bag and role values that the server's answers set
 * are reached. Each constructor clears shared singletons and stops the engine, and each Dispose
 * resets the static page and slot choices the screens remember, so one test's state does not reach
 * the next.
 */
using System;
using System.IO;
using System.Threading;
using RENNOTIA;
using UnityEngine;
using Xunit;
using static Game.Tests.MainScreenSession;

namespace Game.Tests
{
    /// <summary>
    /// Items and equipment: a card's war-book pages inside BSMainPanel, and the screens that the war books',
    /// the refining's and the draws' buttons open, with a new role logged in against the game server's stand-in.
    /// </summary>
    [Collection("Engine")]
    public class WarBookPagesAndDrawsTests : IDisposable
    {
        /// <summary>
        /// The path prefix of the card screen's slot container. Slot names such as Bingshu1 are
        /// added to the end.
        /// </summary>
        private const string Slots = "UIRoot/PanelCardInfo/Equipments/WujiangEquipBingshuContain(Clone)/";
        private readonly MainScreenSession mSession;
        /// <summary>
        /// The constructor sends console error output here, and it builds up across all tests of
        /// the class.
        /// </summary>
        private static readonly StringWriter sLog = new StringWriter();

        public WarBookPagesAndDrawsTests()
        {
            Console.SetError(sLog);
            // Clears the bag, returns to the login page, stops the engine and drops the net
            // manager, so the new session starts a login from scratch. The wait then holds until
            // item 1102, one card and 1000 money have arrived, the starting state the tests count
            // from.
            BagMgr.Instance.ClearData();
            CoreEntry.SetGamePage(CoreEntry.GAME_PAGE.LOGIN);
            EngineLoop.Quit();
            CoreEntry.netMgr = null;
            mSession = new MainScreenSession();
            Until(() => BagMgr.Instance.GetItemByItemID(1102) != null && CardMgr.Instance.CardList.Count == 1 && MainRole.Instance.money == 1000);
            Frames(10);
        }

        public void Dispose()
        {
            mSession.Dispose();
            CoreEntry.SetGamePage(CoreEntry.GAME_PAGE.LOGIN);
            // The screens reopen on their last page and slot; the other tests' screens start on their first.
            BSDataMgr.nOperateType = 3;
            BSDataMgr.nSelIndex = 0;
            BSLianHuaPanel.mLianHuaType = 0;
        }

        /// <summary>
        /// Sends OnClick straight to an object found by component rather than by path, then runs 20
        /// frames for the screen to react.
        /// </summary>
        private static void Touch(GameObject go)
        {
            UICamera.Notify(go, "OnClick", null);
            Frames(20);
        }

        /// <summary>The card screen's empty war-book slot 1, its picker's row of the book, then the slot again: BSMainPanel on it.</summary>
        private static void WearAndOpen(ulong book)
        {
            Click("UIRoot/PanelMainUI/Center/Role1");
            Click(Slots + "Bingshu1");
            BingshuItem row = Array.Find(Launcher.Commands.Find("UIRoot/BSChangePanel/Scroll/Drag").GetComponentsInChildren<BingshuItem>(), x => x.index == book);
            Touch(row.transform.FindChild("BtnChange").gameObject);
            // Waits for the server's answer to put the book into EquipArray[5], the entry that
            // war-book slot 1 fills.
            Until(() => CardMgr.Instance.CardList[0].EquipArray[5] == book);
            Frames(20);
            Click(Slots + "Bingshu1");
        }

        [Fact]
        public void BSMainPanelStrengthensRefinesAndBreaksThroughTheWornBookAndRefusesTheRefineWithoutMaterial()
        {
            ItemDataInfo book = BagMgr.Instance.GetItemByItemID(1101);
            WearAndOpen(book.Index);
            Click("UIRoot/BSMainPanel/Toggles/00Strong");
            Click("UIRoot/BSMainPanel/Sub/BSSubStrong/BtnStrong");
            // Money goes 1000 → 900 here and 900 → 400 at the break-through below, so one
            // strengthening costs 100 and the break-through 500.
            Until(() => book.ItemEquipAttr.mLevel == 1 && MainRole.Instance.money == 900);
            Frames(60);

            Click("UIRoot/BSMainPanel/Toggles/01Refine");
            Click("UIRoot/BSMainPanel/Sub/BSSubRefine/BtnRefine");
            // With nothing selected, the refine is refused on screen.
            Assert.Contains("没有放入精炼材料", Launcher.Commands.Screen());
            // Icon 0 opens the material list. Touching its first entry picks the lesser book 1102,
            // which the refine then uses up.
            Click("UIRoot/BSMainPanel/Sub/BSSubRefine/Contain/Icons/0");
            Touch(Launcher.Commands.Find("UIRoot/BSMainPanel/Sub/BSSubRefine/Contain/Select").GetComponentInChildren<BSCompoundItem>().gameObject);
            Click("UIRoot/BSMainPanel/Sub/BSSubRefine/BtnRefine");
            Until(() => book.ItemEquipAttr.mRefineLevel == 1 && BagMgr.Instance.GetItemByItemID(1102) == null);
            Frames(20);

            Click("UIRoot/BSMainPanel/Toggles/02Tupo");
            Click("UIRoot/BSMainPanel/Sub/BSSubTupo/BtnTupo");
            Until(() => book.ItemEquipAttr.mStarLevel == 1 && MainRole.Instance.money == 400);
            Frames(20);
            // The star label shows ★ followed by the new star level.
            Assert.Equal("★1", Label("UIRoot/BSMainPanel/Equip/Icon1/Cultivate/Label"));
            // The refining never offers a worn book; sent all the same, the server refuses it.
            NetLogicGame.Instance.sendPetBingshuLianhua((byte)CardMgr.Instance.CardList[0].ServerID, book.Index);
            // There is no Until here: the test runs 40 frames for the refusal, then checks that
            // the star and the 50 yuanbao have not changed.
            for (int i = 0; i < 40; i++) { Frames(1); System.Threading.Thread.Sleep(5); }
            Assert.Equal(1, book.ItemEquipAttr.mStarLevel);
            Assert.Equal(50, MainRole.Instance.yuanbao);
        }

        /// <summary>A book one level below its table's last row shows that level next, not the top.</summary>
        [Fact]
        public void TheStrengthenPageShowsTheTablesLastLevelAsTheNext()
        {
            ItemDataInfo book = BagMgr.Instance.GetItemByItemID(1101);
            WearAndOpen(book.Index);
            Click("UIRoot/BSMainPanel/Toggles/00Strong");
            Click("UIRoot/BSMainPanel/Sub/BSSubStrong/BtnStrong");
            Until(() => book.ItemEquipAttr.mLevel == 1);
            Frames(60);
            // After one strengthening, the next level shown is 2. The text after the slash is not
            // checked.
            Assert.StartsWith("下一等级 2/", Label("UIRoot/BSMainPanel/Sub/BSSubStrong/NextAttr"));
        }

        /// <summary>The war books' break-through page, as the main screen's 宝物 opens it: the book's next star.</summary>
        private static void BreakThrough(ItemDataInfo book)
        {
            // Opens bag page 3, presses break-through and then goes back to PanelMainUI directly
            // through MainPanelMgr, so callers start from the main screen.
            Click("UIRoot/PanelMainUI/Items/BottomRightRoot/BottomRightRoot_icon_baowu");
            Click("UIRoot/BSBagPanel/Pages/3");
            Click("UIRoot/BSBagPanel/Sub/3/BtnTupo");
            Until(() => book.ItemEquipAttr.mStarLevel == 1);
            Frames(20);
            MainPanelMgr.Instance.ShowPanel("PanelMainUI");
            Frames(20);
        }

        [Fact]
        public void TheRefiningTakesTheBookBackToItsFirstStarForYuanbaoAndRefusesWhenTheYuanbaoFallShort()
        {
            ItemDataInfo book = BagMgr.Instance.GetItemByItemID(1101);
            BreakThrough(book);
            // The break-through took 500 of the starting 1000.
            Assert.Equal(500, MainRole.Instance.money);
            Click("UIRoot/PanelMainUI/Items/BottomRightRoot/BottomRightRoot_icon_lianhua");
            Click("UIRoot/BSLianHuaPanel/BsContain/Icon0");
            Touch(Launcher.Commands.Find("UIRoot/RefineSelectPanel/Scroll/Table").GetComponentInChildren<BSCompoundItem>().gameObject);
            Assert.Equal("30", Label("UIRoot/BSLianHuaPanel/Bg/Yuanbao"));
            Click("UIRoot/BSLianHuaPanel/BtnLianHua");
            // Refining returns the book to star 0 and costs 30 of the 50 yuanbao, leaving 20. It
            // gives back the 500 money (1000 again) and the two material 302 the break-through
            // used (5 again).
            Until(() => book.ItemEquipAttr.mStarLevel == 0 && MainRole.Instance.yuanbao == 20 && MainRole.Instance.money == 1000
                && BagMgr.Instance.GetItemCountByItemID(302) == 5);
            Frames(20);
            Assert.NotNull(Launcher.Commands.Find("UIRoot/GetItemTips"));
            // An untouched book is no longer offered.
            Click("UIRoot/BSLianHuaPanel/BsContain/Icon0");
            Assert.Contains("没有可炼化的宝物", Launcher.Commands.Screen());

            Click("UIRoot/CommonTopBar/Top/BtnReturn");
            BreakThrough(book);
            Click("UIRoot/PanelMainUI/Items/BottomRightRoot/BottomRightRoot_icon_lianhua");
            Click("UIRoot/BSLianHuaPanel/BsContain/Icon0");
            Touch(Launcher.Commands.Find("UIRoot/RefineSelectPanel/Scroll/Table").GetComponentInChildren<BSCompoundItem>().gameObject);
            // The second break-through leaves 20 yuanbao against the 30 price, so the recharge tip
            // opens and the star and yuanbao stay as they were.
            Click("UIRoot/BSLianHuaPanel/BtnLianHua");
            Assert.NotNull(Launcher.Commands.Find("UIRoot/TipsChongZhi"));
            Frames(20);
            Assert.Equal(1, book.ItemEquipAttr.mStarLevel);
            Assert.Equal(20, MainRole.Instance.yuanbao);
        }

        [Fact]
        public void TheBooksSkillsShowTheOnesItsStarOpensAndTheStarTheOthersWaitFor()
        {
            BreakThrough(BagMgr.Instance.GetItemByItemID(1101));
            Click("UIRoot/PanelMainUI/Items/BottomRightRoot/BottomRightRoot_icon_lianhua");
            Click("UIRoot/BSLianHuaPanel/BsContain/Icon0");
            Touch(Launcher.Commands.Find("UIRoot/RefineSelectPanel/Scroll/Table").GetComponentInChildren<BSCompoundItem>().gameObject);
            Click("UIRoot/BSLianHuaPanel/BsContain/Item/BtnSkill");
            // At star 1 the first skill row shows its Active text, while the second has no Active
            // child and its NoActive text names the break-through that opens it.
            Assert.Equal("1", Label("UIRoot/BSSkilllUI/SmallBG/Level"));
            Assert.Equal("统率:武将攻击提升5%", Label("UIRoot/BSSkilllUI/SmallBG/Grid/BSSkillItem/Active"));
            Assert.Null(Launcher.Commands.Find("UIRoot/BSSkilllUI/SmallBG/Grid/BSSkillItem[1]/Active"));
            Assert.Equal("奇谋:武将暴击提升5%  (突破2开启)", Label("UIRoot/BSSkilllUI/SmallBG/Grid/BSSkillItem[1]/NoActive"));
            Click("UIRoot/BSSkilllUI/MaskBg");
            // Clicking the mask closes the dialog, and its rows are removed.
            Assert.Null(Launcher.Commands.Find("UIRoot/BSSkilllUI/SmallBG/Grid/BSSkillItem"));
        }

        [Fact]
        public void TheRefiningsCardsOfferNoneBelowLevelTenAndTheBooksCompoundNoBookBelowQualityFourAndRefusesFewerThanFive()
        {
            Click("UIRoot/PanelMainUI/Items/BottomRightRoot/BottomRightRoot_icon_lianhua");
            Click("UIRoot/BSLianHuaPanel/Toggles/1Card");
            Click("UIRoot/BSLianHuaPanel/CardContain/Icon0");
            // Each refusal here shows as screen text. On the cards page no selection panel opens,
            // since the role's card is below level ten.
            Assert.Contains("没有可重生的武将", Launcher.Commands.Screen());
            Assert.Null(Launcher.Commands.Find("UIRoot/RefineSelectPanel"));
            Click("UIRoot/BSLianHuaPanel/Toggles/3Compound");
            // The compound page replaces the book container on the refining panel.
            Assert.Null(Launcher.Commands.Find("UIRoot/BSLianHuaPanel/BsContain"));
            Click("UIRoot/BSLianHuaPanel/BingshuCompound/Materials/0");
            Assert.NotNull(Launcher.Commands.Find("UIRoot/BSCompoundSelectPanel/Scroll/Drag"));
            // The picker opens but lists no book, since the role holds none of quality four or
            // more.
            Assert.Empty(Launcher.Commands.Find("UIRoot/BSCompoundSelectPanel/Scroll/Drag").GetComponentsInChildren<BingshuItem>());
            Click("UIRoot/BSCompoundSelectPanel/Background");
            Click("UIRoot/BSLianHuaPanel/BingshuCompound/BtnAuto");
            Assert.Contains("宝物不足!", Launcher.Commands.Screen());
            Click("UIRoot/BSLianHuaPanel/BingshuCompound/BtnHecheng");
            Assert.Contains("请选择合成宝物", Launcher.Commands.Screen());
        }

        [Fact]
        public void ThreeWingPiecesFromTheMallMakeTheWingInTheBagsCombiningAndNoMoreWithoutPieces()
        {
            Click("UIRoot/PanelMainUI/Items/UpRightRoot/UpRightRoot_icon_shangcheng");
            Click("UIRoot/MallUI/Toggles/1");
            for (int n = 1; n <= 3; n++)
            {
                Click("UIRoot/MallUI/Pages/1/Grid/5/BtnBuy");
                Click("UIRoot/CommonPurchaseTips/BG/BtnBuy");
                // Each purchase is confirmed in the purchase tip and waited for until piece 2002's
                // count reaches n.
                Until(() => BagMgr.Instance.GetItemCountByItemID(2002) == n);
            }
            // The three pieces take the yuanbao from 50 to 20, 10 each.
            Until(() => MainRole.Instance.yuanbao == 20);
            Click("UIRoot/CommonTopBar/Top/BtnReturn");
            Click("UIRoot/PanelMainUI/Items/BottomRightRoot/BottomRightRoot_icon_baoguo");
            ulong chip = BagMgr.Instance.GetItemByItemID(2002).Index;
            // Touching the bag cell for the piece, found by its bag index, opens its tips. For a
            // piece, the sell button's label reads as combine.
            Touch(Array.Find(Launcher.Commands.Find("UIRoot/BagUI").GetComponentsInChildren<BagItemDynamic>(), c => c.index == chip).gameObject);
            Assert.Equal("合成", Label("UIRoot/BagUI/Tips/BtnSell/Label"));
            Click("UIRoot/BagUI/Tips/BtnSell");
            Assert.Equal("合成青龙翼", Label("UIRoot/ChipPanel/ScaleContainer/Title"));
            Assert.Equal("3/3", Label("UIRoot/ChipPanel/ScaleContainer/Chip/Number"));
            Click("UIRoot/ChipPanel/ScaleContainer/BtnHecheng");
            // Combining uses all three pieces for one wing 2001. The count then reads 0/3, and the
            // next try is refused.
            Until(() => BagMgr.Instance.GetItemCountByItemID(2001) == 1 && BagMgr.Instance.GetItemCountByItemID(2002) == 0);
            Frames(20);
            Assert.Equal("0/3", Label("UIRoot/ChipPanel/ScaleContainer/Chip/Number"));
            Click("UIRoot/ChipPanel/ScaleContainer/BtnHecheng");
            Assert.Contains("材料不足，合成失败", Launcher.Commands.Screen());
        }

        [Fact]
        public void TheDrawnCardChipsTurnIntoCommonSoulsOnceChosenAndConfirmedForTheCardThatFightsAndTheExchangeTurnsThemBack()
        {
            Click("UIRoot/PanelMainUI/Items/BottomRightRoot/BottomRightRoot_icon_zhaomu");
            Click("UIRoot/ChoukaPanel/1Middle");
            // The middle draw gives one chip 801 and opens the draw container. The test leaves
            // without waiting for the award.
            Until(() => BagMgr.Instance.GetItemCountByItemID(801) == 1 && Launcher.Commands.Find("choukaContain") != null);
            Click("UIRoot/ChoukaPanel/BtnReturn");
            Click("UIRoot/PanelMainUI/Items/BottomRightRoot/BottomRightRoot_icon_lianhua");
            Click("UIRoot/BSLianHuaPanel/Toggles/2Chip");
            Click("UIRoot/BSLianHuaPanel/ChipConvert/BtnCharge");
            Assert.Contains("主公还没有选择任何将魂", Launcher.Commands.Screen());
            Assert.Equal("x0", Label("UIRoot/BSLianHuaPanel/ChipConvert/Souls"));
            // Choosing the drawn chip shows the range it may give. Its card is in the line-up, so
            // confirming asks again, and OK sends the conversion.
            Click("UIRoot/BSLianHuaPanel/ChipConvert/Scroll/Grid/cardChipConvertItem0");
            Assert.Equal("随机获得1～2个通用将魂", Label("UIRoot/BSLianHuaPanel/ChipConvert/Result"));
            Click("UIRoot/BSLianHuaPanel/ChipConvert/BtnCharge");
            Assert.Contains("包含已上阵武将", Launcher.Commands.Screen());
            Click("UIRoot/TipsDialog/Background/OKBtn");
            // Chip 801 is used up and one common soul 802 arrives.
            Until(() => BagMgr.Instance.GetItemCountByItemID(801) == 0 && BagMgr.Instance.GetItemCountByItemID(802) == 1);
            // The server's answer, which the screen tells, comes after the items.
            Until(() => Label("UIRoot/BSLianHuaPanel/ChipConvert/Souls") == "x1" && Launcher.Commands.Screen().Contains("获得1个通用将魂"));
            Assert.Equal("x1", Label("UIRoot/BSLianHuaPanel/ChipConvert/Souls"));
            Assert.Contains("获得1个通用将魂", Launcher.Commands.Screen());
            // The recruiting screen's exchange takes the soul back for a chip of the card (quality 2: GeneralChipsCount[1], 1).
            Click("UIRoot/CommonTopBar/Top/BtnReturn");
            Click("UIRoot/PanelMainUI/Items/BottomRightRoot/BottomRightRoot_icon_zhaomu");
            Click("UIRoot/ChoukaPanel/DuiHuan");
            Frames(10);
            // One soul is held against the one the card's quality needs.
            Assert.Equal("1/1", Label("UIRoot/ChoukaExchangePanel/ScaleContainer/HasCard/ChargeCount"));
            Click("UIRoot/ChoukaExchangePanel/ScaleContainer/HasCard/BtnCharge");
            Until(() => BagMgr.Instance.GetItemCountByItemID(801) == 1 && Launcher.Commands.Screen().Contains("恭喜你获得武将将魂"));
            // One exchange uses one of five, leaving 4/5.
            Assert.Equal("剩余次数:4/5", Label("UIRoot/ChoukaExchangePanel/ScaleContainer/CanChangeChipCount"));
            // With no soul left it shows where the souls come from.
            Click("UIRoot/ChoukaExchangePanel/ScaleContainer/HasCard/BtnCharge");
            Assert.Equal("[138de3]通用将魂", Label("UIRoot/sourceWindow/ScaleContainer/Name"));
        }

        [Fact]
        public void TheDrawsPreviewListsThePreviewCardsCardsAndOpensTheOwnedOnesInfoOrWhereAnotherOnesChipsComeFrom()
        {
            Click("UIRoot/PanelMainUI/Items/BottomRightRoot/BottomRightRoot_icon_zhaomu");
            Click("UIRoot/ChoukaPanel/BtnPreview");
            Assert.Equal("招募可得以下武将", Label("UIRoot/PreviewCardPanel/Scroll/Table/PreviewCardItem/Desc1"));
            PreviewCCardItemIcon[] cards = Launcher.Commands.Find("UIRoot/PreviewCardPanel/Scroll/Table").GetComponentsInChildren<PreviewCCardItemIcon>();
            Assert.Equal(new[] { "武将一", "武将二", "武将三" }, Array.ConvertAll(cards, c => c.cardName.text));
            // owned is the first listed card the role has, and other is any card that is not it.
            // The black mask marks a card the role does not own.
            PreviewCCardItemIcon owned = Array.Find(cards, c => CardMgr.Instance.getCard(c.CardAttr.ResID) != null);
            PreviewCCardItemIcon other = Array.Find(cards, c => c != owned);
            Assert.False(owned.m_BlackMask.activeSelf);
            Assert.True(other.m_BlackMask.activeSelf);
            Touch(other.gameObject);
            Assert.NotNull(Launcher.Commands.Find("UIRoot/sourceWindow"));
            // The source window is hidden through MainPanelMgr before the owned card is touched.
            MainPanelMgr.Instance.HideDialog("sourceWindow");
            Touch(owned.gameObject);
            Assert.Equal("PanelCardInfo", MainPanelMgr.Instance.CurPanelName);
        }

        [Fact]
        public void TheDrawsAwardsShowTheChipTheServerGaveAndRefuseAnotherMiddleDrawThatTheYuanbaoDoNotCover()
        {
            Click("UIRoot/PanelMainUI/Items/BottomRightRoot/BottomRightRoot_icon_zhaomu");
            Click("UIRoot/ChoukaPanel/1Middle");
            Until(() => BagMgr.Instance.GetItemCountByItemID(801) == 1 && Launcher.Commands.Find("choukaContain") != null);
            // Touching SkipTheAnimation ends the draw's animation and brings up the award panel.
            Touch(Launcher.Commands.Find("choukaContain").GetComponentInChildren<SkipTheAnimation>().gameObject);
            Frames(30);
            Assert.Equal("choukaAwardPanel", MainPanelMgr.Instance.CurPanelName);
            Assert.Contains("赵云将魂[-][FFFFFF] x1", Label("UIRoot/choukaAwardPanel/choukaAward/Container/Items/chouKaItem/Name"));
            // The award's landing effect takes its quality's colour.
            ChoukaItem award = Launcher.Commands.Find("UIRoot/choukaAwardPanel/choukaAward/Container/Items/chouKaItem").GetComponent<ChoukaItem>();
            int quality;
            // The quality sprite's name is read as a number. TryParse leaves 0 if it is not one.
            int.TryParse(award.mQuality.spriteName, out quality);
            // The effect's colour is polled frame by frame until it matches the colour for the
            // award's quality.
            Until(() => award.mEffect2.GetComponent<UIWidget>().color == ItemCommonFunc.GetWidgetColor(quality));
            // The money line shows the 50 yuanbao left against the single draw's price.
            Assert.Equal("50/" + ChoukaWnd.schouka1, Label("UIRoot/choukaAwardPanel/choukaAward/Container/MoneyBg/Money"));
            System.Threading.Thread.Sleep(1100);
            Click("UIRoot/choukaAwardPanel/choukaAward/Container/onceBtn");
            // Another middle draw costs more than the 50 yuanbao left. The recharge tip opens, and
            // neither the chip count nor the yuanbao changes.
            Assert.NotNull(Launcher.Commands.Find("UIRoot/TipsChongZhi"));
            Frames(30);
            Assert.Equal(1, BagMgr.Instance.GetItemCountByItemID(801));
            Assert.Equal(50, MainRole.Instance.yuanbao);
            System.Threading.Thread.Sleep(1100);
            Click("UIRoot/choukaAwardPanel/choukaAward/Container/okBtn");
            Assert.Equal("ChoukaPanel", MainPanelMgr.Instance.CurPanelName);
        }
    }

    /// <summary>
    /// The war books' refine and break-through pages and the equipment's star-up page: a new role logged in
    /// against the game server's stand-in, the screen opened as the game opens it and its buttons touched.
    /// </summary>
    [Collection("Engine")]
    public class WarBookRefineAndStarUpTests : IDisposable
    {
        private readonly MainScreenSession mSession;
        private static readonly StringWriter sLog = new StringWriter();

        public WarBookRefineAndStarUpTests()
        {
            Console.SetError(sLog);
            BagMgr.Instance.ClearData();
            CoreEntry.SetGamePage(CoreEntry.GAME_PAGE.LOGIN);
            // The game starts afresh: no connection an earlier test left (LoginTests makes its own) stays up.
            EngineLoop.Quit();
            CoreEntry.netMgr = null;
            mSession = new MainScreenSession();
            // Unlike the other classes, this waits for no card, only the lesser book and 1000
            // money.
            Until(() => BagMgr.Instance.GetItemByItemID(1102) != null && MainRole.Instance.money == 1000);
            Wait(10);
        }

        public void Dispose()
        {
            mSession.Dispose();
            CoreEntry.SetGamePage(CoreEntry.GAME_PAGE.LOGIN);
            // The screens reopen on their last page; the other tests' screens start on their first.
            BSBagPanel.sCurPage = 0;
            EquipDataMgr.EquipOperateType = 0;
        }

        /// <summary>
        /// Polls done once per frame for up to 20 s of wall-clock time. On time-out it fails with
        /// at most the last 6000 characters of the captured error log.
        /// </summary>
        private static void Until(Func<bool> done)
        {
            DateTime end = DateTime.Now.AddSeconds(20);
            while (!done() && DateTime.Now < end)
            {
                Wait(1);
            }
            if (!done()) { string l = sLog.ToString(); Assert.Fail(l.Substring(Math.Max(0, l.Length - 6000))); }
        }

        /// <summary>
        /// Runs frames one at a time with a 5 ms sleep after each, so real time passes along with
        /// the frames.
        /// </summary>
        private static void Wait(int frames)
        {
            for (int i = 0; i < frames; i++)
            {
                Launcher.Program.RunFrames(1);
                Thread.Sleep(5);
            }
        }

        /// <summary>
        /// Launcher.Commands.Click returns text that starts with "ok" when the click went through,
        /// so a path that does not resolve fails the test here. Only three frames follow.
        /// </summary>
        private static void Click(string path)
        {
            Assert.StartsWith("ok", Launcher.Commands.Click(path));
            Wait(3);
        }


        /// <summary>
        /// Opens a panel by name through MainPanelMgr instead of the main screen's buttons. A null
        /// result means no such panel.
        /// </summary>
        private static void Open(string name)
        {
            Assert.NotNull(MainPanelMgr.Instance.ShowPanel(name));
            Wait(20);
        }

        [Fact]
        public void TheRefinePageFeedsTheLesserBookToTheWarBookAndRefusesWithoutMaterial()
        {
            ItemDataInfo book = BagMgr.Instance.GetItemByItemID(1101);
            Open("BSBagPanel");
            Click("UIRoot/BSBagPanel/Pages/2");
            // No refine experience yet, out of 100.
            Assert.Equal("0/100", Label("UIRoot/BSBagPanel/Sub/2/Contain/ExpValue"));
            Click("UIRoot/BSBagPanel/Sub/2/Contain/Icons/0");
            Wait(10);
            GameObject material = Launcher.Commands.Find("UIRoot/BSBagPanel/Sub/2/Contain/Select").GetComponentInChildren<BSCompoundItem>().gameObject;
            // The material is touched with OnClick directly, and Number then shows one piece
            // chosen.
            UICamera.Notify(material, "OnClick", null);
            Wait(3);
            Assert.Equal("1", Label("UIRoot/BSBagPanel/Sub/2/Contain/Number"));
            Click("UIRoot/BSBagPanel/Sub/2/BtnRefine");
            Until(() => book.ItemEquipAttr.mRefineLevel == 1 && BagMgr.Instance.GetItemByItemID(1102) == null);
            Wait(20);
            // The material was used by the first refine, so a second refine is refused and the
            // refine level stays 1.
            Click("UIRoot/BSBagPanel/Sub/2/BtnRefine");
            Assert.Contains("没有放入精炼材料", Launcher.Commands.Screen());
            Assert.Equal(1, book.ItemEquipAttr.mRefineLevel);
        }

        [Fact]
        public void TheWarBookBreaksThroughForIronAndGoldButNotWithoutTheLikeBookTheNextStarTakes()
        {
            ItemDataInfo book = BagMgr.Instance.GetItemByItemID(1101);
            Open("BSBagPanel");
            Click("UIRoot/BSBagPanel/Pages/3");
            Click("UIRoot/BSBagPanel/Sub/3/BtnTupo");
            // One break-through gives star 1, takes money from 1000 to 500, and takes material 302
            // from 5 to 3.
            Until(() => book.ItemEquipAttr.mStarLevel == 1 && MainRole.Instance.money == 500 && BagMgr.Instance.GetItemCountByItemID(302) == 3);
            Wait(20);
            // The next star needs one like book, and the role has none.
            Assert.Equal("0/1", Label("UIRoot/BSBagPanel/Sub/3/Metrial1/Number"));
            Click("UIRoot/BSBagPanel/Sub/3/BtnTupo");
            Wait(20);
            Assert.Contains("突破材料不足", Launcher.Commands.Screen());
            Assert.Equal(1, book.ItemEquipAttr.mStarLevel);
            Assert.Equal(500, MainRole.Instance.money);
        }

        [Fact]
        public void TheStarUpPageRaisesTheCardsSwordForGoldAndIronAndRefusesWhenTheIronFallsShort()
        {
            // As the card screen's equipment button does.
            EquipDataMgr.Instance.CurCardItemID = CardMgr.Instance.GetDefaultResID();
            Open("EquipMainPanel");
            Click("UIRoot/EquipMainPanel/Toggles/2QiangHua");
            // SelIndex picks which of the card's EquipArray entries the page works on.
            ItemDataInfo sword = BagMgr.Instance.GetItemByIndex(CardMgr.Instance.CardList[0].EquipArray[EquipDataMgr.SelIndex]);
            // Five of material 302 held against two needed, and 100 money.
            Assert.Equal("5/2", Label("UIRoot/EquipMainPanel/Sub/2/Number"));
            Assert.Equal("100", Label("UIRoot/EquipMainPanel/Sub/2/Money"));
            Click("UIRoot/EquipMainPanel/Sub/2/BtnUpStar");
            Until(() => sword.ItemEquipAttr.mStarLevel == 1 && MainRole.Instance.money == 900 && BagMgr.Instance.GetItemCountByItemID(302) == 3);
            Wait(40);
            // After one star, 3 are left and the next star needs 4, so the second press is refused
            // and money stays at 900.
            Assert.Equal("3/4", Label("UIRoot/EquipMainPanel/Sub/2/Number"));
            Click("UIRoot/EquipMainPanel/Sub/2/BtnUpStar");
            Wait(20);
            Assert.Contains("材料不足，强化失败", Launcher.Commands.Screen());
            Assert.Equal(1, sword.ItemEquipAttr.mStarLevel);
            Assert.Equal(900, MainRole.Instance.money);
        }
    }

    /// <summary>
    /// A card's war-book slots (the card screen's slots, the picker and BSMainPanel) and the equipment's promote page:
    /// a new role logged in against the game server's stand-in, the screens opened from the card screen and touched.
    /// </summary>
    [Collection("Engine")]
    public class WarBookSlotsAndPromoteTests : IDisposable
    {
        private const string Slots = "UIRoot/PanelCardInfo/Equipments/WujiangEquipBingshuContain(Clone)/";
        private readonly MainScreenSession mSession;
        private static readonly StringWriter sLog = new StringWriter();

        public WarBookSlotsAndPromoteTests()
        {
            Console.SetError(sLog);
            BagMgr.Instance.ClearData();
            CoreEntry.SetGamePage(CoreEntry.GAME_PAGE.LOGIN);
            // The game starts afresh: no connection an earlier test left (LoginTests makes its own) stays up.
            EngineLoop.Quit();
            CoreEntry.netMgr = null;
            mSession = new MainScreenSession();
            // The constructor ends by opening the card screen from the main screen's first role,
            // so every test here starts there.
            Until(() => BagMgr.Instance.GetItemByItemID(1102) != null && CardMgr.Instance.CardList.Count == 1);
            Wait(10);
            Click("UIRoot/PanelMainUI/Center/Role1");
            Wait(30);
        }

        public void Dispose()
        {
            mSession.Dispose();
            CoreEntry.SetGamePage(CoreEntry.GAME_PAGE.LOGIN);
            // The screens reopen on their last page and slot; the other tests' screens start on their first.
            BSDataMgr.nOperateType = 3;
            BSDataMgr.nSelIndex = 0;
            EquipDataMgr.EquipOperateType = 0;
            EquipDataMgr.SelIndex = 0;
        }

        private static void Until(Func<bool> done)
        {
            DateTime end = DateTime.Now.AddSeconds(20);
            while (!done() && DateTime.Now < end)
            {
                Wait(1);
            }
            if (!done()) { string l = sLog.ToString(); Assert.Fail(l.Substring(Math.Max(0, l.Length - 6000))); }
        }

        private static void Wait(int frames)
        {
            for (int i = 0; i < frames; i++)
            {
                Launcher.Program.RunFrames(1);
                Thread.Sleep(5);
            }
        }

        /// <summary>
        /// The same check as in the other class, but 20 frames follow each click, so the tests here
        /// need fewer waits of their own.
        /// </summary>
        private static void Click(string path)
        {
            Assert.StartsWith("ok", Launcher.Commands.Click(path));
            Wait(20);
        }


        private static string Sprite(string path)
        {
            return Launcher.Commands.Find(path).GetComponent<UISprite>().spriteName;
        }

        /// <summary>Touches the picker's row of the book to wear it.</summary>
        private static void Pick(ulong book)
        {
            BingshuItem row = Array.Find(Launcher.Commands.Find("UIRoot/BSChangePanel/Scroll/Drag").GetComponentsInChildren<BingshuItem>(), x => x.index == book);
            // The book must be listed in the picker. A book already worn is left out.
            Assert.NotNull(row);
            UICamera.Notify(row.transform.FindChild("BtnChange").gameObject, "OnClick", null);
            Wait(20);
        }

        [Fact]
        public void TheCardWearsAWarBookFromItsEmptySlotAndBSMainPanelSwapsItForAnother()
        {
            BaseAttr card = CardMgr.Instance.CardList[0];
            ulong book = BagMgr.Instance.GetItemByItemID(1101).Index, lesser = BagMgr.Instance.GetItemByItemID(1102).Index;
            // Slot 0 takes a kind the role has none of: the picker shows where its book (BSChooseItemID) comes from.
            Click(Slots + "Bingshu0");
            // The source window names the book that slot 0 takes.
            Assert.Equal("[138de3]青釭剑", Label("UIRoot/sourceWindow/ScaleContainer/Name"));
            Click("UIRoot/sourceWindow/ScaleContainer/BtnClose");
            Click("UIRoot/BSChangePanel/blackMast");
            // While empty, slot 1 shows the WJBS_wpk quality sprite.
            Assert.Equal("WJBS_wpk", Sprite(Slots + "Bingshu1/Quality"));
            Click(Slots + "Bingshu1");
            Pick(book);
            // Worn from slot 1, the book lands in EquipArray[5].
            Until(() => card.EquipArray[5] == book);
            Wait(20);
            Assert.Equal("icon_bingshu", Sprite(Slots + "Bingshu1/Icon"));

            Click(Slots + "Bingshu1");
            Assert.Equal("icon_bingshu", Sprite("UIRoot/BSMainPanel/Equip/Icon1/Icon"));
            Click("UIRoot/BSMainPanel/Toggles/04Change");
            // The change page shows the worn book's name.
            Assert.Contains("孙子兵法", Launcher.Commands.Screen());
            Click("UIRoot/BSMainPanel/Sub/BSSubChange/HasItem/BtnChange");
            // The book that the card wears is not offered again.
            Assert.Null(Array.Find(Launcher.Commands.Find("UIRoot/BSChangePanel/Scroll/Drag").GetComponentsInChildren<BingshuItem>(), x => x.index == book));
            Pick(lesser);
            Until(() => card.EquipArray[5] == lesser);
            Wait(20);
            Assert.Contains("吴子兵法", Launcher.Commands.Screen());
            // The book taken off stays in the bag with mRoleID 0, tied to no card.
            Assert.Equal(0, BagMgr.Instance.GetItemByIndex(book).ItemEquipAttr.mRoleID);
        }

        /// <summary>
        /// BSMainPanel's five strengthenings at the role's level 2: the server raises the worn book as many of the five levels
        /// as fit (its two rows, from 0), then the page refuses the top; the suit page names the book's suit, the worn one lit.
        /// </summary>
        [Fact]
        public void FiveStrengtheningsRaiseTheBookAsFarAsTheyFitAndTheSuitPageNamesItsSuit()
        {
            // Sets level 2 on both the server's role record and the client's copy, so both sides
            // work from the same level.
            mSession.Server.Role(MainRole.Instance.name).level = MainRole.Instance.level = 2;
            ItemDataInfo book = BagMgr.Instance.GetItemByItemID(1101);
            Click(Slots + "Bingshu1");
            Pick(book.Index);
            Until(() => CardMgr.Instance.CardList[0].EquipArray[5] == book.Index);
            Click(Slots + "Bingshu1");
            Click("UIRoot/BSMainPanel/Toggles/00Strong");
            Click("UIRoot/BSMainPanel/Sub/BSSubStrong/BtnStrong5");
            // Five are asked for and two applied: money 1000 → 700 and material 302 from 5 → 1,
            // the cost of the two levels.
            Until(() => book.ItemEquipAttr.mLevel == 2 && MainRole.Instance.money == 700 && BagMgr.Instance.GetItemCountByItemID(302) == 1);
            Click("UIRoot/BSMainPanel/Sub/BSSubStrong/BtnStrong5");
            Assert.Equal("强化到顶级了", Label("UIRoot/Tips/Content"));
            Click("UIRoot/BSMainPanel/Toggles/03Suit");
            const string Suit = "UIRoot/BSMainPanel/Sub/BSSubSuit/HasItem/";
            // The unworn piece carries the 777777 colour tag and the worn book 138de3.
            Assert.Equal("[777777]青釭剑", Label(Suit + "Suit/0"));
            Assert.Equal("[138de3]孙子兵法", Label(Suit + "Suit/1"));
            Assert.StartsWith("[777777]2件效果:   物攻 +50", Label(Suit + "Desc"));
        }

        [Fact]
        public void ThePromotePageSwapsTheSwordForTheNextOneForItsIronAndRefusesTheHelmetWhenTheIronFallsShort()
        {
            BaseAttr card = CardMgr.Instance.CardList[0];
            // Entries 0 and 1 of EquipArray are the sword and the helmet.
            ulong sword = card.EquipArray[0], helmet = card.EquipArray[1];
            Click(Slots + "Equip0");
            Click("UIRoot/EquipMainPanel/Toggles/1Jinjie");
            // Five of material 302 held against three needed.
            Assert.Equal("5/3", Label("UIRoot/EquipMainPanel/Sub/1/Jinjie/Metrial0/Number"));
            int money = MainRole.Instance.money;
            Click("UIRoot/EquipMainPanel/Sub/1/BtnJinjie");
            // The old piece leaves the bag after the server's answer.
            Until(() => card.EquipArray[0] != sword && BagMgr.Instance.GetItemCountByItemID(302) == 2 && MainRole.Instance.money == money - 300 && BagMgr.Instance.GetItemByIndex(sword) == null);
            Assert.Equal(505, BagMgr.Instance.GetItemByIndex(card.EquipArray[0]).ItemID);
            Assert.Null(BagMgr.Instance.GetItemByIndex(sword));
            // The next item's name changes only after the swap, so it is polled.
            Until(() => Label("UIRoot/EquipMainPanel/Sub/1/Jinjie/ItemNext/Name") == "黄金剑");
            Click("UIRoot/EquipMainPanel/Equip/Icon1");
            // The helmet's entry shows 2 left against 3 needed, so the page refuses before
            // sending.
            Assert.Equal("2/3", Label("UIRoot/EquipMainPanel/Sub/1/Jinjie/Metrial0/Number"));
            Click("UIRoot/EquipMainPanel/Sub/1/BtnJinjie");
            Assert.Contains("材料不足", Launcher.Commands.Screen());
            // Past the page's own check, the server refuses the shortfall too.
            NetLogicGame.Instance.sendPetEquipJinjie((byte)card.ServerID, 1, helmet);
            // The refusal shows on screen, and both the helmet entry and the material count stay
            // as they were.
            Until(() => Launcher.Commands.Screen().Contains("进阶失败"));
            Assert.Equal(helmet, card.EquipArray[1]);
            Assert.Equal(2, BagMgr.Instance.GetItemCountByItemID(302));
        }
    }
}
