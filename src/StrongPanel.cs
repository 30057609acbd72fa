/*
 * Panel listing improvement entries from the Stronger table, grouped by system name, with a title
 * column and an entry list for the selected title. Show clears the data, parks pooled title and
 * entry objects under cache roots, and after the open tween builds titles and then entries in
 * coroutines that yield one object per frame. Only entries whose systemLevel the role's level has
 * reached are counted or shown, and titles with no such entry are skipped. Clicking a title
 * rebuilds the entry list, and clicking the background closes the panel after a tween.
 */
using Configs;
using Extension;
using RENNOTIA;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StrongPanel : PanelBase
{
    const string m_TitlePath = "UI/Prefabs/Strong/StrongTitleItem";
    const string m_ModulePath = "UI/Prefabs/Strong/StrongModuleItem";

    public GameObject m_SmallBG;
    public GameObject m_BigBG;
    public UIPanel m_TitelPanel;
    public UIPanel m_ItemPanel;
    public Transform m_TitleRoot;
    public Transform m_ItemRoot;
    public Transform m_TitleCachRoot;
    public Transform m_ItemCacheRoot;

    string m_CurrentTitle;
    /// <summary>
    /// Pools reused by slot index; parked objects beyond the slots in use stay under the cache
    /// roots.
    /// </summary>
    List<GameObject> m_CacheTitleList = new List<GameObject>();
    List<GameObject> m_CacheModuleList = new List<GameObject>();

    List<string> m_TitleList = new List<string>();
    List<Stronger> m_StrongList = new List<Stronger>();

    public override void Init()
    {
        base.Init();
    }
    public override void Show(bool active)
    {
        base.Show(active);
        SetRendereActive(true);
        m_TitleList.Clear();
        m_StrongList.Clear();
        ClearTitleObjs();
        ClearModuleObjs();
        TweenShowDialogAnim(m_SmallBG,InitData);
        RENNOTIA.CoreEntry.gAudioMgr.PlayUISound(200067, gameObject);
    }
    public override void Hide(bool disable)
    {
        base.Hide(false);
        SetRendereActive(false);
    }

    void Awake()
    {
        // Done in Awake so the object exists when Start hooks its click.
        m_BigBG = this.FindComponentDeepSearch<Transform>("大黑背景").gameObject;
    }

    void Start()
    {
        UIEventListener.Get(m_BigBG).onClick = OnBtnReturn;
    }
    void InitData()
    {
        // Stops any earlier fill so it does not keep running alongside the new one.
        StopAllCoroutines();
        StartCoroutine(AsyncInitData());
    }
    IEnumerator AsyncInitData()
    {
        yield return StartCoroutine(InitStrongInfo());
        // Throws if the table yields no system names, since index 0 is read unguarded. The first
        // system name with an entry at the role's level is loaded, matching the selected toggle.
        string firstTitle = m_TitleList.Find(t => GetCountByTitle(t) > 0);
        yield return StartCoroutine(InitModuleInfo(firstTitle ?? m_TitleList[0]));
    }
    void ClearTitleObjs()
    {
        for (int i = 0; i < m_CacheTitleList.Count; i++)
        {
            m_CacheTitleList[i].transform.SetItemEx(m_TitleCachRoot);
        }
    }
    void ClearModuleObjs()
    {
        for (int i = 0; i < m_CacheModuleList.Count; i++)
        {
            m_CacheModuleList[i].transform.SetItemEx(m_ItemCacheRoot);
        }
    }
    IEnumerator InitStrongInfo()
    {
        CsvTable table = CsvMgr.Instance.getTable("Stronger");
        foreach (int i in table.mIntMap.Keys)
        {
            Stronger data = CsvLoader.GetRecordStronger(i);
            m_StrongList.Add(data);
            // Title order is the order in which each system name is first met while walking the
            // table keys.
            if (!m_TitleList.Contains(data.systemName))
            {
                m_TitleList.Add(data.systemName);
            }
        }
        // Entries are sorted by ascending strongerID, which sets the display order inside each
        // title.
        m_StrongList.Sort((x, y) =>
        {
            if (x.strongerID < y.strongerID)
                return -1;
            else if (x.strongerID == y.strongerID)
                return 0;
            else
                return 1;
        });

        m_TitelPanel.ResetPanel(UIScrollView.Movement.Vertical);
        // ignoreCnt counts skipped titles so visible ones get consecutive slots: with titles A (no
        // entries), B and C, B takes slot 0 at y 0 and C takes slot 1 at y -70.
        int ignoreCnt = 0;
        int index;
        for (int i = 0; i < m_TitleList.Count; i++)
        {
            index = GetCountByTitle(m_TitleList[i]);
            if (index == 0)
            {
                ignoreCnt++;
                continue;
            }
            GameObject obj = null;
            if (i - ignoreCnt < m_CacheTitleList.Count)
            {
                obj = m_CacheTitleList[i - ignoreCnt];
                obj.transform.SetItemEx(m_TitleRoot);
            }
            else
            {
                obj = NGUITools.AddChild(m_TitleRoot.gameObject, RENNOTIA.CoreEntry.gResLoader.Load(m_TitlePath) as GameObject);
                m_CacheTitleList.Add(obj);
            }
            // The title string is also the object name, which OnItemClick uses to pick the entries
            // to load.
            obj.name = m_TitleList[i];
            UIEventListener.Get(obj).onClick = OnItemClick;
            StrongTitleItem item = obj.GetComponent<StrongTitleItem>();
            item.m_TitleName.text = m_TitleList[i];
            item.m_TitleNameTop.text = m_TitleList[i];
            UIToggle toggle = obj.GetComponent<UIToggle>();
            // Only the first visible slot starts selected.
            toggle.startsActive = (i - ignoreCnt) == 0 ? true : false;
            toggle.value = (i - ignoreCnt) == 0 ? true : false;
            obj.transform.localPosition = new Vector3(0, -(i - ignoreCnt) * (100 - 30), 0);
            yield return null;
        }
    }
    IEnumerator InitModuleInfo(string title)
    {
        m_ItemPanel.ResetPanel(UIScrollView.Movement.Vertical);
        m_CurrentTitle = title;
        int ignoreCnt = 0;
        for (int i = 0; i < m_StrongList.Count; i++)
        {
            if (!m_StrongList[i].systemName.Equals(m_CurrentTitle))
            {
                ignoreCnt++;
                continue;
            }
            // Same filter as GetCountByTitle, so the title list and the entry list agree.
            if (RENNOTIA.MainRole.Instance.level < m_StrongList[i].systemLevel)
            {
                ignoreCnt++;
                continue;
            }
            GameObject obj = null;
            if (i - ignoreCnt < m_CacheModuleList.Count)
            {
                obj = m_CacheModuleList[i - ignoreCnt];
                obj.transform.SetItemEx(m_ItemRoot);
            }
            else
            {
                obj = NGUITools.AddChild(m_ItemRoot.gameObject, RENNOTIA.CoreEntry.gResLoader.Load(m_ModulePath) as GameObject);
                m_CacheModuleList.Add(obj);
            }
            StrongModuleItem item = obj.GetComponent<StrongModuleItem>();
            item.Init(m_StrongList[i]);
            UIToggle toggle = obj.GetComponent<UIToggle>();
            toggle.startsActive = false;
            toggle.value = false;
            // Slot spacing is 125: if entries 0 and 2 are filtered out, entry 1 lands at y 0,
            // entry 3 at -125 and entry 4 at -250.
            obj.transform.localPosition = new Vector3(0, -(i - ignoreCnt) * 125, 0);
            yield return null;
        }
    }
    int GetCountByTitle(string title)
    {
        int index = 0;
        for (int i = 0; i < m_StrongList.Count; i++)
        {
            if (!m_StrongList[i].systemName.Equals(title))
            {
                continue;
            }
            if (RENNOTIA.MainRole.Instance.level < m_StrongList[i].systemLevel)
            {
                continue;
            }
            index++;
        }
        return index;
    }
    void OnItemClick(GameObject obj)
    {
        RENNOTIA.LogMgr.UnityLog(obj.name);
        // m_CurrentTitle is set when a fill starts, so clicking the shown title again is ignored.
        if (obj.name.Equals(m_CurrentTitle))
        {
            return;
        }
        // Parking entries and stopping coroutines before the new fill keeps stale entries and an
        // unfinished earlier fill from mixing with the new title; this also stops a title build
        // still in progress.
        ClearModuleObjs();
        StopAllCoroutines();
        StartCoroutine(InitModuleInfo(obj.name));
    }
    public void OnBtnReturn(GameObject obj)
    {
        TweenHideDialogAnim(m_SmallBG,OnHideFinish);
    }

    void OnHideFinish()
    {
        MainPanelMgr.Instance.HideDialog("StrongPanel");
    }
}
