extern alias server;
using System;
using System.Net.Sockets;
using RENNOTIA;
using UnityEngine;
using Xunit;
using Session = Game.Tests.ModesTests.Game;
using Writer = server::GameServer.Writer;
using static Game.Tests.MainScreenSession;

namespace Game.Tests
{
    /// <summary>
    /// The PvP modes' inner screens: the arena's point and rank awards, the duel ranking's prizes and
    /// whole list, the beasts' team challenge, opened from their modes' first screens against the server's stand-in.
    /// </summary>
    [Collection("Engine")]
    public class PvpScreensTests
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
        /// (the KOF match's sign-up, as the game's debug switch has it) and searches. Another new role signs up: neither has sent
        /// cards to the beasts, the pair is matched and the fight loads the role's main team.
        /// </summary>
        [Fact]
        public void TeamChallengeListRefusesOneAboveTheRolesLevelAndAnotherSignsUpAndFightsWithTheMainTeam()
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
                using (Socket other = CityRolesAndTeamButtonsTests.EnterAnotherRole(g.Server.Port, "神兽队友"))
                {
                    other.Send(Writer.Packet(34, 25, new Writer().U16(101)));
                    other.Send(Writer.Packet(20, 13, new Writer().I32(450)));
                    Assert.Equal((int)MainRole.Instance.actorid, BitConverter.ToInt32(KofFightTests.Receive(other, 142, 48), 9));
                    KofFightTests.Paced(() => CoreEntry.InFightScene && MainRole.Instance.mapid == 450 && CoreEntry.gTeamMgr.playerList.Count > 0);
                    Assert.Equal(Array.Find(CardMgr.Instance.CurTeam, c => c != null).ResID, CoreEntry.gTeamMgr.MainPlayer.GetComponent<ActorBase>().CardAttr.ResID);
                }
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
        /// its cancel closes it and the inheritance is still refused without an heir; the panel's return goes back to the battles' screen.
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
                Click(g, "UIRoot/SimritiPanel/ScaleContainer/BtnReturn");
                g.Until(() => MainPanelMgr.Instance.CurPanelName == "HuoDong" && Shown("UIRoot/HuoDong/Scroll/Grid/HuoDongItem11"));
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
        /// the role's level is refused, another shows the day's challenges left (its fight: TrigramTests).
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

    /// <summary>The stages and modes from the Launcher, each through the main screen's own button.</summary>
    [Collection("Engine")]
    public class ArenaFightAndKofPairingTests : IClassFixture<MainScreenSession>, IDisposable
    {
        private readonly MainScreenSession mSession;

        public ArenaFightAndKofPairingTests(MainScreenSession session)
        {
            mSession = session;
            mSession.Home();
        }

        /// <summary>A won fight leaves GameStart set in the city, as the game does; the tests after these start as a new process would.</summary>
        public void Dispose()
        {
            if (!CoreEntry.InFightScene) CoreEntry.GameStart = false;
        }

        /// <summary>Frames at the engine's pace (a fight's waits are in game time) until done holds, twenty seconds at most.</summary>
        private static void Paced(Func<bool> done)
        {
            for (int i = 0; i < 600 && !done(); i++) Launcher.Program.RunFramesPaced(1);
            Assert.True(done());
        }

