/*
 * Holds one damage ranking row; setting Damage also updates the damage label.
 */
using UnityEngine;

public class TeamBossRankItem : Common_Base
{

	public UILabel m_LabelRank;
	public UILabel m_LabelName;
	public UILabel m_LabelDamage;
	[HideInInspector]
	private int m_Damage;
	/// <summary>
	/// The stored value and its label are kept in step; this assumes Awake has already found the
	/// label.
	/// </summary>
	public int Damage
	{
		get
		{
			return m_Damage;
		}
		set
		{
			m_Damage = value;
			m_LabelDamage.text = value.ToString();
		}
	}
	void Awake()
	{
		m_LabelRank = FindComponentDeepSearch<UILabel>("LabelRank");
		m_LabelName = FindComponentDeepSearch<UILabel>("LabelName");
		m_LabelDamage = FindComponentDeepSearch<UILabel>("LabelDamage");
	}

}
