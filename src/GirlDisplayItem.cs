/*
 * Holds icon and name textures, a button, a sprite and a label for one entry.
 */
using UnityEngine;

public class GirlDisplayItem : MonoBehaviour {
    public UITexture m_TextureIcon;
    public UIButton m_Button;
    public UISprite m_Sprite;
    public UILabel m_Label;
    public UITexture m_TextureName;
}
