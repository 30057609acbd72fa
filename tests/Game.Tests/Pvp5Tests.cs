using RENNOTIA;
using Xunit;
using static Game.Tests.MainScreenSession;
using Session = Game.Tests.Screens3Tests.Game;

namespace Game.Tests
{
    /// <summary>
    /// The PvP modes' inner screens (issue 13): the arena's point and rank awards, the duel ranking's prizes and
    /// whole list, the beasts' team challenge, opened from their modes' first screens against the server's stand-in.
    /// </summary>
    [Collection("Engine")]
    public class Pvp5Tests
    {
        private static string TipText()
        {
            Tips tips = MainPanelMgr.Instance.GetPanel("Tips") as Tips;
            return tips != null && tips.gameObject.activeInHierarchy ? tips.mContent.text : null;
        }

        private static void Click(Session g, string path)
        {
            Assert.StartsWith("ok", Launcher.Commands.Click(path));
            g.Frames(10);
        }

        private static bool Shown(string path)
        {
            return Launcher.Commands.Find(path) != null;
        }

        private static void OpenArena(Session g)
        {
            MainPanelMgr.Instance.ShowPanel("HuoDong");
            g.Frames(10);
            Click(g, "UIRoot/HuoDong/Scroll/Grid/HuoDongItem1");
            g.Until(() => Shown("UIRoot/ArenaUI/比武背景/Scroll View Enemy/Grid/0/Name"));
        }

        /// <summary>
        /// The arena's point awards show the points that the fights' ends gave; a reached award is claimed from the
        /// server, whose items go to the bag, and shows claimed; with nothing more reached the claim of all is refused.
        /// </summary>
        [Fact]
        public void ArenaPointAwardIsClaimedOnceReachedAndClaimAllRefusesWithNothingLeft()
        {
            using (Session g = new Session(level: 10))
            {
                OpenArena(g);
                for (int i = 0; i < 5; i++) NetLogicGame.Instance.sendSkyLadderFinish(1);
                g.Until(() => ArenaMgr.Instance.GetSkyLaddyPoint() == 10);
                Click(g, "UIRoot/ArenaUI/比武背景/左边背景/元素/ButtonPoint");
                const string rows = "UIRoot/ArenaPointAwardPanel/ScaleContainer/Scroll/Grid/ArenaPointAwardItem";
                g.Until(() => Shown(rows + "[2]/Award/NotReached"));
                Assert.Equal("10", Label("UIRoot/ArenaPointAwardPanel/ScaleContainer/LabelCurrPoint"));
                Assert.Equal("20", Label(rows + "[2]/Award/Points"));
                int pills = BagMgr.Instance.GetItemCountByItemID(301);
                Click(g, rows + "[1]/Award/CanReceive");
                g.Until(() => Shown(rows + "[1]/Award/AlreadyReceive"));
                Assert.False(Shown(rows + "[1]/Award/CanReceive"));
                Assert.Equal(pills + 1, BagMgr.Instance.GetItemCountByItemID(301));
                Click(g, "UIRoot/ArenaPointAwardPanel/ScaleContainer/ButtonGetAward");
                Assert.Equal("没有可领取奖励", TipText());
            }
        }

        /// <summary>
        /// The arena's next award opens the rank awards: a row an ArenaAward tier, from the first place down; the top bar's
        /// return leaves the arena for the battles.
        /// </summary>
        [Fact]
        public void ArenaRankAwardsListTheTiers()
        {
            using (Session g = new Session(level: 10))
            {
                OpenArena(g);
                Click(g, "UIRoot/ArenaUI/比武背景/左边背景/LabelNextAward");
                const string rows = "UIRoot/ArenaRankAwardPanel/ScaleContainer/Scroll/Grid/ArenaRankAwardItem";
                g.Until(() => Shown(rows + "[2]/Rank"));
                Assert.Equal("第1名", Label(rows + "/Rank"));
                Assert.Equal("第2-10名", Label(rows + "[1]/Rank"));
                Assert.Equal("第11-5000名", Label(rows + "[2]/Rank"));
                Assert.Equal("x30", Label(rows + "/Grid/CommonItem[1]/Number"));
                Click(g, "UIRoot/ArenaRankAwardPanel/ScaleContainer/BtnReturn");
                Click(g, "UIRoot/CommonTopBar/Top/BtnReturn");
                g.Until(() => MainPanelMgr.Instance.CurPanelName == "HuoDong");
            }
        }

