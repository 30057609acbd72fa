/*
 * Shows the server's current time as HH:mm:ss on this object's label, refreshed every second while
 * enabled.
 */
using UnityEngine;
using RENNOTIA;

public class Systemtime : MonoBehaviour {
    public UILabel m_LabelText;

    void Start()
    {
        m_LabelText = gameObject.GetComponent<UILabel>();
    }

    void OnEnable()
    {
        SystemTime();
    }
    
    void SystemTime()
    {
        // Rescheduled before the null check, so the one-second loop keeps running until OnDisable
        // cancels it, even while the label is not yet set.
        Invoke("SystemTime", 1);
        if (m_LabelText == null)
        {
            return;
        }
        m_LabelText.text = MainRole.Instance.GetServerCurTime().ToString("HH:mm:ss");
    }

    void OnDisable()
    {
        CancelInvoke("SystemTime");
    }
}
