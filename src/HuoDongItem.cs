/*
 * Holds one activity entry's widgets and id, which HuoDong.Awake fills in and OnEnable refreshes;
 * a click forwards the id back to that panel.
 */
using UnityEngine;
using RENNOTIA;
using Configs;

public class HuoDongItem : MonoBehaviour
{
    public UILabel  m_LabelDesc;
    public UISprite m_SpriteName;
    public UISprite m_SpriteHint;
    public UISprite m_SpriteIcon;
    [HideInInspector]
    public GameObject m_Effect;
    [HideInInspector]
    public string m_PanelName;
    [HideInInspector]
    public int m_LevelLimit;
    [HideInInspector]
    public int m_Id;

    [HideInInspector]
    public HuoDong m_HuoDong;

	// Use this for initialization
	void Start () {
	
	}


	// Update is called once per frame
	void Update () {
	
	}



      /// <summary>
      /// Does nothing until HuoDong has set m_HuoDong.
      /// </summary>
      public void onClick()
      {
          if (m_HuoDong!=null)
          {
              m_HuoDong.onItemClick(m_Id); 
          }
      }
}