        /// <summary>
        /// The beasts' challenges (as the team challenge's top bar return opens them; the contests' a14 opens the hall, which
        /// leaves any fuben, and the stand-in answers that from the city too) show the day's challenges from the server; one
        /// above the role's level is refused, another opens its team challenge with this role's card, whose start signs up
        /// (the KOF match's sign-up, as the game's debug switch has it) and searches.
        /// </summary>
        [Fact]
        public void TeamChallengeListRefusesOneAboveTheRolesLevelAndAnotherSignsUp()
        {
            using (Session g = new Session(level: 10))
            {
                MainPanelMgr.Instance.ShowPanel("TeamBossUIPanel");
                g.Until(() => Shown("UIRoot/TeamBossUIPanel/Info/LabelTimes") && Label("UIRoot/TeamBossUIPanel/Info/LabelTimes") == "2/2");
                Assert.Equal("40级开启", Label("UIRoot/TeamBossUIPanel/Scroll/ItemGrid/451/LabelLevel"));
                Click(g, "UIRoot/TeamBossUIPanel/Scroll/ItemGrid/451");
                Assert.Equal("等级不足", TipText());
                Click(g, "UIRoot/TeamBossUIPanel/Scroll/ItemGrid/450");
                g.Until(() => Shown("UIRoot/TeamBossMatching/Left_Times/Left_Times_Num") && Label("UIRoot/TeamBossMatching/Left_Times/Left_Times_Num") == "2/2");
                Assert.Equal("讨伐黄巾余党", Label("UIRoot/TeamBossMatching/Title"));
                Assert.Equal(MainRole.Instance.name, Label("UIRoot/TeamBossMatching/TeamBossPlayerInfo_0/PlayerNameLabel"));
                Click(g, "UIRoot/TeamBossMatching/BtnStart");
                Assert.Equal("正在匹配：0秒", Label("UIRoot/TeamBossMatching/PanelTips/Countdown"));
            }
        }

        /// <summary>
        /// The ladder's ranking opens the whole list, a row a role of the server's ranking (the role alone, first), and the
        /// week's prizes, a row a PvpWeekAward.
        /// </summary>
        [Fact]
        public void LadderRankingListsTheServersRanksAndTheWeeksPrizes()
        {
            using (Session g = new Session(level: 10))
            {
                MainPanelMgr.Instance.ShowPanel("PKPanel");
                g.Frames(10);
                Click(g, "UIRoot/PKPanel/Scroll/Grid/a1");
                g.Until(() => Shown("UIRoot/PvpRankPanel/Right/MyRank/MyRank/MyRank") && Label("UIRoot/PvpRankPanel/Right/MyRank/MyRank/MyRank") == "1");
                Click(g, "UIRoot/PvpRankPanel/Right/ButtonRank");
                const string row = "UIRoot/PvpRankListPanel/BG/Panel/ItemRoot/PvpRankItem";
                g.Until(() => Shown(row + "/LabelBg/Label_Name"));
                Assert.Equal(MainRole.Instance.name, Label(row + "/LabelBg/Label_Name"));
                Assert.Equal("1", Label("UIRoot/PvpRankListPanel/BG/My/MyRank"));
                Assert.False(Shown(row + "[1]"));
                Click(g, "UIRoot/PvpRankListPanel/BG/BtnClose");
                Click(g, "UIRoot/PvpRankPanel/Right/LabelNextAward");
                const string rows = "UIRoot/PvpRankAwardPanel/ScaleContainer/Scroll/Grid/PvpRankAwardItem";
                g.Until(() => Shown(rows + "[2]/Rank"));
                Assert.Equal("第1名", Label(rows + "/Rank"));
                Assert.Equal("第11-100名", Label(rows + "[2]/Rank"));
                Assert.Equal("x10", Label(rows + "/Grid/CommonItem/Number"));
            }
        }

        /// <summary>
        /// The inheritance's heir slot opens the chooser of the role's cards of the master's quality, the master left out;
        /// its cancel closes it and the inheritance is still refused without an heir.
        /// </summary>
        [Fact]
        public void HeirChooserLeavesTheMasterOutAndTheInheritanceNeedsAnHeir()
        {
            using (Session g = new Session(level: 35))
            {
                // The chosen card outlives an earlier game of this process: the master is this role's first card.
                CardMgr.Instance.CurCardItemID = -1;
                MainPanelMgr.Instance.ShowPanel("HuoDong");
                g.Frames(10);
                Click(g, "UIRoot/HuoDong/Scroll/Grid/HuoDongItem11");
                Click(g, "UIRoot/SimritiPanel/ScaleContainer/PrenticBottom");
                g.Until(() => Shown("UIRoot/SimritiChoosePanel/Bg/Toggles/1"));
                g.Frames(20);
                // The game's card list outlives an earlier game of this process: count the heirs it offers by the rule.
                BaseAttr master = CardMgr.Instance.getCard(CardMgr.Instance.CurCardItemID);
                int heirs = CardMgr.Instance.CardList.FindAll(c => c.CardRecord.quality == master.CardRecord.quality && c.ResID != master.ResID).Count;
                Assert.Equal(heirs, Launcher.Commands.Find("UIRoot/SimritiChoosePanel/Bg/Scroll/Items").transform.childCount);
                Assert.False(Shown("UIRoot/SimritiChoosePanel/Bg/Scroll/Items/" + master.ResID));
                Click(g, "UIRoot/SimritiChoosePanel/Bg/Toggles/1");
                Click(g, "UIRoot/SimritiChoosePanel/Bg/BtnCancel");
                g.Frames(20);
                Assert.False(Shown("UIRoot/SimritiChoosePanel/Bg/Toggles/1"));
                Click(g, "UIRoot/SimritiPanel/ScaleContainer/BtnOk");
                Assert.Equal("请选择武将", TipText());
            }
        }

