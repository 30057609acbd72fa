/*
 * Holds the quality, icon, name, button and price widgets of one list row.
 */
using RENNOTIA;
using Configs;
using UnityEngine;

public class DuoBaoMianZhanItem : MonoBehaviour
{
	public UISprite m_SpriteQuality;
	public UISprite m_SpriteIcon;
	public UILabel m_LabelName;
	public UIButton m_Button;
	public UILabel m_LabelPrice;
}
