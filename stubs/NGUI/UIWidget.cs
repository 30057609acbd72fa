// Stand-in for NGUI: UIRect and UIWidget, the base of what draws (size, depth, colour, alpha, pivot); nothing is drawn.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    Transform mTrans;

    public Transform cachedTransform { get { if (mTrans == null) mTrans = transform; return mTrans; } }

    public abstract float alpha { get; set; }

    public virtual void MarkAsChanged() { }
}

public class UIWidget : UIRect
{
    public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

    [SerializeField] protected Color mColor = Color.white;
    [SerializeField] protected Pivot mPivot = Pivot.Center;
    [SerializeField] protected int mWidth = 100;
    [SerializeField] protected int mHeight = 100;
    [SerializeField] protected int mDepth = 0;

    public Color color { get { return mColor; } set { mColor = value; } }
    public override float alpha { get { return mColor.a; } set { mColor.a = value; } }
    public Pivot pivot { get { return mPivot; } set { mPivot = value; } }
    public int depth { get { return mDepth; } set { mDepth = value; } }
    public virtual int width { get { return mWidth; } set { mWidth = value < 2 ? 2 : value; } }
    public virtual int height { get { return mHeight; } set { mHeight = value < 2 ? 2 : value; } }
    public Vector2 localSize { get { return new Vector2(width, height); } }
    public virtual Texture mainTexture { get { return null; } set { } }

    /// <summary>The fraction of the size that lies left of and below the position, from the pivot.</summary>
    internal Vector2 pivotOffset { get { return NGUIMath.GetPivotOffset(mPivot); } }

    /// <summary>The four corners in local space: bottom-left, top-left, top-right, bottom-right.</summary>
    internal Vector3[] localCorners
    {
        get
        {
            Vector2 po = pivotOffset;
            float x0 = -po.x * mWidth, y0 = -po.y * mHeight;
            float x1 = x0 + mWidth, y1 = y0 + mHeight;
            return new Vector3[] { new Vector3(x0, y0), new Vector3(x0, y1), new Vector3(x1, y1), new Vector3(x1, y0) };
        }
    }

    /// <summary>The drawn rectangle in local space: left, bottom, right, top.</summary>
    public virtual Vector4 drawingDimensions
    {
        get
        {
            Vector3[] c = localCorners;
            return new Vector4(c[0].x, c[0].y, c[2].x, c[2].y);
        }
    }

    public void SetDimensions(int w, int h) { width = w; height = h; }

    public virtual void MakePixelPerfect() { }

    /// <summary>Fits a box collider on the widget to its rectangle.</summary>
    public void ResizeCollider()
    {
        BoxCollider box = GetComponent<BoxCollider>();
        if (box == null) return;
        Vector2 po = pivotOffset;
        box.center = new Vector3((0.5f - po.x) * mWidth, (0.5f - po.y) * mHeight, box.center.z);
        box.size = new Vector3(mWidth, mHeight, box.size.z);
    }
}
