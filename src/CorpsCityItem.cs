/*
 * Shows one city entry on a corps map. Awake caches its widgets, and each enable re-sorts the
 * entry's effect half a second later so it renders above the panel that holds it.
 */
using UnityEngine;

public class CorpsCityItem : Common_Base
{
    public UISprite m_SpriteCityIcon;
    public UILabel m_LabelCityName;
    public UILabel m_LabelAward;
    public UISprite m_SpriteAwardIcon;
    public UISprite m_SpriteAwardQuality;
    public UILabel m_LabelCorpsName;
    public UILabel m_LabelCorpsLevel;
    public UISprite m_SpriteSign;
    public GameObject m_Effect;

    public UISprite m_SpriteSelftCapture;

    private void Awake()
    {
        // The city icon is the sprite on this object itself, while the other widgets are children
        // found by name.
        m_SpriteCityIcon = GetComponent<UISprite>();
        m_LabelCityName = this.FindComponentDeepSearch<UILabel>("LabelCityName");
        m_LabelAward = this.FindComponentDeepSearch<UILabel>("LabelAward");
        m_SpriteAwardIcon = this.FindComponentDeepSearch<UISprite>("SpriteAwardIcon");
        m_SpriteAwardQuality = this.FindComponentDeepSearch<UISprite>("SpriteAwardQuality");
        m_LabelCorpsName = this.FindComponentDeepSearch<UILabel>("LabelCorpsName");
        m_SpriteSign = this.FindComponentDeepSearch<UISprite>("SpriteSign");
        m_Effect = this.FindComponentDeepSearch<PrefabLoader>("Effect").gameObject;
        m_LabelCorpsLevel = this.FindComponentDeepSearch<UILabel>("LabelCorpsLevel");
        m_SpriteSelftCapture = this.FindComponentDeepSearch<UISprite>("SpriteSelftCapture");
    }

    void OnEnable()
    {
        Invoke("SetQueue", 0.5f);
    }
    void SetQueue()
    {
        // An inactive effect is left alone. Otherwise its render queue becomes one above the
        // starting queue of the panel that FindPanel returns, so 3000 becomes 3001.
        if (!m_Effect.activeInHierarchy)
        {
            return;
        }
        UIPanel panel = FindPanel(transform);
        if (panel != null)
        {
            m_Effect.GetComponent<SetRanderQueue>().SetQueue(panel.startingRenderQueue + 1);
        }
    }
}
