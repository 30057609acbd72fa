/*
 * Plays the presentation for a newly unlocked button. Show instantiates a gray background prefab
 * on first use and reuses it after that. BeginFly moves the button under that background and
 * starts a timed coroutine: the button pops, a tip label appears, the button flies to its slot,
 * the side re-lays out, a particle burst plays and the finish callback runs. Close hides the
 * background. The background's child references, the effect instance and TempParent persist
 * between calls, so Show must run before BeginFly.
 */
using RENNOTIA;
using System;
using System.Collections;
using Bundle;
using UnityEngine;

public class MainUINewItemUnLockPanel : MonoBehaviour
{
    /// <summary>
    /// Created on the first Show and kept for later unlocks.
    /// </summary>
    private GameObject GrayBgInstance;

    private UISprite RotatorEffectObj;

    /// <summary>
    /// Loads from the bundle manager on every access; it is only read when EffectInstance is still
    /// null.
    /// </summary>
    private GameObject EffectPrefab { get { return Bundle.AssetBundleLoadManager.Instance.LoadPrefab("Effect/ui/uf_qianghuabaodian") as GameObject; } }

    private GameObject GrayBgPrefab { get { return AssetBundleLoadManager.Instance.LoadPrefab("UI/Prefabs/MainUI/GrayBg") as GameObject; } }

    private GameObject EffectInstance;

    /// <summary>
    /// Original parent of the flying item, restored when its position tween finishes.
    /// </summary>
    private Transform TempParent;

    private UILabel TipsLabel;

    public void Show()
    {
        if (GrayBgInstance == null)
        {
            GrayBgInstance = NGUITools.AddChild(gameObject, GrayBgPrefab);
            RotatorEffectObj = GrayBgInstance.transform.FindChild("IconBG").GetComponent<UISprite>();
            TipsLabel = GrayBgInstance.transform.FindChild("IconBG/LabelTips").GetComponent<UILabel>();
        }
        GrayBgInstance.gameObject.SetActive(true);
        // The tip background starts transparent; TweenFlyToTargetForTime fades it in.
        RotatorEffectObj.alpha = 0;
    }

    private IEnumerator ShowEffectInstance(SingleMainUIBtnItem targetObj)
    {
        CoreEntry.gAudioMgr.PlayUISound(100064);
        // The effect is created once, and its particle sorting order is set at creation.
        if (EffectInstance == null)
        {
            EffectInstance = NGUITools.AddChild(gameObject, EffectPrefab);
            SetParticleRender(EffectInstance.transform);
        }
        EffectInstance.gameObject.SetActive(true);
        EffectInstance.transform.position = targetObj.transform.position;
        // Shown for 0.5 s, then deactivated rather than destroyed, so the next unlock reuses it.
        yield return new WaitForSeconds(0.5f);
        EffectInstance.gameObject.SetActive(false);
    }

    private void SetParticleRender(Transform tran)
    {
        ParticleSystem ps = tran.GetComponent<ParticleSystem>();
        if (ps != null)
        {
            // Sets sorting order 1 on the renderer of each particle system, recursing through
            // every child so nested systems draw at the same order.
            ps.renderer.sortingOrder = 1;
        }
        if (tran.childCount > 0)
        {
            foreach (Transform child in tran)
            {
                SetParticleRender(child);
            }
        }
    }



    /// <summary>
    /// 开启动画
    /// </summary>
    public void BeginFly(bool isExistBtn, SingleMainUIBtnItem item, Action finishCallBack)
    {
        TempParent = item.transform.parent;
        item.transform.parent = GrayBgInstance.transform;
        item.transform.parent = TempParent;
        // The slot is computed in the original parent's space. A new button uses its own list
        // position; an existing one uses the first button with the same mIndex.
        item.transform.localPosition = isExistBtn == false ? item.mParent.GetItemTargetPosition(item) : item.mParent.GetItemTargetPosition(item.mIndex);
        // Setting Transform.parent keeps the world position, so reading localPosition after
        // reparenting gives the slot in the background's space. The item then starts at the
        // background's origin.
        item.transform.parent = GrayBgInstance.transform;
        Vector3 to = item.transform.localPosition;
        item.transform.localPosition = Vector3.zero;
        StartCoroutine(TweenFlyToTargetForTime(isExistBtn, item, finishCallBack, to));
    }

    /// <summary>
    /// Timeline: scale up over 0.3 s, scale back and hold for 1.5 s, fade the tip out and fly for
    /// 0.7 s, re-lay out the side after 0.5 s, then the effect after 0.3 s and the callback after
    /// 0.2 s more, about 2.8 s in all.
    /// </summary>
    private IEnumerator TweenFlyToTargetForTime(bool isExistBtn, SingleMainUIBtnItem item, Action finishCallBack, Vector3 to)
    {
        TipsLabel.SetText(string.Format("开启" + item.mMainUIConfig.name));
        TweenAlpha.Begin(RotatorEffectObj.gameObject, 0.2f, 1);

        TweenScale.Begin(item.gameObject, 0.3f, Vector3.one * 1.5f);
        yield return new WaitForSeconds(0.3f);

        TweenScale.Begin(item.gameObject, 0.3f, Vector3.one);
        yield return new WaitForSeconds(1.5f);

        EventDelegate finish = new EventDelegate(() =>
        {
            // On arrival, the item returns to its original parent, and UpdateIconRender turns that
            // parent off for one frame and back on.
            item.transform.parent = TempParent;
            StartCoroutine(UpdateIconRender(TempParent.gameObject));
        });
        TweenAlpha.Begin(RotatorEffectObj.gameObject, 0.2f, 0);

        TweenPosition.Begin(item.gameObject, 0.7f, to, finish);
        yield return new WaitForSeconds(0.5f);

        // Moves the other buttons while the item is still flying: the item itself is excluded, and
        // the side's collapsed state is ignored.
        item.mParent.UpdateBtnItemGroupPosition(item, true, true);
        yield return new WaitForSeconds(0.3f);

        StartCoroutine(ShowEffectInstance(item));
        yield return new WaitForSeconds(0.2f);
        // A null callback is allowed and simply ends the sequence.
        if (finishCallBack != null)
        {
            finishCallBack();
        }
    }

    private IEnumerator UpdateIconRender(GameObject root)
    {
        root.gameObject.SetActive(false);
        yield return null;
        root.gameObject.SetActive(true);
    }

    /// <summary>
    /// 动画结束
    /// </summary>
    public void Close()
    {
        // Calling Close before any Show does nothing.
        if (GrayBgInstance != null)
        {
            GrayBgInstance.gameObject.SetActive(false);
        }
    }
}
