/*
 * Holds the icon and name UITexture references for one photo entry.
 */
using UnityEngine;

public class GirlPhotoItem : MonoBehaviour
{
    public UITexture m_TextureIcon;
    public UITexture m_TextureName;
}
