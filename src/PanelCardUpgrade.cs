/*
 * Runs the card upgrade screen, which shows a scrollable list of the player's cards and a set of
 * level-gated tabs whose sub-panels act on the selected card. Show registers for card refresh
 * events and starts delayResetData, which waits until the end of the frame, opens the shared top
 * bar, wires the tab clicks, rebuilds the card list and selects the tab stored in the static
 * s_nextPanel. List items are pooled: ClearHeads parks them off screen in a queue, and GetCardItem
 * takes from that queue before creating new ones. Clicking an item sets CurSelAttr, passes it to
 * every sub-panel, refreshes the hint markers and, after a short delay, the tab button states.
 * Hide removes the listener, clears the selection, recycles the items and hides the sub-panels.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Bundle;
using Configs;
using UnityEngine;

public class PanelCardUpgrade : PanelBase
{
    /// <summary>
    /// Values are used as indexes into m_toggles and are compared with each toggle's
    /// UIButton.m_tagID, so the toggle array order must follow this enum.
    /// </summary>
    public enum PannelNames
    {
        LEVEL,
        SKILL,
        STAR,
        BREAK,
    }

    public UIToggle[] m_toggles;
    public List<CUPanelBase> m_panels;

    public CardRoleDrag m_CardRoleDrag;
    private CommonTopBar m_CommonTopBar;

    public GameObject m_breakHint;
    public GameObject m_upstarHint;
    public GameObject m_skillHint;
    public GameObject m_levelupHint;

    /// <summary>
    /// Static, so the last chosen tab outlives the panel and is reopened on the next Show.
    /// showPanel writes it after the show call, and delayResetData reads it only after waiting for
    /// the end of the frame.
    /// </summary>
    private static PannelNames s_nextPanel = PannelNames.LEVEL;

    public GameObject PanelGrid;
    private GameObject mPanel3D;
    private GameObject modelParent;
    public RENNOTIA.PlayerAttr m_curSelCard;

    private GameObject mRoleModel;
    private Animation mAnimator;

    public GameObject m_cardListParent = null;
    public UIGrid m_grid = null;
    public UIScrollView m_scroll = null;
    public UIWidget m_touchContent;
    public List<UISprite> m_skillIconList = new List<UISprite>();
    int mCanZhaomucardNameIndex = 0;
    private Transform curSelTransform;
    private string prefabPath3D = "UI/Prefabs/CardList/PanelCardList3D";
    RENNOTIA.BaseAttr m_curSelAttr;

    /// <summary>
    /// Scale for each list item, also applied to the cell size calculation in loadCard.
    /// </summary>
    float CARD_SCALE = 0.75f;

    int spaceBetweenWidth = 5;

    readonly int colMax = 20;
    List<CardGradeItem> m_CardGradeItemListUnuse = new List<CardGradeItem>();
    /// <summary>
    /// Items currently shown in the grid, in card list order.
    /// </summary>
    List<CardGradeItem> m_CardGradeItemList = new List<CardGradeItem>();

    /// <summary>
    /// Recycled items are moved here so they sit outside the visible grid.
    /// </summary>
    Vector3 unuseCardItemPos = new Vector3(10000, 10000, 0);
    /// <summary>
    /// Item size used by TweenPositionFinish to center the selected item; its y value is
    /// half-applied as 77.
    /// </summary>
    Vector2 itemSize = new Vector2(160, 154);
    /// <summary>
    /// Pool of hidden items, refilled by ClearHeads and drained first-in, first-out by GetCardItem.
    /// </summary>
    Queue<CardGradeItem> DisableCardItemGroup = new Queue<CardGradeItem>();
    GameObject lastClickObj = null;
    public static string cardItemPrefabPath = "UI/Prefabs/CardUpgrade/cardUpGradeItem";

    void Awake()
    {
        // When the card manager holds no cards, initTestData is called so the list has content.
        if (RENNOTIA.CardMgr.Instance.CardList.Count == 0)
            RENNOTIA.CardMgr.Instance.initTestData();
    }

    public override void Init()
    {
        base.Init();
    }

    public static void showPanel(PannelNames panel)
    {
        MainPanelMgr.Instance.ShowPanel("PanelCardUpgrade");
        s_nextPanel = panel;
    }

    public override string getPanelName()
    {
        return "武将";
    }

    /// <summary>
    /// Order matters: Init, then the deferred list rebuild, then the refresh listener, then each
    /// sub-panel is shown before the base panel.
    /// </summary>
    public override void Show(bool enable)
    {
        LastShowTime = Time.time;
        CommonTools.SetRenderActive(transform, true);
        if (mPanel3D != null)
        {
            mPanel3D.SetActive(true);
        }
        Init();
        StartCoroutine(delayResetData());

        // Paired with the RemoveListener call in Hide.
        RENNOTIA.CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_UI_CARD_REFRESH_OVER, OnCardDataChange);
        for (int i = 0; i < m_panels.Count; i++)
        {
            CUPanelBase panel = m_panels[i];
            panel.Show(enable);
        }
     
        base.Show(true);
        SetRendereActive(true);
    }

    /// <summary>
    /// The close callback runs before anything is hidden.
    /// </summary>
    public override void Hide(bool disable)
    {
        LastShowTime = Time.time;
        if (m_closeCB != null)
        {
            m_closeCB();
        }
        isShown = false;
        CommonTools.SetRenderActive(transform, false);
        if (mPanel3D != null)
        {
            mPanel3D.SetActive(false);
        }
        RENNOTIA.CoreEntry.gEventMgr.RemoveListener(RENNOTIA.GameEvent.GE_UI_CARD_REFRESH_OVER, OnCardDataChange);
        // Clearing the selection makes the next CurSelAttr read fall back to
        // CardMgr.CurCardItemID.
        CurSelAttr = null;
        ClearHeads();
        for (int i = 0; i < m_panels.Count; i++)
        {
            CUPanelBase panel = m_panels[i];
            panel.Hide(disable);
        }
        SetRendereActive(false);
    }

    void Start()
    {
    }

    void OnEnable()
    {
    }

    void OnDisable()
    {
    }

    IEnumerator delayResetData()
    {
        yield return new WaitForEndOfFrame();
        m_CommonTopBar = (CommonTopBar)MainPanelMgr.Instance.ShowDialog("CommonTopBar", true, 0);//显示公共组件

        for (int i = 0; i < m_toggles.Length; i++)
            UIEventListener.Get(m_toggles[i].gameObject).onClick=OnToggleClick;

        // The list is rebuilt and a card selected before the tab toggle is set, so the tab's
        // sub-panel refreshes with a card already chosen.
        reloadCardList();
        m_toggles[(int)s_nextPanel].value = true;
        GuidDataMgr.SendMsgToGuideMgr("PanelCardUpgrade");
    }

	//升级
	public void OnUpLevelToggleBtn(bool flag)
    {
        SetPanels("Container uplevel", flag);
    }
	//技能
    public void OnSkillToggleBtn(bool flag)
    {
        SetPanels("Container skill", flag);
    }
	//升星
    public void OnUpStarToggleBtn(bool flag)
    {
        SetPanels("Container  upstar", flag);
    }
	//突破
    public void OnCuBreakThroughToggleBtn(bool flag)
    {
        SetPanels("Container CUBreakThrough", flag);
    }

	//创建对应的对于面板
    void SetPanels(string itemName, bool flag)
    {
        bool hasItem = false;
        for (int i = 0; i < m_panels.Count; i++)
        {
            CUPanelBase panel = m_panels[i];
          
            if (panel.gameObject.name.Contains(itemName))
            {
                if (flag)
                {
                    panel.Show(true);
                    panel.OnRefreshData(CurSelAttr);
                }
                else
                {
                    panel.Hide(true);
                }
                panel.SetRenderActive(flag);
                hasItem = true;
                break;
            }
        }

        if (!hasItem)
        {
            if (flag)
            {
                GameObject prefab = RENNOTIA.CoreEntry.gResLoader.Load("UI/Prefabs/CardUpgrade/" + itemName) as GameObject;
                CUPanelBase newPanel =  NGUITools.AddChild(PanelGrid, prefab).GetComponent<CUPanelBase>();
                // Naming the instance after the prefab lets the Contains lookup find it on later
                // calls instead of loading it again.
                newPanel.name = prefab.name;
                m_panels.Add(newPanel);
                newPanel.OnRefreshData(CurSelAttr);
                newPanel.SetRenderActive(flag);
            }
           
        }
    }

	/// <summary>
	/// 刷新 上边 5个按钮的 状态（被禁用还是启用）
	/// </summary>
    void refreshToggleBtns()
    {
        
        // Only changes how the buttons look. OnToggleClick enforces the level gates on its own.
        // For example, at player level 10 with LVL_CARD_UpStar at 15, the STAR button is drawn
        // disabled.
        for (int i = 0; i < m_toggles.Length; i++)
        {
            UIButton btn = m_toggles[i].GetComponent<UIButton>();
            UIToggle toggle = m_toggles[i];
            bool canOpen = false;
            if (btn.m_tagID == (int)PannelNames.SKILL)//技能
            {
                canOpen = RENNOTIA.MainRole.Instance.level >= RENNOTIA.UIConfig.LVL_CARD_SkillUp;
            }
            else if (btn.m_tagID == (int)PannelNames.STAR)//升星
            {
                canOpen = RENNOTIA.MainRole.Instance.level >= RENNOTIA.UIConfig.LVL_CARD_UpStar;
            }
            else if (btn.m_tagID == (int)PannelNames.BREAK)//突破
            {
                canOpen = RENNOTIA.MainRole.Instance.level >= RENNOTIA.UIConfig.LVL_CARD_TuPo;
            }
            else if (btn.m_tagID == 4)//觉醒
            {
                canOpen = RENNOTIA.MainRole.Instance.level >= RENNOTIA.UIConfig.LVL_CARD_WakeUp;
            }
            else
            {
                // LEVEL, and any other tag, is always open.
                canOpen = true;
            }

            if (canOpen)
            {
                btn.SetState(UIButtonColor.State.Normal, true);
            }
            else
            {
                btn.SetState(UIButtonColor.State.Disabled, true);
            }
        }
    }
    /// <summary>
    /// Runs refreshToggleBtns first. For SKILL, STAR and BREAK, if the player's level is below the
    /// threshold, the previously stored tab is selected again and a tip with the required level is
    /// shown. Otherwise the clicked tag becomes s_nextPanel.
    /// </summary>
    private void OnToggleClick(GameObject go)
    {
        refreshToggleBtns();
        UIButton btn = go.gameObject.GetComponent<UIButton>();
        if (btn.m_tagID == (int)PannelNames.SKILL)
        {
            if (RENNOTIA.MainRole.Instance.level < RENNOTIA.UIConfig.LVL_CARD_SkillUp)
            {
                m_toggles[(int)s_nextPanel].value = true;
                RENNOTIA.Tips.SetTipsText(string.Format("等级{0}级开放", RENNOTIA.UIConfig.LVL_CARD_SkillUp), "ToggleChanges");
                return;
            }
        }
        else if (btn.m_tagID == (int)PannelNames.STAR)
        {
            if (RENNOTIA.MainRole.Instance.level < RENNOTIA.UIConfig.LVL_CARD_UpStar)
            {
                m_toggles[(int)s_nextPanel].value = true;
                RENNOTIA.Tips.SetTipsText(string.Format("等级{0}级开放", RENNOTIA.UIConfig.LVL_CARD_UpStar), "ToggleChanges");
                return;
            }
        }
        else if (btn.m_tagID == (int)PannelNames.BREAK)
        {
            if (RENNOTIA.MainRole.Instance.level < RENNOTIA.UIConfig.LVL_CARD_TuPo)
            {
                m_toggles[(int)s_nextPanel].value = true;
                RENNOTIA.Tips.SetTipsText(string.Format("等级{0}级开放", RENNOTIA.UIConfig.LVL_CARD_TuPo), "ToggleChanges");
                return;
            }
        }
        // Stored statically so the next time the screen opens it reopens on this tab.
        s_nextPanel = (PannelNames)btn.m_tagID;
    }

    /// <summary>
    /// Loads the prefab and places an instance under UIRoot3d, or under where when it is given. The
    /// instance is scaled up 300 times, and its "modelParent" child is cached. The prefab must
    /// contain a child with that name.
    /// </summary>
    public void load3D(string prefabPath, GameObject where = null)
    {
        GameObject prefab = RENNOTIA.CoreEntry.gResLoader.Load(prefabPath) as GameObject;
        NGUITools.SetActive(prefab,true);
        if (where == null)
        {
            GameObject root = mPanelMgr.UIRoot3d;
            mPanel3D = NGUITools.AddChild(root, prefab);
        }
        else
        {
            mPanel3D = NGUITools.AddChild(where, prefab);
        }
        mPanel3D.transform.localScale *= 300;
        modelParent = mPanel3D.transform.FindChild("modelParent").gameObject;
    }

    /// <summary>
    /// The setter stores the card and then calls RefreshData, which rebuilds the whole list.
    /// </summary>
    public RENNOTIA.PlayerAttr CurSelCard
    {
        get
        {
            return this.m_curSelCard;
        }
        set
        {
            this.m_curSelCard = value;
            this.RefreshData(this.m_curSelCard);
        }
    }

    /// <summary>
    /// Reacts only when the event's intParameter matches the ResID of m_curSelCard. That field is
    /// set only through CurSelCard, not by item clicks.
    /// </summary>
    public void OnCardDataChange(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter paramter)
    {
        if (m_curSelCard != null && paramter.intParameter == m_curSelCard.ResID)
        {
            RefreshData(m_curSelCard);
        }
    }

    /// <summary>
    /// The attr argument is not read; the whole card list is rebuilt from the card manager.
    /// </summary>
    public void RefreshData(RENNOTIA.PlayerAttr attr)
    {
        reloadCardList();
    }

    /// <summary>
    /// Waits three seconds and then plays the "run" clip through PlayIdleDance.
    /// </summary>
    IEnumerator LaterPlanceDance()
    {
        yield return new WaitForSeconds(3);
        PlayIdleDance();
    }

    void PlayIdleDance()
    {
        mAnimator.Play("run");
        StartCoroutine(LoopPlayIdleDance());
    }

    IEnumerator LoopPlayIdleDance()
    {
        yield return new WaitForSeconds(10f);
    }

    public void onCardButtonDown(int cardID)
    {
        RENNOTIA.LogMgr.UnityLog("英雄卡牌 点击:" + cardID);
    }
    /// <summary>
    /// With no previous panel recorded, goes to the main UI; otherwise it returns to the previous
    /// panel.
    /// </summary>
    public void onBtnReturn()
    {
        if (MainPanelMgr.Instance.GetPrePanelName() == null)
        {
            MainPanelMgr.Instance.ShowPanel("PanelMainUI");
        }
        else
        {
            RENNOTIA.LogMgr.UnityLog("返回按钮:");
            MainPanelMgr.Instance.ReturnPrePanel();
        }
    }

    /// <summary>
    /// The back action goes through onBtnReturn; hasEffect is not used.
    /// </summary>
    public override void OnReturnPrePanel(bool hasEffect)
    {
        this.onBtnReturn();
    }
    /// <summary>
    /// Each shown item is hidden, queued for reuse and moved to the parking position. It stays a
    /// child of the grid, and the shown list is then emptied.
    /// </summary>
    void ClearHeads()
    {
        int count = 0;
        for (count = 0; count < m_CardGradeItemList.Count; ++count)
        {
            CommonTools.SetRenderActive(m_CardGradeItemList[count].transform, false);
            DisableCardItemGroup.Enqueue(m_CardGradeItemList[count]);
            m_CardGradeItemList[count].transform.localPosition = unuseCardItemPos;

        }
        m_CardGradeItemList.Clear();
    }

    /// <summary>
    /// Reuses a queued item when one exists, otherwise creates one under the grid. Rendering is
    /// switched on in both cases.
    /// </summary>
    CardGradeItem GetCardItem(GameObject itemPrefab)
    {
        CardGradeItem itemObj = null;
        if (DisableCardItemGroup.Count > 0)
            itemObj = DisableCardItemGroup.Dequeue();
        else
            itemObj = NGUITools.AddChild(m_grid.gameObject, itemPrefab).GetComponent<CardGradeItem>();
        CommonTools.SetRenderActive(itemObj.transform, true);
        return itemObj;
    }
    /// <summary>
    /// 这个优化中<每次切换人物的时候会有次全部刷新 所以进行缓存重用策略
    /// </summary>
    /// <param name="cardList"></param>
    public void loadCard(List<RENNOTIA.BaseAttr> cardList)
    {
        UIPanel panelgrid = m_scroll.GetComponent<UIPanel>();
       GameObject itemPrefab = Bundle.AssetBundleLoadManager.Instance.Load<GameObject>(cardItemPrefabPath);
        float panelHeight = panelgrid.height;
        if (CurSelAttr == null)
            CurSelAttr = RENNOTIA.CardMgr.Instance.getCard(RENNOTIA.CardMgr.Instance.CurCardItemID);
        m_touchContent.width = 1;

        // Held under the scroll view while the grid is emptied and laid out, then moved back under
        // the grid after the final Reposition.
        m_touchContent.transform.parent = m_scroll.transform;
        int i = 0;
        ClearHeads();
            m_grid.RemoveAllChild();
        m_grid.Reposition();
        UIWidget contentWidget = m_touchContent.GetComponent<UIWidget>();
        GameObject item = itemPrefab;
        item.transform.localScale = new Vector3(CARD_SCALE, CARD_SCALE, CARD_SCALE);
        //计算出itemWidth;
        Vector2 itemWidget = item.GetComponent<BoxCollider>().size;
        // Cell size is (collider size + 5) × 0.75. For a 160 × 154 collider that gives 123.75 ×
        // 119.25; the collider's z is dropped by the Vector2 conversion.
        itemWidget.x = (itemWidget.x + spaceBetweenWidth) * CARD_SCALE;
        itemWidget.y = (itemWidget.y + spaceBetweenWidth) * CARD_SCALE;
        float padding = itemWidget.x * colMax / 2 - (itemWidget.x / 2) - 2;
        m_grid.cellHeight = itemWidget.y;
        m_grid.cellWidth = itemWidget.x;
        List<GameObject> ItemList = new List<GameObject>();
        mCanZhaomucardNameIndex = cardList.Count;
        curSelTransform = null;
        for (i = 0; i < cardList.Count; ++i)
        {
            CardGradeItem cardItem = GetCardItem(itemPrefab);
            GameObject itemObj = cardItem.gameObject;
            itemObj.name = string.Format("CardGradeItem{0}" , i);
            NGUITools.SetChild(m_grid.gameObject, itemObj);
            RENNOTIA.BaseAttr cardAttr = cardList[i];
            cardItem.CardAttr = cardAttr;
            cardItem.showHintActive();
            // Matching is by ServerID. The matching item is remembered so it can be selected and
            // scrolled to.
            if (CurSelAttr != null && CurSelAttr.ServerID == cardAttr.ServerID)
            {
                curSelTransform = cardItem.transform;
            }
            itemObj.transform.localScale = new Vector3(CARD_SCALE, CARD_SCALE, CARD_SCALE);
            m_CardGradeItemList.Add(cardItem);
            UIEventListener.Get(itemObj).onClick = this.onItemClick;
        }

        // The remembered item is preferred; otherwise the first item is selected so the sub-panels
        // always get a card when the list is not empty.
        if (curSelTransform != null)
        {
            onItemClick(curSelTransform.gameObject);
        }
        else if(m_CardGradeItemList.Count>0)
        {
            onItemClick(m_CardGradeItemList[0].gameObject);
        }

        m_grid.Reposition();
        m_touchContent.transform.parent = m_grid.transform;
        // The touch content was just added under the grid, so one child is subtracted. For
        // example, 8 children with a 119.25 cell give a height of 834.
        m_touchContent.height = (int)((m_grid.transform.childCount - 1) * itemWidget.y);
        // Deferred with Invoke so the scroll position is set after this call returns.
        Invoke("TweenPositionFinish", 0.001f);
    }
    /// <summary>
    /// 卡牌列表 刷新提示
    /// </summary>
    public void OnDateChange()
    {
        for (int i = 0; i < m_CardGradeItemList.Count; i++)
        {
            m_CardGradeItemList[i].CardAttr = m_CardGradeItemList[i].CardAttr;
            m_CardGradeItemList[i].showHintActive();
        }
        refreshHints();
    }

    /// <summary>
    /// Centers the selected item vertically. With the item at y = -300 and a 400-high view:
    /// positionY = -(-300 + 77) = 223, and the scroll y becomes 223 - 200 = 23. x and z come from
    /// the position saved in reloadCardList, and the small Scroll call makes the scroll view apply
    /// the new position.
    /// </summary>
    void TweenPositionFinish()
    {
        if (curSelTransform != null)
        {
            float positionY =-( curSelTransform.localPosition.y + itemSize.y/2);
            m_lastGridPos.y = positionY - (m_scroll.GetComponent<UIPanel>().GetViewSize().y / 2);
            m_scroll.transform.localPosition = m_lastGridPos;
            m_scroll.Scroll(0.01f);
        }
    }

    /// <summary>
    /// Loaded lazily from CardMgr.CurCardItemID whenever the stored value is null, so assigning
    /// null only defers the lookup.
    /// </summary>
    public RENNOTIA.BaseAttr CurSelAttr
    {
        get
        {
            if (m_curSelAttr == null)
            {
                m_curSelAttr = RENNOTIA.CardMgr.Instance.getCard(RENNOTIA.CardMgr.Instance.CurCardItemID);
            }
            return m_curSelAttr;
        }
        set
        {
            m_curSelAttr = value;
            
        }
    }

    /// <summary>
    /// Makes the clicked item's card the selection, pushes it to every sub-panel, updates the
    /// hints, and updates the tab buttons through a short Invoke.
    /// </summary>
    void onItemClick(GameObject go)
    {
        lastClickObj = go;
        CardGradeItem cardGrade = go.GetComponent<CardGradeItem>();
        cardGrade.setChecked(true);
       
        RENNOTIA.LogMgr.UnityLog(" cardGrade   :  onItemClick :" + cardGrade.CardAttr.CardRecord.name);
        CurSelAttr = cardGrade.CardAttr;
        for (int i = 0; i < m_panels.Count; i++)
        {
            CUPanelBase panel = m_panels[i];
            panel.OnRefreshData(cardGrade.CardAttr);
        }
        refreshHints();
        Invoke("refreshToggleBtns", 0.001f);
    }

	/// <summary>
	/// 是否显示 升级 升星 突破 技能 红色箭头标记
	/// </summary>
    void refreshHints()
    {
        m_levelupHint.SetActive(CUUplevel.IsCanUp(CurSelAttr));
        m_upstarHint.SetActive(CUUpstar.IsCanUp(CurSelAttr) && RENNOTIA.MainRole.Instance.level >= RENNOTIA.UIConfig.LVL_CARD_UpStar);
        m_breakHint.SetActive(CUBreakThrough.IsCanUp(CurSelAttr) && RENNOTIA.MainRole.Instance.level >= RENNOTIA.UIConfig.LVL_CARD_TuPo);
        m_skillHint.SetActive(CUSkill.IsCanUp(CurSelAttr) && RENNOTIA.MainRole.Instance.level >= RENNOTIA.UIConfig.LVL_CARD_SkillUp);
    }

    public void ItemOnClick(RENNOTIA.BaseAttr cardAttr)
    {

    }

    /// <summary>
    /// Set from the scroll position in reloadCardList; TweenPositionFinish replaces only its y.
    /// </summary>
    Vector3 m_lastGridPos = Vector3.zero;

    /// <summary>
    /// Copies the card manager's list into a new list before sorting, then rebuilds the grid from
    /// the sorted copy.
    /// </summary>
    public void reloadCardList()
    {
        m_lastGridPos = new Vector3(m_scroll.transform.localPosition.x, m_scroll.transform.localPosition.y, m_scroll.transform.localPosition.z);
        List<RENNOTIA.BaseAttr> cardList = new List<RENNOTIA.BaseAttr>();
        foreach (RENNOTIA.BaseAttr c in RENNOTIA.CardMgr.Instance.CardList)
        {
            cardList.Add(c);
        }
        cardList = PanelCardTeam.sortCardList(cardList);
        loadCard(cardList);
    }
    
}
