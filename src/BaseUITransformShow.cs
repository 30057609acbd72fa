using UnityEngine;

/// <summary>
/// A window that lives inside another screen and is shown and hidden with SetRendereActive.
/// OnRenderEnable and OnRenderDisable run once per change of that state, so a window can hold
/// event listeners only while it is shown.
/// </summary>
public class BaseUITransformShow : NGUI_Base
{
    private bool mRenderEnabled = false;

    public new void SetRendereActive(bool active)
    {
        base.SetRendereActive(active);
        if (active && !mRenderEnabled)
        {
            mRenderEnabled = true;
            OnRenderEnable();
        }
        else if (!active && mRenderEnabled)
        {
            mRenderEnabled = false;
            OnRenderDisable();
        }
    }

    public virtual void OnRenderEnable()
    {
    }

    public virtual void OnRenderDisable()
    {
    }
}
