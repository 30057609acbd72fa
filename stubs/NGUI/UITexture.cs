// Stand-in for NGUI: UITexture, a widget showing a whole texture; keeps the texture, shader and uv rectangle.
using UnityEngine;

public class UITexture : UIWidget
{
    [SerializeField] Texture mTexture;
    [SerializeField] Rect mRect = new Rect(0f, 0f, 1f, 1f);

    public Shader shader;
    public Material material;

    public override Texture mainTexture { get { return mTexture; } set { mTexture = value; } }
    public Rect uvRect { get { return mRect; } set { mRect = value; } }

    public override void MakePixelPerfect()
    {
        if (mTexture != null) SetDimensions(mTexture.width, mTexture.height);
    }
}
