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
    /// <summary>
    /// The social screens' parts that no other test goes through, started as the Launcher starts the
    /// game, against the game server's stand-in: the notices, a read mail's delete, the daily tasks'
    /// prizes and chests, a friend's card, the friends' gifts, the god boxes' browse, the wait dialog
    /// and the tips that other screens open.
    /// </summary>
    [Collection("Engine")]
    public class NoticesFriendsAndTasksTests : IDisposable
    {
        private readonly server::GameServer.Server mServer = new server::GameServer.Server(0);
        private readonly string mData = Path.Combine(Path.GetTempPath(), "GameTests-" + Guid.NewGuid().ToString("N"));

        public NoticesFriendsAndTasksTests()
        {
            // An earlier test's page, connection and role's data: back to the login page as the game goes back to it.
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

        private static void Wait(Func<bool> done)
        {
            DateTime end = DateTime.Now.AddSeconds(20);
            while (!done() && DateTime.Now < end)
            {
                Launcher.Program.RunFrames(1);
                Thread.Sleep(5);
            }
            Assert.True(done());
        }

        private static void Touch(string path)
        {
            Assert.StartsWith("ok", Launcher.Commands.Click(path));
            Frames(20);
        }

        /// <summary>Logs in as the account and enters the main city with its role, made under that name the first time; its id.</summary>
        private int Enter(string name)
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
            GameObject mainScreen = Launcher.Commands.Find("UIRoot/PanelMainUI");
            NetLogicLogin.Instance.host = "127.0.0.1";
            NetLogicLogin.Instance.port = mServer.Port;
            NetLogicLogin.Instance.username = name;
            NetLogicLogin.Instance.password = NetCommon.GetMd5Hash("secret");
            NetLogicLogin.Instance.connectLogin();
            Wait(() => askedForRole || MainRole.Instance.name == name);
            if (MainRole.Instance.name != name)
            {
                NetLogicActor.Instance.sendCreateActor(1, name, 1);
            }
            Wait(() => MainRole.Instance.name == name && MainRole.Instance.mapid == 1);
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_CREATEACTOR, onCreate);
            Wait(() => Launcher.Commands.Find("UIRoot/PanelMainUI") != null && Launcher.Commands.Find("UIRoot/PanelMainUI") != mainScreen);
            Frames(5);
            return MainRole.Instance.actorid;
        }

        /// <summary>Two roles made friends (the request's own screens are SocialTests'); the second one is in the game.</summary>
        private void Friends(string first, string second, out int firstId, out int secondId)
        {
            firstId = Enter(first);
            secondId = Enter(second);
            NetLogicGame.Instance.sendReqAddFriend((uint)firstId, first);
            Wait(() => mServer.Role(first).friendAsks.Contains(mServer.Role(second).id));
            Enter(first);
            NetLogicGame.Instance.sendReqAddFriendAsk((uint)secondId, 0);
            Wait(() => mServer.Role(second).friends.Contains(mServer.Role(first).id));
            Enter(second);
        }

        /// <summary>The friends' screen from the main screen's button, once the friend's row is up.</summary>
        private static string OpenFriends(int friend)
        {
            Touch("UIRoot/PanelMainUI/Items/LeftBottomRoot/LeftBottomRoot_icon_haoyou");
            string row = "UIRoot/FriendUI/SmallBG/Friends/Grid/" + friend;
            Wait(() => Launcher.Commands.Find(row) != null);
            return row;
        }

        [Fact]
        public void TheNoticesShowOverTheLoginScreenByTabAndCloseOnExit()
        {
            Touch("UIRoot/LoginPanel/LoginType/accountLoginBtn");
            Assert.StartsWith("ok", Launcher.Commands.TypeText("UIRoot/LoginPanel/UserInfo/Sprite/user zhang"));
            Assert.StartsWith("ok", Launcher.Commands.TypeText("UIRoot/LoginPanel/UserInfo/Sprite/password pw"));
            Touch("UIRoot/LoginPanel/UserInfo/loginBtn");
            const string notice = "UIRoot/NoticePanel";
            // One tab a title of the Notice table, the first one's text shown.
            Assert.Equal("公告", Label(notice + "/Titles/公告/title"));
            Assert.Equal("活动", Label(notice + "/Titles/活动/title"));
            Assert.Equal(1, Launcher.Commands.Find(notice + "/Text/Table").transform.childCount);
            Assert.Equal("本机服开放测试，欢迎登录。\n新角色可在主城领取奖励。", Label(notice + "/Text/Table/NoticeLabelItem/text"));

            Touch(notice + "/Titles/活动");
            Assert.Equal(1, Launcher.Commands.Find(notice + "/Text/Table").transform.childCount);
            Assert.Equal("本服新开「七日登录」活动，登录即可领奖。", Label(notice + "/Text/Table/NoticeLabelItem/text"));

            // Closed, its tabs and texts wait out of sight for the next show.
            Touch(notice + "/exitBtn");
            Assert.Null(Launcher.Commands.Find(notice + "/Titles/公告"));
            Assert.Null(Launcher.Commands.Find(notice + "/Text/Table/NoticeLabelItem"));
            // The login screen's button opens them again, with their tabs once.
            Touch("UIRoot/LoginPanel/noticeBtn");
            Assert.Equal(2, Launcher.Commands.Find(notice + "/Titles").transform.childCount);
        }

        [Fact]
        public void AReadMailsButtonDeletesItFromTheBox()
        {
            Enter("陆逊");
            Touch("UIRoot/PanelMainUI/Items/LeftBottomRoot/LeftBottomRoot_icon_youjian");
            const string list = "UIRoot/MailPanel/SmallBG/SystemList/Grid";
            Wait(() => Launcher.Commands.Find(list + "/MailItem") != null);
            Touch(list + "/MailItem");
            Wait(() => Label("UIRoot/MailPanel/SmallBG/MailItem/Context") != string.Empty);
            // A mail with no attachment: its button deletes it.
            Touch("UIRoot/MailPanel/SmallBG/MailItem/OptBtn");
            Wait(() => Launcher.Commands.Find(list + "/MailItem") == null);

            // The server's box has it no more.
            MainPanelMgr.Instance.HideDialog("MailPanel");
            Frames(10);
            MsgData_sMailPage page = null;
            EventMgr.EventFunction onPage = (ge, p) => page = (MsgData_sMailPage)p.msgParameter;
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_MAIL_PAGE, onPage);
            Touch("UIRoot/PanelMainUI/Items/LeftBottomRoot/LeftBottomRoot_icon_youjian");
            Wait(() => page != null);
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_MAIL_PAGE, onPage);
            Assert.Empty(page.items);
            Assert.Null(Launcher.Commands.Find(list + "/MailItem"));
        }

        [Fact]
        public void TheDailyTasksAwardsGiveTheirGoldAndPointsWhichOpenTheFirstChestOnceAndTheAchievementsAreListed()
        {
            Enter("黄盖");
            int money = MainRole.Instance.money;
            // The chat task: a line in the world channel.
            NetLogicGame.Instance.sendChat("出发", 10, 0, 0);
            Frames(10);
            Touch("UIRoot/PanelMainUI/Items/LeftBottomRoot/LeftBottomRoot_icon_renwu");
            const string list = "UIRoot/DailyTaskPanel/DailyList/Grid/";
            Wait(() => Launcher.Commands.Find(list + "DailyTaskItem/ActionBtn") != null);
            Touch(list + "DailyTaskItem/ActionBtn");
            Wait(() => MainRole.Instance.money == money + 1000);
            // The claimed row goes last; the rows made again take touches from their next frame.
            Wait(() => Label(list + "DailyTaskItem/Name") == "在世界频道聊天一次");
            Frames(2);
            Touch(list + "DailyTaskItem/ActionBtn");
            Wait(() => MainRole.Instance.money == money + 1500 && Label("UIRoot/DailyTaskPanel/Progress/Current") == "当前活跃度：20");

            // The first chest's 20 points are reached: as the award's tips go, its guide (ClientSetting's CrateDropGuidID) points at
            // the chest, whose touch gives its item, once; the second's 40 are not.
            Wait(() => Launcher.Commands.Find("UIRoot/GuidPanel/transformRoot/Box1(Clone)") != null);
            Assert.Equal("活跃度已满，快打开宝箱领取奖励", Label("UIRoot/GuidPanel/storyRoot/Text"));
            var answers = new System.Collections.Generic.List<MsgData_sGetEveryDayhuoyueAward>();
            EventMgr.EventFunction onChest = (ge, p) => answers.Add((MsgData_sGetEveryDayhuoyueAward)p.msgParameter);
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_DAILYTASK_HUOYUE_AWARD, onChest);
            int pills = BagMgr.Instance.GetItemCountByItemID(301);
            Touch("UIRoot/GuidPanel/transformRoot/Box1(Clone)");
            Wait(() => answers.Count == 1 && BagMgr.Instance.GetItemCountByItemID(301) == pills + 1);
            Assert.Equal(0, answers[0].result);
            Assert.True(DailyTaskMgr.Instance.IsDailyTaskActiveGet(1));
            NetLogicGame.Instance.sendReqHuoyueGetAward(1);
            NetLogicGame.Instance.sendReqHuoyueGetAward(2);
            Wait(() => answers.Count == 3);
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_DAILYTASK_HUOYUE_AWARD, onChest);
            Assert.Equal(1, answers[1].result);
            Assert.Equal(1, answers[2].result);
            Assert.Equal(pills + 1, BagMgr.Instance.GetItemCountByItemID(301));

            // The achievements' tab lists those that no activity shows (isActivity 0).
            Touch("UIRoot/DailyTaskPanel/Background/AchieveTab");
            Wait(() => Launcher.Commands.Find("UIRoot/DailyTaskPanel/AchieveList/Grid/DailyTaskItem/Name") != null);
            Assert.Equal("主公等级达到5级", Label("UIRoot/DailyTaskPanel/AchieveList/Grid/DailyTaskItem/Name"));

            // The points and the chest taken come back at the next login.
            MainPanelMgr.Instance.HideAllDialog();
            DailyTaskMgr.Instance.mDailyTaskData.huoyue = 0;
            Enter("黄盖");
            Wait(() => DailyTaskMgr.Instance.mDailyTaskData != null && DailyTaskMgr.Instance.mDailyTaskData.huoyue == 20);
            Assert.True(DailyTaskMgr.Instance.IsDailyTaskActiveGet(1));
        }

        [Fact]
        public void AFriendsCardOpensFromItsHeadAndItsDeleteEndsTheFriendshipOnBothSides()
        {
            Friends("甘宁", "凌统", out int ganning, out int lingtong);
            string row = OpenFriends(ganning);
            // The friend left the game a moment ago.
            Assert.Equal("[6983B0]刚刚", Label(row + "/State"));
            // The row may stand on an earlier test's role of the same id until the server's view of the friend comes; the card shows the view held at its touch.
            Wait(() => FriendMgr.Instance.ViewDict[(uint)ganning].actorname == "甘宁");
            Touch(row + "/" + ganning);
            const string card = "UIRoot/FriendViewUI/SmallBG";
            Wait(() => Label(card + "/Name") == "甘宁");
            Assert.Equal("未加入军团", Label(card + "/ArmyGroup"));

            Touch(card + "/DeleteBtn");
            Assert.StartsWith("是否与甘宁断绝好友关系", Label("UIRoot/ConfirmTips/SmallBG/Text"));
            Touch("UIRoot/ConfirmTips/SmallBG/OKBtn");
            Wait(() => Launcher.Commands.Find(row) == null);
            Assert.Null(Launcher.Commands.Find("UIRoot/FriendViewUI"));
            Assert.False(FriendMgr.Instance.IsFriend((uint)ganning));

            // The other side has lost its friend too.
            MainPanelMgr.Instance.HideDialog("FriendUI");
            Enter("甘宁");
            bool listed = false;
            EventMgr.EventFunction onList = (ge, p) => listed = true;
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_FRIEND_LIST, onList);
            NetLogicGame.Instance.sendReqFriendList();
            Wait(() => listed);
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_FRIEND_LIST, onList);
            Assert.False(FriendMgr.Instance.IsFriend((uint)lingtong));
        }

        [Fact]
        public void AFriendsGiftIsGivenOnceADayAndTakenOnceForItsHuoli()
        {
            Friends("孙策", "太史慈", out int sunce, out int taishici);
            string row = OpenFriends(sunce);
            // The row's head, then its give button, are named by the friend's id.
            Touch(row + "/" + sunce + "[1]");
            Assert.Equal("精力已发送", Label("UIRoot/Tips/Content"));
            Wait(() => Launcher.Commands.Find(row + "/Sent") != null);
            Assert.Null(Launcher.Commands.Find(row + "/" + sunce + "[1]"));
            NetLogicGame.Instance.sendFriendPresentOnkey();
            MainPanelMgr.Instance.HideDialog("FriendUI");

            Enter("孙策");
            int huoli = MainRole.Instance.huoli;
            row = OpenFriends(taishici);
            Wait(() => FriendMgr.Instance.FriendList.counts == 10);
            Touch(row + "/" + taishici + "[1]");
            Wait(() => MainRole.Instance.huoli == huoli + 2);
            Assert.Equal("精力 + 2", Label("UIRoot/Tips/Content"));
            // The gift is taken: the row offers a gift back, and a second take gives nothing.
            MsgData_sFriendList list = FriendMgr.Instance.FriendList;
            NetLogicGame.Instance.sendReqGiveAsPhysicalAsk((uint)taishici, string.Empty);
            NetLogicGame.Instance.sendFriendGetPresentOnkey();
            NetLogicGame.Instance.sendReqFriendList();
            // The list, asked last, comes after the other answers.
            Wait(() => FriendMgr.Instance.FriendList != list);
            Assert.Equal(huoli + 2, MainRole.Instance.huoli);
            Assert.Equal(9, FriendMgr.Instance.FriendList.counts);
            Assert.Null(Launcher.Commands.Find(row + "/Sent"));
        }

        [Fact]
        public void TheWaitDialogShowsWhileARankingLoadsAndGoesWithItsAnswer()
        {
            Enter("司马懿");
            // As the siege screen's ranking button opens it (GongChengUI.OnRankClick).
            MainPanelMgr.Instance.ShowPanel("PvpRankPanel");
            Assert.Equal("正在加载中...", Label("UIRoot/WaitDialog/Label"));
            Assert.Null(Launcher.Commands.Find("UIRoot/WaitDialog/BaGua"));
            Wait(() => Launcher.Commands.Find("UIRoot/WaitDialog") == null);
            Assert.NotNull(Launcher.Commands.Find("UIRoot/PvpRankPanel"));
        }

        [Fact]
        public void TheGodCardBoxesBrowseShowsTheItemsTheBoxesGive()
        {
            Enter("于吉");
            Touch("UIRoot/PanelMainUI/Items/UpRightRoot/UpRightRoot_icon_acitivebox");
            Wait(() => Launcher.Commands.Find("UIRoot/AcitiveBoxPanel/Open/Browse") != null);
            Touch("UIRoot/AcitiveBoxPanel/Open/Browse");
            const string grid = "UIRoot/AcitiveBoxBrowerPanel/ScaleContainer/Scroll/Grid";
            // Its GodCardBoxBrowseAward row's items, one a CommonItem.
            Wait(() => Launcher.Commands.Find(grid + "/CommonItem[2]/Name") != null);
            Assert.EndsWith("体力丹", Label(grid + "/CommonItem/Name"));
            Assert.EndsWith("精铁", Label(grid + "/CommonItem[1]/Name"));
            Assert.EndsWith("红宝石", Label(grid + "/CommonItem[2]/Name"));
            Assert.Null(Launcher.Commands.Find(grid + "/CommonItem[3]"));
            Touch("UIRoot/AcitiveBoxBrowerPanel/ScaleContainer/ReturnBtn");
            Assert.Null(Launcher.Commands.Find("UIRoot/AcitiveBoxBrowerPanel"));
        }

        [Fact]
        public void TheTipsThatOtherScreensOpenShowTheTextTheyAreGiven()
        {
            Enter("左慈");
            // The finger guess's result, the server's scrolling notices and the gold bought by alchemy.
            TextToast.SetText("你出了石头");
            Assert.Equal("你出了石头", Label("UIRoot/TextToast/GameObject/LabelText"));
            Tips.SetTipsHorizontal("全服公告");
            Wait(() => Launcher.Commands.Screen().Contains("label=\"全服公告\""));
            Tips.SetTipsScrollVertical("+100");
            Wait(() => Launcher.Commands.Screen().Contains("label=\"+100\""));

            // A stage above the team's power asks first (DialogStageDetail); its cancel closes.
            bool fought = false;
            TipsFightDialog.SetFightDialog(50, 3000, 4001, p => fought = true);
            Assert.Equal("当前战力:50", Label("UIRoot/TipsFightDialog/Background/CurrFight"));
            Assert.Equal("需求战力:[ff0000]3000[-]", Label("UIRoot/TipsFightDialog/Background/NeedFight"));
            Touch("UIRoot/TipsFightDialog/Background/OKBtn");
            Assert.True(fought);

            // Too few yuanbao: the way to the recharge.
            TipsBuyMgr.Inistance.preGoChongzhiDialog();
            Assert.Equal("元宝不足，是否前往充值？", Label("UIRoot/TipsChongZhi/Text"));
            Touch("UIRoot/TipsChongZhi/BtnCancel");
            Assert.Null(Launcher.Commands.Find("UIRoot/TipsChongZhi"));

            // An item's short tip (a broadcast's or a ranking award's item).
            ItemTips tips = (ItemTips)MainPanelMgr.Instance.ShowDialog("ItemTips");
            tips.SetDetail(Vector3.zero, 302);
            Assert.EndsWith("精铁", Label("UIRoot/ItemTips/SmallBG/Name"));

            // The pay choice: the in-app pay hands the choice on and closes.
            bool iap = false;
            PayTips.ShowTips(isIap => iap = isIap);
            Touch("UIRoot/PayTips/SmallBG/IAPPayBtn");
            Assert.True(iap);
        }
    }
}
