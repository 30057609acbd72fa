extern alias server;
using System;
using System.Linq;
using System.Net.Sockets;
using RENNOTIA;
using UnityEngine;
using Xunit;
using Writer = server::GameServer.Writer;

namespace Game.Tests
{
    /// <summary>A new role's client that enters the main city where another role already stands.</summary>
    public class CitySession : MainScreenSession, IDisposable
    {
        public const string Other = "城北客";
        private static Socket sOther;

        public CitySession() : base(EnterOther)
        {
        }

        private static void EnterOther(server::GameServer.Server server)
        {
            // The game starts afresh: no connection an earlier test left (LoginTests makes its own) stays up,
            // the city's mode (which lives as long as the process) is left as a fight's end leaves it, and no role
            // seen by an earlier start (static caches) shares the other role's id.
            EngineLoop.Quit();
            CoreEntry.netMgr = null;
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_FuBen_exit, null);
            GameMgr.ActorViewDict.Clear();
            RankData.Instance.mActorDataDic.Clear();
            sOther = Main11Tests.EnterAnotherRole(server.Port, Other);
            // It chooses its first card (the card list's first choice), so it has a team to stand as a statue with.
            sOther.Send(Writer.Packet(34, 25, new Writer().U16(101)));
        }

        public new void Dispose()
        {
            sOther.Close();
            base.Dispose();
        }
    }

    /// <summary>The main city of a new role's client: the other role once, the day's strongest as statues, a plate's dialog.</summary>
    [Collection("Engine")]
    public class City2Tests : IClassFixture<CitySession>
    {
        private const string Plates = "UI/UIRoot/MainCity/PanelPlayerNames";

        public City2Tests(CitySession session)
        {
            session.Home();
            MainScreenSession.Until(() => Launcher.Commands.Find(Plates + "/PlayerHead") != null);
        }

        /// <summary>
        /// Entering the game with a new role loads the city's scene three times (the role screen, the first team,
        /// the server's enter-scene); its loading ends once, so the other role stands there once.
        /// </summary>
        [Fact]
        public void ANewRoleSeesAnotherRoleOnce()
        {
            MainScreenSession.Frames(60);
            Assert.Equal(1, Launcher.Commands.Find(Plates).transform.childCount);
            Assert.Equal("[00ff00]" + CitySession.Other + "  lv.1", MainScreenSession.Label(Plates + "/PlayerHead/LabelName"));
        }

        /// <summary>
        /// The city asks for the day's strongest; the server ranks the roles it knows (level, then who came first)
        /// and sends each one's short data (26,8): each of them stands as a statue, in rank order.
        /// </summary>
        [Fact]
        public void TheDaysStrongestStandAsStatues()
        {
            MainScreenSession.Until(() => UnityEngine.Object.FindObjectsOfType(typeof(RankingStatue)).Length == 2);
            string[] names = UnityEngine.Object.FindObjectsOfType(typeof(RankingStatue)).Cast<RankingStatue>()
                .OrderBy(x => x.mRank).Select(x => x.mName).ToArray();
            Assert.Equal(new[] { CitySession.Other, MainRole.Instance.name }, names);
        }

        /// <summary>Tapping a name plate opens DialogViewPlayer with that role's data; its close button closes it.</summary>
        [Fact]
        public void TappingANamePlateShowsTheRole()
        {
            MainScreenSession.Click(Plates + "/PlayerHead/Touch");
            Assert.Equal(CitySession.Other, MainScreenSession.Label("UIRoot/DialogViewPlayer/Name"));
            MainScreenSession.Click("UIRoot/DialogViewPlayer/BtnClose");
            Assert.Null(Launcher.Commands.Find("UIRoot/DialogViewPlayer"));
        }
    }
}