        /// <summary>
        /// The arena's challenge (the battles' HuoDongItem1, an opponent's model, its confirm's OK) enters the arena's map 2,
        /// the two teams facing each other; the opponent's team falls, the end goes to the server, which gives the role the
        /// beaten one's place, and the result shows it with three cards to turn (the one turned is the server's award, to the
        /// bag); its return goes back to the arena at the new rank.
        /// </summary>
        [Fact]
        public void TheArenasChallengeEntersItsFightWhoseWinTakesTheOpponentsPlace()
        {
            const string arena = "UIRoot/ArenaUI/比武背景/", result = "UI/UIRoot/ArenaPanel/ChallengeResult/";
            MainScreenSession.Click("UIRoot/PanelMainUI/Items/RightRoot/RightRoot_icon_zhanyi");
            MainScreenSession.Until(() => Launcher.Commands.Find("UIRoot/HuoDong/Scroll/Grid/HuoDongItem1") != null);
            MainScreenSession.Click("UIRoot/HuoDong/Scroll/Grid/HuoDongItem1");
            MainScreenSession.Until(() => Launcher.Commands.Find(arena + "GameObject/a1/Rank") != null && MainScreenSession.Label(arena + "GameObject/a1/Rank").Length > 4);
            string rank = MainScreenSession.Label(arena + "GameObject/a1/Rank").Replace("排名: ", "");
            MainScreenSession.Click(arena + "GameObject/a1");
            MainScreenSession.Until(() => Launcher.Commands.Find("UIRoot/ArenaConfirmTips/小黄背景/b1") != null);
            MainScreenSession.Click("UIRoot/ArenaConfirmTips/小黄背景/b1");
            Paced(() => CoreEntry.InFightScene && CoreEntry.GameStart && MainRole.Instance.mapid == 2 && CoreEntry.gChallengeTeamMgr.playerList.Count > 0);
            // The intro over, the fight panel shows the arena's parts (ChallengeStart).
            Paced(() => PvpPlayerDataSource.Instance.FightStart);
            int ore = BagMgr.Instance.GetItemCountByItemID(302);
            foreach (GameObject enemy in CoreEntry.gChallengeTeamMgr.playerList.ToArray())
            {
                ActorBase actor = enemy.GetComponent<ActorBase>();
                actor.OnDamage(actor.curHp, 0, false, null);
            }
            Paced(() => Launcher.Commands.Find(result + "FanPai/Grid/0") != null);
            Assert.Equal(MainRole.Instance.name, MainScreenSession.Label(result + "Winer/Name"));
            Assert.Equal(rank, MainScreenSession.Label(result + "Winer/Rank"));
            MainScreenSession.Click(result + "FanPai/Grid/0");
            Paced(() => Launcher.Commands.Find(result + "ButtonReturn") != null && BagMgr.Instance.GetItemCountByItemID(302) == ore + 2);
            MainScreenSession.Click(result + "ButtonReturn");
            Paced(() => !CoreEntry.InFightScene && MainPanelMgr.Instance.CurPanelName == "ArenaUI" && Launcher.Commands.Find(arena + "左边背景/下蓝条条/LabelCurrentRank") != null);
            MainScreenSession.Until(() => MainScreenSession.Label(arena + "左边背景/下蓝条条/LabelCurrentRank") == rank);

            // Stage 1-1 fought after it: the fight panel, kept, shows the hero's skills again and not the arena's blood bars; the
            // arena's forced auto gives way to the player's choice (none).
            Assert.True(CoreEntry.gGameMgr.AutoFight);
            CoreEntry.gGameMgr.RecordAutoFight = false;
            const string stage = "UIRoot/PanelChooseStage/Scroll/Grid/chapter(Clone)/Stages/stage001001", fight = "UI/UIRoot/PanelFightUI/PanelFightUI/";
            mSession.Home();
            MainScreenSession.Until(() => Launcher.Commands.Find("UIRoot/PanelMainUI/Items/RightRoot/RightRoot_icon_chuangguan") != null);
            MainScreenSession.Click("UIRoot/PanelMainUI/Items/RightRoot/RightRoot_icon_chuangguan");
            MainScreenSession.Until(() => Launcher.Commands.Find(stage) != null);
            MainScreenSession.Click(stage);
            MainScreenSession.Click("UIRoot/PanelChooseStage/DialogStageDetail/BtnFight");
            Paced(() => CoreEntry.InFightScene && MainRole.Instance.mapid == 101 && Launcher.Commands.Find(fight + "SkillUI/Attack") != null);
            Assert.Null(Launcher.Commands.Find(fight + "PvpPlayerBloodMgr"));
            Assert.False(CoreEntry.gGameMgr.AutoFight);
            GameMgr.QuitGame();
            Paced(() => !CoreEntry.InFightScene && MainPanelMgr.Instance.getCurPanelObj() != null);
        }

