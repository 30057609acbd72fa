// Stand-in for NGUI: UIButtonColor, UIButton and UIButtonScale; a button keeps its state, colours and sprites and runs onClick when clicked.
using System.Collections.Generic;
using UnityEngine;

public class UIButtonColor : MonoBehaviour
{
    public enum State { Normal, Hover, Pressed, Disabled }

    public GameObject tweenTarget;
    public Color hover = new Color(225f / 255f, 200f / 255f, 150f / 255f, 1f);
    public Color pressed = new Color(183f / 255f, 163f / 255f, 123f / 255f, 1f);
    public Color disabledColor = Color.grey;
    public float duration = 0.2f;

    protected State mState = State.Normal;
    protected Color mDefaultColor = Color.white;
    protected bool mInitDone;

    public State state { get { return mState; } set { SetState(value, false); } }

    public Color defaultColor
    {
        get { Init(); return mDefaultColor; }
        set { Init(); mDefaultColor = value; if (mState == State.Normal) ApplyColor(value); }
    }

    public virtual bool isEnabled { get { return enabled; } set { enabled = value; } }

    protected void Init()
    {
        if (mInitDone) return;
        mInitDone = true;
        if (tweenTarget == null) tweenTarget = gameObject;
        UIWidget w = tweenTarget.GetComponent<UIWidget>();
        if (w != null) mDefaultColor = w.color;
    }

    protected virtual void Awake() { Init(); }

    protected virtual void OnEnable() { if (mState != State.Disabled && isEnabled) SetState(State.Normal, true); }

    protected virtual void OnHover(bool isOver) { if (isEnabled) SetState(isOver ? State.Hover : State.Normal, false); }

    protected virtual void OnPress(bool isPressed) { if (isEnabled) SetState(isPressed ? State.Pressed : State.Normal, false); }

    /// <summary>
    /// The colour is written to the widget at once, and both instant and duration are ignored,
    /// unlike NGUI, whose UIButtonColor tweens to the new colour over duration unless instant is
    /// set.
    /// </summary>
    public virtual void SetState(State state, bool instant)
    {
        Init();
        mState = state;
        switch (state)
        {
            case State.Hover: ApplyColor(hover); break;
            case State.Pressed: ApplyColor(pressed); break;
            case State.Disabled: ApplyColor(disabledColor); break;
            default: ApplyColor(mDefaultColor); break;
        }
    }

    void ApplyColor(Color c)
    {
        if (tweenTarget == null) return;
        UIWidget w = tweenTarget.GetComponent<UIWidget>();
        if (w != null) w.color = c;
    }
}

public class UIButton : UIButtonColor
{
    public static UIButton current;

    public string hoverSprite;
    public string pressedSprite;
    public string disabledSprite;
    public List<EventDelegate> onClick = new List<EventDelegate>();

    /// <summary>A number the screens give each button of a row of tabs to tell them apart.</summary>
    public int m_tagID;

    [SerializeField] string mNormalSprite;
    bool mSpriteInit;

    public string normalSprite
    {
        get { InitSprite(); return mNormalSprite; }
        set { InitSprite(); mNormalSprite = value; if (mState == State.Normal) SetSprite(value); }
    }

    /// <summary>A button is enabled while the script and its collider (where it has one) are on.</summary>
    public override bool isEnabled
    {
        get
        {
            if (!enabled) return false;
            Collider col = GetComponent<Collider>();
            return col == null || col.enabled;
        }
        set
        {
            Collider col = GetComponent<Collider>();
            if (col != null) col.enabled = value;
            else enabled = value;
            SetState(value ? State.Normal : State.Disabled, false);
        }
    }

    void InitSprite()
    {
        if (mSpriteInit) return;
        mSpriteInit = true;
        Init();
        UISprite sp = tweenTarget != null ? tweenTarget.GetComponent<UISprite>() : null;
        if (sp != null && mNormalSprite == null) mNormalSprite = sp.spriteName;
    }

    void SetSprite(string sprite)
    {
        if (string.IsNullOrEmpty(sprite)) return;
        UISprite sp = tweenTarget != null ? tweenTarget.GetComponent<UISprite>() : null;
        if (sp != null) sp.spriteName = sprite;
    }

    public override void SetState(State state, bool instant)
    {
        InitSprite();
        base.SetState(state, instant);
        switch (state)
        {
            case State.Hover: SetSprite(hoverSprite); break;
            case State.Pressed: SetSprite(pressedSprite); break;
            case State.Disabled: SetSprite(string.IsNullOrEmpty(disabledSprite) ? mNormalSprite : disabledSprite); break;
            default: SetSprite(mNormalSprite); break;
        }
    }

    protected virtual void OnClick()
    {
        if (!isEnabled) return;
        UIButton previous = current;
        current = this;
        try { EventDelegate.Execute(onClick); }
        finally { current = previous; }
    }
}

/// <summary>Scales its button on hover and press, which only shows on screen; the stand-in keeps no state.</summary>
public class UIButtonScale : MonoBehaviour
{
}
