/*
 * Holds quality sprite, icon texture, name label and selected marker for a card entry.
 */
using UnityEngine;

public class GirlCardItem : MonoBehaviour {

    public UISprite m_SpriteQuality;
    public UITexture m_TextureIcon;
    public UILabel m_LabelName;

    public UISprite m_SpriteSelected;
}
