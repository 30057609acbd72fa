extern alias server;
using System;
using System.IO;
using System.Threading;
using RENNOTIA;
using UnityEngine;
using Xunit;
using TestGame = Game.Tests.ModesTests.Game;
using static Game.Tests.MainScreenSession;

namespace Game.Tests
{
    /// <summary>
    /// The stages and game modes: each mode's first screen opened as the game opens it,
    /// after a login against the game server's stand-in, and its buttons pressed.
    /// </summary>
    [Collection("Engine")]
    public class ModesTests
    {
        private static string TipText()
        {
            Tips tips = MainPanelMgr.Instance.GetPanel("Tips") as Tips;
            return tips != null && tips.gameObject.activeInHierarchy ? tips.mContent.text : null;
        }


        private static void Click(Game g, string path)
        {
            Assert.StartsWith("ok", Launcher.Commands.Click(path));
            g.Frames(10);
        }

        /// <summary>
        /// The battles screen lists the top-level Activity rows (not the campaign's parts) and a
        /// touch on one opens the panel its row names.
        /// </summary>
        [Fact]
        public void BattlesScreenListsTheActivitiesAndOpensTheChosenOne()
        {
            using (Game g = new Game(level: 40))
            {
                MainPanelMgr.Instance.ShowPanel("HuoDong");
                g.Frames(10);
                Assert.NotNull(Launcher.Commands.Find("UIRoot/HuoDong/Scroll/Grid/HuoDongItem12"));
                Assert.Null(Launcher.Commands.Find("UIRoot/HuoDong/Scroll/Grid/HuoDongItem6"));
                Click(g, "UIRoot/HuoDong/Scroll/Grid/HuoDongItem12");
                Assert.Equal("NewZhengZhanTianXiaMapUI", MainPanelMgr.Instance.CurPanelName);
            }
        }

        /// <summary>A battle above the role's level shows its opening level and is refused when touched.</summary>
        [Fact]
        public void BattlesScreenRefusesAModeAboveTheRolesLevel()
        {
            using (Game g = new Game(level: 1))
            {
                MainPanelMgr.Instance.ShowPanel("HuoDong");
                g.Frames(10);
                Assert.Equal("[FFDE00]30级开放", Label("UIRoot/HuoDong/Scroll/Grid/HuoDongItem17/Desc"));
                Click(g, "UIRoot/HuoDong/Scroll/Grid/HuoDongItem17");
                Assert.Equal("等级不足", TipText());
                Assert.Equal("HuoDong", MainPanelMgr.Instance.CurPanelName);
            }
        }

        /// <summary>
        /// The contests screen opens the battlefield, which shows the day's attempts that the server
        /// counts; its battle opens the match, which asks the server for an opponent (the first robot
        /// while no other role plays) and sends its map. Left without a fight, the match took no attempt and
        /// the role is still in the city: the beast hall's exit as it shows is not answered (a city entry would reload the screens).
        /// </summary>
        [Fact]
        public void BattlefieldShowsTheServersCountAndItsMatchLeftTakesNoAttempt()
        {
            using (Game g = new Game(level: 10))
            {
                MainPanelMgr.Instance.ShowPanel("PKPanel");
                g.Frames(10);
                Click(g, "UIRoot/PKPanel/Scroll/Grid/a2");
                g.Until(() => Launcher.Commands.Find("UIRoot/BattlefieldUI/SmallBG/LabelTimes") != null && Label("UIRoot/BattlefieldUI/SmallBG/LabelTimes") == "剩余次数: 5");
                Click(g, "UIRoot/BattlefieldUI/SmallBG/Grid/huodong id");
                g.Until(() => Launcher.Commands.Find("UIRoot/BattlefieldReady/Right/LabelEnemyName") != null && Label("UIRoot/BattlefieldReady/Right/LabelEnemyName") == "等级:30 黄巾力士"
                    && MainRole.Instance.mapid == 579);
                MainPanelMgr.Instance.HideDialog("BattlefieldReady");
                MainPanelMgr.Instance.ShowPanel("TeamBossPanel");
                MsgData_sZhanchangData counts = WinningStreakMgr.Instance.m_ZhangChang;
                MainPanelMgr.Instance.ShowPanel("BattlefieldUI");
                g.Until(() => WinningStreakMgr.Instance.m_ZhangChang != counts);
                Assert.Equal(579, MainRole.Instance.mapid);
                Assert.Equal("剩余次数: 5", Label("UIRoot/BattlefieldUI/SmallBG/LabelTimes"));
            }
        }

