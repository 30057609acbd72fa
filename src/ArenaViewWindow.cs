/*
 * Popup with its own scale tweens. Showing resets m_SmallBG to 0.1 scale, bounces it to 1.1, 0.9
 * and then 1 in 0.1 s steps, and calls the callback after 0.3 s. Hiding shrinks it to 0.1 over 0.1
 * s, then calls OnHideFinish, which deactivates the window.
 */
using UnityEngine;
using System.Collections;

public class ArenaViewWindow : MonoBehaviour
{
    public UISprite m_SpriteIcon;
    public UILabel m_LabelName; public UILabel m_LabelLevel; public UILabel m_LabelRank; public UILabel m_LabelPower;
    public UIGrid m_GridHeroes;
    public GameObject m_SmallBG;
    public delegate void VoidDelegate(GameObject go);

    public void StartTweenScaleShow(GameObject obj, VoidDelegate finishCallback = null)
    {
        // Resets the scale so that every show starts small, even right after a hide.
        obj.transform.localScale = new Vector3(0.1f, 0.1f, 1);
        StartCoroutine(TweenAnimationShow(obj, finishCallback));
    }

    System.Collections.IEnumerator TweenAnimationShow(GameObject obj, VoidDelegate finishCallback = null)
    {
        TweenScale.Begin(obj, 0.1f, new Vector3(1.1f, 1.1f, 1));
        yield return new WaitForSeconds(0.1f);
        TweenScale.Begin(obj, 0.1f, new Vector3(0.9f, 0.9f, 1));
        yield return new WaitForSeconds(0.1f);
        TweenScale.Begin(obj, 0.1f, new Vector3(1, 1, 1));
        yield return new WaitForSeconds(0.1f);

        if (finishCallback != null)
            finishCallback(obj);
    }

    public void StartTweenScaleHide(GameObject obj, VoidDelegate finishCallback = null)
    {
        // The coroutine runs on this component, so deactivating the object before the wait ends
        // stops it, and the callback never runs.
        StartCoroutine(TweenAnimationHide(obj, finishCallback));
    }

    System.Collections.IEnumerator TweenAnimationHide(GameObject obj, VoidDelegate finishCallback = null)
    {
        // Hiding does not reset the scale first, so it shrinks from whatever size it currently
        // has.
        TweenScale.Begin(obj, 0.1f, new Vector3(0.1f, 0.1f, 1));
        yield return new WaitForSeconds(0.1f);

        if (finishCallback != null)
            finishCallback(obj);
    }

    void Start()
    {
    }

    void OnEnable()
    {
        StartTweenScaleShow(m_SmallBG, OnShowFinish);
    }

    void OnShowFinish(GameObject obj)
    {

    }

    public void OnCloseClick()
    {
        StartTweenScaleHide(m_SmallBG, OnHideFinish);
    }

    void OnHideFinish(GameObject obj)
    {
        gameObject.SetActive(false);
    }
}
