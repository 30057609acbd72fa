// Stand-in for GoKit's GoTweenConfig: the end position of a tween that Go runs.
using UnityEngine;

public class GoTweenConfig
{
	internal Vector3 endPosition;
	internal bool isRelative;

	public GoTweenConfig position(Vector3 endValue, bool isRelative)
	{
		endPosition = endValue;
		this.isRelative = isRelative;
		return this;
	}
}
