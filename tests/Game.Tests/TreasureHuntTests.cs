using RENNOTIA;
using UnityEngine;
using Xunit;
using TestGame = Game.Tests.ModesTests.Game;
using static Game.Tests.MainScreenSession;

namespace Game.Tests
{
    /// <summary>
    /// The treasure hunt's compose and truce (the battles screen's 夺宝 opens it), its snatches and the beasts'
    /// rooms, opened from the game's own screens after a login against the game server's stand-in.
    /// </summary>
    [Collection("Engine")]
    public class TreasureHuntTests
    {
        /// <summary>A started game; the bag, which outlives an earlier game of the process, starts empty (and is emptied after the pieces taken).</summary>
        private static TestGame Start(int level)
        {
            CoreEntry.SetGamePage(CoreEntry.GAME_PAGE.LOGIN);
            BagMgr.Instance.ClearData();
            return new TestGame(level);
        }

        private static void Click(TestGame g, string path)
        {
            Assert.StartsWith("ok", Launcher.Commands.Click(path));
            g.Frames(10);
        }

        /// <summary>The battles screen's 夺宝 (Activity row 2) opens the hunt, DuoBaoUI.</summary>
        private static void OpenHunt(TestGame g)
        {
            MainPanelMgr.Instance.ShowPanel("HuoDong");
            g.Frames(10);
            Click(g, "UIRoot/HuoDong/Scroll/Grid/HuoDongItem2");
            Assert.Equal("DuoBaoUI", MainPanelMgr.Instance.CurPanelName);
        }

        /// <summary>
        /// The hunt from the battles screen: each missing piece of the treasure is taken from the weaker robot (the sweep of
        /// a role at Duobao5timesLvl), then the treasure is composed: the server takes the pieces and gives it, and the
        /// screen shows it (no 合成失败).
        /// </summary>
        [Fact]
        public void HuntComposesTheTreasureOnceItsPiecesAreTaken()
        {
            using (TestGame g = Start(level: 30))
            {
                const string sweep = "UIRoot/DuoBaoEnemyUI/SmallBG/Scroll/Grid/10/ButtonSweep";
                OpenHunt(g);
                foreach (int piece in new[] { 1001, 1002, 1003 })
                {
                    Click(g, "UIRoot/DuoBaoUI/Container/Parts/" + piece);
                    g.Until(() => Launcher.Commands.Find(sweep) != null);
                    // The target's row, built from the server's list, takes touches from its Start (the next frame) on.
                    g.Until(() => Launcher.Commands.Find(sweep).GetComponent<UIEventListener>()?.onClick != null);
                    Click(g, sweep);
                    g.Until(() => BagMgr.Instance.GetItemCountByItemID(piece) == 1 && Launcher.Commands.Find("UIRoot/DuoBaoSweepUI/SmallBG/ButtonFinish") != null);
                    Click(g, "UIRoot/DuoBaoSweepUI/SmallBG/ButtonFinish");
                }
                Click(g, "UIRoot/DuoBaoUI/Container/ButtonCompose");
                g.Until(() => Launcher.Commands.Find("UIRoot/DuoBaoBookInfo/SmallBG/Name") != null);
                Assert.Null(TipText());
                Assert.Equal(1, BagMgr.Instance.GetItemCountByItemID(1103));
                Assert.Equal(0, BagMgr.Instance.GetItemCountByItemID(1001));
                MainPanelMgr.Instance.HideDialog("DuoBaoBookInfo", true);
                MainPanelMgr.Instance.GetPanel("DuoBaoUI").Hide(true);
                BagMgr.Instance.ClearData();
            }
        }

        /// <summary>
        /// The truce: a token's button buys it for its price and the server's truce time counts down on the hunt; a token
        /// dearer than the yuanbao left opens the recharge instead.
        /// </summary>
        [Fact]
        public void TruceIsBoughtForItsPriceAndRefusedWithoutTheYuanbao()
        {
            using (TestGame g = Start(level: 10))
            {
                const string truce = "UIRoot/DuoBaoMianZhanUI/SmallBG/Grid/";
                OpenHunt(g);
                g.Until(() => MainRole.Instance.yuanbao == 50);
                Click(g, "UIRoot/DuoBaoUI/ButtonMianZhan");
                g.Until(() => Launcher.Commands.Find(truce + "1/1") != null);
                Assert.Equal("20", Label(truce + "1/Price"));
                Click(g, truce + "1/1");
                g.Until(() => MainRole.Instance.yuanbao == 30);
                g.Until(() => Launcher.Commands.Find("UIRoot/DuoBaoUI/MianZhan/LeftTime") != null && Label("UIRoot/DuoBaoUI/MianZhan/LeftTime").StartsWith("00:59:"));
                Click(g, truce + "2/2");
                Assert.NotNull(Launcher.Commands.Find("UIRoot/TipsChongZhi"));
                Assert.Equal(30, MainRole.Instance.yuanbao);
                MainPanelMgr.Instance.HideAllDialog();
                MainPanelMgr.Instance.GetPanel("DuoBaoUI").Hide(true);
            }
        }

