using System.Collections.Generic;
using RENNOTIA;
using UnityEngine;
using Xunit;
using TestGame = Game.Tests.Screens3Tests.Game;
using static Game.Tests.MainScreenSession;

namespace Game.Tests
{
    /// <summary>The conquest's chapter map, its stages' challenge and the sweep (issue 13), against the game server's stand-in.</summary>
    [Collection("Engine")]
    public class Modes13cTests
    {
        private const string Map = "UIRoot/ConquerMapPanel/";
        private const string Chapter = "UIRoot/ConquerChapterPanel/";
        private const string Detail = Chapter + "StageDetail/";
        /// <summary>The role's first card.</summary>
        private const int Card = 102;


        private static string TipText()
        {
            Tips tips = MainPanelMgr.Instance.GetPanel("Tips") as Tips;
            return tips != null && tips.gameObject.activeInHierarchy ? tips.mContent.text : null;
        }

        private static void Click(TestGame g, string path)
        {
            Assert.StartsWith("ok", Launcher.Commands.Click(path));
            g.Frames(10);
        }

        /// <summary>
        /// A started game whose role has its first card (of level 20, the least the conquest takes); no connection, page
        /// or conquest team an earlier test of the process left stays.
        /// </summary>
        private static TestGame Start()
        {
            EngineLoop.Quit();
            CoreEntry.netMgr = null;
            CoreEntry.SetGamePage(CoreEntry.GAME_PAGE.LOGIN);
            ConquerMgr.Instance.CardIdList.Clear();
            ConquerMgr.Instance.TeamHPDict.Clear();
            ConquerChapterPanel.ResetJump();
            // The login screen's online login sets it; the test logs in through the net layer.
            NetLogicLogin.Instance.usenet = 1;
            TestGame g = new TestGame(level: 25);
            g.Until(() => CardMgr.Instance.CardList.Count > 0);
            CardMgr.Instance.getCard(Card).SetLevel(20);
            return g;
        }

        /// <summary>The game's statics back as at a start: no fight, the login page, the net unused.</summary>
        private static void End()
        {
            CoreEntry.GameStart = false;
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_FuBen_exit, null);
            CoreEntry.leaveFight();
            CoreEntry.SetGamePage(CoreEntry.GAME_PAGE.LOGIN);
            NetLogicLogin.Instance.usenet = 0;
        }

        private static void OpenMap(TestGame g)
        {
            MainPanelMgr.Instance.ShowPanel("HuoDong");
            g.Frames(10);
            Click(g, "UIRoot/HuoDong/Scroll/Grid/HuoDongItem18");
            g.Until(() => Launcher.Commands.Find(Map + "ResetTime") != null && Label(Map + "ResetTime").StartsWith("今日可重置次数"));
        }