        /// <summary>A contest above the role's level is not opened.</summary>
        [Fact]
        public void ContestsScreenKeepsAModeAboveTheRolesLevelShut()
        {
            using (Game g = new Game(level: 10))
            {
                MainPanelMgr.Instance.ShowPanel("PKPanel");
                g.Frames(10);
                Assert.Equal("20级开放", Label("UIRoot/PKPanel/Scroll/Grid/a3/Level"));
                Click(g, "UIRoot/PKPanel/Scroll/Grid/a3");
                Assert.Equal("PKPanel", MainPanelMgr.Instance.CurPanelName);
            }
        }

        /// <summary>
        /// Each real-time match's challenge (the duel, the 3v3 duel, the moba, the 3v3 moba) asks the server
        /// whether its activity is open, then signs up: the button turns into the cancel of the
        /// search.
        /// </summary>
        [Theory]
        [InlineData("a4", "SoloMatchUI", "5/5")]
        [InlineData("a13", "SoloMatch3v3UI", "5/5")]
        [InlineData("a5", "RealMoba1v1UI", "4/4")]
        [InlineData("a6", "RealMoba3v3UI", "4/4")]
        public void MatchChallengeSignsUpWhenTheActivityIsOpen(string item, string panel, string attempts)
        {
            using (Game g = new Game(level: 35))
            {
                MainPanelMgr.Instance.ShowPanel("PKPanel");
                g.Frames(10);
                Click(g, "UIRoot/PKPanel/Scroll/Grid/" + item);
                g.Until(() => Launcher.Commands.Find("UIRoot/" + panel + "/Left/Left_Times/Left_Times_Num") != null && Label("UIRoot/" + panel + "/Left/Left_Times/Left_Times_Num") == attempts);
                Click(g, "UIRoot/" + panel + "/ButtonChallenge");
                g.Until(() => Label("UIRoot/" + panel + "/ButtonChallenge/ButtonChallenge_Label") == "取消匹配");
            }
        }

        /// <summary>A match of an activity that the server holds closed is refused with its tip.</summary>
        [Fact]
        public void MobaChallengeIsRefusedWhileTheServerHoldsTheActivityClosed()
        {
            using (Game g = new Game(level: 10))
            {
                MainPanelMgr.Instance.ShowPanel("PKPanel");
                g.Frames(10);
                Click(g, "UIRoot/PKPanel/Scroll/Grid/a5");
                g.Server.ClosedActivities.Add(5);
                Click(g, "UIRoot/RealMoba1v1UI/ButtonChallenge");
                g.Until(() => TipText() == "活动未到开放时间");
                Assert.Equal("开始战斗", Label("UIRoot/RealMoba1v1UI/ButtonChallenge/ButtonChallenge_Label"));
            }
        }

        /// <summary>
        /// The daily instance lists the server's challenges and counts the day's takes; a take
        /// once the day's three are used (the server's count) is refused without asking the server (a take's fight: KofMatchAndChallengeFightsTests).
        /// </summary>
        [Fact]
        public void DailyInstanceListsTheChallengesAndRefusesOnceTheDaysAreUsed()
        {
            using (Game g = new Game(level: 10))
            {
                OpenDailyInstance(g);
                Assert.Equal("西凉铁骑", Label("UIRoot/richangPanel/Items/Item1/Name"));
                g.Server.Role(MainRole.Instance.name).richangTimes = 3;
                MainPanelMgr.Instance.ShowPanel("HuoDong");
                g.Frames(5);
                Click(g, "UIRoot/HuoDong/Scroll/Grid/HuoDongItem3");
                g.Until(() => Label("UIRoot/richangPanel/TaskCount") == "0/3");
                Click(g, "UIRoot/richangPanel/Items/Item1/BtnLingqu");
                Assert.Equal("今日挑战次数已用完", TipText());
            }
        }

