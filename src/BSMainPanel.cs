/*
 * Drives a panel with a card list, four equipment slots for the selected card, and five tabbed
 * sub-panels (indices 0–4) that are instantiated from prefabs the first time they are shown.
 * Selection lives in BSDataMgr: CurCardItemID picks the card, nSelIndex picks the slot
 * (EquipArray[nSelIndex + 4]), nOperateType picks the tab, and mOperatorIndex keeps what
 * GetItemIdBySelIndex returns for that slot. Show registers game-event handlers and schedules
 * DelayShowTopBar, which opens the saved tab; Hide removes those handlers. Card clicks, slot
 * clicks and events all end in ResfshHint, ShowEquipInfo and ShowSelectEquipInfo, and
 * ShowSelectEquipInfo finishes with SetToggleBoxClick, which turns the tab colliders on or off
 * depending on whether a slot is filled.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BSMainPanel : PanelBase
{  
    /// <summary>
    /// Both arrays are indexed by operate type, so toggle i belongs to sub-panel i; code below
    /// assumes five entries, with index 4 as the last toggle.
    /// </summary>
    public UIToggle[] mToggles;
    /// <summary>
    /// Entries stay null until SetSubPanelActive first activates that index; every reader checks
    /// for null or relies on the panel having been created.
    /// </summary>
    public BaseBsSubPanel[] m_SubPanels;
    public GameObject mBackground;
    public UIScrollView mScrollView;
    public UIGrid mGrid;
    private DisplayCardModel mCardModel;
    /// <summary>
    /// Pool of list items; InitData grows it to the card count and hides the surplus instead of
    /// destroying it.
    /// </summary>
    private List<CardItemAux> mCacheItem = new List<CardItemAux>();
    /// <summary>
    /// Assigned in DelayShowTopBar, so OnReturnPrePanel needs that delayed call to have run first.
    /// </summary>
    private CommonTopBar m_CommonTopBar;
    /// <summary>
    /// Four icons for EquipArray slots 4 to 7: icon index = slot - 4.
    /// </summary>
    public RENNOTIA.EquipIcon[] mEquipIcon;
    public GameObject mSpriteHintStrong;
    public GameObject mSpriteHintRefine;
    public GameObject mSpriteHintTupo;
    public GameObject mSpriteHintSuit;
    public GameObject mSpriteHintChange;
    public GameObject mCirleEffect;
    public GameObject m_spriteCurrItem;
    public GameObject SubPanelGrid;

    GameObject BsSubStrongPrefab
    {
        get
        {
            // Loads through the resource loader on each access; SetSubPanelActive reads each of
            // these properties only when it creates a sub-panel.
            return RENNOTIA.CoreEntry.gResLoader.Load("UI/Prefabs/Bingshu/BSSubStrong") as GameObject;
        }
    }

    GameObject BsRefinePrefab
    {
        get
        {
            return RENNOTIA.CoreEntry.gResLoader.Load("UI/Prefabs/Bingshu/BSSubRefine") as GameObject;
        }
    }

    GameObject BsSubTupoPrfab
    {
        get
        {
            return RENNOTIA.CoreEntry.gResLoader.Load("UI/Prefabs/Bingshu/BSSubTupo") as GameObject;
        }
    }

    GameObject BSSubSuitPrefab
    {
        get
        {
            return RENNOTIA.CoreEntry.gResLoader.Load("UI/Prefabs/Bingshu/BSSubSuit") as GameObject;
        }
    }

    GameObject BsSubChangePrefab
    {
        get
        {
            return RENNOTIA.CoreEntry.gResLoader.Load("UI/Prefabs/Bingshu/BSSubChange") as GameObject;
        }
    }

    //父面板也需要进行OnReturnPrePanel 操作
    public override void OnReturnPrePanel(bool hasEffect)
    {
        // The top bar is hidden before navigating; if ReturnPrePanel reports false, the card info
        // panel is opened as a fallback.
        m_CommonTopBar.Hide(true);
        if (!MainPanelMgr.Instance.ReturnPrePanel(true))
        {
            MainPanelMgr.Instance.ShowPanel("PanelCardInfo");
        }
    }

    /// <summary>
    /// Invoked by name from OnEnableShow, so renaming it silently stops the call.
    /// </summary>
    protected void DelayShowTopBar()
    {
        //显示头部 CommonTopBar
        bool isHas = BSDataMgr.isHasBingsu(); //如果默认打开的是强化，没有宝书的情况下会报错
        // Toggle values are synced to nOperateType only when isHasBingsu is true;
        // OnToggleStateChange below runs either way with the saved tab.
        if (isHas)
        {
            for (int i = 0; i < mToggles.Length; i++)
            {
                mToggles[i].value = (BSDataMgr.nOperateType == i ? true : false);

            }
        }
        OnToggleStateChange(mToggles[BSDataMgr.nOperateType].gameObject);

        m_CommonTopBar = MainPanelMgr.Instance.ShowDialog("CommonTopBar") as CommonTopBar;
    }

    public override string getPanelName()
    {
        return "宝物";
    }

    /// <summary>
    /// Receives the clicked toggle's GameObject; the tab index comes from its name, e.g. a name
    /// starting "02" gives type 2. Names must start with two characters, and if they are not a
    /// number the method returns after refreshing toggle states.
    /// </summary>
    public void OnToggleStateChange(GameObject obj)
    {
        UpgradeToggleState();
        int type = 0;
        if (!int.TryParse(obj.name.Substring(0, 2), out type))
        {
            return;
        }
        // nOperateType and the hints are updated before the level check, so a refused tab still
        // leaves nOperateType at the clicked type.
        BSDataMgr.nOperateType = type;
        ResfshHint();

        //判断是否解锁该功能
        if (type == 0 && RENNOTIA.UIConfig.LVL_Bingshu_Uprade > RENNOTIA.MainRole.Instance.level)
        {
            for (int i = 0; i < m_SubPanels.Length; i++)
            {
                var toggle = mToggles[i].GetComponent<UIToggle>();
                toggle.value = m_SubPanels[i] != null && m_SubPanels[i].IsRenderActive;
            }

            RENNOTIA.Tips.SetTipsText(string.Format("等级{0}级开放", RENNOTIA.UIConfig.LVL_Bingshu_Uprade), "OnToggleStateChange");
            return;
        }
        else if (type == 1 && RENNOTIA.UIConfig.LVL_Bingshu_JinLian > RENNOTIA.MainRole.Instance.level)
        {
            for (int i = 0; i < m_SubPanels.Length; i++)
            {
                var toggle = mToggles[i].GetComponent<UIToggle>();
                toggle.value = m_SubPanels[i] != null && m_SubPanels[i].IsRenderActive;
            }
            RENNOTIA.Tips.SetTipsText(string.Format("等级{0}级开放", RENNOTIA.UIConfig.LVL_Bingshu_JinLian), "OnToggleStateChange");
            return;
        }
        else if (type == 2 && RENNOTIA.UIConfig.LVL_Bingshu_TuPo > RENNOTIA.MainRole.Instance.level)
        {
            for (int i = 0; i < m_SubPanels.Length; i++)
            {
                var toggle = mToggles[i].GetComponent<UIToggle>();
                toggle.value = m_SubPanels[i] != null && m_SubPanels[i].IsRenderActive;
            }
            RENNOTIA.Tips.SetTipsText(string.Format("等级{0}级开放", RENNOTIA.UIConfig.LVL_Bingshu_TuPo), "OnToggleStateChange");
            return;
        }

        var toggleIn = obj.GetComponent<UIToggle>();

        // Exactly one sub-panel is rendered afterwards; the others are hidden but kept.
        for (int i = 0; i < m_SubPanels.Length; i++)
        {
            SetSubPanelActive(i == type, i);
        }

        //还需要判断卡牌们是否已经解锁可以操作
        ShowEquipInfo();
    }

    /// <summary>
    /// Creates the sub-panel for panelIndex lazily under SubPanelGrid only when activating;
    /// deactivating a panel that was never created does nothing.
    /// </summary>
    void SetSubPanelActive(bool isActive, int panelIndex)
    {
        if (isActive && m_SubPanels[panelIndex] == null)
        {
            GameObject subPanelPrefab = null;
            switch (panelIndex)
            {
                case 0:
                    {
                        subPanelPrefab = BsSubStrongPrefab;
                    }
                    break;
                case 1:
                    {
                        subPanelPrefab = BsRefinePrefab;
                    }
                    break;
                case 2:
                    {
                        subPanelPrefab = BsSubTupoPrfab;
                    }
                    break;
                case 3:
                    {
                        subPanelPrefab = BSSubSuitPrefab;
                    }
                    break;
                case 4:
                    {
                        subPanelPrefab = BsSubChangePrefab;
                    }
                    break;
            }
            // NGUITools.AddChild places the new child at the parent's origin, so the next line
            // restores the offset stored in the prefab.
            m_SubPanels[panelIndex] = NGUITools.AddChild(SubPanelGrid, subPanelPrefab).GetComponent<BaseBsSubPanel>();
            m_SubPanels[panelIndex].transform.localPosition = subPanelPrefab.transform.localPosition; //修正下位置为Prefab位置
        }

        if (m_SubPanels[panelIndex] != null)
        {
            m_SubPanels[panelIndex].SetRenderActive(isActive);
        }
    }
    /// <summary>
    /// 打开面板的时候，而且都有放大效果
    /// </summary>
    public void StartTweenScale()
    {      

        // InitData runs before the scale tween so the list is filled while the window grows from
        // the "ScaleContainer" child.
        InitData();
        StartTweenScaleShow(gameObject.transform.FindChild("ScaleContainer").gameObject, OnWindowShowFinish);
    }

    private void OnWindowShowFinish(GameObject obj)
    {

    }

    /// <summary>
    /// Rebuilds the card list from the sorted card list. Example: 5 pooled items and 3 cards create
    /// nothing, hide items 3 and 4, and assign cards to items 0 to 2.
    /// </summary>
    public void InitData()
    {
        List<RENNOTIA.BaseAttr> baseAttrList = new List<RENNOTIA.BaseAttr>();
        baseAttrList = PanelCardTeam.sortCardList(RENNOTIA.CardMgr.Instance.CardList);

        for (int i = mCacheItem.Count; i < baseAttrList.Count; i++)
        {
            // New items are named by their pool index and route clicks to ItemOnClick.
            GameObject obj = NGUITools.AddChild(mGrid.gameObject, (GameObject)RENNOTIA.CoreEntry.gResLoader.Load("UI/Prefabs/Equip/cardItemAux"));
            obj.name = string.Format("CardItemAux{0}", i);
            CardItemAux cardItemAux = obj.GetComponent<CardItemAux>();
            cardItemAux.registerItemOnClick(new CardItemAux.ItemOnClickDelegate(this.ItemOnClick));
            mCacheItem.Add(cardItemAux);
        }

        for (int i = baseAttrList.Count; i < mCacheItem.Count; i++)
        {
            mCacheItem[i].gameObject.SetActive(false);
        }

        for (int i = 0; i < baseAttrList.Count; i++)
        {
            mCacheItem[i].CardAttr = baseAttrList[i] ;
        }

        // The grid repositions later, which is why the selection is restored in a coroutine that
        // first waits a frame.
        mGrid.repositionNow = true;
        mScrollView.ResetPosition();
        // Started by name, so OnDisplaySelectItem must keep its name.
        StartCoroutine("OnDisplaySelectItem");
        UpgradeToggleState();
    }

    /// <summary>
    /// Only toggles 0 to 2 have level gates; each is set to Disabled when its configured level
    /// exceeds the player's level, otherwise Normal, and toggles 3 and 4 are left as they are.
    /// </summary>
    void UpgradeToggleState()
    {
        UIButton but = null;
        if (RENNOTIA.UIConfig.LVL_Bingshu_Uprade > RENNOTIA.MainRole.Instance.level)
        {
            but = mToggles[0].GetComponent<UIButton>();
            but.SetState(UIButtonColor.State.Disabled, true);
        }
        else
        {
            but = mToggles[0].GetComponent<UIButton>();
            but.SetState(UIButtonColor.State.Normal, true);
        }
        if (RENNOTIA.UIConfig.LVL_Bingshu_JinLian > RENNOTIA.MainRole.Instance.level)
        {
            but = mToggles[1].GetComponent<UIButton>();
            but.SetState(UIButtonColor.State.Disabled, true);
        }
        else
        {
            but = mToggles[1].GetComponent<UIButton>();
            but.SetState(UIButtonColor.State.Normal, true);
        }
        if (RENNOTIA.UIConfig.LVL_Bingshu_TuPo > RENNOTIA.MainRole.Instance.level)
        {
            but = mToggles[2].GetComponent<UIButton>();
            but.SetState(UIButtonColor.State.Disabled, true);
        }
        else
        {
            but = mToggles[2].GetComponent<UIButton>();
            but.SetState(UIButtonColor.State.Normal, true);
        }
    }

    public IEnumerator OnDisplaySelectItem()
    {
        // Waits one frame so the grid's pending reposition happens before scrolling.
        yield return 0;
        int mDefSelRole = BSDataMgr.Instance.CurCardItemID;
        for (int i = 0; i < mCacheItem.Count; i++)
        {
            mCacheItem[i].highLight.SetActive(false);
            // Every pooled item is checked, including hidden ones, against the saved card id.
            if (mCacheItem[i].CardAttr.ResID == mDefSelRole)
            {
                ShowCardModel(mCacheItem[i]);
                // Scrolls by row index times row height, e.g. item 3 with cellHeight 100 moves by
                // 300, then clamps the view inside its bounds.
                mScrollView.MoveRelative(new Vector3(0, i * mGrid.cellHeight));
                mScrollView.RestrictWithinBounds(true, mScrollView.canMoveHorizontally, mScrollView.canMoveVertically);
                mCacheItem[i].highLight.SetActive(true);
            }
        }
    }


    /// <summary>
    /// Highlights only the clicked item; the model is reloaded only when the card actually changes,
    /// but slot selection, hints and icons are refreshed on every click.
    /// </summary>
    public void ItemOnClick(CardItemAux cardAttr)
    {
        for (int i = 0; i < mCacheItem.Count; i++)
        {
            CardItemAux item = mCacheItem[i];
            item.highLight.SetActive(false);
        }

        cardAttr.highLight.SetActive(true);
        int lastResID = cardAttr.CardResID;
        if (cardAttr.CardResID != BSDataMgr.Instance.CurCardItemID)
        {
            BSDataMgr.Instance.CurCardItemID = cardAttr.CardResID;
            ShowCardModel(cardAttr);
        }

        BSDataMgr.mOperatorIndex = BSDataMgr.GetItemIdBySelIndex();
        ShowSelectEquipInfo();
        ResfshHint();

        ShowEquipInfo();
    }


    void ShowCardModel(CardItemAux cardAttr)
    {
        // The model path gets the "_JQ" suffix before loading.
        mCardModel.changeModel(cardAttr.CardAttr.CreatureDisplayDesc.modelPath + "_JQ");
        ShowEquipInfo();
        ShowSelectEquipInfo();
    }

    private void OnHideFinish(GameObject obj)
    {
        this.gameObject.SetActive(false);
    }

    public void OnReturn(GameObject obj)
    {
        this.gameObject.SetActive(false);
    }

    public void SourceItem(GameObject obj)
    {
        // mOperatorIndex is used as the bag lookup key; nothing opens when the lookup returns
        // null.
        RENNOTIA.ItemDataInfo item = RENNOTIA.BagMgr.Instance.GetItemByIndex(BSDataMgr.mOperatorIndex);
        if (item != null)
        {
            RENNOTIA.sourceWindow.ShowSourceItem(item.ItemID);
        }
    }

    void Awake()
    {
        mCardModel = GetComponent<DisplayCardModel>();
        // Hard-coded to four, so mEquipIcon needs at least four entries.
        for (int i = 0; i < 4; i++)
        {
            UIEventListener.Get(mEquipIcon[i].gameObject).onClick += OnItemIconClick;
        }
        UIEventListener.Get(m_spriteCurrItem).onClick += SourceItem;
    }
    #region 状态更新
    /// <summary>
    /// The argument is ignored: base.Show always gets true and base.Hide always gets false; Show
    /// registers the event handlers that Hide removes.
    /// </summary>
    public override void Show(bool active)
    {
        base.Show(true);
        SetRendereActive(true);
        OnEnableShow();
    }

    public override void Hide(bool disable)
    {
        base.Hide(false);
        SetRendereActive(false);
        OnDisableShow();
    }
    private void OnEnableShow()
    {
        InitData();
        // Each handler added here has a matching RemoveListener in OnDisableShow; keep the two
        // lists in step.
        RENNOTIA.CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_UI_EQUIP_CHANGE, OnEventResfshChange);
        RENNOTIA.CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_BINGSHU_STRONG, OnEventResfsh);
        RENNOTIA.CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_BINGSHU_JINGLIAN, OnEventResfsh);
        RENNOTIA.CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_BINGSHU_TUPO, OnEventResfsh);
        RENNOTIA.CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_MAINROLE_PROPERTY, OnEventResfsh);
        RENNOTIA.CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_BINGSHU_SUITEFFECT, onEventBingShuSuitEffect);
        // Both calls are by method name with short delays, so these methods run after this frame's
        // setup rather than inside Show.
        Invoke("DelayShowTopBar", 0.001f);
        Invoke("RegisterGuidePanel", 0.01f);
    }

    private void OnDisableShow()
    {
        RENNOTIA.CoreEntry.gEventMgr.RemoveListener(RENNOTIA.GameEvent.GE_UI_EQUIP_CHANGE, OnEventResfshChange);
        RENNOTIA.CoreEntry.gEventMgr.RemoveListener(RENNOTIA.GameEvent.GE_MSG_BINGSHU_STRONG, OnEventResfsh);
        RENNOTIA.CoreEntry.gEventMgr.RemoveListener(RENNOTIA.GameEvent.GE_MSG_BINGSHU_JINGLIAN, OnEventResfsh);
        RENNOTIA.CoreEntry.gEventMgr.RemoveListener(RENNOTIA.GameEvent.GE_MSG_BINGSHU_TUPO, OnEventResfsh);
        RENNOTIA.CoreEntry.gEventMgr.RemoveListener(RENNOTIA.GameEvent.GE_MSG_MAINROLE_PROPERTY, OnEventResfsh);
        RENNOTIA.CoreEntry.gEventMgr.RemoveListener(RENNOTIA.GameEvent.GE_MSG_BINGSHU_SUITEFFECT, onEventBingShuSuitEffect);
    }
    #endregion
    void RegisterGuidePanel()
    {
        GuidDataMgr.SendMsgToGuideMgr("BSMainPanel");
    }

    /// <summary>
    /// A null parameter only hides the four suit effect markers; any other parameter triggers a
    /// full slot redraw.
    /// </summary>
    public void onEventBingShuSuitEffect(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter paramter)
    {
        if (paramter == null)
        {
            for (int i = 4; i < 8; ++i)
            {
                int index = i - 4;
                mEquipIcon[index].mSuitEffectContainer.SetActive(false);
            }
            return;
        }

        ShowEquipInfo();
    }

    /// <summary>
    /// Saved so ShowTipsChangeValue, invoked 1.5 s later, can show the power change after the suit
    /// text tip.
    /// </summary>
    int fromValue = 0, toValue = 0;
    /// <summary>
    /// Expects msgParameter to be an MsgData_sPetEquipChange with at least one unit; only items[0]
    /// is examined.
    /// </summary>
    public void OnEventResfshChange(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter paramter)
    {
        OnEventResfsh(ge, paramter);
        RENNOTIA.MsgData_sPetEquipChange msg = paramter.msgParameter as RENNOTIA.MsgData_sPetEquipChange;
        RENNOTIA.MsgData_petEquipChangeUnit unitInfo = msg.items[0];
        fromValue = paramter.intParameter1;
        toValue = paramter.intParameter2;

        RENNOTIA.CoreEntry.gEventMgr.TriggerEvent(RENNOTIA.GameEvent.GE_UI_PANEL_CONNECT_SUCCESS, null);
        // An unequip (old guid set, new guid 0) shows only the power change and skips the suit
        // text.
        if (unitInfo.olditemguid != 0 && unitInfo.newitemguid == 0)
        {
            //脱装备,考虑卸下宝书
            RENNOTIA.Tips.SetTipsPowerChangeValue(fromValue, toValue);
            return;
        }
        RENNOTIA.BaseAttr eqdInfo = BSDataMgr.GetSelPlayInfo();
        // Looks up the item in the selected slot; e.g. nSelIndex 2 reads EquipArray[6].
        RENNOTIA.ItemDataInfo itemData = RENNOTIA.BagMgr.Instance.GetItemByIndex(eqdInfo.EquipArray[BSDataMgr.nSelIndex + 4]);
        List<Configs.suit> suitPro = BingshuSuitMgr.Instance.getProperty(eqdInfo);
        if (suitPro != null)
        {
            string addAttrStr = string.Empty;
            for (int i = 0; i < suitPro.Count; i++)
            {
                // Only suit entries whose suitid equals this item's suitid contribute text; each
                // adds its activate count, a header and its attribute strings separated by spaces.
                if (itemData.ItemConfig.suitid != suitPro[i].suitid)
                    continue;
                List<string> addAttr = BingshuSuitMgr.Instance.AnalyzeAttrStr(suitPro[i]);
                string activeStr = string.Empty;
                activeStr += suitPro[i].activate;
                activeStr += "件套装激活效果:   \n";
                for (int j = 0; j < addAttr.Count; j++)
                {
                    activeStr += addAttr[j];
                    activeStr += "    ";
                }
                addAttrStr += activeStr;
            }
            if (addAttrStr != string.Empty)
            {
                // NGUI color tag prefixed to the whole tip.
                addAttrStr = "[9de157]" + addAttrStr;
                RENNOTIA.Tips.SetTipsText(addAttrStr, "OnEventResfshchange");
                
                // The power change tip is delayed so it follows the suit text instead of replacing
                // it at once.
                Invoke("ShowTipsChangeValue", 1.5f);
            }
            else
            {
                RENNOTIA.Tips.SetTipsPowerChangeValue(fromValue, toValue);
            }
        }
        else
        {
            RENNOTIA.Tips.SetTipsPowerChangeValue(fromValue, toValue);
        }
    }

    public void ShowTipsChangeValue()
    {
        RENNOTIA.Tips.SetTipsPowerChangeValue(fromValue, toValue);
    }

    public void OnEventResfsh(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter paramter)
    {
        ResfshHint();
        for (int i = 0; i < mCacheItem.Count; i++)
        {
            CardItemAux item = mCacheItem[i];
            // Self-assignment runs each item's CardAttr setter again with current data.
            item.CardAttr = item.CardAttr;
        }
        //强化或进阶时
        //如果不存在已解锁的装备，寻找一个已解锁的位置
        RENNOTIA.BaseAttr eqdInfo = BSDataMgr.GetSelPlayInfo();
        ulong itemId = BSDataMgr.GetItemIdBySelIndex();
        // Runs only while the selected slot yields 0: picks the first of slots 4 to 7 with a
        // non-zero entry; if all are zero, nSelIndex stays unchanged.
        for (int i = 0; itemId == 0 && i < 4; i++)
        {
            ulong temp = eqdInfo.EquipArray[4 + i];
            if (temp == 0)
                continue;
            BSDataMgr.nSelIndex = i;
            break;
        }
        BSDataMgr.mOperatorIndex = BSDataMgr.GetItemIdBySelIndex();
        // Unlike ShowSelectEquipInfo, every created sub-panel is refreshed here, rendered or not.
        for (int i = 0; i < m_SubPanels.Length; ++i)
        {
            switch (i)
            {
                case 0:
                    {
                        var panel = m_SubPanels[i] as BSSubStrong;
                        if (panel != null)
                        {
                            panel.ShowInfo();
                        }
                        break;
                    }
                case 1:
                    {
                        var panel = m_SubPanels[i] as BSSubRefine;
                        if (panel != null)
                        {
                            panel.ShowInfo();
                        }
                        break;
                    }
                case 2:
                    {
                        var panel = m_SubPanels[i] as BSSubTupo;
                        if (panel != null)
                        {
                            panel.ShowInfo();
                        }
                        break;
                    }
                case 4: 
                    {
                        var panel = m_SubPanels[i] as BSSubChange;
                        if (panel != null)
                        {
                            panel.ShowInfo();
                        }
                        break;
                    }
                case 3:
                    {
                        var panel = m_SubPanels[i] as BSSubSuit;
                        if (panel != null)
                        {
                            panel.ShowInfo();
                        }
                        break;
                    }
                default:
                    { break; }
            }
        }

        ShowSelectEquipInfo();
        // Invoked by name after a short delay, so ShowEquipInfo must keep its name.
        Invoke("ShowEquipInfo", 0.002f);

    }

    /// <summary>
    /// bOne checks only the selected slot; otherwise isHasBingsu decides. The collider state read
    /// first lets the method detect the change from no item to an item.
    /// </summary>
    public void SetToggleBoxClick(bool bOne = false)
    {
        bool bBefClick = mToggles[0].GetComponent<UnityEngine.BoxCollider>().enabled;
        bool bHasBook = true;//判断身上是否有宝书
        if (bOne)
        {
            bHasBook = BSDataMgr.GetItemIdBySelIndex() != 0;
        }
        else
        {
            bHasBook = BSDataMgr.isHasBingsu();
        }

        for (int i = 0; i < mToggles.Length; i++)
        {
            UnityEngine.BoxCollider box = mToggles[i].GetComponent<UnityEngine.BoxCollider>();
            box.enabled = bHasBook;
        }

        if (!bHasBook)
        {
            //屏蔽宝书前的三个选项
            for (int i = 0; i < mToggles.Length - 1; i++)
            {
                UIButton but = null;
                but = mToggles[i].GetComponent<UIButton>();
                but.SetState(UIButtonColor.State.Disabled, true);
                SetSubPanelActive(false, i);
                
            }
            
            mToggles[mToggles.Length - 1].value = true;
            SetSubPanelActive(true, mToggles.Length - 1);
            var panel = m_SubPanels[mToggles.Length - 1] as BSSubChange;
            panel.ShowInfo();
            BSDataMgr.nOperateType = 4;
        }
        else
        {
            for (int i = 0; i < mToggles.Length; i++)
            {
                UIButton but = null;
                but = mToggles[i].GetComponent<UIButton>();
                but.SetState(UIButtonColor.State.Normal, true);
            }
        }

        // True only when colliders go from disabled to enabled in this call; the view then
        // switches to tab 3 and hides every other sub-panel.
        if ((!bBefClick) && bBefClick != mToggles[0].GetComponent<UnityEngine.BoxCollider>().enabled)
        {
            BSDataMgr.nOperateType = 3;
            mToggles[3].value = true;
            for (int i = 0; i < mToggles.Length; i++)
            {
                if (i == 3)
                {
                    continue;
                }
                SetSubPanelActive(false, i);
            }

            SetSubPanelActive(true, 3);
        }

        // The Normal loop above cleared the level gates, so they are reapplied whenever an item is
        // present.
        if (bHasBook)
        {
            UpgradeToggleState();
        }
    }

    //装备ICON
    public void OnItemIconClick(GameObject obj)
    {
        string objName = obj.name.Substring(obj.name.Length - 1);
        int lockLevel = BSDataMgr.Instance.GetLockLevel(int.Parse(objName));
        if (lockLevel > RENNOTIA.MainRole.Instance.level)
        {
            // For a locked slot the icon toggles are resynced to the current slot before the tip,
            // so the clicked icon does not stay checked.
            ShowSelectEquipInfo();
            RENNOTIA.Tips.SetTipsText(string.Format("{0}级解锁", lockLevel), "OnItemIconClick");
            return;
        }
        int selIndex = int.Parse(objName);
        // The body sets nSelIndex to selIndex, so the loop stops after the first created
        // sub-panel; only that one gets ShowInfo here, and ShowSelectEquipInfo below refreshes the
        // rendered one.
        for (int i = 0; BSDataMgr.nSelIndex != selIndex && i < m_SubPanels.Length; ++i)
        {
            if (m_SubPanels[i] == null)
            {
                continue;
            }
            BSDataMgr.nSelIndex = selIndex;
            BSDataMgr.mOperatorIndex = BSDataMgr.GetItemIdBySelIndex();
            switch (i)
            {
                case 0:
                    {
                        var panel = m_SubPanels[i] as BSSubStrong;
                        panel.ShowInfo();
                        break;
                    }
                case 1:
                    {
                        var panel = m_SubPanels[i] as BSSubRefine;
                        panel.ShowInfo();
                        break;
                    }
                case 2:
                    {
                        var panel = m_SubPanels[i] as BSSubTupo;
                        panel.ShowInfo();
                        break;
                    }
                case 4:
                    {
                        var panel = m_SubPanels[i] as BSSubChange;
                        panel.ShowInfo();
                        break;
                    }
                case 3:
                    {
                        var panel = m_SubPanels[i] as BSSubSuit;
                        panel.ShowInfo();
                        break;
                    }
                default:
                    { break; }
            }
        }
        // Repeated outside the loop to cover a slot already selected or no sub-panel created yet.
        BSDataMgr.nSelIndex = selIndex;
        BSDataMgr.mOperatorIndex = BSDataMgr.GetItemIdBySelIndex();
        ShowSelectEquipInfo();

        // mOperatorIndex 0 means the slot is empty, so the change dialog opens.
        if (BSDataMgr.mOperatorIndex == 0) //处理没有宝物时自动弹出装备面板
        {
           MainPanelMgr.Instance.ShowDialog("BSChangePanel"); 
        }

        ShowEquipInfo();
    }

    /// <summary>
    /// Checks the icon matching nSelIndex, refreshes only created and rendered sub-panels, then
    /// updates tab colliders for the selected slot.
    /// </summary>
    private void ShowSelectEquipInfo()
    {
        for (int i = 0; i < mEquipIcon.Length; i++)
        {
            mEquipIcon[i].mToggle.value = (BSDataMgr.nSelIndex == i);
        }

        //刷新强化，洗练，突破界面
        for (int i = 0; i < m_SubPanels.Length; ++i)
        {
            if (m_SubPanels[i] == null || m_SubPanels[i].IsRenderActive == false)
            {
                continue;
            }
            switch (i)
            {
                case 0:
                    {
                        var panel = m_SubPanels[i] as BSSubStrong;
                        panel.ShowInfo();
                        break;
                    }
                case 1:
                    {
                        var panel = m_SubPanels[i] as BSSubRefine;
                        panel.ShowInfo();
                        break;
                    }
                case 2:
                    {
                        var panel = m_SubPanels[i] as BSSubTupo;
                        panel.ShowInfo();
                        break;
                    }
                case 4:
                    {
                        var panel = m_SubPanels[i] as BSSubChange;
                        panel.ShowInfo();
                        break;
                    }
                case 3:
                    {
                        var panel = m_SubPanels[i] as BSSubSuit;
                        panel.ShowInfo();
                        break;
                    }
                default:
                    { break; }
            }
        }

        SetToggleBoxClick(true);
    }

    /// <summary>
    /// Hint sprites refer to the current card and selected slot (nSelIndex + 4); refine also needs
    /// that slot to be non-empty, and the suit hint is always off.
    /// </summary>
    void ResfshHint()
    {
        int cardIndex = BSDataMgr.Instance.CurCardItemID;
        RENNOTIA.BaseAttr eqdInfo = RENNOTIA.CardMgr.Instance.getCard(cardIndex);

        mSpriteHintStrong.SetActive(BingShuCheck.Instance.IsCanStrong(eqdInfo.ResID, BSDataMgr.nSelIndex + 4));

        mSpriteHintRefine.SetActive(eqdInfo.EquipArray[BSDataMgr.nSelIndex + 4] != 0 && BingShuCheck.Instance.IsCanRefine(eqdInfo.ResID));

        mSpriteHintSuit.SetActive(false);

        mSpriteHintTupo.SetActive(BingShuCheck.Instance.IsCanTupo(eqdInfo.ResID, BSDataMgr.nSelIndex + 4));

        mSpriteHintChange.SetActive(BingShuCheck.Instance.IsCanChange(eqdInfo.ResID, BSDataMgr.nSelIndex + 4));
    }

    /// <summary>
    /// 显示四件装备信息
    /// </summary>
    void ShowEquipInfo()
    {
        ResfshHint();
        int cardIndex = BSDataMgr.Instance.CurCardItemID;//选中卡牌的位置
        RENNOTIA.BaseAttr eqdInfo = RENNOTIA.CardMgr.Instance.getCard(cardIndex);
        List<Configs.suit> suitPro = BingshuSuitMgr.Instance.getProperty(eqdInfo);
        for (int i = 4;
            i < 8;
            i++)
        {
            int index = i - 4;
            mEquipIcon[index].mIcon.enabled = false;
            mEquipIcon[index].mQuality.enabled = true;
            mEquipIcon[index].mType.enabled = false;
            mEquipIcon[index].mHint.gameObject.SetActive(false);
            mEquipIcon[index].mSpriteCultivateInfo.gameObject.SetActive(false);
            mEquipIcon[index].mSuitEffectContainer.SetActive(false);
            int lockLevel = BSDataMgr.Instance.GetLockLevel(index);
            // A locked slot shows its name and unlock level with the lock sprite and skips the
            // item lookup.
            if (lockLevel > RENNOTIA.MainRole.Instance.level)
            {
                mEquipIcon[index].mType.text = string.Format("{0}\n{1}级开启", RENNOTIA.ItemConstNameMap.cBingshuNameMap[(sbyte)index], lockLevel);
                mEquipIcon[index].mType.enabled = true;
                RENNOTIA.ItemCommonFunc.SetIconBySplitName(ref mEquipIcon[index].mQuality, "UI/Atlas/common/common|WJXQ_suo_icon");
                continue;
            }


            // The slot hint is on when any of strong, refine (non-empty slot only), tupo or change
            // is possible for this slot.
            mEquipIcon[index].mHint.gameObject.SetActive(BingShuCheck.Instance.IsCanStrong(eqdInfo.ResID, i) || (eqdInfo.EquipArray[i] != 0 && BingShuCheck.Instance.IsCanRefine(eqdInfo.ResID, i)) || BingShuCheck.Instance.IsCanTupo(eqdInfo.ResID, i)
                || BingShuCheck.Instance.IsCanChange(eqdInfo.ResID, i));
            ulong itemId = eqdInfo.EquipArray[i];
            RENNOTIA.ItemDataInfo itemInfo = RENNOTIA.BagMgr.Instance.GetItemByIndex(itemId);

            if (itemInfo == null)
            {
                RENNOTIA.ItemCommonFunc.SetIconBySplitName(ref mEquipIcon[index].mQuality, "UI/Atlas/common/common|WJBS_wpk");//没有装备则显示空
                continue;
            }

            mEquipIcon[index].mSpriteCultivateInfo.gameObject.SetActive(true);
            //判断套装是否生效
            if (suitPro.Find(v => v.suitid == itemInfo.ItemConfig.suitid) != null)
            {
                mEquipIcon[index].mSuitEffectContainer.SetActive(true);
            }
            // The label shows level, refine level or star level depending on the open tab; tabs 3
            // and 4 hide it.
            int operType = BSDataMgr.nOperateType;
            switch (operType)
            {
                case (int)RENNOTIA.EnumStrengthType.EST_BINGSHU_STRONG:
                    {
                        mEquipIcon[index].mCultivateInfo.text = "+" + itemInfo.ItemEquipAttr.mLevel;
                        break;
                    }
                case (int)RENNOTIA.EnumStrengthType.EST_BINGSHU_REFINE:
                    {
                        mEquipIcon[index].mCultivateInfo.text = "+" + itemInfo.ItemEquipAttr.mRefineLevel;
                        break;
                    }
                case (int)RENNOTIA.EnumStrengthType.EST_BINGSHU_TUPO: //进阶
                    {
                        mEquipIcon[index].mCultivateInfo.text = "★" + itemInfo.ItemEquipAttr.mStarLevel;
                        break;
                    }
                case 3:
                case 4:
                    {
                        mEquipIcon[index].mSpriteCultivateInfo.gameObject.SetActive(false);
                        break;
                    }
            }
            RENNOTIA.ItemCommonFunc.SetIconBySplitName(ref mEquipIcon[index].mIcon, itemInfo.ItemIcon);
            RENNOTIA.ItemCommonFunc.setQuartyByItemDataInfo(ref mEquipIcon[index].mQuality, itemInfo);
        }
        ShowSelectEquipInfo();
    }

    /// <summary>
    /// Scans slots 4 to 7 in order and stops at the first zero id or unknown item; returns false if
    /// a scanned item has the given SmallCategory, otherwise true, so an empty slot 4 gives true.
    /// </summary>
    bool hasSameBingShu(RENNOTIA.BaseAttr eqdInfo, sbyte smallCategory)
    {
        for (int i = 0; i < 4; i++)
        {
            ulong itemId = eqdInfo.EquipArray[i + 4];
            if (itemId == 0)
                break;
            RENNOTIA.ItemDataInfo itemData = RENNOTIA.BagMgr.Instance.GetItemByIndex(itemId);
            if (itemData == null)
                break;
            if (itemData.SmallCategory == smallCategory)
                return false;
        }
        return true;
    }

    /// <summary>
    /// The loop stops at the first zero, so the result is true exactly when slot 4 is non-zero.
    /// </summary>
    bool hasBingShu(RENNOTIA.BaseAttr eqdInfo)
    {
        bool bHas = false;
        for (int i = 0; i < 4; i++)
        {
            ulong itemId = eqdInfo.EquipArray[i + 4];
            if (itemId == 0)
                break;
            bHas = true;
        }
        return bHas;
    }
}
