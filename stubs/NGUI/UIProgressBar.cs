// Stand-in for NGUI: UIProgressBar, UISlider and UIScrollBar; keep a value from 0 to 1, show it on the foreground sprite's fill and call onChange.
using System.Collections.Generic;
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
    public UIWidget foregroundWidget;
    public UIWidget backgroundWidget;
    public Transform thumb;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    [SerializeField] protected float mValue = 1f;

    public float value
    {
        get { return mValue; }
        set
        {
            float v = Mathf.Clamp01(value);
            if (mValue == v) return;
            mValue = v;
            ForceUpdate();
            EventDelegate.Execute(onChange);
        }
    }

    public float alpha
    {
        get { return foregroundWidget != null ? foregroundWidget.alpha : backgroundWidget != null ? backgroundWidget.alpha : 1f; }
        set
        {
            if (foregroundWidget != null) foregroundWidget.alpha = value;
            if (backgroundWidget != null) backgroundWidget.alpha = value;
        }
    }

    /// <summary>Shows the value on a filled foreground sprite.</summary>
    void ForceUpdate()
    {
        UISprite sp = foregroundWidget as UISprite;
        if (sp != null && sp.type == UISprite.Type.Filled) sp.fillAmount = value;
    }
}

public class UISlider : UIProgressBar
{
    public void setValue(float v) { value = v; }
}

public class UIScrollBar : UIProgressBar
{
    [SerializeField] float mSize = 1f;

    public float barSize { get { return mSize; } set { mSize = Mathf.Clamp01(value); } }
}
