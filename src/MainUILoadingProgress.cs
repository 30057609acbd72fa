/*
 * Loading panel for entering the main scene, driven by static methods that can run before the
 * panel instance exists. ShowProgress opens the panel on the main thread once after each
 * enter-game click. A scene name given before the panel is shown is kept in TargetSceneName and
 * loaded when showing completes. The scene loads asynchronously while the slider is tweened toward
 * the load progress, and the panel hides itself when the slider reaches 1. A 120-second coroutine
 * forces a reconnect on a weak network unless a scene load has started, because BeginLoadScene
 * stops all coroutines.
 */
using UnityEngine;
using System.Collections;
using System;
using Bundle;

public class MainUILoadingProgress : PanelBase
{
    /// <summary>
    /// Set in Show and cleared in OnDestroy; while it is null, static calls store the scene name
    /// instead of loading.
    /// </summary>
    static MainUILoadingProgress Instance;
    static string TargetSceneName;
    private UILabel mTipsLabel;
    private UISlider mUISlider;
    private AsyncOperation mAsyncOperation;
    /// <summary>
    /// Set by OnEngerGameBtnClick and cleared when the panel is shown, so each click allows the
    /// panel to be shown once.
    /// </summary>
    static bool IsEnterGameBtnClick = false;

    public static void OnEngerGameBtnClick()
    {
        IsEnterGameBtnClick = true;
    }

    static System.Action showPanelAction = null;

    public static void ShowProgress()
    {
        if (!IsEnterGameBtnClick)
        {
            return;
        }
        Debug.Log("ShowProgress");
        // Clears any pending scene name, so a load starts only after LoadMainUIScene or
        // SetTargetSceneName supplies one.
        TargetSceneName = "";
        // The lambda is created once and cached, then queued through netMgr.AddToMainThreadFun on
        // every call.
        if (showPanelAction == null)
            showPanelAction = () =>
            {
                IsEnterGameBtnClick = false;
                MainPanelMgr.Instance.ShowPanel("MainSceneLoadingUI", true, OnShowPanelComplete);
            };

        Action act = showPanelAction;
        RENNOTIA.CoreEntry.netMgr.AddToMainThreadFun(act);
    }

    public static void OnFbEnterGameTrue()
    {
        // Requires a scene name to be already set, but loads MainUI in its place.
        if (Instance != null && !string.IsNullOrEmpty(TargetSceneName))
        {
            LoadMainUIScene("MainUI");
        }
    }

    public static void LoadMainUIScene(string sceneName)
    {
        if (Instance != null)
        {
            Instance.BeginLoadScene(sceneName);
        }
        else
        {
            TargetSceneName = sceneName;
        }
    }

    public static void SetTargetSceneName(string targetSceneName)
    {
        TargetSceneName = targetSceneName;
    }

    /// <summary>
    /// Starts a stored scene load if one is pending, then tweens the slider to a random value
    /// between 0.5 and 0.8 over 1.5 to 3 seconds.
    /// </summary>
    static void OnShowPanelComplete()
    {
        if (!string.IsNullOrEmpty(TargetSceneName))
        {
            Instance.BeginLoadScene(TargetSceneName);
        }
        Instance.UpdateSliderBar(UnityEngine.Random.Range(1.5f, 3.0f), UnityEngine.Random.Range(0.5f, 0.8f));
    }
    TweenFloat mTweenFloat;

    static MainUILoadingProgress()
    {
    }

    public override void Show(bool active)
    {
        base.Show(active);
        Instance = this;
    }

    void Awake()
    {
        mTipsLabel = transform.FindChild("LoadingWindow/LoadingFrame/Label").GetComponent<UILabel>();
        mUISlider = transform.FindChild("LoadingWindow/LoadingFrame/ProgessBar").GetComponent<UISlider>();
        mUISlider.value = 0f;
        CsvTable tipsDescTable = CsvMgr.Instance.loadFile("LoadingTipsDecs");
        int index = UnityEngine.Random.Range(0, tipsDescTable.mList.Count);
        Configs.LoadingTipsDecs tipsDesc = (tipsDescTable.mList[index] as Configs.LoadingTipsDecs);
        mTipsLabel.text = tipsDesc.desc;
        // Turns off the AudioSource on the object named logic while loading.
        AudioSource move = GameObject.Find("logic").GetComponent<AudioSource>();
        if (move != null)
        {
            move.enabled = false;
        }
    }

    //wifi关闭后没网，进度条会一直走
    void OnEnable()
    {
        // Restarts the 120-second timeout each time the panel is enabled.
        this.StopAllCoroutines();
        this.StartCoroutine(WaitForTimeOut());
    }

    IEnumerator WaitForTimeOut()
    {
        yield return new WaitForSeconds(120f);
        RENNOTIA.CoreEntry.netMgr.Reconnect.ForceToReconnectWhenUsingWeaklyNet();
    }

    void OnDestroy()
    {
        Instance = null;
        TargetSceneName = "";
    }

    public void BeginLoadScene(string sceneName)
    {
        TargetSceneName = sceneName;
        StopAllCoroutines();
        StartCoroutine(LoadSceneBySync());
    }

    /// <summary>
    /// Waits one frame, then starts the load and polls every 0.5 s, tweening the slider to
    /// AsyncOperation.progress over that half second; the call after isDone moves it to the last
    /// reported progress.
    /// </summary>
    IEnumerator LoadSceneBySync()
    {
        yield return null;

        RENNOTIA.CoreEntry.gResLoader.LoadLevelImpl(TargetSceneName, 8.0f);
        AssetBundleLoadManager.Instance.LoadScene(TargetSceneName);
        mAsyncOperation = Application.LoadLevelAsync(TargetSceneName);
        float waitTime = 0.5f;
        while (!mAsyncOperation.isDone)
        {
            yield return new WaitForSeconds(waitTime);
            UpdateSliderBar(waitTime, mAsyncOperation.progress);
        }
        UpdateSliderBar(waitTime, mAsyncOperation.progress);
    }

    void UpdateSliderBar(float timeDir, float targetValue)
    {
        float curValue = mUISlider.value;

        // The bar never moves backwards: a target of 0.6 while it shows 0.7 is ignored.
        if (curValue > targetValue)
        {
            return;
        }
        // The tween component is created once and restarted with new values on every call.
        if (mTweenFloat == null)
        {
            mTweenFloat = TweenFloat.Begin(timeDir, curValue, targetValue, SetProgressValue, OnProgressComplete, true).GetComponent<TweenFloat>();
        }
        mTweenFloat.BeginTweenFloat(timeDir, curValue, targetValue, SetProgressValue, OnProgressComplete, true);
    }

    void SetProgressValue(float value)
    {
        mUISlider.value = value;
    }

    void OnProgressComplete()
    {
        // Only full progress hides the panel, so a tween that ends at, e.g., 0.9 leaves it open.
        if (mUISlider.value >= 1.0f)
        {
            Hide(true);
        }
    }
}
