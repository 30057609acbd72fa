extern alias server;
using System.Collections.Generic;
using RENNOTIA;
using UnityEngine;
using Xunit;
using TestGame = Game.Tests.Screens3Tests.Game;
using static Game.Tests.MainScreenSession;

namespace Game.Tests
{
    /// <summary>The siege duel's fight and its result, and the beasts' fight (issue 13, bf7), against the game server's stand-in.</summary>
    [Collection("Engine")]
    public class Battlefield7Tests
    {
        private const string Result = "UI/UIRoot/Battlefield/GongChengResult/Parent/";

        private static bool Active(string path)
        {
            GameObject go = Launcher.Commands.Find(path);
            return go != null && go.activeInHierarchy;
        }

        /// <summary>How many of an item the server holds for the role.</summary>
        private static int Held(TestGame g, int itemid)
        {
            int n = 0;
            foreach (server::GameServer.Item it in g.Server.Role(MainRole.Instance.name).items) if (it.itemid == itemid) n += it.count;
            return n;
        }

        private static void Click(TestGame g, string path)
        {
            Assert.StartsWith("ok", Launcher.Commands.Click(path));
            g.Frames(10);
        }

        /// <summary>A started game; the bag, which outlives an earlier game of the process, starts empty (and is emptied after the awards given).</summary>
        private static TestGame Start(int level)
        {
            CoreEntry.SetGamePage(CoreEntry.GAME_PAGE.LOGIN);
            BagMgr.Instance.ClearData();
            EngineLoop.Quit();
            CoreEntry.netMgr = null;
            return new TestGame(level);
        }

        /// <summary>The duel (GongChengUI's a2) matched with the server's opponent, its challenge pressed: the duel's map comes up.</summary>
        private static void EnterTheDuel(TestGame g)
        {
            MainPanelMgr.Instance.ShowPanel("GongChengUI");
            g.Frames(10);
            Click(g, "UIRoot/GongChengUI/Scroll/Grid/a2");
            g.Until(() => Active("UIRoot/SoloGongChengUI/Left/ButtonChallenge"));
            Click(g, "UIRoot/SoloGongChengUI/Left/ButtonChallenge");
            g.Until(() => CoreEntry.InFightScene && MainRole.Instance.mapid == 578 && CoreEntry.gChallengeTeamMgr.playerList.Count > 0
                && CoreEntry.gGameMgr.GetActorObjectByResID(9201) != null);
        }

        /// <summary>
        /// The duel's fight: one card a side and the enemy's camp behind its card. The enemy's card falls: the kill ends the
        /// duel (GongChengKillFinish), the camp falls after it, the map's goal is won and the server's end opens the siege
        /// result (GongChengResult): both sides' cards, the kills, the won tag and the win's awards that the server gives;
        /// its return leaves the fight for the siege battles' list.
        /// </summary>
        [Fact]
        public void TheDuelsKillTakesTheCampAndTheSiegeResultShowsItAndGoesBack()
        {
            using (TestGame g = Start(level: 50))
            {
                try
                {
                    int iron = Held(g, 302);
                    EnterTheDuel(g);
                    Assert.Single(CoreEntry.gTeamMgr.playerList);
                    ActorBase enemy = CoreEntry.gChallengeTeamMgr.playerList[0].GetComponent<ActorBase>();
                    enemy.hitActorObject = CoreEntry.gTeamMgr.MainPlayer;
                    enemy.OnDamage(enemy.curHp, 0, false, null);
                    g.Until(() => Active("UI/UIRoot/Battlefield/GongChengKillFinish/KillHeros"));
                    Assert.Equal("击杀敌方武将1次", Label("UI/UIRoot/Battlefield/GongChengKillFinish/KillHeros"));
                    g.Until(() => Active(Result + "Left/Score") && Active(Result + "Awards/1"));
                    Assert.Equal("DZ_sl_word", Launcher.Commands.Find(Result + "Tag").GetComponent<UISprite>().spriteName);
                    Assert.Equal("1", Label(Result + "Left/Score"));
                    Assert.Equal("1", Label(Result + "Left/GridMine/MatchBattleItemMine/Score"));
                    Assert.Equal("1", Label(Result + "Right/GridEnemy/MatchBattleItemEnemy/ScoreDead"));
                    Assert.Equal(302, Launcher.Commands.Find(Result + "Awards/0").GetComponent<SimpleItem>().mItemId);
                    Click(g, Result + "ButtonReturn");
                    g.Until(() => MainRole.Instance.mapid == 1 && MainPanelMgr.Instance.CurPanelName == "GongChengUI");
                    Assert.Equal(iron + 2, Held(g, 302));
                }
                finally
                {
                    // The duel's fight type, which nothing in the game sets back, is put back for the tests that follow.
                    PvpPlayerDataSource.Instance.GongChengType = PvpPlayerDataSource.GONGCHENG_TYPE.NORMAL;
                    BagMgr.Instance.ClearData();
                }
            }
        }

        /// <summary>The role's card falls in the duel: the own camp falls after it, the result shows the loss and the server gives nothing.</summary>
        [Fact]
        public void TheDuelLostTakesTheOwnCampAndTheResultGivesNoAward()
        {
            using (TestGame g = Start(level: 50))
            {
                try
                {
                    int iron = Held(g, 302);
                    EnterTheDuel(g);
                    ActorBase mine = CoreEntry.gTeamMgr.MainPlayer.GetComponent<ActorBase>();
                    mine.hitActorObject = CoreEntry.gChallengeTeamMgr.playerList[0];
                    mine.OnDamage(mine.curHp, 0, false, null);
                    g.Until(() => Active(Result + "Left/Score"));
                    g.Frames(30);
                    Assert.Equal("DZ_sb_word", Launcher.Commands.Find(Result + "Tag").GetComponent<UISprite>().spriteName);
                    Assert.Equal("1", Label(Result + "Right/Score"));
                    Assert.False(Active(Result + "Awards/0"));
                    Click(g, Result + "ButtonReturn");
                    g.Until(() => MainRole.Instance.mapid == 1 && MainPanelMgr.Instance.CurPanelName == "GongChengUI");
                    Assert.Equal(iron, Held(g, 302));
                }
                finally
                {
                    PvpPlayerDataSource.Instance.GongChengType = PvpPlayerDataSource.GONGCHENG_TYPE.NORMAL;
                    BagMgr.Instance.ClearData();
                }
            }
        }

