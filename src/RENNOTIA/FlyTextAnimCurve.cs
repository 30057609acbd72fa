/*
 * Holds animation curves, edited in the inspector, for three kinds of floating text (monster, crit
 * and player) and samples them by FlyType. Each kind has an X position curve, a Y position curve,
 * a scale curve and an alpha curve. Callers pass an elapsed time and get curve values back, with
 * positions multiplied by 100. GetAnimationCurveEndTime returns the latest last-key time among a
 * kind's four curves, which gives a length for the whole animation. Any FlyType other than the
 * three named ones falls back to the player curves.
 */
using UnityEngine;
namespace RENNOTIA
{
    public class FlyTextAnimCurve : MonoBehaviour
    {
        /// <summary>
        /// Position curve values are multiplied by 100 when sampled, so a curve value of 0.5
        /// becomes 50 units.
        /// </summary>
        public AnimationCurve FlyMonsterPosXCurve;								//怪物飘动画 X坐标曲线
        public AnimationCurve FlyMonsterPosYCurve;								//怪物飘动画 Y坐标曲线
        public AnimationCurve FlyMonsterScaleCurve;							//怪物飘动画 比例曲线
        public AnimationCurve FlyMonsterAlphaCurve;							//怪物飘动画 透明度

        public AnimationCurve FlyCritPosXCurve;								//暴击飘动画 X坐标曲线
        public AnimationCurve FlyCritPosYCurve;								//暴击飘动画 Y坐标曲线
        public AnimationCurve FlyCritScaleCurve;							//暴击飘动画 比例曲线
        public AnimationCurve FlyCritAlphaCurve;							//暴击飘动画 透明度

        public AnimationCurve FlyPlayerPosXCurve;							//玩家飘动画 X坐标曲线
        public AnimationCurve FlyPlayerPosYCurve;							//玩家飘动画 Y坐标曲线
        public AnimationCurve FlyPlayerScaleCurve;							//玩家飘动画 比例曲线
        public AnimationCurve FlyPlayerAlphaCurve;							//玩家飘动画 透明度


        /// <summary>
        /// Both coordinates are written through ref parameters as the curve value times 100. For
        /// example, an X curve reading 0.3 at the given time yields x = 30. The time goes to
        /// Evaluate unchanged, so times past the last key follow the curve's own wrap setting.
        /// </summary>
        public void GetAnimationPosByType(FlyTextFrameImpl.FlyType eFlyType, float time, ref float x, ref float y)
        {
            switch (eFlyType)
            {
                case FlyTextFrameImpl.FlyType.FlyMonster:
                    x = FlyMonsterPosXCurve.Evaluate(time) * 100f;
                    y = FlyMonsterPosYCurve.Evaluate(time) * 100f;
                    break;
                case FlyTextFrameImpl.FlyType.FlyPlayer:
                    x = FlyPlayerPosXCurve.Evaluate(time) * 100f;
                    y = FlyPlayerPosYCurve.Evaluate(time) * 100f;
                    break;
                case FlyTextFrameImpl.FlyType.FlyCrit:
                    x = FlyCritPosXCurve.Evaluate(time) * 100f;
                    y = FlyCritPosYCurve.Evaluate(time) * 100f;
                    break;

                // Unlisted FlyType values use the player curves, the same fallback used by the
                // scale, alpha and end-time lookups.
                default:
                    x = FlyPlayerPosXCurve.Evaluate(time) * 100f;
                    y = FlyPlayerPosYCurve.Evaluate(time) * 100f;
                    break;
            }
        }

        /// <summary>
        /// Returns the raw curve value with no factor of 100. The starting value of 1 is always
        /// overwritten by the chosen curve.
        /// </summary>
        public float GetAnimationScaleByType(FlyTextFrameImpl.FlyType eFlyType, float time)
        {
            float scale = 1f;

            AnimationCurve tempCurve = null;

            switch (eFlyType)
            {
                case FlyTextFrameImpl.FlyType.FlyMonster:
                    tempCurve = FlyMonsterScaleCurve;
                    break;
                case FlyTextFrameImpl.FlyType.FlyPlayer:
                    tempCurve = FlyPlayerScaleCurve;
                    break;
                case FlyTextFrameImpl.FlyType.FlyCrit:
                    tempCurve = FlyCritScaleCurve;
                    break;
                default:
                    tempCurve = FlyPlayerScaleCurve;
                    break;
            }

            scale = tempCurve.Evaluate(time);
            return scale;
        }

