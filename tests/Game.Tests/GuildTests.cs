/*
 * Drives the whole game client frame by frame against an in-process game server, reached through
 * the server extern alias, through its guild screens, guild store and boss, seven-day welfare and
 * login activity. Each test's constructor starts a server and boots the launcher into a fresh temp
 * folder, and Dispose tears both down, clearing guild state that GuildDataMgr would otherwise hand
 * to the next test, since the "Engine" collection runs these classes one after another over shared
 * singletons. Tests act only through Launcher.Commands paths to UI objects and through the
 * NetLogic singletons, and they wait with Until, which pumps frames until a condition holds or
 * twenty seconds pass. The login helpers point NetLogicLogin at the server, log in, and make the
 * role when the server asks for one.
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
    /// <summary>The guild's store and its boss page, opened from the guild screen, against the game server's stand-in.</summary>
    [Collection("Engine")]
    public class GuildStoreAndBossTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance of the class for every test, so each test gets its own
        /// server; mServer.Port is what the login connects to.
        /// </summary>
        private readonly server::GameServer.Server mServer = new server::GameServer.Server(0);
        /// <summary>
        /// A new GUID per instance gives each test its own data folder, and Dispose deletes it with
        /// all its contents.
        /// </summary>
        private readonly string mData = Path.Combine(Path.GetTempPath(), "GameTests-" + Guid.NewGuid().ToString("N"));

        public GuildStoreAndBossTests()
        {
            mServer.Start();
            // An earlier test's page and connection would carry over into this start.
            CoreEntry.SetGamePage(CoreEntry.GAME_PAGE.LOGIN);
            CoreEntry.netMgr = null;
            // The frames of an earlier start (FrameManager's: a fight's loading window, its result) are gone with its engine.
            if (FrameManager.Inited) FrameManager.FM.DestroyRoot();
            // Boot reads the game's data from the repo's Resources folder and writes into this
            // test's folder; StartFrames frames then run the launcher's start.
            Launcher.Boot.Start(Path.Combine(Launcher.Boot.FindRepoRoot(), "Resources"), mData);
            Launcher.Program.RunFrames(Launcher.Program.StartFrames);
        }

        public void Dispose()
        {
            // GuildDataMgr keeps the guild and its boss (nothing of the game clears them): the next tests' roles have none.
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_GUILD_INFO, new EventParameter((MsgData)null));
            // The boss info and its award info are cleared by hand as well, since the null
            // guild-info event above leaves them in place.
            GuildDataMgr.Instance.mDataBossInfo = null;
            GuildDataMgr.Instance.mGuildBossAwardInfo = null;
            // The boss's fight left the game on its fight page, on auto.
            CoreEntry.gGameMgr.AutoFight = CoreEntry.gGameMgr.RecordAutoFight = false;
            CoreEntry.SetGamePage(CoreEntry.GAME_PAGE.LOGIN);
            // disconnect relies on netMgr having been set by the test's login; EngineLoop.Quit and
            // the server's stop follow it.
            CoreEntry.netMgr.disconnect();
            EngineLoop.Quit();
            mServer.Stop();
            Directory.Delete(mData, true);
        }

        /// <summary>
        /// Runs one frame and sleeps 5 ms per pass until done holds or twenty wall-clock seconds
        /// pass; the final assert calls done once more, so a timeout fails the test and a condition
        /// met on the last pass still passes.
        /// </summary>
        private static void Until(Func<bool> done)
        {
            DateTime end = DateTime.Now.AddSeconds(20);
            // done is checked before the clock, so a condition that already holds runs no frame at
            // all.
            while (!done() && DateTime.Now < end)
            {
                Launcher.Program.RunFrames(1);
                Thread.Sleep(5);
            }
            Assert.True(done());
        }

        /// <summary>
        /// Runs exactly n frames with the same 5 ms sleeps, for waits that have no condition to
        /// watch; n of zero runs none.
        /// </summary>
        private static void Frames(int n)
        {
            for (int i = 0; i < n; i++)
            {
                Launcher.Program.RunFrames(1);
                Thread.Sleep(5);
            }
        }

        /// <summary>Logs in as a new account, enters the main city with a new role of that name and makes a guild.</summary>
        private void EnterWithGuild(string name, string guild)
        {
            GameObject loginPanel = Launcher.Commands.Find("UIRoot/LoginPanel");
            if (loginPanel != null)
            {
                // Unity destroys the object only at the end of the frame, so one frame is run
                // before the login is started.
                UnityEngine.Object.Destroy(loginPanel);
                Frames(1);
            }
            bool askedForRole = false;
            // The server raises GE_CREATEACTOR when the new account has no role yet; the flag
            // records that request.
            EventMgr.EventFunction onCreate = (ge, p) => askedForRole = true;
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_CREATEACTOR, onCreate);
            // The name is emptied so the wait on MainRole's name below can pass only once the
            // server's new role has arrived.
            MainRole.Instance.name = string.Empty;
            // The main screen from before the login is kept so the later wait can tell the city's
            // newly built PanelMainUI from this one.
            GameObject mainScreen = Launcher.Commands.Find("UIRoot/PanelMainUI");
            NetLogicLogin.Instance.host = "127.0.0.1";
            NetLogicLogin.Instance.port = mServer.Port;
            NetLogicLogin.Instance.username = name;
            // Every account is sent the MD5 hash of the same word as its password.
            NetLogicLogin.Instance.password = NetCommon.GetMd5Hash("secret");
            NetLogicLogin.Instance.connectLogin();
            Until(() => askedForRole);
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_CREATEACTOR, onCreate);
            // The role takes the account's name, which is how the waits below recognise it.
            NetLogicActor.Instance.sendCreateActor(1, name, 1);
            Until(() => MainRole.Instance.name == name && MainRole.Instance.mapid == 1);
            // Find is called twice because the panel can be missing on one frame; the second half
            // of the check rejects the old main screen.
            Until(() => Launcher.Commands.Find("UIRoot/PanelMainUI") != null && Launcher.Commands.Find("UIRoot/PanelMainUI") != mainScreen);
            Frames(5);
            const string create = "UIRoot/CreateGuildPanel/ScaleContainer";
            MainPanelMgr.Instance.ShowDialog("CreateGuildPanel");
            // Ten frames let the dialog build its buttons before the click looks them up.
            Frames(10);
            Click(create + "/CreateBtn");
            // TypeText takes the object's path and the text joined by one space in a single
            // argument and answers with text starting "ok" on success.
            Assert.StartsWith("ok", Launcher.Commands.TypeText(create + "/Create/Name " + guild));
            Click(create + "/Create/OKBtn");
            // The guild panel showing the new name confirms that the server made the guild and the
            // client opened its page.
            Until(() => Shows("UIRoot/GuildPanel/Info/Name", guild));
        }


        private static bool Shows(string path, string text)
        {
            GameObject go = Launcher.Commands.Find(path);
            // False while the object is missing, so Until can wait on a label not built yet; an
            // object without a UILabel would throw here.
            return go != null && go.GetComponent<UILabel>().text == text;
        }

        private static void Click(string path)
        {
            // Any answer that does not start with "ok", such as a path that finds no object, fails
            // the test at this click.
            Assert.StartsWith("ok", Launcher.Commands.Click(path));
        }

        [Fact]
        public void TheGuildStoreSellsAGemForTheOfferingsCoinsAndRefusesWhatTheyDoNotCover()
        {
            EnterWithGuild("孙坚", "江东");
            // The day's first offering earns the 10 guild coins (juntuanbi) that the gem in the
            // store costs.
            Click("UIRoot/GuildPanel/Places/spriteGuidGongFeng");
            Until(() => Shows("UIRoot/GuildGongFengPanel/Offer/0/JunGong", "军团军贡+10"));
            Click("UIRoot/GuildGongFengPanel/Offer/0/0");
            // The coins reaching 10 shows the server credited the offering before the store is
            // opened.
            Until(() => MainRole.Instance.juntuanbi == 10);
            Click("UIRoot/GuildGongFengPanel/ReturnBtn");
            Until(() => Launcher.Commands.Find("UIRoot/GuildPanel/Places/spriteGuidStore") != null);

            Click("UIRoot/GuildPanel/Places/spriteGuidStore");
            const string cell = "UIRoot/CommonMallUI/Scroll/Grid/4";
            Until(() => Shows(cell + "/PriceBG/Price", "10"));
            Assert.Equal("10", Label("UIRoot/CommonMallUI/Money"));
            // The store shows no cell named 1, only cells such as 4.
            Assert.Null(Launcher.Commands.Find("UIRoot/CommonMallUI/Scroll/Grid/1"));
            // The gem count is read before buying, so the checks below compare with whatever the
            // bag already held.
            int gems = BagMgr.Instance.GetItemCountByItemID(1401);
            Frames(2);
            Click(cell + "/BtnBuy");
            // The cell's buy button opens a purchase confirmation, whose own BtnBuy sends the
            // purchase.
            Click("UIRoot/CommonPurchaseTips/BG/BtnBuy");
            // Both must hold: the bag grew by exactly one gem and the money label fell from 10 to
            // 0.
            Until(() => BagMgr.Instance.GetItemCountByItemID(1401) == gems + 1 && Shows("UIRoot/CommonMallUI/Money", "0"));

            // The coins are spent: the store refuses the next one, and so does the server when asked past it.
            Click(cell + "/BtnBuy");
            Click("UIRoot/CommonPurchaseTips/BG/BtnBuy");
            Until(() => Shows("UIRoot/Tips/Content", "你的军团币不足"));
            MsgData_sSendBuyStoreItem answer = null;
            EventMgr.EventFunction onBuy = (ge, p) => answer = (MsgData_sSendBuyStoreItem)p.msgParameter;
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_STORE_BUYITEM, onBuy);
            // The request goes straight through NetLogicGame, past the store's own check, so the
            // server is what answers.
            NetLogicGame.Instance.sendReqBuyStoreItem(4, 1);
            Until(() => answer != null);
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_STORE_BUYITEM, onBuy);
            // Result 1 together with the unchanged gem count shows the refused purchase gave
            // nothing.
            Assert.Equal(1, answer.result);
            Assert.Equal(gems + 1, BagMgr.Instance.GetItemCountByItemID(1401));
        }

        [Fact]
        public void TheGuildBossShowsItsOpenTimesWhileClosedAndWhileOpenTakesABuffOnceAndAChallenge()
        {
            // Activity 19 is held closed before the login, so the boss state the guild screen asks
            // for comes back as 0.
            mServer.ClosedActivities.Add(19);
            EnterWithGuild("孙策", "吴郡");
            // The boss's state that the guild screen asked for, which the boss's page shows (an open one an earlier test's role
            // left would show its challenge, which the closed state does not take back).
            Until(() => GuildDataMgr.Instance.mDataBossInfo != null && GuildDataMgr.Instance.mDataBossInfo.state == 0);
            Click("UIRoot/GuildPanel/Places/spriteGuidBoss");
            const string boss = "UIRoot/GuildBossPanel";
            const string item = boss + "/OpenTime/Scroll/Grid/BossOpenTimeInfoItem";
            Until(() => Shows(item + "/OpenLevel", "已开启"));
            Assert.Equal("[0c860c]20:00-20:30[-][4d6574]  开启[-]", Label(item + "/OpenTime"));
            Assert.Equal("张角", Label(item + "/Name"));
            // While closed the page shows only the open-time list; the challenge part is not
            // built.
            Assert.Null(Launcher.Commands.Find(boss + "/Challenge"));
            // Closed, the server lets no challenge in: it answers the boss's state.
            int entered = 0;
            // The counter stays registered through the open part too, so the later wait can see
            // the one scene entry.
            EventMgr.EventFunction onEnter = (ge, p) => entered++;
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_FUBEN_ON_ENTER_SCENE, onEnter);
            NetLogicGame.Instance.sendGetReqEnterBossFB(BossEnterType.BET_NORMAL_ENTERBOSS);
            // A fixed 20 frames are run because nothing is meant to happen, so there is no event
            // to wait for.
            Frames(20);
            Assert.Equal(0, entered);
            Assert.Equal(0, GuildDataMgr.Instance.mDataBossInfo.state);
            // No boss fell: the flip-card awards' page lets no card be flipped.
            Click(boss + "/OpenTime/AwardBtn");
            const string awards = "UIRoot/BossAwardRankPanel/ScaleContainer";
            Until(() => Shows(awards + "/Label", "你今日未参与击杀BOSS，不能获得击杀BOSS翻牌奖励"));
            // The bracketed index picks among items that share a name, counting from the unindexed
            // first one.
            Click(awards + "/Scroll/Grid/AwardFanPaiItem[19]");
            // The tip is read right after the click, with no frames run in between.
            Assert.Equal("你今未参与击杀BOSS，不能获得翻牌奖励", Label("UIRoot/Tips/Content"));
            Click(awards + "/ReturnBtn");
            Until(() => Launcher.Commands.Find(awards) == null);

            // Reopening the activity and leaving the boss page makes the guild screen ask for the
            // boss state again, which now comes back 1.
            mServer.ClosedActivities.Remove(19);
            Click("UIRoot/CommonTopBar/Top/BtnReturn");
            Until(() => GuildDataMgr.Instance.mDataBossInfo.state == 1);
            Click("UIRoot/GuildPanel/Places/spriteGuidBoss");
            // The full blood reads 500000 of 500000, the value the boss's scene later shows as its
            // hp.
            Until(() => Shows(boss + "/Challenge/Blood/Label", "500000/500000"));
            Assert.Null(Launcher.Commands.Find(boss + "/OpenTime"));
            Assert.Equal("累积提升攻击:0%", Label(boss + "/Challenge/BuffAttr"));
            Click(boss + "/Challenge/InspireBtn");
            // One inspire raises the attack bonus from 0% to 5% and relabels the button.
            Until(() => Shows(boss + "/Challenge/BuffAttr", "累积提升攻击:5%"));
            Assert.Equal("已鼓舞", Label(boss + "/Challenge/InspireBtn/Label"));
            // The inspire is paid in yuanbao, and the wait ends once the server's deduction
            // reaches the client.
            Until(() => MainRole.Instance.yuanbao == 30);
            // The second inspire is refused on the client with its tip, and the bonus stays at 5%.
            Click(boss + "/Challenge/InspireBtn");
            Assert.Equal("你已经开启了军团鼓舞", Label("UIRoot/Tips/Content"));

            Click(boss + "/Challenge/ChallengeBtn");
            Until(() => entered == 1);
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_FUBEN_ON_ENTER_SCENE, onEnter);
            // The single scene entry puts the role on map 7001, the boss's scene.
            Assert.Equal(7001, MainRole.Instance.mapid);
            // The boss's scene comes up with the hero and the boss, whose blood is the server's.
            Until(() => CoreEntry.gGameMgr.GetBossActorBase() != null);
            // The boss's hp still equals the server's full 500000 when the scene comes up.
            Assert.Equal(500000, CoreEntry.gGameMgr.GetBossActorBase().curHp);
            // On auto the boss fells the team: the challenge ends in its result, the hurt that the server counted.
            Click("UI/UIRoot/PanelFightUI/PanelFightUI/Container AutoBtn/AutoBtn");
            GameObject result = null;
            // QueryFrameWithName fills result only when the frame exists, so activeInHierarchy is
            // read only after a successful query.
            Until(() => FrameManager.FM.QueryFrameWithName("Guild/GuildBosslResult", out result) && result.activeInHierarchy);
            Assert.NotEqual(0u, mServer.Role("孙策").bossHurt);
            // The result frame's ShangHai label shows exactly the hurt the server counted for this
            // role.
            Assert.Equal(mServer.Role("孙策").bossHurt.ToString(), result.transform.Find("ShangHai").GetComponent<UILabel>().text);
        }
    }

    /// <summary>
    /// The guild's inner pages, the seven days' welfare's other tabs and the activities' pages, started as the
    /// Launcher starts the game, against the game server's stand-in.
    /// </summary>
    [Collection("Engine")]
    public class GuildPagesAndWelfareTests : IDisposable
    {
        private readonly server::GameServer.Server mServer = new server::GameServer.Server(0);
        private readonly string mData = Path.Combine(Path.GetTempPath(), "GameTests-" + Guid.NewGuid().ToString("N"));

        /// <summary>
        /// Unlike GuildStoreAndBossTests, no page, connection or frame reset comes before the boot
        /// here.
        /// </summary>
        public GuildPagesAndWelfareTests()
        {
            mServer.Start();
            Launcher.Boot.Start(Path.Combine(Launcher.Boot.FindRepoRoot(), "Resources"), mData);
            Launcher.Program.RunFrames(Launcher.Program.StartFrames);
        }

        /// <summary>
        /// This Dispose sets no page and leaves the boss data alone, since these tests never open
        /// the boss.
        /// </summary>
        public void Dispose()
        {
            // The guild the roles here joined stays in GuildDataMgr (nothing of the game clears it): the next tests' roles have none.
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_GUILD_INFO, new EventParameter((MsgData)null));
            CoreEntry.netMgr.disconnect();
            EngineLoop.Quit();
            mServer.Stop();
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

        /// <summary>Logs in as the account and enters the main city with its role, made under that name the first time.</summary>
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
            // Emptied so a role still loaded from an earlier Enter, even one with the same name,
            // cannot end the waits below before the server answers.
            MainRole.Instance.name = string.Empty;
            GameObject mainScreen = Launcher.Commands.Find("UIRoot/PanelMainUI");
            NetLogicLogin.Instance.host = "127.0.0.1";
            NetLogicLogin.Instance.port = mServer.Port;
            NetLogicLogin.Instance.username = name;
            NetLogicLogin.Instance.password = NetCommon.GetMd5Hash("secret");
            NetLogicLogin.Instance.connectLogin();
            // An account made earlier in the same test already has its role, so the wait also ends
            // when that role arrives without a create request.
            Until(() => askedForRole || MainRole.Instance.name == name);
            // A role already under this name means no second create is sent, so calling Enter
            // again for an account switches back to its role.
            if (MainRole.Instance.name != name)
            {
                NetLogicActor.Instance.sendCreateActor(1, name, 1);
            }
            Until(() => MainRole.Instance.name == name && MainRole.Instance.mapid == 1);
            // The listener is removed only after the role arrived, so it sees a create request
            // that comes late.
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_CREATEACTOR, onCreate);
            Until(() => Launcher.Commands.Find("UIRoot/PanelMainUI") != null && Launcher.Commands.Find("UIRoot/PanelMainUI") != mainScreen);
            Frames(5);
        }


        /// <summary>Makes a guild of that name from the create-guild panel and waits for its page.</summary>
        private void CreateGuild(string guild)
        {
            const string create = "UIRoot/CreateGuildPanel/ScaleContainer";
            MainPanelMgr.Instance.ShowDialog("CreateGuildPanel");
            // Ten frames let the dialog build before its create button is looked up.
            Frames(10);
            Click(create + "/CreateBtn");
            Type(create + "/Create/Name", guild);
            Click(create + "/Create/OKBtn");
            Until(() => Shows("UIRoot/GuildPanel/Info/Name", guild));
        }


        private static bool Shows(string path, string text)
        {
            GameObject go = Launcher.Commands.Find(path);
            return go != null && go.GetComponent<UILabel>().text == text;
        }

        private static void Click(string path)
        {
            Assert.StartsWith("ok", Launcher.Commands.Click(path));
        }

        private static void Type(string path, string text)
        {
            // The path and the text go to TypeText as one argument, joined by a space.
            Assert.StartsWith("ok", Launcher.Commands.TypeText(path + " " + text));
        }

        [Fact]
        public void AnApplicantIsTakenInNamedViceLeaderAndMakesTheDaysOfferingButMayNotPutOutTheLeader()
        {
            Enter("袁绍");
            // The leader's actor id is kept for the later attempt to put the leader out.
            int leader = MainRole.Instance.actorid;
            CreateGuild("河北");
            // The guild was made open to all; the leader's settings page makes applications wait for an officer's answer.
            Click("UIRoot/GuildPanel/Buttons/SettingBtn");
            Until(() => Shows("UIRoot/GuildMgrSetPanel/ScaleContainer/Name", "河北"));
            Frames(5);
            // A new guild starts with level 1 and the check box off, which is the open-to-all
            // setting.
            Assert.Equal("1", Launcher.Commands.Find("UIRoot/GuildMgrSetPanel/ScaleContainer/Level").GetComponent<UIInput>().value);
            Assert.False(Launcher.Commands.Find("UIRoot/GuildMgrSetPanel/ScaleContainer/Check").GetComponent<UIToggle>().value);
            // Ticking the box and saving sets needcheck to 1 on the server, which the client then
            // holds in GuildInfo.
            Click("UIRoot/GuildMgrSetPanel/ScaleContainer/Check");
            Click("UIRoot/GuildMgrSetPanel/ScaleContainer/SaveBtn");
            Until(() => Shows("UIRoot/Tips/Content", "设置成功"));
            Assert.Equal(1, GuildDataMgr.Instance.GuildInfo.needcheck);

            // A second account logs in on the same client, making its own role, and applies to the
            // guild.
            Enter("颜良");
            MainPanelMgr.Instance.ShowDialog("CreateGuildPanel");
            const string row = "UIRoot/CreateGuildPanel/ScaleContainer/List/Grid/CreateGuildItem0";
            Until(() => Shows(row + "/Name", "河北"));
            // Clicking the row's inner object of the same name sends the application; row 0 shows
            // the leader's guild, so GuildList.items[0] is that guild.
            Click(row + "/CreateGuildItem0");
            Until(() => GuildDataMgr.Instance.InAppliyList(GuildDataMgr.Instance.GuildList.items[0].guildid));
            int applicant = MainRole.Instance.actorid;

            // The leader finds the application on its page and takes the applicant in.
            Enter("袁绍");
            MainPanelMgr.Instance.ShowPanel("GuildPanel");
            // mypos 2 is the leader's position here; after the promotion below, the new member's
            // is 1.
            Until(() => GuildDataMgr.Instance.GuildInfo != null && GuildDataMgr.Instance.GuildInfo.mypos == 2);
            Click("UIRoot/GuildPanel/Buttons/ApplyBtn");
            const string applies = "UIRoot/GuildMgrZhaomuPanel/ScaleContainer";
            Until(() => Shows(applies + "/List/Grid/GuildApplyItem0/Name", "颜良"));
            Assert.Equal("1", Label(applies + "/Number"));
            Click(applies + "/List/Grid/GuildApplyItem0/GuildApplyItem0");
            // Accepting empties the application count and raises the member count to 2 of 20.
            Until(() => Label(applies + "/Number") == "0");
            Until(() => Label("UIRoot/GuildPanel/Info/Number") == "成员:2/20");

            // The members' page: this role first, then the new member, whom the leader names vice leader.
            Click("UIRoot/GuildPanel/Buttons/MemberBtn");
            const string members = "UIRoot/GuildMemberInfoPanel/ScaleContainer";
            Until(() => Shows(members + "/List/Grid/GuildInfoItem1/Name", "颜良  [00deff]成员"));
            Assert.Equal("袁绍  [00deff]团长", Label(members + "/List/Grid/GuildInfoItem0/Name"));
            // The member's icon opens the operation menu, whose item 5 promotes to vice leader.
            Click(members + "/List/Grid/GuildInfoItem1/Icon");
            Assert.Equal("提升副团长", Label(members + "/Operate/Menu/5/label"));
            Click(members + "/Operate/Menu/5");
            Until(() => Shows(members + "/List/Grid/GuildInfoItem1/Name", "颜良  [00deff]副团长"));

            // The vice leader makes the day's offering once, and may not put the leader out.
            Enter("颜良");
            // A nonzero guild id shows the membership reached the new member's role.
            Assert.NotEqual(0, MainRole.Instance.guildid);
            MainPanelMgr.Instance.ShowPanel("GuildPanel");
            Until(() => GuildDataMgr.Instance.GuildInfo != null && GuildDataMgr.Instance.GuildInfo.mypos == 1);
            Click("UIRoot/GuildPanel/Places/spriteGuidGongFeng");
            const string offer = "UIRoot/GuildGongFengPanel/Offer/0";
            Until(() => Shows(offer + "/JunGong", "军团军贡+10"));
            // The offering costs 500 money and the wait below ends at 500, so the role began with
            // 1000.
            Assert.Equal("500", Label(offer + "/Cost"));
            Click(offer + "/0");
            Until(() => Shows(offer + "/0/Label", "已供奉"));
            // One offering gives 10 each of guild contribution, personal contribution and guild
            // coins.
            Assert.Equal("获得军团贡献:10 个人贡献:10 军团币:10", Label("UIRoot/Tips/Content"));
            Assert.Equal("颜良 提供了10军团贡献", Label("UIRoot/GuildGongFengPanel/Record/Label"));
            Until(() => MainRole.Instance.money == 500 && MainRole.Instance.juntuanbi == 10);

            // The contribution learns the first level of a guild skill; the next one costs more than is left.
            var upgrades = new System.Collections.Generic.List<MsgData_cRetGuildSkillUpgrade>();
            EventMgr.EventFunction onUpgrade = (ge, p) => upgrades.Add((MsgData_cRetGuildSkillUpgrade)p.msgParameter);
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_GUILD_SKILL_UPGRADE, onUpgrade);
            Click("UIRoot/GuildGongFengPanel/ReturnBtn");
            Until(() => Launcher.Commands.Find("UIRoot/GuildPanel/Places/spriteGuidSkill") != null);
            Click("UIRoot/GuildPanel/Places/spriteGuidSkill");
            const string skills = "UIRoot/GuildSkillPanel";
            // The skill page's money is the 10 guild coins the offering gave.
            Until(() => Shows(skills + "/Money", "10"));
            Assert.Equal("Lv. 0/2", Label(skills + "/Grid/1/Level"));
            Assert.Equal("军团2级开启", Label(skills + "/Grid/2/Level"));
            Click(skills + "/Grid/1");
            Assert.Equal("10", Label(skills + "/Attr/Cost"));
            Click(skills + "/Attr/UpgradeBtn");
            // The first level costs the 10 coins shown and leaves 0, and the skill's description
            // becomes HP +100.
            Until(() => Shows(skills + "/Grid/1/Level", "Lv. 1/2"));
            Assert.Equal("0", Label(skills + "/Money"));
            Assert.Equal("[7EF02C]生命[7EF02C]+100", Label(skills + "/Grid/1/Desc"));
            Click(skills + "/Attr/UpgradeBtn");
            Until(() => upgrades.Count == 2);
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_GUILD_SKILL_UPGRADE, onUpgrade);
            // With nothing left, the second upgrade is answered with result 2 and the level stays
            // at 1 of 2.
            Assert.Equal(2, upgrades[1].result);
            Assert.Equal("Lv. 1/2", Label(skills + "/Grid/1/Level"));

            NetLogicGame.Instance.sendGuildDeleteMember(leader);
            // The server answers the vice leader's attempt with the tip about the daily limit on
            // putting members out.
            Until(() => Shows("UIRoot/Tips/Content", "每个军团每天只有三次踢出成员机会"));
            // The member list is asked for afresh so the count reflects the server after the
            // attempt; the leader is still a member and the applicant still vice leader.
            NetLogicGame.Instance.sendGetGuildMember();
            Frames(10);
            Assert.Equal(2, GuildDataMgr.Instance.MemberInfo.memberinfo.Count);
            Assert.Equal(applicant, GuildDataMgr.Instance.MemberInfo.memberinfo.Find(m => m.pos == 1).actorid);
        }

        /// <summary>The leader's settings page, its level emptied, refuses the save with its tip.</summary>
        [Fact]
        public void TheGuildSettingsRefuseAnEmptiedLevelWithTheirTip()
        {
            Enter("刘表");
            const string set = "UIRoot/GuildMgrSetPanel/ScaleContainer";
            CreateGuild("荆州");
            Click("UIRoot/GuildPanel/Buttons/SettingBtn");
            Until(() => Shows(set + "/Name", "荆州"));
            Frames(5);
            // The value is set on UIInput directly, so no typing takes place before the save.
            Launcher.Commands.Find(set + "/Level").GetComponent<UIInput>().value = string.Empty;
            Click(set + "/SaveBtn");
            // The tip is read right after the click, with no frames run in between.
            Assert.Equal("战力或等级需设置大于0", Label("UIRoot/Tips/Content"));
        }

        [Fact]
        public void TheWelfaresAchievementTabTakesADoneAwardOnceAndTheDaysBargainIsBought()
        {
            Enter("审配");
            var awards = new System.Collections.Generic.List<MsgData_sGetAchieveAward>();
            EventMgr.EventFunction onAward = (ge, p) => awards.Add((MsgData_sGetAchieveAward)p.msgParameter);
            // Answers are collected in order: the click's first, then the two direct requests
            // below.
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_ACHIEVE_GETAWARD, onAward);
            Click("UIRoot/PanelMainUI/Items/UpRightRoot/UpRightRoot_icon_qitianfuli");
            const string panel = "UIRoot/SevenDaysAwardPanel";
            // The panel opens on the day's welfare, whose button reads "领取" (take).
            Until(() => Shows(panel + "/TodayWelfare/DayBtn/Label", "领取"));

            // The day's second group: reaching level 1 is done, level 10 not yet.
            Click(panel + "/Kinds/2");
            const string rows = panel + "/EquipStrong/Scroll/Grid/";
            // The second group's first row, level 1 of 1, can be taken; the second, level 1 of 10,
            // offers "前往" (go) instead.
            Until(() => Shows(rows + "AwardFubenItem0/ActionBtn/Label", "领取"));
            // Switching the tab removes the day's welfare part.
            Assert.Null(Launcher.Commands.Find(panel + "/TodayWelfare"));
            Assert.Equal("[aeccff]主公等级达到1级([00cd12]1/1[-])", Label(rows + "AwardFubenItem0/Name"));
            Assert.Equal("[aeccff]主公等级达到10级([00cd12]1/10[-])", Label(rows + "AwardFubenItem1/Name"));
            Assert.Equal("前往", Label(rows + "AwardFubenItem1/ActionBtn/Label"));
            Frames(2);
            Click(rows + "AwardFubenItem0/ActionBtn");
            Until(() => awards.Count == 1);
            // Result 0 is the taken award; its row then shows Got in place of its button, and
            // yuanbao reaches 60.
            Assert.Equal(0, awards[0].result);
            Until(() => Launcher.Commands.Find(rows + "AwardFubenItem0/Got") != null);
            Assert.Null(Launcher.Commands.Find(rows + "AwardFubenItem0/ActionBtn"));
            Until(() => MainRole.Instance.yuanbao == 60);

            // The server refuses the award of an achievement not done, and one taken.
            NetLogicGame.Instance.sendGetAchieveAward(202, 1);
            NetLogicGame.Instance.sendGetAchieveAward(201, 1);
            // Three answers in all: the click's and the two direct requests', each refused with
            // result 1.
            Until(() => awards.Count == 3);
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_ACHIEVE_GETAWARD, onAward);
            Assert.Equal(1, awards[1].result);
            Assert.Equal(1, awards[2].result);
            // Achievement 202 stays marked as not taken in AchieveMgr after the refusal.
            Assert.False(AchieveMgr.Instance.GetAward(202));

            // The first group's stage is not passed yet.
            Click(panel + "/Kinds/1");
            Until(() => Shows(panel + "/MainFuben/Scroll/Grid/AwardFubenItem0/ActionBtn/Label", "前往"));

            // The day's bargain: two gems for 50 yuanbao instead of 100, bought once.
            Click(panel + "/Kinds/3");
            // The bargain's new price is 50 against an old one of 100, for two gems, open to VIP0.
            Until(() => Shows(panel + "/Richarge/NewPrice", "50"));
            Assert.Equal("100", Label(panel + "/Richarge/OldPrice"));
            Assert.Equal("VIP0可购", Label(panel + "/Richarge/Status"));
            Assert.Equal("2", Label(panel + "/Richarge/Grid/metrailItem/Number"));
            Click(panel + "/Richarge/BuyBtn");
            Until(() => Launcher.Commands.Find(panel + "/Richarge/Bought") != null);
            Assert.Null(Launcher.Commands.Find(panel + "/Richarge/BuyBtn"));
            Assert.Equal("已购买", Label(panel + "/Richarge/Status"));
            // The purchase takes yuanbao from 60 to 10, the 50 of the new price.
            Until(() => MainRole.Instance.yuanbao == 10);
            // Purchase 0 is marked bought, matching the Bought marker in place of the buy button.
            Assert.True(SevenDaysAwardMgr.Instance.GetBuy(0));
        }

        [Fact]
        public void TheLoginActivitysPageShowsItsGiftsFromTheServerAndTakesTheReachedOneOnce()
        {
            Enter("田丰");
            Click("UIRoot/PanelMainUI/Items/UpRightRoot/UpRightRoot_icon_huodong");
            const string panel = "UIRoot/OperationalActivityPanel";
            // The activity page builds its left tabs first; five more frames pass before the login
            // tab is clicked.
            Until(() => Launcher.Commands.Find(panel + "/Left/Scroll/Grid/m_LoginAwardPanel") != null);
            Frames(5);
            Click(panel + "/Left/Scroll/Grid/m_LoginAwardPanel");
            const string rows = panel + "/LoginAwardPanel/Scroll/Grid/";
            Until(() => Shows(rows + "LoginAwardItem[1]/Day", "累计登录2天"));
            // The unindexed item shows day 1 and the item with index [1] shows day 2, so the index
            // counts from the first item of that name.
            Assert.Equal("累计登录1天", Label(rows + "LoginAwardItem/Day"));
            // One day logged in: the second day's gift is not reached.
            Assert.NotNull(Launcher.Commands.Find(rows + "LoginAwardItem[1]/NoFinish"));
            Assert.Null(Launcher.Commands.Find(rows + "LoginAwardItem[1]/TakeBtn"));

            Frames(2);
            // Two frames run before the click, then the first day's gift is taken.
            Click(rows + "LoginAwardItem/TakeBtn");
            Until(() => Launcher.Commands.Find(rows + "LoginAwardItem/GetAward") != null);
            Assert.Null(Launcher.Commands.Find(rows + "LoginAwardItem/TakeBtn"));
            Assert.Equal("获得物品", Label("UIRoot/GetItemTips/SmallBG/Text"));
            // After the take, the manager marks day 1 as taken, the row shows GetAward in place of
            // TakeBtn and the get-item tip opens.
            Assert.True(OperationalActivityMgr.Instance.GetTongYongLoginGetAward(1));

            // The server gives neither a gift not reached nor one taken.
            int answers = 0;
            // Each request gets one state answer, so the wait for two ends after both.
            EventMgr.EventFunction onState = (ge, p) => answers++;
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_RETTONGYONGLOGIN, onState);
            NetLogicGame.Instance.SendReqGetTongYongLoginReward(2);
            NetLogicGame.Instance.SendReqGetTongYongLoginReward(1);
            Until(() => answers == 2);
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_RETTONGYONGLOGIN, onState);
            Assert.False(OperationalActivityMgr.Instance.GetTongYongLoginGetAward(2));
            // Day 2 stays not taken, and its row keeps the NoFinish marker after the state
            // answers.
            Until(() => Launcher.Commands.Find(rows + "LoginAwardItem[1]/NoFinish") != null);
        }
    }
}
