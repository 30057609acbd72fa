/*
 * Holds the flag sprite and text label for one VIP rights row.
 */
using UnityEngine;
using RENNOTIA;
using Configs;

public class VipRightsItem : MonoBehaviour 
{
	public UISprite m_SpriteFlag;
    public UILabel m_LabelText;
}
