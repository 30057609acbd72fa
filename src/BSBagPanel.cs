/*
 * Runs a bag panel for bingshu items: tab toggles switch between four sub-panels, and type toggles
 * filter the bag's bingshu items by small category into a sorted list shown through
 * mItemDragParent. Clicking a list entry stores its bag index in BSDataMgr.mOperatorIndex, marks
 * it selected, refreshes whichever sub-panel is active and recomputes the red-dot hint sprites.
 * Show and Hide add and remove three game-event listeners once per visible period, guarded by
 * IsShow. Those events schedule a refresh 0.2 seconds later. Restoring the saved tab and type is
 * deferred through Invoke into DelayShowTopBar, which also opens the shared top bar.
 */
using UnityEngine;
using System.Collections.Generic;
using RENNOTIA;

public class BSBagPanel : PanelBase
{
    #region public success
    /// <summary>
    /// Tab toggles, indexed in step with m_SubPanels; each toggle's object name is its index, and
    /// tabs 1 to 3 are locked below the role level thresholds in UIConfig.
    /// </summary>
    public UIToggle[] mToggles;

    public GameObject[] m_SubPanels;

    public GameObject mSpriteHintStrong;
    public GameObject mSpriteHintRefine;
    public GameObject mSpriteHintTupo;

    /// <summary>
    /// Static, so the last opened tab survives closing the panel and is restored by
    /// DelayShowTopBar; it must stay a valid index into mToggles.
    /// </summary>
    public static int sCurPage;

    /// <summary>
    /// One hint sprite per type slot 0 to 3, set from the card scan in RerfshHint.
    /// </summary>
    public GameObject[] mSpriteHintTypes;

    #endregion

    #region private success
    private CommonTopBar m_CommonTopBar;

    public BSSubRefine mSubRefine;
    #endregion

    /// <summary>
    /// Backing data for the list view, in GeBagBingshu sort order; mSelitem indexes into it.
    /// </summary>
    private List<RENNOTIA.BingshuItem.BingshuItemData> BingShuDataGroup = new List<RENNOTIA.BingshuItem.BingshuItemData>();
    private int DefaultItemNum = 10;

    /// <summary>
    /// Static current small-category filter, also used as the index into mTypeToggles.
    /// </summary>
    public static int mBingShuType = 0;


    public UIToggle[] mTypeToggles;

    public GameObject mCirleEffect;

    public GameObject m_spriteCurrItem;

    /// <summary>
    /// Keeps listener registration balanced when Show or Hide is called more than once in a row.
    /// </summary>
    private bool IsShow;

    /// <summary>
    /// Position of the selected entry in BingShuDataGroup; -1 until OnItemClick first runs, and
    /// RefshData indexes with it directly.
    /// </summary>
    public static int mSelitem = -1;
    #region ToggleClick
    /// <summary>
    /// The clicked toggle's name is parsed as the tab index, and nOperateType is that index minus
    /// one, so the details tab gives -1. For a locked tab, the toggle is switched off and every
    /// toggle is reset to match whichever sub-panel is still active, so the previous tab stays lit.
    /// Example: below the upgrade level, clicking tab 1 while tab 0 is shown leaves only toggle 0
    /// on.
    /// </summary>
    public void OnToggleStateChange(GameObject obj)
    {
        UpgradeToggleState();

        // int.Parse throws if a toggle's name is not a number.
        int nIndex = int.Parse(obj.name);
        sCurPage = nIndex;
        BSDataMgr.nOperateType = nIndex - 1;

        if (nIndex == 1 && UIConfig.LVL_Bingshu_Uprade > MainRole.Instance.level)
        {
            mToggles[1].value = false;
            for (int i = 0; i < m_SubPanels.Length; i++)
            {
                UIToggle tog = mToggles[i].GetComponent<UIToggle>();
                tog.value = m_SubPanels[i].activeSelf;
            }
            Tips.SetTipsText(string.Format("等级{0}级开放", UIConfig.LVL_Bingshu_Uprade));
            return;
        }
        if (nIndex == 2 && UIConfig.LVL_Bingshu_JinLian > MainRole.Instance.level)
        {
            mToggles[2].value = false;
            for (int i = 0; i < m_SubPanels.Length; i++)
            {
                UIToggle tog = mToggles[i].GetComponent<UIToggle>();
                tog.value = m_SubPanels[i].activeSelf;
            }
            Tips.SetTipsText(string.Format("等级{0}级开放", UIConfig.LVL_Bingshu_JinLian));
            return;
        }
        if (nIndex == 3 && UIConfig.LVL_Bingshu_TuPo > MainRole.Instance.level)
        {
            mToggles[3].value = false;
            for (int i = 0; i < m_SubPanels.Length; i++)
            {
                UIToggle tog = mToggles[i].GetComponent<UIToggle>();
                tog.value = m_SubPanels[i].activeSelf;
            }
            Tips.SetTipsText(string.Format("等级{0}级开放", UIConfig.LVL_Bingshu_TuPo));
            return;
        }
        UIToggle toggle = obj.GetComponent<UIToggle>();
        // Exactly the sub-panel whose index equals the tab index is activated; all others are
        // hidden.
        for (int i = 0; i < m_SubPanels.Length; i++)
        {
            m_SubPanels[i].SetActive(i == nIndex);
        }

        RerfshHint();
    }

