/*
 * Holds one talent slot's icon, name, description and effect object, found by child name in Awake
 * so HeroWakeupUI can fill them.
 */
using RENNOTIA;
using UnityEngine;

public class WakeupGeniusItem : Common_Base
{
    public UISprite m_SpriteIcon;
    public UILabel m_LabelName;
    public UILabel m_LabelDesc;
    public GameObject m_Effect;

    private void Awake()
    {
        m_SpriteIcon = FindComponentDeepSearch<UISprite>("SpriteIcon");
        m_LabelName = FindComponentDeepSearch<UILabel>("LabelName");
        m_LabelDesc = FindComponentDeepSearch<UILabel>("LabelDesc");
        m_Effect = FindComponentDeepSearch<Transform>("Effect").gameObject;
    }


}
