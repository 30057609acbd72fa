/*
 * Keeps a static registry of the target textures of cameras carrying this component, added on
 * Awake and removed on OnDestroy, so LoadTexture can look one up by name.
 */
using UnityEngine;
using RENNOTIA;
using System.Collections.Generic;

public class RenderTextTureGet : MonoBehaviour 
{
    public static List<RenderTexture> TextureGroup = new List<RenderTexture>();
    void Awake()
    {
        RenderTexture targetTexture = GetComponent<Camera>().targetTexture;
        if (targetTexture != null) {
            TextureGroup.Add(targetTexture);
        }
    }

    void OnDestroy()
    {
        RenderTexture targetTexture = GetComponent<Camera>().targetTexture;
        if (targetTexture != null) {
            TextureGroup.Remove(targetTexture);
        }
    }

    static public RenderTexture LoadTexture(string textureName)
    {
        foreach (RenderTexture texture in TextureGroup)
        {
            // The first registered match wins, so textures sharing a name resolve in registration
            // order.
            if (texture.name == textureName) {
                return texture;
            }
        }
        return null;
    }
}
