using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The beauties' screens, opened from the main screen's beauty button as the player opens them.
    /// </summary>
    [Collection("Engine")]
    public class Girl4Tests
    {
        /// <summary>
        /// A role that has won the first beauty: the beauty button opens the carousel, one photo a
        /// Harem row; its return button goes back to the main screen.
        /// </summary>
        [Fact]
        public void TheBeautyButtonOpensTheCarouselOfTheBeauties()
        {
            using (MainScreenSession session = new MainScreenSession())
            {
                GirlMgr.Instance.GirlInfo.beautyid.Add(1);
                MainScreenSession.Click("UIRoot/PanelMainUI/Items/BottomRightRoot/BottomRightRoot_icon_meiren");
                Assert.Equal("GirlSelectUI", MainPanelMgr.Instance.CurPanelName);
                Assert.NotNull(Launcher.Commands.Find("UIRoot/GirlSelectUI/Scroll View/Grid/g1"));
                Assert.NotNull(Launcher.Commands.Find("UIRoot/GirlSelectUI/Scroll View/Grid/g2"));

                MainScreenSession.Click("UIRoot/GirlSelectUI/Scroll View/Grid/g1");
                Assert.Equal("GirlUI", MainPanelMgr.Instance.CurPanelName);
                Assert.Equal("貂蝉(已开启)", MainScreenSession.Label("UIRoot/GirlUI/LabelName"));
                Assert.Equal("0/100", MainScreenSession.Label("UIRoot/GirlUI/Level/LabelExp"));
                Assert.Equal("好感2级开启小乔", MainScreenSession.Label("UIRoot/GirlUI/Level/LabelNextGirl"));
                MainScreenSession.Click("UIRoot/GirlUI/Level/LabelPreview");
                const string preview = "UIRoot/GirlLevelPreviewUI/小黄背景/Scroll View/Grid/";
                Assert.Equal("好感1级", MainScreenSession.Label(preview + "GirlPreviewItem/LabelLevel"));
                Assert.Equal("开启貂蝉", MainScreenSession.Label(preview + "GirlPreviewItem/LabelName"));
                MainScreenSession.Click("UIRoot/GirlLevelPreviewUI/大黑背景");
                Assert.Null(MainPanelMgr.Instance.GetDialog("GirlLevelPreviewUI"));

                MainScreenSession.Click("UIRoot/GirlUI/ButtonReturn");
                Assert.Equal("GirlSelectUI", MainPanelMgr.Instance.CurPanelName);

                MainScreenSession.Click("UIRoot/GirlSelectUI/Scroll View/Grid/g1");
                MainScreenSession.Click("UIRoot/GirlUI/ButtonContainer/ButtonSkill");
                Assert.Equal("技能一", MainScreenSession.Label("UIRoot/GirlSkillUI/Skill/LabelName"));
                Assert.Equal("额外伤害: 10", MainScreenSession.Label("UIRoot/GirlSkillUI/Skill/LabelDamage"));
                Assert.Equal("下级效果: 20", MainScreenSession.Label("UIRoot/GirlSkillUI/Skill/LabelDamageNext"));
                MainScreenSession.Click("UIRoot/GirlSkillUI/ButtonReturn");
                Assert.Equal("GirlSelectUI", MainPanelMgr.Instance.CurPanelName);

                MainScreenSession.Click("UIRoot/GirlSelectUI/ButtonReturn");
                Assert.Equal("PanelMainUI", MainPanelMgr.Instance.CurPanelName);

                MainScreenSession.Click("UIRoot/PanelMainUI/Items/BottomRightRoot/BottomRightRoot_icon_meiren");
                MainScreenSession.Click("UIRoot/GirlSelectUI/Scroll View/Grid/g1");
                MainScreenSession.Click("UIRoot/GirlUI/ButtonContainer/ButtonTakeLove");
                Assert.Equal("GirlJourneyUI", MainPanelMgr.Instance.CurPanelName);

                // The dialogs that no button of these screens opens for a new role; the login task (1) is done, not taken.
                GirlTaskUI task = (GirlTaskUI)MainPanelMgr.Instance.ShowDialog("GirlTaskUI");
                task.InitData(1);
                Assert.Equal("领取奖励", task.m_LabelButton.text);
                GirlViewUI view = (GirlViewUI)MainPanelMgr.Instance.ShowDialog("GirlViewUI");
                view.InitData(1);
                Assert.True(view.gameObject.activeSelf);
                Assert.NotNull(MainPanelMgr.Instance.ShowDialog("GirlQinMiUI"));
                GetGirl won = (GetGirl)MainPanelMgr.Instance.ShowDialog("GetGirl");
                won.Show(1);
                MainScreenSession.Frames(100);
                Assert.Equal("貂蝉", MainScreenSession.Label("UIRoot/GetGirl/小背景/LabelTips"));
                MainScreenSession.Click("UIRoot/GetGirl/大黑背景");
                MainScreenSession.Frames(100);
                Assert.Null(MainPanelMgr.Instance.GetDialog("GetGirl"));
                Assert.NotNull(((GirlAttrTips)MainPanelMgr.Instance.ShowDialog("GirlAttrTips")).m_LabelAttr);
            }
        }
    }
}
