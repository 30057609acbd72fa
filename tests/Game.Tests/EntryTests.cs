using System;
using System.IO;
using RENNOTIA;
using UnityEngine;
using Xunit;
using TestGame = Game.Tests.ModesTests.Game;
using static Game.Tests.MainScreenSession;

namespace Game.Tests
{
    /// <summary>The start's faults: the main screen's entry at a new role's login and at a relogin in the same process; the beasts' return.</summary>
    [Collection("Engine")]
    public class CityEntryTests
    {
        /// <summary>
        /// A new role's login loads the main city three times, the main screen opening on each; the screens released by
        /// the next load stop their waits (the main screen's entry asked for the top bar after its registration went).
        /// Back to the login screen in the same process: a stage's fight left (its fail result's OK) with the connection
        /// lost ends its exit's wait in the reconnect window (a fight's scene keeps the dialogs' registrations), whose
        /// 返回登陆 opens the login screen; the role's login again, and a new start's, open the main screen with its top
        /// bar, and none logs an exception.
        /// </summary>
        [Fact]
        public void TheMainScreenOpensItsTopBarAtALoginAndARelogin()
        {
            TextWriter old = Console.Error;
            StringWriter log = new StringWriter();
            Console.SetError(log);
            try
            {
                using (MainScreenSession session = new MainScreenSession())
                {
                    Assert.Equal(MainRole.Instance.name + " Lv.1", Label("UIRoot/CommonTopBar/Top/RoleName"));
                    Click("UIRoot/PanelMainUI/Items/RightRoot/RightRoot_icon_chuangguan");
                    Click("UIRoot/PanelChooseStage/Scroll/Grid/chapter(Clone)/Stages/stage001001");
                    // GameStart stays set after an earlier fight in this process: cleared, it tells when this one is up.
                    CoreEntry.GameStart = false;
                    Click("UIRoot/PanelChooseStage/DialogStageDetail/BtnFight");
                    Until(() => CoreEntry.GameStart && CoreEntry.InFightScene);
                    ActorBase hero = CoreEntry.gTeamMgr.MainPlayer.GetComponent<ActorBase>();
                    BehitParam hit = new BehitParam();
                    hit.damgageInfo = new DamageParam();
                    hit.damgageInfo.attackActorBase = hero;
                    hero.OnDamage(hero.curHp, 0, false, hit);
                    Until(() => Launcher.Commands.Find("UI/UIRoot/StageResult/PanelResultFail/BtnOk") != null);
                    Frames(30);
                    CoreEntry.netMgr.disconnect();
                    Click("UI/UIRoot/StageResult/PanelResultFail/BtnOk");
                    Until(() => Launcher.Commands.Find("UIRoot/TipsDialog/Background/CancelBtn") != null);
                    Click("UIRoot/TipsDialog/Background/CancelBtn");
                    Until(() => Launcher.Commands.Find("UIRoot/LoginPanel/SelectArea/Backgroundarea/enterSeRoleBtn") != null);
                    Click("UIRoot/LoginPanel/SelectArea/Backgroundarea/enterSeRoleBtn");
                    Until(() => Launcher.Commands.Find("UIRoot/PanelMainUI/Center/Role1") != null);
                    Frames(30);
                    Assert.Equal(MainRole.Instance.name + " Lv.1", Label("UIRoot/CommonTopBar/Top/RoleName"));
                    string resources = Application.dataPath, data = Path.GetDirectoryName(Application.persistentDataPath);
                    CoreEntry.SetGamePage(CoreEntry.GAME_PAGE.LOGIN);
                    EngineLoop.Quit();
                    CoreEntry.netMgr = null;
                    if (FrameManager.Inited) FrameManager.FM.DestroyRoot();
                    Launcher.Boot.Start(resources, data);
                    Launcher.Program.RunFrames(Launcher.Program.StartFrames);
                    Click("UIRoot/LoginPanel/SelectArea/Backgroundarea/enterSeRoleBtn");
                    Until(() => Launcher.Commands.Find("UIRoot/PanelMainUI/Center/Role1") != null);
                    Frames(30);
                    Assert.Equal(MainRole.Instance.name + " Lv.1", Label("UIRoot/CommonTopBar/Top/RoleName"));
                }
            }
            finally
            {
                Console.SetError(old);
            }
            string text = log.ToString();
            int at = text.IndexOf("Exception:");
            Assert.True(at < 0, at < 0 ? "" : text.Substring(at, Math.Min(800, text.Length - at)));
            Assert.DoesNotContain("panel not registered", text);
        }

