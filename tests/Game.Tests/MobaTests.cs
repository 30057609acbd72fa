extern alias server;
using System;
using System.Net.Sockets;
using Configs;
using RENNOTIA;
using Xunit;
using Writer = server::GameServer.Writer;

namespace Game.Tests
{
    /// <summary>The real-time moba: a pair fights on its map with each camp's tower, until a tower falls.</summary>
    [Collection("Engine")]
    public class MobaTests : IClassFixture<MainScreenSession>
    {
        private readonly MainScreenSession mSession;

        public MobaTests(MainScreenSession session)
        {
            mSession = session;
            mSession.Home();
        }

        /// <summary>
        /// The moba's challenge (the contests' a5, its 3v3's a6) is paired with another role's sign-up (142,70): while the match
        /// shows both camps' towers appear (0,2), and the fight (map 859, the 3v3's 863) gives the role's tower (camp 1's) its handle;
        /// the fight starts once both have loaded (142,72/73). The other's hero bringing that tower down ends it (142,72): lost,
        /// PanelResultHuodong, whose OK goes back to the moba's screen.
        /// </summary>
        [Theory]
        [InlineData("a5", "RealMoba1v1UI", 859, MapDesc.FunctionSystemEnum.MO)]
        [InlineData("a6", "RealMoba3v3UI", 863, MapDesc.FunctionSystemEnum.MO3)]
        public void TheMobaPairFightsWithTheCampsTowersAndLosesWithItsTower(string item, string panel, int map, MapDesc.FunctionSystemEnum system)
        {
            MobaBaseMgr moba = (MobaBaseMgr)CoreEntry.gOnlineGameMgrHub.GetByFunctionSystem((sbyte)system);
            MainScreenSession.Click("UIRoot/PanelMainUI/Items/RightRoot/RightRoot_icon_jingji");
            MainScreenSession.Click("UIRoot/PKPanel/Scroll/Grid/" + item);
            MainScreenSession.Until(() => Launcher.Commands.Find("UIRoot/" + panel + "/ButtonChallenge") != null);
            MainScreenSession.Click("UIRoot/" + panel + "/ButtonChallenge");
            MainScreenSession.Until(() => MainScreenSession.Label("UIRoot/" + panel + "/ButtonChallenge/ButtonChallenge_Label") == "取消匹配");
            using (Socket other = CityRolesAndTeamButtonsTests.EnterAnotherRole(mSession.Server.Port, "王者宿敌" + item))
            {
                other.Send(Writer.Packet(34, 25, new Writer().U16(101)));
                other.Send(Writer.Packet(142, 70, new Writer().I32(map).U8(0)));
                byte[] target = KofFightTests.Receive(other, 142, 70);
                Assert.Equal((int)MainRole.Instance.actorid, BitConverter.ToInt32(target, 9 + 8 * target[4]));
                byte[] tower = KofFightTests.Receive(other, 0, 2);
                Assert.Equal(1, tower[tower.Length - 2]);
                KofFightTests.Paced(() => Launcher.Commands.Find("UIRoot/" + panel + "/Right/LabelEnemyName") != null && MainScreenSession.Label("UIRoot/" + panel + "/Right/LabelEnemyName").EndsWith("王者宿敌" + item));
                other.Send(Writer.Packet(142, 72, null));
                KofFightTests.Receive(other, 142, 73);
                KofFightTests.Paced(() => CoreEntry.InFightScene && LoadingWindowImpl.getIsLoaded() && MainRole.Instance.mapid == map && moba.TowerList.Count == 2);
                ActorBase mine = moba.TowerList.Find(t => t.actorBase.TeamType == 1).actorBase;
                Assert.Equal(BitConverter.ToUInt64(tower, 0), mine.CardAttr.ServerHandle);
                Writer blow = new Writer().U64((ulong)moba.FindRemotePlayerActorId(0)).U8(1).I32(-10000).I32(0).I32(0).I32(0).U8(1);
                other.Send(Writer.Packet(5, 2, blow.U64(mine.CardAttr.ServerHandle).U8(0).I32(0).I32(5000).U8(0).I32(mine.resid)));
                Assert.Equal(1, KofFightTests.Receive(other, 142, 72)[0]);
                KofFightTests.Paced(() => mine.IsDeath());
                KofFightTests.Paced(() => Launcher.Commands.Find("UI/UIRoot/StageResult/PanelResultHuodong") != null);
            }
            MainScreenSession.Run("click UI/UIRoot/StageResult/PanelResultHuodong/BtnOk");
            KofFightTests.Paced(() => !CoreEntry.InFightScene && MainPanelMgr.Instance.CurPanelName == panel);
        }
    }
}
