using UnityEngine;

/// <summary>
/// Counts the UILabel on its object from one number to another over the duration, e.g. "+0" up to
/// "+350"; strPre goes before the number.
/// </summary>
public class TweenNumberChange : UITweener
{
    public long from;
    public long to;
    public string strPre = string.Empty;

    private UILabel mLabel;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        if (mLabel == null)
        {
            mLabel = GetComponent<UILabel>();
        }
        long value = isFinished ? to : from + (long)Mathf.Round((to - from) * factor);
        if (mLabel != null)
        {
            mLabel.text = strPre + value;
        }
    }

    public static TweenNumberChange Begin(GameObject go, float duration, long from, long to)
    {
        TweenNumberChange comp = UITweener.Begin<TweenNumberChange>(go, duration);
        comp.from = from;
        comp.to = to;
        comp.strPre = string.Empty;
        if (duration <= 0f)
        {
            comp.Sample(1f, true);
            comp.enabled = false;
        }
        return comp;
    }
}
