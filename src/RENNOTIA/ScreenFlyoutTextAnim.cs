/*
 * Maps a progress fraction onto three curves used for on-screen flyout text: a push-up position, a
 * push-up alpha and a time-out alpha. Each lookup stretches the fraction across its curve's own
 * key range before sampling.
 */
using UnityEngine;
namespace RENNOTIA
{
    public class ScreenFlyoutTextAnim : MonoBehaviour
    {
        public AnimationCurve PushUpStylePosCurve;
        public AnimationCurve PushUpStyleAlphaCurve;
        public AnimationCurve TimeOutStyleAlphaCurve;

        public float fFlyRightSpeed = 1.0f;
        /// <summary>
        /// timePct is spread over the span from the first key to the last. With keys at 0.5 and
        /// 2.5, a timePct of 0.25 samples time 0.5 + 2.0 × 0.25 = 1.0. The curve needs at least one
        /// key.
        /// </summary>
        public float GetPushUpStylePos(float timePct)
        {
            float StartTime = PushUpStylePosCurve.keys[0].time;
            float EndTime = PushUpStylePosCurve.keys[PushUpStylePosCurve.keys.Length - 1].time;
            float evaluateTime = StartTime + (EndTime - StartTime) * timePct;
            return PushUpStylePosCurve.Evaluate(evaluateTime);
        }

        /// <summary>
        /// Uses the same first-to-last-key mapping as the position lookup, applied to the push-up
        /// alpha curve.
        /// </summary>
        public float GetPushUpStyleAlpha(float timePct)		//透明度
        {
            float StartTime = PushUpStyleAlphaCurve.keys[0].time;
            float EndTime = PushUpStyleAlphaCurve.keys[PushUpStyleAlphaCurve.keys.Length - 1].time;

            float evaluateTime = StartTime + (EndTime - StartTime) * timePct;
            return PushUpStyleAlphaCurve.Evaluate(evaluateTime);
        }

        /// <summary>
        /// Uses the same mapping again, on the time-out alpha curve.
        /// </summary>
        public float GetTimeOutStyleAlpha(float timePct)		//透明度
        {
            float StartTime = TimeOutStyleAlphaCurve.keys[0].time;
            float EndTime = TimeOutStyleAlphaCurve.keys[TimeOutStyleAlphaCurve.keys.Length - 1].time;

            float evaluateTime = StartTime + (EndTime - StartTime) * timePct;
            return TimeOutStyleAlphaCurve.Evaluate(evaluateTime);
        }
    }
}
