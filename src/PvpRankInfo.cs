/*
 * Binds its UI fields on Awake by finding the Title, Sprite, Sprite/LabelName and
 * Sprite/LabelScore children, replacing any inspector-assigned values.
 */
using UnityEngine;

public class PvpRankInfo : MonoBehaviour
{
    public UISprite m_TitleIcon;
    public Transform m_InfoBg;
    public UILabel m_NameLabel;
    public UILabel m_Score;   
	void Awake()
	{
        m_TitleIcon = transform.FindChild("Title").GetComponent<UISprite>();
        m_InfoBg = transform.FindChild("Sprite");
        m_NameLabel = transform.FindChild("Sprite/LabelName").GetComponent<UILabel>();
        m_Score = transform.FindChild("Sprite/LabelScore").GetComponent<UILabel>();
	}
}
