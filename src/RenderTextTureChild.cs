/*
 * On Awake, gives this object's UITexture the registered render texture named RenderTextureName.
 */
using UnityEngine;
using RENNOTIA;

public class RenderTextTureChild : MonoBehaviour 
{
    public string RenderTextureName;

    void Awake()
    {
        // Finds the texture only if its camera's RenderTextTureGet has already run Awake;
        // otherwise the texture is left unchanged.
        var callback = RenderTextTureGet.LoadTexture(RenderTextureName);
        if (callback != null) {
            GetComponent<UITexture>().mainTexture = callback;
        }
    }

    /// <summary>
    /// Editor menu action that records the current texture's name.
    /// </summary>
    [ContextMenu("GetRenderTextureName")]
    void GetRenderTextureName()
    {
        RenderTextureName = GetComponent<UITexture>().mainTexture.name;
    }
}