        /// <summary>The daily instance from the activities, once it lists the server's challenges and the day's three takes.</summary>
        private static void OpenDailyInstance(Game g)
        {
            MainPanelMgr.Instance.ShowPanel("HuoDong");
            g.Frames(10);
            Click(g, "UIRoot/HuoDong/Scroll/Grid/HuoDongItem3");
            g.Until(() => Launcher.Commands.Find("UIRoot/richangPanel/Items/Item2/Name") != null && Label("UIRoot/richangPanel/TaskCount") == "3/3");
        }

        /// <summary>The day's first refresh of the daily instance is free (GlobalConfigure's free refreshes): it shows no cost and goes through with no yuanbao.</summary>
        [Fact]
        public void DailyInstancesFirstRefreshIsFree()
        {
            using (Game g = new Game(level: 10))
            {
                OpenDailyInstance(g);
                Assert.Equal("0", Label("UIRoot/richangPanel/BtnRefresh/ResCount"));
                MainRole.Instance.yuanbao = 0;
                Click(g, "UIRoot/richangPanel/BtnRefresh");
                g.Until(() => g.Server.Role(MainRole.Instance.name).richangRefreshes == 1);
            }
        }

        /// <summary>
        /// The beasts' hall shows each Teamboss row with the runs the server counts; entering a
        /// beast above the role's level is refused.
        /// </summary>
        [Fact]
        public void BeastHallShowsTheServersRunsAndRefusesABeastAboveTheRolesLevel()
        {
            using (Game g = new Game(level: 25))
            {
                MainPanelMgr.Instance.ShowPanel("PKPanel");
                g.Frames(10);
                Click(g, "UIRoot/PKPanel/Scroll/Grid/a3");
                g.Until(() => Launcher.Commands.Find("UIRoot/TeamBossSelectUI/Info/LabelTotalLeftTimes") != null && Label("UIRoot/TeamBossSelectUI/Info/LabelTotalLeftTimes") == "今天剩余次数: 3");
                Assert.Equal("(3/3)", Label("UIRoot/TeamBossSelectUI/Info/GridBossInfo/1/LabelLeftTimes"));
                Click(g, "UIRoot/TeamBossSelectUI/Info/GridBossInfo/1");
                Click(g, "UIRoot/TeamBossSelectUI/ButtonEnter");
                Assert.Equal("等级不足", TipText());
            }
        }

        /// <summary>
        /// The arena shows the ladder's four above the role from the server; a challenge sends its
        /// request and the server takes one of the day's five; with none left the challenge is
        /// refused before any request.
        /// </summary>
        [Fact]
        public void ArenaChallengesTheLaddersOpponentAndRefusesWithNoChallengesLeft()
        {
            using (Game g = new Game(level: 10))
            {
                const string list = "UIRoot/ArenaUI/比武背景/Scroll View Enemy/Grid/";
                MainPanelMgr.Instance.ShowPanel("HuoDong");
                g.Frames(10);
                Click(g, "UIRoot/HuoDong/Scroll/Grid/HuoDongItem1");
                g.Until(() => Launcher.Commands.Find(list + "3/Name") != null);
                Assert.Equal("黑山贼", Label(list + "3/Name"));
                Assert.Equal("11", Label("UIRoot/ArenaUI/比武背景/左边背景/下蓝条条/LabelCurrentRank"));
                for (int left = 4; left >= 0; left--)
                {
                    Click(g, list + "1/ButtonPK");
                    // The server enters the arena's fight (map 2); leaving it goes back to the arena.
                    g.Until(() => CoreEntry.InFightScene && MainRole.Instance.mapid == 2 && LoadingWindowImpl.getIsLoaded());
                    GameMgr.QuitGame();
                    g.Until(() => MainPanelMgr.Instance.CurPanelName == "ArenaUI" && Launcher.Commands.Find("UIRoot/ArenaUI/比武背景/左边背景/LabelLeftTimes") != null && Label("UIRoot/ArenaUI/比武背景/左边背景/LabelLeftTimes") == left + "/5");
                    g.Frames(10);
                }
                Click(g, "UIRoot/ArenaUI/比武背景/GameObject/a1");
                Assert.Equal("挑战次数不足，请购买次数", TipText());
            }
        }

