/*
 * Stage entry on an expedition map: Awake replaces each UI field with the first active descendant
 * component of the matching type and object name, leaving it null when none is found.
 */
using UnityEngine;

public class YuanZhengStageItem : MonoBehaviour {
    public Transform    m_StageBg;
    public Transform    m_NameBg;
    public UILabel      m_LabelName;
    public UILabel      m_LabelNameCur;
    public Transform    m_FightFlag;
    public UISprite		m_SpriteBox;
    public UISprite		m_SpriteHint;
	// Use this for initialization
	void Awake () {
        m_StageBg       = this.FindComponentDeepSearch<Transform>("StageBg");
		m_NameBg		= this.FindComponentDeepSearch<Transform>("NameBg");
        m_LabelName     = this.FindComponentDeepSearch<UILabel>("LabelName");
        m_LabelNameCur  = this.FindComponentDeepSearch<UILabel>("LabelNameCur");
        m_FightFlag     = this.FindComponentDeepSearch<Transform>("FightFlag");
        m_SpriteBox     = this.FindComponentDeepSearch<UISprite>("SpriteBox");
        m_SpriteHint    = this.FindComponentDeepSearch<UISprite>("SpriteHint");
	}

    public T FindComponentDeepSearch<T>(string name) where T : Component
    {
        // Without an includeInactive argument this skips inactive objects and includes this object
        // itself; the first name match wins.
        T[] components = this.transform.GetComponentsInChildren<T>();
        for (int i = 0; i < components.Length; ++i)
        {
            if (components[i].name.CompareTo(name) == 0)
            {
                return components[i];
            }
        }
        // Reached when no active component of type T has exactly that name.
        return null;
    }
}
