/*
 * Runs a panel where the player combines part items into a product item. OnEnable registers three
 * event listeners, asks the server for data, and builds a grid of entries from the "Duobao"
 * config, filtered by the selected category. Selecting an entry places its parts around the
 * product icon and shows the compose button only when the bag holds every part. A compose click
 * sends a request, and OnCompose either restores the button or runs a coroutine that pulls the
 * parts into the product and then rebuilds the list. DuoBaoMgr.Instance.LastBookType and
 * LastBookId carry the selected category and entry across rebuilds, and OnDisable resets them.
 */
using System.Collections;
using System.Collections.Generic;
using Configs;
using RENNOTIA;
using UnityEngine;

public class DuoBaoUI:PanelBase
{
    /// <summary>
    /// Parent of the list entries built in UpdateBookList; each child is named "item" plus its
    /// config row id, and OnItemClick and LocationToCurrentBook parse that suffix.
    /// </summary>
    public UIGrid m_Grid;
    /// <summary>
    /// Fixed slots; slot i shows part i of the selected entry, so the array must be at least as
    /// long as the longest part list in use.
    /// </summary>
    public DuoBaoPartItem[] m_PartItems;
    /// <summary>
    /// Icon of the item being composed; its GameObject name is set to the product item id.
    /// </summary>
    public BagItem m_Product;
    public GameObject m_Effect;
    public GameObject m_EffectEx;
    public UIButton m_ButtonCompose;
    public UILabel m_LabelProductName;

    public UILabel m_LabelMianZhanLeftTime;
    public UILabel m_LabelMianZhanTips;

    /// <summary>
    /// Indexed by item smallCategory; a hint is lit when some listed entry of that category has all
    /// its parts in the bag.
    /// </summary>
    public GameObject[] m_TypeHints;

    /// <summary>
    /// Dimmed backdrop shown only while the compose animation runs, while m_HideContainer is hidden
    /// for the same span.
    /// </summary>
    public GameObject m_BlackBG;
    public GameObject m_HideContainer;

    public UIScrollView m_ScrollView;

    /// <summary>
    /// Indexed by LastBookType; DelaySelectType turns on the toggle for the current category.
    /// </summary>
    public UIToggle[] m_ToggleTypes;
    public UILabel m_LabelRuleTitle;

    public GameObject m_SpriteJifenHint;

    /// <summary>
    /// Count of parts of the selected entry, up to the first zero id; it drives slot layout and the
    /// animation loop.
    /// </summary>
    private int m_CurrentNeedNum = 0;
    private int m_CurrentProductId;
    /// <summary>
    /// Config row id of the selected entry, parsed from the list entry name and reused by
    /// RefreshCurrentBook.
    /// </summary>
    private int m_CurrentDuoBaoId;

    /// <summary>
    /// True while StartComposeAnimate runs; part and product clicks are ignored until it is false
    /// again.
    /// </summary>
    private bool m_Composing = false;
    /// <summary>
    /// Built lazily on the first GetPartPos call.
    /// </summary>
    private Vector3[,] m_PartPosList;

    /// <summary>
    /// Preselected as LastBookId in OnEnable while a guide step is active.
    /// </summary>
    public int GuideItemid = 6196;
    /// <summary>
    /// Set from server data and decremented once per second in Update; zero switches the labels to
    /// the not-active state.
    /// </summary>
    public float notwarlefttime = 0;    //免战剩余时间

