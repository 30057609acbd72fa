using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// Lays out a chat message as a row of text labels and emoticon sprites, wrapping at MaxLineWidth
/// and growing the background by cellHeight per extra line.
/// </summary>
public class ChatItemEx : MonoBehaviour
{
    [HideInInspector]
    public string infoColor;
    [HideInInspector]
    public string nameColor;
    [HideInInspector]
    public string nameText;

    public UIWidget back;

    private int labelNameWidth;

    public int cellHeight = 24;

    public int MaxLineWidth = 250;
    public UIWidget.Pivot itemPivot = UIWidget.Pivot.Left;

    private List<UILabel> labelCaches;
    private List<UILabel> labelCur;

    private List<GameObject> prefabCeches;
    private List<GameObject> prefabCur;

    /// <summary>
    /// Static, so every instance shares one token list; it is rebuilt on each Awake and cleared on
    /// each text assignment, which is safe only while layouts run one at a time.
    /// </summary>
    private static List<ChatItemEx.LabelType> list;
    /// <summary>
    /// Starting y offset for the first line; Reset restores the same value.
    /// </summary>
    private int positionY = -16; // 默认值
    public class LabelType
    {
        public string info;
        public InfoType type;
        public LabelType(string text, InfoType tp)
        {
            this.info = text;
            this.type = tp;
        }
    }

    private void Awake()
    {
        labelCur = new List<UILabel>();
        prefabCur = new List<GameObject>();
        labelCaches = new List<UILabel>();
        prefabCeches = new List<GameObject>();
        list = new List<ChatItemEx.LabelType>();

        Transform tran = transform.Find("Background");
        this.back = tran.GetComponent<UIWidget>() as UIWidget;

    }

    public enum InfoType
    {
        Text,
        Face
    }

    private string m_text;   
    public GameObject FacePrefab;

    public List<string> Prefabs;
    public GameObject LabelPrefab;
    public UIWidget m_WidgetContextBG = null;
    public UIWidget m_WidgetMain = null;

    private bool MultiLine;

    private int positionX;

    /// <summary>
    ///设置聊天主体文件
    /// </summary>
    public string text
    {
        get
        {
            return this.m_text;
        }
        // Order matters: Reset recycles previous widgets and clears the token list before parsing,
        // and Resize needs the final positionX and MultiLine from ShowSymbol.
        set
        {
            this.m_text = value;
            this.Reset();
            ParseSymbol(value);
            ShowSymbol(list);
            Resize();
        }
    }

