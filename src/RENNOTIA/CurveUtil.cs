/*
 * Builds and rescales AnimationCurves for UI timing. scaleCurve stretches key times so the last
 * key lands on a given time. The two create methods place four keys along a ten-step shape scaled
 * to scaleTime.
 */
using UnityEngine;

namespace RENNOTIA
{
	public class CurveUtil
	{
		public CurveUtil ()
		{
		}
		
		
		public static void scaleCurve(AnimationCurve curve, float time){
			int index = curve.length;
			// With the last key at 0.5 and time 1.5, the scale is 3, so a key at 0.2 moves to 0.6.
			// Values and tangents are kept.
			float scale = time / curve.keys[curve.length - 1].time;
			
			Keyframe[] keys = new Keyframe[index];
			for (int i = 0; i < index; ++i) {
				Keyframe key = curve.keys[i];
				keys[i] = new Keyframe(key.time * scale, key.value, key.inTangent, key.outTangent);
			}
			// The curve changes only when the whole new key array is assigned back.
			curve.keys = keys;
		}

		public static AnimationCurve CreateDialogIn(float scaleTime){
			Keyframe[] keys = new Keyframe[4];
			
			float scale = scaleTime / 10f;
			
			keys[0] = new Keyframe(0, 0);
			// With scaleTime 0.5, the keys fall at 0, 0.3 (1.1), 0.4 (0.95) and 0.5 (1), so the
			// value overshoots, dips and settles at 1.
			keys[1] = new Keyframe(6 * scale, 1.1f);
			keys[2] = new Keyframe(8 * scale, 0.95f);
			keys[3] = new Keyframe(10 * scale, 1f);
			
			return new AnimationCurve(keys);
		}
		
		public static AnimationCurve CreateAlphaIn(float scaleTime){
			Keyframe[] keys = new Keyframe[4];//Alpha in [5,7,10]		
			float scale = scaleTime / 10f;
			
			keys[0] = new Keyframe(0, 0);
			keys[1] = new Keyframe(5 * scale, 0.8f);
			keys[2] = new Keyframe(7 * scale, 0.95f);
			keys[3] = new Keyframe(10 * scale, 1f);
			
			AnimationCurve curve = new AnimationCurve(keys);
			
	        // Smooths the tangents at keys 1, 2 and 3 with the given weights; key 0 is left as
	        // built.
	        curve.SmoothTangents(1, 5f);
	        curve.SmoothTangents(2, 11f);
	        curve.SmoothTangents(3, 0f);
	        return curve;
		}
	}
}