        /// <summary>
        /// The pieces' screen (a task's goto opens it) shows the treasure's pieces the bag holds; a missing one lists the
        /// server's targets, and a challenge fights the snatch. Each snatch gives the day's points: at 100 the award is
        /// claimed once (money from the server), and claiming again is refused. The record lists the snatches.
        /// </summary>
        [Fact]
        public void PiecesScreenSnatchesGivePointsWhoseAwardIsClaimedOnce()
        {
            using (TestGame g = Start(level: 10))
            {
                const string enemy = "UIRoot/DuoBaoEnemyUI/SmallBG/Scroll/Grid/10/";
                AchieveMgr.Instance.OnGoToActiveTarget("DuoBaoUI");
                g.Frames(10);
                Assert.Equal("0", Label("UIRoot/DuoBaoUI/Container/Parts/1003/Number"));
                for (int round = 0; round < 2; round++)
                {
                    Click(g, "UIRoot/DuoBaoUI/Container/Parts/1003");
                    g.Until(() => Launcher.Commands.Find(enemy + "Name") != null);
                    Assert.Equal("黑山贼", Label(enemy + "Name"));
                    SnatchFightTests.FightTheSnatch(g, win: true);
                    g.Until(() => MainRole.Instance.huoli == 98 - 2 * round);
                }
                g.Until(() => DuoBaoMgr.Instance.GetDuoBaoPoint() == 100);
                Click(g, "UIRoot/DuoBaoUI/ButtonRecord");
                g.Until(() => Launcher.Commands.Find("UIRoot/DuoBaoRecordUI/SmallBG/Scroll/Grid/DuoBaoRecordItem/Label0") != null);
                Assert.Contains("白波军", Label("UIRoot/DuoBaoRecordUI/SmallBG/Scroll/Grid/DuoBaoRecordItem/Label0"));
                Click(g, "UIRoot/DuoBaoRecordUI/大黑背景");
                Click(g, "UIRoot/DuoBaoUI/ButtonJiFen");
                Assert.Equal("100", Label("UIRoot/DuoBaoPointAwardPanel/ScaleContainer/LabelCurrPoint"));
                int money = MainRole.Instance.money;
                Click(g, "UIRoot/DuoBaoPointAwardPanel/ScaleContainer/ButtonGetAward");
                g.Until(() => MainRole.Instance.money == money + 1000);
                g.Until(() => !DuoBaoMgr.Instance.IsAlreadyReceive(1));
                Click(g, "UIRoot/DuoBaoPointAwardPanel/ScaleContainer/ButtonGetAward");
                Assert.Equal("没有可领取奖励", TipText());
                NetLogicGame.Instance.SendReqDouBaoJifenAward(1);
                g.Frames(10);
                Assert.Equal(money + 1000, MainRole.Instance.money);
                MainPanelMgr.Instance.GetPanel("DuoBaoUI").Hide(true);
                BagMgr.Instance.ClearData();
            }
        }

