// Stand-in for GoKit's Go: runs position tweens on transforms, one step a frame, linear in time.
using System.Collections.Generic;
using UnityEngine;

public class Go : MonoBehaviour
{
	private class Tween
	{
		public Transform target;
		public float duration;
		public float elapsed;
		public Vector3 start;
		public Vector3 end;
	}

	private static Go instance;
	private readonly List<Tween> tweens = new List<Tween>();

	/// <summary>Moves target from where it is now to the config's position over duration seconds.</summary>
	public static void to(Transform target, float duration, GoTweenConfig config)
	{
		if (instance == null)
		{
			GameObject go = new GameObject("GoKit");
			DontDestroyOnLoad(go);
			instance = go.AddComponent<Go>();
		}
		Tween tween = new Tween();
		tween.target = target;
		tween.duration = duration;
		tween.start = target.position;
		tween.end = config.isRelative ? tween.start + config.endPosition : config.endPosition;
		instance.tweens.Add(tween);
	}

	private void Update()
	{
		for (int i = tweens.Count - 1; i >= 0; i--)
		{
			Tween tween = tweens[i];
			if (tween.target == null)
			{
				tweens.RemoveAt(i);
				continue;
			}
			tween.elapsed += Time.deltaTime;
			float t = tween.duration > 0 ? Mathf.Clamp01(tween.elapsed / tween.duration) : 1;
			tween.target.position = Vector3.Lerp(tween.start, tween.end, t);
			if (t >= 1)
				tweens.RemoveAt(i);
		}
	}
}
