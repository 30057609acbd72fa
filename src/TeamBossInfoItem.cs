/*
 * Holds one team-boss info entry: an icon texture on the same object, a name label and a
 * remaining-times label.
 */
using UnityEngine;

public class TeamBossInfoItem : Common_Base
{
	public UITexture m_TextureIcon;
	public UILabel m_LabelName;
	public UILabel m_LabelLeftTimes;

	void Awake()
	{
		m_TextureIcon = GetComponent<UITexture>();
		m_LabelName = FindComponentDeepSearch<UILabel>("LabelName");
		m_LabelLeftTimes = FindComponentDeepSearch<UILabel>("LabelLeftTimes");
	}

	void Start()
	{

	}
}
