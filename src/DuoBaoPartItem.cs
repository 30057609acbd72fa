/*
 * Holds inspector-set references to a number label, icon, effect object and quality sprite, with
 * no behavior.
 */
using UnityEngine;

public class DuoBaoPartItem : MonoBehaviour 
{
    public UILabel m_LabelNumber;
    public UISprite m_SpriteIcon;
    public GameObject m_Effect;
    public UISprite m_SpriteQuality;
}
