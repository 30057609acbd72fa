/*
 * Binds a slider on its own object and four child widgets found by name in Awake; JourneyInfoItem
 * writes progress into m_Slider and copies countdown text into m_LabelLeftTime.
 */
using UnityEngine;

public class JourneyRoadItem : Common_Base {

    public UISlider m_Slider;

    public GameObject m_SpriteFuck;

    public UILabel m_LabelRobName;

    public UISprite m_SpriteGirlIcon;

    public UILabel m_LabelLeftTime;

    void Awake()
    {
        m_Slider = GetComponent<UISlider>();
        m_SpriteFuck = FindComponentDeepSearch<Transform>("SpriteFuck").gameObject;
        m_LabelRobName = FindComponentDeepSearch<UILabel>("LabelRobName");
        m_SpriteGirlIcon = FindComponentDeepSearch<UISprite>("SpriteGirlIcon");
        m_LabelLeftTime = FindComponentDeepSearch<UILabel>("LabelLeftTime");
    }
}
