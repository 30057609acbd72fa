/*
 * Drives the equipment screen: a scrollable list of the player's cards on the left, and tabbed sub
 * panels for the selected card, one of them the advancement panel. Picking a card stores its ID in
 * EquipDataMgr.Instance.CurCardItemID and tells every sub panel to refresh through OnEquipChange.
 * Picking a tab stores the tab index in EquipDataMgr.EquipOperateType, so the same tab comes back
 * when the screen reopens. Show and Hide register and remove the game-event listeners. Those
 * listeners refresh the hint dots and card data after upgrade, strengthen and advancement results,
 * and can play a delayed full-screen suit effect.
 */
using UnityEngine;
using RENNOTIA;
using System.Collections;
using System.Collections.Generic;

public class EquipMainPanel : PanelBase 
{
    public GameObject[] mToggles;
    public GameObject[] m_SubPanels;
    public GameObject mBackground;
    public RENNOTIA.EquipPanel mEquipPanel;
    public RENNOTIA.EquipJinjiePanel mJinjiePanel;
    public UpgradePanel m_UpgradePanel;
    public EquipUpStarPanel m_UpStarPanel;
    public EquipDetailPanel m_detailPanel;
    public UIScrollView mScrollView;
    public UIGrid mGrid;

    DisplayCardModel mCardModel;
    CommonTopBar m_CommonTopBar;

    public UISprite mSpriteHintUpgrade;
    public UISprite mSpriteHintJinjie;
    public UISprite mSpriteHintQiangHua;

    bool IsShow = false;
    List<CardItemAux> mCacheItem = new List<CardItemAux>();

    /// <summary>
    /// Hides the shared top bar first. If the panel manager has no previous panel to go back to, it
    /// falls back to opening the card info panel.
    /// </summary>
    public override void OnReturnPrePanel(bool hasEffect)
    {
        m_CommonTopBar.Hide(true);
        if (!MainPanelMgr.Instance.ReturnPrePanel(true))
        {
            MainPanelMgr.Instance.ShowPanel("PanelCardInfo", true);
        }
    }
    /// <summary>
    /// Runs through Invoke a moment after OnEnableShow. It syncs the toggles to the remembered tab,
    /// rebuilds the list, and opens the shared top bar whose reference OnReturnPrePanel later
    /// needs.
    /// </summary>
    void DelayShowTopBar()
    {
        for (int i = 0; i < mToggles.Length; i++)
        {
            mToggles[i].GetComponent<UIToggle>().value = (i == EquipDataMgr.EquipOperateType);
        }

        this.InitData();
        m_CommonTopBar = (CommonTopBar)MainPanelMgr.Instance.ShowDialog("CommonTopBar", true);

        GuidDataMgr.SendMsgToGuideMgr("EquipMainPanel");
    }
    public override string getPanelName()
    {
        return "装备";
    }
    /// <summary>
    /// The tab index comes from the first character of the toggle object's name. For example,
    /// "2xxx" gives 2 and a name starting with a letter is ignored. This method assumes mToggles
    /// has at least as many entries as m_SubPanels.
    /// </summary>
    public void OnToggleStateChange(GameObject obj)
    {
        int index = 0;
        if (!int.TryParse(obj.name.Substring(0, 1), out index))
        {
            return;
        }

        UpgradeToggleState();
        // When the tab is locked by role level, each toggle is set back to match the sub panel
        // that is actually visible. Visible panels sit at z 0 and hidden ones at z 100000, so the
        // click is effectively undone and the level tip is shown.
        if (index == 0 && UIConfig.LVL_Equip_Uprade > MainRole.Instance.level)
        {
            for (int i = 0; i < m_SubPanels.Length; i++)
            {
                UIToggle toggle = mToggles[i].GetComponent<UIToggle>();
                Vector3 pos = m_SubPanels[i].transform.localPosition;
                toggle.value = (pos.z != 100000);
            }
            Tips.SetTipsText(string.Format("等级{0}级开放", UIConfig.LVL_Equip_Uprade), "OnToggleStateChange");
            return;
        }

        if (index == 1 && UIConfig.LVL_Equip_JinJie > MainRole.Instance.level)
        {
            for (int i = 0; i < m_SubPanels.Length; i++)
            {
                UIToggle toggle = mToggles[i].GetComponent<UIToggle>();
                Vector3 pos = m_SubPanels[i].transform.localPosition;
                toggle.value = (pos.z != 100000);
            }
            Tips.SetTipsText(string.Format("等级{0}级开放", UIConfig.LVL_Equip_JinJie), "OnToggleStateChange");
            return;
        }

        if (index == 2 && UIConfig.LVL_Equip_QiangHua > MainRole.Instance.level)
        {
            for (int i = 0; i < m_SubPanels.Length; i++)
            {
                UIToggle toggle = mToggles[i].GetComponent<UIToggle>();
                Vector3 pos = m_SubPanels[i].transform.localPosition;
                toggle.value = (pos.z != 100000);
            }
            Tips.SetTipsText(string.Format("等级{0}级开放", UIConfig.LVL_Equip_QiangHua), "OnToggleStateChange");
            return;
        }
        UIToggle curToggle = mToggles[index].GetComponent<UIToggle>();
        curToggle.value = true;
        // Sub panels stay active and are hidden by pushing them to z 100000. For index 1, panel 1
        // goes to z 0 and every other panel goes to 100000.
        for (int i = 0; i < m_SubPanels.Length; i++)
        {
            Vector3 pos = m_SubPanels[i].transform.localPosition;
            if (i == index)
            {
                pos.z = 0;
            }
            else
            {
                pos.z = 100000f;
            }
            m_SubPanels[i].transform.localPosition = pos;
        }

		// The chosen tab is stored only after the level check passes, so a locked tab never
		// becomes the remembered one.
		EquipDataMgr.EquipOperateType = index;
        mEquipPanel.ShowToggle();
        OnEquipChange();
    }
    public void StartTweenScale()
    {
        InitData();
        StartTweenScaleShow(this.gameObject.transform.FindChild("ScaleContainer").gameObject, new VoidDelegate(OnWindowShowFinish));
    }

