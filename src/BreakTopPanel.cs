/*
 * Popup using the same bounce-in and shrink-out scale tween as ArenaViewWindow. Enabling it
 * bounces m_SmallBG in without a callback, and OnClose shrinks it and then deactivates the panel
 * object. The label and button fields are filled from outside the class.
 */
using UnityEngine;
using System.Collections;
using RENNOTIA;
using Configs;

public class BreakTopPanel : MonoBehaviour
{

    public UILabel m_LabelAwardYuanBao;
    public UILabel m_LabelTopRank;
    public UILabel m_LabelRank;
    public UILabel m_LabelUp;
    public UIButton m_ButtonOK;

    [HideInInspector]
    public int m_HistoryTopRank;

    public GameObject m_SmallBG;

    public delegate void VoidDelegate(GameObject go);

    public void StartTweenScaleShow(GameObject obj, VoidDelegate finishCallback = null)
    {
        // Starts from 0.1 scale, so each show bounces through 1.1 and 0.9 before it settles at 1,
        // three steps of 0.1 s.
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
        StartCoroutine(TweenAnimationHide(obj, finishCallback));
    }

    System.Collections.IEnumerator TweenAnimationHide(GameObject obj, VoidDelegate finishCallback = null)
    {
        // Shrinks from the current scale to 0.1 over 0.1 s, then runs the callback.
        TweenScale.Begin(obj, 0.1f, new Vector3(0.1f, 0.1f, 1));
        yield return new WaitForSeconds(0.1f);

        if (finishCallback != null)
            finishCallback(obj);
    }

	void Start ()
	{
	
	}

    void OnEnable()
    {
        // No callback is needed, because nothing waits for the show to finish.
        StartTweenScaleShow(m_SmallBG, null);
    }

    public void OnClose()
    {
        StartTweenScaleHide(m_SmallBG, HideFinish);
    }

    void HideFinish(GameObject obj)
    {
        gameObject.SetActive(false);
    }
}
