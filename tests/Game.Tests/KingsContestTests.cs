extern alias server;
using System;
using RENNOTIA;
using Xunit;

namespace Game.Tests
{
    /// <summary>The kings' contest's fight, from the main screen's battles button.</summary>
    [Collection("Engine")]
    public class KingsContestTests : IClassFixture<MainScreenSession>, IDisposable
    {
        private const string Contest = "UIRoot/PanelWangZheBaYe/";
        private readonly MainScreenSession mSession;

        public KingsContestTests(MainScreenSession session)
        {
            mSession = session;
            mSession.Home();
        }

        /// <summary>A won fight leaves GameStart set in the city, as the game does; the tests after these start as a new process would.</summary>
        public void Dispose()
        {
            if (!CoreEntry.InFightScene) CoreEntry.GameStart = false;
        }

        /// <summary>The contest's screen (the battles' HuoDongItem4) with the day's attempts the server counts (used ones set first, none bought).</summary>
        private server::GameServer.Actor OpenContest(int used)
        {
            server::GameServer.Actor role = mSession.Server.Role(MainRole.Instance.name);
            role.wangzheTimes = used;
            role.wangzheBuyTimes = 0;
            MainScreenSession.Click("UIRoot/PanelMainUI/Items/RightRoot/RightRoot_icon_zhanyi");
            MainScreenSession.Until(() => Launcher.Commands.Find("UIRoot/HuoDong/Scroll/Grid/HuoDongItem4") != null);
            MainScreenSession.Click("UIRoot/HuoDong/Scroll/Grid/HuoDongItem4");
            MainScreenSession.Until(() => Launcher.Commands.Find(Contest + "Bosses/Boss0/Name") != null && Launcher.Commands.Find(Contest + "Times") != null
                && MainScreenSession.Label(Contest + "Times") == (5 - used) + "/5");
            return role;
        }

        /// <summary>Frames at the engine's pace (a fight's waits are in game time) until done holds, twenty seconds at most.</summary>
        private static void Paced(Func<bool> done)
        {
            for (int i = 0; i < 600 && !done(); i++) Launcher.Program.RunFramesPaced(1);
            Assert.True(done());
        }

        /// <summary>Boss n's fight with the Wei team (its card 101 put in, if it is not): the contest's map is in, the challenger up.</summary>
        private static void Fight(int boss, int creature)
        {
            MainScreenSession.Click(Contest + "Bosses/Boss" + boss + "/BtnFight");
            MainScreenSession.Until(() => Launcher.Commands.Find("UIRoot/WangZheTeamUI/Bg/Items/101") != null);
            if (!MainRole.Instance.GetTeamByType((TeamType)2).m_TeamList.Exists(m => m.ID == 101)) MainScreenSession.Click("UIRoot/WangZheTeamUI/Bg/Items/101");
            MainScreenSession.Click("UIRoot/WangZheTeamUI/Bg/BtnOk");
            Paced(() => CoreEntry.InFightScene && CoreEntry.GameStart && MainRole.Instance.mapid == 3201 && CoreEntry.gGameMgr.ActorBaseList.Exists(a => a.m_resID == creature));
        }

        /// <summary>
        /// A challenger's fight with the Wei team (card 101) enters the contest's map (GlobalConfigure wzbyMapId 3201), where
        /// WangZheBaYeMgr puts up the challenger (its WangzhebayeChallenge creature) against the team; its fall wins: the activity's
        /// result lists the challenger's prizes, which the server gives, and its OK goes back to the contest, the challenger greyed
        /// (beaten today) and one attempt used.
        /// </summary>
        [Fact]
        public void TheChallengersFightIsWonAndPaysItsPrizes()
        {
            server::GameServer.Actor role = OpenContest(0);
            int ore = BagMgr.Instance.GetItemCountByItemID(302);
            Fight(0, 2101);
            Assert.Contains(CoreEntry.gGameMgr.ActorBaseList, a => a.m_resID == 2001);
            ActorBase challenger = CoreEntry.gGameMgr.ActorBaseList.Find(a => a.m_resID == 2101);
            challenger.OnDamage(challenger.curHp, 0, false, null);
            const string result = "UI/UIRoot/StageResult/PanelResultHuodong/";
            Paced(() => Launcher.Commands.Find(result + "Items/resultItem/Name") != null && BagMgr.Instance.GetItemCountByItemID(302) == ore + 5);
            Assert.Equal("精铁", MainScreenSession.Label(result + "Items/resultItem/Name"));
            MainScreenSession.Click(result + "BtnOk");
            Paced(() => !CoreEntry.InFightScene && MainPanelMgr.Instance.CurPanelName == "PanelWangZheBaYe" && Launcher.Commands.Find(Contest + "Times") != null);
            MainScreenSession.Until(() => MainScreenSession.Label(Contest + "Times") == "4/5" && Launcher.Commands.Find(Contest + "Bosses/Boss0/Gray") != null);
            Assert.Contains(101, role.wangzheChallenged);
            Assert.False(CoreEntry.WangZheMgr.isInWangZheBaYe());
        }

