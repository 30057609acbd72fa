extern alias server;
using System;
using System.IO;
using RENNOTIA;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("Engine")]
    public class FightTests
    {
        private const int StageMap = 101;

        /// <summary>Runs frames until done, for at most maxFrames frames and 20 seconds (the server answers in real time).</summary>
        private static void RunUntil(Func<bool> done, int maxFrames)
        {
            DateTime end = DateTime.Now.AddSeconds(20);
            for (int i = 0; i < maxFrames && !done() && DateTime.Now < end; i++)
            {
                EngineLoop.RunFrame();
                System.Threading.Thread.Sleep(1);
            }
            Assert.True(done());
        }

        /// <summary>
        /// A stage as the game plays it against the server's stand-in: a role with its first card
        /// enters stage 101, the scene comes up, the team and the stage's two monsters spawn from
        /// the tables, the monsters' trees fight, the heroes' skills hit, and when the last
        /// monster falls the goals go to the server, whose result opens PanelResult1.
        /// </summary>
        [Fact]
        public void AStageFightEndsInTheResultScreen()
        {
            string root = Launcher.Boot.FindRepoRoot();
            string data = Path.Combine(Path.GetTempPath(), "GameTests-" + Guid.NewGuid().ToString("N"));
            server::GameServer.Server srv = new server::GameServer.Server(0);
            srv.Start();
            try
            {
                // The game starts afresh: nothing an earlier test left (its objects, its connection) stays up.
                EngineLoop.Quit();
                CoreEntry.netMgr = null;
                Launcher.Boot.Start(Path.Combine(root, "Resources"), data);
                Launcher.Program.RunFrames(Launcher.Program.StartFrames);
                // The role logs in through NetLogicLogin, as LoginTests does, not through the login panel.
                UnityEngine.Object.Destroy(Launcher.Commands.Find("UIRoot/LoginPanel"));
                EngineLoop.RunFrame();
                bool askedForRole = false;
                CoreEntry.gEventMgr.AddListener(GameEvent.GE_CREATEACTOR, (ge, p) => askedForRole = true);
                NetLogicLogin.Instance.host = "127.0.0.1";
                NetLogicLogin.Instance.port = srv.Port;
                NetLogicLogin.Instance.username = "fighter";
                NetLogicLogin.Instance.password = NetCommon.GetMd5Hash("secret");
                NetLogicLogin.Instance.usenet = 1;
                NetLogicLogin.Instance.connectLogin();
                RunUntil(() => askedForRole && NetLogicActor.Instance.m_actorRandomName.Length > 0, 5000);
                NetLogicActor.Instance.sendCreateActor(1, "关羽", 1);
                RunUntil(() => MainRole.Instance.name == "关羽" && MainRole.Instance.mapid == 1, 5000);
                NetLogicGame.Instance.sendSelectFirstCard(1001);
                RunUntil(() => CardMgr.Instance.getCurTeamLen() > 0, 5000);

                // The stage screen: a touch on stage 1-1 opens its detail, whose fight button enters it.
                MainPanelMgr.Instance.ShowPanel("PanelChooseStage");
                Launcher.Program.RunFrames(60);
                Assert.StartsWith("ok", Launcher.Commands.Click("UIRoot/PanelChooseStage/Scroll/Grid/chapter(Clone)/Stages/stage001001"));
                Launcher.Program.RunFrames(30);
                Assert.StartsWith("ok", Launcher.Commands.Click("UIRoot/PanelChooseStage/DialogStageDetail/BtnFight"));
                RunUntil(() => CoreEntry.GameStart && CoreEntry.InFightScene, 2000);
                Assert.Equal(StageMap, MainRole.Instance.mapid);
                Assert.Equal(new[] { 2001, 9001, 9001 }, CoreEntry.gGameMgr.ActorBaseList.ConvertAll(a => a.m_resID).ToArray());

                // The player touches the fight screen's attack and skill buttons (SkillButtonImpl) as they come off cooldown.
                SkillButtonImpl[] buttons = Array.ConvertAll(UnityEngine.Object.FindObjectsOfType(typeof(SkillButtonImpl)), o => (SkillButtonImpl)o);
                Assert.Equal(4, buttons.Length);
                int frame = 0;
                RunUntil(() =>
                {
                    if (++frame % 10 == 0)
                    {
                        UICamera.Notify(buttons[frame / 10 % buttons.Length].gameObject, "OnClick", null);
                    }
                    return FrameManager.FM.QueryFrameWithName("StageResult/PanelResult1", out GameObject _);
                }, 20000);
                Assert.True(CoreEntry.gGameMgr.IsMonsterAllDeath());
                Assert.False(CoreEntry.gTeamMgr.IsAllDeath());
            }
            finally
            {
                EngineLoop.Quit();
                srv.Stop();
                if (Directory.Exists(data))
                {
                    Directory.Delete(data, true);
                }
            }
        }
    }
}
