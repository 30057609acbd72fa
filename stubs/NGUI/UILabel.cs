// Stand-in for NGUI: UILabel, a widget that keeps its text, font and style; nothing is drawn.
using UnityEngine;

public class UILabel : UIWidget
{
    public enum Effect { None, Shadow, Outline, Outline8 }
    public enum Overflow { ShrinkContent, ClampContent, ResizeHeight, ResizeFreely }

    [SerializeField] string mText = "";
    [SerializeField] int mFontSize = 16;

    public UIFont bitmapFont;
    public Font trueTypeFont;
    public Effect effectStyle = Effect.None;
    public Overflow overflowMethod = Overflow.ShrinkContent;
    public FontStyle fontStyle = FontStyle.Normal;
    public NGUIText.Alignment alignment = NGUIText.Alignment.Automatic;
    public bool applyGradient;
    public int maxLineCount;

    public string text { get { return mText; } set { mText = value ?? ""; MarkAsChanged(); } }
    /// <summary>
    /// The size is stored as given and nothing is laid out again, while NGUI's setter clamps it to
    /// 0..256 and reprocesses the label.
    /// </summary>
    public int fontSize { get { return mFontSize; } set { mFontSize = value; } }
    public Object font { get { return bitmapFont != null ? (Object)bitmapFont : trueTypeFont; } set { bitmapFont = value as UIFont; trueTypeFont = value as Font; } }

    public void SetText(string value) { text = value; }

    public override string ToString() { return mText; }
}
