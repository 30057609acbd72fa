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
    /// The card screen's feature screens: a new role logged in against the game server's stand-in, the card screen
    /// opened from the main screen (Role1) and its buttons walked into the screens they open.
    /// </summary>
    [Collection("Engine")]
    public class Cards4Tests : IDisposable
    {
        private readonly MainScreenSession mSession;
        private static readonly StringWriter sLog = new StringWriter();

        public Cards4Tests()
        {
            Console.SetError(sLog);
            CoreEntry.SetGamePage(CoreEntry.GAME_PAGE.LOGIN);
            EngineLoop.Quit();
            CoreEntry.netMgr = null;
            mSession = new MainScreenSession();
            Until(() => CardMgr.Instance.CardList.Count >= 1);
            Wait(10);
            Click("UIRoot/PanelMainUI/Center/Role1");
            Wait(30);
        }

        public void Dispose()
        {
            mSession.Dispose();
            CoreEntry.SetGamePage(CoreEntry.GAME_PAGE.LOGIN);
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


        [Fact]
        public void TheCardScreensButtonsOpenItsFeatureScreens()
        {
            BaseAttr card = CardMgr.Instance.CardList[0];
            string name = CardMgr.Instance.getCard(card.ResID).CardRecord.name;

            Click("UIRoot/PanelCardInfo/Equipments/ButtonSwapEquip");
            Assert.Equal(name, Label("UIRoot/FastSwapEquipmentUI/小黄背景/SwapEquipmentHero0/LabelName"));
            Click("UIRoot/FastSwapEquipmentUI/小黄背景/ButtonReturn");

            Click("UIRoot/PanelCardInfo/Left/BtnViewDetail");
            Wait(10);
            Assert.StartsWith("资质", Label("UIRoot/PanelCardInfoDetail/Container - Top/ZiZhi"));
            Assert.Contains(name, Label("UIRoot/PanelCardInfoDetail/Container - Top/Name"));
            Click("UIRoot/PanelCardInfoDetail/BtnReturn");
        }
    }
}
