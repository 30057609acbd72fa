/*
 * Holds references to a bottom bar, a left bar and a rotation button that are assigned in the
 * editor, plus the PanelMainUI parent that Init stores.
 */
using RENNOTIA;
using UnityEngine;

public class BtnAnimCtrl : MonoBehaviour
{
    public UIWidget m_bottomBar;
    public UIWidget m_leftBar;

    public GameObject m_rotationButton;

    public void Init(PanelMainUI parent)
    {
        mParent = parent;
    }

    PanelMainUI mParent;

    // Use this for initialization
    void Start()
    {
    }

    public void UpdateShowStatus(bool isShow)
    {
    }

    public void OnBtnRotation()
    {
    }

    public void RightWayShow(bool isShow)
    {

    }

    bool m_isShow = true;

    public void show(bool isShow)
    {
    }
}