        /// <summary>
        /// A beast's hall refuses a room until a card is sent; the team screen sends the role's card to the server,
        /// the hall shows it, and a room hosted by the role opens with it. Another role (of another account, logged
        /// in on the same server) finds that room in its hall and joins it, the host in a seat, without the host's start. Back in its hall
        /// the second role has left the room to its host; a room that is not there is refused as full.
        /// </summary>
        [Fact]
        public void BeastHallSendsTheTeamHostsARoomAndAnotherRoleJoinsIt()
        {
            using (TestGame g = Start(level: 25))
            {
                const string hall = "UIRoot/TeamBossHallUI/";
                OpenHall(g);
                Click(g, hall + "Rooms/ButtonCreate");
                Assert.Equal("至少要上阵一名武将", TipText());
                SendFirstCard(g);
                Click(g, hall + "Rooms/ButtonCreate");
                g.Until(() => MainPanelMgr.Instance.CurPanelName == "TeamBossRoomUI");
                string host = MainRole.Instance.name;
                int hostId = (int)MainRole.Instance.actorid;
                g.Until(() => Label("UIRoot/TeamBossRoomUI/Roles/Role1/LabelBG/Label") == host);
                int room = TeamBossHallUI.RoomId;

                // A second role logs in on the same server, as the net layer does at login.
                NetLogicLogin.Instance.username = "s5b" + System.Guid.NewGuid().ToString("N").Substring(0, 8);
                NetLogicActor.Instance.m_actorRandomName = string.Empty;
                MainRole.Instance.mapid = 0;
                NetLogicLogin.Instance.connectLogin();
                g.Until(() => NetLogicActor.Instance.m_actorRandomName.Length > 0);
                NetLogicActor.Instance.sendCreateActor(1, NetLogicActor.Instance.m_actorRandomName, 1);
                g.Until(() => MainRole.Instance.mapid == 1 && MainRole.Instance.name != host);
                g.Frames(10);
                MainRole.Instance.level = 25;
                OpenHall(g);
                SendFirstCard(g);
                g.Until(() => Launcher.Commands.Find(hall + "Rooms/Scroll/GridRoom/" + room) != null);
                Assert.Equal(host, Label(hall + "Rooms/Scroll/GridRoom/" + room + "/LabelHostName"));
                Assert.Equal("1/3", Label(hall + "Rooms/Scroll/GridRoom/" + room + "/LabelPlayerNumber"));
                // The host seen before it sent its cards (as the city shows it): an older view without them.
                var hostRole = g.Server.Role(host);
                var sent = hostRole.teamBossJoins;
                hostRole.teamBossJoins = new System.Collections.Generic.List<int>();
                GameMgr.ActorViewDict.Remove(hostId);
                NetLogicGame.Instance.sendReqActorViewData((uint)hostId, 2);
                g.Until(() => GameMgr.ActorViewDict.ContainsKey(hostId));
                hostRole.teamBossJoins = sent;
                Click(g, hall + "Rooms/Scroll/GridRoom/" + room + "/" + room);
                g.Until(() => MainPanelMgr.Instance.CurPanelName == "TeamBossRoomUI");
                // The host starts the fight; a role that joined has no start.
                g.Until(() => TeamBossRoomUI.EnterRoomInitData != null && TeamBossRoomUI.EnterRoomInitData.tbjoins.Count == 1);
                // The host's seat is named from its view, which holds the cards it sends to the beasts.
                g.Until(() => Label("UIRoot/TeamBossRoomUI/Roles/Role2/LabelBG/Label") == host);
                Assert.Null(Launcher.Commands.Find("UIRoot/TeamBossRoomUI/ButtonStart"));
                MainPanelMgr.Instance.ShowPanel("TeamBossHallUI");
                g.Frames(10);
                g.Until(() => Label(hall + "Rooms/Scroll/GridRoom/" + room + "/LabelPlayerNumber") == "1/3");
                NetLogicGame.Instance.sendEnterTeamBossRoom(room + 1, TeamBossHallUI.MapId);
                g.Until(() => TipText() == "房间已满");
            }
        }

        /// <summary>The contests' screen, the first beast, its hall.</summary>
        internal static void OpenHall(TestGame g)
        {
            MainPanelMgr.Instance.ShowPanel("PKPanel");
            g.Frames(10);
            Click(g, "UIRoot/PKPanel/Scroll/Grid/a3");
            g.Until(() => Launcher.Commands.Find("UIRoot/TeamBossSelectUI/Info/GridBossInfo/0") != null);
            // The enter button reads the day's runs, which the server's answer brings (and shows).
            g.Until(() => Label("UIRoot/TeamBossSelectUI/Info/LabelTotalLeftTimes") == "今天剩余次数: 3");
            Click(g, "UIRoot/TeamBossSelectUI/Info/GridBossInfo/0");
            Click(g, "UIRoot/TeamBossSelectUI/ButtonEnter");
            Assert.Equal("TeamBossHallUI", MainPanelMgr.Instance.CurPanelName);
        }

        /// <summary>The hall's team screen: the role's first card is put in and the team sent; the hall shows it.</summary>
        private static void SendFirstCard(TestGame g)
        {
            Click(g, "UIRoot/TeamBossHallUI/Team/ButtonAdjust");
            string card = "UIRoot/TeamBossAdjustUI/SmallBG/Scroll/GridHeroes/" + CardMgr.Instance.CardList[0].ResID;
            g.Until(() => Launcher.Commands.Find(card) != null);
            Click(g, card);
            Click(g, "UIRoot/TeamBossAdjustUI/SmallBG/ButtonOK");
            g.Until(() => Launcher.Commands.Find("UIRoot/TeamBossHallUI/Team/GridHeroes/TeamSetItemEx") != null);
        }

