/*
 * Holds the widgets of one lineup entry, filled per card by the match panel for both sides.
 */
using UnityEngine;

public class MatchBattleItem : MonoBehaviour
{
	public UISprite m_SpriteQuality;
	public UISprite m_SpriteIcon;
	public UILabel m_LabelLevel;
	public UILabel m_LabelName;
	public UISliderEx m_SliderStar;
	public UILabel m_LabelScore;
	public UILabel m_LabelScoreDead;
	public UILabel m_LabelOrder;
	public UILabel m_LabelJuexingLevel;
}
