using UnityEngine;

/// <summary>
/// Draws the UISprite on the same object clipped to a circle (round role portraits). SetSpriteName
/// takes the sprite's current name for the circle; drawing itself is not done here.
/// </summary>
public class CirleTexture : MonoBehaviour
{
    public string spriteName;

    public void SetSpriteName()
    {
        UISprite sprite = GetComponent<UISprite>();
        spriteName = sprite != null ? sprite.spriteName : null;
    }
}
