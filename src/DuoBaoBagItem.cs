/*
 * Exposes icon, quality and hint sprite slots for a bag entry, with no logic.
 */
using UnityEngine;

using RENNOTIA;
using Configs;

public class DuoBaoBagItem : MonoBehaviour
{
    public UISprite m_SpriteIcon;
    public UISprite m_SpriteQuality;
    public UISprite m_SpriteHint;

}
