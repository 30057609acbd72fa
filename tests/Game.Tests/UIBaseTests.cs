using RENNOTIA;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("Engine")]
    public class UIBaseTests
    {
        static T AddChild<T>(GameObject parent, string name) where T : Component
        {
            GameObject go = new GameObject(name);
            go.transform.parent = parent.transform;
            return go.AddComponent<T>();
        }

        [Fact]
        public void RankRowFindsItsLabelsAtAnyDepthAndShowsTheDamage()
        {
            GameObject row = new GameObject("Row");
            GameObject frame = new GameObject("Frame");
            frame.transform.parent = row.transform;
            UILabel rank = AddChild<UILabel>(row, "LabelRank");
            UILabel damage = AddChild<UILabel>(frame, "LabelDamage");
            // A hidden part of the prefab is found as well.
            frame.SetActive(false);
            AddChild<UILabel>(row, "LabelDamageOld");

            TeamBossRankItem item = row.AddComponent<TeamBossRankItem>();

            Assert.Same(rank, item.m_LabelRank);
            Assert.Same(damage, item.m_LabelDamage);
            Assert.Null(item.m_LabelName);
            item.Damage = 4200;
            Assert.Equal("4200", damage.text);
        }

        [Fact]
        public void ComboDigitCountsHitsSentThroughEventToUIOnlyWhileEnabled()
        {
            GameObject root = new GameObject("ComboDigit");
            GameObject unit = new GameObject("ComboDigitObj");
            unit.transform.parent = root.transform;
            Animation anim = AddChild<Animation>(unit, "ComboDigit_Anim");
            UILabel num = AddChild<UILabel>(anim.gameObject, "ComboDigit_Num");
            AddChild<UILabel>(unit, "ComboDigit_Background");
            AddChild<UILabel>(unit, "ContainerEffect");
            root.AddComponent<ComboDigitImpl>();

            EventToUI.SendEvent("EU_COMBODEMAGE");
            EventToUI.SendEvent("EU_COMBODEMAGE");
            Assert.Equal("2", num.text);
            EventToUI.SendEvent("EU_COMBODEMAGE");
            Assert.Equal("3", num.text);

            root.SetActive(false);
            EventToUI.SendEvent("EU_COMBODEMAGE");
            Assert.Equal("3", num.text);
        }

        [Fact]
        public void EventArgumentsReachTheHandlerWithTheEventName()
        {
            string seen = null;
            object arg = null;
            UIOnEvent handler = () => { seen = EventToUI.sEvent; arg = EventToUI.GetArg(UIEventArg.Arg2); };
            EventToUI.RegisterEvent("EU_TEST_ARGS", handler);
            EventToUI.SetArg(UIEventArg.Arg2, 7.5f);
            EventToUI.SendEvent("EU_TEST_OTHER");
            Assert.Null(seen);
            EventToUI.SendEvent("EU_TEST_ARGS");
            EventToUI.UnRegisterEvent("EU_TEST_ARGS", handler);
            Assert.Equal("EU_TEST_ARGS", seen);
            Assert.Equal(7.5f, arg);
        }

        [Theory]
        [InlineData(1, "一")]
        [InlineData(10, "十")]
        [InlineData(12, "十二")]
        [InlineData(20, "二十")]
        [InlineData(105, "一百零五")]
        [InlineData(1010, "一千零一十")]
        public void ChapterNumbersAreWrittenInChineseNumerals(int number, string text)
        {
            Assert.Equal(text, NumGetString.NumGetStr(number));
        }
    }
}
