/*
 * Lays out a chat message as a row of pooled NGUI labels and emoticon sprites inside a background
 * widget. Setting text runs four steps. Reset returns every shown object to its pool and rewinds
 * the cursor. ParseSymbol splits the string into text runs and [em=N] tags in a static list.
 * ShowSymbol places each entry at the cursor and wraps to new rows of cellHeight at MaxLineWidth.
 * Resize right-aligns a single row when asked and sizes the background, context and main widgets.
 * Awake must run before text is set, since it creates the lists and finds the background.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

public class ChatItemEx : MonoBehaviour
{
    [HideInInspector]
    public string infoColor;
    [HideInInspector]
    public string nameColor;
    [HideInInspector]
    public string nameText;

    public UIWidget back;

    /// <summary>
    /// Reset sets this to 0; every wrapped row restarts at x = 12 + labelNameWidth.
    /// </summary>
    private int labelNameWidth;

    public int cellHeight = 24;

    public int MaxLineWidth = 250;
    public UIWidget.Pivot itemPivot = UIWidget.Pivot.Left;

    /// <summary>
    /// Labels and face sprites are pooled. The Cur lists hold what the current text shows, and the
    /// Caches lists hold deactivated objects waiting for reuse.
    /// </summary>
    private List<UILabel> labelCaches;
    private List<UILabel> labelCur;

    private List<GameObject> prefabCeches;
    private List<GameObject> prefabCur;

    /// <summary>
    /// Static, so all instances share one parse buffer and each Awake replaces it. The text setter
    /// clears it in Reset and fills it in ParseSymbol before ShowSymbol reads it.
    /// </summary>
    private static List<ChatItemEx.LabelType> list;
    /// <summary>
    /// Vertical cursor for the current row. Each wrap lowers it by cellHeight, so with cellHeight
    /// 24 the third row sits at -16 - 48 = -64.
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

    /// <summary>
    /// Sprite names accepted as emoticons. CreateFace matches a whole [em=N] tag against this list
    /// and uses the tag itself as the sprite name.
    /// </summary>
    public List<string> Prefabs;
    public GameObject LabelPrefab;
    public UIWidget m_WidgetContextBG = null;
    public UIWidget m_WidgetMain = null;

    /// <summary>
    /// Set once any wrap happens. Resize then uses the full MaxLineWidth for the background and
    /// skips right alignment.
    /// </summary>
    private bool MultiLine;

    /// <summary>
    /// Horizontal cursor where the next label or face starts. After a single-row layout it equals
    /// the row's width.
    /// </summary>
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
        set
        {
            // Order matters. Reset must empty the static list and pools before ParseSymbol refills
            // them, and Resize needs the final cursor and MultiLine left by ShowSymbol.
            this.m_text = value;
            this.Reset();
            ParseSymbol(value);
            ShowSymbol(list);
            Resize();
        }
    }

    /// <summary>
    /// Taking index 0 until each Cur list is empty moves every object to its cache exactly once.
    /// The background height returns to one row so that later wraps can add to it.
    /// </summary>
    private void Reset()
    {
        this.positionX = 0;
        this.positionY = -16; // 默认值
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
    /// For a right pivot on one row, everything shifts by the free space: MaxLineWidth 250 and a
    /// row ending at 180 give dx 70, so the row ends at 250. The context widget is the background
    /// plus 28 by 25, and the main height is that plus 34. A 120 by 24 background therefore gives
    /// 148 by 49 and a main height of 83.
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
                    Vector3 localPosition = label.transform.localPosition;
                    localPosition.x += dx;
                    label.transform.localPosition = localPosition;
                }
                foreach (GameObject prefab in this.prefabCur)
                {
                    Vector3 localPosition = prefab.transform.localPosition;
                    localPosition.x += dx;
                    prefab.transform.localPosition = localPosition;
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

        m_WidgetContextBG.SetDimensions(back.width + 28, back.height + 25);
        this.m_WidgetMain.SetDimensions(this.m_WidgetMain.width, this.m_WidgetContextBG.height + 34);
    }

    ///解析聊天主体文件
    private  static void ParseSymbol(string value)
    {
        // Null or empty input leaves the list empty. No labels are then created, and Resize sets
        // the background width to 0.
        if (string.IsNullOrEmpty(value))
        {
            return;
        }
        int startIndex = 0;
        int endIndex = 0;
        string item;
        string rest = value;

        // Matches tags with one or two digits, such as [em=7] or [em=12]; [em=123] does not match
        // and stays plain text.
        string exp = @"\[em\=\d{1,2}\]";
        // 匹配读取所有表情
        MatchCollection groups = Regex.Matches(value, exp);

        if (groups.Count > 0)
        {
            foreach (Match match in groups)
            {
                string val = match.Value;
                // Searches rest rather than value, so each match is cut from what remains. For
                // "hi[em=3]yo" this adds Text "hi" and Face "[em=3]", and the trailing Text "yo"
                // is added after the loop.
                startIndex = rest.IndexOf(val);
                endIndex = startIndex + val.Length;
                if (startIndex > -1)
                {
                    item = rest.Substring(0, startIndex);
                    if (!string.IsNullOrEmpty(item))
                    {
                        list.Add(new ChatItemEx.LabelType(item, ChatItemEx.InfoType.Text));
                    }
                    if (!string.IsNullOrEmpty(val))
                    {
                        list.Add(new ChatItemEx.LabelType(val, ChatItemEx.InfoType.Face));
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
    /// Entries are handled in parse order, and each one advances the shared cursor used by the
    /// next.
    /// </summary>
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
    /// Reuses a cached label or instantiates LabelPrefab under this transform at unit scale. It
    /// wraps the text to the space left on the row, places only the first line, and hands the rest
    /// to a new row by recursion.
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
        // NGUIText keeps its wrap settings in static state, so the label's size and font must be
        // set before WrapText measures anything.
        NGUIText.finalSize = label.fontSize;
        NGUIText.dynamicFont = label.trueTypeFont;
        // When the row has no space left, a new row starts at x = 12 + labelNameWidth, one
        // cellHeight lower, and the background grows by one row.
        if (this.MaxLineWidth - this.positionX <= 0)
        {
            this.positionX = 12 + this.labelNameWidth;
            this.positionY -= this.cellHeight;
            this.back.height += this.cellHeight;
            this.MultiLine = true;
        }
        // The wrap width is what remains on the row. With MaxLineWidth 250 and positionX 200 only
        // 50 pixels fit, and the overflow moves to the next row.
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
        // Removing the first line leaves the remainder starting with a line break. Stripping all
        // breaks lets the recursive call rewrap it to the new row's width: 250 - 12 = 238 pixels
        // with labelNameWidth 0.
        wrapped = wrapped.Remove(0, firstLine.Length);
        if (wrapped.Length > 0)
        {
            this.positionX = 12 + this.labelNameWidth;
            this.positionY -= this.cellHeight;
            this.back.height += this.cellHeight;
            wrapped = wrapped.Replace("\n", string.Empty);
            this.CreateTextLabel(wrapped);
            this.MultiLine = true;
        }
    }

    /// <summary>
    /// A tag not found in Prefabs is shown as literal text through CreateTextLabel. A known tag
    /// reuses or instantiates a face sprite with the prefab's scale. The face wraps when it would
    /// pass MaxLineWidth: at positionX 230, a 24-pixel face moves to the next row.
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
            // The TopLeft pivot makes the cursor mark the sprite's top-left corner.
            widget.pivot = UIWidget.Pivot.TopLeft;
            if (this.MaxLineWidth < this.positionX + widget.width)
            {
                this.positionX = 12 + this.labelNameWidth;
                this.positionY -= this.cellHeight;
               this. back.height += this.cellHeight;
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
