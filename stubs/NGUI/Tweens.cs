// Stand-in for NGUI: the kinds of tween (position, scale, rotation, alpha, colour, volume, a float through a delegate), each applying its value between from and to.
using UnityEngine;

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;
    public Vector3 value { get { return transform.localPosition; } set { transform.localPosition = value; } }

    protected override void OnUpdate(float factor, bool isFinished) { value = from * (1f - factor) + to * factor; }

    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
    {
        TweenPosition comp = Begin<TweenPosition>(go, duration);
        comp.from = comp.value;
        comp.to = pos;
        if (duration <= 0f) { comp.Sample(1f, true); comp.enabled = false; }
        return comp;
    }

    /// <summary>As Begin, with the delegate that runs when the move ends in place of the earlier ones.</summary>
    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos, EventDelegate finished)
    {
        TweenPosition comp = Begin(go, duration, pos);
        EventDelegate.Set(comp.onFinished, finished);
        return comp;
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    public Vector3 value { get { return transform.localScale; } set { transform.localScale = value; } }

    protected override void OnUpdate(float factor, bool isFinished) { value = from * (1f - factor) + to * factor; }

    public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
    {
        TweenScale comp = Begin<TweenScale>(go, duration);
        comp.from = comp.value;
        comp.to = scale;
        if (duration <= 0f) { comp.Sample(1f, true); comp.enabled = false; }
        return comp;
    }
}

public class TweenRotation : UITweener
{
    public Vector3 from;
    public Vector3 to;

    public Quaternion value { get { return transform.localRotation; } set { transform.localRotation = value; } }

    /// <summary>
    /// Always slerps between the Euler rotations. NGUI's TweenRotation lerps each Euler angle
    /// unless quaternionLerp is set, so turns past 180 degrees differ.
    /// </summary>
    protected override void OnUpdate(float factor, bool isFinished) { value = Quaternion.Slerp(Quaternion.Euler(from), Quaternion.Euler(to), factor); }

    public static TweenRotation Begin(GameObject go, float duration, Quaternion rot)
    {
        TweenRotation comp = Begin<TweenRotation>(go, duration);
        comp.from = comp.value.eulerAngles;
        comp.to = rot.eulerAngles;
        if (duration <= 0f) { comp.Sample(1f, true); comp.enabled = false; }
        return comp;
    }
}

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    UIRect mRect;

    UIRect rect
    {
        get
        {
            if (mRect == null) mRect = GetComponent<UIRect>() ?? GetComponentInChildren<UIRect>();
            return mRect;
        }
    }

    public float value { get { return rect != null ? rect.alpha : 1f; } set { if (rect != null) rect.alpha = value; } }

    protected override void OnUpdate(float factor, bool isFinished) { value = Mathf.Lerp(from, to, factor); }

    public static TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        TweenAlpha comp = Begin<TweenAlpha>(go, duration);
        comp.from = comp.value;
        comp.to = alpha;
        if (duration <= 0f) { comp.Sample(1f, true); comp.enabled = false; }
        return comp;
    }
}

public class TweenColor : UITweener
{
    public Color from = Color.white;
    public Color to = Color.white;

    public Color value
    {
        get { UIWidget w = GetComponent<UIWidget>(); return w != null ? w.color : Color.white; }
        set { UIWidget w = GetComponent<UIWidget>(); if (w != null) w.color = value; }
    }

    protected override void OnUpdate(float factor, bool isFinished) { value = Color.Lerp(from, to, factor); }

    public static TweenColor Begin(GameObject go, float duration, Color color)
    {
        TweenColor comp = Begin<TweenColor>(go, duration);
        comp.from = comp.value;
        comp.to = color;
        if (duration <= 0f) { comp.Sample(1f, true); comp.enabled = false; }
        return comp;
    }
}

public class TweenVolume : UITweener
{
    public float from = 1f;
    public float to = 1f;

    public float value
    {
        // With no AudioSource this stub silently reads 0 and writes nothing. NGUI's TweenVolume
        // logs an error and disables itself.
        get { AudioSource src = GetComponent<AudioSource>(); return src != null ? src.volume : 0f; }
        set { AudioSource src = GetComponent<AudioSource>(); if (src != null) src.volume = value; }
    }

    protected override void OnUpdate(float factor, bool isFinished) { value = Mathf.Lerp(from, to, factor); }

    public static TweenVolume Begin(GameObject go, float duration, float targetVolume)
    {
        TweenVolume comp = Begin<TweenVolume>(go, duration);
        comp.from = comp.value;
        comp.to = targetVolume;
        if (duration <= 0f) { comp.Sample(1f, true); comp.enabled = false; }
        return comp;
    }
}

/// <summary>Tweens a plain number and hands each value to a delegate, then calls a completion callback.</summary>
public class TweenFloat : UITweener
{
    public delegate void ChangeValueDelegate(float value);

    public float from;
    public float to;

    ChangeValueDelegate mOnChange;
    System.Action mOnComplete;

    public float value { get; private set; }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        value = Mathf.Lerp(from, to, factor);
        if (mOnChange != null) mOnChange(value);
        if (isFinished && mOnComplete != null) mOnComplete();
    }

    /// <summary>Restarts this tween from 'from' to 'to' over the duration.</summary>
    public void BeginTweenFloat(float duration, float from, float to, ChangeValueDelegate onChange, System.Action onComplete = null, bool ignoreTimeScale = false)
    {
        Begin<TweenFloat>(gameObject, duration);
        this.from = from;
        this.to = to;
        mOnChange = onChange;
        mOnComplete = onComplete;
        this.ignoreTimeScale = ignoreTimeScale;
        if (duration <= 0f) { Sample(1f, true); enabled = false; }
    }

    public static TweenFloat Begin(GameObject go, float duration, float from, float to, ChangeValueDelegate onChange, System.Action onComplete = null, bool ignoreTimeScale = false)
    {
        TweenFloat comp = go.GetComponent<TweenFloat>() ?? go.AddComponent<TweenFloat>();
        comp.BeginTweenFloat(duration, from, to, onChange, onComplete, ignoreTimeScale);
        return comp;
    }

    /// <summary>Runs the tween on an object of its own, which it returns.</summary>
    public static GameObject Begin(float duration, float from, float to, ChangeValueDelegate onChange, System.Action onComplete = null, bool ignoreTimeScale = false)
    {
        GameObject go = new GameObject("TweenFloat");
        Begin(go, duration, from, to, onChange, onComplete, ignoreTimeScale);
        return go;
    }
}
