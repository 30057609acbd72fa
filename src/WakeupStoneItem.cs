/*
 * Holds the icon, name, description, count and quality widgets of a stone entry, each found by
 * child name when the object wakes.
 */
using RENNOTIA;
using UnityEngine;

public class WakeupStoneItem : MonoBehaviour
{
    public UISprite m_SpriteIcon;
    public UILabel m_LabelName;
    public UILabel m_LabelDesc;
    public UILabel m_LabelNumber;
    public UISprite m_SpriteQuality;

    private void Awake()
    {
        m_SpriteIcon = FindComponentDeepSearch<UISprite>("SpriteIcon");
        m_LabelName = FindComponentDeepSearch<UILabel>("LabelName");
        m_LabelDesc = FindComponentDeepSearch<UILabel>("LabelDesc");
        m_LabelNumber = FindComponentDeepSearch<UILabel>("LabelNumber");
        m_SpriteQuality = FindComponentDeepSearch<UISprite>("SpriteQuality");
    }

    /// <summary>
    /// Returns the first T on this object or an active descendant whose name matches exactly, or
    /// null when there is none.
    /// </summary>
    public T FindComponentDeepSearch<T>(string name) where T : Component
    {
        T[] childs = transform.GetComponentsInChildren<T>();

        for (int i = 0; i < childs.Length; i++)
        {
            if (childs[i].name.CompareTo(name) == 0)
            {
                return childs[i];
            }
        }
        return null;
    }
}