        /// <summary>
        /// An open chapter shows its stages (ConquerTheWorld's maps, named from MapDesc), the one to challenge lit; a locked
        /// stage's detail can't be challenged, nor one with no team; the team set goes to the server; the server refuses a
        /// locked stage and lets the role into the open one, whose fight's scene loads.
        /// </summary>
        [Fact]
        public void AnOpenChapterShowsItsStagesAndTheServerLetsInOnlyTheOpenOne()
        {
            using (TestGame g = Start())
            {
                try
                {
                    OpenMap(g);
                    Click(g, Map + "Texture/0");
                    g.Until(() => Launcher.Commands.Find(Chapter + "Scroll/Grid/1/Stages/1-7") != null);
                    Assert.Equal("黄巾之乱", Label(Chapter + "MapName"));
                    Assert.Equal("黄巾初起", Label(Chapter + "Scroll/Grid/1/Stages/1-0/Name"));
                    Assert.Equal(0, Launcher.Commands.Find(Chapter + "Scroll/Grid/1/Stages/1-0/Light").transform.localPosition.z);
                    Assert.Equal(-10000, Launcher.Commands.Find(Chapter + "Scroll/Grid/1/Stages/1-1/Light").transform.localPosition.z);

                    Click(g, Chapter + "Scroll/Grid/1/Stages/1-1");
                    Assert.Equal("未开启", Label(Detail + "BtnFight/Label"));
                    Click(g, Chapter + "Scroll/Grid/1/Stages/1-0");
                    Assert.Equal("闯关", Label(Detail + "BtnFight/Label"));
                    Click(g, Detail + "BtnFight");
                    Assert.Equal("没有选择上阵武将，无法进入战斗", TipText());

                    Click(g, Chapter + "TeamPanel/TeamSet");
                    g.Until(() => Launcher.Commands.Find("UIRoot/ConquerTeamUI/BG/Items/" + Card) != null);
                    Click(g, "UIRoot/ConquerTeamUI/BG/Items/" + Card);
                    Click(g, "UIRoot/ConquerTeamUI/BG/BtnOK");
                    g.Until(() => ConquerMgr.Instance.CardIdList.Count == 1);

                    NetLogicGame.Instance.sendEnterFuben(15002);
                    g.Frames(15);
                    Assert.Equal(1, MainRole.Instance.mapid);
                    Click(g, Detail + "BtnFight");
                    g.Until(() => MainRole.Instance.mapid == 15001 && Application.loadedLevelName == "Fuben101");
                    Assert.Equal("ConquerChapterPanel", CoreEntry.PanelNameBeforeEnterGame);
                }
                finally
                {
                    End();
                }
            }
        }

        /// <summary>
        /// The sweep goes to the server: with nothing passed it answers none; with the first chapter passed, a sweep before
        /// a reset is refused by the map, and after it the server sweeps the chapter's eight stages, gives their gold and
        /// shows them in the sweep's result; a second sweep since the reset is refused.
        /// </summary>
        [Fact]
        public void TheServerSweepsTheChapterPassedBeforeOnceAReset()
        {
            List<int> counts = new List<int>();
            EventMgr.EventFunction onSweep = (ge, p) => counts.Add((p.msgParameter as MsgData_sBushidoSweepResult).count);
            using (TestGame g = Start())
            {
                try
                {
                    CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_CONQUER_SWEEP_RESULT, onSweep);
                    NetLogicGame.Instance.sendReqConquerSweep();
                    g.Until(() => counts.Count == 1);
                    Assert.Equal(0, counts[0]);
                    for (ushort m = 15001; m <= 15008; m++)
                    {
                        NetLogicGame.Instance.sendEnterFuben(m);
                        NetLogicGame.Instance.sendCompleteFubenTarget(m, 0, 1);
                        NetLogicGame.Instance.sendFinishFuben(m, 1, 0, new List<MsgData_cCheckProp>());
                    }
                    NetLogicGame.Instance.sendGetFubenPassList();
                    g.Until(() => FbPassMgr.Instance.GetPassData(15008)?.times == 1);

                    OpenMap(g);
                    Assert.Equal("黄巾之乱", Label(Map + "Highest"));
                    Click(g, Map + "BtnSweep");
                    Assert.Equal("没有可扫荡关卡", TipText());
                    Click(g, Map + "Reset/BtnReset");
                    g.Until(() => Label(Map + "ResetTime") == "今日可重置次数0");
                    int money = MainRole.Instance.money;
                    Click(g, Map + "BtnSweep");
                    g.Until(() => Launcher.Commands.Find("UIRoot/ConquerSweepPanel/BG/Scroll/Grid/ConquerSweepItem[7]") != null);
                    Assert.Equal(8, counts[1]);
                    g.Until(() => MainRole.Instance.money == money + 8 * 50);
                    Click(g, "UIRoot/ConquerSweepPanel/BG/BtnClose");
                    Click(g, Map + "BtnSweep");
                    Assert.Equal("没有可扫荡关卡", TipText());
                    Assert.Equal(2, counts.Count);
                }
                finally
                {
                    CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_CONQUER_SWEEP_RESULT, onSweep);
                    End();
                }
            }
        }
    }
}
