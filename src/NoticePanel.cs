/*
 * Game notice dialog with a column of title tabs on one side and the notices for the selected
 * title on the other. On Show, InitNoticeInfo reads every row of the Notice table and keeps one
 * tab per distinct title among the notices that are in their date window. The first title's
 * notices are then shown. Clicking another tab hands the label objects back to m_ItemRoot and
 * rebuilds the text for that title. Title and label objects are created once and reused across
 * shows by moving them between their display parent and m_ItemRoot.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using RENNOTIA;
using Configs;
using CSProtocol;
using Random = UnityEngine.Random;
using Extension;

/// <summary>
/// 游戏公告界面
/// </summary>
public class NoticePanel : PanelBase
{
    /// <summary>
    /// One tab entry: the title text and the type that selects its flag sprite.
    /// </summary>
    private class TitleData
    {
        public string title;
        public sbyte type;
    }

    private const string m_TitlePath = "UI/Prefabs/Notice/NoticeTitleItem";
    private const string m_LabelPath = "UI/Prefabs/Notice/NoticeLabelItem";

    // 内容界面
    public UIPanel m_TextPanel;
    // 标题界面
    public Transform m_TitleParent;
    // 标签界面
    public UITable m_LabelTable;

    /// <summary>
    /// Holding parent for reused title and label objects that are currently not shown.
    /// </summary>
    public Transform m_ItemRoot;

    private List<TitleData> m_ListTitle = new List<TitleData>();
    private List<Configs.Notice> m_ListNotice = new List<Configs.Notice>();

    private List<GameObject> m_ListTitleObjs = new List<GameObject>();
    private List<GameObject> m_ListLableObjs = new List<GameObject>();

    private String m_CurrentTitle;

    /// <summary>
    /// Rebuilds the tabs from the table on every show and selects the first title's notices if any
    /// tab exists.
    /// </summary>
    public override void Show(bool active)
    {
        base.Show(active);

        SetRendereActive(true);

        InitNoticeInfo();

        if (m_ListTitle.Count > 0)
        {
            InitNoticeText(m_ListTitle[0].title);
        }
    }

    /// <summary>
    /// Parks all title and label objects under m_ItemRoot and clears the parsed lists. Without the
    /// clears, the next Show would append duplicate titles and notices.
    /// </summary>
    public override void Hide(bool disable)
    {
        base.Hide(false);
        SetRendereActive(false);

        for (int i = 0; i < m_ListTitleObjs.Count; ++i)
        {
            m_ListTitleObjs[i].transform.SetItemEx(m_ItemRoot);
        }

        for (int i = 0; i < m_ListLableObjs.Count; ++i)
        {
            m_ListLableObjs[i].transform.SetItemEx(m_ItemRoot);
        }

        m_ListTitle.Clear();
        m_ListNotice.Clear();
    }

    // 解析公告信息
    private void InitNoticeInfo()
    {
        CsvTable noticeTable = CsvMgr.Instance.getTable("Notice");
        DateTime nowTime = System.DateTime.Now;
        // Every record is added to m_ListNotice, including those outside the date window.
        // InitNoticeText applies the date check again when it shows them.
        foreach (int noticeID in noticeTable.mIntMap.Keys)
        {
            Configs.Notice record = Configs.CsvLoader.GetRecordNotice(noticeID);
            m_ListNotice.Add(record);

            DateTime createTime = new DateTime(record.startYear, record.startMonth, record.startDay);

            TimeSpan diffTime = nowTime - createTime;
            // A notice is live from its start date through limitedDay whole days after it. With
            // limitedDay 3, an age of 3 days still shows it, while an age of 4 days hides it.
            if (diffTime.Days < 0 || diffTime.Days > record.limitedDay)
            {
                continue;
            }

            // Keeps titles unique, in the order first met.
            if (!ContainsTitle(record.belongTitle))
            {
                TitleData titleData = new TitleData();
                titleData.title = record.belongTitle;
                titleData.type = record.belongType;
                m_ListTitle.Add(titleData);
            }
        }

        // Sorts notices by noticeID, so labels appear in id order rather than table order.
        m_ListNotice.Sort((x, y) => {
            if (x.noticeID < y.noticeID)
            {
                return -1;
            }
            else if (x.noticeID == y.noticeID)
            {
                return 0;
            }
            else
            {
                return 1;
            }
        });

        for (int i = 0; i < m_ListTitle.Count; ++i)
        {
            GameObject titleObj = null;

            // Reuses an existing title object for this index when one exists, otherwise
            // instantiates a new one and keeps it for later shows.
            if (i < m_ListTitleObjs.Count)
            {
                titleObj = m_ListTitleObjs[i];
                titleObj.transform.SetItemEx(m_TitleParent);
            }
            else
            {
                titleObj = NGUITools.AddChild(m_TitleParent.gameObject, (RENNOTIA.CoreEntry.gResLoader.Load(m_TitlePath) as GameObject));
                m_ListTitleObjs.Add(titleObj);
            }

            // The object is named after the title, and OnClickTitle reads that name to know which
            // title was clicked.
            titleObj.name = m_ListTitle[i].title;

            UIEventListener.Get(titleObj).onClick = new UIEventListener.VoidDelegate(OnClickTitle);
            NoticeTitleItem titleData = titleObj.GetComponent<NoticeTitleItem>();

            titleData.m_Title.text = m_ListTitle[i].title;
            titleData.m_TopTitle.text = m_ListTitle[i].title;

            // Type 1 and type 0 each get their own flag sprite, and any other type gets no sprite.
            if (m_ListTitle[i].type == 1)
            {
                titleData.m_FlagIcon.spriteName = "Gg_Panel_01";
            }
            else if (m_ListTitle[i].type == 0)
            {
                titleData.m_FlagIcon.spriteName = "Gg_Panel_02";
            }
            else
            {
                titleData.m_FlagIcon.spriteName = string.Empty;
            }

            UIToggle toggle = titleObj.GetComponent<UIToggle>();
            // Only the first tab starts selected, matching the text Show displays.
            toggle.startsActive = (i == 0 ? true : false);
            toggle.value = (i == 0 ? true : false);

            // Tabs are stacked 68 units apart, for example the third tab at y = -136.
            titleObj.transform.localPosition = new Vector3(0, -i * 68, 0);
        }
    }

    private bool ContainsTitle(string title)
    {
        for (int i = 0; i < m_ListTitle.Count; ++i)
        {
            if (m_ListTitle[i].title.Equals(title))
            {
                return true;
            }
        }

        return false;
    }

    // 内容界面显示
    private void InitNoticeText(string title)
    {
        // Stores the shown title, so that OnClickTitle can ignore clicks on it.
        m_CurrentTitle = title;

        DateTime nowTime = System.DateTime.Now;

        int reduceIndex = 0;
        // reduceIndex counts the notices skipped so far, so i - reduceIndex is the next free label
        // slot.
        for (int i = 0; i < m_ListNotice.Count; ++i)
        {
            if (!title.Equals(m_ListNotice[i].belongTitle))
            {
                ++reduceIndex;
                continue;
            }

            DateTime createTime = new DateTime(m_ListNotice[i].startYear, m_ListNotice[i].startMonth, m_ListNotice[i].startDay);

            TimeSpan diffTime = nowTime - createTime;
            if (diffTime.Days < 0 || diffTime.Days > m_ListNotice[i].limitedDay)
            {
                ++reduceIndex;
                continue;
            }

            GameObject labelObj = null;

            // Slot example: notices A, B, A with title A go to slots 0 and 1, because B raises
            // reduceIndex to 1. Existing label objects are reused and only missing ones are
            // created.
            if (i - reduceIndex < m_ListLableObjs.Count)
            {
                labelObj = m_ListLableObjs[i - reduceIndex];
                m_ListLableObjs[i - reduceIndex].transform.SetItemEx(m_LabelTable.transform);
            }
            else
            {
                labelObj = NGUITools.AddChild(m_LabelTable.gameObject, (RENNOTIA.CoreEntry.gResLoader.Load(m_LabelPath) as GameObject));
                m_ListLableObjs.Add(labelObj);
            }

            NoticeLabelItem labelData = labelObj.GetComponent<NoticeLabelItem>();


            StringBuilder context = new StringBuilder();

            // Turns literal backslash-n sequences from the table text into real line breaks.
            String descStr = m_ListNotice[i].noticeDesc.Replace("\\n", "\n");
            context.Append(descStr);

            labelData.m_ContextLabel.fontSize = m_ListNotice[i].fontSize;
            labelData.m_ContextLabel.text = context.ToString();
        }

        // Resets the text panel's vertical position and clip offset, so each title starts scrolled
        // to the top.
        m_TextPanel.transform.localPosition = new Vector3(m_TextPanel.transform.localPosition.x, 0, 0);
        m_TextPanel.clipOffset = Vector2.zero;
        m_LabelTable.repositionNow = true;
    }

    private void OnClickTitle(GameObject obj)
    {
        // Clicking the title that is already shown does nothing.
        if (m_CurrentTitle.Equals(obj.name))
        {
            return;
        }

        // All label objects are moved out before the rebuild, so labels left over from a title
        // with more notices do not stay visible.
        for (int i = 0; i < m_ListLableObjs.Count; ++i)
        {
            m_ListLableObjs[i].transform.SetItemEx(m_ItemRoot);
        }

        InitNoticeText(obj.name);
    }

    public void OnClickExit()
    {
        MainPanelMgr.Instance.HideDialog("NoticePanel", true);
    }

}