        /// <summary>
        /// A role that signed up for the KOF match and left is no one's opponent: the contests' KOF match (a7) signs the
        /// role up and it waits; the next role that signs up is paired with it (before, the role was paired with the one
        /// that had left, and the server dropped the role's connection).
        /// </summary>
        [Fact]
        public void TheKofMatchPairsTheRoleWithTheNextRoleNotWithOneThatLeft()
        {
            KofMgr.Instance.targetactorid = 0;
            Socket gone = CityRolesAndTeamButtonsTests.EnterAnotherRole(mSession.Server.Port, "离场客");
            gone.Send(Writer.Packet(20, 13, new Writer().I32(440)));
            // Gone once the server has read its sign-up and closed its end (else the role might sign up first).
            gone.Shutdown(SocketShutdown.Send);
            gone.ReceiveTimeout = 20000;
            while (gone.Receive(new byte[4096]) > 0) { }
            gone.Close();
            MainScreenSession.Click("UIRoot/PanelMainUI/Items/RightRoot/RightRoot_icon_jingji");
            MainScreenSession.Until(() => Launcher.Commands.Find("UIRoot/PKPanel/Scroll/Grid/a7") != null);
            MainScreenSession.Click("UIRoot/PKPanel/Scroll/Grid/a7");
            MainScreenSession.Until(() => Launcher.Commands.Find("UIRoot/KofMatching/Myself/PlayerNameLabel") != null);
            Launcher.Program.RunFramesPaced(30);
            Assert.Equal(0, KofMgr.Instance.targetactorid);
            using (Socket other = CityRolesAndTeamButtonsTests.EnterAnotherRole(mSession.Server.Port, "后来客"))
            {
                other.Send(Writer.Packet(20, 13, new Writer().I32(440)));
                MainScreenSession.Until(() => KofMgr.Instance.targetactorid != 0);
            }
            MainScreenSession.Click("UIRoot/KofMatching/BtnLeave");
            MainScreenSession.Until(() => MainPanelMgr.Instance.CurPanelName == "PKPanel");
        }
    }

    /// <summary>The stages and modes: the modes that no other test went through, each from the main screen's own button.</summary>
    [Collection("Engine")]
    public class KofMatchAndChallengeFightsTests : IClassFixture<MainScreenSession>, IDisposable
    {
        private readonly MainScreenSession mSession;

        public KofMatchAndChallengeFightsTests(MainScreenSession session)
        {
            mSession = session;
            mSession.Home();
        }

        /// <summary>A won fight leaves GameStart set in the city, as the game does; the tests after these start as a new process would.</summary>
        public void Dispose()
        {
            if (!CoreEntry.InFightScene) CoreEntry.GameStart = false;
        }

        /// <summary>The main screen's contests button, then a contest's row of the PK table.</summary>
        private static void OpenContest(string item)
        {
            MainScreenSession.Click("UIRoot/PanelMainUI/Items/RightRoot/RightRoot_icon_jingji");
            MainScreenSession.Until(() => Launcher.Commands.Find("UIRoot/PKPanel/Scroll/Grid/" + item) != null);
            MainScreenSession.Click("UIRoot/PKPanel/Scroll/Grid/" + item);
        }

        /// <summary>Frames at the engine's pace (a fight's waits are in game time) until done holds, twenty seconds at most.</summary>
        private static void Paced(Func<bool> done)
        {
            for (int i = 0; i < 600 && !done(); i++) Launcher.Program.RunFramesPaced(1);
            Assert.True(done());
        }

