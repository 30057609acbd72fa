using System;
using System.IO;
using System.Threading;
using RENNOTIA;
using UnityEngine;
using Xunit;
using static Game.Tests.MainScreenSession;

namespace Game.Tests
{
    /// <summary>
    /// The war books' refine and break-through pages and the equipment's star-up page: a new role logged in
    /// against the game server's stand-in, the screen opened as the game opens it and its buttons touched.
    /// </summary>
    [Collection("Engine")]
    public class Items12aTests : IDisposable
    {
        private readonly MainScreenSession mSession;
        private static readonly StringWriter sLog = new StringWriter();

        public Items12aTests()
        {
            Console.SetError(sLog);
            BagMgr.Instance.ClearData();
            CoreEntry.SetGamePage(CoreEntry.GAME_PAGE.LOGIN);
            // The game starts afresh: no connection an earlier test left (LoginTests makes its own) stays up.
            EngineLoop.Quit();
            CoreEntry.netMgr = null;
            mSession = new MainScreenSession();
            Until(() => BagMgr.Instance.GetItemByItemID(1102) != null && MainRole.Instance.money == 1000);
            Wait(10);
        }

        public void Dispose()
        {
            mSession.Dispose();
            CoreEntry.SetGamePage(CoreEntry.GAME_PAGE.LOGIN);
            // The screens reopen on their last page; the other tests' screens start on their first.
            BSBagPanel.sCurPage = 0;
            EquipDataMgr.EquipOperateType = 0;
        }

        private static void Until(Func<bool> done)
        {
            DateTime end = DateTime.Now.AddSeconds(20);
            while (!done() && DateTime.Now < end)
            {
                Wait(1);
            }
            if (!done()) { string l = sLog.ToString(); Assert.Fail(l.Substring(Math.Max(0, l.Length - 6000))); }
        }

        private static void Wait(int frames)
        {
            for (int i = 0; i < frames; i++)
            {
                Launcher.Program.RunFrames(1);
                Thread.Sleep(5);
            }
        }

        private static void Click(string path)
        {
            Assert.StartsWith("ok", Launcher.Commands.Click(path));
            Wait(3);
        }


        private static void Open(string name)
        {
            Assert.NotNull(MainPanelMgr.Instance.ShowPanel(name));
            Wait(20);
        }

        [Fact]
        public void TheRefinePageFeedsTheLesserBookToTheWarBookAndRefusesWithoutMaterial()
        {
            ItemDataInfo book = BagMgr.Instance.GetItemByItemID(1101);
            Open("BSBagPanel");
            Click("UIRoot/BSBagPanel/Pages/2");
            Assert.Equal("0/100", Label("UIRoot/BSBagPanel/Sub/2/Contain/ExpValue"));
            Click("UIRoot/BSBagPanel/Sub/2/Contain/Icons/0");
            Wait(10);
            GameObject material = Launcher.Commands.Find("UIRoot/BSBagPanel/Sub/2/Contain/Select").GetComponentInChildren<BSCompoundItem>().gameObject;
            UICamera.Notify(material, "OnClick", null);
            Wait(3);
            Assert.Equal("1", Label("UIRoot/BSBagPanel/Sub/2/Contain/Number"));
            Click("UIRoot/BSBagPanel/Sub/2/BtnRefine");
            Until(() => book.ItemEquipAttr.mRefineLevel == 1 && BagMgr.Instance.GetItemByItemID(1102) == null);
            Wait(20);
            Click("UIRoot/BSBagPanel/Sub/2/BtnRefine");
            Assert.Contains("没有放入精炼材料", Launcher.Commands.Screen());
            Assert.Equal(1, book.ItemEquipAttr.mRefineLevel);
        }

        [Fact]
        public void TheWarBookBreaksThroughForIronAndGoldButNotWithoutTheLikeBookTheNextStarTakes()
        {
            ItemDataInfo book = BagMgr.Instance.GetItemByItemID(1101);
            Open("BSBagPanel");
            Click("UIRoot/BSBagPanel/Pages/3");
            Click("UIRoot/BSBagPanel/Sub/3/BtnTupo");
            Until(() => book.ItemEquipAttr.mStarLevel == 1 && MainRole.Instance.money == 500 && BagMgr.Instance.GetItemCountByItemID(302) == 3);
            Wait(20);
            Assert.Equal("0/1", Label("UIRoot/BSBagPanel/Sub/3/Metrial1/Number"));
            Click("UIRoot/BSBagPanel/Sub/3/BtnTupo");
            Wait(20);
            Assert.Contains("突破材料不足", Launcher.Commands.Screen());
            Assert.Equal(1, book.ItemEquipAttr.mStarLevel);
            Assert.Equal(500, MainRole.Instance.money);
        }

        [Fact]
        public void TheStarUpPageRaisesTheCardsSwordForGoldAndIronAndRefusesWhenTheIronFallsShort()
        {
            // As the card screen's equipment button does.
            EquipDataMgr.Instance.CurCardItemID = CardMgr.Instance.GetDefaultResID();
            Open("EquipMainPanel");
            Click("UIRoot/EquipMainPanel/Toggles/2QiangHua");
            ItemDataInfo sword = BagMgr.Instance.GetItemByIndex(CardMgr.Instance.CardList[0].EquipArray[EquipDataMgr.SelIndex]);
            Assert.Equal("5/2", Label("UIRoot/EquipMainPanel/Sub/2/Number"));
            Assert.Equal("100", Label("UIRoot/EquipMainPanel/Sub/2/Money"));
            Click("UIRoot/EquipMainPanel/Sub/2/BtnUpStar");
            Until(() => sword.ItemEquipAttr.mStarLevel == 1 && MainRole.Instance.money == 900 && BagMgr.Instance.GetItemCountByItemID(302) == 3);
            Wait(40);
            Assert.Equal("3/4", Label("UIRoot/EquipMainPanel/Sub/2/Number"));
            Click("UIRoot/EquipMainPanel/Sub/2/BtnUpStar");
            Wait(20);
            Assert.Contains("材料不足，强化失败", Launcher.Commands.Screen());
            Assert.Equal(1, sword.ItemEquipAttr.mStarLevel);
            Assert.Equal(900, MainRole.Instance.money);
        }
    }
}