    public void OnToggleStateChangeType(GameObject obj)
    {
        int index = mBingShuType;

        // When parsing fails, TryParse sets mBingShuType to 0, so the type-0 check runs instead.
        int.TryParse(obj.name, out mBingShuType);

        // A type with no items is refused: the previous type is put back and the toggles are
        // resynced to it, leaving the list unchanged.
        if (GeBagBingshu(mBingShuType).Count > 0)
        {
            InitData(mBingShuType);
        }
        else
        {
            Tips.SetTipsText("没有该类型宝物");
            mBingShuType = index;

            for (int i = 0; i < mTypeToggles.Length; i++)
            {
                mTypeToggles[i].value = i == mBingShuType;
            }
        }

    }
    #endregion

    #region RefshData
    /// <summary>
    /// Hides all three action hints, then shows each one only for the selected item and only when
    /// it is equipped (mRoleID nonzero).
    /// </summary>
    private void RerfshHint()
    {

        mSpriteHintStrong.SetActive(false);
        mSpriteHintRefine.SetActive(false);
        mSpriteHintTupo.SetActive(false);
        ItemDataInfo info = BagMgr.Instance.GetItemByIndex(BSDataMgr.mOperatorIndex);
        if (info == null) return;

        if (info.ItemEquipAttr.mRoleID != 0)
        {
            mSpriteHintTupo.SetActive(BingShuCheck.Instance.IsCanTupo(info));
            mSpriteHintStrong.SetActive(BingShuCheck.Instance.IsCanStrong(info));
            mSpriteHintRefine.SetActive(BingShuCheck.Instance.IsCanRefine(0, 0));
        }

        List<BaseAttr> ListBaseAttr = CardMgr.Instance.CardList;
        // bTypes[j] covers equipment slot j+4 across all cards. The first card that has that slot
        // filled claims it; if none of the three checks pass, the flag is cleared so a later card
        // can still set it. Example: card A has slot 4 filled but nothing is possible, so
        // bTypes[0] falls back to false; card B has slot 4 refinable, so it becomes true and later
        // cards are skipped.
        bool[] bTypes = { false, false, false, false };
        for (int i = 0; i < ListBaseAttr.Count; i++)
        {
            BaseAttr baseAttr = ListBaseAttr[i];

            for (int j = 0; j < 4; j++)
            {
                if (bTypes[j]) continue;
                if (baseAttr.EquipArray[j + 4] == 0) continue;

                bTypes[j] = true;

                if (BingShuCheck.Instance.IsCanStrong(baseAttr.ResID, j + 4)) continue;
                if (BingShuCheck.Instance.IsCanRefine(baseAttr.ResID, j + 4)) continue;
                if (BingShuCheck.Instance.IsCanTupo(baseAttr.ResID, j + 4)) continue;

                bTypes[j] = false;
            }

        }

        for (int i = 0; i < 4; i++)
        {
            mSpriteHintTypes[i].gameObject.SetActive(bTypes[i]);
        }
    }
    #endregion