        /// <summary>Reads the other client's packets until one of group/type comes; its body.</summary>
        private static byte[] Receive(Socket socket, int group, int type)
        {
            socket.ReceiveTimeout = 10000;
            while (true)
            {
                byte[] head = new byte[4];
                for (int got = 0; got < 4;) got += socket.Receive(head, got, 4 - got, SocketFlags.None);
                byte[] body = new byte[BitConverter.ToUInt16(head, 0) - 4];
                for (int got = 0; got < body.Length;) got += socket.Receive(body, got, body.Length - got, SocketFlags.None);
                if (head[2] == group && head[3] == type) return body;
            }
        }

        /// <summary>
        /// The contests' KOF match (a7) shows the role and its team and signs it up as it shows; the next role
        /// that signs up is paired with it (each side hears its opponent, 142,48); leaving goes back to the contests.
        /// </summary>
        [Fact]
        public void TheKofMatchSignsTheRoleUpAndPairsItWithTheNextRole()
        {
            KofMgr.Instance.targetactorid = 0;
            OpenContest("a7");
            MainScreenSession.Until(() => Launcher.Commands.Find("UIRoot/KofMatching/Myself/PlayerNameLabel") != null);
            Assert.Equal(MainRole.Instance.name, MainScreenSession.Label("UIRoot/KofMatching/Myself/PlayerNameLabel"));
            Assert.NotNull(Launcher.Commands.Find("UIRoot/KofMatching/Myself/Hero0/headIcon"));
            using (Socket other = CityRolesAndTeamButtonsTests.EnterAnotherRole(mSession.Server.Port, "拳皇客"))
            {
                other.Send(Writer.Packet(20, 13, new Writer().I32(440)));
                Assert.Equal((int)MainRole.Instance.actorid, BitConverter.ToInt32(Receive(other, 142, 48), 9));
                MainScreenSession.Until(() => KofMgr.Instance.targetactorid != 0);
            }
            MainScreenSession.Click("UIRoot/KofMatching/BtnLeave");
            MainScreenSession.Until(() => MainPanelMgr.Instance.CurPanelName == "PKPanel");
        }

