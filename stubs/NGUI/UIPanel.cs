// Stand-in for NGUI: UIPanel, a group of widgets with a depth, an alpha and a clip region that the scroll views move; nothing is drawn.
using UnityEngine;

public class UIPanel : UIRect
{
    public enum RenderQueue { Automatic, StartAt, Explicit }
    public enum Clipping { None, TextureMask, SoftClip, ConstrainButDontClip }

    [SerializeField] float mAlpha = 1f;
    [SerializeField] int mDepth;
    [SerializeField] Vector4 mClipRange = new Vector4(0f, 0f, 300f, 200f);
    [SerializeField] Vector2 mClipOffset = Vector2.zero;

    public Clipping clipping = Clipping.None;
    public RenderQueue renderQueue = RenderQueue.Automatic;
    public int startingRenderQueue = 3000;
    public int sortingOrder;

    public override float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }
    public int depth { get { return mDepth; } set { mDepth = value; } }

    /// <summary>The clip rectangle before the offset: centre x, y and size z, w.</summary>
    public Vector4 baseClipRegion { get { return mClipRange; } set { mClipRange = value; } }

    /// <summary>How far the clip rectangle has been moved, opposite to the content's movement.</summary>
    public Vector2 clipOffset { get { return mClipOffset; } set { mClipOffset = value; } }

    /// <summary>The clip rectangle in the panel's space, or the screen about the origin where nothing is clipped.</summary>
    public Vector4 finalClipRegion
    {
        get
        {
            if (clipping == Clipping.None) return new Vector4(0f, 0f, Screen.width, Screen.height);
            return new Vector4(mClipRange.x + mClipOffset.x, mClipRange.y + mClipOffset.y, mClipRange.z, mClipRange.w);
        }
    }

    public float width { get { return GetViewSize().x; } }
    public float height { get { return GetViewSize().y; } }

    public Vector2 GetViewSize()
    {
        Vector4 r = finalClipRegion;
        return new Vector2(r.z, r.w);
    }

    /// <summary>Sets the clip rectangle from its bottom-left corner and size.</summary>
    public void SetRect(float x, float y, float width, float height)
    {
        if (clipping == Clipping.None) clipping = Clipping.SoftClip;
        mClipRange = new Vector4(x + width * 0.5f, y + height * 0.5f, width, height);
    }

    /// <summary>The move that brings the rectangle min..max inside the clip region (or the region inside it, where it is larger).</summary>
    public Vector3 CalculateConstrainOffset(Vector2 min, Vector2 max)
    {
        Vector4 r = finalClipRegion;
        Vector2 areaMin = new Vector2(r.x - r.z * 0.5f, r.y - r.w * 0.5f);
        Vector2 areaMax = new Vector2(r.x + r.z * 0.5f, r.y + r.w * 0.5f);
        return new Vector3(Constrain(min.x, max.x, areaMin.x, areaMax.x), Constrain(min.y, max.y, areaMin.y, areaMax.y), 0f);
    }

    static float Constrain(float min, float max, float areaMin, float areaMax)
    {
        if (max - min > areaMax - areaMin)
        {
            // Content larger than the area: the area has to stay within the content.
            if (min > areaMin) return areaMin - min;
            if (max < areaMax) return areaMax - max;
            return 0f;
        }
        if (min < areaMin) return areaMin - min;
        if (max > areaMax) return areaMax - max;
        return 0f;
    }
}
