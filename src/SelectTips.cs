/*
 * Two-button selection dialog. Awake looks up its title, text, buttons and button labels by child
 * name, enabling scales in the small background, and a click on the big background closes it.
 */
using UnityEngine;
using RENNOTIA;

public class SelectTips : PanelBase
{

    public UILabel m_LabelTitle;
    public UILabel m_LabelText;
    public UIButton m_Button0;

    public UIButton m_Button1;
    public UILabel m_ButtonText0;
    public UILabel m_ButtonText1;
    GameObject m_SmallBG;
    GameObject m_BigBG;
    void Awake()
    {
        m_SmallBG = this.FindComponentDeepSearch<UISprite>("小黄背景").gameObject;
        m_BigBG = this.FindComponentDeepSearch<Transform>("大黑背景").gameObject;
        m_LabelTitle = this.FindComponentDeepSearch<UILabel>("LabelTitle");
        m_LabelText = this.FindComponentDeepSearch<UILabel>("LabelText");
        m_Button0 = this.FindComponentDeepSearch<UIButton>("Button0");
        m_Button1 = this.FindComponentDeepSearch<UIButton>("Button1");
        m_ButtonText0 = this.FindComponentDeepSearch<UILabel>("LabelButtonText0");
        m_ButtonText1 = this.FindComponentDeepSearch<UILabel>("LabelButtonText1");
    }

    void Start()
    {
        UIEventListener.Get(m_BigBG).onClick = OnReturnClick;
    }

    private void OnReturnClick(GameObject obj)
    {
        MainPanelMgr.Instance.HideDialog("SelectTips");
    }

    void OnEnable() 
    {
        StartTweenScaleShow(m_SmallBG, null);
    }

}
