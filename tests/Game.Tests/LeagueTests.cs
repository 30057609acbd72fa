using RENNOTIA;
using UnityEngine;
using Xunit;
using TestGame = Game.Tests.ModesTests.Game;
using static Game.Tests.MainScreenSession;

namespace Game.Tests
{
    /// <summary>
    /// The guild war's, the league's and the battlefield's inner screens, each opened from its mode's first
    /// screen as the game opens it, against the game server's stand-in.
    /// </summary>
    [Collection("Engine")]
    public class LeagueAndGuildWarScreensTests
    {
        internal static string TipText()
        {
            Tips tips = MainPanelMgr.Instance.GetPanel("Tips") as Tips;
            return tips != null && tips.gameObject.activeInHierarchy ? tips.mContent.text : null;
        }

        internal static TestGame Start(int level)
        {
            // An earlier test's page, connection and frames would carry over into this start.
            CoreEntry.SetGamePage(CoreEntry.GAME_PAGE.LOGIN);
            CoreEntry.netMgr = null;
            if (FrameManager.Inited) FrameManager.FM.DestroyRoot();
            return new TestGame(level);
        }

        internal static void Click(TestGame g, string path)
        {
            Assert.StartsWith("ok", Launcher.Commands.Click(path));
            g.Frames(10);
        }

        /// <summary>The role makes a guild of a new name and leads it; the guild screen opens.</summary>
        internal static void MakeGuild(TestGame g)
        {
            string name = "蜀" + System.Guid.NewGuid().ToString("N").Substring(0, 6);
            // GuildDataMgr keeps an earlier test's guild (nothing of the game clears it): this role has none.
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_GUILD_INFO, new EventParameter((MsgData)null));
            MainPanelMgr.Instance.ShowDialog("CreateGuildPanel");
            g.Frames(10);
            Click(g, "UIRoot/CreateGuildPanel/ScaleContainer/CreateBtn");
            Assert.StartsWith("ok", Launcher.Commands.Run("type UIRoot/CreateGuildPanel/ScaleContainer/Create/Name " + name));
            Click(g, "UIRoot/CreateGuildPanel/ScaleContainer/Create/OKBtn");
            g.Until(() => GuildDataMgr.Instance.GuildInfo != null && GuildDataMgr.Instance.GuildInfo.guildname == name);
        }

