/*
 * Boots the whole game client in-process against an in-process game server and drives the main
 * city's screens by path through Launcher.Commands, checking labels and the server's stored role
 * data. Each test instance gets a fresh server, a temp data directory and an engine start from the
 * constructor, and Dispose tears them down. Enter logs a named account in and creates its role on
 * first use. Tests enter under a second name to act as another player, because the server keeps
 * the first role's data. Until pumps frames until a condition holds; Frames pumps a fixed count.
 */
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
    /// The main city's social screens, started as the Launcher starts the game, against the game
    /// server's stand-in: chat, mail, friends, tips, daily tasks.
    /// </summary>
    [Collection("Engine")]
    public class SocialTests : IDisposable
    {
        /// <summary>
        /// Port 0 is handed to the server; Enter reads mServer.Port, so logins use whatever port
        /// the server actually bound.
        /// </summary>
        private readonly server::GameServer.Server mServer = new server::GameServer.Server(0);
        /// <summary>
        /// A unique temp directory per test instance holds the client's saved data; Dispose deletes
        /// it with all its contents.
        /// </summary>
        private readonly string mData = Path.Combine(Path.GetTempPath(), "GameTests-" + Guid.NewGuid().ToString("N"));

        public SocialTests()
        {
            // GuildDataMgr keeps an earlier test's guild (nothing of the game clears it): this test's roles have none.
            CoreEntry.gEventMgr?.TriggerEvent(GameEvent.GE_MSG_GUILD_INFO, new EventParameter((MsgData)null));
            // The server is started before the game boots, because the login in Enter connects to
            // it.
            mServer.Start();
            Launcher.Boot.Start(Path.Combine(Launcher.Boot.FindRepoRoot(), "Resources"), mData);
            // Runs the engine's start-up frames so the login screen exists before any test touches
            // the UI.
            Launcher.Program.RunFrames(Launcher.Program.StartFrames);
        }

        public void Dispose()
        {
            // Teardown order: the client's connection first, then the engine loop, then the
            // server, and last the data directory the engine was writing to.
            CoreEntry.netMgr.disconnect();
            EngineLoop.Quit();
            mServer.Stop();
            Directory.Delete(mData, true);
        }

        private static void Until(Func<bool> done)
        {
            // Same twenty-second limit as NetTests.Pump, but each step runs a whole engine frame,
            // so network replies, scene loads and tweens all advance.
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
            // A fixed frame count for effects with nothing to wait on, such as a panel settling or
            // a refused action that must produce no reply.
            for (int i = 0; i < n; i++)
            {
                Launcher.Program.RunFrames(1);
                Thread.Sleep(5);
            }
        }

        /// <summary>Logs in as the account and enters the main city with its role, made under that name the first time.</summary>
        private void Enter(string name)
        {
            // The login screen's own path is the login tests' part: its panel goes, and the role logs in through NetLogicLogin.
            GameObject loginPanel = Launcher.Commands.Find("UIRoot/LoginPanel");
            // On the first Enter the login panel is still up; later calls find none and skip this
            // step.
            if (loginPanel != null)
            {
                UnityEngine.Object.Destroy(loginPanel);
                Frames(1);
            }
            bool askedForRole = false;
            // The server asking for role creation shows up as GE_CREATEACTOR; this flag tells a
            // new account apart from one whose role already exists.
            EventMgr.EventFunction onCreate = (ge, p) => askedForRole = true;
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_CREATEACTOR, onCreate);
            // Cleared so the waits below can only be met by this login. Without it, re-entering
            // under the same name would match the previous session's role at once.
            MainRole.Instance.name = string.Empty;
            // Kept so that the final wait needs a different main screen object, one built by this
            // login's scene load.
            GameObject mainScreen = Launcher.Commands.Find("UIRoot/PanelMainUI");
            NetLogicLogin.Instance.host = "127.0.0.1";
            NetLogicLogin.Instance.port = mServer.Port;
            NetLogicLogin.Instance.username = name;
            // The password is sent as the hash that NetCommon.GetMd5Hash gives.
            NetLogicLogin.Instance.password = NetCommon.GetMd5Hash("secret");
            NetLogicLogin.Instance.connectLogin();
            // Either the server asks for a new role, or the existing role logs in under this name.
            Until(() => askedForRole || MainRole.Instance.name == name);
            if (MainRole.Instance.name != name)
            {
                // Runs only for a new account: it creates the role under the test's name.
                NetLogicActor.Instance.sendCreateActor(1, name, 1);
            }
            // The name alone is not enough; the role must also be on map 1 before the scene load
            // is awaited.
            Until(() => MainRole.Instance.name == name && MainRole.Instance.mapid == 1);
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_CREATEACTOR, onCreate);
            // The main city's scene loads, then its main screen shows (and closes the dialogs).
            Until(() => Launcher.Commands.Find("UIRoot/PanelMainUI") != null && Launcher.Commands.Find("UIRoot/PanelMainUI") != mainScreen);
            // A few extra frames let the new main screen finish opening.
            Frames(5);
        }


        private static void Click(string path)
        {
            // A command's reply starts with "ok" on success; any other reply fails the test and
            // shows that reply.
            Assert.StartsWith("ok", Launcher.Commands.Click(path));
        }

        private static void Type(string path, string text)
        {
            // The path and the text travel as one command string, joined by a space.
            Assert.StartsWith("ok", Launcher.Commands.TypeText(path + " " + text));
        }

        private static int Children(string path)
        {
            return Launcher.Commands.Find(path).transform.childCount;
        }

        [Fact]
        public void ATipShowsItsTextAndHidesAfterItsTween()
        {
            // A plain tip shows its text at once and is gone once 60 frames of its tween have run.
            Tips.SetTipsText("5级开放!", "OnBtnTask");
            Assert.Equal("5级开放!", Label("UIRoot/Tips/Content"));
            Frames(60);
            Assert.Null(Launcher.Commands.Find("UIRoot/Tips"));

            bool confirmed = false;
            // The callback runs on the OK click itself; confirmed is checked right after, with no
            // frame in between.
            ConfirmTips.SetTips("确定要离开吗？", go => confirmed = true);
            Assert.Equal("确定要离开吗？", Label("UIRoot/ConfirmTips/SmallBG/Text"));
            Click("UIRoot/ConfirmTips/SmallBG/OKBtn");
            Assert.True(confirmed);

            // A power change shows the new value and the gain in a copy of the tip's container.
            Tips.SetTipsPowerChangeValue(100, 250);
            // Going from 100 to 250, the gain label reads +150 and the content reads 250; the
            // second change label is absent for a single gain.
            Assert.Equal("+150", Label("UIRoot/TipsPower/Container(Clone)/GameObjectChangeValue/ChangeValue1"));
            Assert.Equal("250", Label("UIRoot/TipsPower/Container(Clone)/GameObjectContent/Content"));
            Assert.Null(Launcher.Commands.Find("UIRoot/TipsPower/Container(Clone)/GameObjectChangeValue/ChangeValue2"));
        }

        [Fact]
        public void AChatLineIsSentAndShownAndAnEmptyOneIsRefused()
        {
            Enter("赵云");
            MsgData_sSendChatEx heard = null;
            // Listens for the chat broadcast the server sends back, copied into the extended form
            // that carries the sender's name and the text.
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_CHAT, (ge, p) => heard = new MsgData_sSendChatEx((MsgData_sSendChat)p.msgParameter));
            MainPanelMgr.Instance.ShowDialog("ChatPanel");
            Frames(2);
            const string table = "UIRoot/ChatPanel/MainPanel/TextPanel/ScrollView/Table";

            // Sending with an empty input adds no row and raises no broadcast, even after ten
            // frames.
            Click("UIRoot/ChatPanel/MainPanel/SendButton");
            Frames(10);
            Assert.Equal(0, Children(table));
            Assert.Null(heard);

            Type("UIRoot/ChatPanel/MainPanel/ChatInput", "大家好");
            Click("UIRoot/ChatPanel/MainPanel/SendButton");
            // The row appears within the same click, before the server's echo, and the input is
            // cleared for the next line.
            Assert.Equal(1, Children(table));
            Assert.Equal(string.Empty, Launcher.Commands.Find("UIRoot/ChatPanel/MainPanel/ChatInput").GetComponent<UIInput>().value);
            // The echo shows that the server relayed the line under the sender's role name.
            Until(() => heard != null);
            Assert.Equal("赵云", heard.aname);
            Assert.Equal("大家好", heard.msg);
        }

        [Fact]
        public void TheWelcomeMailIsListedAndReadWhenItsRowIsClicked()
        {
            Enter("孙权");
            MainPanelMgr.Instance.ShowDialog("MailPanel");
            const string list = "UIRoot/MailPanel/SmallBG/SystemList/Grid";
            // The welcome mail arrives from the server after the dialog opens, so the test waits
            // for its row.
            Until(() => Launcher.Commands.Find(list + "/MailItem") != null);
            Assert.Equal("欢迎来到三国", Label(list + "/MailItem/Title"));
            Assert.True(Launcher.Commands.Find(list + "/MailItem/New").activeSelf);

            // Clicking asks the server for the body. The Context label stays empty until the body
            // arrives, which is what the wait watches, and the row's new-mark is removed once the
            // mail is read.
            Click(list + "/MailItem");
            Until(() => Label("UIRoot/MailPanel/SmallBG/MailItem/Context") != string.Empty);
            Assert.Equal("孙权，欢迎你来到三国的世界！", Label("UIRoot/MailPanel/SmallBG/MailItem/Context"));
            Assert.Null(Launcher.Commands.Find(list + "/MailItem/New"));
        }

        [Fact]
        public void AFriendRequestIsSentByNameAndAgreedFromTheRequestsTab()
        {
            // The first role only has to exist on the server so it can be found by name; the
            // second role, entered last, sends the request.
            Enter("关羽");
            Enter("刘备");
            // Actor ids name the rows in both the requests grid and the friends grid.
            string asker = MainRole.Instance.actorid.ToString();
            const string ui = "UIRoot/FriendUI/SmallBG";
            MainPanelMgr.Instance.ShowDialog("FriendUI");
            Frames(10);
            Click(ui + "/Tabs/1");
            Click(ui + "/Recommend/AddBtn");
            Frames(10);
            Type("UIRoot/AddFriendUI/SmallBG/NameInput", "曹操");
            Click("UIRoot/AddFriendUI/SmallBG/AddBtn");
            // A name with no role gets this tip, and the add dialog closes after it.
            Until(() => Launcher.Commands.Find("UIRoot/Tips/Content") != null && Label("UIRoot/Tips/Content") == "此玩家不存在");
            Frames(10);
            Assert.Null(Launcher.Commands.Find("UIRoot/AddFriendUI"));
            Click(ui + "/Recommend/AddBtn");
            Frames(10);
            Type("UIRoot/AddFriendUI/SmallBG/NameInput", "关羽");
            Click("UIRoot/AddFriendUI/SmallBG/AddBtn");
            // The server holds the request before the next login leaves this connection.
            Until(() => mServer.Role("关羽").friendAsks.Count == 1);
            MainPanelMgr.Instance.HideDialog("FriendUI");

            // Switching to the asked role; its requests tab lists the asker under the asker's
            // actor id.
            Enter("关羽");
            MainPanelMgr.Instance.ShowDialog("FriendUI");
            Frames(10);
            Click(ui + "/Tabs/2");
            string row = ui + "/Requests/Grid/" + asker;
            Until(() => Launcher.Commands.Find(row + "/" + asker) != null);
            Assert.Equal("刘备", Label(row + "/Name"));
            // The row's child, named by the same id, is the agree control. The row then leaves the
            // list, and the asker shows up under friends.
            Click(row + "/" + asker);
            Until(() => Launcher.Commands.Find(row) == null);
            Click(ui + "/Tabs/0");
            Until(() => Launcher.Commands.Find(ui + "/Friends/Grid/" + asker) != null);
            Assert.Equal("刘备", Label(ui + "/Friends/Grid/" + asker + "/Name"));
        }

        [Fact]
        public void ADoneTaskAwardIsClaimedOnceAndAnUndoneTaskGoesToItsScreen()
        {
            Enter("周瑜");
            int claims = 0;
            // Counts every award answer, refused ones included.
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_DAILYTASK_GETAWARD, (ge, p) => claims++);
            MainPanelMgr.Instance.ShowPanel("DailyTaskPanel");
            Frames(5);
            const string list = "UIRoot/DailyTaskPanel/DailyList/Grid/";
            // The done task (log in) comes first and offers its award; the chat task is not done.
            Assert.Equal("登录游戏", Label(list + "DailyTaskItem/Name"));
            Assert.Equal("领取", Label(list + "DailyTaskItem/ActionBtn/Label"));
            Assert.Equal("前往", Label(list + "DailyTaskItem[1]/ActionBtn/Label"));

            // Claims the first row, the done login task; once answered, that task moves to second
            // place without a button.
            Click(list + "DailyTaskItem/ActionBtn");
            Until(() => claims == 1);
            Frames(5);
            Assert.True(DailyTaskMgr.Instance.GetAward(1));
            Assert.Equal("恭喜主公,获得任务完成奖励", Label("UIRoot/GetItemTips/SmallBG/Text"));
            // Claimed rows go last and lose their button.
            Assert.Equal("登录游戏", Label(list + "DailyTaskItem[1]/Name"));
            Assert.Null(Launcher.Commands.Find(list + "DailyTaskItem[1]/ActionBtn"));
            // Task 2, the chat task, stays unclaimed.
            Assert.False(DailyTaskMgr.Instance.GetAward(2));

            // A second claim of task 1, sent directly, still gets an answer, so claims reaches 2;
            // the award flag stays set.
            NetLogicGame.Instance.sendDailyTaskGetAward(1);
            Until(() => claims == 2);
            // The first row is now the undone chat task: its button claims nothing, and the main
            // UI stays the current panel.
            Click(list + "DailyTaskItem/ActionBtn");
            Frames(5);
            Assert.Equal(2, claims);
            Assert.Equal("PanelMainUI", MainPanelMgr.Instance.CurPanelName);
        }

        [Fact]
        public void AGuideStepAdvancesWhenItsControlIsClickedAndAFinishedGuideIsNotShownAgain()
        {
            Enter("诸葛亮");
            // The level's guide, as reaching the level starts it; it waits for its screen.
            GuidMgr.Instance.TriggerGuid(1);
            MainPanelMgr.Instance.ShowPanel("DailyTaskPanel");
            // The first step's story comes first (Data/StoryDlg), then the step.
            Until(() => Launcher.Commands.Find("UIRoot/StoryDlgSmall/Words") != null);
            Assert.Equal("诸葛亮", Label("UIRoot/StoryDlgSmall/SpeakerName"));
            Assert.Equal("主公，每日任务完成后可以领取奖励。", Label("UIRoot/StoryDlgSmall/Words"));
            // While the story dialog is up, the guide panel does not exist yet.
            Assert.Null(Launcher.Commands.Find("UIRoot/GuidPanel"));
            const string guide = "UIRoot/GuidPanel";
            // The step's target is shown as a clone of the control under transformRoot; clicking
            // the clone counts as clicking the control.
            Until(() => Launcher.Commands.Find(guide + "/transformRoot/DailyTab(Clone)") != null);
            Assert.Null(Launcher.Commands.Find("UIRoot/StoryDlgSmall"));
            Assert.Equal("主公，这里是每日任务", Label(guide + "/storyRoot/Text"));

            // The first step advances: its clone goes, and the second step's target and text
            // replace it.
            Click(guide + "/transformRoot/DailyTab(Clone)");
            Until(() => Launcher.Commands.Find(guide + "/transformRoot/Progress(Clone)") != null);
            Assert.Equal("完成任务提升活跃度，可开宝箱", Label(guide + "/storyRoot/Text"));
            Assert.Null(Launcher.Commands.Find(guide + "/transformRoot/DailyTab(Clone)"));

            Click(guide + "/transformRoot/Progress(Clone)");
            Frames(10);
            // After the last step the guide panel is destroyed and no step is current.
            Assert.Null(Launcher.Commands.Find(guide));
            Assert.Null(GuidMgr.Instance.CurrState.mStep);

            // Both steps are on the server now: entering again, the guide does not start.
            Until(() => mServer.Role("诸葛亮").guides.Count == 2);
            Enter("诸葛亮");
            GuidMgr.Instance.TriggerGuid(1);
            Assert.Null(GuidMgr.Instance.CurrState.mStep);
        }

        [Fact]
        public void AGuildIsCreatedByNameListedForOthersAndItsNameTakenOnce()
        {
            Enter("刘禅");
            const string ui = "UIRoot/CreateGuildPanel/ScaleContainer";
            MainPanelMgr.Instance.ShowDialog("CreateGuildPanel");
            Frames(10);
            Click(ui + "/CreateBtn");
            // OK with no name typed gives the enter-a-name tip without sending a request.
            Click(ui + "/Create/OKBtn");
            Assert.Equal("请输入军团名", Label("UIRoot/Tips/Content"));
            Type(ui + "/Create/Name", "蜀汉");
            Click(ui + "/Create/OKBtn");
            // guildid changes only when the server's creation answer arrives.
            Until(() => MainRole.Instance.guildid != 0);
            Assert.Null(Launcher.Commands.Find("UIRoot/CreateGuildPanel"));
            // The guild's screen follows, and its leader saves a notice.
            Until(() => Launcher.Commands.Find("UIRoot/GuildPanel/Info/Name") != null && Label("UIRoot/GuildPanel/Info/Name") == "蜀汉");
            // One member out of twenty: the leader alone.
            Assert.Equal("成员:1/20", Label("UIRoot/GuildPanel/Info/Number"));
            Type("UIRoot/GuildPanel/Notice/Input", "每日上线");
            Click("UIRoot/GuildPanel/Notice/SaveBtn");
            // The notice is read back from GuildDataMgr once the server confirms the change, and
            // the success tip follows.
            Until(() => GuildDataMgr.Instance.GuildInfo.notice == "每日上线");
            Assert.Equal("修改成功", Label("UIRoot/Tips/Content"));

            // A second role that is in no guild; this is why the constructor clears guild data
            // left over from earlier tests.
            Enter("孟获");
            Assert.Equal(0, MainRole.Instance.guildid);
            MainPanelMgr.Instance.ShowDialog("CreateGuildPanel");
            // Rows are named CreateGuildItem0, 1 and so on; the first guild's row describes its
            // size and entry requirements.
            Until(() => Launcher.Commands.Find(ui + "/List/Grid/CreateGuildItem0") != null);
            Assert.Equal("蜀汉", Label(ui + "/List/Grid/CreateGuildItem0/Name"));
            Assert.Equal("人数:1/20    需求等级:1    需求战力:0", Label(ui + "/List/Grid/CreateGuildItem0/Desc"));
            Click(ui + "/CreateBtn");
            Type(ui + "/Create/Name", "蜀汉");
            // The same name again: the server refuses with the name-taken tip, and guildid stays
            // 0.
            Click(ui + "/Create/OKBtn");
            Until(() => Launcher.Commands.Find("UIRoot/Tips/Content") != null && Label("UIRoot/Tips/Content") == "名字被占用请重新输入");
            Assert.Equal(0, MainRole.Instance.guildid);
        }

        [Fact]
        public void TheFirstDaysLoginGiftIsTakenByPressingItsRowAndOnlyOnce()
        {
            Enter("黄忠");
            int answers = 0;
            // Counts prize answers, refusals included.
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_SEVENDAY_LOGIN_PRIZE, (ge, p) => answers++);
            MainPanelMgr.Instance.ShowDialog("SevendayLoginPanel");
            const string grid = "UIRoot/SevendayLoginPanel/WidgetsContainer/Grid/";
            Until(() => Launcher.Commands.Find(grid + "SevendayLoginItem1/day") != null && Label(grid + "SevendayLoginItem1/day") == "第一天");
            Assert.Equal("已登录1天", Label("UIRoot/SevendayLoginPanel/WidgetsContainer/loginCount"));
            Assert.Equal("KLQ", Launcher.Commands.Find(grid + "SevendayLoginItem1/Texture").GetComponent<UISprite>().spriteName);
            Assert.Equal("体力丹", Label(grid + "SevendayLoginItem1/name"));

            // A touch: the row acts on its press, and on its release too while the press's answer is out (the server refuses that one).
            Frames(2);
            // One Click sends both a press and a release. Both reach the server, so two answers
            // come back, and only the first grants the prize.
            Click(grid + "SevendayLoginItem1");
            Until(() => answers == 2);
            Assert.True(SevendayLoginMgr.Instance.GetLoginAward(1));
            // Once the gift is taken, the row's icon swaps sprite and a mask covers the row.
            Assert.Equal("YLQ", Launcher.Commands.Find(grid + "SevendayLoginItem1/Texture").GetComponent<UISprite>().spriteName);
            Assert.NotNull(Launcher.Commands.Find(grid + "SevendayLoginItem1/getmask"));

            // Day 2 is not reached on the first day: the server answers, making a third count, but
            // grants nothing.
            NetLogicGame.Instance.sendReqGetSevendayLoginPrize(2);
            Until(() => answers == 3);
            Assert.False(SevendayLoginMgr.Instance.GetLoginAward(2));
        }

        [Fact]
        public void TheSettingsTurnTheMusicOffAndOnAndKeepItAndTheFeedbackWantsAText()
        {
            Enter("庞统");
            Click("UIRoot/PanelMainUI/Buttons/BtnSysConfig");
            Frames(10);
            const string settings = "UIRoot/GameOptions/SmallBG/Settings";
            Assert.NotNull(Launcher.Commands.Find(settings + "/MusicBtn/On"));

            Click(settings + "/MusicBtn");
            // The toggle flips at once on the click, and its On child goes with it.
            Assert.False(CoreEntry.cfg_bMusicToggle);
            Assert.Null(Launcher.Commands.Find(settings + "/MusicBtn/On"));
            // The setting is written to SoundConfig, whose text begins with the toggle's value.
            Assert.StartsWith("False|", System.Text.Encoding.UTF8.GetString(NGUITools.Load("SoundConfig")));

            Click(settings + "/MusicBtn");
            Assert.True(CoreEntry.cfg_bMusicToggle);
            Assert.NotNull(Launcher.Commands.Find(settings + "/MusicBtn/On"));

            // The info tab's feedback: its submit refuses an empty text.
            Click("UIRoot/GameOptions/SmallBG/Tabs/Info");
            Click("UIRoot/GameOptions/SmallBG/Info/m_FeedbackBtn");
            Click("UIRoot/GameOptions/SmallBG/Info/m_Feedback/SubmitBtn");
            Assert.Equal("请输入内容", Label("UIRoot/Tips/Content"));
        }

        [Fact]
        public void EachFeatureOpensFromItsMainScreenButton()
        {
            Enter("姜维");
            // Each pair is a button path under PanelMainUI and the name of the dialog or panel
            // that must then exist under UIRoot.
            string[][] buttons =
            {
                new[] { "Items/LeftBottomRoot/LeftBottomRoot_icon_liaotian", "ChatPanel" },
                new[] { "Items/LeftBottomRoot/LeftBottomRoot_icon_youjian", "MailPanel" },
                new[] { "Items/LeftBottomRoot/LeftBottomRoot_icon_haoyou", "FriendUI" },
                new[] { "Items/LeftBottomRoot/LeftBottomRoot_icon_renwu", "DailyTaskPanel" },
                new[] { "Items/BottomRightRoot/BottomRightRoot_icon_juntuan", "CreateGuildPanel" },
                new[] { "Items/UpRightRoot/UpRightRoot_icon_denglu", "SevendayLoginPanel" },
                new[] { "Buttons/BtnSysConfig", "GameOptions" },
            };
            foreach (string[] b in buttons)
            {
                Click("UIRoot/PanelMainUI/" + b[0]);
                Frames(20);
                Assert.NotNull(Launcher.Commands.Find("UIRoot/" + b[1]));
                // Hides everything and brings the main panel back so the next button can be
                // reached; the twenty frames let both settle.
                MainPanelMgr.Instance.HideAllDialog();
                MainPanelMgr.Instance.ShowPanel("PanelMainUI");
                Frames(20);
            }
        }

        [Fact]
        public void TheRankingListsTheRolesWithThisRolesPlaceAndSwitchesToGuilds()
        {
            // Two roles are entered in order; the second one entered is the one viewing the
            // ranking.
            Enter("曹丕");
            Enter("曹植");
            Click("UIRoot/PanelMainUI/Items/UpLeftRoot/UpLeftRoot_icon_paihangbang");
            const string right = "UIRoot/RankListPanel/ScaleRoot/RightItemGroupPanel";
            // The screen dump carries each label as label="..."; the wait is for the viewing
            // role's row.
            Until(() => Launcher.Commands.Screen().Contains("label=\"曹植\""));
            string screen = Launcher.Commands.Screen();
            // The first role's row comes earlier in the dump, which matches the viewer's own
            // place, 2.
            Assert.True(screen.IndexOf("label=\"曹丕\"") < screen.IndexOf("label=\"曹植\""));
            Assert.Equal("我的排名:   2", Label(right + "/SelfInfoTitle/Label_Left"));

            Click("UIRoot/RankListPanel/ScaleRoot/LeftBtnGroupPanel/SubPanel/ArmyRankBtn");
            // The guild tab's self line shows no guild, and its button takes the active sprite
            // from the team tab's button.
            Until(() => Label(right + "/SelfInfoTitle/Label_Left") == "我的军团:   未加入");
            Assert.NotNull(Launcher.Commands.Find("UIRoot/RankListPanel/ScaleRoot/LeftBtnGroupPanel/SubPanel/ArmyRankBtn/ActiveSprite"));
            Assert.Null(Launcher.Commands.Find("UIRoot/RankListPanel/ScaleRoot/LeftBtnGroupPanel/SubPanel/TeamRankeBtn/ActiveSprite"));
        }

        [Fact]
        public void APrivateMailIsWrittenToARoleAndReadByIt()
        {
            Enter("貂蝉");
            // The recipient's id is taken from the first role before switching to the second.
            int to = MainRole.Instance.actorid;
            Enter("吕布");
            // As a friend's card opens it: the mail dialog on the writing part, to that role.
            MailPanel.SetWriteMail(to, "貂蝉");
            MainPanelMgr.Instance.ShowDialog("MailPanel");
            Frames(10);
            const string write = "UIRoot/MailPanel/SmallBG/ReplyItem";
            Assert.Equal("貂蝉", Launcher.Commands.Find(write + "/Sender").GetComponent<UIInput>().value);
            Type(write + "/Title", "约会");
            Type(write + "/Context", "凤仪亭见");
            Click(write + "/SendBtn");
            // The success tip shows right after the click, before the server's stored mail is
            // checked.
            Assert.Equal("发送成功", Label("UIRoot/Tips/Content"));
            // The server holds the mail (after the welcome one) before the next login leaves this connection.
            Until(() => mServer.Role("貂蝉").mails.Count == 2);
            MainPanelMgr.Instance.HideDialog("MailPanel");

            Enter("貂蝉");
            MainPanelMgr.Instance.ShowDialog("MailPanel");
            const string list = "UIRoot/MailPanel/SmallBG/SystemList/Grid/";
            // The private mail is listed second, after the welcome mail, hence index [1].
            Until(() => Launcher.Commands.Find(list + "MailItem[1]") != null);
            Assert.Equal("约会", Label(list + "MailItem[1]/Title"));
            Assert.Equal("发送者:吕布", Label(list + "MailItem[1]/Sender"));
            Click(list + "MailItem[1]");
            // The body is fetched on click; a private mail opens in its own item, which also shows
            // the sender.
            Until(() => Label("UIRoot/MailPanel/SmallBG/PrivateMailItem/Context") == "凤仪亭见");
            Assert.Equal("发件人：吕布", Label("UIRoot/MailPanel/SmallBG/PrivateMailItem/Sender"));
        }

        [Fact]
        public void TheActivitiesListWhatTheServersScheduleOpensAndALevelGiftIsTakenOnlyOnceReached()
        {
            Enter("孙权");
            var results = new System.Collections.Generic.List<MsgData_sLevelPrize>();
            EventMgr.EventFunction onResult = (ge, p) => results.Add((MsgData_sLevelPrize)p.msgParameter);
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_LEVEL_PRIZE_RESULT, onResult);
            Click("UIRoot/PanelMainUI/Items/UpRightRoot/UpRightRoot_icon_huodong");
            const string panel = "UIRoot/OperationalActivityPanel";
            const string rows = panel + "/SignInLevelAwardPanel/Scroll/Grid/";
            // When this mark appears, the second level-gift row, for level 10, has loaded as not
            // yet finished.
            Until(() => Launcher.Commands.Find(rows + "SignInLevelAwardItem[1]/NoFinish") != null);
            // The schedule has the login activity open and the single recharge one over: its kind of tab goes.
            Assert.Equal(1, Children(panel + "/Tabs/Grid"));
            Assert.Equal("登录送礼", Label(panel + "/Left/Scroll/Grid/m_LoginAwardPanel/Label"));
            Assert.Null(Launcher.Commands.Find(panel + "/Left/Scroll/Grid/m_DayRechargePanel"));
            Assert.Equal("10级", Label(rows + "SignInLevelAwardItem[1]/Level"));
            Assert.Null(Launcher.Commands.Find(rows + "SignInLevelAwardItem[1]/TakeBtn"));

            // The first row's gift is within the role's level: the answer's result is 0, and the
            // row shows GetAward instead of a button.
            Click(rows + "SignInLevelAwardItem/TakeBtn");
            Until(() => results.Count == 1);
            Assert.Equal(0, results[0].result);
            Until(() => Launcher.Commands.Find(rows + "SignInLevelAwardItem/GetAward") != null);
            Assert.Null(Launcher.Commands.Find(rows + "SignInLevelAwardItem/TakeBtn"));

            // The server refuses a gift above the role's level.
            NetLogicGame.Instance.sendReqLevelPrize(10);
            Until(() => results.Count == 2);
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_LEVEL_PRIZE_RESULT, onResult);
            // This refusal has result 1, and its level is not added to the taken list.
            Assert.Equal(1, results[1].result);
            Assert.DoesNotContain((ushort)10, OperationalActivityMgr.Instance.m_LevelPrizeList.level);
        }

        /// <summary>The activities left by the top bar's return and opened again show their first page (the level gifts) again.</summary>
        [Fact]
        public void TheActivitiesOpenedAgainShowTheirFirstPage()
        {
            Enter("鲁肃");
            const string rows = "UIRoot/OperationalActivityPanel/SignInLevelAwardPanel/Scroll/Grid/SignInLevelAwardItem";
            Click("UIRoot/PanelMainUI/Items/UpRightRoot/UpRightRoot_icon_huodong");
            Until(() => Launcher.Commands.Find(rows) != null);
            // The top bar's return closes the activities and brings the main UI's button back.
            Click("UIRoot/CommonTopBar/Top/BtnReturn");
            Until(() => Launcher.Commands.Find(rows) == null && Launcher.Commands.Find("UIRoot/PanelMainUI/Items/UpRightRoot/UpRightRoot_icon_huodong") != null);
            Click("UIRoot/PanelMainUI/Items/UpRightRoot/UpRightRoot_icon_huodong");
            // Opened again, the activities rebuild the level-gift rows on their first page.
            Until(() => Launcher.Commands.Find(rows) != null);
        }

        [Fact]
        public void TheFirstDaysWelfareIsTakenAndALaterDayIsNotYet()
        {
            Enter("周瑜");
            int answers = 0;
            EventMgr.EventFunction onResult = (ge, p) => answers++;
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_SDAWARD_RET, onResult);
            Click("UIRoot/PanelMainUI/Items/UpRightRoot/UpRightRoot_icon_qitianfuli");
            const string panel = "UIRoot/SevenDaysAwardPanel";
            const string today = panel + "/TodayWelfare";
            // Today's button reads as takeable once the server's welfare data has arrived.
            Until(() => Launcher.Commands.Find(today + "/DayBtn/Label") != null && Label(today + "/DayBtn/Label") == "领取");
            Assert.StartsWith(" 6天", Label(panel + "/RemainderTime"));
            Assert.Equal("储值", Label(today + "/PayBtn/Label"));

            // Taking day 0 gets one answer, and then the button gives way to the DayGot mark.
            Click(today + "/DayBtn");
            Until(() => answers == 1);
            Until(() => Launcher.Commands.Find(today + "/DayGot") != null);
            Assert.Null(Launcher.Commands.Find(today + "/DayBtn"));
            Assert.True(SevenDaysAwardMgr.Instance.GetDayAward(0));

            // The second day is not reached: its button says so and takes nothing.
            Click(panel + "/Days/1");
            Assert.Equal("第二天登录可领", Label(today + "/DayBtn/Label"));
            // Clicking it sends nothing: after 20 frames the answer count is still 1.
            Click(today + "/DayBtn");
            Frames(20);
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_SDAWARD_RET, onResult);
            Assert.Equal(1, answers);
            Assert.False(SevenDaysAwardMgr.Instance.GetDayAward(1));
        }

        [Fact]
        public void TheItemAndPurchaseTipsShowTheTextTheirOpenersGive()
        {
            Enter("鲁肃");
            FastPurchaseTips.ShowTips(1, 2, "是否消耗40元宝购买?");
            Assert.Equal("是否消耗40元宝购买?", Label("UIRoot/FastPurchaseTips/SmallBG/LabelText"));
            // The item card fills in a few frames later; its number label shows the 2 passed in.
            Until(() => Launcher.Commands.Find("UIRoot/FastPurchaseTips/SmallBG/Grid/CommonItem/Name") != null);
            Assert.Equal("体力丹", Label("UIRoot/FastPurchaseTips/SmallBG/Grid/CommonItem/Name"));
            Assert.Equal("2", Label("UIRoot/FastPurchaseTips/SmallBG/Grid/CommonItem/Number"));

            ItemDetailTips detail = MainPanelMgr.Instance.ShowDialog("ItemDetailTips") as ItemDetailTips;
            detail.SetDetail(Vector3.zero, 302);
            Assert.EndsWith("精铁", Label("UIRoot/ItemDetailTips/小黄背景/上面背景/LabelName"));
            // The owned count comes from the bag, so the expected label is built from the same
            // lookup.
            Assert.Equal("当前拥有 " + BagMgr.Instance.GetItemCountByItemID(302) + " 件", Label("UIRoot/ItemDetailTips/小黄背景/上面背景/LabelNumber"));

            ItemDetailDynamicTips dynamic = MainPanelMgr.Instance.ShowDialog("ItemDetailDynamicTips", true) as ItemDetailDynamicTips;
            dynamic.SetDetail(301);
            Assert.EndsWith("体力丹", Label("UIRoot/ItemDetailDynamicTips/小黄背景/名字底/LabelName"));
            // The description starts with a colour tag in brackets.
            Assert.StartsWith("[B0CEFD]", Label("UIRoot/ItemDetailDynamicTips/小黄背景/LabelDesc"));

            // As the shop opens two boxes: a slot each, then the items got.
            ContinuousGetItemTips got = MainPanelMgr.Instance.ShowDialog("ContinuousGetItemTips") as ContinuousGetItemTips;
            // Two empty slots are made; the one added item fills the first, and the second is left
            // with no children.
            got.LocateItems(2);
            ContinuousGetItemTips.AddItemToTips(new MsgData_stLotteryItem { itemid = 1401, itemcount = 3 });
            Assert.EndsWith("红宝石", Label("UIRoot/ContinuousGetItemTips/SmallBG/Scroll/Grid/LocateItem/CommonItem/Name"));
            Assert.Equal("3", Label("UIRoot/ContinuousGetItemTips/SmallBG/Scroll/Grid/LocateItem/CommonItem/Number"));
            Assert.Equal(0, Children("UIRoot/ContinuousGetItemTips/SmallBG/Scroll/Grid/LocateItem[1]"));

            CommonPurchaseAndUseTips.FastPurchase(301);
            Assert.EndsWith("体力丹", Label("UIRoot/CommonPurchaseAndUseTips/SmallBG/Name"));
            Assert.Equal("1", Label("UIRoot/CommonPurchaseAndUseTips/SmallBG/BuyNumber"));
            // The buy count starts at 1, and each add raises it by one.
            Click("UIRoot/CommonPurchaseAndUseTips/SmallBG/AddBtn");
            Assert.Equal("2", Label("UIRoot/CommonPurchaseAndUseTips/SmallBG/BuyNumber"));

            // A card the role lacks, from its pieces (item 801): short of the ten its first star takes, it is only viewed, not recruited.
            DialogCardCollect.showPanel(801);
            // The recruit button is removed once the dialog has read the role's pieces; with 0 of
            // 10, only the view button is left.
            Until(() => Launcher.Commands.Find("UIRoot/DialogCardCollect/SmallBG/CallHero") == null);
            Assert.Equal("0/10", Label("UIRoot/DialogCardCollect/SmallBG/Slider/Label"));
            Assert.NotNull(Launcher.Commands.Find("UIRoot/DialogCardCollect/SmallBG/View"));
        }

        /// <summary>
        /// The top bar's buys for yuanbao, two of each a day at VIP 0, the n-th at BuyTili's n-th row: stamina (its dialog then
        /// asks the second buy's price), gold in its own dialog, huoli as stamina.
        /// </summary>
        [Fact]
        public void TheTopBarBuysStaminaGoldAndHuoli()
        {
            Enter("孙权");
            const string daoji = "UIRoot/TipsMoneyBuy/Parents/TipsMoneyBuyDaoji/", gold = "UIRoot/TipsMoneyBuy/Parents/TipsMoneyBuyLianjin/";
            // Starting values are kept so that each buy is checked as a difference.
            int tili = MainRole.Instance.tili, huoli = MainRole.Instance.huoli, money = MainRole.Instance.money, yuanbao = MainRole.Instance.yuanbao;
            Click("UIRoot/CommonTopBar/Top/TiLi/BtnAdd");
            // At VIP 0, two buys are left before the first one.
            Assert.Equal("剩余购买2次", Label(daoji + "Content"));
            Assert.EndsWith("体力丹", Label(daoji + "Name"));
            Click(daoji + "OkBtn");
            // The first stamina buy gives 60 more stamina and leaves one buy, and the price label
            // moves to 20 for the next buy.
            Until(() => Label(daoji + "Content") == "剩余购买1次" && MainRole.Instance.tili == tili + 60);
            Assert.Equal("20", Label(daoji + "Yuanbao"));
            Click(daoji + "CancelBtn");
            // Waits for the dialog to close before the next buy opens the same dialog.
            Until(() => !MainPanelMgr.Instance.GetDialog("TipsMoneyBuy").IsShown);

            Click("UIRoot/CommonTopBar/Top/" + money + "/BtnAdd");
            // The gold dialog offers 2000 gold per buy.
            Assert.Equal("2000", Label(gold + "Jinbi"));
            Click(gold + "OkBtn");
            Until(() => Label(gold + "BuyNumber") == "剩余购买1次" && MainRole.Instance.money == money + 2000);
            Click(gold + "CancelBtn");
            Until(() => !MainPanelMgr.Instance.GetDialog("TipsMoneyBuy").IsShown);

            Click("UIRoot/CommonTopBar/Top/HuoLi/BtnAdd");
            Click(daoji + "OkBtn");
            // Huoli is bought through the stamina dialog; the buy adds 60 huoli and costs 30
            // yuanbao.
            Until(() => MainRole.Instance.huoli == huoli + 60 && MainRole.Instance.yuanbao == yuanbao - 30);
        }
    }
}
