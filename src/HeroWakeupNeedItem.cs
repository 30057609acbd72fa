/*
 * Holds the quality, icon and count widgets of one material slot, found by child name when the
 * object wakes.
 */
using UnityEngine;
using RENNOTIA;
using Configs;

public class HeroWakeupNeedItem : MonoBehaviour {
    public UISprite m_SpriteQuality;
    public UISprite m_SpriteIcon;
    public UILabel m_LabelNumber;

    void Awake() {
        m_SpriteQuality = FindComponentDeepSearch<UISprite>("SpriteQuality");
        m_SpriteIcon = FindComponentDeepSearch<UISprite>("SpriteIcon");
        m_LabelNumber = FindComponentDeepSearch<UILabel>("LabelNumber");
    }

    /// <summary>
    /// Returns the first T on this object or its active children whose name matches exactly, or
    /// null if none does.
    /// </summary>
    public T FindComponentDeepSearch<T>(string name) where T : UnityEngine.Component {
        T[] transforms = this.transform.GetComponentsInChildren<T>();
        for (int i = 0; i < transforms.Length; ++i) {
            if (transforms[i].name.CompareTo(name) == 0) {
                return transforms[i];
            }
        }
        return null;
    }
}
