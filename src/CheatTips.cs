/*
 * Dialog whose only wired button, found at 小黄背景/CancelBtn, quits the application.
 */
using UnityEngine;

public class CheatTips : PanelBase
{
    private UIButton m_ButtonCancel = null;

    private void Awake()
    {
        m_ButtonCancel = transform.FindChild("小黄背景/CancelBtn").GetComponent<UIButton>();
    }

    private void Start()
    {
        UIEventListener.Get(m_ButtonCancel.gameObject).onClick = OnCancelClick;
    }

    private void OnCancelClick(GameObject obj)
    {
        Application.Quit();
    }
}