        /// <summary>
        /// The contests' team fight (a14) opens the beast hall, which asks to leave any fight as it shows; the
        /// role, in the main city, stays on it (the server sends no city to enter again), and its challenge opens the match,
        /// which pairs the role with the next team challenger, not a KOF one, for the beast's fight.
        /// </summary>
        [Fact]
        public void TheBeastHallStaysOpenInTheCityAndItsChallengeOpensTheMatch()
        {
            OpenContest("a14");
            MainScreenSession.Until(() => Launcher.Commands.Find("UIRoot/TeamBossPanel/BtnTiaoZhan") != null);
            Launcher.Program.RunFramesPaced(60);
            Assert.Equal("TeamBossPanel", MainPanelMgr.Instance.CurPanelName);
            MainScreenSession.Click("UIRoot/TeamBossPanel/BtnTiaoZhan");
            MainScreenSession.Until(() => Launcher.Commands.Find("UIRoot/TeamBossMatching/TeamBossPlayerInfo_0/PlayerNameLabel") != null);
            Assert.Equal(MainRole.Instance.name, MainScreenSession.Label("UIRoot/TeamBossMatching/TeamBossPlayerInfo_0/PlayerNameLabel"));
            // The start reads the day's challenges, which come from the server after the match shows.
            MainScreenSession.Until(() => MainScreenSession.Label("UIRoot/TeamBossMatching/Left_Times/Left_Times_Num") == "2/2");

            // With a card sent to the beasts, the start signs up for the challenge's map (450): a KOF sign-up does not meet it, the
            // next challenger's does; the two enter the beast's map, whose fall the server counts: the fight is won.
            NetLogicGame.Instance.sendTeamBossAdjustTeam(new System.Collections.Generic.List<uint> { (uint)CardMgr.Instance.CardList[0].ResID });
            NetLogicGame.Instance.sendTeamBossInfo();
            MainScreenSession.Until(() => MainRole.Instance.teambossTeam.Count == 1);
            using (Socket kof = CityRolesAndTeamButtonsTests.EnterAnotherRole(mSession.Server.Port, "擂台客"))
            using (Socket mate = CityRolesAndTeamButtonsTests.EnterAnotherRole(mSession.Server.Port, "同袍客"))
            {
                kof.Send(Writer.Packet(20, 13, new Writer().I32(440)));
                MainScreenSession.Click("UIRoot/TeamBossMatching/BtnStart");
                Launcher.Program.RunFramesPaced(30);
                Assert.StartsWith("正在匹配", MainScreenSession.Label("UIRoot/TeamBossMatching/PanelTips/Countdown"));
                mate.Send(Writer.Packet(34, 25, new Writer().U16(101)));
                mate.Send(Writer.Packet(16, 8, new Writer().U8(1).I32(101)));
                mate.Send(Writer.Packet(20, 13, new Writer().I32(450)));
                Paced(() => CoreEntry.InFightScene && MainRole.Instance.mapid == 450 && CoreEntry.gGameMgr.GetActorObjectByResID(9101) != null);
                ActorBase beast = CoreEntry.gGameMgr.GetActorObjectByResID(9101).GetComponent<ActorBase>();
                beast.OnDamage(beast.curHp, 0, true, new BehitParam { damgageInfo = new DamageParam { attackActorBase = CoreEntry.gTeamMgr.MainPlayer.GetComponent<ActorBase>() } });
                Paced(() => Launcher.Commands.Find("UI/UIRoot/Balance/TeamBossBalanceUI/ButtonReturn") != null);
                Assert.Equal(1, mSession.Server.Role(MainRole.Instance.name).teamBossTimes);
            }
            MainScreenSession.Frames(10);
            MainScreenSession.Click("UI/UIRoot/Balance/TeamBossBalanceUI/ButtonReturn");
            Paced(() => MainRole.Instance.mapid == 1 && !CoreEntry.InFightScene);
            // As the beasts' tests leave it: no fight's scene entry for a later room screen, no gifts in the bag.
            TeamBossMgr.Instance.SimulatedClientMapId(0);
            BagMgr.Instance.ClearData();
        }

        /// <summary>
        /// The daily instance (the main screen's battles, HuoDongItem3) shows each challenge's map awards; a take enters the
        /// challenge's map (3001); its monster falls, the server gives the map's award, the activity's result shows it and
        /// its OK goes back to the daily instance, where the server counted the take. Another role that stood in the city
        /// and leaves meanwhile takes nothing of the fight (its body came from the pool that held the role's hero's).
        /// </summary>
        [Fact]
        public void TheDailyChallengeEntersItsFightWhoseWinGivesTheMapsAward()
        {
            GameMgr.ActorViewDict.Clear();
            Socket other = CityRolesAndTeamButtonsTests.EnterAnotherRole(mSession.Server.Port, "路人客");
            // Its avatar stands in the city under its own handle.
            Paced(() => CoreEntry.gGameMgr.ActorBaseList.Exists(a => a.CardAttr != null && a.CardAttr.ServerHandle != 0 && a.CardAttr.ServerHandle != (ulong)MainRole.Instance.handle));
            MainScreenSession.Click("UIRoot/PanelMainUI/Items/RightRoot/RightRoot_icon_zhanyi");
            MainScreenSession.Until(() => Launcher.Commands.Find("UIRoot/HuoDong/Scroll/Grid/HuoDongItem3") != null);
            MainScreenSession.Click("UIRoot/HuoDong/Scroll/Grid/HuoDongItem3");
            MainScreenSession.Until(() => Launcher.Commands.Find("UIRoot/richangPanel/Items/Item0/Award0/number") != null && MainScreenSession.Label("UIRoot/richangPanel/Items/Item0/Award0/number") == "2");
            int ore = BagMgr.Instance.GetItemCountByItemID(302);
            MainScreenSession.Click("UIRoot/richangPanel/Items/Item0/BtnLingqu");
            Paced(() => CoreEntry.InFightScene && CoreEntry.GameStart && MainRole.Instance.mapid == 3001 && CoreEntry.gGameMgr.ActorBaseList.Exists(a => a.m_resID == 9001));
            other.Close();
            Launcher.Program.RunFramesPaced(30);
            foreach (ActorBase monster in CoreEntry.gGameMgr.ActorBaseList.FindAll(a => a.m_resID == 9001))
            {
                monster.OnDamage(monster.curHp, 0, false, null);
            }
            const string result = "UI/UIRoot/StageResult/PanelResultHuodong/";
            Paced(() => Launcher.Commands.Find(result + "BtnOk") != null && BagMgr.Instance.GetItemCountByItemID(302) == ore + 2);
            MainScreenSession.Click(result + "BtnOk");
            Paced(() => !CoreEntry.InFightScene && MainPanelMgr.Instance.CurPanelName == "richangPanel" && Launcher.Commands.Find("UIRoot/richangPanel/TaskCount") != null);
            MainScreenSession.Until(() => MainScreenSession.Label("UIRoot/richangPanel/TaskCount") == "2/3");
        }

