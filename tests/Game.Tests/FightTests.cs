extern alias server;
using System;
using System.Collections.Generic;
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

        /// <summary>Runs frames until done, giving up once maxFrames frames and 20 seconds have both passed (the server answers in real time, slower on a loaded machine).</summary>
        private static void RunUntil(Func<bool> done, int maxFrames)
        {
            DateTime end = DateTime.Now.AddSeconds(20);
            for (int i = 0; !done() && (i < maxFrames || DateTime.Now < end); i++)
            {
                EngineLoop.RunFrame();
                System.Threading.Thread.Sleep(1);
            }
            Assert.True(done());
        }

        /// <summary>
        /// Logs a new role with its first card in against the server's stand-in (through
        /// NetLogicLogin, as LoginTests does, not the login panel), then enters stage 1-1 from the
        /// stage screen: a touch on the stage opens its detail, whose fight button enters it.
        /// </summary>
        private static void EnterStage(server::GameServer.Server srv, string data, string user)
        {
            // The game starts afresh: nothing an earlier test left (its objects, its connection) stays up.
            EngineLoop.Quit();
            CoreEntry.netMgr = null;
            Launcher.Boot.Start(Path.Combine(Launcher.Boot.FindRepoRoot(), "Resources"), data);
            Launcher.Program.RunFrames(Launcher.Program.StartFrames);
            UnityEngine.Object.Destroy(Launcher.Commands.Find("UIRoot/LoginPanel"));
            EngineLoop.RunFrame();
            bool askedForRole = false;
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_CREATEACTOR, (ge, p) => askedForRole = true);
            NetLogicActor.Instance.m_actorRandomName = string.Empty;
            NetLogicLogin.Instance.host = "127.0.0.1";
            NetLogicLogin.Instance.port = srv.Port;
            NetLogicLogin.Instance.username = user;
            NetLogicLogin.Instance.password = NetCommon.GetMd5Hash("secret");
            NetLogicLogin.Instance.usenet = 1;
            NetLogicLogin.Instance.connectLogin();
            RunUntil(() => askedForRole && NetLogicActor.Instance.m_actorRandomName.Length > 0, 5000);
            NetLogicActor.Instance.sendCreateActor(1, user, 1);
            RunUntil(() => MainRole.Instance.name == user && MainRole.Instance.mapid == 1, 5000);
            NetLogicGame.Instance.sendSelectFirstCard(101);
            RunUntil(() => CardMgr.Instance.getCurTeamLen() > 0 && Application.loadedLevelName == "MainUI", 5000);

            const string stage = "UIRoot/PanelChooseStage/Scroll/Grid/chapter(Clone)/Stages/stage001001";
            const string fight = "UIRoot/PanelChooseStage/DialogStageDetail/BtnFight";
            MainPanelMgr.Instance.ShowPanel("PanelChooseStage");
            RunUntil(() => Launcher.Commands.Find(stage) != null, 300);
            Launcher.Program.RunFrames(5);
            Assert.StartsWith("ok", Launcher.Commands.Click(stage));
            RunUntil(() => Launcher.Commands.Find(fight) != null, 300);
            Launcher.Program.RunFrames(30);
            // GameStart stays set after an earlier fight in this process: cleared, it tells when this one is up.
            CoreEntry.GameStart = false;
            Assert.StartsWith("ok", Launcher.Commands.Click(fight));
            RunUntil(() => CoreEntry.GameStart && CoreEntry.InFightScene, 2000);
            Assert.Equal(StageMap, MainRole.Instance.mapid);
            Assert.Equal(new[] { 2001, 9001, 9001 }, CoreEntry.gGameMgr.ActorBaseList.ConvertAll(a => a.m_resID).ToArray());
        }

        /// <summary>
        /// A stage as the game plays it against the server's stand-in: the role enters stage 101
        /// from the stage screen, the scene comes up, the team and the stage's two monsters spawn
        /// from the tables, the monsters' trees fight, the hero's skills cast from the fight
        /// screen's buttons and hit, and when the last monster falls the goals go to the server,
        /// whose result opens PanelResult1.
        /// </summary>
        [Fact]
        public void AStageFightEndsInTheResultScreen()
        {
            string data = Path.Combine(Path.GetTempPath(), "GameTests-" + Guid.NewGuid().ToString("N"));
            server::GameServer.Server srv = new server::GameServer.Server(0);
            srv.Start();
            try
            {
                EnterStage(srv, data, "关羽");
                int money = MainRole.Instance.money, exp = MainRole.Instance.exp, pills = BagMgr.Instance.GetItemCountByItemID(301);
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

                // The stage's awards (its MapDescNum row): the role's gold and exp grow, the drops reach the bag.
                RunUntil(() => MainRole.Instance.money > money && MainRole.Instance.exp > exp && BagMgr.Instance.GetItemCountByItemID(301) > pills, 300);
                // OK leaves for the stage screen, where the stage shows its three stars, also once
                // the server's record of the passed stages has come again.
                FrameManager.FM.QueryFrameWithName("StageResult/PanelResult1", out GameObject result);
                GameObject ok = result.GetComponent<PanelResult1>().btnOk.gameObject;
                RunUntil(() => ok.activeInHierarchy, 300);
                UICamera.Notify(ok, "OnClick", null);
                const string stage = "UIRoot/PanelChooseStage/Scroll/Grid/chapter(Clone)/Stages/stage001001";
                RunUntil(() => Launcher.Commands.Find(stage) != null, 2000);
                Assert.Equal(3, Launcher.Commands.Find(stage).GetComponent<StageCtrl>().starProgress.CurValue);
                FbPassMgr.Instance.GetPassData(StageMap).Grade = 0;
                NetLogicGame.Instance.sendGetFubenPassList();
                RunUntil(() => FbPassMgr.Instance.GetPassData(StageMap)?.starCount == 3, 300);
                // Back on the main screen the main task of passing this stage is done: its award is taken and the next one shows.
                money = MainRole.Instance.money;
                MainPanelMgr.Instance.ShowPanel("PanelMainUI");
                RunUntil(() => AchieveMgr.Instance.MainTaskID == 2 && MainRole.Instance.money == money + 100, 300);
                Assert.Equal("通关据点黄巾余孽", Launcher.Commands.Find("UIRoot/PanelMainUI/MainTask/LabelDesc").GetComponent<UILabel>().text);
            }
            finally
            {
                srv.Stop();
                EndStage(data);
            }
        }

        /// <summary>
        /// When the last hero falls, the team's death rule ends the stage with its goals not met:
        /// the server grades it 0 and the fail screen (PanelResultFail) opens, not PanelResult1.
        /// </summary>
        [Fact]
        public void AFallenTeamEndsInTheFailScreen()
        {
            string data = Path.Combine(Path.GetTempPath(), "GameTests-" + Guid.NewGuid().ToString("N"));
            server::GameServer.Server srv = new server::GameServer.Server(0);
            srv.Start();
            try
            {
                EnterStage(srv, data, "张辽");
                ActorBase hero = CoreEntry.gTeamMgr.MainPlayer.GetComponent<ActorBase>();
                hero.OnDamage(hero.curHp, 0, false, null);
                RunUntil(() => FrameManager.FM.QueryFrameWithName("StageResult/PanelResultFail", out GameObject _), 3000);
                Assert.Equal(0, JiesuanMgr.s_grade);
                Assert.False(FrameManager.FM.QueryFrameWithName("StageResult/PanelResult1", out GameObject _));
                Assert.False(CoreEntry.gGameMgr.IsMonsterAllDeath());
            }
            finally
            {
                srv.Stop();
                EndStage(data);
            }
        }

        /// <summary>The engine up on stage 101's fight, as after its scene loaded, with no one on it yet.</summary>
        private static string StartStage()
        {
            string data = Path.Combine(Path.GetTempPath(), "GameTests-" + Guid.NewGuid().ToString("N"));
            EngineLoop.Quit();
            CoreEntry.netMgr = null;
            Launcher.Boot.Start(Path.Combine(Launcher.Boot.FindRepoRoot(), "Resources"), data);
            Launcher.Program.RunFrames(Launcher.Program.StartFrames);
            MainRole.Instance.mapid = StageMap;
            CoreEntry.SetGamePage(CoreEntry.GAME_PAGE.GAME);
            CoreEntry.CoreInit();
            CoreEntry.enterFight();
            CoreEntry.gGameMgr.ClearObj();
            CoreEntry.GameStart = true;
            return data;
        }

        /// <summary>The game's statics back as at a start: no fight, the login page; the engine down.</summary>
        private static void EndStage(string data)
        {
            CoreEntry.GameStart = false;
            // The stage's result listeners (JiesuanMgr's) go, as when a fight is left.
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_FuBen_exit, null);
            CoreEntry.leaveFight();
            CoreEntry.SetGamePage(CoreEntry.GAME_PAGE.LOGIN);
            FrameManager.FM.DestroyRoot();
            EngineLoop.Quit();
            if (Directory.Exists(data))
            {
                Directory.Delete(data, true);
            }
        }

        private static ActorBase Spawn(int creatureID, Vector3 pos)
        {
            GameObject obj;
            Assert.True(CoreEntry.gGameMgr.SpawnMonster(creatureID, pos, out obj, false));
            return obj.GetComponent<ActorBase>();
        }

        private static void RunSeconds(float seconds)
        {
            Launcher.Program.RunFrames((int)(seconds / EngineLoop.FrameTime));
        }

        /// <summary>
        /// The burn (buff 801: an ATTR_DAM effect for 3 seconds) hurts its bearer once a second
        /// while it lasts, then ends and hurts no more.
        /// </summary>
        [Fact]
        public void ABurnHurtsOnceASecondWhileItLastsThenEnds()
        {
            string data = StartStage();
            try
            {
                ActorBase giver = Spawn(9001, new Vector3(20, 0, 20));
                ActorBase bearer = Spawn(9001, new Vector3(-20, 0, -20));
                bearer.Addbuff(801, giver, 3002, true);
                Assert.True(bearer.HasBuff(801));
                List<int> hps = new List<int> { bearer.curHp };
                for (int i = 0; i < 5 * 30; i++)
                {
                    EngineLoop.RunFrame();
                    if (bearer.curHp != hps[hps.Count - 1])
                    {
                        hps.Add(bearer.curHp);
                    }
                }
                Assert.Equal(4, hps.Count);
                Assert.True(hps[3] < hps[2] && hps[2] < hps[1] && hps[1] < hps[0]);
                Assert.False(bearer.HasBuff(801));
            }
            finally
            {
                EndStage(data);
            }
        }

        /// <summary>
        /// A monster's behaviour tree (monster_Range, loaded by its MonsterRangeAgent) finds the
        /// hero and casts on it; once the monster is dead its tree is done and it casts no more,
        /// and the death of the stage's last monster ends the wave.
        /// </summary>
        [Fact]
        public void AMonstersTreeAttacksTheHeroUntilItDies()
        {
            string data = StartStage();
            try
            {
                GameObject heroObj;
                Assert.True(CoreEntry.gTeamMgr.SpawnPlayer(101, new Vector3(0, 0, 0.01f), Vector3.zero, out heroObj));
                ActorBase hero = heroObj.GetComponent<ActorBase>();
                ActorBase monster = Spawn(9001, new Vector3(0, 0, 4));
                bool waveOver = false;
                CoreEntry.gEventMgr.AddListener(GameEvent.GE_TASK_ALLMONSTER_DEATH, (ge, p) => waveOver = true);
                RunSeconds(3);
                Assert.True(hero.curHp < hero.maxHp);
                Assert.False(waveOver);

                monster.OnDamage(monster.curHp, 0, false, null);
                Assert.True(monster.IsDeath());
                Assert.True(waveOver);
                int hp = hero.curHp;
                RunSeconds(3);
                Assert.Equal(hp, hero.curHp);
            }
            finally
            {
                EndStage(data);
            }
        }

        /// <summary>
        /// A hero played by the PVP tree (PlayerPvpAgent, as a challenged team's) acts no more once
        /// it has fallen: away from where it started, it neither heads home nor turns there.
        /// </summary>
        [Fact]
        public void AFallenHerosPvpTreeRunsNoAction()
        {
            string data = StartStage();
            try
            {
                GameObject heroObj;
                Assert.True(CoreEntry.gTeamMgr.SpawnPlayer(101, new Vector3(0, 0, 0.01f), Vector3.zero, out heroObj));
                heroObj.GetComponent<PlayerObject>().InitPlayerPVPAgent();
                PlayerPvpAgent agent = heroObj.GetComponent<PlayerPvpAgent>();
                EngineLoop.RunFrame();
                BaseTool.SetPosition(heroObj.transform, new Vector3(5, 0, 0));
                Quaternion facing = heroObj.transform.rotation;
                ActorBase hero = heroObj.GetComponent<ActorBase>();
                hero.OnDamage(hero.curHp, 0, false, null);
                Assert.True(hero.IsDeath());
                RunSeconds(1);
                Assert.False(agent.m_bGoHome);
                Assert.Equal(facing, heroObj.transform.rotation);
            }
            finally
            {
                EndStage(data);
            }
        }

        /// <summary>A hit takes the shield (secondHP) first; healing stops at full health; hp never falls below 0.</summary>
        [Fact]
        public void DamageTakesTheShieldFirstAndHealingStopsAtFullHealth()
        {
            string data = StartStage();
            try
            {
                ActorBase monster = Spawn(9001, new Vector3(0, 0, 0));
                int max = monster.maxHp;
                monster.secondHP = 30;
                monster.OnDamage(50, 0, false, null);
                Assert.Equal(0, monster.secondHP);
                Assert.Equal(max - 20, monster.curHp);
                monster.OnDamage(-100, 0, false, null);
                Assert.Equal(max, monster.curHp);
                monster.OnDamage(max + 40, 0, false, null);
                Assert.Equal(0, monster.curHp);
                Assert.True(monster.IsDeath());
            }
            finally
            {
                EndStage(data);
            }
        }
    }
}