        /// <summary>
        /// The beasts' won fight's return sends two exits (the beasts' mode's end and the game's quit): the server enters the
        /// role into the city once, a role already there is not entered again, and the beasts' screen comes back.
        /// </summary>
        [Fact]
        public void TheBeastsReturnEntersTheCityOnce()
        {
            CoreEntry.SetGamePage(CoreEntry.GAME_PAGE.LOGIN);
            EngineLoop.Quit();
            CoreEntry.netMgr = null;
            using (TestGame g = new TestGame(level: 25))
            {
                SiegeDuelAndBeastsFightTests.StartTheBeastsFight(g);
                ActorBase beast = CoreEntry.gGameMgr.GetActorObjectByResID(9101).GetComponent<ActorBase>();
                BehitParam hit = new BehitParam();
                hit.damgageInfo = new DamageParam();
                hit.damgageInfo.attackActorBase = CoreEntry.gTeamMgr.MainPlayer.GetComponent<ActorBase>();
                beast.OnDamage(beast.curHp, 0, true, hit);
                string back = "UI/UIRoot/Balance/TeamBossBalanceUI/ButtonReturn";
                g.Until(() => Launcher.Commands.Find(back) != null && Launcher.Commands.Find(back).activeInHierarchy);
                g.Frames(10);
                int entries = 0;
                EventMgr.EventFunction onEnter = (ge, p) => entries++;
                CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_FUBEN_ON_ENTER_SCENE, onEnter);
                Assert.StartsWith("ok", Launcher.Commands.Click(back));
                // The server's entry into the city, then the time a second one would take.
                g.Until(() => entries >= 1 && MainPanelMgr.Instance.CurPanelName == "TeamBossSelectUI");
                g.Frames(150);
                CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_FUBEN_ON_ENTER_SCENE, onEnter);
                Assert.Equal(1, entries);
                Assert.Equal("TeamBossSelectUI", MainPanelMgr.Instance.CurPanelName);
                BagMgr.Instance.ClearData();
                // The beasts' mode keeps the fight's entry, which a room shown later in the process would enter again.
                TeamBossMgr.Instance.SimulatedClientMapId(0);
            }
        }
    }

    /// <summary>The start errors on the way to the main screen, and the expedition's and the mine's fights, against the game server's stand-in.</summary>
    [Collection("Engine")]
    public class CityReloadTests
    {
        private static TestGame Start(int level)
        {
            CoreEntry.SetGamePage(CoreEntry.GAME_PAGE.LOGIN);
            EngineLoop.Quit();
            CoreEntry.netMgr = null;
            return new TestGame(level);
        }

        /// <summary>
        /// A new role enters the main city again just after its main screen opened (the guide map's check on its first
        /// team loads the city's scene once more): the main screen of the new load opens its top bar; the tip of the
        /// opened trial (PK 10) shows its text, not its key.
        /// </summary>
        [Fact]
        public void TheMainCityLoadedAgainOpensItsTopBarAndTheTrialsTipShowsItsText()
        {
            TextWriter old = Console.Error;
            StringWriter log = new StringWriter();
            Console.SetError(log);
            try
            {
                // Each tip shows once a run of the game; an earlier test of the process may have shown it.
                CoreEntry.WuDaoAlreadyCheck = false;
                using (TestGame g = Start(level: 1))
                {
                    MainPanelMgr.Instance.ShowPanel("HuoDong");
                    g.Frames(5);
                    MainPanelMgr.Instance.ShowPanel("PanelMainUI");
                    MapMgr.Instance.EnterMainCity();
                    g.Frames(30);
                    Assert.NotNull(MainPanelMgr.Instance.GetDialog("CommonTopBar"));
                    ActivityOpenTips tips = MainPanelMgr.Instance.GetDialog("ActivityOpenTips") as ActivityOpenTips;
                    Assert.Equal("武道试炼已开启", tips.m_LabelText.text);
                }
            }
            finally
            {
                Console.SetError(old);
            }
        }
    }

    /// <summary>The entry's loading screen (MainSceneLoadUI).</summary>
    [Collection("Engine")]
    public class EntryLoadingTests
    {
        /// <summary>
        /// A new start on the data folder that remembers the account opens on the server choice; its enter puts up the
        /// loading screen with a LoadingTipsDecs tip as the role logs in, and the screen goes once the main city is in.
        /// It stands from the login's answer to the stages' pass list's (whose enter-scene loads the city and releases
        /// the screens): a frame or two, so every frame is looked at.
        /// </summary>
        [Fact]
        public void EnteringFromTheServerChoiceShowsTheLoadingScreenWithItsTip()
        {
            using (new MainScreenSession())
            {
                string resources = Application.dataPath, data = Path.GetDirectoryName(Application.persistentDataPath);
                CoreEntry.SetGamePage(CoreEntry.GAME_PAGE.LOGIN);
                EngineLoop.Quit();
                CoreEntry.netMgr = null;
                if (FrameManager.Inited) FrameManager.FM.DestroyRoot();
                Launcher.Boot.Start(resources, data);
                Launcher.Program.RunFrames(Launcher.Program.StartFrames);
                Run("click UIRoot/LoginPanel/SelectArea/Backgroundarea/enterSeRoleBtn");
                const string tip = "UIRoot/MainSceneLoadingUI/LoadingWindow/LoadingFrame/Label";
                string seen = null;
                Until(() => (seen ??= Launcher.Commands.Find(tip)?.GetComponent<UILabel>().text) != null
                    && Launcher.Commands.Find("UIRoot/PanelMainUI/Center/Role1") != null);
                Assert.Equal("每天登录都有奖励可以领取", seen);
                Until(() => Launcher.Commands.Find("UIRoot/MainSceneLoadingUI") == null);
            }
        }
    }
}
