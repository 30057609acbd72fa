// Stand-in for NGUI: UISprite, a widget showing one sprite of an atlas; keeps the sprite's name, fill and atlas.
using UnityEngine;

public class UISprite : UIWidget
{
    public enum Type { Simple, Sliced, Tiled, Filled, Advanced }

    [SerializeField] UIAtlas mAtlas;
    [SerializeField] string mSpriteName = "";
    [SerializeField] float mFillAmount = 1f;

    public Type type = Type.Simple;

    public UIAtlas atlas { get { return mAtlas; } set { mAtlas = value; } }
    public string spriteName { get { return mSpriteName; } set { mSpriteName = value ?? ""; } }
    public float fillAmount { get { return mFillAmount; } set { mFillAmount = Mathf.Clamp01(value); } }

    /// <summary>The drawn rectangle; a filled sprite draws only its filled share, from the left.</summary>
    public override Vector4 drawingDimensions
    {
        get
        {
            Vector4 d = base.drawingDimensions;
            if (type == Type.Filled) d.z = d.x + (d.z - d.x) * mFillAmount;
            return d;
        }
    }

    UISpriteData GetAtlasSprite() { return mAtlas != null ? mAtlas.GetSprite(mSpriteName) : null; }

    /// <summary>Takes the sprite's own size where the atlas knows it.</summary>
    public override void MakePixelPerfect()
    {
        UISpriteData sd = GetAtlasSprite();
        if (sd != null && sd.width > 0 && sd.height > 0) SetDimensions(sd.width, sd.height);
    }
}