        /// <summary>
        /// An item's sources (iron ore's: the invasion from level 20, the team fight) open the invasion's map, a stage a pair of
        /// Nanmanruqin rows; a stage above the role's level is refused, another opens the invasion with the server's runs.
        /// </summary>
        [Fact]
        public void ItemSourceOpensTheInvasionsMapWhoseStageAboveTheLevelIsRefused()
        {
            using (Session g = new Session(level: 35))
            {
                sourceWindow.ShowSourceItem(302);
                const string row = "UIRoot/sourceWindow/ScaleContainer/Sources/Grid/sourceItem";
                g.Until(() => Shown(row + "[1]/Goto/Label"));
                Assert.Equal("南蛮入侵", Label(row + "/Title"));
                Assert.Equal("前往", Label(row + "/Goto/Label"));
                Click(g, row + "/Goto");
                g.Until(() => Shown("UIRoot/NanManMapUI/Grid/1/Level"));
                Assert.Equal("南蛮入侵·简单", Label("UIRoot/NanManMapUI/Grid/0/Name"));
                Assert.False(Shown("UIRoot/NanManMapUI/Grid/0/Level"));
                Assert.Equal("50级开启", Label("UIRoot/NanManMapUI/Grid/1/Level"));
                Click(g, "UIRoot/NanManMapUI/Grid/1");
                Assert.Equal("等级不足", TipText());
                Click(g, "UIRoot/NanManMapUI/Grid/0");
                g.Until(() => Shown("UIRoot/NanManUI/SmallBG/Challenge/LeftTimes") && Label("UIRoot/NanManUI/SmallBG/Challenge/LeftTimes") == "1");
            }
        }

        /// <summary>An item's source above the role's level shows the level it opens at and is refused when touched.</summary>
        [Fact]
        public void ItemSourceAboveTheRolesLevelIsRefused()
        {
            using (Session g = new Session(level: 10))
            {
                sourceWindow.ShowSourceItem(302);
                const string row = "UIRoot/sourceWindow/ScaleContainer/Sources/Grid/sourceItem";
                g.Until(() => Shown(row + "/Goto/Label") && Label(row + "/Goto/Label") == "20级开启");
                Click(g, row + "/Goto");
                Assert.Equal("等级20级开放", TipText());
                Assert.False(Shown("UIRoot/NanManMapUI"));
            }
        }

        /// <summary>
        /// An item's source opens the eight trigrams' trials: a shut one shows its awards; an open one lists its maps, one above
        /// the role's level is refused, another shows the day's challenges left (its fight: Boss7Tests).
        /// </summary>
        [Fact]
        public void TrigramTrialRefusesAMapAboveTheLevelAndShowsTheChallengesLeft()
        {
            using (Session g = new Session(level: 10))
            {
                sourceWindow.ShowSourceItem(302);
                g.Until(() => Shown("UIRoot/sourceWindow/ScaleContainer/Sources/Grid/sourceItem[1]/Goto"));
                // The trials' screen asks for the day's counts, which an open trial's touch reads.
                bool counted = false;
                EventMgr.EventFunction onData = (ge, p) => counted = true;
                CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_BAGUAZHEN_DATA, onData);
                Click(g, "UIRoot/sourceWindow/ScaleContainer/Sources/Grid/sourceItem[1]/Goto");
                g.Until(() => counted && Shown("UIRoot/BaGuaUI/Scroll/Grid/14/Desc"));
                CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_BAGUAZHEN_DATA, onData);
                Assert.Equal("八卦火阵", Label("UIRoot/BaGuaUI/Scroll/Grid/13/Desc"));
                Click(g, "UIRoot/BaGuaUI/Scroll/Grid/14");
                g.Until(() => Shown("UIRoot/AwardShowUI/SmallBG/Grid/CircularCommonItem/Name"));
                Assert.Equal("雷阵", Label("UIRoot/AwardShowUI/SmallBG/Name"));
                MainPanelMgr.Instance.HideDialog("AwardShowUI");
                Click(g, "UIRoot/BaGuaUI/Scroll/Grid/13");
                const string maps = "UIRoot/DifficultySelectUI/SmallBG/Grid/";
                g.Until(() => Shown(maps + "4102/Level"));
                Assert.Equal("30级开启", Label(maps + "4102/Level"));
                Click(g, maps + "4102");
                Assert.Equal("等级不足", TipText());
                Click(g, maps + "4101");
                Assert.Equal("今日剩余次数:3", Label("UIRoot/CopySpaceInfo/SmallBG/LabelLeftTimes"));
            }
        }
    }
}
