using UnityEngine;

/// <summary>
/// The progress bars' TweenAttr (experience and download bars): the same tween on its own
/// component, so it runs beside a TweenAttr on the same object.
/// </summary>
public class TweenAttr2 : TweenAttr
{
    public static new TweenAttr2 Begin(GameObject go, SetAttr setAttr, float duration, float from, float to)
    {
        return Begin<TweenAttr2>(go, setAttr, duration, from, to);
    }
}