        /// <summary>
        /// The world boss waits, showing its time, while the server holds it closed (the top bar's return goes back to
        /// the activities); open, it shows its blood and the day's attacks, and an attack uses one and enters the boss's map: a blow's
        /// hurt goes to the server, which takes it off the boss's blood; the fallen hero's result shows
        /// the hurt, and its continue goes back to the boss with the blood left.
        /// </summary>
        [Fact]
        public void WorldBossWaitsWhileClosedAndTakesAnAttackWhenOpen()
        {
            using (Game g = new Game(level: 35))
            {
                g.Server.ClosedActivities.Add(17);
                MainPanelMgr.Instance.ShowPanel("HuoDong");
                g.Frames(10);
                Click(g, "UIRoot/HuoDong/Scroll/Grid/HuoDongItem17");
                g.Until(() => Launcher.Commands.Find("UIRoot/WordBossPanel/BossNameDisable") != null && Label("UIRoot/WordBossPanel/BossNameDisable") == "魔神吕布 Lv.30");
                Assert.Equal("Boss 将在0:00降临", Label("UIRoot/WordBossPanel/DisableTips"));
                Assert.Null(Launcher.Commands.Find("UIRoot/WordBossPanel/Active"));
                Click(g, "UIRoot/CommonTopBar/Top/BtnReturn");
                Assert.Equal("HuoDong", MainPanelMgr.Instance.CurPanelName);
                Assert.Null(Launcher.Commands.Find("UIRoot/WordBossPanel"));

                g.Server.ClosedActivities.Remove(17);
                MainPanelMgr.Instance.ShowPanel("HuoDong");
                g.Frames(5);
                Click(g, "UIRoot/HuoDong/Scroll/Grid/HuoDongItem17");
                g.Until(() => Launcher.Commands.Find("UIRoot/WordBossPanel/Active/Root/TimeLeft/Label") != null);
                Assert.Equal("今日剩余挑战次数：3", Label("UIRoot/WordBossPanel/Active/Root/TimeLeft/Label"));
                Click(g, "UIRoot/WordBossPanel/Active/Root/NormalAtk");
                g.Until(() => CoreEntry.InFightScene && MainRole.Instance.mapid == 7101 && CoreEntry.gGameMgr.GetBossActorBase() != null
                    && CoreEntry.gGameMgr.GetBossActorBase().curHp == 3900000 && CoreEntry.gTeamMgr.MainPlayer != null);
                ActorBase hero = CoreEntry.gTeamMgr.MainPlayer.GetComponent<ActorBase>();
                CoreEntry.gGameMgr.GetBossActorBase().OnDamage(100000, 3001, true, new BehitParam { hp = 100000, damgageInfo = new DamageParam { attackActorBase = hero, skillID = 3001 } });
                hero.OnDamage(hero.curHp, 0, false, null);
                GameObject result = null;
                g.Until(() => FrameManager.FM.QueryFrameWithName("WordBoss/WorldBosslResult", out result) && result.activeInHierarchy);
                Assert.Equal("100000", result.transform.Find("ShangHai").GetComponent<UILabel>().text);
                // Its continue is taken half a second after it shows.
                g.Frames(20);
                UICamera.Notify(result.transform.Find("ContinueBtn").gameObject, "OnClick", null);
                g.Until(() => !CoreEntry.InFightScene && Launcher.Commands.Find("UIRoot/WordBossPanel/Active/Root/Blood/Label") != null
                    && Label("UIRoot/WordBossPanel/Active/Root/Blood/Label") == "3800000/3900000");
                Assert.Equal("今日剩余挑战次数：2", Label("UIRoot/WordBossPanel/Active/Root/TimeLeft/Label"));
            }
        }

        /// <summary>The inheritance shows the chosen card as the master and refuses to start without an heir.</summary>
        [Fact]
        public void InheritanceRefusesWithoutAnHeir()
        {
            using (Game g = new Game(level: 35))
            {
                MainPanelMgr.Instance.ShowPanel("HuoDong");
                g.Frames(10);
                Click(g, "UIRoot/HuoDong/Scroll/Grid/HuoDongItem11");
                Assert.Contains(CardMgr.Instance.getCard(CardMgr.Instance.CurCardItemID).CardRecord.name, Label("UIRoot/SimritiPanel/ScaleContainer/Master/Name"));
                Click(g, "UIRoot/SimritiPanel/ScaleContainer/BtnOk");
                Assert.Equal("请选择武将", TipText());
            }
        }

