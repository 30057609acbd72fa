// Stand-in for NGUI: UILabel, a widget that keeps its text, font and style; nothing is drawn.
using UnityEngine;

public class UILabel : UIWidget
{
    public enum Effect { None, Shadow, Outline, Outline8 }
    public enum Overflow { ShrinkContent, ClampContent, ResizeHeight, ResizeFreely }
    public enum Crispness { Never, OnDesktop, Always }

    [SerializeField] string mText = "";
    [SerializeField] int mFontSize = 16;

    public UIFont bitmapFont;
    public Font trueTypeFont;
    public Effect effectStyle = Effect.None;
    public Color effectColor = Color.black;
    public Vector2 effectDistance = Vector2.one;
    public Overflow overflowMethod = Overflow.ShrinkContent;
    public FontStyle fontStyle = FontStyle.Normal;
    public NGUIText.Alignment alignment = NGUIText.Alignment.Automatic;
    public bool applyGradient;
    public Color gradientTop = Color.white;
    public Color gradientBottom = Color.white;
    public bool supportEncoding = true;
    public int maxLineCount;
    public int spacingX;
    public int spacingY;

    public string text { get { return mText; } set { mText = value ?? ""; MarkAsChanged(); } }
    public int fontSize { get { return mFontSize; } set { mFontSize = value; } }
    public Object font { get { return bitmapFont != null ? (Object)bitmapFont : trueTypeFont; } set { bitmapFont = value as UIFont; trueTypeFont = value as Font; } }

    /// <summary>The text with colour and other symbols taken out.</summary>
    public string processedText { get { return NGUIText.StripSymbols(mText); } }

    public void SetText(string value) { text = value; }

    public override void MakePixelPerfect() { }

    public override string ToString() { return mText; }
}
