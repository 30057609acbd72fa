/*
 * Top info bar for an expedition unit; Awake looks up only the star widget by name, and the other
 * fields are not set here.
 */
using UnityEngine;

public class YuanZhengTopInfo : MonoBehaviour 
{
    public UISliderEx   m_SliderHealth;
    public RENNOTIA.UIStart   m_Stars;
    public UILabel      m_LabelLevel;
    public GameObject   m_AliveContainer;
    public GameObject   m_DeadContainer;
    public UILabel      m_LabelName;

	// Use this for initialization
    void Awake()
    {
        m_Stars         = this.FindComponentDeepSearch<RENNOTIA.UIStart>("StarProgress");
    }
    
    void Start () 
    {
	
	}


    /// <summary>
    /// Same lookup as in the stage item: the first active component, this object included, whose
    /// name matches exactly, or null.
    /// </summary>
    public T FindComponentDeepSearch<T>(string name) where T : Component
    {
        T[] components = this.transform.GetComponentsInChildren<T>();
        for (int i = 0; i < components.Length; ++i)
        {
            if (components[i].name.CompareTo(name) == 0)
            {
                return components[i];
            }
        }
        return null;
    }
	
}