    /// <summary>
    /// Assigned in DelayShowTopBar and used by OnReturnPrePanel.
    /// </summary>
    private CommonTopBar m_CommonTopBar = null;
    void Awake()
    {
        // A sprite found by this deep search replaces any inspector value; when none is found, the
        // inspector value stays.
        UISprite spr = FindComponentDeepSearch<UISprite>("SpriteJiFenHint");
        if (spr != null)
        {
            m_SpriteJifenHint = spr.gameObject;
        }
    }
	// Use this for initialization
	void Start ()
	{
	    // The title text comes from rule record 4.
	    Rule ir = CsvLoader.GetRecordRule(4);
	    m_LabelRuleTitle.text = ir.name;
	}
    /// <summary>
    /// Undoes OnEnable: the listeners added there are removed here, so each enable leaves one
    /// registration of each.
    /// </summary>
    void OnDisable()
    {
        for (int i = 0; i < m_PartItems.Length; ++i)
        {
            // Clears the per-slot effects that OnComposeClick may have left on.
            m_PartItems[i].m_Effect.SetActive(false);
        }
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_DUOBAO_BATTLELIST, OnGetDuoBaoRecord);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_DUOBAO_COMPOSEITEM,OnCompose);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_DUOBAO_DATA, OnDuoBaoData);
        // Unity stops coroutines when the object is disabled, so the flag is cleared here or
        // clicks would stay blocked on the next open.
        m_Composing = false;
        // Resetting both values makes the next open start on category 0 with the first entry
        // selected.
        DuoBaoMgr.Instance.LastBookType = 0;
        DuoBaoMgr.Instance.LastBookId = 0;
    }
    public void OnToggleStateChangeType(GameObject obj)
    {
        // The toggle object's name must be an integer category; int.Parse throws otherwise.
        DuoBaoMgr.Instance.LastBookType = int.Parse(obj.name);
        UpdateBookList();
    }
    /// <summary>
    /// Rebuilds the grid from config and bag contents. rlist gathers listed entries of every
    /// category for the type hints, and rlist_show keeps only those of LastBookType for display.
    /// </summary>
    private void UpdateBookList()
    {
        for (int i = 0; i < m_TypeHints.Length; ++i)
        {
            m_TypeHints[i].SetActive(false);
        }
        m_Grid.DestroyAll();
        var ciglist = CsvMgr.Instance.loadFile("Duobao");
        List<Duobao> rlist = new List<Duobao>();
        List<Duobao> rlist_show = new List<Duobao>();
        // Entries with a nonzero defaultShow are listed regardless of the bag; entries whose
        // product has no item description are skipped.
        for (int i = 0; i < ciglist.Count; ++i)
        {
            Duobao dbitem = ciglist.mList[i] as Duobao;
            if (dbitem.defaultShow == 0)
            {
                continue;
            }
            ItemDesc tmpitemdesc = CsvLoader.GetRecordItemDesc(dbitem.baowuID);
            if (tmpitemdesc == null)
            {
                continue;
            }
            rlist.Add(dbitem);
            if (tmpitemdesc.smallCategory == DuoBaoMgr.Instance.LastBookType)
            {
                rlist_show.Add(dbitem);
            }
        }
        // Entries whose defaultShow is not 1 are listed only when the bag holds at least one of
        // their parts; a zero part id ends a part list.
        for (int i = 0; i < ciglist.Count; ++i)
        {
            Duobao dbitem = ciglist.mList[i] as Duobao;
            if (dbitem.defaultShow == 1)
            {
                continue;
            }
            ItemDesc tmpitemdesc = CsvLoader.GetRecordItemDesc(dbitem.baowuID);
            if (tmpitemdesc == null)
            {
                continue;
            }
            for (int j = 0; j < dbitem.part.Length; ++j)
            {
                int itemid = dbitem.part[j];
                if (itemid == 0)
                {
                    break;
                }
                if (BagMgr.Instance.GetItemCountByItemID(itemid) > 0)
                {
                    rlist.Add(dbitem);
                    if (tmpitemdesc.smallCategory == DuoBaoMgr.Instance.LastBookType)
                    {
                        rlist_show.Add(dbitem);
                    }
                    break;
                }
            }
        }
        //排序 品质
        for (int i = rlist_show.Count; i > 0; i--)
        {
            for (int j = 0; j < i - 1; j++)
            {
                ItemDesc ci1 = CsvLoader.GetRecordItemDesc(rlist_show[j].baowuID);
                ItemDesc ci2 = CsvLoader.GetRecordItemDesc(rlist_show[j + 1].baowuID);
                if (ci1.itemQuality < ci2.itemQuality)
                {
                    Duobao tmpduobao = rlist_show[j + 1];
                    rlist_show[j + 1] = rlist_show[j];
                    rlist_show[j] = tmpduobao;
                }
            }
        }
        // Sets the category hints from all listed entries, not just the shown ones; smallCategory
        // must be a valid index into m_TypeHints.
        for (int i = 0; i < rlist.Count; ++i)
        {
            ItemDesc tmpitemdesc = CsvLoader.GetRecordItemDesc(rlist[i].baowuID);
            bool bisfull = true;
            for (int j = 0; j < rlist[i].part.Length; ++j)
            {
                int itemid = rlist[i].part[j];
                if (itemid == 0)
                {
                    break;
                }
                int itemcount = BagMgr.Instance.GetItemCountByItemID(itemid);
                if (itemcount < 1)
                {
                    bisfull = false;
                }
            }
            if (bisfull)
            {
                m_TypeHints[tmpitemdesc.smallCategory].SetActive(true);
            }
        }
        for (int i = 0; i < rlist_show.Count; ++i)
        {
            ItemDesc tmpitemdesc = CsvLoader.GetRecordItemDesc(rlist_show[i].baowuID);
            if (tmpitemdesc == null)
            {
                continue;
            }
            // The first load only checks that the prefab exists; AddChild loads it again to create
            // the entry.
            GameObject res = (GameObject)CoreEntry.gResLoader.Load("UI/Prefabs/IndianaPanel/DuoBaoBagItem");
            if (null == res)
            {
                continue;
            }
            GameObject obj = NGUITools.AddChild(m_Grid.gameObject, (GameObject)CoreEntry.gResLoader.Load("UI/Prefabs/IndianaPanel/DuoBaoBagItem"));
            obj.name = "item" + rlist_show[i].id.ToString();
            UIEventListener.Get(obj).onClick = OnItemClick;

            DuoBaoBagItem dbbcs = obj.GetComponent<DuoBaoBagItem>();
            ItemCommonFunc.SetIconBySplitName(ref dbbcs.m_SpriteIcon, tmpitemdesc.itemIcon);
            ItemDataInfo di = BagMgr.GetItemFromItemDescConfig(rlist_show[i].baowuID);
            if (di == null)
            {
                continue;
            }
            ItemCommonFunc.setQuartyByItemDataInfo(ref dbbcs.m_SpriteQuality, di);
            // The entry hint starts on and is switched off as soon as any part count is below 1.
            dbbcs.m_SpriteHint.gameObject.SetActive(true);
            for (int j = 0; j < rlist_show[i].part.Length; ++j)
            {
                int itemid = rlist_show[i].part[j];
                if (itemid == 0)
                {
                    break;
                }
                int itemcount = BagMgr.Instance.GetItemCountByItemID(itemid);
                if (itemcount < 1)
                {
                    dbbcs.m_SpriteHint.gameObject.SetActive(false);
                }
            }
            // With no remembered entry, the first entry after sorting (highest quality) is
            // selected by setting its toggle and calling OnItemClick directly.
            if (i == 0 && DuoBaoMgr.Instance.LastBookId == 0)
            {
                obj.GetComponent<UIToggle>().startsActive = true;
                obj.GetComponent<UIToggle>().curValue = true;
                OnItemClick(obj);
            }
            // LastBookId holds a product item id, not a config row id, so it is compared with
            // itemID here.
            if (DuoBaoMgr.Instance.LastBookId == tmpitemdesc.itemID)
            {
                obj.GetComponent<UIToggle>().startsActive = true;
                obj.GetComponent<UIToggle>().curValue = true;
                OnItemClick(obj);
            }
        }
        // Cleared after use, so a later rebuild falls back to the first entry unless a caller sets
        // it again.
        DuoBaoMgr.Instance.LastBookId = 0;
        // The category toggle is selected 0.1 s later through Invoke rather than inside this
        // rebuild.
        Invoke("DelaySelectType", 0.1f);
        m_Grid.repositionNow = true;
    }
    private void DelaySelectType()
    {
        m_ToggleTypes[DuoBaoMgr.Instance.LastBookType].GetComponent<UIToggle>().startsActive = true;
        m_ToggleTypes[DuoBaoMgr.Instance.LastBookType].GetComponent<UIToggle>().value = true;
    }
    /// <summary>
    /// Scrolls the grid toward the entry whose name ends in duobaoId.
    /// </summary>
    public void LocationToCurrentBook(int duobaoId)
    {
        int index = 0;
        Transform[] list = m_Grid.GetChildList().ToArray();
        if (list != null)
        {
            for (int i = 0; i < list.Length; ++i)
            {
                // index is assigned after the match test, so it keeps the position of the last
                // child before the match. A match at position 3 gives 2, a match at 0 gives 0, and
                // no match gives the last position.
                if (list[i].gameObject.name.Substring(4) == duobaoId.ToString())
                {
                    break;
                }
                index = i;
            }
        }
        // Moves by whole cells, then RestrictWithinBounds pulls the view back if it went past the
        // content.
        m_ScrollView.MoveRelative(new Vector3(0, index * m_Grid.cellHeight));
        m_ScrollView.RestrictWithinBounds(true, m_ScrollView.canMoveHorizontally, m_ScrollView.canMoveVertically);
    }
    /// <summary>
    /// Listener registration here is paired with removal in OnDisable.
    /// </summary>
    void OnEnable()
    {
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_DUOBAO_BATTLELIST, OnGetDuoBaoRecord);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_DUOBAO_COMPOSEITEM, OnCompose);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_DUOBAO_DATA, OnDuoBaoData);
        // UpdateBookList below uses current bag contents; the server reply is handled by
        // OnDuoBaoData.
        NetLogicGame.Instance.sendReqDuoBaoData();
        if (GuidMgr.Instance.CurrState.mStep != null)
        {
            DuoBaoMgr.Instance.LastBookId = GuideItemid; 
        }
        // The top bar is deferred by 0.1 s; DelayShowTopBar also notifies the guide.
        Invoke("DelayShowTopBar", 0.1f);
        UIEventListener.Get(m_Product.gameObject).onClick = OnProductClick;
        UIEventListener.Get(m_Product.gameObject).onPress = OnProductPress;
        m_BlackBG.SetActive(false);
        m_HideContainer.SetActive(true);
        UpdateBookList();
    }
    /// <summary>
    /// Redraws the selected entry from m_CurrentDuoBaoId, following the same steps as OnItemClick.
    /// It returns before setting quality, name and layout when the product has no item data.
    /// </summary>
    public void RefreshCurrentBook()
    {
        Duobao dbitem = CsvLoader.GetRecordDuobao(m_CurrentDuoBaoId);
        m_CurrentProductId = dbitem.baowuID;
        // Every slot is hidden and its scale reset, because the compose animation shrinks slots
        // and leaves them inactive.
        for (int i = 0; i < m_PartItems.Length; ++i)
        {
            m_PartItems[i].gameObject.SetActive(false);
            m_PartItems[i].transform.localScale = new Vector3(1, 1, 1);
        }
        m_CurrentNeedNum = 0;
        m_Effect.SetActive(false);
        m_EffectEx.SetActive(false);
        bool bfull = true;
        for (int i = 0; i < dbitem.part.Length; ++i)
        {
            int itemid= dbitem.part[i];
            if (itemid == 0)
            {
                break;
            }
            ItemDesc tmpitemdesc = CsvLoader.GetRecordItemDesc(itemid);
            m_PartItems[i].gameObject.SetActive(true);
            UIEventListener.Get(m_PartItems[i].gameObject).onClick = OnPartClick;
            UIEventListener.Get(m_PartItems[i].gameObject).onPress = OnPartPress;
            m_PartItems[i].gameObject.name = itemid.ToString();
            ItemCommonFunc.SetIconBySplitName(ref m_PartItems[i].m_SpriteIcon, tmpitemdesc.itemIcon);
            int itemnum = BagMgr.Instance.GetItemCountByItemID(itemid);
            m_PartItems[i].m_LabelNumber.text = itemnum.ToString();
            ItemDataInfo di = BagMgr.GetItemFromItemDescConfig(itemid);
            ItemCommonFunc.setQuartyByItemDataInfo(ref m_PartItems[i].m_SpriteQuality,di);
            if (itemnum < 1)
            {
                // A missing part is drawn at 30% brightness and blocks the compose button.
                m_PartItems[i].m_SpriteIcon.color = new Color(0.3f, 0.3f, 0.3f, 1);
                bfull = false;
            }
            else
            {
                m_PartItems[i].m_SpriteIcon.color = new Color(1f, 1f, 1f, 1);
            }
            m_CurrentNeedNum++;
        }
        if (bfull)
        {
            m_ButtonCompose.gameObject.SetActive(true);
        }
        else
        {
            m_ButtonCompose.gameObject.SetActive(false);
        }
        ItemDesc tmpitemdesc1 = CsvLoader.GetRecordItemDesc(dbitem.baowuID);
        ItemCommonFunc.SetIconBySplitName(ref m_Product.icon, tmpitemdesc1.itemIcon);
        ItemDataInfo tmpitem = BagMgr.GetItemFromItemDescConfig(dbitem.baowuID);
        if (tmpitem == null)
        {
            return;
        }
        ItemCommonFunc.setQuartyByItemDataInfo(ref m_Product.Quarity, tmpitem);
        m_Product.gameObject.name = m_CurrentProductId.ToString();
        m_LabelProductName.text = ItemCommonFunc.GetItemColorString(tmpitemdesc1.category, tmpitemdesc1.itemQuality) + tmpitemdesc1.itemName;
        // Slots are placed only after counting, because the layout depends on the total part
        // count.
        for (int i = 0; i < m_CurrentNeedNum; ++i)
        {
            m_PartItems[i].gameObject.transform.localPosition = GetPartPos(m_CurrentNeedNum, i);
        }
    }
    public void RecordLastBookId()
    {
        // Stores the product item id, which UpdateBookList matches against itemID.
        DuoBaoMgr.Instance.LastBookId = m_CurrentProductId;
    }
    private void OnItemClick(GameObject obj)
    {
        // Substring(4) drops the "item" prefix, so "item57" gives row id 57.
        m_CurrentDuoBaoId = int.Parse(obj.name.Substring(4));
        Duobao dbitem = CsvLoader.GetRecordDuobao(m_CurrentDuoBaoId);
        m_CurrentProductId = dbitem.baowuID;
        for (int i = 0; i < m_PartItems.Length; ++i)
        {
            m_PartItems[i].gameObject.SetActive(false);
            m_PartItems[i].transform.localScale = new Vector3(1, 1, 1);
        }
        m_CurrentNeedNum = 0;
        m_Effect.SetActive(false);
        m_EffectEx.SetActive(false);
        bool bfull = true;
        for (int i = 0; i < dbitem.part.Length; ++i)
        {
            int itemid = dbitem.part[i];
            if (itemid == 0)
            {
                break;
            }
            ItemDesc tmpitemdesc = CsvLoader.GetRecordItemDesc(itemid);
            m_PartItems[i].gameObject.SetActive(true);
            UIEventListener.Get(m_PartItems[i].gameObject).onClick = OnPartClick;
            UIEventListener.Get(m_PartItems[i].gameObject).onPress = OnPartPress;
            m_PartItems[i].gameObject.name = itemid.ToString();
            ItemCommonFunc.SetIconBySplitName(ref m_PartItems[i].m_SpriteIcon, tmpitemdesc.itemIcon);
            int itemnum = BagMgr.Instance.GetItemCountByItemID(itemid);
            m_PartItems[i].m_LabelNumber.text = itemnum.ToString();
            ItemDataInfo di = BagMgr.GetItemFromItemDescConfig(itemid);
            if (di != null)
            {
                ItemCommonFunc.setQuartyByItemDataInfo(ref m_PartItems[i].m_SpriteQuality, di);
            }
            if (itemnum < 1)
            {
                m_PartItems[i].m_SpriteIcon.color = new Color(0.3f, 0.3f, 0.3f, 1);
                bfull = false;
            }
            else
            {
                m_PartItems[i].m_SpriteIcon.color = new Color(1f, 1f, 1f, 1);
            }
            m_CurrentNeedNum++;
        }
        if (bfull)
        {
            m_ButtonCompose.gameObject.SetActive(true);
        }
        else
        {
            m_ButtonCompose.gameObject.SetActive(false);
        }
        ItemDesc tmpitemdesc1 = CsvLoader.GetRecordItemDesc(dbitem.baowuID);
        ItemCommonFunc.SetIconBySplitName(ref m_Product.icon, tmpitemdesc1.itemIcon);
        // Unlike RefreshCurrentBook, this has no null guard for the product's item data.
        ItemCommonFunc.setQuartyByItemDataInfo(ref m_Product.Quarity, BagMgr.GetItemFromItemDescConfig(m_CurrentProductId));
        m_Product.gameObject.name = m_CurrentProductId.ToString();
        m_LabelProductName.text = ItemCommonFunc.GetItemColorString(tmpitemdesc1.category, tmpitemdesc1.itemQuality) + tmpitemdesc1.itemName;
        for (int i = 0; i < m_CurrentNeedNum; ++i)
        {
            m_PartItems[i].gameObject.transform.localPosition = GetPartPos(m_CurrentNeedNum, i);
        }
    }
    private void OnProductClick(GameObject obj)
    {
        // Clicks during the compose animation are ignored.
        if (m_Composing)
        {
            return;
        }
        DuoBaoBookInfo dbbi = (DuoBaoBookInfo)MainPanelMgr.Instance.ShowDialog("DuoBaoBookInfo");
        dbbi.InitData(m_CurrentProductId);
    }
    private void OnProductPress(GameObject obj, bool state)
    {
    }
    private void OnPartClick(GameObject obj)
    {
        if (m_Composing)
        {
            return;
        }
        int itemId = int.Parse(obj.name);
        int itemnum = BagMgr.Instance.GetItemCountByItemID(itemId);
        // Only missing parts open the enemy panel; owned parts show tips through OnPartPress
        // instead.
        if (itemnum > 0)
        {
            return;
        }
        // A full bag stops the flow before the enemy panel opens.
        if (ItemCommonFunc.IsFullBag())
        {
            ItemCommonFunc.FullBagTips();
            return;
        }
        DuoBaoEnemyUI dbeui = PanelMgr.GetPanel("DuoBaoEnemyUI") as DuoBaoEnemyUI;
        // The wanted part id and this panel are handed over before the dialog is shown, so that
        // panel has them when it opens.
        dbeui.m_WantItemId = itemId;
        dbeui.m_duobao = this;
        PanelMgr.ShowDialog("DuoBaoEnemyUI");
    }

    /// <summary>
    /// Keeps the current product selected while the list is rebuilt.
    /// </summary>
    public void OnCloseSweep()
    {
        DuoBaoMgr.Instance.LastBookId = m_CurrentProductId;
        UpdateBookList();
    }
    private void OnPartPress(GameObject obj, bool state)
    {
        if (m_Composing)
        {
            return;
        }
        int itemId = int.Parse(obj.name);
        int itemnum = BagMgr.Instance.GetItemCountByItemID(itemId);
        // For owned parts, pressing shows item tips at the product icon's position and releasing
        // hides them; missing parts show nothing.
        if (itemnum > 0)
        {
            if (state)
            {
                ItemTips it = (ItemTips)MainPanelMgr.Instance.ShowDialog("ItemTips");
                it.SetDetail(m_Product.gameObject.transform.position, itemId);
            }
            else
            {
                MainPanelMgr.Instance.HideDialog("ItemTips");
            }
        }
    }
    public void OnRecordClick()
    {
        MainPanelMgr.Instance.ShowDialog("DuoBaoRecordUI");
    }
    public void OnMianZhanClick()
    {
    }
    private void OnGetDuoBaoRecord(GameEvent ge, EventParameter paramter)
    {
        MsgData_sDuoBaoBattleList msg = paramter.msgParameter as MsgData_sDuoBaoBattleList;
    }
    public void OnComposeClick()
    {
        // Turns on the effect on every slot, hidden ones too; OnCompose turns them off again on
        // failure.
        for (int i = 0; i < m_PartItems.Length; ++i)
        {
            m_PartItems[i].m_Effect.SetActive(true);
        }
        // The button stays hidden until OnCompose restores it on failure or the animation rebuilds
        // the panel.
        m_ButtonCompose.gameObject.SetActive(false);
        NetLogicGame.Instance.sendReqDuoBaoComposeItem(m_CurrentProductId);
    }
    private void OnCompose(GameEvent ge, EventParameter paramter)
    {
        MsgData_sDuoBaoComposeItem msg = paramter.msgParameter as MsgData_sDuoBaoComposeItem;
        // A nonzero result means failure: a tip is shown, the effects are cleared and the button
        // comes back.
        if (msg.result != 0)
        {
            Tips.SetTipsText("合成失败", "OnCompose");
            for (int i = 0; i < m_PartItems.Length; ++i)
            {
                m_PartItems[i].m_Effect.SetActive(false);
            }
            m_ButtonCompose.gameObject.SetActive(true);
            return;
        }
        //播放动画
        StartCoroutine(StartComposeAnimate());
    }
    public void OnJiFenClick(GameObject obj)
    {
        MainPanelMgr.Instance.ShowDialog("DuoBaoPointAwardPanel");
    }
    /// <summary>
    /// Pulls the parts into the product icon, shows the product info, then rebuilds the list on the
    /// new product's category and entry.
    /// </summary>
    IEnumerator StartComposeAnimate()
    {
        // Guards against a second run while one is already in progress.
        if (m_Composing)
        {
            yield break;
        }
        m_BlackBG.SetActive(true);
        TweenAlpha.Begin(m_BlackBG, 0.3f, 0.5f);
        m_HideContainer.SetActive(false);
        m_Composing = true;
        Vector3 destPos = m_Product.gameObject.transform.localPosition;
        Vector3 dirZ = new Vector3(0, 0, 1);
        // The starting distance is measured from part 0 only and serves as the reference for
        // scaling every part.
        float fDis = Vector3.Distance(m_PartItems[0].gameObject.transform.localPosition, destPos);
        float fDisOld = fDis;
        Vector3 scale = new Vector3(1f, 1f, 1f);
        yield return new WaitForSeconds(1);
        bool bRun = true;
        while(bRun)
        {
            // Each step waits about one frame at 30 fps.
            yield return new WaitForSeconds(0.033f);
            for (int i = 0; i < m_CurrentNeedNum; ++i)
            {
                Vector3 dir = destPos - m_PartItems[i].transform.localPosition;
                // The cross product with +Z gives an in-plane vector at right angles to the line
                // toward the product, so parts swirl sideways by 10% of the current distance each
                // step.
                dir = -Vector3.Cross(dir.normalized, dirZ);
                m_PartItems[i].transform.localPosition = m_PartItems[i].transform.localPosition + dir * fDis * 0.1f;
                // Lerp clamps t at 1, so when deltaTime is at least 1/30 s a part lands on destPos
                // in that step.
                m_PartItems[i].transform.localPosition = Vector3.Lerp(m_PartItems[i].transform.localPosition, destPos, Time.deltaTime * 30);
                // Scale follows the remaining distance: with fDisOld 175 and fDis 87.5, parts are
                // drawn at half size.
                m_PartItems[i].transform.localScale = scale * (fDis / fDisOld);
                if (i == m_CurrentNeedNum - 1)
                {
                    // fDis is updated only after the last part moves and is measured from that
                    // part; the loop stops once it is under 10 units.
                    fDis = Vector3.Distance(m_PartItems[i].transform.localPosition, destPos);
                    if (fDis < 10)
                    {
                        bRun = false;
                    }
                }
            }
        }
        CoreEntry.gAudioMgr.PlayUISound(100065);
        m_Effect.SetActive(true);
        m_EffectEx.SetActive(true);
        for (int i = 0; i < m_PartItems.Length; ++i)
        {
            m_PartItems[i].m_Effect.SetActive(false);
        }
        for (int i = 0; i < m_PartItems.Length; ++i)
        {
            m_PartItems[i].gameObject.SetActive(false);
        }
        yield return new WaitForSeconds(1.3f);
        DuoBaoBookInfo dbbi = (DuoBaoBookInfo)MainPanelMgr.Instance.ShowDialog("DuoBaoBookInfo");
        dbbi.InitData(m_CurrentProductId);
        ItemDataInfo tmpitem = BagMgr.GetItemFromItemDescConfig(m_CurrentProductId);
        // Recording the new product's category and id makes UpdateBookList select it after the
        // rebuild.
        DuoBaoMgr.Instance.LastBookType = tmpitem.SmallCategory;
        DuoBaoMgr.Instance.LastBookId = m_CurrentProductId;
        m_Composing = false;
        m_HideContainer.SetActive(true);
        UpdateBookList();
        TweenAlpha.Begin(m_BlackBG, 0.3f, 0);
        yield return new WaitForSeconds(0.3f);
        m_BlackBG.SetActive(false);
    }
    public void OnArmisticeClick()
    {
        MainPanelMgr.Instance.ShowDialog("DuoBaoMianZhanUI");
    }
    /// <summary>
    /// Returns the local position of slot index for a layout of partNum parts.
    /// </summary>
    private Vector3 GetPartPos(int partNum, int index)
    {
        if (m_PartPosList == null)
        {
            // First index is the part count, second is the slot; only rows 3 to 6 are filled, so
            // partNum must not exceed 6 and index must be below partNum.
            m_PartPosList = new Vector3[7, 6];
            m_PartPosList[3, 0] = new Vector3(0, 175, 0);
            m_PartPosList[3, 1] = new Vector3(145, -100, 0);
            m_PartPosList[3, 2] = new Vector3(-145, -100, 0);
            // Four parts sit on the corners (±120, ±120).
            m_PartPosList[4, 0] = new Vector3(120, 120, 0);
            m_PartPosList[4, 1] = new Vector3(120, -120, 0);
            m_PartPosList[4, 2] = new Vector3(-120, -120, 0);
            m_PartPosList[4, 3] = new Vector3(-120, 120, 0);
            m_PartPosList[5, 0] = new Vector3(0, 175, 0);
            m_PartPosList[5, 1] = new Vector3(168, 30, 0);
            m_PartPosList[5, 2] = new Vector3(90, -150, 0);
            m_PartPosList[5, 3] = new Vector3(-90, -150, 0);
            m_PartPosList[5, 4] = new Vector3(-168, 30, 0);
            m_PartPosList[6, 0] = new Vector3(90, 145, 0);
            m_PartPosList[6, 1] = new Vector3(170, 0, 0);
            m_PartPosList[6, 2] = new Vector3(90, -145, 0);
            m_PartPosList[6, 3] = new Vector3(-90, -145, 0);
            m_PartPosList[6, 4] = new Vector3(-170, 0, 0);
            m_PartPosList[6, 5] = new Vector3(-90, 145, 0);
        }
        // With fewer than three parts, every slot sits at the origin.
        if (partNum < 3)
        {
            return Vector3.zero;
        }
        return m_PartPosList[partNum, index];
    }

    /// <summary>
    /// Server data reply: refreshes the points hint and starts the protection countdown.
    /// </summary>
    public void OnDuoBaoData(GameEvent ge, EventParameter paramter)
    {
        MsgData_sDuoBaoData msg = paramter.msgParameter as MsgData_sDuoBaoData;
        //刷新积分红点
        SetJifenHint();
        notwarlefttime = msg.notwarlefttime;
    }

    public void SetJifenHint()
    {
        // The hint object may be missing when neither the inspector nor Awake supplied it.
        if(m_SpriteJifenHint != null)
        {
            m_SpriteJifenHint.SetActive(DuoBaoMgr.Instance.GetDuoBaoPointHint());
        }        
    }
    /// <summary>
    /// Seconds left until the next countdown tick; it restarts at 1 after each tick.
    /// </summary>
    float ratetime = 1.0f;
    void Update()
    {
        // The label text changes only on a tick, so the first time appears after about one second.
        if(notwarlefttime != 0)
        {
            m_LabelMianZhanTips.text = "免战剩余时间:";
            if(!m_LabelMianZhanLeftTime.gameObject.activeInHierarchy)
            {
                m_LabelMianZhanLeftTime.gameObject.SetActive(true);
            }
            ratetime -= Time.deltaTime;
            if(ratetime < float.Epsilon)
            {
                ratetime = 1.0f;
                --notwarlefttime;
                // Clamps the countdown at 0; on the next frame the else branch shows the inactive
                // text and hides the time label.
                if(notwarlefttime < float.Epsilon)
                {
                    notwarlefttime = 0;
                }
                int tmpTimer = (int)notwarlefttime;
                m_LabelMianZhanLeftTime.text = string.Empty;
                string strTemp = string.Empty;
                // Hours are unpadded, or "00" when under an hour. For example, 3725 gives
                // "1:02:05".
                if (tmpTimer >= 3600)
                {
                    strTemp = (tmpTimer / 3600).ToString();
                    m_LabelMianZhanLeftTime.text = strTemp + ":";
                }
                else
                {
                    m_LabelMianZhanLeftTime.text = "00" + ":";
                }
                tmpTimer = tmpTimer%3600;

                strTemp = string.Empty;
                if (tmpTimer >= 60)
                {
                    if (tmpTimer / 60 < 10)
                    {
                        strTemp = "0" + (tmpTimer / 60);
                    }
                    else
                    {
                        strTemp = (tmpTimer / 60).ToString();
                    }
                    m_LabelMianZhanLeftTime.text = m_LabelMianZhanLeftTime.text + strTemp + ":";
                }
                else if (m_LabelMianZhanLeftTime.text != string.Empty)
                {
                    m_LabelMianZhanLeftTime.text = m_LabelMianZhanLeftTime.text + "00" + ":";
                }

                strTemp = string.Empty;
                // Seconds are zero-padded to two digits, so 125 gives "00:02:05".
                if (tmpTimer % 60 < 10)
                {
                    strTemp = "0" + tmpTimer % 60;
                }
                else
                {
                    strTemp = (tmpTimer % 60).ToString();
                }
                m_LabelMianZhanLeftTime.text = m_LabelMianZhanLeftTime.text + strTemp;

                if (!m_LabelMianZhanLeftTime.gameObject.activeInHierarchy)
                {
                    m_LabelMianZhanLeftTime.gameObject.SetActive(true);
                }
            }
        }
        else
        {
            m_LabelMianZhanTips.text = "未开启免战保护";
            if(m_LabelMianZhanLeftTime.gameObject.activeInHierarchy)
            {
                m_LabelMianZhanLeftTime.gameObject.SetActive(false);
            }
        }

    }

    public override string getPanelName()
    {
        return "夺宝";
    }

    private void DelayShowTopBar()
    {
        // Keeps the top bar for OnReturnPrePanel and tells the guide manager this panel is open.
        m_CommonTopBar = (CommonTopBar)MainPanelMgr.Instance.ShowDialog("CommonTopBar");
        GuidDataMgr.SendMsgToGuideMgr("DuoBaoUI");
    }
    
    /// <summary>
    /// Plays the top bar's leave animation, then waits PanelMainUI.ANIM_TIME before returning; it
    /// needs DelayShowTopBar to have run first.
    /// </summary>
    public override void OnReturnPrePanel(bool hasEffect)
    {
        m_CommonTopBar.playLeaveAnimation();
        Invoke("DelayReturn", PanelMainUI.ANIM_TIME);
    }

    private void DelayReturn()
    {
        // When there is no previous panel to return to, the "HuoDong" panel is shown instead.
        if (!MainPanelMgr.Instance.ReturnPrePanel(true))
        {
            PanelMgr.ShowPanel("HuoDong");
        }
    }
}
