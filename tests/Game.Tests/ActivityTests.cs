extern alias server;
using System;
using System.IO;
using System.Threading;
using RENNOTIA;
using UnityEngine;
using Xunit;
using static Game.Tests.MainScreenSession;

namespace Game.Tests
{
    /// <summary>The guild boss's fight to its end and what follows it, and the activities of the main screen, against the game server's stand-in.</summary>
    [Collection("Engine")]
    public class GuildBossAndActivitiesTests : IClassFixture<MainScreenSession>
    {
        private const string Boss = "UIRoot/GuildBossPanel";

        public GuildBossAndActivitiesTests(MainScreenSession session)
        {
            session.Home();
        }

        private static bool Shows(string path, string text)
        {
            GameObject go = Launcher.Commands.Find(path);
            return go != null && go.GetComponent<UILabel>().text == text;
        }

        /// <summary>A blow of the team's hero to the boss of the fight, as a skill's hit lands (ActorBase.OnDamage).</summary>
        private static void HitBoss(int hp)
        {
            ActorBase hero = CoreEntry.gTeamMgr.MainPlayer.GetComponent<ActorBase>();
            DamageParam skill = new DamageParam();
            skill.attackActorBase = hero;
            skill.skillID = 3001;
            CoreEntry.gGameMgr.GetBossActorBase().OnDamage(hp, 3001, true, new BehitParam { hp = hp, damgageInfo = skill });
        }

        private static GameObject Result()
        {
            FrameManager.FM.QueryFrameWithName("Guild/GuildBosslResult", out GameObject result);
            return result != null && result.activeInHierarchy ? result : null;
        }

        /// <summary>Leaves the fight's result for the city, where the guild boss's page opens again.</summary>
        private static void Continue(GameObject result)
        {
            Until(() => { Frames(1); return CoreEntry.netMgr != null; });
            Frames(20);
            UICamera.Notify(result.transform.Find("ContinueBtn").gameObject, "OnClick", null);
            Until(() => Launcher.Commands.Find(Boss) != null && !CoreEntry.InFightScene);
            Frames(30);
        }

        /// <summary>
        /// A member's hits in the guild boss's fight go to the server, which takes them off the boss's blood: the fight
        /// that ends with the hero fallen shows its hurt and the blood left, the hurt ranking lists the member; the next
        /// fight's blow fells the boss, and then its flip cards give their award once.
        /// </summary>
        [Fact]
        public void TheGuildBossTakesTheReportedHurtFallsAndItsFlipCardsGiveTheirAwardOnce()
        {
            const string create = "UIRoot/CreateGuildPanel/ScaleContainer";
            MainPanelMgr.Instance.ShowDialog("CreateGuildPanel");
            Frames(10);
            Click(create + "/CreateBtn");
            Run("type " + create + "/Create/Name 黄巾");
            Click(create + "/Create/OKBtn");
            Until(() => Shows("UIRoot/GuildPanel/Info/Name", "黄巾"));
            Click("UIRoot/GuildPanel/Places/spriteGuidBoss");
            Until(() => Shows(Boss + "/Challenge/Blood/Label", "500000/500000"));

            Click(Boss + "/Challenge/ChallengeBtn");
            Until(() => CoreEntry.gGameMgr.GetBossActorBase() != null && CoreEntry.gTeamMgr.MainPlayer != null);
            Frames(10);
            HitBoss(100000);
            ActorBase hero = CoreEntry.gTeamMgr.MainPlayer.GetComponent<ActorBase>();
            hero.OnDamage(hero.curHp, 0, false, null);
            Until(() => Result() != null);
            Assert.Equal("100000", Result().transform.Find("ShangHai").GetComponent<UILabel>().text);
            Assert.Equal("80%", Result().transform.Find("Blood/Label").GetComponent<UILabel>().text);
            Continue(Result());
            Until(() => Shows(Boss + "/Challenge/Blood/Label", "400000/500000"));

            Click(Boss + "/Challenge/HurtBtn");
            const string row = "UIRoot/BossHurtRankPanel/ScaleContainer/Scroll/List/BossHurtRankItem";
            Until(() => Shows(row + "/Hurt", "伤害量:  100000"));
            Assert.Equal(MainRole.Instance.name, Label(row + "/Name"));
            Click("UIRoot/BossHurtRankPanel/ScaleContainer/ReturnBtn");

            // The server let the role wait after its challenge; ending the wait costs 10 yuanbao, then the blow that fells it.
            Click(Boss + "/Challenge/ClearCdBtn");
            Until(() => Launcher.Commands.Find(Boss + "/Challenge/ChallengeBtn") != null);
            Click(Boss + "/Challenge/ChallengeBtn");
            Until(() => CoreEntry.gGameMgr.GetBossActorBase() != null && CoreEntry.gGameMgr.GetBossActorBase().curHp == 400000);
            Frames(10);
            HitBoss(400000);
            Until(() => Result() != null);
            Assert.Equal("400000", Result().transform.Find("ShangHai").GetComponent<UILabel>().text);
            Continue(Result());
            Until(() => GuildDataMgr.Instance.mDataBossInfo.state == 2 && Launcher.Commands.Find(Boss + "/OpenTime") != null);
            Assert.Equal((uint)MainRole.Instance.actorid, GuildDataMgr.Instance.mDataBossInfo.LastHitID);

            int gems = BagMgr.Instance.GetItemCountByItemID(1401);
            Click(Boss + "/OpenTime/AwardBtn");
            const string awards = "UIRoot/BossAwardRankPanel/ScaleContainer/Scroll/Grid/AwardFanPaiItem";
            Until(() => Launcher.Commands.Find(awards + "[3]") != null);
            Click(awards + "[3]");
            Until(() => BagMgr.Instance.GetItemCountByItemID(1401) == gems + 2 && GuildDataMgr.Instance.ISGetAward());
            Click(awards + "[5]");
            Assert.Equal("你已经领取了奖励", Label("UIRoot/Tips/Content"));
            // GuildDataMgr keeps the guild and its boss (nothing of the game clears them): the next tests' roles have none.
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_GUILD_INFO, new EventParameter((MsgData)null));
            GuildDataMgr.Instance.mDataBossInfo = null;
            GuildDataMgr.Instance.mGuildBossAwardInfo = null;
        }

