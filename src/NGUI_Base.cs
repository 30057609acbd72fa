using UnityEngine;
using RENNOTIA;

/// <summary>
/// Base of the game's NGUI screens (PanelBase) and widgets: lookups of child widgets and the
/// small setters the screens share.
/// </summary>
public class NGUI_Base : Common_Base
{
    /// <summary>
    /// The T on the object at path under this one (a direct child name or a "a/b" path), or null.
    /// </summary>
    public T FindComponent<T>(string path) where T : Component
    {
        Transform child = transform.Find(path);
        return child != null ? child.GetComponent<T>() : null;
    }

    /// <summary>
    /// Whether this object is drawn, as CommonTools.SetRenderActive left it.
    /// </summary>
    public bool IsRenderActive
    {
        get { return CommonTools.IsRenderActive(transform); }
    }

    /// <summary>
    /// Shows or hides this object through CommonTools.SetRenderActive.
    /// </summary>
    public void SetRendereActive(bool active)
    {
        CommonTools.SetRenderActive(transform, active);
    }

    public void SetLabelText(UILabel label, string text)
    {
        if (label != null)
        {
            label.text = text;
        }
    }

    public void SetSpriteName(UISprite sprite, string spriteName)
    {
        if (sprite != null)
        {
            sprite.spriteName = spriteName;
        }
    }

    /// <summary>
    /// Loads the texture at path (a Resources path) into the UITexture.
    /// </summary>
    public void SetUITexture(UITexture uiTexture, string path)
    {
        if (uiTexture != null)
        {
            uiTexture.mainTexture = CoreEntry.gResLoader.Load(path, typeof(Texture)) as Texture;
        }
    }

    /// <summary>
    /// A copy of the atlas of the sprite in the prefab at path, for icons drawn grey; null when the
    /// prefab or its sprite is missing. DeleteGreyAtlas releases it.
    /// </summary>
    public UIAtlas CreateGreyAtlas(string path)
    {
        GameObject prefab = CoreEntry.gResLoader.Load(path, typeof(GameObject)) as GameObject;
        if (prefab == null)
        {
            return null;
        }
        UISprite sprite = prefab.GetComponentInChildren<UISprite>();
        if (sprite == null || sprite.atlas == null)
        {
            return null;
        }
        UIAtlas grey = Object.Instantiate(sprite.atlas) as UIAtlas;
        grey.name = sprite.atlas.name + "_grey";
        return grey;
    }

    public void DeleteGreyAtlas(UIAtlas atlas)
    {
        if (atlas != null)
        {
            Object.Destroy(atlas.gameObject);
        }
    }
}
