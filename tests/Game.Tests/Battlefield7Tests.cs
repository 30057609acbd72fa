using System.Collections.Generic;
using RENNOTIA;
using UnityEngine;
using Xunit;
using TestGame = Game.Tests.Screens3Tests.Game;
using static Game.Tests.MainScreenSession;

namespace Game.Tests
{
    /// <summary>The siege duel's fight and its result (issue 13, bf7), against the game server's stand-in.</summary>
    [Collection("Engine")]
    public class Battlefield7Tests
    {
        private const string Result = "UI/UIRoot/Battlefield/GongChengResult/Parent/";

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

        private static TestGame Start(int level)
        {
            CoreEntry.SetGamePage(CoreEntry.GAME_PAGE.LOGIN);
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
                && CoreEntry.gGameMgr.GetActorObjectByResID(9001) != null);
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
                    Assert.NotNull(BagMgr.Instance.GetItemByItemID(302));
                }
                finally
                {
                    // The duel's fight type, which nothing in the game sets back, is put back for the tests that follow.
                    PvpPlayerDataSource.Instance.GongChengType = PvpPlayerDataSource.GONGCHENG_TYPE.NORMAL;
                }
            }
        }
    }
}
