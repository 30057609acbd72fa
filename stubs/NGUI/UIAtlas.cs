// Stand-in for NGUI: UIAtlas and UISpriteData, the named sprites of one texture; keeps them, draws nothing.
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class UISpriteData
{
    public string name = "Sprite";
    public int x;
    public int y;
    public int width;
    public int height;
}

public class UIAtlas : MonoBehaviour
{
    // Blank placeholder art: a material with no texture.
    public Material spriteMaterial = new Material(Shader.Find("Unlit/Transparent Colored"));
    public UIAtlas replacement;
    public List<UISpriteData> spriteList = new List<UISpriteData>();

    public Texture texture { get { return spriteMaterial != null ? spriteMaterial.mainTexture : null; } }

    public UISpriteData GetSprite(string name)
    {
        if (replacement != null) return replacement.GetSprite(name);
        if (string.IsNullOrEmpty(name)) return null;
        foreach (UISpriteData sd in spriteList) if (sd.name == name) return sd;
        return null;
    }
}

