/*
 * Tweens a float on this GameObject, passing each step to a progress callback and calling a finish
 * action at the end. The TweenFloat component is created on the first call and reused later, so a
 * new call restarts it with new values and callbacks.
 */
using System;
using UnityEngine;

public class LoadingSliderTool : MonoBehaviour
{
    public delegate void SliderCallBack(float progress);

    private SliderCallBack mSliderCallBack = null;
    private Action mFinishCallback = null;
    private float ToValue = 1;
    private float FromValue;
    private float TweenTime;
    private TweenFloat mTweenFloat;

    public void TweenUpdateSlider(float from, float To, float time, SliderCallBack callBack, Action finishCallback)
    {
        FromValue = from;
        ToValue = To;
        TweenTime = time;
        mSliderCallBack = callBack;
        mFinishCallback = finishCallback;

        if (mTweenFloat == null)
        {
            mTweenFloat = TweenFloat.Begin(gameObject, 1, from, To, TweenSetFloat, OnSetFloatComplete); ;
        }
        else
        {
            mTweenFloat.BeginTweenFloat(1, from, To, TweenSetFloat, OnSetFloatComplete); ;
        }
    }

    /// <summary>
    /// Both callbacks may be null; each handler checks before invoking it.
    /// </summary>
    void TweenSetFloat(float value)
    {
        if (mSliderCallBack != null)
        {
            mSliderCallBack(value);
        }
    }

    void OnSetFloatComplete()
    {
        if (mFinishCallback != null)
        {
            mFinishCallback();
        }
    }
}