        private static string TipText()
        {
            Tips tips = MainPanelMgr.Instance.GetPanel("Tips") as Tips;
            return tips != null && tips.gameObject.activeInHierarchy ? tips.mContent.text : null;
        }
    }

    /// <summary>The treasure hunt's snatch fights, their result and the sweep, against the game server's stand-in.</summary>
    [Collection("Engine")]
    public class SnatchFightTests
    {
        private const string Enemy = "UIRoot/DuoBaoEnemyUI/SmallBG/Scroll/Grid/9/", Weaker = "UIRoot/DuoBaoEnemyUI/SmallBG/Scroll/Grid/10/", Result = "UI/UIRoot/IndianaPanel/DuoBaoResult/";

        private static bool Active(string path)
        {
            GameObject go = Launcher.Commands.Find(path);
            return go != null && go.activeInHierarchy;
        }

        private static void Click(TestGame g, string path)
        {
            Assert.StartsWith("ok", Launcher.Commands.Click(path));
            g.Frames(10);
        }

        /// <summary>A started game: no connection, page or bag that an earlier test of the process left stays.</summary>
        private static TestGame Start(int level)
        {
            CoreEntry.SetGamePage(CoreEntry.GAME_PAGE.LOGIN);
            EngineLoop.Quit();
            CoreEntry.netMgr = null;
            BagMgr.Instance.ClearData();
            return new TestGame(level);
        }

        /// <summary>The pieces' screen (a task's goto) and the targets of treasure 1003's missing piece: robot 9 stronger than the role's team, robot 10 weaker.</summary>
        internal static void OpenTargets(TestGame g)
        {
            AchieveMgr.Instance.OnGoToActiveTarget("DuoBaoUI");
            g.Frames(10);
            Click(g, "UIRoot/DuoBaoUI/Container/Parts/1003");
            g.Until(() => Launcher.Commands.Find(Enemy + "Name") != null);
        }

        /// <summary>
        /// A snatch's fight, entered after its challenge (map 6001): one side falls, the server's end shows DuoBaoResult;
        /// a won fight's return waits for a card to be turned; the return leaves the fight for the pieces' screen. Returns the main
        /// award's text and the turned card's.
        /// </summary>
        internal static string[] FightTheSnatch(TestGame g, bool win)
        {
            // The target's row, built from the server's list, takes touches from its Start (the next frame) on.
            g.Until(() => Launcher.Commands.Find(Enemy + "ButtonChallenge").GetComponent<UIEventListener>()?.onClick != null);
            Click(g, Enemy + "ButtonChallenge");
            g.Until(() => CoreEntry.InFightScene && MainRole.Instance.mapid == 6001 && CoreEntry.gChallengeTeamMgr.playerList.Count > 0);
            g.Until(() => PvpPlayerDataSource.Instance.FightStart);
            foreach (GameObject go in (win ? CoreEntry.gChallengeTeamMgr.playerList : CoreEntry.gTeamMgr.playerList).ToArray())
            {
                ActorBase a = go.GetComponent<ActorBase>();
                a.OnDamage(a.curHp, 0, false, null);
            }
            g.Until(() => Active(Result + (win ? "Win/FanPai/Grid/1" : "Fail")));
            g.Frames(10);
            string[] award = new string[2];
            if (win)
            {
                Assert.False(Active(Result + "ButtonReturn"));
                Click(g, Result + "Win/FanPai/Grid/1");
                g.Until(() => Active(Result + "ButtonReturn"));
                Assert.True(Active(Result + "Win/FanPai/Grid/0/Award/Name"));
                award = new[] { Label(Result + "Win/LabelMainAward"), Label(Result + "Win/FanPai/Grid/1/Award/Name") };
            }
            Click(g, Result + "ButtonReturn");
            g.Until(() => MainRole.Instance.mapid == 1 && MainPanelMgr.Instance.CurPanelName == "DuoBaoUI");
            return award;
        }

