/*
 * A container panel that switches between a JingNang half and a dragon-ball half. Enabling it
 * waits 0.05 s, then shows the common top bar and selects the JingNang half. The dragon-ball
 * toggle shows the right half and moves its "Container" child back to the origin.
 */
using UnityEngine;

using Configs;
using RENNOTIA;

public class PanelJinNangUp : PanelBase
{
    public UILabel m_lingPaiCount;
    public GameObject m_leftPanel;
    public GameObject m_rightPanel;
    private CommonTopBar m_CommonTopBar;
	// Use this for initialization
	void Awake () {
        
	}
    void Start()
    {
        
    }

    void OnEnable()
    {
        // Deferred like the other panels, so the top bar is shown only after the 0.05 s delay.
        Invoke("DelayInit", 0.05f);
    }
    void DelayInit()
    {
        m_CommonTopBar = (CommonTopBar)MainPanelMgr.Instance.ShowDialog("CommonTopBar", true);
        OnToggleJinNang();
    }

    public void OnToggleJinNang()
    {
        m_leftPanel.SetActive(true);
        m_rightPanel.SetActive(false);
    }
    public void OnToggleDragonBall()
    {
        m_rightPanel.SetActive(true);
        m_leftPanel.SetActive(false);
        // The right panel needs a direct child named "Container"; its offset is reset on each
        // switch.
        m_rightPanel.transform.FindChild("Container").localPosition = Vector3.zero;
    }
    

    public override string getPanelName()
    {
        return "锦囊";
    }
    public override void OnReturnPrePanel(bool hasEffect = true)
    {
        LogMgr.UnityLog("返回按钮:");
        MainPanelMgr.Instance.ReturnPrePanel(mbPlayEffect: false);
    }
}
