/*
 * Draws one hero cell for ConquerTeamUI. Given a hero, InitData sets quality, icon and level, and
 * fills the health slider to MaxHP. Given null it only updates the markers, which lets
 * ConquerTeamUI refresh the flags of pooled cells without touching their visuals.
 */
using RENNOTIA;
using UnityEngine;

public class ConquerTeamItem : MonoBehaviour
{
  public UISprite m_SpriteQuality;

  public UILabel m_LabelLevel;

  public UISprite m_SpriteIcon;

  public UISliderEx m_BloodSliderEx;

  public Transform m_TranTibu;
  public Transform m_TranSelect;

  public UILabel m_TeamSeq;

  public void InitData(BaseAttr attr, bool bInTeam, bool bInReplace, int teamIndex = 0)
  {
    if (attr != null)
    {
      m_SpriteQuality.spriteName = attr.StarLevelView;
      m_SpriteIcon.spriteName = attr.StarLevelView;
      m_LabelLevel.text = attr.Level.ToString();

      ItemCommonFunc.SetIconBySplitName(ref m_SpriteIcon, attr.CreatureDisplayDesc.headIcon);

      m_BloodSliderEx.MaxValue = attr.MaxHP;
      m_BloodSliderEx.CurValue = attr.MaxHP;
    }

    CommonTools.SetRenderActive(m_TranTibu, bInReplace);
    // The select marker and the order label show for either flag; m_TranTibu shows only for
    // bInReplace.
    CommonTools.SetRenderActive(m_TranSelect, bInTeam || bInReplace);

    if (m_TeamSeq != null)
    {
      CommonTools.SetRenderActive(m_TeamSeq.transform, bInTeam || bInReplace);
      m_TeamSeq.text = teamIndex.ToString();
    }
  }
}