        /// <summary>
        /// The challenge of a robot enters the snatch's fight; the robot's team falls, the server's end shows the result:
        /// the first win misses the piece (the robots' rate is one in two), the card turned shows the server's award
        /// (in the bag), and the return goes back to the pieces' screen; the second win takes the piece, and the day's
        /// points it reached claim their award from its row.
        /// </summary>
        [Fact]
        public void ASnatchsChallengeEntersItsFightWhoseEndShowsTheResultAndGoesBack()
        {
            using (TestGame g = Start(level: 10))
            {
                OpenTargets(g);
                int stones = BagMgr.Instance.GetItemCountByItemID(302);
                string[] award = FightTheSnatch(g, win: true);
                Assert.Equal("未抢夺到碎片", award[0]);
                Assert.Contains(Configs.CsvLoader.GetRecordItemDesc(302).itemName, award[1]);
                Assert.Equal(stones + 2, BagMgr.Instance.GetItemCountByItemID(302));
                Click(g, "UIRoot/DuoBaoUI/Container/Parts/1003");
                g.Until(() => Launcher.Commands.Find(Enemy + "Name") != null);
                Assert.StartsWith("恭喜获得碎片", FightTheSnatch(g, win: true)[0]);
                g.Until(() => BagMgr.Instance.GetItemCountByItemID(1003) == 1);
                Assert.Equal(96, MainRole.Instance.huoli);
                // The two snatches' 100 points reach the day's award: its row shows its award (UI/Prefabs/item/CommonItem) and claims it.
                g.Until(() => DuoBaoMgr.Instance.GetDuoBaoPoint() == 100);
                Click(g, "UIRoot/DuoBaoUI/ButtonJiFen");
                DuoBaoPointAwardItem row = System.Array.Find(Launcher.Commands.Find("UIRoot/DuoBaoPointAwardPanel").GetComponentsInChildren<DuoBaoPointAwardItem>(), r => r.m_AwardParent.activeSelf);
                Assert.Equal(1, row.m_AwardGrid.transform.childCount);
                int money = MainRole.Instance.money;
                UICamera.Notify(row.m_CanReceive, "OnClick", null);
                g.Until(() => MainRole.Instance.money == money + 1000);
                MainPanelMgr.Instance.GetPanel("DuoBaoPointAwardPanel").Hide(true);
                MainPanelMgr.Instance.GetPanel("DuoBaoUI").Hide(true);
                BagMgr.Instance.ClearData();
            }
        }

        /// <summary>A fallen team loses the snatch: the fail box and the return, no piece.</summary>
        [Fact]
        public void AFallenTeamLosesTheSnatch()
        {
            using (TestGame g = Start(level: 10))
            {
                OpenTargets(g);
                FightTheSnatch(g, win: false);
                Assert.Equal(0, BagMgr.Instance.GetItemCountByItemID(1003));
                MainPanelMgr.Instance.GetPanel("DuoBaoUI").Hide(true);
                BagMgr.Instance.ClearData();
            }
        }

        /// <summary>
        /// A team stronger than the robot (GlobalConfigure's power_* weigh its cards) at the VIP level of Duobao5timesVip is
        /// offered the sweep: without the huoli it is refused before any request; else five snatches without a fight,
        /// answered by the server until the piece is taken (the second), their day's points shown on the points' panel.
        /// </summary>
        [Fact]
        public void AStrongerTeamSweepsTheSnatchAndOneWithoutHuoliIsRefused()
        {
            using (TestGame g = Start(level: 10))
            {
                MainRole.Instance.viplevel = 3;
                OpenTargets(g);
                // The weaker target's row, built from the server's list, takes touches from its Start (the next frame) on.
                g.Until(() => Launcher.Commands.Find(Weaker + "ButtonSweep").GetComponent<UIEventListener>()?.onClick != null);
                Assert.Equal("抢夺", Label(Enemy + "ButtonChallenge/Label"));
                Assert.False(Active(Enemy + "ButtonSweep"));
                Assert.Equal("一键抢夺", Label(Weaker + "ButtonChallenge/Label"));
                MainRole.Instance.huoli = 1;
                Click(g, Weaker + "ButtonSweep");
                Assert.Equal("精力不足", Label("UIRoot/Tips/Content"));
                Assert.Null(Launcher.Commands.Find("UIRoot/DuoBaoSweepUI"));
                MainRole.Instance.huoli = 100;
                Click(g, Weaker + "ButtonSweep");
                g.Until(() => BagMgr.Instance.GetItemCountByItemID(1003) == 1 && Active("UIRoot/DuoBaoSweepUI/SmallBG/ButtonFinish"));
                Assert.Equal(96, MainRole.Instance.huoli);
                Assert.False(CoreEntry.InFightScene);
                MainPanelMgr.Instance.HideDialog("DuoBaoSweepUI", true);
                // The server sends the day's points with each snatch: the points' panel shows the two's 100.
                Click(g, "UIRoot/DuoBaoUI/ButtonJiFen");
                Assert.Equal("100", Label("UIRoot/DuoBaoPointAwardPanel/ScaleContainer/LabelCurrPoint"));
                MainPanelMgr.Instance.GetPanel("DuoBaoPointAwardPanel").Hide(true);
                MainPanelMgr.Instance.GetPanel("DuoBaoUI").Hide(true);
                BagMgr.Instance.ClearData();
            }
        }
    }
}
