using System;
using RENNOTIA;
using UnityEngine;
using Xunit;
using static Game.Tests.MainScreenSession;

namespace Game.Tests
{
    /// <summary>The recruiting stage (AcitiveCardPanel) and its cards' star-up packs, against the game server's stand-in.</summary>
    [Collection("Engine")]
    public class Activity6Tests : IDisposable
    {
        private const string Stage = "UIRoot/AcitiveCardPanel";
        private readonly MainScreenSession mSession;

        /// <summary>A new role, its bag not an earlier session's (whose items' ids the server's new ones would repeat).</summary>
        public Activity6Tests()
        {
            BagMgr.Instance.ClearData();
            CoreEntry.SetGamePage(CoreEntry.GAME_PAGE.LOGIN);
            EngineLoop.Quit();
            CoreEntry.netMgr = null;
            mSession = new MainScreenSession();
            Until(() => BagMgr.Instance.GetItemByItemID(1102) != null && CardMgr.Instance.CardList.Count == 1);
        }

        public void Dispose()
        {
            mSession.Dispose();
            CoreEntry.SetGamePage(CoreEntry.GAME_PAGE.LOGIN);
        }

        /// <summary>
        /// The main screen's icon opens the stage with the server's two cards and milestones; each side's free draw gives
        /// its points and the card's chips, a second one without tokens is refused and offers the tokens for yuanbao, one
        /// bought draws; the milestone the points reach gives its award once; the packs' screen sells the owned card's pack of its star.
        /// </summary>
        [Fact]
        public void TheRecruitingStageDrawsFreeTakesItsMilestoneAndSellsTheCardsPack()
        {
            Click("UIRoot/PanelMainUI/Items/UpRightRoot/UpRightRoot_icon_acitivecard");
            Until(() => Launcher.Commands.Find(Stage + "/Left/Name") != null && Label(Stage + "/Left/Name") == "武将一");
            Assert.Equal("武将二", Label(Stage + "/Right/Name"));
            Assert.Equal("x1", Label(Stage + "/Left/Cost"));
            Assert.Equal("x2", Label(Stage + "/Right/Cost"));
            Assert.Equal("20", Label(Stage + "/Progress/Item1/Progress"));
            Assert.Equal("当前免费", Label(Stage + "/Left/FreeTime"));
            int chips = BagMgr.Instance.GetItemCountByItemID(801);
            Click(Stage + "/Left/DrawBtn");
            Until(() => OperationalActivityMgr.Instance.GetAcitiveBoxScor() == 10);
            Until(() => Label(Stage + "/Left/FreeTime").EndsWith("后免费"));
            Until(() => BagMgr.Instance.GetItemCountByItemID(801) == chips + 1);

            // A second draw of the side, its free one spent and no token held, is refused by the server.
            MsgData_sDianJiangRet drawn = null;
            EventMgr.EventFunction onDraw = (ge, p) => drawn = (MsgData_sDianJiangRet)p.msgParameter;
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_DIANJIANGRET, onDraw);
            NetLogicGame.Instance.SendReqDianJiangReq(1);
            Until(() => drawn != null);
            Assert.Equal(1, drawn.result);
            // The side's draw then offers the tokens (Store type 9) for yuanbao; one bought, the next draw takes it.
            int yuanbao = MainRole.Instance.yuanbao;
            Click(Stage + "/Left/DrawBtn");
            Click("UIRoot/CommonPurchaseTips/BG/BtnBuy");
            Until(() => BagMgr.Instance.GetItemCountByItemID(192) == 1 && MainRole.Instance.yuanbao == yuanbao - 10);
            Frames(50);
            drawn = null;
            Click(Stage + "/Left/DrawBtn");
            Until(() => drawn != null && OperationalActivityMgr.Instance.GetAcitiveBoxScor() == 20);
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_DIANJIANGRET, onDraw);
            Assert.Equal(0, BagMgr.Instance.GetItemCountByItemID(192));

            Click(Stage + "/Right/DrawBtn");
            Until(() => OperationalActivityMgr.Instance.GetAcitiveBoxScor() == 35);
            int pills = BagMgr.Instance.GetItemCountByItemID(301);
            Click(Stage + "/Progress/Item1");
            Until(() => BagMgr.Instance.GetItemCountByItemID(301) == pills + 2 && OperationalActivityMgr.Instance.ISAcitiveBoxAward(1));
            Click(Stage + "/Progress/Item1");
            Frames(30);
            Assert.Equal(pills + 2, BagMgr.Instance.GetItemCountByItemID(301));

            Click(Stage + "/Libao");
            const string packs = "UIRoot/AcitiveCardAwardPanel/ScaleContainer";
            Until(() => Launcher.Commands.Find(packs + "/Left/Gift/Yuanbao") != null && Label(packs + "/Left/Gift/Yuanbao") == "10");
            Assert.Equal("武将一升星礼包", Label(packs + "/Left/Name"));
            Assert.NotNull(Launcher.Commands.Find(packs + "/Right/NoGift"));
            yuanbao = MainRole.Instance.yuanbao;
            Click(packs + "/Left/Gift/BuyBtn");
            Until(() => MainRole.Instance.yuanbao == yuanbao - 10 && Label(packs + "/Left/Gift/Yuanbao") == "20");
            Assert.Equal(pills + 4, BagMgr.Instance.GetItemCountByItemID(301));
        }
    }
}
