/*
 * Fills one team card slot. InitData reads the card ID at its index in ConquerMgr's card list,
 * then fills the slot from the CardMgr record and from ConquerMgr's team, substitute, death and HP
 * state. If CardMgr has no such card, the ID is stored but the visuals stay unchanged. Reset hides
 * the slot and sets its frame back to level 1.
 */
using UnityEngine;
using Configs;
using RENNOTIA;

public class ConquerTeamCard : MonoBehaviour 
{
	public UISprite m_Frame;
	public UISprite m_HeadIcon;
	public UILabel m_NameLabel;
	public UILabel m_LevelLabel;
	public Transform m_InTeam;
	public Transform m_Tibu;
	public Transform m_IsDead;
	public UIStart m_StarProgress;
	public UILabel m_JuexingLabel;
	public Transform m_SelectArrow;
	public UISliderEx m_HealthSlider;

	public int Index;
	public int ID;

	public void InitData(int index)
	{
		Index = index;
		// Index must be within CardIdList.
		ID = ConquerMgr.Instance.CardIdList[Index];
		PlayerAttr card = CardMgr.Instance.getCard(ID);
		if (card != null) 
		{
			ItemCommonFunc.SetIconBySplitName(ref m_HeadIcon, card.CreatureDisplayDesc.headIcon);
			m_Frame.spriteName = string.Format("level_{0}", card.StarLevelView);
			m_NameLabel.text = card.CreatureDesc.RoleName;
			m_LevelLabel.text = card.Level.ToString();
			CommonTools.SetRenderActive(m_InTeam, ConquerMgr.Instance.InFightTeam(ID));
			CommonTools.SetRenderActive(m_Tibu, ConquerMgr.Instance.InTibuTeam(ID));
			CommonTools.SetRenderActive(m_IsDead, ConquerMgr.Instance.IsDead(ID));
			m_StarProgress.CurValue = card.StarLevel;
			// As in the ranking rows, the awaken label shows only from star 8 up.
			CommonTools.SetRenderActive(m_JuexingLabel.transform, card.StarLevel >= 8);
			m_JuexingLabel.text = card.WakeupLevel.ToString();
			CommonTools.SetRenderActive(m_SelectArrow, false);
			// TeamHPDict must contain the ID, or the lookup throws; current HP is drawn against
			// the card's MaxHP.
			m_HealthSlider.CurValue = ConquerMgr.Instance.TeamHPDict[ID];
			m_HealthSlider.MaxValue = card.MaxHP;
		}
	}

	public void Reset()
	{
		CommonTools.SetRenderActive(transform, false);
		m_Frame.spriteName = "level_1";
	}
}
