// Stand-in for NGUI: UIToggle, a check box or tab; keeps its state, switches off the others of its group and calls onChange.
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : MonoBehaviour
{
    static List<UIToggle> list = new List<UIToggle>();
    public static UIToggle current;

    public int group;
    public UIWidget activeSprite;
    public bool startsActive;
    public bool optionCanBeNone;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    bool mIsActive = true;
    bool mStarted;

    /// <summary>The state; before Start it is the starting state, which Start then applies and reports.</summary>
    public bool value
    {
        get { return mStarted ? mIsActive : startsActive; }
        set { if (!mStarted) startsActive = value; else Set(value); }
    }

    /// <summary>Sets the state and the check mark only, with no onChange and no group.</summary>
    public bool curValue
    {
        get { return value; }
        set { if (mStarted) mIsActive = value; else startsActive = value; ShowState(value); }
    }

    void OnEnable() { list.Add(this); }
    void OnDisable() { list.Remove(this); }

    void Start()
    {
        if (mStarted) return;
        mStarted = true;
        mIsActive = !startsActive;
        Set(startsActive);
    }

    void OnClick()
    {
        if (enabled && (!value || group == 0 || optionCanBeNone)) value = !value;
    }

    void Set(bool state)
    {
        if (mIsActive == state) return;
        if (state && group != 0)
        {
            foreach (UIToggle other in list.ToArray())
                if (other != this && other.group == group && other.mStarted && other.mIsActive) other.Set(false);
        }
        mIsActive = state;
        ShowState(state);
        UIToggle previous = current;
        current = this;
        try { EventDelegate.Execute(onChange); }
        finally { current = previous; }
    }

    void ShowState(bool state)
    {
        if (activeSprite != null) activeSprite.alpha = state ? 1f : 0f;
    }
}
