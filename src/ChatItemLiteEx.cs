/*
 * Lays out a compact chat line as pooled NGUI labels and emoticon sprites, the same way as
 * ChatItemEx but led by a header. Setting text runs Reset and then adds one text entry built from
 * the time, chat type, VIP and name strings, each closed with [-]. The parsed message runs and
 * [em=N] tags follow in the static list and are placed at a cursor starting at 0,0, with rows of
 * cellHeight. Resize then sizes the background and, when one is present, the main widget. The
 * header fields must be set before text, since only the setter reads them.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

public class ChatItemLiteEx : MonoBehaviour
{
    /// <summary>
    /// The header fields are read only when text is set; changing them later shows nothing until
    /// text is set again.
    /// </summary>
    [HideInInspector]
    public string timeText;
    [HideInInspector]
    public string timeColor;
    [HideInInspector]
    public string infoColor;
    [HideInInspector]
    public string nameColor;
    [HideInInspector]
    public string nameText;
    [HideInInspector]
    public string ChatTypeColor;
    [HideInInspector]
    public string ChatTypeText;
    public string VipText;
    public string VipColor;

    public UIWidget back;

    /// <summary>
    /// Reset sets this to 0. It is the x where wrapped text rows restart, while wrapped faces
    /// restart 12 pixels further right.
    /// </summary>
    private int labelNameWidth;

    public int cellHeight = 24;

    public int MaxLineWidth = 250;

    public UIWidget.Pivot itemPivot = UIWidget.Pivot.Left;

    /// <summary>
    /// Pools: the Cur lists hold what the current text shows, and the Caches lists hold deactivated
    /// objects for reuse.
    /// </summary>
    private List<UILabel> labelCaches;
    private List<UILabel> labelCur;

    private List<GameObject> prefabCeches;
    private List<GameObject> prefabCur;

    /// <summary>
    /// Static, so all instances share one parse buffer and each Awake replaces it. The setter
    /// clears it in Reset before adding the header and parsed entries.
    /// </summary>
    private static List<ChatItemLiteEx.LabelType> list;

    private string m_text;
    public GameObject FacePrefab;

    public List<string> Prefabs;
    public GameObject LabelPrefab;
    public UIWidget m_WidgetContextBG = null;
    public UIWidget m_WidgetMain = null;

    /// <summary>
    /// Set once any wrap happens. Resize then widens the background to MaxLineWidth and skips right
    /// alignment.
    /// </summary>
    private bool MultiLine;

    private int positionX;

    /// <summary>
    /// Vertical cursor. Reset puts the first row at 0, and each wrap lowers it by cellHeight.
    /// </summary>
    private int positionY;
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
        this.labelCur = new List<UILabel>();
        this.prefabCur = new List<GameObject>();
        this.labelCaches = new List<UILabel>();
        this.prefabCeches = new List<GameObject>();
        list = new List<ChatItemLiteEx.LabelType>();

        Transform tran = transform.Find("Background");
        this.back = tran.GetComponent<UIWidget>() as UIWidget;

    }
    public enum InfoType
    {
        Text,
        Face
    }
    ///<summary>
    ///设置聊天主体文件
    ///</summary>
    public string text
    {
        get
        {
            return this.m_text;
        }
        set
        {
            // Reset clears the static list, so the header must be added after it and before
            // ParseSymbol; this keeps the header first. With empty text, the header is the only
            // entry.
            this.m_text = value;
            this.Reset();
            {
                list.Add(new ChatItemLiteEx.LabelType(timeColor + timeText + "[-]" + ChatTypeColor + ChatTypeText + "[-]" + VipColor + VipText + "[-]" + nameColor + nameText + "[-]", ChatItemLiteEx.InfoType.Text));
            }

            ParseSymbol(value);
            this.ShowSymbol(list);
            this.Resize();
        }
    }

    /// <summary>
    /// Moving objects from index 0 until each Cur list is empty returns each one to its cache once.
    /// The background height drops back to one row for the wraps that follow.
    /// </summary>
    private void Reset()
    {
        this.positionX = 0;
        this.positionY = 0;
        this.labelNameWidth = 0;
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
            GameObject item = this.prefabCur[0];
            this.prefabCur.Remove(item);
            this.prefabCeches.Add(item);
            item.SetActive(false);
        }
    }

    /// <summary>
    /// A right pivot on one row shifts everything by MaxLineWidth - positionX: 250 - 180 moves it
    /// 70 to the right. The background height counts rows (three rows of 24 give 72), and that
    /// height is copied to the main widget while its width is kept.
    /// </summary>
    private void Resize()
    {
        if (this.itemPivot == UIWidget.Pivot.Right && !this.MultiLine)
        {
            int dx = this.MaxLineWidth - this.positionX;
            if (dx > 0)
            {
                foreach (UILabel label in this.labelCur)
                {
                    Vector3 v = label.transform.localPosition;
                    v.x += dx;
                    label.transform.localPosition = v;
                }
                foreach (GameObject prefab in this.prefabCur)
                {
                    Vector3 v = prefab.transform.localPosition;
                    v.x += dx;
                    prefab.transform.localPosition = v;
                }
            }
        }
        if (!this.MultiLine)
        {
            this.back.width = this.positionX;
        }
        else
        {
            this.back.width = this.MaxLineWidth;
        }
        if (m_WidgetMain != null)
        {
            m_WidgetMain.SetDimensions(this.m_WidgetMain.width, this.back.height);
        }
    }

    ///解析聊天主体文件
    private static void ParseSymbol(string value)
    {
        // Null or empty text adds nothing, so only the header entry is laid out.
        if (string.IsNullOrEmpty(value))
        {
            return;
        }
        int startIndex = 0;
        int endIndex = 0;
        string item;
        string rest = value;

        // Matches tags with one or two digits, such as [em=7] or [em=12]; longer numbers stay
        // plain text.
        string exp = @"\[em\=\d{1,2}\]";
        // 匹配读取所有表情
        MatchCollection groups = Regex.Matches(value, exp);

        if (groups.Count > 0)
        {
            foreach (Match match in groups)
            {
                string val = match.Value;
                // Searching rest cuts each match from what remains. For "hi[em=3]yo" this adds
                // Text "hi" and Face "[em=3]", and the loop's end adds Text "yo".
                startIndex = rest.IndexOf(val);
                endIndex = startIndex + val.Length;
                if (startIndex > -1)
                {
                    item = rest.Substring(0, startIndex);
                    if (!string.IsNullOrEmpty(item))
                    {
                        list.Add(new ChatItemLiteEx.LabelType(item, ChatItemLiteEx.InfoType.Text));
                    }
                    if (!string.IsNullOrEmpty(val))
                    {
                        list.Add(new ChatItemLiteEx.LabelType(val, ChatItemLiteEx.InfoType.Face));
                    }
                    rest = rest.Substring(endIndex);
                }
            }
            if (!string.IsNullOrEmpty(rest))
            {
                list.Add(new LabelType(rest, InfoType.Text));
            }
        }
        else
        {
            list.Add(new LabelType(rest, InfoType.Text));
        }
    }

    /// <summary>
    /// The header entry comes first, so its text is placed before any message run.
    /// </summary>
    private void ShowSymbol(List<LabelType> list)
    {
        foreach (ChatItemLiteEx.LabelType current in list)
        {
            ChatItemLiteEx.InfoType type = current.type;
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
    /// The header also passes through here, so it gets infoColor in front and wraps like message
    /// text. Labels come from the cache or from LabelPrefab under this transform.
    /// </summary>
    private void CreateTextLabel(string value)
    {
        UILabel label;
        if (this.labelCaches.Count > 0)
        {
            label = this.labelCaches[0];
            this.labelCaches.Remove(label);
            label.gameObject.SetActive(true);
        }
        else
        {
            GameObject labelObject = UnityEngine.Object.Instantiate(this.LabelPrefab) as GameObject;
            labelObject.transform.parent = base.transform;
            label = labelObject.GetComponent<UILabel>();
            labelObject.transform.localScale = Vector3.one;
        }
        string wrapped = string.Empty;
        string firstLine = string.Empty;
        // NGUIText's wrap settings are static, so the label's size and font must be set before
        // WrapText measures.
        NGUIText.finalSize = label.fontSize;
        NGUIText.dynamicFont = label.trueTypeFont;
        // When the cursor has reached MaxLineWidth, a new row starts at labelNameWidth with no
        // 12-pixel indent, one cellHeight lower.
        if (this.positionX >= this.MaxLineWidth)
        {
            this.positionX = this.labelNameWidth;
            this.positionY -= this.cellHeight;
            this.back.height += this.cellHeight;
            this.MultiLine = true;
        }
        // The wrap width is what remains on the row: at positionX 200 of 250, only 50 pixels fit,
        // and the rest goes to the next row.
        NGUIText.rectWidth = this.MaxLineWidth - this.positionX;
        NGUIText.maxLines = 10000;
        NGUIText.rectHeight = 10000;
        NGUIText.WrapText(value, out wrapped);

        int lineBreak = wrapped.IndexOf("\n");
        if (lineBreak > -1)
        {
            firstLine = wrapped.Substring(0, lineBreak);
        }
        else
        {
            firstLine = wrapped;
        }
        label.text = this.infoColor + firstLine + "[-]";
        label.gameObject.transform.localPosition = new Vector3((float)this.positionX, (float)this.positionY, 0f);
        this.positionX += label.width;
        this.labelCur.Add(label);
        // What follows the first line starts with a break. Removing all breaks lets the recursive
        // call rewrap it to the full width of the new row.
        wrapped = wrapped.Remove(0, firstLine.Length);
        if (wrapped.Length > 0)
        {
            this.positionX = this.labelNameWidth;
            this.positionY -= this.cellHeight;
            this.back.height += this.cellHeight;
            wrapped = wrapped.Replace("\n", string.Empty);
            this.CreateTextLabel(wrapped);
            this.MultiLine = true;
        }
    }

    /// <summary>
    /// A tag missing from Prefabs is drawn as text. Unlike text, a wrapped face restarts at 12 +
    /// labelNameWidth, and it wraps whenever positionX plus its width passes MaxLineWidth.
    /// </summary>
    private void CreateFace(string value)
    {
        int faceIndex = this.Prefabs.IndexOf(value);
        if (faceIndex > -1)
        {
            GameObject face;
            if (this.prefabCeches.Count > 0)
            {
                face = this.prefabCeches[0];
                this.prefabCeches.Remove(face);
                face.SetActive(true);
            }
            else
            {
                face = (UnityEngine.Object.Instantiate(this.FacePrefab) as GameObject);
                face.transform.parent = base.gameObject.transform;
                face.transform.localScale = this.FacePrefab.transform.localScale;
            }
            UISprite sprite = face.GetComponent<UISprite>();
            sprite.spriteName = value;
            UIWidget widget = face.GetComponent<UIWidget>();
            widget.pivot = UIWidget.Pivot.TopLeft;
            if (this.MaxLineWidth < this.positionX + widget.width)
            {
                this.positionX = 12 + this.labelNameWidth;
                this.positionY -= this.cellHeight;
                this.back.height += this.cellHeight;
                this.MultiLine = true;
            }
            face.transform.localPosition = new Vector3((float)this.positionX, (float)this.positionY, 0f);
            this.positionX += widget.width;
            this.prefabCur.Add(face);
        }
        else
        {
            this.CreateTextLabel(value);
        }
    }
}