    #region SourceItem
    /// <summary>
    /// Opens the source window for the item at the current operator index; it is wired to the
    /// current-item sprite in Awake and does nothing when no item is found.
    /// </summary>
    public void SourceItem(GameObject obj)
    {
        ItemDataInfo itemInfo = BagMgr.Instance.GetItemByIndex(BSDataMgr.mOperatorIndex);
        if (itemInfo != null)
        {
            sourceWindow.ShowSourceItem(itemInfo.ItemID);
        }
    }
    #endregion
    void Awake()
    {
        UIEventListener.Get(m_spriteCurrItem).onClick += SourceItem;
    }

    // Use this for initialization
    void Start()
    {
    }

    #region UIActive

    /// <summary>
    /// base.Show always receives true, whatever is passed in; listeners and state restoration run
    /// only on the hidden-to-shown transition.
    /// </summary>
    public override void Show(bool enable)
    {
        base.Show(true);

        SetRendereActive(true);
        if (!IsShow)
        {
            IsShow = true;
            OnEnableShow();
        }
    }


    /// <summary>
    /// Mirrors Show: listeners are removed only when IsShow was set, so they are never removed
    /// twice.
    /// </summary>
    public override void Hide(bool disable)
    {
        base.Hide(false);

        SetRendereActive(false);
        if (IsShow)
        {
            IsShow = false;
            OnDisableShow();
        }
    }

    #endregion