    void OnWindowShowFinish(GameObject obj)
    {
    }

    /// <summary>
    /// The pool of list items only grows. With 5 cached items and 3 cards, no items are created,
    /// items 3 and 4 are deactivated, and items 0 to 2 get the three sorted cards. With 7 cards,
    /// items 5 and 6 are instantiated first.
    /// </summary>
    public void InitData()
    {
        List<BaseAttr> cardAttrList = PanelCardTeam.sortCardList(CardMgr.Instance.CardList);
        for (int i = mCacheItem.Count; i < cardAttrList.Count; i++)
        {
            GameObject obj = NGUITools.AddChild(mGrid.gameObject, CoreEntry.gResLoader.Load("UI/Prefabs/Equip/cardItemAux") as GameObject);
            obj.name = string.Format("CardItemAux{0}", i);
            CardItemAux item = obj.GetComponent<CardItemAux>();
            item.HasHint = true;
            item.registerItemOnClick(ItemOnClick);
            mCacheItem.Add(item);
        }

        for (int i = cardAttrList.Count; i < mCacheItem.Count; i++)
        {
            CardItemAux item = mCacheItem[i];
            item.gameObject.SetActive(false);
        }
        for (int i = 0; i < cardAttrList.Count; i++)
        {
            CardItemAux item = mCacheItem[i];
            item.CardAttr = cardAttrList[i];
        }
        mGrid.repositionNow = true;
        mScrollView.ResetPosition();

        // The selection scroll runs as a coroutine so the grid can reposition first. The last call
        // re-applies the remembered tab, which also refreshes every sub panel.
        StartCoroutine("OnDisplaySelectItem");
        UpgradeToggleState();
        OnToggleStateChange(mToggles[EquipDataMgr.EquipOperateType].gameObject);
    }
    /// <summary>
    /// Greys out each of the three tab buttons (upgrade, advancement, strengthen) whose level
    /// requirement is above the role level. The other buttons get their normal state back. It then
    /// refreshes the hint dots.
    /// </summary>
    private void UpgradeToggleState()
    {
        UIButton tn = null;
        if (UIConfig.LVL_Equip_Uprade > MainRole.Instance.level)
        {
            tn = mToggles[0].GetComponent<UIButton>();
            tn.SetState(UIButtonColor.State.Disabled, true);
        }
        else
        {
            tn = mToggles[0].GetComponent<UIButton>();
            tn.SetState(UIButtonColor.State.Normal, true);
        }
        if (UIConfig.LVL_Equip_JinJie > MainRole.Instance.level)
        {
            tn = mToggles[1].GetComponent<UIButton>();
            tn.SetState(UIButtonColor.State.Disabled, true);
        }
        else
        {
            tn = mToggles[1].GetComponent<UIButton>();
            tn.SetState(UIButtonColor.State.Normal, true);
        }
        if (UIConfig.LVL_Equip_QiangHua > MainRole.Instance.level)
        {
            tn = mToggles[2].GetComponent<UIButton>();
            tn.SetState(UIButtonColor.State.Disabled, true);
        }
        else
        {
            tn = mToggles[2].GetComponent<UIButton>();
            tn.SetState(UIButtonColor.State.Normal, true);
        }
        this.UpdateHint();
    }
    /// <summary>
    /// Each hint sprite is optional. When present, it is shown only if EquipCheck reports that the
    /// currently selected card can perform that operation.
    /// </summary>
    public void UpdateHint()
    {
        if (mSpriteHintJinjie != null)
        {
            mSpriteHintJinjie.gameObject.SetActive(
                EquipCheck.Instance.ISCanJinjie(EquipDataMgr.Instance.CurCardItemID));
        }
        if (mSpriteHintQiangHua != null)
        {
            mSpriteHintQiangHua.gameObject.SetActive(
                EquipCheck.Instance.IsCanStrong(EquipDataMgr.Instance.CurCardItemID));
        }
        if (mSpriteHintUpgrade != null)
        {
            mSpriteHintUpgrade.gameObject.SetActive(
                EquipCheck.Instance.ISCanUpgrade(EquipDataMgr.Instance.CurCardItemID));
        }
    }
    /// <summary>
    /// Waits one frame, then finds the cached item whose card matches the stored card ID. It shows
    /// that card's model, scrolls the list by its row offset and highlights it. With a cell height
    /// of 100, the card at index 3 moves the view by 300 before it is clamped back within bounds.
    /// </summary>
    public IEnumerator OnDisplaySelectItem()
    {
        yield return 0;
        int mDefSelRole = EquipDataMgr.Instance.CurCardItemID;
        for (int i = 0; i < mCacheItem.Count; i++)
        {
            mCacheItem[i].highLight.SetActive(false);
            if (mCacheItem[i].CardAttr.ResID == mDefSelRole)
            {
                ShowCardModel(mCacheItem[i]);
                mScrollView.MoveRelative(new Vector3(0, i * mGrid.cellHeight));
                mScrollView.RestrictWithinBounds(true, mScrollView.canMoveHorizontally, mScrollView.canMoveVertically);
                mCacheItem[i].highLight.SetActive(true);
            }
        }
    }
    /// <summary>
    /// The highlight always moves to the clicked item. The sub panels, hints and model are
    /// refreshed only when a different card is picked, so clicking the current card again does no
    /// reload.
    /// </summary>
    public void ItemOnClick(CardItemAux cardAttr)
    {
        for (int i = 0; i < mCacheItem.Count; i++)
        {
            CardItemAux item = mCacheItem[i];
            item.highLight.SetActive(false);
        }
        cardAttr.highLight.SetActive(true);
        int resid = cardAttr.CardResID;
        if (cardAttr.CardResID != EquipDataMgr.Instance.CurCardItemID)
        {
            EquipDataMgr.Instance.CurCardItemID = cardAttr.CardResID;
            OnEquipChange();
            mEquipPanel.ShowToggle();
            UpdateHint();
            ShowCardModel(cardAttr);
        }
    }