        /// <summary>
        /// The league (the main screen's league button shows it) shows the week's stage from the
        /// LeagueTime rows and what it counts down to; out of the league's hours that is the
        /// worship, with the prize pool of LeagueAward.
        /// </summary>
        [Fact]
        public void LeagueShowsTheWeeksStageAndItsCountdown()
        {
            using (Game g = new Game(level: 35))
            {
                // A Wednesday noon on the server's clock, out of the league's hours (LeagueTime: weekends' evenings).
                ServerClock(new DateTime(2026, 12, 9, 12, 0, 0));
                MainPanelMgr.Instance.ShowPanel("LeaguePanel", true, null);
                g.Frames(10);
                Assert.EndsWith("阶段", Label("UIRoot/LeaguePanel/Center/CurStep"));
                Assert.StartsWith("距离", Label("UIRoot/LeaguePanel/Center/CountDown"));
                Assert.Equal("100000", Label("UIRoot/LeaguePanel/Center/WorshipSubPanel/PoolGold"));
            }
        }

        /// <summary>A started game, logged in with a new role in the main city.</summary>
        /// <summary>
        /// The expedition opens from the battles screen on the server's progress (the first of the
        /// table's three stages, the robot the server names); its challenge shows the server's
        /// abilities, is refused until one is chosen, then asks the server, which lets the role into stage 1's fight.
        /// </summary>
        [Fact]
        public void ExpeditionShowsTheServersStageAndItsChallengeNeedsAnAbility()
        {
            using (Game g = new Game(level: 20))
            {
                // The expedition's team is the team's cards from level 20 up.
                ((PlayerAttr)CardMgr.Instance.CurTeam[0]).SetLevel(20);
                YuanZhengMgr.Instance.InitTeamData();
                MainPanelMgr.Instance.ShowPanel("HuoDong");
                g.Frames(10);
                Click(g, "UIRoot/HuoDong/Scroll/Grid/HuoDongItem8");
                g.Until(() => Launcher.Commands.Find("UIRoot/YuanZhengUI/Enemy/LabelPower") != null && Label("UIRoot/YuanZhengUI/Enemy/LabelPower") == "5000");
                Assert.Equal("黄巾力士", Label("UIRoot/YuanZhengUI/Enemy/LabelEnemyName"));
                Assert.Equal("第1/3关", Label("UIRoot/YuanZhengUI/Right/LabelNameCur"));
                Assert.Equal("100", Label("UIRoot/YuanZhengUI/Currency/LabelXiYuBi"));
                Click(g, "UIRoot/YuanZhengUI/Right/ButtonChallenge");
                Assert.Equal("护体", Label("UIRoot/ChallengeReady/SmallBG/Buffs/1/Desc"));
                Click(g, "UIRoot/ChallengeReady/SmallBG/ButtonChallenge");
                Assert.Equal("请选择一项能力进入战斗", TipText());
                Click(g, "UIRoot/ChallengeReady/SmallBG/Buffs/1");
                Click(g, "UIRoot/ChallengeReady/SmallBG/ButtonChallenge");
                // Allowed, the role enters the stage's fight (and leaves it as the game does, for the tests that follow).
                ExpeditionMineAndConquestFightsTests.EndTheExpeditionsFight(g, win: true);
            }
        }

        /// <summary>
        /// The campaigns list the zhengzhantianxia rows with the week's takes that the server counts;
        /// a campaign's stages come from MapDesc/MapDescNum, one above the role's level is refused,
        /// and a stage's challenge is asked first below its recommended power (its OK's fight: KofMatchAndChallengeFightsTests).
        /// </summary>
        [Fact]
        public void CampaignRefusesAStageAboveTheRolesLevelAndAsksBelowItsPower()
        {
            using (Game g = new Game(level: 10))
            {
                MainPanelMgr.Instance.ShowPanel("HuoDong");
                g.Frames(10);
                Click(g, "UIRoot/HuoDong/Scroll/Grid/HuoDongItem5");
                string item = "UIRoot/ZhenZhan/Scroll/Grid/ZhengZhanHuoDongItem";
                g.Until(() => Launcher.Commands.Find(item + "/Times") != null && Label(item + "/Times") == "3/3");
                Click(g, item);
                string stage = "UIRoot/DifficultySelectUI/SmallBG/Grid/CopySpaceItem";
                g.Until(() => Launcher.Commands.Find(stage + "[1]/Level") != null);
                Assert.Equal("30级开启", Label(stage + "[1]/Level"));
                Click(g, stage + "[1]");
                Assert.Equal("等级不足", TipText());
                // Below the stage's recommended power the challenge asks first; its OK sends it.
                Click(g, stage + "[0]");
                Assert.Equal("当前关卡需要较高的战力，你确定要进行挑战吗？", Label("UIRoot/ConfirmTips/SmallBG/Text"));
            }
        }

