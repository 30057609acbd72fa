/*
 * Runs two NGUI-based helpers on bare objects by stepping engine frames directly, with no login.
 * One is a tip that rises to a set height and then hides; the other is a slider tween that reports
 * values through a callback and then signals that it has finished.
 */
using System.Collections.Generic;
using RENNOTIA;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Shares the Engine collection, so the frame loop is never stepped by two tests at once.
    /// </summary>
    [Collection("Engine")]
    public class NGUITweenTests
    {
        /// <summary>
        /// Each step runs one engine frame; both helpers advance only as frames run.
        /// </summary>
        static void Frames(int n) { for (int i = 0; i < n; ++i) EngineLoop.RunFrame(); }

        [Fact]
        public void TipsScrollVerticalRaisesEachTipToItsHeightThenHidesIt()
        {
            // The prefab stays inactive, so the only visible label is the copy SetTextStr places
            // as the first child of Tips.
            GameObject prefab = new GameObject("Tip");
            prefab.AddComponent<UILabel>();
            prefab.SetActive(false);
            TipsScrollVertical tips = new GameObject("Tips").AddComponent<TipsScrollVertical>();
            tips.mTipsLabel = prefab;
            tips.mHeight = 100f;
            tips.SetTextStr("first");

            // Six frames in, the copy is active and part way up, strictly between 1 and 99.
            Frames(6);
            UILabel label = tips.transform.GetChild(0).GetComponent<UILabel>();
            Assert.Equal("first", label.text);
            Assert.True(label.gameObject.activeSelf);
            Assert.InRange(label.transform.localPosition.y, 1f, 99f);

            // After twenty more frames it is hidden and resting at 100, to three decimals.
            Frames(20);
            Assert.False(label.gameObject.activeSelf);
            Assert.Equal(100f, label.transform.localPosition.y, 3);
        }

        [Fact]
        public void LoadingSliderToolReportsValuesUpToTheTargetThenFinishesOnce()
        {
            LoadingSliderTool tool = new GameObject("Slider").AddComponent<LoadingSliderTool>();
            List<float> values = new List<float>();
            int finished = 0;
            // Tweens from 0.2 to 0.8; the callbacks collect every value and count finishes.
            tool.TweenUpdateSlider(0.2f, 0.8f, 5f, v => values.Add(v), () => finished++);

            // After 45 frames it must have finished exactly once, ended at 0.8 to four decimals,
            // and reported more than ten values.
            Frames(45);
            Assert.Equal(1, finished);
            Assert.Equal(0.8f, values[values.Count - 1], 4);
            Assert.True(values.Count > 10);
            // No reported value may fall below the one before it.
            for (int i = 1; i < values.Count; ++i) Assert.True(values[i] >= values[i - 1]);
        }
    }
}
