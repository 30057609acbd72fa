/*
 * Fills one card cell in the card choice grid: quality, icon, level and a full health bar from a
 * card's attributes, plus substitute, selection and team order markers chosen by flags.
 */
using UnityEngine;
using RENNOTIA;

public class SimritiChooseItem : MonoBehaviour {

	public UISprite m_SpriteQuality;
	public UILabel m_LabelLevel;
	public UISprite m_SpriteIcon;
	public UISliderEx m_BloodSliderEx;
	public Transform m_TranTibu;
	public Transform m_TranSelect;
	public UILabel m_TeamSeq;

	/// <summary>
	/// A null attr leaves the sprites, level and bar as they were, but the three markers are still
	/// toggled from the flags.
	/// </summary>
	public void InitData(BaseAttr attr,bool bInTeam,bool bInReplace,int teamIndex = 0)
	{
		if(attr != null)
		{
			m_SpriteQuality.spriteName = attr.StarLevelView;
			m_SpriteIcon.spriteName = attr.StarLevelView;
			m_LabelLevel.text = attr.Level.ToString();
			ItemCommonFunc.SetIconBySplitName(ref m_SpriteIcon,attr.CreatureDisplayDesc.headIcon);
			// Current is set equal to max, so the bar always shows as full.
			m_BloodSliderEx.MaxValue = attr.MaxHP;
			m_BloodSliderEx.CurValue = attr.MaxHP;
		}
		// The substitute marker shows only in replace mode.
		CommonTools.SetRenderActive(m_TranTibu,bInReplace);
		// The selection marker shows when the card is in the team or in replace mode.
		CommonTools.SetRenderActive(m_TranSelect, bInTeam ? true : bInReplace);

		// The team order label is optional; when present it uses the same visibility rule as the
		// selection marker, and teamIndex defaults to 0.
		if(m_TeamSeq != null)
		{
			CommonTools.SetRenderActive(m_TeamSeq.transform, bInTeam ? true : bInReplace);
			m_TeamSeq.text = teamIndex.ToString();
		}
	}
}
