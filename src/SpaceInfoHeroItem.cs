/*
 * Holds the quality, icon and hint sprites for one hero entry.
 */
using UnityEngine;

public class SpaceInfoHeroItem : MonoBehaviour
{
    public UISprite m_SpriteQuality;
    public UISprite m_SpriteIcon;
    public UISprite m_SpriteHint;
}
