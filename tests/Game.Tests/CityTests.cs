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

        /// <summary>The same city with both roles at level (the server's --level), their first cards with them.</summary>
        protected CitySession(int level) : base(s => { server::GameServer.Server.StartLevel = level; EnterOther(s); })
        {
            server::GameServer.Server.StartLevel = 1;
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
            sOther = CityRolesAndTeamButtonsTests.EnterAnotherRole(server.Port, Other);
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
    public class CityTests : IClassFixture<CitySession>
    {
        private const string Plates = "UI/UIRoot/MainCity/PanelPlayerNames";

        public CityTests(CitySession session)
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

    /// <summary>A city of level-20 roles.</summary>
    public class City20Session : CitySession
    {
        public City20Session() : base(20)
        {
        }
    }

    /// <summary>The duel from a player's card, in a city of its own at level 20: the fight leaves the city.</summary>
    [Collection("Engine")]
    public class CityDuelTests : IClassFixture<City20Session>
    {
        private const string Result = "UI/UIRoot/Balance/BalanceNoAward/";

        public CityDuelTests(City20Session session)
        {
            session.Home();
        }

        /// <summary>
        /// A plate's dialog's fight button asks for the role's view (26,5) from the city and enters the duel's map 810:
        /// the role's team against the other's cards as they are (level 20) on their AI; its card's fall ends the duel (挑战成功), whose
        /// return goes back to the city, where the other role stands again under its plate.
        /// </summary>
        [Fact]
        public void APlayersCardsFightButtonDuelsItsTeamToTheResult()
        {
            MainScreenSession.Until(() => Launcher.Commands.Find("UI/UIRoot/MainCity/PanelPlayerNames/PlayerHead") != null);
            MainScreenSession.Click("UI/UIRoot/MainCity/PanelPlayerNames/PlayerHead/Touch");
            MainScreenSession.Click("UIRoot/DialogViewPlayer/BtnFight");
            MainScreenSession.Until(() => CoreEntry.InFightScene && CoreEntry.gChallengeTeamMgr.playerList.Count > 0);
            Assert.Equal(PVP_TYPE.PVP_TYPE_COMPETE, CoreEntry.gGameMgr.PvpType);
            ActorBase enemy = CoreEntry.gChallengeTeamMgr.playerList[0].GetComponent<ActorBase>();
            Assert.Equal(20, enemy.CardAttr.Level);
            enemy.hitActorObject = CoreEntry.gTeamMgr.MainPlayer;
            enemy.OnDamage(enemy.curHp, 0, false, null);
            MainScreenSession.Until(() => Launcher.Commands.Find(Result + "Desc") != null);
            Assert.Equal("挑战成功", MainScreenSession.Label(Result + "Desc"));
            MainScreenSession.Click(Result + "ButtonReturn");
            MainScreenSession.Until(() => MainRole.Instance.mapid == 1 && MainPanelMgr.Instance.CurPanelName == "PanelMainUI");
            MainScreenSession.Until(() => Launcher.Commands.Find("UI/UIRoot/MainCity/PanelPlayerNames/PlayerHead") != null);
        }
    }

    /// <summary>The main city's other roles, and the screens that only a button or a view argument opens.</summary>
    [Collection("Engine")]
    public class CityRolesAndTeamButtonsTests : IClassFixture<MainScreenSession>
    {
        private const string Plate = "UI/UIRoot/MainCity/PanelPlayerNames/PlayerHead/LabelName";
        private readonly MainScreenSession mSession;

        public CityRolesAndTeamButtonsTests(MainScreenSession session)
        {
            mSession = session;
            mSession.Home();
        }

        /// <summary>Another player's client: logs in, makes its role and enters the game with it.</summary>
        internal static Socket EnterAnotherRole(int port, string name)
        {
            Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            socket.Connect("127.0.0.1", port);
            int account = Ask(socket, (int)eNetNode.LoginServer, (int)LoginMsgType.LM_LOGIN, new Writer().U16(0).Str(name).Str("pw"), 1);
            int actor = Ask(socket, (int)MsgGroup.MsgGroup_User, (int)MsgUserId.cCreateActor, new Writer().Str(name).U8(0).U8(0).U8(1), 0);
            socket.Send(Writer.Packet(0, 1, new Writer().I32(account).I32(actor)));
            return socket;
        }

        /// <summary>Sends a request and reads the Int32 at offset of its answer's body.</summary>
        private static int Ask(Socket socket, int group, int type, Writer body, int offset)
        {
            socket.Send(Writer.Packet(group, type, body));
            byte[] head = new byte[4];
            for (int got = 0; got < 4;) got += socket.Receive(head, got, 4 - got, SocketFlags.None);
            byte[] answer = new byte[BitConverter.ToUInt16(head, 0) - 4];
            for (int got = 0; got < answer.Length;) got += socket.Receive(answer, got, answer.Length - got, SocketFlags.None);
            return BitConverter.ToInt32(answer, offset);
        }

        /// <summary>
        /// A role that enters the game stands in the main city of the roles there, under its name plate
        /// (the server tells of it, the city's mode loads it); when its client leaves, it is gone.
        /// </summary>
        [Fact]
        public void AnotherRoleAppearsInTheMainCityAndLeavesIt()
        {
            // Roles seen by earlier starts in this process (a static cache) may share the new role's id.
            GameMgr.ActorViewDict.Clear();
            Socket other = EnterAnotherRole(mSession.Server.Port, "城南客");
            MainScreenSession.Until(() => Launcher.Commands.Find(Plate) != null);
            Assert.Equal("[00ff00]城南客  lv.1", MainScreenSession.Label(Plate));
            other.Close();
            MainScreenSession.Until(() => Launcher.Commands.Find(Plate) == null);
        }

        /// <summary>
        /// A slot's take-off button on the team screen calls onBtnDownTeam with the slot's index, written
        /// in the view; the team's last card stays, with the screen's tip.
        /// </summary>
        [Fact]
        public void TheTeamScreensTakeOffButtonKeepsTheLastCard()
        {
            MainScreenSession.Click("UIRoot/PanelMainUI/Items/BottomRightRoot/BottomRightRoot_icon_wujiang");
            MainScreenSession.Click("UIRoot/PanelCardTeam/Center/Drag1/BtnDown");
            Assert.Equal("必须留一个武将!", MainScreenSession.Label("UIRoot/Tips/Content"));
            Assert.NotNull(CardMgr.Instance.TeamDict[1][0]);
        }

        /// <summary>
        /// The team screen's kits button opens the kits screen (JingNangUpgrade's PanelJinNangUp) on its kits'
        /// page; its tab turns to the dragon balls' page.
        /// </summary>
        [Fact]
        public void TheTeamScreensKitsButtonOpensTheKitsScreen()
        {
            MainScreenSession.Click("UIRoot/PanelMainUI/Items/BottomRightRoot/BottomRightRoot_icon_wujiang");
            MainScreenSession.Click("UIRoot/PanelCardTeam/Left/BtnJinNang");
            Assert.Equal("PanelJinNangUp", MainPanelMgr.Instance.CurPanelName);
            Assert.NotNull(Launcher.Commands.Find("UIRoot/PanelJinNangUp/Left"));
            MainScreenSession.Click("UIRoot/PanelJinNangUp/Tabs/DragonBall");
            Assert.NotNull(Launcher.Commands.Find("UIRoot/PanelJinNangUp/Right"));
            Assert.Null(Launcher.Commands.Find("UIRoot/PanelJinNangUp/Left"));
        }
    }
}
