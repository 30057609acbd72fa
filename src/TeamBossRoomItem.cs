/*
 * Holds the widgets of one room row in the hall list: room id, host name, guild name, player count
 * and an enter button.
 */
using UnityEngine;

public class TeamBossRoomItem : Common_Base
{
	public UILabel m_LabelRoomId;
	public UILabel m_LabelHostName;
	public UILabel m_LabelGuildName;
	public UILabel m_LabelPlayerNumber;
	public GameObject m_ButtonEnter;

	void Awake()
	{
		m_LabelRoomId = FindComponentDeepSearch<UILabel>("LabelRoomId");
		m_LabelHostName = FindComponentDeepSearch<UILabel>("LabelHostName");
		m_LabelGuildName = FindComponentDeepSearch<UILabel>("LabelGuildName");
		m_LabelPlayerNumber = FindComponentDeepSearch<UILabel>("LabelPlayerNumber");
		m_ButtonEnter = FindComponentDeepSearch<Transform>("ButtonEnter").gameObject;
	}
}
