using RENNOTIA;
using UnityEngine;
using Xunit;
using TestGame = Game.Tests.Screens3Tests.Game;
using static Game.Tests.MainScreenSession;

namespace Game.Tests
{
    /// <summary>The expedition's reroll, prize and reset, and the mine's detail, team, challenge and claim (issue 13), against the game server's stand-in.</summary>
    [Collection("Engine")]
    public class Modes13bTests
    {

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

        /// <summary>A started game: the game's statics, which an earlier test of the process may have left in a fight, back on the login page first.</summary>
        private static TestGame Start(int level)
        {
            CoreEntry.SetGamePage(CoreEntry.GAME_PAGE.LOGIN);
            return new TestGame(level);
        }

        /// <summary>
        /// The expedition's reroll takes the server's next abilities at the table's price; a passed stage's box gives the
        /// server's prize and moves the expedition on; its one reset of the day starts it over, and a second is refused
        /// (the server keeps the stage passed since).
        /// </summary>
        [Fact]
        public void ExpeditionRerollsTheAbilitiesGivesThePassedStagesPrizeAndResetsOnce()
        {
            using (TestGame g = Start(level: 20))
            {
                const string ui = "UIRoot/YuanZhengUI/", ready = "UIRoot/ChallengeReady/SmallBG/";
                ((PlayerAttr)CardMgr.Instance.CurTeam[0]).SetLevel(20);
                YuanZhengMgr.Instance.InitTeamData();
                MainPanelMgr.Instance.ShowPanel("HuoDong");
                g.Frames(10);
                Click(g, "UIRoot/HuoDong/Scroll/Grid/HuoDongItem8");
                g.Until(() => Launcher.Commands.Find(ui + "Enemy/LabelPower") != null && Label(ui + "Enemy/LabelPower") == "5000");
                Click(g, ui + "Right/ButtonChallenge");
                Click(g, ready + "ButtonUse");
                g.Until(() => Label(ready + "Buffs/1/Desc") == "破甲");
                Assert.Equal("20", Label(ready + "ButtonUse/LabelPrice"));
                g.Until(() => MainRole.Instance.yuanbao == 40);

                // Stage 1 is fought and won.
                MainPanelMgr.Instance.HideDialog("ChallengeReady");
                g.Frames(5);
                Fights5Tests.FightTheExpeditionsStage(g, win: true);
                g.Until(() => Active(ui + "Scroll View/Grid/0/SpriteBox/SpriteHint"));
                int money = MainRole.Instance.money;
                Click(g, ui + "Scroll View/Grid/0");
                g.Until(() => Label(ui + "Right/LabelNameCur") == "第2/3关");
                Assert.Equal(money + 1000, MainRole.Instance.money);

                Click(g, ui + "Right/ButtonReset");
                g.Until(() => Label(ui + "Right/LabelNameCur") == "第1/3关" && Label(ui + "Right/LabelResetTimes") == "剩余重置次数: 0");
                Fights5Tests.FightTheExpeditionsStage(g, win: true);
                Click(g, ui + "Right/ButtonReset");
                g.Until(() => Active(ui + "Scroll View/Grid/0/SpriteBox/SpriteHint"));
                Assert.Equal("剩余重置次数: 0", Label(ui + "Right/LabelResetTimes"));
            }
        }

        /// <summary>
        /// A mine's detail shows its row and robot and the server's attempts left; its challenge opens the team (the
        /// role's team first), refuses an empty one, sends the team, then the challenge, which the server allows (its fight,
        /// map 808); won, the screen asks to move in, and its claim makes the mine the role's.
        /// </summary>
        [Fact]
        public void MineDetailSetsTheTeamChallengesAndClaimsTheWonMine()
        {
            using (TestGame g = Start(level: 25))
            {
                const string mine = "UIRoot/MinecrackPanel/", seat = mine + "Area/Grid/MiningAreaPanel/Seat1/SIngleMiningBtn";
                const string detail = mine + "SelectMiningBtnDesPanel/", team = detail + "CommonTeamSetUI/";
                MainPanelMgr.Instance.ShowPanel("PKPanel");
                g.Frames(10);
                Click(g, "UIRoot/PKPanel/Scroll/Grid/a9");
                g.Until(() => Launcher.Commands.Find(seat + "/Name") != null && MiningcrackData.Instance.mMineralWarcraftSeftData.warnum == 5);
                Click(g, seat);
                Assert.Equal("初级矿一", Label(detail + "Name"));
                Assert.Equal("剩余挑战次数：5", Label(detail + "AtkTimes"));
                Assert.Equal(Label(seat + "/Name"), Label(detail + "RoleName"));
                Click(g, detail + "AtkBtn");
                string card = team + "Cards/Scroll/Grid/TeamSetSingleRoleItem";
                Assert.True(Active(card + "/Select"));
                Click(g, card);
                Click(g, team + "GoBtn");
                Assert.Equal("请选择队伍", ((Tips)MainPanelMgr.Instance.GetPanel("Tips")).mContent.text);
                Click(g, card);
                Click(g, team + "GoBtn");
                g.Until(() => MiningcrackData.Instance.mMiningIndex == 101 && CoreEntry.PanelNameBeforeEnterGame == "MinecrackPanel");

                // The fight is won and its result's return goes back to the mine's screen; the mine's fight type, which
                // nothing in the game sets back, is put back for the tests that follow.
                string robot = MiningcrackData.Instance.TempKuangDongRoleName;
                Fights5Tests.WinTheMinesFight(g);
                PvpPlayerDataSource.Instance.GongChengType = PvpPlayerDataSource.GONGCHENG_TYPE.NORMAL;
                g.Until(() => Active(mine + "SelectMinecrackMsgBox"));
                Assert.Contains(robot, Label(mine + "SelectMinecrackMsgBox/Msg"));
                Assert.Equal("[aeccff]当日剩余次数[-]：[25ea00]3/3[-]", Label(mine + "SelectMinecrackMsgBox/LeftNum"));
                g.Frames(2);
                Click(g, mine + "SelectMinecrackMsgBox/SureBtn");
                g.Until(() => Label(seat + "/Name") == MainRole.Instance.name && MiningcrackData.Instance.mMineralWarcraftSeftData.holdnum == 2);
                Assert.Equal(4, MiningcrackData.Instance.mMineralWarcraftSeftData.warnum);
            }
        }
    }
}
