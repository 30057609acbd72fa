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
    /// A card's war-book slots (the card screen's slots, the picker and BSMainPanel) and the equipment's promote page:
    /// a new role logged in against the game server's stand-in, the screens opened from the card screen and touched.
    /// </summary>
    [Collection("Engine")]
    public class Items12cTests : IDisposable
    {
        private const string Slots = "UIRoot/PanelCardInfo/Equipments/WujiangEquipBingshuContain(Clone)/";
        private readonly MainScreenSession mSession;
        private static readonly StringWriter sLog = new StringWriter();

        public Items12cTests()
        {
            Console.SetError(sLog);
            BagMgr.Instance.ClearData();
            CoreEntry.SetGamePage(CoreEntry.GAME_PAGE.LOGIN);
            // The game starts afresh: no connection an earlier test left (LoginTests makes its own) stays up.
            EngineLoop.Quit();
            CoreEntry.netMgr = null;
            mSession = new MainScreenSession();
            Until(() => BagMgr.Instance.GetItemByItemID(1102) != null && CardMgr.Instance.CardList.Count == 1);
            Wait(10);
            Click("UIRoot/PanelMainUI/Center/Role1");
            Wait(30);
        }

        public void Dispose()
        {
            mSession.Dispose();
            CoreEntry.SetGamePage(CoreEntry.GAME_PAGE.LOGIN);
            // The screens reopen on their last page and slot; the other tests' screens start on their first.
            BSDataMgr.nOperateType = 3;
            BSDataMgr.nSelIndex = 0;
            EquipDataMgr.EquipOperateType = 0;
            EquipDataMgr.SelIndex = 0;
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
            Wait(20);
        }


        private static string Sprite(string path)
        {
            return Launcher.Commands.Find(path).GetComponent<UISprite>().spriteName;
        }

        /// <summary>Touches the picker's row of the book to wear it.</summary>
        private static void Pick(ulong book)
        {
            BingshuItem row = Array.Find(Launcher.Commands.Find("UIRoot/BSChangePanel/Scroll/Drag").GetComponentsInChildren<BingshuItem>(), x => x.index == book);
            Assert.NotNull(row);
            UICamera.Notify(row.transform.FindChild("BtnChange").gameObject, "OnClick", null);
            Wait(20);
        }

        [Fact]
        public void TheCardWearsAWarBookFromItsEmptySlotAndBSMainPanelSwapsItForAnother()
        {
            BaseAttr card = CardMgr.Instance.CardList[0];
            ulong book = BagMgr.Instance.GetItemByItemID(1101).Index, lesser = BagMgr.Instance.GetItemByItemID(1102).Index;
            Assert.Equal("WJBS_wpk", Sprite(Slots + "Bingshu1/Quality"));
            Click(Slots + "Bingshu1");
            Pick(book);
            Until(() => card.EquipArray[5] == book);
            Wait(20);
            Assert.Equal("icon_bingshu", Sprite(Slots + "Bingshu1/Icon"));

            Click(Slots + "Bingshu1");
            Assert.Equal("icon_bingshu", Sprite("UIRoot/BSMainPanel/Equip/Icon1/Icon"));
            Click("UIRoot/BSMainPanel/Toggles/04Change");
            Assert.Contains("孙子兵法", Launcher.Commands.Screen());
            Click("UIRoot/BSMainPanel/Sub/BSSubChange/HasItem/BtnChange");
            // The book that the card wears is not offered again.
            Assert.Null(Array.Find(Launcher.Commands.Find("UIRoot/BSChangePanel/Scroll/Drag").GetComponentsInChildren<BingshuItem>(), x => x.index == book));
            Pick(lesser);
            Until(() => card.EquipArray[5] == lesser);
            Wait(20);
            Assert.Contains("吴子兵法", Launcher.Commands.Screen());
            Assert.Equal(0, BagMgr.Instance.GetItemByIndex(book).ItemEquipAttr.mRoleID);
        }

        [Fact]
        public void ThePromotePageSwapsTheSwordForTheNextOneForItsIronAndRefusesTheHelmetWhenTheIronFallsShort()
        {
            BaseAttr card = CardMgr.Instance.CardList[0];
            ulong sword = card.EquipArray[0], helmet = card.EquipArray[1];
            Click(Slots + "Equip0");
            Click("UIRoot/EquipMainPanel/Toggles/1Jinjie");
            Assert.Equal("5/3", Label("UIRoot/EquipMainPanel/Sub/1/Metrial0/Number"));
            int money = MainRole.Instance.money;
            Click("UIRoot/EquipMainPanel/Sub/1/BtnJinjie");
            // The old piece leaves the bag after the server's answer.
            Until(() => card.EquipArray[0] != sword && BagMgr.Instance.GetItemCountByItemID(302) == 2 && MainRole.Instance.money == money - 300 && BagMgr.Instance.GetItemByIndex(sword) == null);
            Assert.Equal(505, BagMgr.Instance.GetItemByIndex(card.EquipArray[0]).ItemID);
            Assert.Null(BagMgr.Instance.GetItemByIndex(sword));
            Until(() => Label("UIRoot/EquipMainPanel/Sub/1/ItemNext/Name") == "黄金剑");
            Click("UIRoot/EquipMainPanel/Equip/Icon1");
            Assert.Equal("2/3", Label("UIRoot/EquipMainPanel/Sub/1/Metrial0/Number"));
            Click("UIRoot/EquipMainPanel/Sub/1/BtnJinjie");
            Assert.Contains("材料不足", Launcher.Commands.Screen());
            // Past the page's own check, the server refuses the shortfall too.
            NetLogicGame.Instance.sendPetEquipJinjie((byte)card.ServerID, 1, helmet);
            Until(() => Launcher.Commands.Screen().Contains("进阶失败"));
            Assert.Equal(helmet, card.EquipArray[1]);
            Assert.Equal(2, BagMgr.Instance.GetItemCountByItemID(302));
        }
    }
}