        /// <summary>
        /// Uses the same kind selection as the scale lookup. The value is not clamped, so a curve
        /// drawn above 1 or below 0 is returned as drawn.
        /// </summary>
        public float GetAnimationAlphaByType(FlyTextFrameImpl.FlyType eFlyType, float time)
        {
            float alpha = 1f;

            AnimationCurve tempCurve = null;

            switch (eFlyType)
            {
                case FlyTextFrameImpl.FlyType.FlyMonster:
                    tempCurve = FlyMonsterAlphaCurve;
                    break;
                case FlyTextFrameImpl.FlyType.FlyPlayer:
                    tempCurve = FlyPlayerAlphaCurve;
                    break;
                case FlyTextFrameImpl.FlyType.FlyCrit:
                    tempCurve = FlyCritAlphaCurve;
                    break;
                default:
                    tempCurve = FlyPlayerAlphaCurve;
                    break;
            }

            alpha = tempCurve.Evaluate(time);
            return alpha;
        }

        /// <summary>
        /// Takes the time of each curve's last key and returns the largest. For example, position
        /// ends at 0.8 and 1.0, scale at 0.6 and alpha at 1.2, giving 1.2. Every curve of the
        /// chosen kind needs at least one key, or keys[Length - 1] throws.
        /// </summary>
        public float GetAnimationCurveEndTime(FlyTextFrameImpl.FlyType eFlyType)
        {

            float EndTimePos = 0;
            float EndTimeScale = 0;
            float EndTimeAlpha = 0;

            float EndTime = 0;

            switch (eFlyType)
            {
                case FlyTextFrameImpl.FlyType.FlyMonster:
                    EndTimePos = Mathf.Max(FlyMonsterPosXCurve.keys[FlyMonsterPosXCurve.keys.Length - 1].time, FlyMonsterPosYCurve.keys[FlyMonsterPosYCurve.keys.Length - 1].time);
                    EndTimeScale = FlyMonsterScaleCurve.keys[FlyMonsterScaleCurve.keys.Length - 1].time;
                    EndTimeAlpha = FlyMonsterAlphaCurve.keys[FlyMonsterAlphaCurve.keys.Length - 1].time;
                    break;
                case FlyTextFrameImpl.FlyType.FlyPlayer:
                    EndTimePos = Mathf.Max(FlyPlayerPosXCurve.keys[FlyPlayerPosXCurve.keys.Length - 1].time, FlyPlayerPosYCurve.keys[FlyPlayerPosYCurve.keys.Length - 1].time);
                    EndTimeScale = FlyPlayerScaleCurve.keys[FlyPlayerScaleCurve.keys.Length - 1].time;
                    EndTimeAlpha = FlyPlayerAlphaCurve.keys[FlyPlayerAlphaCurve.keys.Length - 1].time;
                    break;
                case FlyTextFrameImpl.FlyType.FlyCrit:
                    EndTimePos = Mathf.Max(FlyCritPosXCurve.keys[FlyCritPosXCurve.keys.Length - 1].time, FlyCritPosYCurve.keys[FlyCritPosYCurve.keys.Length - 1].time);
                    EndTimeScale = FlyCritScaleCurve.keys[FlyCritScaleCurve.keys.Length - 1].time;
                    EndTimeAlpha = FlyCritAlphaCurve.keys[FlyCritAlphaCurve.keys.Length - 1].time;
                    break;
                default:
                    EndTimePos = Mathf.Max(FlyPlayerPosXCurve.keys[FlyPlayerPosXCurve.keys.Length - 1].time, FlyPlayerPosYCurve.keys[FlyPlayerPosYCurve.keys.Length - 1].time);
                    EndTimeScale = FlyPlayerScaleCurve.keys[FlyPlayerScaleCurve.keys.Length - 1].time;
                    EndTimeAlpha = FlyPlayerAlphaCurve.keys[FlyPlayerAlphaCurve.keys.Length - 1].time;
                    break;
            }

            // The two position curves were already reduced by Mathf.Max above, so this is the
            // largest of all four end times.
            EndTime = Mathf.Max(EndTimeScale, Mathf.Max(EndTimePos, EndTimeAlpha));
            return EndTime;
        }

    }
}