        /// <summary>
        /// The fortune cat and the lucky wheel run in the server's schedule and open from their main screen icons: the cat
        /// sells its two buys of VIP 0 for the yuanbao its table names and pays back what the server draws, then refuses a
        /// third; the wheel shows the server's sixteen places and a turn gives the bag the item of the place it stops on.
        /// </summary>
        [Fact]
        public void TheFortuneCatAndTheWheelOfTheScheduleSellTheirBuysAndTurns()
        {
            Click("UIRoot/PanelMainUI/Items/UpRightRoot/UpRightRoot_icon_fortunecat");
            const string cat = "UIRoot/FortuneCatPanel/ScaleContainer/GameObject";
            Until(() => Shows(cat + "/leftCountBg/leftCountValue", "2"));
            Assert.Equal("10", Label(cat + "/YuanbaoBg/yuanbaoValue"));
            Assert.Equal("10~30", Label(cat + "/YuanbaoCanGetBg/YuanbaoCanGetValue"));
            int yuanbao = MainRole.Instance.yuanbao;
            Click(cat + "/ButtonGetCat");
            Until(() => Shows(cat + "/leftCountBg/leftCountValue", "1"));
            // The yuanbao came before the buy's answer (a win of the buy's own 10 leaves them as they were).
            int won = MainRole.Instance.yuanbao - yuanbao + 10;
            Assert.InRange(won, 10, 30);
            Assert.Equal(MainRole.Instance.name + "获得" + won + "元宝", Label(cat + "/LabelRecord"));
            Assert.Equal("20", Label(cat + "/YuanbaoBg/yuanbaoValue"));
            // The win's popup names item 2, yuanbao.
            Until(() => Shows("UIRoot/GetItemTips/SmallBG/ScrollViewAwardItems/Grid/Item/Name", "[EEEEEE]元宝"));
            Click(cat + "/ButtonGetCat");
            Until(() => Shows(cat + "/leftCountBg/leftCountValue", "0"));
            Click(cat + "/ButtonGetCat");
            Assert.Equal("次数不足!", Label("UIRoot/Tips/Content"));
            // Asked past the buys, the server sells none: it answers the buys again.
            yuanbao = MainRole.Instance.yuanbao;
            NetLogicGame.Instance.SendReqZCJBAward();
            Frames(30);
            Assert.Equal(yuanbao, MainRole.Instance.yuanbao);
            Assert.Equal(2, OperationalActivityMgr.Instance.GetZCJBBuyCount());
            Click("UIRoot/FortuneCatPanel/ScaleContainer/returnBtn");

            Click("UIRoot/PanelMainUI/Items/UpRightRoot/UpRightRoot_icon_wheel");
            const string wheel = "UIRoot/WheelPanel";
            Until(() => Shows(wheel + "/ButtonStart/LabelPrice", "10"));
            Assert.Equal("45", Label(wheel + "/ButtonStart10/LabelPrice10"));
            Assert.Equal("2", Label(wheel + "/Items/SimpleItem1/Number"));
            int[] bag = Array.ConvertAll(new[] { 301, 302, 1401, 191, 501, 502, 503, 504, 2002 }, BagMgr.Instance.GetItemCountByItemID);
            yuanbao = MainRole.Instance.yuanbao;
            Click(wheel + "/ButtonStart");
            Until(() => MainRole.Instance.yuanbao == yuanbao - 10);
            Until(() => Array.ConvertAll(new[] { 301, 302, 1401, 191, 501, 502, 503, 504, 2002 }, BagMgr.Instance.GetItemCountByItemID) is int[] now
                && Array.FindIndex(now, n => n != 0) >= 0 && !System.Linq.Enumerable.SequenceEqual(now, bag));
            Click(wheel + "/ReturnBtn");
        }

