/*
 * Holds the widget references of a hero cell that CommonTeamAjustUI fills, plus the HeroType
 * filter enum whose values match the type toggles by index.
 */
using UnityEngine;
using RENNOTIA;

public class TeamSetItem : MonoBehaviour
{
  public enum HeroType
  {
    HT_ALL,
    HT_WARRIOR,
    HT_TANK,
    HT_MAGE,
    HT_SUPPORT,
  }

    public UISprite m_SpriteQuality;

    public UISprite m_SpriteIcon;

    public UISliderEx m_SliderHealth;

    public UISliderEx m_SliderStars;

    public UILabel m_LabelName;

    public UILabel m_LabelLevel;

    public UISprite m_SpriteTag;

    public GameObject m_DeadTag;

    public GameObject m_Arrow;

    public UILabel m_LabelOrder;

    // Use this for initialization
	void Start ()
	{
	
    }
}
