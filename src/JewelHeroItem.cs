/*
 * Fills one hero slot from a BaseAttr: quality sprite, head icon, level and star count, with the
 * hint hidden. The fighting mark shows only when the attr is == to an entry of the default team.
 */
using UnityEngine;
using RENNOTIA;
using Configs;

public class JewelHeroItem : MonoBehaviour
{
	public UISprite m_SpriteQuality;
	public UISprite m_SpriteIcon;
	public UILabel m_LabelLevel;
	public UISprite	m_SpriteHint;
	public UIStart	m_SliderStars;
	public UISprite	m_SpriteFighting;

	private BaseAttr m_BaseAttr;
    public BaseAttr BaseAttr { get { return m_BaseAttr; } }

	public void InitData(BaseAttr attr)
	{
		m_BaseAttr = attr;

        BaseAttr[] teamPets = CardMgr.Instance.GetDefaultTeam();

		m_SpriteQuality.spriteName = attr.StarLevelView;
		ItemCommonFunc.SetIconBySplitName(ref m_SpriteIcon, attr.CreatureDisplayDesc.headIcon);
        m_LabelLevel.text = attr.Level.ToString();
		m_SpriteHint.gameObject.SetActive(false);
        m_SliderStars.CurValue = attr.StarLevel;
		m_SpriteFighting.gameObject.SetActive(false);
		for(int i=0;i<teamPets.Length;i++)
		{
			if(teamPets[i] == attr)
			{
				m_SpriteFighting.gameObject.SetActive(true);
			}
		}
	}

}
