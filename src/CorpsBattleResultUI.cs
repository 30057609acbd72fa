/*
 * Shows a corps battle result as a popup dialog. Awake caches its widgets by name, each enable
 * scales the small background in, and a click on the big background scales it out and hides the
 * dialog when that tween ends.
 */
using UnityEngine;
using Configs;

public class CorpsBattleResultUI : PanelBase
{
    private UIButton m_ButtonReturn;
    private UISprite m_SpriteTag;
    private UILabel m_LabelMyName;
    private UILabel m_LabelMyStars;
    private UILabel m_LabelMyDamage;
    private UILabel m_LabelOtherName;
    private UILabel m_LabelOtherStars;
    private UILabel m_LabelOtherDamage;

    private GameObject m_SmallBG;
    private GameObject m_BigBG;

    void Awake()
    {
        m_ButtonReturn = this.FindComponentDeepSearch<UIButton>("ButtonReturn");
        m_SpriteTag = this.FindComponentDeepSearch<UISprite>("SpriteTag");
        m_LabelMyName = this.FindComponentDeepSearch<UILabel>("LabelMyName");
        m_LabelMyStars = this.FindComponentDeepSearch<UILabel>("LabelMyStars");
        m_LabelMyDamage = this.FindComponentDeepSearch<UILabel>("LabelMyDamage");
        m_LabelOtherName = this.FindComponentDeepSearch<UILabel>("LabelOtherName");
        m_LabelOtherStars = this.FindComponentDeepSearch<UILabel>("LabelOtherStars");
        m_LabelOtherDamage = this.FindComponentDeepSearch<UILabel>("LabelOtherDamage");

        // Both backgrounds are found by sprite name and kept as GameObjects, because the tweens
        // and the click listener take GameObjects.
        m_SmallBG = this.FindComponentDeepSearch<UISprite>("小黄背景").gameObject;
        m_BigBG = this.FindComponentDeepSearch<UISprite>("大黑背景").gameObject;
    }

    void Start()
    {
        UIEventListener.Get(m_BigBG).onClick = OnReturnClick;
    }

    void OnEnable()
    {
        StartTweenScaleShow(m_SmallBG, null);
    }

    void OnReturnClick(GameObject obj)
    {
        // Hiding waits for OnHideFinish, so the close tween plays out before the dialog is
        // removed.
        StartTweenScaleHide(m_SmallBG, OnHideFinish);
    }

    void OnHideFinish(GameObject obj)
    {
        MainPanelMgr.Instance.HideDialog("CorpsBattleResultUI", true);
    }
}