        /// <summary>
        /// The guild war's entry: the guild screen's food button buys food for the guild with yuanbao (twice a day, then
        /// refused); the war's map signs the guild up for a city, whose bidding lists it first; a bid above the guild's
        /// food is refused, one within it goes to the server, which takes the food and lists the bid.
        /// </summary>
        [Fact]
        public void GuildWarBuysFoodSignsUpAndBidsIt()
        {
            using (TestGame g = Start(level: 40))
            {
                const string food = "UIRoot/CorpsBattleFoodExchangeUI/Bg/", bid = "UIRoot/CorpsBattleBidUI/小黄背景/";
                const string city = "UIRoot/CorpsBattleEnteredUI/小黄背景/";
                OnAWednesday();
                MakeGuild(g);
                Click(g, "UIRoot/GuildPanel/Info/Food/AddBtn");
                Assert.Equal("2", Label(food + "Count"));
                Assert.Equal("100", Label(food + "Food/Name"));
                Click(g, food + "BtnExchange");
                g.Until(() => Label("UIRoot/GuildPanel/Info/Food") == "粮草:100" && Label(food + "Count") == "1");
                Click(g, food + "BtnExchange");
                g.Until(() => Label("UIRoot/GuildPanel/Info/Food") == "粮草:200" && Label(food + "Count") == "0");
                Click(g, food + "BtnExchange");
                Assert.Equal("兑换次数不足!", TipText());
                Assert.Equal(30, MainRole.Instance.yuanbao);
                Click(g, food + "BtnReturn");

                Click(g, "UIRoot/GuildPanel/Places/spriteGuidBattle");
                g.Until(() => Launcher.Commands.Find("UIRoot/CorpsBattleMapUI/Map/Texture/1") != null);
                Click(g, "UIRoot/CorpsBattleMapUI/Map/Texture/1");
                g.Until(() => Label(city + "ButtonEntered/LabelButtonText") == "报名攻打");
                Click(g, city + "ButtonEntered");
                Click(g, "UIRoot/ConfirmTips/SmallBG/OKBtn");
                g.Until(() => Label(city + "ButtonEntered/LabelButtonText") == "竞价");
                Click(g, city + "ButtonEntered");
                g.Until(() => Label(bid + "LabelRank") == "您的军团在竞价中排名第1位");
                Assert.StartsWith("ok", Launcher.Commands.Run("type " + bid + "Price 500"));
                Click(g, bid + "ButtonBid");
                Assert.Equal("军团粮草不足", TipText());
                Assert.StartsWith("ok", Launcher.Commands.Run("type " + bid + "Price 150"));
                Click(g, bid + "ButtonBid");
                g.Until(() => TipText() == "竞价成功");
                g.Until(() => Label(bid + "Grid/EnteredCorpsItem").EndsWith("(粮草：150)"));
                // GuildDataMgr keeps the guild: the next tests' roles have none.
                CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_GUILD_INFO, new EventParameter((MsgData)null));
            }
        }

        /// <summary>The league, as the contests screen opens it (its PK row 10, while GlobalConfigure's LiansaiSwitch is on).</summary>
        internal static void OpenLeague(TestGame g)
        {
            MainPanelMgr.Instance.ShowPanel("PKPanel");
            g.Frames(10);
            Click(g, "UIRoot/PKPanel/Scroll/Grid/a10");
            Assert.Equal("LeaguePanel", MainPanelMgr.Instance.CurPanelName);
        }

        /// <summary>The server's time is a Wednesday noon, out of the league's hours (LeagueTime: Saturday and Sunday evenings), a guild war's sign-up day (Activity 20).</summary>
        internal static void OnAWednesday()
        {
            ServerClock(new System.DateTime(2026, 12, 9, 12, 0, 0));
        }

        /// <summary>
        /// The league's team button shows the trial's team, empty for a new role; its change button lists the role's cards of
        /// LeagueAward's level, and a touch puts one in the team (saved to the server); taking out the last is refused; back
        /// on the teams the card stands in the trial's first slot.
        /// </summary>
        [Fact]
        public void LeagueTeamTakesACardAndKeepsTheLast()
        {
            using (TestGame g = Start(level: 10))
            {
                const string team = "UIRoot/LeagueTeamPanel/BG/", set = "UIRoot/LeagueTeamSetUI/BG/";
                OnAWednesday();
                OpenLeague(g);
                g.Frames(10);
                Click(g, "UIRoot/LeaguePanel/BtnTeam");
                Click(g, team + "Tabs/0");
                Assert.Null(Launcher.Commands.Find(team + "Trial/0"));
                Click(g, team + "BtnChange");
                Assert.Equal("等级达到1级的武将才可上阵", Label(set + "HeroLevel"));
                BaseAttr card = CardMgr.Instance.CardList[0];
                g.Until(() => Launcher.Commands.Find(set + "Items/" + card.ResID) != null);
                Click(g, set + "Items/" + card.ResID);
                g.Until(() => Launcher.Commands.Find(set + "Slots/0/" + card.ResID) != null);
                Click(g, set + "Slots/0/" + card.ResID);
                Assert.Equal("请保留至少一个武将", TipText());
                Click(g, set + "BtnOK");
                Assert.Equal(card.Level.ToString(), Label(team + "Trial/0/Level"));
                Assert.Equal(card.ResID, MainRole.Instance.GetTeamByType(TeamType.TEAM_LEAGUE_TRIAL).m_TeamList[0].ID);
            }
        }

        /// <summary>
        /// On a Saturday at 19:05 (LeagueTime's first row) the league is in its sign-up: the trial's page asks the server,
        /// which has the role not signed up; the sign-up button signs it up and then shows it signed up, no longer pressable.
        /// </summary>
        [Fact]
        public void LeagueSignsUpInItsSignUpHours()
        {
            using (TestGame g = Start(level: 10))
            {
                const string trial = "UIRoot/LeaguePanel/Center/TrialSubPanel/Normal/";
                MainRole.Instance.curtime = (uint)(new System.DateTime(2026, 12, 12, 19, 5, 0) - MainRole.Instance.ServerRelativeTime).TotalSeconds;
                MainRole.Instance.localtime = System.DateTime.Now;
                OpenLeague(g);
                g.Until(() => Launcher.Commands.Find(trial + "SignBtn/Label") != null && Label(trial + "SignBtn/Label") == "报名参赛");
                Assert.Equal("报名阶段", Label("UIRoot/LeaguePanel/Center/CurStep"));
                Click(g, trial + "SignBtn");
                g.Until(() => Label(trial + "SignBtn/Label") == "已报名");
                Assert.False(Launcher.Commands.Find(trial + "SignBtn").GetComponent<BoxCollider>().enabled);
                OnAWednesday();
                MainPanelMgr.Instance.ShowPanel("PanelMainUI");
            }
        }

        /// <summary>
        /// The league's pool button shows LeagueAward's prizes and, once the server names the champion (none yet, no wins),
        /// the champion's gold (its share of the pool) and the share of who beats it.
        /// </summary>
        [Fact]
        public void LeaguePoolShowsTheChampionsShareFromTheServer()
        {
            using (TestGame g = Start(level: 10))
            {
                const string pool = "UIRoot/LeaguePoolPanel/BG/";
                OnAWednesday();
                OpenLeague(g);
                g.Frames(10);
                Click(g, "UIRoot/LeaguePanel/BtnPool");
                Assert.Equal("5714", Label(pool + "Others/Gold"));
                Assert.Equal("5", Label(pool + "Second/1401/Count"));
                // The game's float share: 60% of 100000 comes to 59999.
                g.Until(() => Label(pool + "Champion/Gold/Label") == "59999");
                Assert.Equal("11999(冠军的20%)", Label(pool + "Terminator/Gold"));
                Click(g, pool + "BtnClose");
            }
        }

        /// <summary>
        /// The guild war map's points button shows the guild's points from the server (none before a battle), the ranking of
        /// the war's points with this role's place, and GuildFightReward's box; its award is shown, and not asked for while
        /// the points fall short.
        /// </summary>
        [Fact]
        public void GuildWarPointsShowTheRankingAndKeepTheBoxShut()
        {
            using (TestGame g = Start(level: 40))
            {
                const string points = "UIRoot/CorpsBattlePointUI/Bg/";
                MakeGuild(g);
                Click(g, "UIRoot/GuildPanel/Places/spriteGuidBattle");
                g.Until(() => CorpsBattleMgr.Instance.BaseInfo != null);
                Click(g, "UIRoot/CorpsBattleMapUI/ButtonPoints");
                g.Until(() => Label(points + "MyRank") == "1");
                Assert.Equal("0", Label(points + "MyScore"));
                Assert.Equal("100", Label(points + "Process/Box1/Progress"));
                Assert.Equal(MainRole.Instance.name, Label(points + "Scroll/Grid/CorpsBattlePointItem/Name"));
                Click(g, points + "Process/Box1");
                Assert.NotNull(Launcher.Commands.Find("UIRoot/GetItemTipsEx"));
                Click(g, points + "BtnReturn");
                CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_GUILD_INFO, new EventParameter((MsgData)null));
            }
        }

        /// <summary>
        /// Iron's fourth source (ItemSource: the siege battles, from level 10) takes the player from the bag to the siege battles,
        /// which list the GongChengZhan rows with the full-award plays the server counts; the duel (level 50) is refused
        /// below its level, and at it opens and asks the server for an opponent; back on the list, so does the three
        /// against three (level 60).
        /// </summary>
        [Fact]
        public void SiegeBattlesOpenFromAnItemsSourceAndTheDuelFromItsLevel()
        {
            using (TestGame g = Start(level: 10))
            {
                const string list = "UIRoot/GongChengUI/Scroll/Grid/";
                MainPanelMgr.Instance.ShowPanel("BagUI");
                g.Frames(10);
                foreach (BagItemDynamic cell in Launcher.Commands.Find("UIRoot/BagUI").GetComponentsInChildren<BagItemDynamic>())
                    if (cell.index == BagMgr.Instance.GetItemByItemID(302).Index) UICamera.Notify(cell.gameObject, "OnClick", null);
                g.Frames(5);
                Click(g, "UIRoot/BagUI/Tips/BtnDetail");
                g.Until(() => Launcher.Commands.Find("UIRoot/sourceWindow/ScaleContainer/Sources/Grid/sourceItem[3]/Goto") != null);
                Assert.Equal("攻城战", Label("UIRoot/sourceWindow/ScaleContainer/Sources/Grid/sourceItem[3]/Title"));
                Click(g, "UIRoot/sourceWindow/ScaleContainer/Sources/Grid/sourceItem[3]/Goto");
                Assert.Equal("GongChengUI", MainPanelMgr.Instance.CurPanelName);
                g.Until(() => Label("UIRoot/GongChengUI/LabelTimes") == "剩余全额奖励次数:5/5");
                Assert.Equal("50级开启", Label(list + "a2/Level"));
                Click(g, list + "a2");
                Assert.Equal("等级不足", TipText());
                MainRole.Instance.level = 50;
                Click(g, list + "a2");
                Assert.Equal("SoloGongChengUI", MainPanelMgr.Instance.CurPanelName);
                g.Until(() => Label("UIRoot/SoloGongChengUI/Right/LabelEnemyName") == "等级:30 黄巾力士");
                Click(g, "UIRoot/CommonTopBar/Top/BtnReturn");
                g.Until(() => MainPanelMgr.Instance.CurPanelName == "GongChengUI");
                MainRole.Instance.level = 60;
                Click(g, list + "a3");
                Assert.Equal("LolGongChengUI", MainPanelMgr.Instance.CurPanelName);
                g.Until(() => Label("UIRoot/LolGongChengUI/Right/LabelEnemyName").StartsWith("等级:"));
            }
        }
    }
}