        /// <summary>
        /// A stage's details, opened as the trials (BaGuaUI) open them, show its MapDesc/MapDescNum
        /// row (name, power, element, prize, enemies, goals) and the team; a map with no row is refused.
        /// </summary>
        [Fact]
        public void StageDetailsShowTheMapsRowsAndRefuseAMapWithoutOne()
        {
            using (Game g = new Game(level: 10))
            {
                CopySpaceInfo info = MainPanelMgr.Instance.ShowDialog("CopySpaceInfo", true) as CopySpaceInfo;
                info.SetDesc(4001);
                g.Frames(5);
                Assert.Equal("攻城·简单", Label("UIRoot/CopySpaceInfo/SmallBG/LabelMapName"));
                Assert.Equal("3000", Label("UIRoot/CopySpaceInfo/SmallBG/LabelPower"));
                Assert.Equal("element1", info.m_SpriteNatures[0].spriteName);
                Assert.Equal(1, info.m_GridAward.transform.childCount);
                Assert.Equal(1, info.m_GridEnemy.transform.childCount);
                Assert.Equal(1, info.m_GridTeam.transform.childCount);
                Assert.Equal("击败所有敌人", Label("UIRoot/CopySpaceInfo/SmallBG/GridTask/TaskItem/Desc"));
                info.SetDesc(4999);
                Assert.Equal("MapDesc表里不存在id为4999的行", TipText());
            }
        }

        /// <summary>
        /// The duel's ranking, opened from the duel screen, shows the server's ranking (the role
        /// alone is first), its score and the week's prize of its place from PvpWeekAward.
        /// </summary>
        [Fact]
        public void DuelRankingShowsTheServersFirstAndThePrizeOfThePlace()
        {
            using (Game g = new Game(level: 35))
            {
                MainPanelMgr.Instance.ShowPanel("PKPanel");
                g.Frames(10);
                Click(g, "UIRoot/PKPanel/Scroll/Grid/a4");
                g.Until(() => Launcher.Commands.Find("UIRoot/SoloMatchUI/ButtonRank") != null);
                Click(g, "UIRoot/SoloMatchUI/ButtonRank");
                g.Until(() => Launcher.Commands.Find("UIRoot/PvpRankPanel/Right/301/RewardNum0") != null);
                Assert.Equal("1", Label("UIRoot/PvpRankPanel/Right/MyRank/MyRank/MyRank"));
                Assert.Equal("10", Label("UIRoot/PvpRankPanel/Right/301/RewardNum0"));
                Assert.Equal(MainRole.Instance.name, Label("UIRoot/PvpRankPanel/RankInfo/Info0/Sprite/LabelName"));
                Assert.Null(Launcher.Commands.Find("UIRoot/PvpRankPanel/RankInfo/Info1"));
            }
        }

        internal sealed class Game : IDisposable
        {
            public readonly server::GameServer.Server Server = new server::GameServer.Server(0);
            private readonly string mData = Path.Combine(Path.GetTempPath(), "GameTests-" + Guid.NewGuid().ToString("N"));

