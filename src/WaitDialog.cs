/*
 * Wait dialog that shows a loading text, reveals m_BaGua one second after being enabled, and can
 * hide itself after a delay set through DelayHide, running an optional callback first.
 */
using UnityEngine;

public class WaitDialog : PanelBase 
{
	public UILabel m_LabelText;
    public delegate void VoidDelegate();
    public System.Action m_Callback;
    public GameObject m_BaGua;

	void Start () 
    {
        InMemoryTime = 10000;
	}

    void OnEnable()
    {
        if (m_LabelText != null)
        {
            m_LabelText.text = "正在加载中...";
        }
        m_BaGua.SetActive(false);
        Invoke("DelayShowBaGua", 1.0f);
    }

    void DelayShowBaGua()
    {
        m_BaGua.SetActive(true);
    }

    /// <summary>
    /// Replaces any pending hide and callback; a time of 0 or less cancels the pending hide without
    /// scheduling a new one.
    /// </summary>
    public void DelayHide(float time, System.Action obj = null)
    {
        this.CancelInvoke("Hide");
        m_Callback = obj;
        if (time > 0)
        {
            this.Invoke("Hide", time);

        }
    }

    void Hide()
    {
        if (m_Callback != null)
        {
            m_Callback();
        }
        MainPanelMgr.Instance.HideDialog("WaitDialogEx");
    }

    void OnDisable()
    {
        this.CancelInvoke("Hide");
        this.CancelInvoke("DelayShowBaGua");
    }
}
