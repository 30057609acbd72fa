using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Switches one sprite between a fixed list of sprite names, e.g. a job icon by card job or the
/// frames of a small sprite animation.
/// </summary>
public class SpriteSwith : MonoBehaviour
{
    public UISprite mTargetSprite;
    public List<string> mSelectSpriteNameGroup = new List<string>();

    /// <summary>
    /// An index outside the list leaves the sprite as it is.
    /// </summary>
    public void SetSpriteByIndex(int index)
    {
        if (mTargetSprite != null && index >= 0 && index < mSelectSpriteNameGroup.Count)
        {
            mTargetSprite.spriteName = mSelectSpriteNameGroup[index];
        }
    }
}
