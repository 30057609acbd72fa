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
    public class Guild2Tests : IDisposable
    {
        private readonly server::GameServer.Server mServer = new server::GameServer.Server(0);
        private readonly string mData = Path.Combine(Path.GetTempPath(), "GameTests-" + Guid.NewGuid().ToString("N"));

        public Guild2Tests()
        {
            mServer.Start();
            // An earlier test's page and connection would carry over into this start.
            CoreEntry.SetGamePage(CoreEntry.GAME_PAGE.LOGIN);
            CoreEntry.netMgr = null;
            // The frames of an earlier start (FrameManager's: a fight's loading window, its result) are gone with its engine.
            if (FrameManager.Inited) FrameManager.FM.DestroyRoot();
            Launcher.Boot.Start(Path.Combine(Launcher.Boot.FindRepoRoot(), "Resources"), mData);
            Launcher.Program.RunFrames(Launcher.Program.StartFrames);
        }

        public void Dispose()
        {
            // GuildDataMgr keeps the guild and its boss (nothing of the game clears them): the next tests' roles have none.
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_GUILD_INFO, new EventParameter((MsgData)null));
            GuildDataMgr.Instance.mDataBossInfo = null;
            GuildDataMgr.Instance.mGuildBossAwardInfo = null;
            // The boss's fight left the game on its fight page.
            CoreEntry.SetGamePage(CoreEntry.GAME_PAGE.LOGIN);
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

        /// <summary>Logs in as a new account, enters the main city with a new role of that name and makes a guild.</summary>
        private void EnterWithGuild(string name, string guild)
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
            GameObject mainScreen = Launcher.Commands.Find("UIRoot/PanelMainUI");
            NetLogicLogin.Instance.host = "127.0.0.1";
            NetLogicLogin.Instance.port = mServer.Port;
            NetLogicLogin.Instance.username = name;
            NetLogicLogin.Instance.password = NetCommon.GetMd5Hash("secret");
            NetLogicLogin.Instance.connectLogin();
            Until(() => askedForRole);
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_CREATEACTOR, onCreate);
            NetLogicActor.Instance.sendCreateActor(1, name, 1);
            Until(() => MainRole.Instance.name == name && MainRole.Instance.mapid == 1);
            Until(() => Launcher.Commands.Find("UIRoot/PanelMainUI") != null && Launcher.Commands.Find("UIRoot/PanelMainUI") != mainScreen);
            Frames(5);
            const string create = "UIRoot/CreateGuildPanel/ScaleContainer";
            MainPanelMgr.Instance.ShowDialog("CreateGuildPanel");
            Frames(10);
            Click(create + "/CreateBtn");
            Assert.StartsWith("ok", Launcher.Commands.TypeText(create + "/Create/Name " + guild));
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

        [Fact]
        public void TheGuildStoreSellsAGemForTheOfferingsCoinsAndRefusesWhatTheyDoNotCover()
        {
            EnterWithGuild("孙坚", "江东");
            Click("UIRoot/GuildPanel/Places/spriteGuidGongFeng");
            Until(() => Shows("UIRoot/GuildGongFengPanel/Offer/0/JunGong", "军团军贡+10"));
            Click("UIRoot/GuildGongFengPanel/Offer/0/0");
            Until(() => MainRole.Instance.juntuanbi == 10);
            Click("UIRoot/GuildGongFengPanel/ReturnBtn");
            Until(() => Launcher.Commands.Find("UIRoot/GuildPanel/Places/spriteGuidStore") != null);

            Click("UIRoot/GuildPanel/Places/spriteGuidStore");
            const string cell = "UIRoot/CommonMallUI/Scroll/Grid/4";
            Until(() => Shows(cell + "/PriceBG/Price", "10"));
            Assert.Equal("10", Label("UIRoot/CommonMallUI/Money"));
            Assert.Null(Launcher.Commands.Find("UIRoot/CommonMallUI/Scroll/Grid/1"));
            int gems = BagMgr.Instance.GetItemCountByItemID(1401);
            Frames(2);
            Click(cell + "/BtnBuy");
            Click("UIRoot/CommonPurchaseTips/BG/BtnBuy");
            Until(() => BagMgr.Instance.GetItemCountByItemID(1401) == gems + 1 && Shows("UIRoot/CommonMallUI/Money", "0"));

            // The coins are spent: the store refuses the next one, and so does the server when asked past it.
            Click(cell + "/BtnBuy");
            Click("UIRoot/CommonPurchaseTips/BG/BtnBuy");
            Until(() => Shows("UIRoot/Tips/Content", "你的军团币不足"));
            MsgData_sSendBuyStoreItem answer = null;
            EventMgr.EventFunction onBuy = (ge, p) => answer = (MsgData_sSendBuyStoreItem)p.msgParameter;
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_STORE_BUYITEM, onBuy);
            NetLogicGame.Instance.sendReqBuyStoreItem(4, 1);
            Until(() => answer != null);
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_STORE_BUYITEM, onBuy);
            Assert.Equal(1, answer.result);
            Assert.Equal(gems + 1, BagMgr.Instance.GetItemCountByItemID(1401));
        }

        [Fact]
        public void TheGuildBossShowsItsOpenTimesWhileClosedAndWhileOpenTakesABuffOnceAndAChallenge()
        {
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
            Assert.Null(Launcher.Commands.Find(boss + "/Challenge"));
            // Closed, the server lets no challenge in: it answers the boss's state.
            int entered = 0;
            EventMgr.EventFunction onEnter = (ge, p) => entered++;
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_FUBEN_ON_ENTER_SCENE, onEnter);
            NetLogicGame.Instance.sendGetReqEnterBossFB(BossEnterType.BET_NORMAL_ENTERBOSS);
            Frames(20);
            Assert.Equal(0, entered);
            Assert.Equal(0, GuildDataMgr.Instance.mDataBossInfo.state);
            // No boss fell: the flip-card awards' page lets no card be flipped.
            Click(boss + "/OpenTime/AwardBtn");
            const string awards = "UIRoot/BossAwardRankPanel/ScaleContainer";
            Until(() => Shows(awards + "/Label", "你今日未参与击杀BOSS，不能获得击杀BOSS翻牌奖励"));
            Click(awards + "/Scroll/Grid/AwardFanPaiItem[19]");
            Assert.Equal("你今未参与击杀BOSS，不能获得翻牌奖励", Label("UIRoot/Tips/Content"));
            Click(awards + "/ReturnBtn");
            Until(() => Launcher.Commands.Find(awards) == null);

            mServer.ClosedActivities.Remove(19);
            Click("UIRoot/CommonTopBar/Top/BtnReturn");
            Until(() => GuildDataMgr.Instance.mDataBossInfo.state == 1);
            Click("UIRoot/GuildPanel/Places/spriteGuidBoss");
            Until(() => Shows(boss + "/Challenge/Blood/Label", "500000/500000"));
            Assert.Null(Launcher.Commands.Find(boss + "/OpenTime"));
            Assert.Equal("累积提升攻击:0%", Label(boss + "/Challenge/BuffAttr"));
            Click(boss + "/Challenge/InspireBtn");
            Until(() => Shows(boss + "/Challenge/BuffAttr", "累积提升攻击:5%"));
            Assert.Equal("已鼓舞", Label(boss + "/Challenge/InspireBtn/Label"));
            Until(() => MainRole.Instance.yuanbao == 30);
            Click(boss + "/Challenge/InspireBtn");
            Assert.Equal("你已经开启了军团鼓舞", Label("UIRoot/Tips/Content"));

            Click(boss + "/Challenge/ChallengeBtn");
            Until(() => entered == 1);
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_FUBEN_ON_ENTER_SCENE, onEnter);
            Assert.Equal(7001, MainRole.Instance.mapid);
            // The boss's scene comes up with the hero and the boss, whose blood is the server's.
            Until(() => CoreEntry.gGameMgr.GetBossActorBase() != null);
            Assert.Equal(500000, CoreEntry.gGameMgr.GetBossActorBase().curHp);
        }
    }
}
