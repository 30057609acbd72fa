/*
 * Holds the icon and the state child objects of one girl skill slot, looked up by child name when
 * the component wakes.
 */
using UnityEngine;

public class GirlSkillItem : MonoBehaviour
{
    public UISprite m_SpriteIcon;

    public GameObject m_Actived;
    public GameObject m_ActivedEffect;
    public GameObject m_ClickEffect;
    public GameObject m_Selected;

	// Use this for initialization
	void Awake () 
    {
        m_SpriteIcon = GetComponent<UISprite>();
        // Each lookup also finds inactive children. Selected needs a UISprite while the others
        // need only a Transform, and any missing child makes .gameObject throw a
        // NullReferenceException during Awake.
        m_Actived = FindComponentDeepSearch<Transform>("Actived").gameObject;
        m_ActivedEffect = FindComponentDeepSearch<Transform>("ActivedEffect").gameObject;
        m_ClickEffect = FindComponentDeepSearch<Transform>("ClickEffect").gameObject;
        m_Selected = FindComponentDeepSearch<UISprite>("Selected").gameObject;
	}

    public T FindComponentDeepSearch<T> (string name) where T : Component
    {
        // Includes inactive children, and returns the first exact name match or null.
        T[] ts = transform.GetComponentsInChildren<T>(true);
        for (int i = 0; i < ts.Length; ++i)
        {
            if (ts[i].name.CompareTo(name) == 0)
            {
                return ts[i];
            }
        }
        return null;
    }
}