    #region Event
    private void OnEnableShow()
    {
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_BINGSHU_STRONG, OnBingshuStrong);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_BINGSHU_TUPO, OnBingshuTupo);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_BINGSHU_JINGLIAN, OnBingshuJinglian);

        // A saved type of 0 is replaced by the first type from 0 to 3 that has items; type 0 wins
        // when it has any. A nonzero saved type is kept as is.
        if (mBingShuType == 0)
        {
            for (int i = 0; i < 4; i++)
            {
                if (GeBagBingshu(i).Count > 0)
                {
                    mBingShuType = i;
                    break;
                }
            }
        }

        // Defers top-bar creation and toggle restoration to a later update rather than running
        // them inside Show.
        Invoke("DelayShowTopBar", 0.001f);
    }

    private void OnDisableShow()
    {
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_BINGSHU_STRONG, OnBingshuStrong);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_BINGSHU_TUPO, OnBingshuTupo);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_BINGSHU_JINGLIAN, OnBingshuJinglian);
    }


    /// <summary>
    /// Sets the visual state of tabs 1 to 3 using the same three level thresholds that
    /// OnToggleStateChange enforces, so locked tabs look disabled before they are clicked.
    /// </summary>
    void UpgradeToggleState()
    {
        UIButton btn = null;
        if (UIConfig.LVL_Bingshu_Uprade > MainRole.Instance.level)
        {
            btn = mToggles[1].GetComponent<UIButton>();
            btn.SetState(UIButtonColor.State.Disabled, true);
        }
        else
        {
            btn = mToggles[1].GetComponent<UIButton>();
            btn.SetState(UIButtonColor.State.Normal, true);
        }
        if (UIConfig.LVL_Bingshu_JinLian > MainRole.Instance.level)
        {
            btn = mToggles[2].GetComponent<UIButton>();
            btn.SetState(UIButtonColor.State.Disabled, true);
        }
        else
        {
            btn = mToggles[2].GetComponent<UIButton>();
            btn.SetState(UIButtonColor.State.Normal, true);
        }
        if (UIConfig.LVL_Bingshu_TuPo > MainRole.Instance.level)
        {
            btn = mToggles[3].GetComponent<UIButton>();
            btn.SetState(UIButtonColor.State.Disabled, true);
        }
        else
        {
            btn = mToggles[3].GetComponent<UIButton>();
            btn.SetState(UIButtonColor.State.Normal, true);
        }
    }


    /// <summary>
    /// Strengthening only refreshes the selected entry; the two events below rebuild the whole list
    /// through ResfshInitData, which also drops entries whose bag item no longer exists.
    /// </summary>
    private void OnBingshuStrong(GameEvent ge, EventParameter parameter)
    {
        Invoke("RefshData", 0.2f);
    }

    private void OnBingshuTupo(GameEvent ge, EventParameter parameter)
    {
        Invoke("ResfshInitData", 0.2f);
    }
    private void OnBingshuJinglian(GameEvent ge, EventParameter parameter)
    {
        Invoke("ResfshInitData", 0.2f);
    }



    /// <summary>
    /// Tabs are restored before types because OnToggleStateChangeType leads to InitData and
    /// OnItemClick, which refresh only the sub-panel that is already active. Both sCurPage and
    /// mBingShuType must be in range for their toggle arrays.
    /// </summary>
    void DelayShowTopBar()
    {
        m_CommonTopBar = (CommonTopBar)MainPanelMgr.Instance.ShowDialog("CommonTopBar");

        for (int i = 0; i < mToggles.Length; i++)
        {
            mToggles[i].value = i == sCurPage;
        }
        OnToggleStateChange(mToggles[sCurPage].gameObject);

        for (int i = 0; i < mTypeToggles.Length; i++)
        {
            mTypeToggles[i].value = i == mBingShuType;
        }
        OnToggleStateChangeType(mTypeToggles[mBingShuType].gameObject);

        GuidDataMgr.SendMsgToGuideMgr("BSBagPanel");
    }

    public override void OnReturnPrePanel(bool hasEffect)
    {
        OnBack();
    }

    /// <summary>
    /// m_CommonTopBar is assigned only in DelayShowTopBar. When there is no previous panel to
    /// return to, the main UI panel is shown instead.
    /// </summary>
    public void OnBack()
    {
        m_CommonTopBar.Hide();
        if (!MainPanelMgr.Instance.ReturnPrePanel())
        {
            MainPanelMgr.Instance.ShowPanel("PanelMainUI");
        }
    }

    public override string getPanelName()
    {
        return "宝物";
    }
    #endregion

    #region LoadItem
    /// <summary>
    /// Returns a fresh instance of the loaded prefab, or null when loading fails.
    /// </summary>
    GameObject InstantiateResource(string strPrefab)
    {
        GameObject objResource = CoreEntry.gResLoader.Load(strPrefab, 0.0f, string.Empty, true) as GameObject;
        if (null == objResource)
            return null;
        // Clone the resource so that we WILL NOT spoil the original resource
        objResource = (GameObject)GameObject.Instantiate(objResource);
        return objResource;
    }

    /// <summary>
    /// Parents the new entry under the grid with zero local position and unit scale, and renames it
    /// to "item".
    /// </summary>
    GameObject LoadItem(GameObject grid)
    {
        string strPrefab = "item";
        GameObject heroItem = InstantiateResource("UI/Prefabs/Bingshu/BingshuItemBag");

        if (null != heroItem)
        {
            heroItem.transform.parent = grid.transform;
            heroItem.transform.localPosition = Vector3.zero;
            heroItem.transform.localScale = Vector3.one;
            heroItem.name = strPrefab;
        }

        return heroItem;
    }


    #endregion

    #region RefshData

    /// <summary>
    /// Swaps in fresh bag data for the entry at mSelitem only and then pushes the whole list to the
    /// view; the data is left unchanged if the item has left the bag.
    /// </summary>
    public void RefshData()
    {
        BingshuItem.BingshuItemData itemData = BingShuDataGroup[mSelitem];
        ItemDataInfo info = BagMgr.Instance.GetItemByIndex(BSDataMgr.mOperatorIndex);
        if (info != null)
        {
            itemData.itemData = info;
            mItemDragParent.UpdateShowData(BingShuDataGroup);
        }

        RerfshHint();

    }

    #endregion

    #region SortByBag
    /// <summary>
    /// The comparison chain is negated on return, so the order is descending: equipped items first,
    /// then higher quality, higher ItemID, star level, refine level and level. Example: a
    /// unequipped and b equipped gives nCon -1, which returns 1, so a sorts after b. Items equal on
    /// every key compare as 0.
    /// </summary>
    public static int SortByBag(ItemDataInfo a, ItemDataInfo b)
    {
        int nCon = 1;
        if (a.ItemEquipAttr.mRoleID == 0 && b.ItemEquipAttr.mRoleID != 0)
        {
            nCon = -1;
        }
        else if (a.ItemEquipAttr.mRoleID != 0 && b.ItemEquipAttr.mRoleID == 0)
        {
            nCon = 1;
        }
        else if (a.ItemQuality < b.ItemQuality)
        {
            nCon = -1;
        }
        else if (a.ItemQuality > b.ItemQuality)
        {
            nCon = 1;
        }
        else if (a.ItemID < b.ItemID)
        {
            nCon = -1;
        }
        else if (a.ItemID > b.ItemID)
        {
            nCon = 1;
        }
        else if (a.ItemEquipAttr.mStarLevel < b.ItemEquipAttr.mStarLevel)
        {
            nCon = -1;
        }
        else if (a.ItemEquipAttr.mStarLevel > b.ItemEquipAttr.mStarLevel)
        {
            nCon = 1;
        }
        else if (a.ItemEquipAttr.mRefineLevel < b.ItemEquipAttr.mRefineLevel)
        {
            nCon = -1;
        }
        else if (a.ItemEquipAttr.mRefineLevel > b.ItemEquipAttr.mRefineLevel)
        {
            nCon = 1;
        }
        else if (a.ItemEquipAttr.mLevel < b.ItemEquipAttr.mLevel)
        {
            nCon = -1;
        }
        else if (a.ItemEquipAttr.mLevel > b.ItemEquipAttr.mLevel)
        {
            nCon = 1;
        }
        else
        {
            nCon = 0;
        }
        return -nCon;
    }
    #endregion

    #region GeBagBingshu
    /// <summary>
    /// Builds a new list on each call from the bag's bingshu items, skipping the EXP subcategory
    /// and any item whose SmallCategory is not type, then sorts it with SortByBag.
    /// </summary>
    public static List<ItemDataInfo> GeBagBingshu(int type = 0)
    {
        List<ItemDataInfo> itemList = BagMgr.Instance.GetItemListByType(ITEMTYPE.ITEMTYPE_BINGSHU);
        List<ItemDataInfo> newItemList = new List<ItemDataInfo>();

        for (int i = 0; i < itemList.Count; i++)
        {
            ItemDataInfo info = itemList[i];
            if (info.SmallCategory == (int)ITEMTYPE_SUB_BINGSHU.ITEMTYPE_SUB_BINGSHU_EXP) continue;
            if (info.SmallCategory != type) continue;

            newItemList.Add(info);
        }

        newItemList.Sort(SortByBag);

        return newItemList;
    }


    #endregion


    #region ChildItemPrefab
    /// <summary>
    /// Loads the entry prefab on every access without instantiating it; DragParent receives it as
    /// the template.
    /// </summary>
    GameObject ChildItemPrefab
    {
        get
        {
            return CoreEntry.gResLoader.Load("UI/Prefabs/Bingshu/BingshuItemBag", 0.0f, string.Empty, true) as GameObject;
        }
    }
    #endregion

    #region InitData

    /// <summary>
    /// Rebuilds BingShuDataGroup from scratch with the first entry preselected, hands it to the
    /// view, then clicks the first entry so the operator index and sub-panels match. An empty type
    /// leaves no selection change.
    /// </summary>
    public void InitData(int type = 0)
    {
        List<ItemDataInfo> list = GeBagBingshu(type);

        BingShuDataGroup.Clear();

        for (int index = 0; index < list.Count; ++index)
        {
            RENNOTIA.BingshuItem.BingshuItemData bingShuData = new RENNOTIA.BingshuItem.BingshuItemData();
            bingShuData.IsSelect = index == 0;

            bingShuData.IsBingShuSelectItem = false;

            bingShuData.itemData = list[index];

            // StarActive is set only for items with a star level above 0.
            bingShuData.StarActive = list[index].ItemEquipAttr.mStarLevel > 0; ;

            bingShuData.ItemClickCallBack = OnItemClick;

            bingShuData.ItemIndex = list[index].Index;

            BingShuDataGroup.Add(bingShuData);
        }

        mItemDragParent.Init(ChildItemPrefab, DefaultItemNum, BingShuDataGroup, 0, 115, 1);

        if (BingShuDataGroup.Count > 0)
        {
            OnItemClick(BingShuDataGroup[0].ItemIndex);
        }

        mSubRefine.mIconContain.InitData();
    }
    #endregion

    #region ResfshInitData
    /// <summary>
    /// Walks backwards so RemoveAt does not skip the entry after a removed one; surviving entries
    /// get fresh bag data.
    /// </summary>
    public void ResfshInitData()
    {
        for (int i = BingShuDataGroup.Count - 1; i >= 0; i--)
        {
            RENNOTIA.BingshuItem.BingshuItemData bingShuData = BingShuDataGroup[i];

            ItemDataInfo itemInfo = BagMgr.Instance.GetItemByIndex(bingShuData.ItemIndex);
            if (itemInfo == null)
            {
                BingShuDataGroup.RemoveAt(i);
                continue;
            }
            bingShuData.StarActive = itemInfo.ItemEquipAttr.mStarLevel > 0;
            bingShuData.itemData = itemInfo;
        }

        mItemDragParent.Init(ChildItemPrefab, DefaultItemNum, BingShuDataGroup, 0, 115, 1);

        if (BingShuDataGroup.Count > 0)
        {
            // Reselects by the stored operator index rather than the first entry, so the user
            // stays on the same item after an action.
            OnItemClick(BSDataMgr.mOperatorIndex);
        }

        RerfshHint();
    }
    #endregion

    /// <summary>
    /// Linear search by bag index; when the index is not found it returns 0, the first position.
    /// </summary>
    private int GetArrayIndex(ulong index)
    {
        for (int i = 0; i < BingShuDataGroup.Count; i++)
        {
            BingshuItem.BingshuItemData itemData = BingShuDataGroup[i];
            if (itemData.ItemIndex == index)
            {
                return i;
            }
        }

        return 0;
    }

    /// <summary>
    /// Marks only entries whose bag index matches as selected, then stores that index before the
    /// active sub-panel's ShowInfo runs. m_SubPanels 0 to 3 must carry the details, strong, refine
    /// and tupo components in that order; inactive pages are skipped.
    /// </summary>
    public void OnItemClick(ulong index)
    {
        mSelitem = GetArrayIndex(index);

        for (int i = 0; i < BingShuDataGroup.Count; ++i)
        {
            RENNOTIA.BingshuItem.BingshuItemData itemData = BingShuDataGroup[i];
            itemData.IsSelect = (itemData.ItemIndex == index) ? true : false;
        }

        mItemDragParent.UpdateShowData(BingShuDataGroup);

        BSDataMgr.mOperatorIndex = index;

        BSSubDetails detailPage = m_SubPanels[0].GetComponent<BSSubDetails>();
        if (detailPage != null && detailPage.gameObject.activeSelf)
        {
            detailPage.ShowInfo();
        }

        BSSubStrong strongPage = m_SubPanels[1].GetComponent<BSSubStrong>();
        if (strongPage != null && strongPage.gameObject.activeSelf)
        {
            strongPage.ShowInfo();
        }

        BSSubRefine refinePage = m_SubPanels[2].GetComponent<BSSubRefine>();
        if (refinePage != null && refinePage.gameObject.activeSelf)
        {
            refinePage.ShowInfo();
        }

        BSSubTupo tupoPage = m_SubPanels[3].GetComponent<BSSubTupo>();
        if (tupoPage != null && tupoPage.gameObject.activeSelf)
        {
            tupoPage.ShowInfo();
        }

        RerfshHint();
    }

    public void OnReturn()
    {
        if (!MainPanelMgr.Instance.ReturnPrePanel())
        {
            MainPanelMgr.Instance.ShowPanel("PanelMainUI");
        }
    }

    /// <summary>
    /// Breakthrough is refused when the star level has reached the number of entries for the item's
    /// quality. Example: with 5 entries, star 4 can proceed but star 5 shows the tip. The panel
    /// opens only when the list is not empty.
    /// </summary>
    public void OnTuPo()
    {
        ItemDataInfo info = BagMgr.Instance.GetItemByIndex(BSDataMgr.mOperatorIndex);
        if (info == null) return;

        EquipTupoDataInfo dataInfo = EquipTupoMgr.Instance.mDataDic[info.ItemQuality];

        int nStarLv = info.ItemEquipAttr.mStarLevel;

        if (dataInfo.mEquipDataInfo.Count > nStarLv)
        {

        }
        else
        {
            Tips.SetTipsText("该装备不能再突破了!");
            return;
        }

        if (BingShuDataGroup.Count > 0)
        {
            MainPanelMgr.Instance.ShowPanel("BSTupoPanel");
        }
    }

    /// <summary>
    /// List view fed by BingShuDataGroup through Init on rebuilds and UpdateShowData on selection
    /// or data changes.
    /// </summary>
    public DragParent mItemDragParent;
}
