/*
 * Holds the widgets of one friend row in the invite list: icon, level, name, power and an invite
 * button.
 */
using UnityEngine;

public class TeamBossInviteItem : Common_Base
{
	public UISprite m_SpriteIcon;
	public UILabel m_LabelLevel;
	public UILabel m_LabelName;
	public UILabel m_LabelPower;
	public GameObject m_ButtonInvite;

	void Awake()
	{
		m_SpriteIcon = FindComponentDeepSearch<UISprite>("SpriteIcon");
		m_LabelLevel = FindComponentDeepSearch<UILabel>("LabelLevel");
		m_LabelName = FindComponentDeepSearch<UILabel>("LabelName");
		m_LabelPower = FindComponentDeepSearch<UILabel>("LabelPower");
		m_ButtonInvite = FindComponentDeepSearch<Transform>("ButtonInvite").gameObject;
	}
}