        private const string Balance = "UI/UIRoot/Balance/TeamBossBalanceUI/";

        /// <summary>
        /// The first beast's hall, the role's first card sent, a room hosted and started: the server puts the room into the
        /// beast's map (4201), where the sent card stands against the beast.
        /// </summary>
        internal static void StartTheBeastsFight(TestGame g)
        {
            MainPanelMgr.Instance.ShowPanel("PKPanel");
            g.Frames(10);
            Click(g, "UIRoot/PKPanel/Scroll/Grid/a3");
            g.Until(() => Launcher.Commands.Find("UIRoot/TeamBossSelectUI/Info/GridBossInfo/0") != null);
            Click(g, "UIRoot/TeamBossSelectUI/Info/GridBossInfo/0");
            Click(g, "UIRoot/TeamBossSelectUI/ButtonEnter");
            Click(g, "UIRoot/TeamBossHallUI/Team/ButtonAdjust");
            string card = "UIRoot/TeamBossAdjustUI/SmallBG/Scroll/GridHeroes/" + CardMgr.Instance.CardList[0].ResID;
            g.Until(() => Launcher.Commands.Find(card) != null);
            Click(g, card);
            Click(g, "UIRoot/TeamBossAdjustUI/SmallBG/ButtonOK");
            g.Until(() => Launcher.Commands.Find("UIRoot/TeamBossHallUI/Team/GridHeroes/TeamSetItemEx") != null);
            Click(g, "UIRoot/TeamBossHallUI/Rooms/ButtonCreate");
            g.Until(() => Active("UIRoot/TeamBossRoomUI/ButtonStart"));
            Click(g, "UIRoot/TeamBossRoomUI/ButtonStart");
            g.Until(() => CoreEntry.InFightScene && MainRole.Instance.mapid == 4201 && CoreEntry.gTeamMgr.playerList.Count > 0
                && CoreEntry.gGameMgr.GetActorObjectByResID(9101) != null);
        }

        /// <summary>
        /// The beasts' fight: the room's start enters the beast's map with the card sent; its hits go to the server, which
        /// takes the beast's blood; at none the fight is won: the result (TeamBossBalanceUI) names the role first by hurt
        /// and the last blow, with their gifts, which the server gives; its return leaves for the beasts' screen.
        /// </summary>
        [Fact]
        public void TheBeastsFightIsWonWhenTheServerCountsTheBeastsBloodGoneAndGoesBack()
        {
            using (TestGame g = Start(level: 25))
            {
                int souls = Held(g, 801);
                StartTheBeastsFight(g);
                Assert.Equal(CardMgr.Instance.CardList[0].ResID, CoreEntry.gTeamMgr.MainPlayer.GetComponent<ActorBase>().CardAttr.ResID);
                ActorBase beast = CoreEntry.gGameMgr.GetActorObjectByResID(9101).GetComponent<ActorBase>();
                BehitParam hit = new BehitParam();
                hit.damgageInfo = new DamageParam();
                hit.damgageInfo.attackActorBase = CoreEntry.gTeamMgr.MainPlayer.GetComponent<ActorBase>();
                beast.OnDamage(beast.curHp, 0, true, hit);
                g.Until(() => Active(Balance + "ButtonReturn"));
                g.Frames(10);
                Assert.Equal("白金奖励", Label(Balance + "LabelAward"));
                Assert.Equal("第一名:" + MainRole.Instance.name, Label(Balance + "Ranks/LabelName0"));
                Assert.Equal("最后一击:" + MainRole.Instance.name, Label(Balance + "LastHit/Name"));
                Assert.Equal(2, Launcher.Commands.Find(Balance + "Ranks/GridAward0").transform.childCount);
                g.Until(() => Held(g, 801) == souls + 10);
                Click(g, Balance + "ButtonReturn");
                g.Frames(150);
                g.Until(() => MainRole.Instance.mapid == 1 && MainPanelMgr.Instance.CurPanelName == "TeamBossSelectUI");
                BagMgr.Instance.ClearData();
            }
        }

        /// <summary>The card sent falls to the beast: the server counts the role's cards fallen and ends the fight lost (the fail result), using no run.</summary>
        [Fact]
        public void TheBeastsFightIsLostWhenTheServerCountsEveryCardSentFallen()
        {
            using (TestGame g = Start(level: 25))
            {
                StartTheBeastsFight(g);
                ActorBase mine = CoreEntry.gTeamMgr.MainPlayer.GetComponent<ActorBase>();
                BehitParam hit = new BehitParam();
                hit.damgageInfo = new DamageParam();
                hit.damgageInfo.attackActorBase = CoreEntry.gGameMgr.GetActorObjectByResID(9101).GetComponent<ActorBase>();
                mine.OnDamage(mine.curHp, 0, false, hit);
                g.Until(() => Active("UI/UIRoot/StageResult/PanelResultFail/BtnOk"));
                Assert.False(Active(Balance + "ButtonReturn"));
                Assert.Equal(3, g.Server.Role(MainRole.Instance.name).teamBossRuns);
            }
        }
    }
}
