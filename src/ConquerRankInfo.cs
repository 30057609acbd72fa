/*
 * Looks up a title sprite, a background transform, and name and score labels by fixed child paths
 * in Awake, so other code can fill them in later.
 */
using UnityEngine;
using RENNOTIA;
using Configs;

public class ConquerRankInfo : MonoBehaviour 
{
	public UISprite m_TitleIcon;
	public Transform m_InfoBg;
	public UILabel m_NameLabel;
	public UILabel m_Score;

	void Awake()
	{
		m_TitleIcon = transform.FindChild("Title").GetComponent<UISprite>();
		m_InfoBg = transform.FindChild("Sprite");
		// FindChild returns null for a missing path, so GetComponent on it throws and Awake stops
		// there.
		m_NameLabel = transform.FindChild("Sprite/LabelName").GetComponent<UILabel>();
		m_Score = transform.FindChild("Sprite/LabelScore").GetComponent<UILabel>();
	}
}
