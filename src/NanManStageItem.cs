/*
 * Holds the references NanManMapUI fills in for each spawned stage entry.
 */
using UnityEngine;
using RENNOTIA;

public class NanManStageItem : MonoBehaviour
{
    public UISprite m_SpritePlatform;
    public UISprite m_SpriteIcon;
    public UILabel m_LabelName;
    public UILabel m_LabelLevel;
}
