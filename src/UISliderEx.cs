using UnityEngine;

/// <summary>
/// A progress bar with a current and a maximum value (fragments collected, stars, experience):
/// the slider shows CurValue / MaxValue and the optional label "cur/max".
/// </summary>
public class UISliderEx : MonoBehaviour
{
    public UISlider mSlider;
    public UILabel mLabel;

    private int mCurValue;
    private int mMaxValue;

    public int CurValue
    {
        get { return mCurValue; }
        set { mCurValue = value; Refresh(); }
    }

    public int MaxValue
    {
        get { return mMaxValue; }
        set { mMaxValue = value; Refresh(); }
    }

    void Refresh()
    {
        if (mSlider == null)
        {
            mSlider = GetComponent<UISlider>();
        }
        if (mSlider != null)
        {
            // A maximum of 0 (nothing left to collect) shows a full bar.
            mSlider.value = mMaxValue > 0 ? Mathf.Clamp01((float)mCurValue / mMaxValue) : 1f;
        }
        if (mLabel != null)
        {
            mLabel.text = string.Format("{0}/{1}", mCurValue, mMaxValue);
        }
    }
}