        /// <summary>
        /// The month's sign-in from its main screen icon: the month's cells of the SignMonth table, the first day to sign
        /// now; its touch signs it and the day's item reaches the bag; the server signs no second day today, and a missed
        /// day is made up for 10 yuanbao once the player confirms it.
        /// </summary>
        [Fact]
        public void TheMonthsSignInSignsTodaysDayOnceAndMakesUpAMissedOneForYuanbao()
        {
            Click("UIRoot/PanelMainUI/Items/UpRightRoot/UpRightRoot_icon_yueqian");
            const string grid = "UIRoot/MonthSignInPanel/SmallBG/Record/Grid/SignInAwardItem";
            // The layout (a coroutine that yields once a row) sets the count of signed days last.
            Until(() => Shows(grid + "1/Day", "第1天") && Launcher.Commands.Find(grid + "1/Hint") != null && Shows("UIRoot/MonthSignInPanel/SmallBG/Record/SignCount", "0"));
            Assert.Equal("1", Label(grid + "1/Item/Number"));
            Assert.Equal("V1翻倍", Label(grid + "5/Vip"));
            Assert.Equal("0", Label("UIRoot/MonthSignInPanel/SmallBG/Record/SignCount"));
            int pills = BagMgr.Instance.GetItemCountByItemID(301);
            Click(grid + "1");
            Until(() => BagMgr.Instance.GetItemCountByItemID(301) == pills + 1 && Shows("UIRoot/MonthSignInPanel/SmallBG/Record/SignCount", "1"));
            Assert.NotNull(Launcher.Commands.Find(grid + "1/Getted"));
            Assert.Null(Launcher.Commands.Find(grid + "1/Hint"));

            // Today's day is signed: the server signs no other.
            MsgData_sSignResult answer = null;
            EventMgr.EventFunction onSign = (ge, p) => answer = (MsgData_sSignResult)p.msgParameter;
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_SIGN_RESULT, onSign);
            NetLogicGame.Instance.sendReqSign(0, 0);
            Until(() => answer != null);
            Assert.Equal(1, answer.result);
            if (MainRole.Instance.GetServerCurTime().Day > 1)
            {
                // The days before today were missed: the next one is made up for yuanbao.
                Until(() => Launcher.Commands.Find(grid + "2/Retroactive") != null);
                int yuanbao = MainRole.Instance.yuanbao;
                Click(grid + "2");
                Assert.Equal("是否花费10元宝进行补签?", Label("UIRoot/ConfirmTips/SmallBG/Text"));
                answer = null;
                Click("UIRoot/ConfirmTips/SmallBG/OKBtn");
                Until(() => answer != null && MainRole.Instance.yuanbao == yuanbao - 10 && BagMgr.Instance.GetItemCountByItemID(301) == pills + 2);
                Assert.Equal(0, answer.result);
            }
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_SIGN_RESULT, onSign);
            Click("UIRoot/MonthSignInPanel/SmallBG/CloseBtn");
        }

        /// <summary>
        /// The god card boxes of the server's schedule, from their main screen icon: the server's data (the boxes' yuanbao, the
        /// point boxes, the ranking's awards); a box opened for its yuanbao gives a point and an item, shown, the role enters the
        /// ranking, and the first point box, now reached, gives its award once; the server refuses one not reached.
        /// </summary>
        [Fact]
        public void TheGodCardBoxesOpenForYuanbaoAndTheirPointBoxGivesItsAward()
        {
            Click("UIRoot/PanelMainUI/Items/UpRightRoot/UpRightRoot_icon_acitivebox");
            const string box = "UIRoot/AcitiveBoxPanel";
            Until(() => Shows(box + "/Open/Btn1/Cost", "5") && Shows(box + "/Boxes/Box5/Score", "50"));
            Assert.Equal("45", Label(box + "/Open/Btn10/Cost"));
            Assert.Equal("当前积分:  0", Label(box + "/Boxes/Points"));
            Assert.Equal("未上榜", Label(box + "/Rank/MyRank"));
            int yuanbao = MainRole.Instance.yuanbao;
            int[] ids = { 301, 302, 1401 };
            int items = System.Linq.Enumerable.Sum(ids, BagMgr.Instance.GetItemCountByItemID);
            Click(box + "/Open/Btn1");
            Until(() => Shows(box + "/Boxes/Points", "当前积分:  1") && Shows(box + "/Rank/MyRank", "我的排名:    1"));
            // The box's item, shown as the server's use of the box gives it.
            Until(() => Launcher.Commands.Find("UIRoot/BatchUseItemPanel/BtnReturn") != null);
            Assert.Matches("体力丹|精铁|红宝石", Label("UIRoot/BatchUseItemPanel/Scroll/Grid/Item/Name"));
            Click("UIRoot/BatchUseItemPanel/BtnReturn");
            Assert.Equal(yuanbao - 5, MainRole.Instance.yuanbao);
            Assert.True(System.Linq.Enumerable.Sum(ids, BagMgr.Instance.GetItemCountByItemID) > items);
            Until(() => Shows(box + "/Rank/Points", "积分:1"));
            Assert.Equal(MainRole.Instance.name, Label(box + "/Rank/Names"));

            // The server gives no point box that the points do not reach.
            MsgData_sRetGodCardPrize answer = null;
            EventMgr.EventFunction onPrize = (ge, p) => answer = (MsgData_sRetGodCardPrize)p.msgParameter;
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_RETGODCARDPRIZE, onPrize);
            NetLogicGame.Instance.SendGetGodCardPrize(2);
            Until(() => answer != null);
            Assert.Equal(1, answer.result);
            int pills = BagMgr.Instance.GetItemCountByItemID(301);
            answer = null;
            Click(box + "/Boxes/Box1");
            Click("UIRoot/GetItemTipsEx/SmallBG/OKBtn");
            Until(() => answer != null && BagMgr.Instance.GetItemCountByItemID(301) == pills + 2);
            Assert.Equal(0, answer.result);
            Until(() => OperationalActivityMgr.Instance.ISAward(1));
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_RETGODCARDPRIZE, onPrize);

            Click(box + "/Open/Rank");
            Until(() => Shows("UIRoot/AcitiveBoxRankPanel/ScaleContainer/Scroll/List/AcitiveBoxRankItem/Rank", "第1名"));
            Click("UIRoot/AcitiveBoxRankPanel/ScaleContainer/ReturnBtn");
        }
    }

    /// <summary>
    /// The treasure activity and the arena's confirm pop-up, started as the Launcher starts the game,
    /// against the game server's stand-in.
    /// </summary>
    [Collection("Engine")]
    public class TreasureActivityAndArenaConfirmTests : IDisposable
    {
        private readonly server::GameServer.Server mServer = new server::GameServer.Server(0);
        private readonly string mData = Path.Combine(Path.GetTempPath(), "GameTests-" + Guid.NewGuid().ToString("N"));

        public TreasureActivityAndArenaConfirmTests()
        {
            // A test before may have left the game's page in the game, its connection and the role's data (a login, a fight):
            // back to the login page with the role's data cleaned up, as the game goes back to it, and a fresh connection.
            CoreEntry.SetGamePage(CoreEntry.GAME_PAGE.LOGIN);
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_CLEANUP_USER_DATA, null);
            EngineLoop.Quit();
            CoreEntry.netMgr = null;
            mServer.Start();
            Launcher.Boot.Start(Path.Combine(Launcher.Boot.FindRepoRoot(), "Resources"), mData);
            Launcher.Program.RunFrames(Launcher.Program.StartFrames);
        }

        public void Dispose()
        {
            CoreEntry.netMgr.disconnect();
            EngineLoop.Quit();
            mServer.Stop();
            CoreEntry.SetGamePage(CoreEntry.GAME_PAGE.LOGIN);
            Directory.Delete(mData, true);
        }

        private static void Until(Func<bool> done)
        {
            DateTime end = DateTime.Now.AddSeconds(20);
            while (!done() && DateTime.Now < end)
            {
                Launcher.Program.RunFrames(1);
                Thread.Sleep(5);
            }
            Assert.True(done());
        }

        private static void Frames(int n)
        {
            for (int i = 0; i < n; i++)
            {
                Launcher.Program.RunFrames(1);
                Thread.Sleep(5);
            }
        }

        /// <summary>Logs a new account in and enters the main city with a role made under that name.</summary>
        private void Enter(string name)
        {
            GameObject loginPanel = Launcher.Commands.Find("UIRoot/LoginPanel");
            if (loginPanel != null)
            {
                UnityEngine.Object.Destroy(loginPanel);
                Frames(1);
            }
            bool askedForRole = false;
            EventMgr.EventFunction onCreate = (ge, p) => askedForRole = true;
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_CREATEACTOR, onCreate);
            MainRole.Instance.name = string.Empty;
            MainRole.Instance.mapid = 0;
            BaowuOperatingActivityMgr.Instance.mBaoWuHDInfo = null;
            NetLogicLogin.Instance.host = "127.0.0.1";
            NetLogicLogin.Instance.port = mServer.Port;
            NetLogicLogin.Instance.username = name;
            NetLogicLogin.Instance.password = NetCommon.GetMd5Hash("secret");
            NetLogicLogin.Instance.connectLogin();
            Until(() => askedForRole);
            NetLogicActor.Instance.sendCreateActor(1, name, 1);
            Until(() => MainRole.Instance.name == name && MainRole.Instance.mapid == 1);
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_CREATEACTOR, onCreate);
            Until(() => MainPanelMgr.Instance.CurPanelName == "PanelMainUI");
            Frames(5);
        }


        private static void Click(string path)
        {
            Assert.StartsWith("ok", Launcher.Commands.Click(path));
        }

        [Fact]
        public void TheTreasureActivityOpensFromTheMainScreenAndADoneDayTaskGivesItsPointsOnce()
        {
            Enter("甘宁");
            int answers = 0;
            EventMgr.EventFunction onTask = (ge, p) => answers++;
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_GET_BAOWU_FINISHTASK, onTask);
            Until(() => BaowuOperatingActivityMgr.Instance.mBaoWuHDInfo != null);
            Click("UIRoot/PanelMainUI/Items/UpRightRoot/UpRightRoot_icon_baowuoperating");
            Frames(5);
            Assert.Equal("BaowuOperatingActivityPanel", MainPanelMgr.Instance.CurPanelName);
            const string tasks = "UIRoot/BaowuOperatingActivityPanel/Tasks/";
            // The first day: logging in is done, chatting is not yet; the treasure is bought towards.
            Assert.Equal("登录游戏\n奖励：20进度", Label(tasks + "0/Desc"));
            Assert.NotNull(Launcher.Commands.Find(tasks + "0/GetAward"));
            Assert.Equal("0/1", Label(tasks + "1/Count"));
            Assert.Null(Launcher.Commands.Find(tasks + "1/GetAward"));
            Assert.Equal("30元宝", Label("UIRoot/BaowuOperatingActivityPanel/BtnBuy/Yuanbao"));

            Click(tasks + "0/GetAward");
            Until(() => answers == 1);
            Frames(2);
            Assert.NotNull(Launcher.Commands.Find(tasks + "0/Finish"));
            Assert.Null(Launcher.Commands.Find(tasks + "0/GetAward"));
            Assert.Equal(0.2f, Launcher.Commands.Find("UIRoot/BaowuOperatingActivityPanel/Slider").GetComponent<UISlider>().value);

            // The server gives a task's points once, and none for a task not done.
            NetLogicGame.Instance.sendGetBaoWuHdFinishTask(1);
            NetLogicGame.Instance.sendGetBaoWuHdFinishTask(2);
            NetLogicGame.Instance.sendGetBaoWuHdInfo();
            BaowuOperatingActivityMgr.Instance.mBaoWuHDInfo = null;
            Until(() => BaowuOperatingActivityMgr.Instance.mBaoWuHDInfo != null);
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_GET_BAOWU_FINISHTASK, onTask);
            Assert.Equal(1, answers);
            Assert.Equal(20, BaowuOperatingActivityMgr.Instance.mBaoWuHDInfo.Infos[0].point);
        }

        [Fact]
        public void TheArenasConfirmShowsTheRobotsTeamFromItsTableAndItsOkSendsTheChallenge()
        {
            Enter("凌统");
            MainRole.Instance.level = 10;
            const string arena = "UIRoot/ArenaUI/比武背景/";
            MainPanelMgr.Instance.ShowPanel("HuoDong");
            Frames(10);
            Click("UIRoot/HuoDong/Scroll/Grid/HuoDongItem1");
            Until(() => Launcher.Commands.Find(arena + "Scroll View Enemy/Grid/3/Name") != null);
            // The second of the four above the role (rank 8) is the robot 匈奴骑士: three cards of level 16, three stars.
            Click(arena + "GameObject/a1");
            const string tips = "UIRoot/ArenaConfirmTips/小黄背景/";
            Until(() => Launcher.Commands.Find(tips + "Grid/ArenaTeamItem[2]") != null);
            Assert.Equal("挑战匈奴骑士?", Label(tips + "LabelText"));
            Assert.Equal("Lv.16", Label(tips + "Grid/ArenaTeamItem/Level"));
            Assert.Equal("4", Launcher.Commands.Find(tips + "Grid/ArenaTeamItem/Quality").GetComponent<UISprite>().spriteName);
            Assert.Equal(3, Launcher.Commands.Find(tips + "Grid/ArenaTeamItem[1]/Stars").GetComponent<UIStart>().CurValue);

            // Its OK button challenges that robot: the server takes one of the day's five.
            Click(tips + "b1");
            // The server takes one of the day's five and enters the arena's fight (map 2; the fight: ArenaFightAndKofPairingTests).
            Until(() => ArenaMgr.Instance.m_ArenaState.times == 1 && MainRole.Instance.mapid == 2);
            Assert.Equal("匈奴骑士", ArenaMgr.Instance.m_RobotPlayerDesc.name);
        }
    }

    /// <summary>The recruiting stage (AcitiveCardPanel) and its cards' star-up packs, against the game server's stand-in.</summary>
    [Collection("Engine")]
    public class RecruitingStageTests : IDisposable
    {
        private const string Stage = "UIRoot/AcitiveCardPanel";
        private readonly MainScreenSession mSession;

        /// <summary>A new role, its bag not an earlier session's (whose items' ids the server's new ones would repeat).</summary>
        public RecruitingStageTests()
        {
            BagMgr.Instance.ClearData();
            CoreEntry.SetGamePage(CoreEntry.GAME_PAGE.LOGIN);
            EngineLoop.Quit();
            CoreEntry.netMgr = null;
            mSession = new MainScreenSession();
            Until(() => BagMgr.Instance.GetItemByItemID(1102) != null && CardMgr.Instance.CardList.Count == 1);
        }

        public void Dispose()
        {
            mSession.Dispose();
            CoreEntry.SetGamePage(CoreEntry.GAME_PAGE.LOGIN);
        }

        /// <summary>
        /// The main screen's icon opens the stage with the server's two cards and milestones; each side's free draw gives
        /// its points and the card's chips, a second one without tokens is refused and offers the tokens for yuanbao, one
        /// bought draws; the milestone the points reach gives its award once; the packs' screen sells the owned card's pack of its star.
        /// </summary>
        [Fact]
        public void TheRecruitingStageDrawsFreeTakesItsMilestoneAndSellsTheCardsPack()
        {
            Click("UIRoot/PanelMainUI/Items/UpRightRoot/UpRightRoot_icon_acitivecard");
            Until(() => Launcher.Commands.Find(Stage + "/Left/Name") != null && Label(Stage + "/Left/Name") == "武将一");
            Assert.Equal("武将二", Label(Stage + "/Right/Name"));
            Assert.Equal("x1", Label(Stage + "/Left/Cost"));
            Assert.Equal("x2", Label(Stage + "/Right/Cost"));
            Assert.Equal("20", Label(Stage + "/Progress/Item1/Progress"));
            Assert.Equal("当前免费", Label(Stage + "/Left/FreeTime"));
            int chips = BagMgr.Instance.GetItemCountByItemID(801);
            Click(Stage + "/Left/DrawBtn");
            Until(() => OperationalActivityMgr.Instance.GetAcitiveBoxScor() == 10);
            Until(() => Label(Stage + "/Left/FreeTime").EndsWith("后免费"));
            Until(() => BagMgr.Instance.GetItemCountByItemID(801) == chips + 1);

            // A second draw of the side, its free one spent and no token held, is refused by the server.
            MsgData_sDianJiangRet drawn = null;
            EventMgr.EventFunction onDraw = (ge, p) => drawn = (MsgData_sDianJiangRet)p.msgParameter;
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_DIANJIANGRET, onDraw);
            NetLogicGame.Instance.SendReqDianJiangReq(1);
            Until(() => drawn != null);
            Assert.Equal(1, drawn.result);
            // The side's draw then offers the tokens (Store type 9) for yuanbao; one bought, the next draw takes it.
            int yuanbao = MainRole.Instance.yuanbao;
            Click(Stage + "/Left/DrawBtn");
            Click("UIRoot/CommonPurchaseTips/BG/BtnBuy");
            Until(() => BagMgr.Instance.GetItemCountByItemID(192) == 1 && MainRole.Instance.yuanbao == yuanbao - 10);
            Frames(50);
            drawn = null;
            Click(Stage + "/Left/DrawBtn");
            Until(() => drawn != null && OperationalActivityMgr.Instance.GetAcitiveBoxScor() == 20);
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_DIANJIANGRET, onDraw);
            Assert.Equal(0, BagMgr.Instance.GetItemCountByItemID(192));

            Click(Stage + "/Right/DrawBtn");
            Until(() => OperationalActivityMgr.Instance.GetAcitiveBoxScor() == 35);
            int pills = BagMgr.Instance.GetItemCountByItemID(301);
            Click(Stage + "/Progress/Item1");
            Until(() => BagMgr.Instance.GetItemCountByItemID(301) == pills + 2 && OperationalActivityMgr.Instance.ISAcitiveBoxAward(1));
            Click(Stage + "/Progress/Item1");
            Frames(30);
            Assert.Equal(pills + 2, BagMgr.Instance.GetItemCountByItemID(301));

            Click(Stage + "/Libao");
            const string packs = "UIRoot/AcitiveCardAwardPanel/ScaleContainer";
            Until(() => Launcher.Commands.Find(packs + "/Left/Gift/Yuanbao") != null && Label(packs + "/Left/Gift/Yuanbao") == "10");
            Assert.Equal("武将一升星礼包", Label(packs + "/Left/Name"));
            Assert.NotNull(Launcher.Commands.Find(packs + "/Right/NoGift"));
            yuanbao = MainRole.Instance.yuanbao;
            Click(packs + "/Left/Gift/BuyBtn");
            Until(() => MainRole.Instance.yuanbao == yuanbao - 10 && Label(packs + "/Left/Gift/Yuanbao") == "20");
            Assert.Equal(pills + 4, BagMgr.Instance.GetItemCountByItemID(301));
        }
    }
}