        /// <summary>
        /// A campaign (the battles' HuoDongItem5) shows the week's takes; its stage's challenge, asked first below the stage's
        /// power, enters the stage's map (4001) when the server counts the take; the win gives the map's award in the activity's
        /// result, whose OK goes back to the campaigns with the take counted.
        /// </summary>
        [Fact]
        public void TheCampaignsChallengeEntersItsStagesFightAndCountsTheTake()
        {
            const string item = "UIRoot/ZhenZhan/Scroll/Grid/ZhengZhanHuoDongItem";
            MainScreenSession.Click("UIRoot/PanelMainUI/Items/RightRoot/RightRoot_icon_zhanyi");
            MainScreenSession.Until(() => Launcher.Commands.Find("UIRoot/HuoDong/Scroll/Grid/HuoDongItem5") != null);
            MainScreenSession.Click("UIRoot/HuoDong/Scroll/Grid/HuoDongItem5");
            MainScreenSession.Until(() => Launcher.Commands.Find(item + "/Times") != null && MainScreenSession.Label(item + "/Times") == "3/3");
            MainScreenSession.Click(item);
            MainScreenSession.Until(() => Launcher.Commands.Find("UIRoot/DifficultySelectUI/SmallBG/Grid/CopySpaceItem") != null);
            MainScreenSession.Click("UIRoot/DifficultySelectUI/SmallBG/Grid/CopySpaceItem");
            int ore = BagMgr.Instance.GetItemCountByItemID(302);
            MainScreenSession.Click("UIRoot/ConfirmTips/SmallBG/4001");
            Paced(() => CoreEntry.InFightScene && CoreEntry.GameStart && MainRole.Instance.mapid == 4001 && CoreEntry.gGameMgr.ActorBaseList.Exists(a => a.m_resID == 9001));
            foreach (ActorBase monster in CoreEntry.gGameMgr.ActorBaseList.FindAll(a => a.m_resID == 9001))
            {
                monster.OnDamage(monster.curHp, 0, false, null);
            }
            const string result = "UI/UIRoot/StageResult/PanelResultHuodong/";
            Paced(() => Launcher.Commands.Find(result + "BtnOk") != null && BagMgr.Instance.GetItemCountByItemID(302) == ore + 5);
            MainScreenSession.Click(result + "BtnOk");
            Paced(() => !CoreEntry.InFightScene && MainPanelMgr.Instance.CurPanelName == "ZhenZhan" && Launcher.Commands.Find(item + "/Times") != null);
            MainScreenSession.Until(() => MainScreenSession.Label(item + "/Times") == "2/3");
        }
    }
}
