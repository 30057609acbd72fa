/*
 * Holds the popup widgets that ArenaRankUI's OnHeadClick fills. Enabling the popup scales
 * m_SmallBG in, and OnCloseClick scales it out and then deactivates the whole panel object.
 */
using UnityEngine;

public class ArenaTeamViewUI : PanelBase
{
    public UISprite m_SpriteIcon;
    public UILabel m_LabelName; public UILabel m_LabelLevel; public UILabel m_LabelRank; public UILabel m_LabelPower;
    public UIGrid m_GridHeroes;
    public GameObject m_SmallBG;

    void OnEnable()
    {
        StartTweenScaleShow(m_SmallBG, OnShowFinish);
    }

    void OnShowFinish(GameObject obj)
    {

    }

    public void OnCloseClick()
    {
        StartTweenScaleHide(m_SmallBG, OnHideFinish);
    }

    void OnHideFinish(GameObject obj)
    {
        gameObject.SetActive(false);
    }
}
