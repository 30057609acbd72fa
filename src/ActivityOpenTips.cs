/*
 * Dialog that offers to jump to another panel: Awake finds the label and two buttons by name,
 * Start wires their clicks, Go opens the panel named in m_PanelName and Return hides this dialog.
 */
using UnityEngine;
/// <summary>
/// 模块功能: 活动打开提示框
/// </summary>
public class ActivityOpenTips : PanelBase
{
    public UILabel m_LabelText = null;

    public GameObject m_ButtonGo;
    public GameObject m_ButtonReturn;
    /// <summary>
    /// Set by whoever opens the dialog; OnGoClick passes it straight to ShowPanel.
    /// </summary>
    public string m_PanelName;

    void Awake()
    {
        m_LabelText = FindComponentDeepSearch<UILabel>("LabelText");
        m_ButtonGo = FindComponentDeepSearch<Transform>("ButtonGo").gameObject;
        m_ButtonReturn = FindComponentDeepSearch<Transform>("ButtonReturn").gameObject;

    }

    void Start()
    {
        UIEventListener.Get(m_ButtonGo).onClick = OnGoClick;
        UIEventListener.Get(m_ButtonReturn).onClick = OnReturnClick;
    }

    void OnGoClick(GameObject obj)
    {
        MainPanelMgr.Instance.ShowPanel(m_PanelName, true);
    }

    void OnReturnClick(GameObject obj)
    {
        MainPanelMgr.Instance.HideDialog("ActivityOpenTips", true);
    }
}
