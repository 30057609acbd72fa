using UnityEngine;

/// <summary>
/// Tweens a float from one value to another over the duration and hands each step to a setter,
/// e.g. a camera distance or a slider value.
/// </summary>
public class TweenAttr : UITweener
{
    public delegate void SetAttr(float value);

    public float from;
    public float to;
    public SetAttr setAttr;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        if (setAttr != null)
        {
            setAttr(Mathf.Lerp(from, to, factor));
        }
    }

    public static TweenAttr Begin(GameObject go, SetAttr setAttr, float duration, float from, float to)
    {
        return Begin<TweenAttr>(go, setAttr, duration, from, to);
    }

    protected static T Begin<T>(GameObject go, SetAttr setAttr, float duration, float from, float to) where T : TweenAttr
    {
        T comp = UITweener.Begin<T>(go, duration);
        comp.setAttr = setAttr;
        comp.from = from;
        comp.to = to;
        if (duration <= 0f)
        {
            comp.Sample(1f, true);
            comp.enabled = false;
        }
        return comp;
    }
}