    private void OnHideFinish(GameObject obj)
    {
        gameObject.SetActive(false);
    }

    void Awake()
    {
        mCardModel = GetComponent<DisplayCardModel>();
    }
    void Start()
    {
        mEquipPanel.SetChangeEquipbtn(this.OnEquipChange);
    }
    /// <summary>
    /// The tiny Invoke delay defers the tab and list setup to a later frame instead of running it
    /// inside Show. The main-role property event shares the upgrade handler.
    /// </summary>
    void OnEnableShow()
    {
        Invoke("DelayShowTopBar", 0.001f);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_EQUIP_JINJIE, onEventjinjie);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_UI_EQUIP_STRONG, onEvenStorngGame);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_UI_EQUIP_UP, onEvenUpgrade);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_MAINROLE_PROPERTY, onEvenUpgrade);
    }
    void OnDisableShow()
    {
        HideMastPanel();
        CancelInvoke("DelayShowSuitEffect");
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_UI_EQUIP_STRONG, onEvenStorngGame);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_EQUIP_JINJIE, onEventjinjie);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_UI_EQUIP_UP, onEvenUpgrade);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_MAINROLE_PROPERTY, onEvenUpgrade);
    }

    /// <summary>
    /// IsShow keeps repeated Show calls from adding the event listeners more than once. Hide below
    /// clears it so the listeners are removed exactly once.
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
    public override void Hide(bool disable)
    {
        base.Hide(false);
        SetRendereActive(false);
        if (IsShow)
        {
            IsShow = false;
            this.OnDisableShow();
        }
    }
    /// <summary>
    /// Resets the guide mask sprite to nearly transparent (alpha 10/255) before hiding the mask.
    /// This undoes the dimming that DelayShowSuitEffect applies.
    /// </summary>
    public void HideMastPanel()
    {
        GuidMaskPanel guidPanel = MainPanelMgr.Instance.GetPanel("GuidMaskPanel") as GuidMaskPanel;
        if (guidPanel != null)
        {
            Transform temTrans = guidPanel.transform.FindChild("Background/Sprite");
            if (temTrans != null && temTrans.GetComponent<UISprite>() != null)
            {
                temTrans.GetComponent<UISprite>().color = new Color(1, 1, 1, 10 / 255.0f);
            }
        }
        MainPanelMgr.Instance.HideDialog("GuidMaskPanel");
    }

    /// <summary>
    /// Spawns the suit effect under this panel and schedules both its removal and the mask hide
    /// after ShowSuitEffectTime. It also shows the guide mask dimmed to alpha 178/255 while the
    /// effect plays.
    /// </summary>
    public void DelayShowSuitEffect()
    {
        GameObject effectObj = (GameObject)CoreEntry.gResLoader.Load("Effect/ui/uf_zhuangbeidashitisheng");
        if(effectObj != null)
        {
            effectObj = NGUITools.AddChild(this.gameObject, effectObj);
        }
        if (effectObj != null)
        {
            effectObj.name = "DelayShowSuitEffect";
            DestorySelfPwer temt = effectObj.AddComponent<DestorySelfPwer>();
            temt.Invoke("HideEffect", ShowSuitEffectTime);
            this.Invoke("HideMastPanel", ShowSuitEffectTime);
            GuidMaskPanel guidPanel = MainPanelMgr.Instance.ShowDialog("GuidMaskPanel", true) as GuidMaskPanel;
            if (guidPanel != null)
            {
                Transform temTrans = guidPanel.transform.FindChild("Background/Sprite");
                if (temTrans != null && temTrans.GetComponent<UISprite>() != null)
                {
                    temTrans.GetComponent<UISprite>().color = new Color(1, 1, 1, 178 / 255.0f);
                }
            }
        }
    }
    /// <summary>
    /// Seconds to wait after a qualifying result before the suit effect starts (1.5), and seconds
    /// the effect and mask stay up (2.3).
    /// </summary>
    public float DelayShowSuitEffectTime = 1.5f;
    public float ShowSuitEffectTime = 2.3f;
    public void onEventjinjie(GameEvent ge, EventParameter paramter)
    {
        if (paramter == null)
        {
            return;
        }
        // An intParameter of 1 marks a result that should play the suit effect. Any pending effect
        // is cancelled before it is rescheduled, so rapid results produce one effect 1.5 seconds
        // after the latest one.
        if (paramter.intParameter == 1)
        {
            CancelInvoke("DelayShowSuitEffect");
            Invoke("DelayShowSuitEffect", DelayShowSuitEffectTime);
        }
        UpdateHint();
        UpDataInfo();
    }
    public void onEvenUpgrade(GameEvent ge, EventParameter paramter)
    {
        if (paramter == null)
        {
            return;
        }
        MsgData_sPetEquipUpLevel msg = paramter.msgParameter as MsgData_sPetEquipUpLevel;
        // A non-zero result code ends handling, so neither the effect nor any refresh happens.
        if (msg.result != 0)
        {
            return;
        }
        if (paramter.intParameter == 1)
        {
            CancelInvoke("DelayShowSuitEffect");
            Invoke("DelayShowSuitEffect", DelayShowSuitEffectTime);
        }
        // The hint and card-data refresh run 0.5 seconds later, unlike the advancement and
        // strengthen handlers, which refresh at once.
        Invoke("UpdateHint", 0.5f);
        Invoke("UpDataInfo", 0.5f);
    }
    public void onEvenStorngGame(GameEvent ge, EventParameter paramter)
    {
        if (paramter == null)
        {
            return;
        }
        if (paramter.intParameter == 1)
        {
            CancelInvoke("DelayShowSuitEffect");
            Invoke("DelayShowSuitEffect", DelayShowSuitEffectTime);
        }
        UpdateHint();
        UpDataInfo();
    }
    /// <summary>
    /// Re-reads the sorted card list and gives each cached item the fresh record whose ResID
    /// matches the one it already shows. Item order and selection stay as they are.
    /// </summary>
    public void UpDataInfo()
    {
        List<BaseAttr> cardAttrList = PanelCardTeam.sortCardList(CardMgr.Instance.CardList);
        for (int i = 0; i < cardAttrList.Count; i++)
        {
            CardItemAux item = mCacheItem[i];
            var ret = cardAttrList.Find(s => s.ResID == item.CardAttr.ResID);
            if (ret != null)
            {
                item.CardAttr = ret;
            }
        }
    }
    /// <summary>
    /// Fans out a card or tab change to the four sub panels. EquipPanel also calls this through the
    /// callback registered in Start.
    /// </summary>
    void OnEquipChange()
    {
        mJinjiePanel.OnEquipChange();
        m_UpgradePanel.OnEquipChange();
        m_UpStarPanel.OnEquipChange();
        m_detailPanel.OnEquipChange();
    }

    /// <summary>
    /// The card model path gets the "_JQ" suffix and is shown at scale 1.0.
    /// </summary>
    void ShowCardModel(CardItemAux cardAttr)
    {
        mCardModel.changeModel(cardAttr.CardAttr.CreatureDisplayDesc.modelPath + "_JQ", 1.0f);
    }
    public void OnReturn(GameObject obj)
    {
        this.gameObject.SetActive(false);
    }
}
