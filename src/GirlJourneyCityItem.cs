/*
 * Holds a city entry's icon sprite, taken from its own object, plus name and time labels found by
 * deep search on wake.
 */
using UnityEngine;

public class GirlJourneyCityItem : Common_Base {

    public UISprite m_SpriteIcon;
    public UILabel m_LabelName;
    public UILabel m_LabelTime;

    void Awake()
    {
        m_SpriteIcon = GetComponent<UISprite>();
        m_LabelName = FindComponentDeepSearch<UILabel>("LabelName");
        m_LabelTime = FindComponentDeepSearch<UILabel>("LabelTime");
    }
}
