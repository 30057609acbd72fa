using System;
using System.IO;
using RENNOTIA;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Items and shops (fourth part): the screens that the main screen's buttons open and that had no view, with a new role
    /// logged in from the Launcher against the game server's stand-in.
    /// </summary>
    [Collection("Engine")]
    public class Items4Tests : IDisposable
    {
        private readonly MainScreenSession mSession;
        private static readonly StringWriter sLog = new StringWriter();

        public Items4Tests()
        {
            Console.SetError(sLog);
            BagMgr.Instance.ClearData();
            CoreEntry.SetGamePage(CoreEntry.GAME_PAGE.LOGIN);
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_CLEANUP_USER_DATA, null);
            CoreEntry.netMgr = null;
            mSession = new MainScreenSession();
            MainScreenSession.Until(() => MainRole.Instance.money == 1000 && MainRole.Instance.yuanbao == 50);
            MainScreenSession.Frames(30);
        }

        public void Dispose()
        {
            mSession.Dispose();
            CoreEntry.SetGamePage(CoreEntry.GAME_PAGE.LOGIN);
        }

        [Fact]
        public void TheStoresJewelRealmChipsExchangeAndEquipMastersOpenFromTheirScreensButtons()
        {
            MainScreenSession.Click("UIRoot/PanelMainUI/Items/UpRightRoot/UpRightRoot_icon_discountstores");
            Assert.Equal(string.Format("免费: {0}/{1}", MainRole.Instance.discountstores, CsvMgr.GetGlobalConfig().RSFTValueMax),
                MainScreenSession.Label("UIRoot/RandomMallUI/FreeCounts"));
            Assert.NotEqual("", MainScreenSession.Label("UIRoot/RandomMallUI/BtnRefresh/Label"));
            MainScreenSession.Click("UIRoot/CommonTopBar/Top/BtnReturn");
            MainScreenSession.Frames(30);

            MainScreenSession.Click("UIRoot/PanelMainUI/Items/BottomRightRoot/BottomRightRoot_icon_baoshi");
            MainScreenSession.Click("UIRoot/JewelUI/BtnJingJie");
            MainScreenSession.Frames(10);
            Assert.Equal("当前宝石总等级:0级", MainScreenSession.Label("UIRoot/JewelJingJieUI/SmallBG/TotalLevel"));
            Assert.Equal("当前宝石境界: 0级", MainScreenSession.Label("UIRoot/JewelJingJieUI/SmallBG/0/Level"));
            MainScreenSession.Click("UIRoot/JewelJingJieUI/SmallBG/BtnReturn");
            MainScreenSession.Frames(10);
            MainScreenSession.Click("UIRoot/CommonTopBar/Top/BtnReturn");
            MainScreenSession.Frames(30);

            MainScreenSession.Click("UIRoot/PanelMainUI/Items/BottomRightRoot/BottomRightRoot_icon_zhaomu");
            MainScreenSession.Click("UIRoot/ChoukaPanel/DuiHuan");
            MainScreenSession.Frames(10);
            int perDay = CsvMgr.GetGlobalConfig().GeneralChipsExchangePerDay;
            Assert.Equal(string.Format("剩余次数:{0}/{1}", perDay - ChoukaWnd.data.exchangetimes, perDay),
                MainScreenSession.Label("UIRoot/ChoukaExchangePanel/ScaleContainer/CanChangeChipCount"));
            MainScreenSession.Click("UIRoot/ChoukaExchangePanel/Background");
            MainScreenSession.Frames(10);
            MainScreenSession.Click("UIRoot/ChoukaPanel/BtnReturn");
            MainScreenSession.Frames(30);

            MainScreenSession.Click("UIRoot/PanelMainUI/Center/Role1");
            MainScreenSession.Click("UIRoot/PanelCardInfo/Right/BtnDetailData");
            MainScreenSession.Frames(10);
            Assert.Equal("装备品质大师0级", MainScreenSession.Label("UIRoot/EquipSuitPanel/ScaleContainer/Pages/00Quality/CurLevelTitle"));
            MainScreenSession.Click("UIRoot/EquipSuitPanel/ScaleContainer/Toggles/01Strong");
            Assert.Equal("装备强化大师[ffffff]0[-]级", MainScreenSession.Label("UIRoot/EquipSuitPanel/ScaleContainer/Pages/01Strong/CurLevelTitle"));

            // The league's store (the league screen, as the main screen's league button shows it), out of the league's hours.
            MainScreenSession.ServerClock(new DateTime(2026, 12, 9, 12, 0, 0));
            MainPanelMgr.Instance.ShowPanel("LeaguePanel", true, null);
            MainScreenSession.Frames(10);
            MainScreenSession.Click("UIRoot/LeaguePanel/BtnMall");
            MainScreenSession.Frames(10);
            Assert.Equal(MainRole.Instance.gongxun.ToString(), MainScreenSession.Label("UIRoot/WakeupMall/Stone"));
        }
    }
}