            public Game(int level = 1)
            {
                // What an earlier start left would carry over into this one, its client of a stopped server too.
                MainScreenSession.LeaveEarlierStart();
                CoreEntry.netMgr = null;
                Server.Start();
                // The frames of an earlier start (FrameManager's: a fight's loading window, its result) are gone with its engine.
                if (FrameManager.Inited) FrameManager.FM.DestroyRoot();
                Launcher.Boot.Start(Path.Combine(Launcher.Boot.FindRepoRoot(), "Resources"), mData);
                Launcher.Program.RunFrames(Launcher.Program.StartFrames);
                // The login screen's own path is the login part's; here the role logs in as the net layer does.
                GameObject login = Launcher.Commands.Find("UIRoot/LoginPanel");
                if (login != null) UnityEngine.Object.Destroy(login);
                Launcher.Program.RunFrames(1);
                // The login screen empties the bag that an earlier game's role left; a stale stack added to this role's.
                BagMgr.Instance.ClearData();
                NetLogicLogin.Instance.host = "127.0.0.1";
                NetLogicLogin.Instance.port = Server.Port;
                NetLogicLogin.Instance.username = "s3" + Guid.NewGuid().ToString("N").Substring(0, 8);
                NetLogicLogin.Instance.password = NetCommon.GetMd5Hash("secret");
                // The net singletons outlive an earlier game of the same process: start from no name and no map.
                NetLogicActor.Instance.m_actorRandomName = string.Empty;
                MainRole.Instance.mapid = 0;
                NetLogicLogin.Instance.connectLogin();
                Until(() => NetLogicActor.Instance.m_actorRandomName.Length > 0);
                NetLogicActor.Instance.sendCreateActor(1, NetLogicActor.Instance.m_actorRandomName, 1);
                Until(() => MainRole.Instance.mapid == 1 && MainPanelMgr.Instance.CurPanelName == "PanelMainUI");
                Frames(10);
                MainRole.Instance.level = level;
            }

            /// <summary>Runs frames until done holds or five seconds pass.</summary>
            public void Until(Func<bool> done)
            {
                DateTime end = DateTime.Now.AddSeconds(20);
                while (!done() && DateTime.Now < end)
                {
                    Launcher.Program.RunFrames(1);
                    Thread.Sleep(2);
                }
                Assert.True(done());
            }

            /// <summary>Runs frames at the engine's pace, so that the server's answers come as they would.</summary>
            public void Frames(int n)
            {
                Launcher.Program.RunFramesPaced(n);
            }

            public void Dispose()
            {
                EngineLoop.Quit();
                Server.Stop();
                try { Directory.Delete(mData, true); } catch (IOException) { }
            }
        }
    }

    /// <summary>
    /// The stages and game modes: the treasure hunt, the kings' contest and the guild
    /// battle, each opened as the game opens it after a login against the game server's stand-in.
    /// </summary>
    [Collection("Engine")]
    public class HuntContestAndGuildBattleTests
    {

        private static string TipText()
        {
            Tips tips = MainPanelMgr.Instance.GetPanel("Tips") as Tips;
            return tips != null && tips.gameObject.activeInHierarchy ? tips.mContent.text : null;
        }

        /// <summary>A started game: the game's statics, which an earlier test of the process may have left in a fight, back on the login page first.</summary>
        private static TestGame Start(int level)
        {
            CoreEntry.SetGamePage(CoreEntry.GAME_PAGE.LOGIN);
            return new TestGame(level);
        }

        private static void Click(TestGame g, string path)
        {
            Assert.StartsWith("ok", Launcher.Commands.Click(path));
            g.Frames(10);
        }

        /// <summary>
        /// The treasure hunt (DuoBaoUI) opens on the first kind of treasure: its Duobao treasure with the pieces the role's
        /// bag holds of it (none for a new role) and no compose without them; a kind's touch lists that kind's treasures.
        /// </summary>
        [Fact]
        public void TreasureHuntOpensOnTheFirstKindAndAKindsTouchListsItsTreasures()
        {
            using (TestGame g = Start(level: 10))
            {
                const string hunt = "UIRoot/DuoBaoUI/";
                MainPanelMgr.Instance.ShowPanel("HuoDong");
                g.Frames(10);
                Click(g, "UIRoot/HuoDong/Scroll/Grid/HuoDongItem2");
                Assert.Equal("DuoBaoUI", MainPanelMgr.Instance.CurPanelName);
                Assert.NotNull(Launcher.Commands.Find(hunt + "Container/Scroll/Grid/item1"));
                Assert.EndsWith("孙子兵法", Label(hunt + "Container/ProductName"));
                Assert.Equal("0", Label(hunt + "Container/Parts/1003/Number"));
                Assert.Null(Launcher.Commands.Find(hunt + "Container/ButtonCompose"));
                Click(g, hunt + "Types/1");
                Assert.Null(Launcher.Commands.Find(hunt + "Container/Scroll/Grid/item1"));
                Click(g, hunt + "Types/0");
                Assert.NotNull(Launcher.Commands.Find(hunt + "Container/Scroll/Grid/item1"));
                MainPanelMgr.Instance.GetPanel("DuoBaoUI").Hide(true);
            }
        }

