// Stand-in for NGUI: UIRoot, the top of the UI with the height the screens are laid out for.
using System.Collections.Generic;
using UnityEngine;

public class UIRoot : MonoBehaviour
{
    public enum Scaling { PixelPerfect, FixedSize, FixedSizeOnMobiles }

    public static List<UIRoot> list = new List<UIRoot>();

    public Scaling scalingStyle = Scaling.PixelPerfect;
    public int manualHeight = 720;
    public int minimumHeight = 320;
    public int maximumHeight = 1536;

    /// <summary>The height the screens are laid out for: the fixed height, or the screen's kept within the limits.</summary>
    public int activeHeight
    {
        get
        {
            if (scalingStyle != Scaling.PixelPerfect) return manualHeight;
            int h = Screen.height;
            return h < minimumHeight ? minimumHeight : h > maximumHeight ? maximumHeight : h;
        }
    }

    void OnEnable() { list.Add(this); }
    void OnDisable() { list.Remove(this); }
}
