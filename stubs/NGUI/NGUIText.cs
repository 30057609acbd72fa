// Stand-in for NGUI: NGUIText, the text settings and helpers (colour markup, wrapping); glyph widths are estimated from the font size.
using System.Text;
using UnityEngine;

public static class NGUIText
{
    public enum Alignment { Automatic, Left, Center, Right, Justified }

    public static Font dynamicFont;
    public static int finalSize;
    public static int rectWidth = 1000000;
    public static int rectHeight = 1000000;
    public static int maxLines;

    /// <summary>The colour written as six hex digits (RRGGBB) at the offset.</summary>
    public static Color ParseColor(string text, int offset = 0)
    {
        int r = (HexToDecimal(text[offset]) << 4) | HexToDecimal(text[offset + 1]);
        int g = (HexToDecimal(text[offset + 2]) << 4) | HexToDecimal(text[offset + 3]);
        int b = (HexToDecimal(text[offset + 4]) << 4) | HexToDecimal(text[offset + 5]);
        return new Color(r / 255f, g / 255f, b / 255f, 1f);
    }

    static int HexToDecimal(char ch)
    {
        if (ch >= '0' && ch <= '9') return ch - '0';
        if (ch >= 'a' && ch <= 'f') return ch - 'a' + 10;
        if (ch >= 'A' && ch <= 'F') return ch - 'A' + 10;
        return 15;
    }

    /// <summary>The length of the markup symbol ([RRGGBB], [-], [b], [/url] ...) at index, or 0 where there is none.</summary>
    static int SymbolLength(string text, int index)
    {
        if (text[index] != '[') return 0;
        int close = text.IndexOf(']', index + 1);
        if (close < 0) return 0;
        string sym = text.Substring(index + 1, close - index - 1);
        switch (sym)
        {
            case "-": case "b": case "/b": case "i": case "/i": case "u": case "/u": case "s": case "/s":
            case "c": case "/c": case "sub": case "/sub": case "sup": case "/sup": case "/url":
                return sym.Length + 2;
        }
        if (sym.StartsWith("url=")) return sym.Length + 2;
        if (sym.Length == 6 || sym.Length == 8)
        {
            foreach (char ch in sym) if (!System.Uri.IsHexDigit(ch)) return 0;
            return sym.Length + 2;
        }
        return 0;
    }

    /// <summary>The text without its markup symbols.</summary>
    public static string StripSymbols(string text)
    {
        if (string.IsNullOrEmpty(text)) return text;
        StringBuilder sb = new StringBuilder(text.Length);
        for (int i = 0; i < text.Length;)
        {
            int len = SymbolLength(text, i);
            if (len > 0) { i += len; continue; }
            sb.Append(text[i++]);
        }
        return sb.ToString();
    }

    /// <summary>Estimated width of one glyph: a full em for wide (CJK) characters, half for the rest.</summary>
    static float GlyphWidth(char ch) { return ch < 0x2E80 ? finalSize * 0.5f : finalSize; }

    /// <summary>
    /// Breaks the text into lines no wider than rectWidth (at spaces where it can), up to maxLines
    /// lines (0: no limit) that fit in rectHeight; true where all of the text fits.
    /// </summary>
    public static bool WrapText(string text, out string finalText)
    {
        StringBuilder sb = new StringBuilder();
        int lines = 1;
        int lineLimit = Mathf.Max(1, finalSize > 0 ? rectHeight / finalSize : int.MaxValue);
        if (maxLines > 0) lineLimit = Mathf.Min(lineLimit, maxLines);
        float x = 0f;
        int lineStart = 0, lastSpace = -1;
        for (int i = 0; i < text.Length; ++i)
        {
            int len = SymbolLength(text, i);
            if (len > 0) { sb.Append(text, i, len); i += len - 1; continue; }
            char ch = text[i];
            if (ch == '\n')
            {
                if (++lines > lineLimit) { finalText = sb.ToString(); return false; }
                sb.Append(ch);
                x = 0f; lineStart = sb.Length; lastSpace = -1;
                continue;
            }
            float w = GlyphWidth(ch);
            if (x + w > rectWidth && sb.Length > lineStart)
            {
                if (++lines > lineLimit) { finalText = sb.ToString(); return false; }
                if (ch == ' ') { sb.Append('\n'); x = 0f; lineStart = sb.Length; lastSpace = -1; continue; }
                if (lastSpace > lineStart)
                {
                    // Breaks at the last space: the word moves down to the new line.
                    sb[lastSpace] = '\n';
                    lineStart = lastSpace + 1;
                    x = 0f;
                    for (int k = lineStart; k < sb.Length; ++k) x += GlyphWidth(sb[k]);
                }
                else
                {
                    sb.Append('\n');
                    lineStart = sb.Length;
                    x = 0f;
                }
                lastSpace = -1;
            }
            if (ch == ' ') lastSpace = sb.Length;
            sb.Append(ch);
            x += w;
        }
        finalText = sb.ToString();
        return true;
    }
}