        /// <summary>
        /// The kings' contest opens on the first state's challengers, which the server lists, with the day's attempts
        /// it counts; another state's tab lists its own; a challenger's fight opens the team, which refuses an empty
        /// team; with the role's card of that state in it the challenge goes to the server, which takes one attempt.
        /// </summary>
        [Fact]
        public void KingsContestListsTheServersChallengersAndSendsAChallengeWithATeam()
        {
            using (TestGame g = Start(level: 10))
            {
                const string boss = "UIRoot/PanelWangZheBaYe/Bosses/Boss0/";
                MainPanelMgr.Instance.ShowPanel("HuoDong");
                g.Frames(10);
                Click(g, "UIRoot/HuoDong/Scroll/Grid/HuoDongItem4");
                g.Until(() => Launcher.Commands.Find(boss + "Name") != null);
                Assert.EndsWith("武将一", Label(boss + "Name"));
                Assert.Equal("5/5", Label("UIRoot/PanelWangZheBaYe/Times"));
                Click(g, "UIRoot/PanelWangZheBaYe/Tabs/Tab2");
                g.Until(() => Label(boss + "Name").EndsWith("武将二"));
                Click(g, boss + "BtnFight");
                Click(g, "UIRoot/WangZheTeamUI/Bg/BtnOk");
                Assert.Equal("请至少选择一个上阵武将", TipText());
                Click(g, "UIRoot/WangZheTeamUI/Bg/Items/102");
                DialogWangZheDetail contest = MainPanelMgr.Instance.GetPanel("PanelWangZheBaYe") as DialogWangZheDetail;
                Click(g, "UIRoot/WangZheTeamUI/Bg/BtnOk");
                g.Until(() => contest.Times == 1);
            }
        }

        /// <summary>
        /// The guild battle (a guild's leader, the guild of level 1) shows the GuildFight cities, none held, and the level
        /// each needs; a city above the guild's level is refused; the other's sign-up, once confirmed, goes to the server,
        /// which takes it: the city's button then offers the bidding.
        /// </summary>
        [Fact]
        public void GuildBattleRefusesACityAboveTheGuildsLevelAndSignsUpForAnother()
        {
            using (TestGame g = Start(level: 40))
            {
                const string map = "UIRoot/CorpsBattleMapUI/Map/Texture/", city = "UIRoot/CorpsBattleEnteredUI/小黄背景/";
                string name = "魏" + System.Guid.NewGuid().ToString("N").Substring(0, 6);
                LeagueAndGuildWarScreensTests.OnAWednesday();
                MainPanelMgr.Instance.ShowDialog("CreateGuildPanel");
                g.Frames(10);
                Click(g, "UIRoot/CreateGuildPanel/ScaleContainer/CreateBtn");
                Assert.StartsWith("ok", Launcher.Commands.Run("type UIRoot/CreateGuildPanel/ScaleContainer/Create/Name " + name));
                Click(g, "UIRoot/CreateGuildPanel/ScaleContainer/Create/OKBtn");
                g.Until(() => GuildDataMgr.Instance.GuildInfo != null && GuildDataMgr.Instance.GuildInfo.guildname == name);
                MainPanelMgr.Instance.ShowPanel("HuoDong");
                g.Frames(10);
                Click(g, "UIRoot/HuoDong/Scroll/Grid/HuoDongItem21");
                g.Until(() => Launcher.Commands.Find(map + "2/3") != null);
                Assert.Equal("[AECCFF]未被占领", Label(map + "1/LabelCorpsName"));
                Assert.Null(Launcher.Commands.Find(map + "1/1"));
                Click(g, map + "2");
                Click(g, city + "ButtonEntered");
                Assert.Equal("军团等级不足", TipText());
                Click(g, map + "1");
                g.Until(() => Label(city + "ButtonEntered/LabelButtonText") == "报名攻打");
                Click(g, city + "ButtonEntered");
                Click(g, "UIRoot/ConfirmTips/SmallBG/OKBtn");
                g.Until(() => TipText() == "报名成功");
                g.Until(() => CorpsBattleMgr.Instance.BaseInfo.state == 1);
                g.Until(() => Label(city + "ButtonEntered/LabelButtonText") == "竞价");
            }
        }
    }
}
