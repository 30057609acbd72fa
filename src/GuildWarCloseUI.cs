/*
 * Shows a guild war closing result popup. Awake caches the name, star and win-effect widgets, and
 * a click anywhere on the panel hides the dialog.
 */
using UnityEngine;

public class GuildWarCloseUI : PanelBase
{
    public GameObject m_BigBG;
    public UISprite m_SpriteTag;
    public UILabel m_LabelSelfName;
    public UILabel m_LabelSelfStars;
    public UILabel m_LabelOtherName;
    public UILabel m_LabelOtherStars;
    public GameObject m_WinEffect;

    void Awake()
    {
        // The click target is the panel's own root, and the dialog hides at once without a tween.
        m_BigBG = this.gameObject;

        m_SpriteTag = this.FindComponentDeepSearch<UISprite>("SpriteTag");
        m_LabelSelfName = this.FindComponentDeepSearch<UILabel>("LabelSelfName");
        m_LabelSelfStars = this.FindComponentDeepSearch<UILabel>("LabelSelfStars");
        m_LabelOtherName = this.FindComponentDeepSearch<UILabel>("LabelOtherName");
        m_LabelOtherStars = this.FindComponentDeepSearch<UILabel>("LabelOtherStars");
        m_WinEffect = this.FindComponentDeepSearch<Transform>("WinEffect").gameObject;
    }

    void Start()
    {
        UIEventListener.Get(m_BigBG).onClick = OnReturnClick;
    }

    void OnReturnClick(GameObject obj)
    {
        MainPanelMgr.Instance.HideDialog("GuildWarCloseUI", true);
    }
}
