/*
 * Card detail panel. On enable it slides in from above. Each toggle shows or hides the sub-panel
 * with the same index. SetCardInfo passes the same card attributes to every sub-panel.
 */
using System.Collections;
using System.Collections.Generic;
using RENNOTIA;
using UnityEngine;
public class chouKaCardDetailInfo : MonoBehaviour
{

    public UIToggle[] mToggles;// 切换标题显示子面板的toggle

    public GameObject[] m_SubPanels;
    //========subpanel
    public delegate void VoidDelegate(GameObject go);


    //====================================
    public void OnToggleStateChange(GameObject obj)
    {
        // The toggle's GameObject name must be a plain integer index into m_SubPanels; a toggle
        // named 2 drives m_SubPanels[2]. Any other name makes int.Parse throw.
        int index = int.Parse(obj.name);
        UIToggle toggle = obj.GetComponent<UIToggle>();
        m_SubPanels[index].SetActive(toggle.value);
    }

    public void StartTweenScaleShow(GameObject obj, VoidDelegate finishCallback = null)
    {
        StartCoroutine(TweenAnimationShow(obj, finishCallback));
    }
    IEnumerator TweenAnimationShow(GameObject obj, VoidDelegate finishCallback = null)
    {
        UIPanel panel = NGUITools.FindInParents<UIPanel>(transform);
        Vector2 viewsize = panel.GetViewSize();
        // Starts at x = half the view width minus 251 and y 622, then tweens to y 0 over 0.2
        // seconds. For a 1280-wide view, x = 640 - 251 = 389.
        int offsetx = Mathf.RoundToInt(viewsize.x/2) - 231 - 20;
        transform.localPosition = new Vector3(offsetx, 622, 0);
        TweenPosition tp = TweenPosition.Begin(this.gameObject, 0.2f, new Vector3(offsetx, 0, 0));
        // Waits the same 0.2 seconds as the tween, so the callback runs about when the slide ends.
        yield return new WaitForSeconds(0.2f);
        if (finishCallback != null)
        {
            finishCallback(obj);
        }
    }
    public void StartTweenScale()
    {
        StartTweenScaleShow(this.gameObject, OnWindowShowFinish);
    }
    void OnWindowShowFinish(GameObject obj)
    {

    }

    void OnEnable()
    {
        StartTweenScale();
    }

    public void SetCardInfo(BaseAttr cardAttr)
    {
        if (cardAttr == null)
        {
            return;
        }
        for (int i = 0; i < m_SubPanels.Length; i++)
        {
            // Every sub-panel must carry a CIDToggleBase component to receive the data.
            CIDToggleBase panelBase = m_SubPanels[i].GetComponent<CIDToggleBase>();
            panelBase.OnRefreshData(cardAttr);
        }
    }


}