    /// <summary>
    /// Moves active labels and sprites back to the caches and hides them instead of destroying
    /// them, so later messages reuse the objects.
    /// </summary>
    private void Reset()
    {
        this.positionX = 0;
        this.positionY = -16; // 默认值
        this.labelNameWidth = 0;
        // Background starts one line tall; each wrap adds another cellHeight.
        this.back.height = this.cellHeight;
        list.Clear();

        this.MultiLine = false;
        while (this.labelCur.Count > 0)
        {
            UILabel label = this.labelCur[0];
            this.labelCur.Remove(label);
            this.labelCaches.Add(label);
            label.gameObject.SetActive(false);
        }
        while (this.prefabCur.Count > 0)
        {
            GameObject gameObject = this.prefabCur[0];
            this.prefabCur.Remove(gameObject);
            this.prefabCeches.Add(gameObject);
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Right pivot shifts single-line content so it ends at MaxLineWidth, e.g. width 250 and
    /// content 180 wide move everything 70 to the right.
    /// </summary>
    private void Resize()
    {
        if (this.itemPivot == UIWidget.Pivot.Right && !this.MultiLine)
        {
            int num = this.MaxLineWidth - this.positionX;
            if (num > 0)
            {
                foreach (UILabel current in this.labelCur)
                {
                    Vector3 localPosition = current.transform.localPosition;
                    localPosition.x += num;
                    current.transform.localPosition = localPosition;
                }
                foreach (GameObject current2 in this.prefabCur)
                {
                    Vector3 localPosition2 = current2.transform.localPosition;
                    localPosition2.x += num;
                    current2.transform.localPosition = localPosition2;
                }
            }
        }
        if (!this.MultiLine)
        {
            // A single line sizes the bubble to its content; any wrap uses the full line width.
            this.back.width = this.positionX;
        }
        else
        {
            this.back.width = this.MaxLineWidth;
        }

        // Outer bubble adds fixed padding around the text area, and the main widget adds more
        // below it.
        m_WidgetContextBG.SetDimensions(back.width + 28, back.height + 25);
        this.m_WidgetMain.SetDimensions(this.m_WidgetMain.width, this.m_WidgetContextBG.height + 34);
    }

    ///解析聊天主体文件
    private  static void ParseSymbol(string value)
    {
        // Null or empty text adds no tokens, leaving an empty one-line bubble.
        if (string.IsNullOrEmpty(value))
        {
            return;
        }
        int startIndex = 0;
        int num = 0;
        string item;
        string text = value;

        // Emoticon tokens look like [em=N] with one or two digits.
        string exp = @"\[em\=\d{1,2}\]";
        // 匹配读取所有表情
        MatchCollection groups = Regex.Matches(value, exp);

        if (groups.Count > 0)
        {
            foreach (Match match in groups)
            {
                string val = match.Value;
                // Searches the remaining text, so a repeated emoticon matches its next occurrence
                // after the ones already cut off.
                startIndex = text.IndexOf(val);
                num = startIndex + val.Length;
                if (startIndex > -1)
                {
                    item = text.Substring(0, startIndex);
                    if (!string.IsNullOrEmpty(item))
                    {
                        list.Add(new ChatItemEx.LabelType(item, ChatItemEx.InfoType.Text));
                    }
                    if (!string.IsNullOrEmpty(val))
                    {
                        list.Add(new ChatItemEx.LabelType(val, ChatItemEx.InfoType.Face));
                    }
                    text = text.Substring(num);
                }
            }
            // Whatever follows the last emoticon becomes a trailing text token.
            if (!string.IsNullOrEmpty(text))
            {
                list.Add(new LabelType(text, InfoType.Text));
            }
        }
        else
        {
            list.Add(new LabelType(text, InfoType.Text));
        }
    }

    private void ShowSymbol(List<LabelType> list)
    {
        foreach (ChatItemEx.LabelType current in list)
        {
            ChatItemEx.InfoType type = current.type;
            switch (type)
            {
                case InfoType.Text:
                    CreateTextLabel(current.info);
                    break;
                case InfoType.Face:
                    CreateFace(current.info);
                    break;
            }
        }
    }

    /// <summary>
    /// Places one text run at the cursor; if NGUI wraps it, the first line is kept here and the
    /// rest is laid out recursively on a new line.
    /// </summary>
    private void CreateTextLabel(string value)
    {
        UILabel uILabel;
        if (this.labelCaches.Count > 0)
        {
            uILabel = this.labelCaches[0];
            this.labelCaches.Remove(uILabel);
            uILabel.gameObject.SetActive(true);
        }
        else
        {
            GameObject gameObject = UnityEngine.Object.Instantiate(this.LabelPrefab) as GameObject;
            gameObject.transform.parent = base.transform;
            uILabel = gameObject.GetComponent<UILabel>();
            gameObject.transform.localScale = Vector3.one;
        }
        string text = string.Empty;
        string text2 = string.Empty;
        NGUIText.finalSize = uILabel.fontSize;
        NGUIText.dynamicFont = uILabel.trueTypeFont;
        if (this.MaxLineWidth - this.positionX <= 0)
        {
            this.positionX = 12 + this.labelNameWidth;
            this.positionY -= this.cellHeight;
            this.back.height += this.cellHeight;
            this.MultiLine = true;
        }
        // Wrap width is the space left on the current line, so text continues after a preceding
        // emoticon or label.
        NGUIText.rectWidth = this.MaxLineWidth - this.positionX;
        // Very large limits keep WrapText from truncating, so the whole string is returned with
        // line breaks.
        NGUIText.maxLines = 10000;
        NGUIText.rectHeight = 10000;
        NGUIText.WrapText(value, out text);

        int num = text.IndexOf("\n");
        if (num > -1)
        {
            text2 = text.Substring(0, num);
        }
        else
        {
            text2 = text;
        }
        uILabel.text = this.infoColor + text2 + "[-]";
        uILabel.gameObject.transform.localPosition = new Vector3((float)this.positionX, (float)this.positionY, 0f);
        this.positionX += uILabel.width;
        this.labelCur.Add(uILabel);
        text = text.Remove(0, text2.Length);
        if (text.Length > 0)
        {
            // Continuation lines start 12 units in plus the name width, which Reset sets to zero.
            this.positionX = 12 + this.labelNameWidth;
            this.positionY -= this.cellHeight;
            this.back.height += this.cellHeight;
            // The remaining newlines are dropped so the recursive call rewraps the rest against
            // the new line's width.
            text = text.Replace("\n", string.Empty);
            this.CreateTextLabel(text);
            this.MultiLine = true;
        }
    }

    private void CreateFace(string value)
    {
        // Only emoticon names listed in Prefabs become sprites; unknown ones are shown as plain
        // text.
        int num = this.Prefabs.IndexOf(value);
        if (num > -1)
        {
            GameObject gameObject;
            if (this.prefabCeches.Count > 0)
            {
                gameObject = this.prefabCeches[0];
                this.prefabCeches.Remove(gameObject);
                gameObject.SetActive(true);
            }
            else
            {
                gameObject = (UnityEngine.Object.Instantiate(this.FacePrefab) as GameObject);
                gameObject.transform.parent = base.gameObject.transform;
                gameObject.transform.localScale = this.FacePrefab.transform.localScale;
            }
            UISprite component = gameObject.GetComponent<UISprite>();
            component.spriteName = value;
            UIWidget component2 = gameObject.GetComponent<UIWidget>();
            // Top-left pivot makes the sprite's position its top-left corner, matching how labels
            // are placed by x and y.
            component2.pivot = UIWidget.Pivot.TopLeft;
            // An emoticon that would pass MaxLineWidth moves whole to the next line.
            if (this.MaxLineWidth < this.positionX + component2.width)
            {
                this.positionX = 12 + this.labelNameWidth;
                this.positionY -= this.cellHeight;
               this. back.height += this.cellHeight;
                this.MultiLine = true;
            }
            gameObject.transform.localPosition = new Vector3((float)this.positionX, (float)this.positionY, 0f);
            this.positionX += component2.width;
            this.prefabCur.Add(gameObject);
        }
        else
        {
            this.CreateTextLabel(value);
        }
    }
}