        /// <summary>The team's fall loses: the lost stage's result, no prize, the challenger not beaten; its OK goes back to the contest.</summary>
        [Fact]
        public void ALostFightGivesNothing()
        {
            server::GameServer.Actor role = OpenContest(0);
            int ore = BagMgr.Instance.GetItemCountByItemID(302);
            Fight(1, 2102);
            foreach (ActorBase hero in CoreEntry.gGameMgr.ActorBaseList.FindAll(a => a.m_resID == 2001)) hero.OnDamage(hero.curHp, 0, false, null);
            Paced(() => Launcher.Commands.Find("UI/UIRoot/StageResult/PanelResultFail/BtnOk") != null);
            MainScreenSession.Click("UI/UIRoot/StageResult/PanelResultFail/BtnOk");
            Paced(() => !CoreEntry.InFightScene && MainPanelMgr.Instance.CurPanelName == "PanelWangZheBaYe");
            Assert.Equal(ore, BagMgr.Instance.GetItemCountByItemID(302));
            Assert.DoesNotContain(102, role.wangzheChallenged);
            Assert.Equal(0, role.wangzheFight);
            Assert.False(CoreEntry.WangZheMgr.isInWangZheBaYe());
        }

        /// <summary>
        /// With the day's attempts used, a challenger's fight is refused before the team opens, and nothing goes to the server;
        /// an attempt bought (VIPEffect param1_6: one at VIP 0, for BuyTili's resetDianJiangTai_yuanbao) for yuanbao gives one
        /// back; the next buy is refused.
        /// </summary>
        [Fact]
        public void AChallengeWithNoAttemptsLeftIsRefusedUntilOneIsBought()
        {
            server::GameServer.Actor role = OpenContest(5);
            MainScreenSession.Click(Contest + "Bosses/Boss0/BtnFight");
            Assert.Equal("今日挑战次数已用完,请明日再挑战", LeagueAndGuildWarScreensTests.TipText());
            Assert.Null(Launcher.Commands.Find("UIRoot/WangZheTeamUI/Bg/BtnOk"));
            MainScreenSession.Frames(30);
            Assert.Equal(5, role.wangzheTimes);
            Assert.Equal(0, role.wangzheFight);
            int yuanbao = role.yuanbao;
            MainScreenSession.Click(Contest + "BtnAddTimes");
            Assert.Equal("花费20元宝购买1次挑战机会\n\n可购买1次", MainScreenSession.Label("UIRoot/TipsDialog/Content"));
            MainScreenSession.Click("UIRoot/TipsDialog/Background/OKBtn");
            MainScreenSession.Until(() => MainScreenSession.Label(Contest + "Times") == "1/5" && MainRole.Instance.yuanbao == yuanbao - 20);
            Assert.Equal(1, role.wangzheBuyTimes);
            MainScreenSession.Click(Contest + "BtnAddTimes");
            Assert.Equal("次数不足，提升VIP等级可以增加挑战次数!", LeagueAndGuildWarScreensTests.TipText());
        }

        /// <summary>The team closed and opened again lists the state's card again (its tiles were hidden as it closed).</summary>
        [Fact]
        public void TheTeamOpenedAgainListsTheStatesCards()
        {
            OpenContest(0);
            MainScreenSession.Click(Contest + "Bosses/Boss0/BtnFight");
            MainScreenSession.Until(() => Launcher.Commands.Find("UIRoot/WangZheTeamUI/Bg/Items/101") != null);
            MainScreenSession.Click("UIRoot/WangZheTeamUI/Bg/BtnCancel");
            MainScreenSession.Click(Contest + "Bosses/Boss0/BtnFight");
            MainScreenSession.Until(() => Launcher.Commands.Find("UIRoot/WangZheTeamUI/Bg/Items/101") != null);
            MainScreenSession.Click("UIRoot/WangZheTeamUI/Bg/BtnCancel");
        }

        /// <summary>
        /// The refresh (招贤纳士) draws the state's challengers anew, none beaten today: a beaten one is fightable again; the first a
        /// day is free (GlobalConfigure wzbyFreeNumber), the next costs wzbyFreshCast yuanbao.
        /// </summary>
        [Fact]
        public void ARefreshBringsTheBeatenChallengersBack()
        {
            server::GameServer.Actor role = OpenContest(0);
            role.wangzheChallenged.Add(101);
            MainScreenSession.Click(Contest + "Tabs/Tab1");
            MainScreenSession.Until(() => Launcher.Commands.Find(Contest + "Bosses/Boss0/Gray") != null);
            int yuanbao = MainRole.Instance.yuanbao;
            MainScreenSession.Click(Contest + "BtnRefresh");
            MainScreenSession.Until(() => Launcher.Commands.Find(Contest + "Bosses/Boss0/Gray") == null && MainScreenSession.Label(Contest + "BtnRefresh/Cast") == "20");
            Assert.Empty(role.wangzheChallenged);
            Assert.Equal(yuanbao, MainRole.Instance.yuanbao);
        }

        /// <summary>The day's free refresh needs no yuanbao: a role with none gets it from the server, not the recharge prompt.</summary>
        [Fact]
        public void TheFreeRefreshIsDoneForARoleWithNoYuanbao()
        {
            server::GameServer.Actor role = mSession.Server.Role(MainRole.Instance.name);
            role.wangzheRefreshes = 0;
            int yuanbao = role.yuanbao;
            role.yuanbao = 0;
            MainRole.Instance.yuanbao = 0;
            try
            {
                OpenContest(0);
                role.wangzheChallenged.Add(101);
                MainScreenSession.Click(Contest + "BtnRefresh");
                Assert.Null(MainPanelMgr.Instance.GetDialog("TipsChongZhi"));
                MainScreenSession.Until(() => role.wangzheRefreshes == 1);
                Assert.Empty(role.wangzheChallenged);
            }
            finally
            {
                role.wangzheRefreshes = 0;
                role.yuanbao = yuanbao;
                MainRole.Instance.yuanbao = yuanbao;
            }
        }
    }
}
