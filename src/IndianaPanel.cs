/*
 * Drives a compose screen for Duobao records. It indexes each record by baowuID and by each of its
 * part item ids, then lists the entries the player can work on: those flagged defaultShow, plus
 * any whose parts are in the bag. For the selected entry it lays out up to five part slots. Show
 * rebuilds everything through OnHeChengItem, UpdateBagItem and OnScrollViewClick, requests server
 * data and subscribes to the compose and data events, which Hide removes. The compose button sends
 * a request for the selected entry, and the reply opens a result popup and runs a coroutine that
 * spirals the slots into the center while bAnimationStart blocks any relayout. A server-supplied
 * remaining time is counted down in Update and shown as h:mm:ss.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using Configs;
using RENNOTIA;

/// <summary>
/// Init builds the config indexes, and Awake resolves the child objects that every later method
/// reads.
/// </summary>
public class IndianaPanel : PanelBase
{
    /// <summary>
    /// Maps each record's baowuID to its Duobao record; it is filled once in Init and read by every
    /// slot lookup through part[0..4].
    /// </summary>
    protected Dictionary<int, Duobao> duobaohash = null;
    /// <summary>
    /// Reverse index from each part item id to the baowuID that lists it; when two records share a
    /// part id, the record read later wins.
    /// </summary>
    protected Dictionary<int, int> itemhash = null;
    /// <summary>
    /// Entries currently in the scroll grid, at most one per ItemID; grid item indexes and curIndex
    /// are positions in this list.
    /// </summary>
    protected List<ItemDataInfo> duobaolist = new List<ItemDataInfo>();
    /// <summary>
    /// Records with defaultShow set to 1; they are built in Init and placed at the front of
    /// duobaolist on every rebuild.
    /// </summary>
    protected List<ItemDataInfo> Showlist = new List<ItemDataInfo>();
    /// <summary>
    /// Position in duobaolist of the selected entry; it is reset to 0 whenever the list is rebuilt.
    /// </summary>
    protected int curIndex = 0;

    protected UILabel MainZhanLabel = null;
    protected UILabel MainZhanTime = null;

    public UIGrid m_ShopGrid = null;
    public GameObject[] m_IndianaBagItem = null;
    protected GameObject[] uf_hecheng1 = null;
    protected GameObject[] BagItemdjd = null;
    protected GameObject uf_hecheng2 = null;
    protected GameObject hechengItem = null;
    protected UIButton[] HeCheng_Btn = null;

    /// <summary>
    /// Slot count used for the current layout; it keeps its last value when duobaolist is empty and
    /// is raised to at least 2 before use.
    /// </summary>
    public int m_Quality = 1;
    /// <summary>
    /// True while startAnimationHeCheng runs; OnHeChengItem returns early while it is set, so slots
    /// are not moved mid-animation.
    /// </summary>
    protected bool bAnimationStart = false;

    /// <summary>
    /// Remaining seconds received in OnDuoBaoData; Update counts this down and shows the label only
    /// while it is non-zero.
    /// </summary>
    protected float notwarlefttime = 0;
    /// <summary>
    /// Per-second accumulator: Update subtracts frame time from it, and when it reaches zero it
    /// resets to 1 and takes one second off notwarlefttime.
    /// </summary>
    protected float ratetime = 1.0f;
    private CommonTopBar m_CommonTopBar = null;

    void DelayShowTopBar()
    {
        // Called through Invoke 0.1 seconds after Show; OnReturnPrePanel uses the bar stored here.
        m_CommonTopBar = MainPanelMgr.Instance.ShowDialog("CommonTopBar", true) as CommonTopBar;
    }

    public override void OnReturnPrePanel(bool hasEffect)
    {
        m_CommonTopBar.playLeaveAnimation();
        // The panel switch waits PanelMainUI.ANIM_TIME so the bar's leave animation plays before
        // HuoDong is shown.
        Invoke("DelayReturn", PanelMainUI.ANIM_TIME);
    }

    void DelayReturn()
    {
        PanelMgr.ShowPanel("HuoDong", true, null);
    }

    public void AddToDuoBaoList(ItemDataInfo item)
    {
        // The linear scan keeps ItemIDs unique, so an entry reached both from Showlist and from
        // several bag parts appears once.
        for (int i = 0; i < duobaolist.Count; i++)
        {
            if (duobaolist[i].ItemID == item.ItemID)
            {
                return;
            }
        }
        duobaolist.Add(item);
    }

    public override void Init()
    {
        base.Init();

        duobaohash = new Dictionary<int, Duobao>();
        itemhash = new Dictionary<int, int>();
        // Fetches records with the id counter until the loader returns null, storing each under
        // its baowuID and under its five part ids.
        int id = 1;
        Duobao rec = CsvLoader.GetRecordDuobao(id);
        while (rec != null)
        {
            duobaohash[rec.baowuID] = rec;

            // All five part slots are indexed, including zero entries that a record leaves unused.
            itemhash[rec.part[0]] = rec.baowuID;
            itemhash[rec.part[1]] = rec.baowuID;
            itemhash[rec.part[2]] = rec.baowuID;
            itemhash[rec.part[3]] = rec.baowuID;
            itemhash[rec.part[4]] = rec.baowuID;

            // Flagged entries appear in the list even when the bag holds none of their parts.
            if (rec.defaultShow == 1)
            {
                ItemDataInfo item = new ItemDataInfo();
                ItemDesc itemdesc = CsvLoader.GetRecordItemDesc(rec.baowuID);
                item.ItemConfig = itemdesc;
                Showlist.Add(item);
            }
            rec = CsvLoader.GetRecordDuobao(id++);
        }
    }

    public override void Show(bool enable)
    {
        base.Show(enable);
        if (enable)
        {
            // The top bar appears a moment later through DelayShowTopBar; OnHeChengItem(0) resets
            // slot scale and layout, then rebuilds the list and selects its first entry.
            Invoke("DelayShowTopBar", 0.1f);
            OnHeChengItem(0);
            // The reply is handled by OnDuoBaoData through the listener registered just below.
            NetLogicGame.Instance.sendReqDuoBaoData();
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_DUOBAO_COMPOSEITEM, new EventMgr.EventFunction(OnComposeItem));
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_DUOBAO_DATA, new EventMgr.EventFunction(OnDuoBaoData));
        }
    }

    public override void Hide(bool disable)
    {
        base.Hide(disable);
        if (disable)
        {
            // Pairs with the AddListener calls in Show for the same two events and handlers.
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_DUOBAO_COMPOSEITEM, new EventMgr.EventFunction(OnComposeItem));
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_DUOBAO_DATA, new EventMgr.EventFunction(OnDuoBaoData));
        }
    }

    // Use this for initialization
    void Awake()
    {
        // These lookups expect the panel prefab to have these named children; the time label
        // starts empty and hidden until Update has a countdown to show.
        MainZhanLabel = this.transform.FindChild("MainZhanLabel").GetComponent<UILabel>();
        MainZhanTime = this.transform.FindChild("MainZhanTime").GetComponent<UILabel>();
        MainZhanTime.text = string.Empty;
        MainZhanLabel.gameObject.SetActive(false);

        // m_IndianaBagItem must be assigned before Awake; the effect array and the djd array built
        // here share its length and indexing.
        uf_hecheng1 = new GameObject[m_IndianaBagItem.Length];
        for (int i = 0; i < m_IndianaBagItem.Length; i++)
        {
            uf_hecheng1[i] = m_IndianaBagItem[i].transform.FindChild("uf_hecheng1").gameObject;
        }
        BagItemdjd = new GameObject[m_IndianaBagItem.Length];
        for (int i = 0; i < BagItemdjd.Length; i++)
        {
            BagItemdjd[i] = m_IndianaBagItem[i].transform.FindChild("djd").gameObject;
        }

        uf_hecheng2 = this.transform.FindChild("hechengObj").FindChild("uf_hecheng2").gameObject;
        hechengItem = this.transform.FindChild("hechengObj").FindChild("hechengItem").gameObject;
        // Clicking the composed item calls OnHeChengItem, which restores the slots after the
        // animation has hidden and shrunk them.
        hechengItem.GetComponent<BagItem>().registerItemOnClick(OnHeChengItem);

        GameObject parentobj = this.transform.FindChild("HeCheng_Btn").gameObject;
        // Collects every UIButton under the HeCheng_Btn node; OnScrollViewClick enables or
        // disables them together.
        HeCheng_Btn = parentobj.GetComponentsInChildren<UIButton>();
    }

    /// <summary>
    /// Ignores index. Unless the compose animation is running, it hides the composed item and its
    /// effect, returns every slot to unit scale at its five-slot position, and rebuilds the list
    /// through UpdateBagItem, which then applies the layout for the selected entry.
    /// </summary>
    void OnHeChengItem(UInt64 index)
    {
        if (bAnimationStart)
        {
            return;
        }
        hechengItem.SetActive(false);
        uf_hecheng2.SetActive(false);
        // Quality 5 selects the table row where all five positions are non-zero, so every slot is
        // shown here before OnScrollViewClick hides the unused ones.
        int quality = 5;
        for (int ii = 0; ii < m_IndianaBagItem.Length; ii++)
        {
            m_IndianaBagItem[ii].transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            Vector3 pos = GetBagItemPos(quality, ii);
            // A zero position marks an unused slot, except that slot 0 is always shown.
            if (pos != Vector3.zero || ii == 0)
            {
                m_IndianaBagItem[ii].transform.localPosition = pos;
                m_IndianaBagItem[ii].SetActive(true);
            }
            else
            {
                m_IndianaBagItem[ii].SetActive(false);
            }
        }
        UpdateBagItem();
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        //改变时间属性
        //时间计算
        {
            // Runs only while a countdown is pending; ratetime turns frame time into whole-second
            // ticks, so the text changes once per second.
            if (notwarlefttime != 0)
            {
                ratetime -= Time.deltaTime;
                if (ratetime < float.Epsilon)
                {
                    ratetime = 1.0f;
                    notwarlefttime--;
                    // Clamps at zero so the final tick shows 00:00:00; the next frame then finds
                    // zero and hides the label.
                    if (notwarlefttime < float.Epsilon)
                    {
                        notwarlefttime = 0;
                    }
                    int seclefttimenum = (int)notwarlefttime;
                    MainZhanTime.text = string.Empty;
                    string hourstr = string.Empty;
                    // Hours are not zero-padded, and under one hour the text starts with 00:.
                    // Example: 3725 seconds gives 1:, leaving 125 seconds; 2 minutes give 02: and
                    // 5 seconds give 05, so the label reads 1:02:05.
                    if (seclefttimenum >= 3600)
                    {
                        int hournum = seclefttimenum / 3600;
                        hourstr = hournum.ToString();
                        MainZhanTime.text = hourstr + ":";
                    }
                    else
                    {
                        MainZhanTime.text = "00:";
                    }
                    seclefttimenum = seclefttimenum % 3600;
                    string minutestr = string.Empty;
                    if (seclefttimenum >= 60)
                    {
                        if (seclefttimenum / 60 < 10)
                        {
                            minutestr = "0" + (seclefttimenum / 60).ToString();
                        }
                        else
                        {
                            minutestr = (seclefttimenum / 60).ToString();
                        }
                        MainZhanTime.text += minutestr + ":";
                    }
                    else
                    {
                        // The text already holds an hour part at this point, so this branch
                        // appends 00:. Example: 45 seconds shows as 00:00:45.
                        if (MainZhanTime.text != string.Empty)
                        {
                            MainZhanTime.text += "00:";
                        }
                    }
                    string seconstr = string.Empty;
                    if (seclefttimenum % 60 < 10)
                    {
                        seconstr = "0" + (seclefttimenum % 60).ToString();
                    }
                    else
                    {
                        seconstr = (seclefttimenum % 60).ToString();
                    }
                    MainZhanTime.text += seconstr;

                    if (MainZhanLabel.gameObject.activeInHierarchy == false)
                    {
                        MainZhanLabel.gameObject.SetActive(true);
                    }
                }
            }
            else
            {
                // Once the countdown is zero the label is hidden, and MainZhanTime keeps its last
                // text.
                if (MainZhanLabel.gameObject.activeInHierarchy)
                {
                    MainZhanLabel.gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Compose button handler: every visible slot must show a positive count, parsed from the label
    /// that OnScrollViewClick wrote. An empty label also blocks the request.
    /// </summary>
    public void OnHeChengBtn()
    {
        if (duobaolist.Count <= 0)
        {
            return;
        }
        for (int RowNumber = 0; RowNumber < m_IndianaBagItem.Length; ++RowNumber)
        {
            if (m_IndianaBagItem[RowNumber].gameObject.activeInHierarchy)
            {
                UILabel itemCountLable = m_IndianaBagItem[RowNumber].transform.FindChild("Label").GetComponent<UILabel>();
                if (itemCountLable.text == string.Empty)
                {
                    return;
                }
                int count = System.Convert.ToInt32(itemCountLable.text);
                if (count <= 0)
                {
                    return;
                }
            }
        }
        // Blanking the visible counts makes the check above fail on a second press until the list
        // is rebuilt.
        for (int ii = 0; ii < m_IndianaBagItem.Length; ii++)
        {
            if (m_IndianaBagItem[ii].gameObject.activeInHierarchy)
            {
                UILabel count = m_IndianaBagItem[ii].transform.FindChild("Label").GetComponent<UILabel>();
                count.text = string.Empty;
            }
        }
        // Requests composing the selected entry; the answer returns through
        // GE_MSG_DUOBAO_COMPOSEITEM to OnComposeItem.
        NetLogicGame.Instance.sendReqDuoBaoComposeItem(duobaolist[curIndex].ItemID);
    }

    public void OnComposeItem(GameEvent ge, EventParameter paramter)
    {
        MsgData_sDuoBaoComposeItem msg = paramter.msgParameter as MsgData_sDuoBaoComposeItem;
        // A result of 1 fills and opens GetItemPanel with the produced item's name, icon and
        // quality frame, with the frame clamped to sprite 6; OnCloseItem hides the panel again.
        if (msg.result == 1)
        {
            ItemDesc rec = CsvLoader.GetRecordItemDesc(msg.baowuitemid);
            Transform t = this.transform.FindChild("GetItemPanel");
            Transform dlg = t.FindChild("GetItemDlg");
            Transform item = dlg.FindChild("Item");
            UILabel tmplabel = item.FindChild("Label").GetComponent<UILabel>();
            tmplabel.text = rec.itemName;
            BagItem tmpItemIcon = item.GetComponent<BagItem>();
            ItemCommonFunc.SetIconBySplitName(ref tmpItemIcon.icon, rec.itemIcon);
            tmpItemIcon.Quarity.spriteName = Mathf.Min(rec.itemQuality, 6).ToString();
            t.gameObject.SetActive(true);
        }

        // The merge animation starts whatever the result value is.
        StartCoroutine(startAnimationHeCheng());
    }

    public void OnDuoBaoData(GameEvent ge, EventParameter paramter)
    {
        MsgData_sDuoBaoData msg = paramter.msgParameter as MsgData_sDuoBaoData;
        // Stores the seconds that Update counts down; a zero value hides the time label.
        notwarlefttime = msg.notwarlefttime;
    }

    public void OnCloseItem()
    {
        // Closes the popup that a compose reply with result 1 opened.
        Transform t = this.transform.FindChild("GetItemPanel");
        t.gameObject.SetActive(false);
    }

    public void OnMianZhanBtn()
    {
        Transform t = this.transform.FindChild("MianZhanPanel");
        t.gameObject.SetActive(true);
    }

    /// <summary>
    /// Slot click handler: index 0 to 4 picks part[index] of the selected record, and any other
    /// index leaves the id at 0. If the bag holds that part, sourceWindow shows it; otherwise
    /// IndianaFight is opened with that itemid assigned.
    /// </summary>
    public void OnBagItemClick(UInt64 index)
    {
        // Guards against an empty list, or one shorter than curIndex, before the lookup.
        if (duobaolist.Count <= curIndex)
        {
            return;
        }
        int itemid = 0;
        int duobaoid = duobaolist[curIndex].ItemID;
        if (index == 0)
        {
            itemid = duobaohash[duobaoid].part[0];
        }
        else if (index == 1)
        {
            itemid = duobaohash[duobaoid].part[1];
        }
        else if (index == 2)
        {
            itemid = duobaohash[duobaoid].part[2];
        }
        else if (index == 3)
        {
            itemid = duobaohash[duobaoid].part[3];
        }
        else if (index == 4)
        {
            itemid = duobaohash[duobaoid].part[4];
        }
        int iCount = BagMgr.Instance.GetItemCountByItemID(itemid);
        if (iCount > 0)
        {
            sourceWindow.ShowSourceItem(itemid);
        }
        else
        {
            IndianaFight panel = PanelMgr.GetPanel("IndianaFight") as IndianaFight;
            panel.itemid = itemid;
            PanelMgr.ShowPanel("IndianaFight", true, null);
        }
    }

    /// <summary>
    /// Selects entry index: highlights it in the grid, and fills each slot with its part's icon,
    /// bag count and quality frame. It then applies the layout for the entry's slot count, and
    /// enables the compose buttons only when every shown slot has a positive count.
    /// </summary>
    public void OnScrollViewClick(UInt64 index)
    {
        curIndex = (int)index;
        SetCurSelHigh(index);
        for (int ii = 0; ii < m_IndianaBagItem.Length; ii++)
        {
            BagItem item = m_IndianaBagItem[ii].GetComponent<BagItem>();
            // Each slot reports its own position as the click index, which OnBagItemClick maps to
            // part[index].
            item.index = (UInt64)ii;
            item.registerItemOnClick(OnBagItemClick);
            if (duobaolist.Count > 0)
            {
                int quality = GetQuality(duobaolist[curIndex].ItemID);
                Vector3 pos = GetBagItemPos(quality, ii);

                int itemid = duobaolist[curIndex].ItemID;
                if (ii == 0)
                {
                    itemid = duobaohash[itemid].part[0];
                }
                else if (ii == 1)
                {
                    itemid = duobaohash[itemid].part[1];
                }
                else if (ii == 2)
                {
                    itemid = duobaohash[itemid].part[2];
                }
                else if (ii == 3)
                {
                    itemid = duobaohash[itemid].part[3];
                }
                else if (ii == 4)
                {
                    itemid = duobaohash[itemid].part[4];
                }
                ItemDesc rec = CsvLoader.GetRecordItemDesc(itemid);
                // When the item lookup returns null, the slot keeps whatever icon, count and
                // markers it had before.
                if (rec != null)
                {
                    ItemCommonFunc.SetIconBySplitName(ref item.icon, rec.itemIcon);
                    int count = BagMgr.Instance.GetItemCountByItemID(itemid);
                    UILabel itemCountLable = m_IndianaBagItem[ii].transform.FindChild("Label").GetComponent<UILabel>();
                    itemCountLable.text = count.ToString();
                    item.Quarity.spriteName = Mathf.Min(rec.itemQuality, 6).ToString();
                    // An owned part hides the add marker and shows djd; a missing part does the
                    // reverse.
                    if (count > 0)
                    {
                        Transform t = m_IndianaBagItem[ii].transform.FindChild("add");
                        t.gameObject.SetActive(false);
                        BagItemdjd[ii].SetActive(true);
                    }
                    else
                    {
                        Transform t = m_IndianaBagItem[ii].transform.FindChild("add");
                        t.gameObject.SetActive(true);
                        BagItemdjd[ii].SetActive(false);
                    }
                }
            }
            else
            {
                // With no entries, each slot gets a fixed placeholder icon and keeps its old count
                // label.
                ItemCommonFunc.SetIconBySplitName(ref item.icon, "itemIcons|material_meat_814");
            }
        }

        if (duobaolist.Count > 0)
        {
            m_Quality = GetQuality(duobaolist[curIndex].ItemID);
        }
        // Example: a record whose last non-zero part is part[2] gives 3, so table row 1 shows
        // slots 0 to 2 and hides slots 3 and 4.
        m_Quality = Mathf.Max(m_Quality, 2);
        for (int ii = 0; ii < m_IndianaBagItem.Length; ii++)
        {
            Vector3 pos = GetBagItemPos(m_Quality, ii);
            if (pos != Vector3.zero || ii == 0)
            {
                m_IndianaBagItem[ii].transform.localPosition = pos;
                m_IndianaBagItem[ii].SetActive(true);
            }
            else
            {
                m_IndianaBagItem[ii].SetActive(false);
            }
        }
        // The buttons start disabled; the loop below returns at the first visible slot with no
        // parts, leaving them disabled.
        for (int ii = 0; ii < HeCheng_Btn.Length; ii++)
        {
            HeCheng_Btn[ii].SetState(UIButtonColor.State.Disabled, true);
        }
        for (int RowNumber = 0; RowNumber < m_IndianaBagItem.Length; ++RowNumber)
        {
            if (m_IndianaBagItem[RowNumber].gameObject.activeInHierarchy)
            {
                UILabel itemCountLable = m_IndianaBagItem[RowNumber].transform.FindChild("Label").GetComponent<UILabel>();
                // Reads back the count written above; the activeInHierarchy test limits the check
                // to the slots the layout kept.
                int itemcount = itemCountLable.text == string.Empty ? 0 : System.Convert.ToInt32(itemCountLable.text);
                if (itemcount <= 0)
                {
                    return;
                }
            }
        }
        for (int ii = 0; ii < HeCheng_Btn.Length; ii++)
        {
            HeCheng_Btn[ii].SetState(UIButtonColor.State.Normal, true);
        }
    }

    /// <summary>
    /// Turns on the highLight child only on the grid item whose index matches; items without that
    /// child are skipped.
    /// </summary>
    void SetCurSelHigh(UInt64 index)
    {
        if (m_ShopGrid == null)
            return;
        BagItem[] bagItem = m_ShopGrid.transform.GetComponentsInChildren<BagItem>();
        for (int i = 0; i < bagItem.Length; ++i)
        {
            Transform t = bagItem[i].transform.FindChild("highLight");
            if (t == null)
                continue;
            if (bagItem[i].index == index)
                t.gameObject.SetActive(true);
            else
                t.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Returns the number of slots a record uses: one more than its highest non-zero part index
    /// from 2 to 4, otherwise 2, which includes ids missing from duobaohash. Example: part = {a, b,
    /// c, 0, 0} gives 3.
    /// </summary>
    public int GetQuality(int itemID)
    {
        int quality = 2;
        if (duobaohash.ContainsKey(itemID))
        {
            if (duobaohash[itemID].part[4] != 0)
            {
                quality = 5;
            }
            else if (duobaohash[itemID].part[3] != 0)
            {
                quality = 4;
            }
            else if (duobaohash[itemID].part[2] != 0)
            {
                quality = 3;
            }
        }
        return quality;
    }

    public void ClearScrollView()
    {
        // Destroys the grid children and resets the list and the selection; UpdateBagItem refills
        // both right after.
        m_ShopGrid.DestroyAll();
        duobaolist.Clear();
        curIndex = 0;
    }

    /// <summary>
    /// Rebuilds the list: Showlist entries first, then the entry of every bag item that is a known
    /// part, with duplicates dropped by AddToDuoBaoList. It creates one grid item per entry with an
    /// owned/needed label, and finally selects entry 0.
    /// </summary>
    void UpdateBagItem()
    {
        ClearScrollView();

        for (int i = 0; i < Showlist.Count; i++)
        {
            AddToDuoBaoList(Showlist[i]);
        }
        List<ItemDataInfo> iteminfos = BagMgr.Instance.GetBagDisplayAllItem();

        for (int i = 0; i < iteminfos.Count; i++)
        {
            if (itemhash.ContainsKey(iteminfos[i].ItemID))
            {
                int duobaoid = itemhash[iteminfos[i].ItemID];
                Duobao rec = duobaohash[duobaoid];
                // itemhash is built from the same records as duobaohash, so the lookup above finds
                // its key.
                if (rec != null)
                {
                    ItemDataInfo item = new ItemDataInfo();
                    ItemDesc itemdesc = CsvLoader.GetRecordItemDesc(duobaoid);
                    item.ItemConfig = itemdesc;
                    AddToDuoBaoList(item);
                }
            }
        }

        // UIGrid reads this flag on a later update, so the items added below are also laid out.
        m_ShopGrid.repositionNow = true;

        if (duobaolist.Count > 0)
        {
            for (int ii = 0; ii < duobaolist.Count; ii++)
            {
                GameObject child = NGUITools.AddChild(m_ShopGrid.gameObject, (GameObject)CoreEntry.gResLoader.Load("UI/Prefabs/IndianaPanel/IndianaViewItem"));
                BagItem item = child.GetComponent<BagItem>();
                ItemCommonFunc.SetIconBySplitName(ref item.icon, duobaolist[ii].ItemIcon);
                // The grid index equals the list position, and OnScrollViewClick stores it as
                // curIndex.
                item.index = (UInt64)ii;
                item.registerItemOnClick(OnScrollViewClick);
                UISprite tSprite = item.transform.FindChild("bg").GetComponent<UISprite>();
                tSprite.spriteName = duobaolist[ii].ItemQuality.ToString();
                UILabel tLabel = item.transform.FindChild("name").GetComponent<UILabel>();
                tLabel.text = duobaolist[ii].ItemName.ToString();

                int count_big = GetQuality(duobaolist[ii].ItemID);

                // Count lives on the shared ItemDataInfo, including objects held by Showlist, and
                // counts distinct parts owned rather than quantities.
                duobaolist[ii].Count = 0;
                for (int jj = 0; jj < m_IndianaBagItem.Length; jj++)
                {
                    if (duobaolist.Count > 0)
                    {
                        int itemid = duobaolist[ii].ItemID;
                        if (jj == 0)
                        {
                            itemid = duobaohash[itemid].part[0];
                        }
                        else if (jj == 1)
                        {
                            itemid = duobaohash[itemid].part[1];
                        }
                        else if (jj == 2)
                        {
                            itemid = duobaohash[itemid].part[2];
                        }
                        else if (jj == 3)
                        {
                            itemid = duobaohash[itemid].part[3];
                        }
                        else if (jj == 4)
                        {
                            itemid = duobaohash[itemid].part[4];
                        }
                        // Zero marks an unused part, which is not counted.
                        if (itemid == 0)
                        {
                            continue;
                        }
                        int count = BagMgr.Instance.GetItemCountByItemID(itemid);
                        if (count > 0)
                        {
                            duobaolist[ii].Count += 1;
                        }
                    }
                }
                // Example: four parts needed with three of them in the bag shows 3/4.
                item.m_LabelNumber.text = duobaolist[ii].Count.ToString() + "/" + count_big.ToString();
            }
        }

        // curIndex is 0 after ClearScrollView, so the first entry is selected.
        OnScrollViewClick((UInt64)curIndex);
    }

    /// <summary>
    /// Local positions of the five slots for each layout, built lazily on first use and shared by
    /// all instances.
    /// </summary>
    static Vector3[,] posList = null;
    /// <summary>
    /// Row quality-2 holds the layout for 2 to 5 slots; zero entries mark slots that layout leaves
    /// out, and slot 0 sits at the same spot in every row. Quality below 2 returns zero, while
    /// quality above 5 or an index above 4 falls outside the table.
    /// </summary>
    static Vector3 GetBagItemPos(int quality, int index)
    {
        if (posList == null)
        {
            posList = new Vector3[4, 5];
            posList[0, 0] = new Vector3(12, 78, 0);
            posList[0, 1] = new Vector3(9, -194, 0);
            posList[0, 2] = new Vector3(0, 0, 0);
            posList[0, 3] = new Vector3(0, 0, 0);
            posList[0, 4] = new Vector3(0, 0, 0);
            posList[1, 0] = new Vector3(12, 78, 0);
            posList[1, 1] = new Vector3(130, -150, 0);
            posList[1, 2] = new Vector3(-112, -150, 0);
            posList[1, 3] = new Vector3(0, 0, 0);
            posList[1, 4] = new Vector3(0, 0, 0);
            posList[2, 0] = new Vector3(12, 78, 0);
            posList[2, 1] = new Vector3(169, -44, 0);
            posList[2, 2] = new Vector3(9, -194, 0);
            posList[2, 3] = new Vector3(-150, -46, 0);
            posList[2, 4] = new Vector3(0, 0, 0);
            posList[3, 0] = new Vector3(12, 78, 0);
            posList[3, 1] = new Vector3(155, -9, 0);
            posList[3, 2] = new Vector3(107, -163, 0);
            posList[3, 3] = new Vector3(-88, -165, 0);
            posList[3, 4] = new Vector3(-130, -9, 0);
        }
        if (quality < 2)
        {
            return Vector3.zero;
        }
        return posList[quality - 2, index];
    }

    /// <summary>
    /// Switches straight to HuoDong, without the top bar leave animation that OnReturnPrePanel
    /// plays.
    /// </summary>
    public void OnClose()
    {
        PanelMgr.ShowPanel("HuoDong", true, null);
    }

    IEnumerator startAnimationHeCheng()
    {
        // Blocks OnHeChengItem until the final wait ends.
        bAnimationStart = true;
        BagItem com = hechengItem.GetComponent<BagItem>();
        ItemCommonFunc.SetIconBySplitName(ref com.icon, duobaolist[curIndex].ItemIcon);
        // WaitForSeconds and Time.deltaTime both follow timeScale, so the timings below assume a
        // scale of 1.
        Time.timeScale = 1.0f;

        hechengItem.SetActive(false);
        TweenScale tweenScale;
        // Pulses each slot to 1.15 in turn, 0.07 seconds per slot, before any effect shows.
        for (int i = 0; i < m_IndianaBagItem.Length; i++)
        {
            tweenScale = TweenScale.Begin(m_IndianaBagItem[i].gameObject, 0.07f, new Vector3(1.15f, 1.15f, 1.15f));
            yield return new WaitForSeconds(0.07f);
            tweenScale = TweenScale.Begin(m_IndianaBagItem[i].gameObject, 0.07f, new Vector3(1.0f, 1.0f, 1.0f));
        }
        for (int i = 0; i < uf_hecheng1.Length; i++)
        {
            uf_hecheng1[i].SetActive(true);
        }

        Vector3 destPos = uf_hecheng2.transform.localPosition;
        Vector3 dirZ = new Vector3(0, 0, 1);
        // fDisOld is slot 0's starting distance to the center; scale then follows fDis/fDisOld,
        // shrinking from 1 toward 0.
        float fDis = Vector3.Distance(m_IndianaBagItem[0].transform.localPosition, destPos);
        float fDisOld = fDis;
        Vector3 scale = new Vector3(1.0f, 1.0f, 1.0f);

        bool bRun = true;
        while (bRun)
        {
            yield return new WaitForSeconds(0.033f);

            for (int i = 0; i < m_IndianaBagItem.Length; i++)
            {
                Vector3 dir = destPos - m_IndianaBagItem[i].transform.localPosition;
                // Crossing with +z turns the inward direction into its perpendicular in the XY
                // plane: inward (x, y) becomes (-y, x), a quarter turn counterclockwise, so each
                // step pushes the slot sideways by a tenth of fDis.
                dir = -Vector3.Cross(dir.normalized, dirZ);
                m_IndianaBagItem[i].transform.localPosition = m_IndianaBagItem[i].transform.localPosition + dir * fDis * 0.1f;

                // Lerp clamps its factor at 1: at 60 fps, deltaTime*30 is about 0.5, halving the
                // remaining gap each step, while at 30 fps or slower the slot lands on the center
                // at once.
                m_IndianaBagItem[i].transform.localPosition = Vector3.Lerp(m_IndianaBagItem[i].transform.localPosition, destPos, Time.deltaTime * 30);
                m_IndianaBagItem[i].transform.localScale = scale * (fDis / fDisOld);
                // Only the last slot's distance updates fDis, so all slots share its scale and its
                // stop test of 15 units.
                if (i == m_IndianaBagItem.Length - 1)
                {
                    fDis = Vector3.Distance(m_IndianaBagItem[i].transform.localPosition, destPos);
                    if (fDis < 15.0f)
                    {
                        bRun = false;
                    }
                }
            }
        }

        // The composed item and its effect appear, pop to 1.5 and settle back to 1, while the
        // slots and their effects are hidden.
        hechengItem.SetActive(true);
        uf_hecheng2.SetActive(true);
        tweenScale = TweenScale.Begin(hechengItem, 0.1f, new Vector3(1.5f, 1.5f, 1.5f));
        yield return new WaitForSeconds(0.15f);
        tweenScale = TweenScale.Begin(hechengItem, 0.2f, new Vector3(1.0f, 1.0f, 1.0f));
        // uf_hecheng1 was sized from m_IndianaBagItem in Awake, so one index covers both arrays.
        for (int i = 0; i < uf_hecheng1.Length; i++)
        {
            uf_hecheng1[i].SetActive(false);
            m_IndianaBagItem[i].SetActive(false);
        }
        // The slots stay hidden at their shrunken scale until OnHeChengItem resets them.
        yield return new WaitForSeconds(1.0f);
        bAnimationStart = false;
    }
    public override string getPanelName()
    {
        // Display name string for this panel.
        return "夺宝";
    }
}
