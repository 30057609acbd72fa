/*
 * Keeps one chosen card in m_BaseAttr and rebuilds the whole screen from the card manager, the bag
 * and the main role in Refresh. Refresh runs on enable, on a hero click, after a decompose, and
 * whenever one of five events arrives while the screen is enabled. Listeners are added in OnEnable
 * and removed in OnDisable, so nothing redraws while the screen is hidden. Blank i maps to equip
 * index EQUIP_10 + i and to unlock level gem[i], both when drawn and when clicked. The dialogs it
 * opens get the card and equip index and report back through those events or through callbacks.
 */
using System.Collections.Generic;
using UnityEngine;
using RENNOTIA;

/// <summary>
/// The jewel screen: the role's cards (JewelHeroItem, a hint on those JewelMgr.CheckHero finds a
/// better gem for), the chosen card's six gem slots (EquipArray EQUIP_10 up to EQUIP_16, slot i
/// opening at the level the global config's gem[i] gives), the gems in the bag that no card wears,
/// and the role's stone soul (reserved3). An empty slot picks a gem (SelectJewelUI), a set one is
/// upgraded or taken off (JewelUpgradeUI), a bag gem shows its detail (JewelInfoUI); the decompose,
/// tier and guess buttons open their screens. It is drawn again when the server answers.
/// </summary>
public class JewelUI : PanelBase
{
    public UIGrid m_GridHeroes;
    /// <summary>
    /// Ordered: element i draws and acts on equip slot EQUIP_10 + i and unlocks at gem[i].
    /// OnBlankClick finds i with Array.IndexOf, so each JewelBlank must appear once.
    /// </summary>
    public JewelBlank[] m_Blanks;
    public UIGrid m_GridJewels;
    public UILabel m_LabelSoul;
    public GameObject m_ButtonDecompose;
    public GameObject m_ButtonJingJie;
    public GameObject m_ButtonGuess;
    public CommonTopBar m_CommonTopBar;

    /// <summary>
    /// The card whose slots are shown; it survives a disable while it stays in CardList, and stays
    /// null only when the role has no cards.
    /// </summary>
    private BaseAttr m_BaseAttr;

    void Awake()
    {
        UIEventListener.Get(m_ButtonDecompose).onClick = OnDecomposeClick;
        UIEventListener.Get(m_ButtonJingJie).onClick = OnJingJieClick;
        UIEventListener.Get(m_ButtonGuess).onClick = OnGuessClick;
        for (int i = 0; i < m_Blanks.Length; i++)
        {
            // All blanks share one handler; the slot is told apart by its position in m_Blanks.
            UIEventListener.Get(m_Blanks[i].gameObject).onClick = OnBlankClick;
        }
    }

    void OnEnable()
    {
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_EQUIP_CHANGE, OnRefresh);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_UI_JEWEL_UPGRADE_SUCCESS, OnRefresh);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_BAG_STONE_REFINE, OnRefresh);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_BAG_STONE_REFINE_ONEKEY, OnRefresh);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_MAINROLE_PROPERTY, OnRefresh);
        // The top bar dialog opens a tenth of a second later, and only then is the guide told that
        // this screen opened.
        Invoke("DelayShowTopBar", 0.1f);
        // The first card of the default team, else the first card, until another is chosen.
        if (m_BaseAttr == null || !CardMgr.Instance.CardList.Contains(m_BaseAttr))
        {
            m_BaseAttr = null;
            foreach (BaseAttr attr in CardMgr.Instance.GetDefaultTeam())
            {
                // Only the first non-null team member is taken; later members leave the choice as
                // it is.
                if (attr != null && m_BaseAttr == null) m_BaseAttr = attr;
            }
            if (m_BaseAttr == null && CardMgr.Instance.CardList.Count > 0) m_BaseAttr = CardMgr.Instance.CardList[0];
        }
        Refresh();
    }

    void OnDisable()
    {
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_EQUIP_CHANGE, OnRefresh);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_UI_JEWEL_UPGRADE_SUCCESS, OnRefresh);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_BAG_STONE_REFINE, OnRefresh);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_BAG_STONE_REFINE_ONEKEY, OnRefresh);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_MAINROLE_PROPERTY, OnRefresh);
    }

    void DelayShowTopBar()
    {
        m_CommonTopBar = MainPanelMgr.Instance.ShowDialog("CommonTopBar") as CommonTopBar;
        GuidDataMgr.SendMsgToGuideMgr("JewelUI");
    }

    public override void OnReturnPrePanel(bool hasEffect)
    {
        // m_CommonTopBar is the dialog DelayShowTopBar opened; the panel returns after ANIM_TIME
        // so the bar's leave animation can play first.
        m_CommonTopBar.playLeaveAnimation();
        Invoke("DelayReturn", PanelMainUI.ANIM_TIME);
    }

    void DelayReturn()
    {
        // With no previous panel to go back to, the main panel is shown instead.
        if (!MainPanelMgr.Instance.ReturnPrePanel())
        {
            MainPanelMgr.Instance.ShowPanel("PanelMainUI");
        }
    }

    void OnRefresh(GameEvent ge, EventParameter parameter)
    {
        Refresh();
    }

    void Refresh()
    {
        m_LabelSoul.text = MainRole.Instance.reserved3.ToString();
        ShowHeroes();
        ShowBlanks();
        ShowJewels();
    }

    GameObject AddObjToGrid(string path, UIGrid grid)
    {
        // Loads the prefab through gResLoader and instantiates it under the grid; callers call
        // Reposition once all items are added.
        return NGUITools.AddChild(grid.gameObject, CoreEntry.gResLoader.Load(path) as GameObject);
    }

    void ShowHeroes()
    {
        // Every card item is rebuilt on each refresh, hints included, so a gem change shows on all
        // cards at once.
        m_GridHeroes.DestroyAll();
        foreach (BaseAttr attr in CardMgr.Instance.CardList)
        {
            JewelHeroItem item = AddObjToGrid("UI/Prefabs/Jewel/JewelHeroItem", m_GridHeroes).GetComponent<JewelHeroItem>();
            item.InitData(attr);
            item.m_SpriteHint.gameObject.SetActive(JewelMgr.Instance.CheckHero(attr));
            UIEventListener.Get(item.gameObject).onClick = OnHeroClick;
        }
        m_GridHeroes.Reposition();
    }

    void OnHeroClick(GameObject obj)
    {
        m_BaseAttr = obj.GetComponent<JewelHeroItem>().BaseAttr;
        Refresh();
    }

    /// <summary>The gems in the bag that no card wears.</summary>
    List<ItemDataInfo> FreeJewels()
    {
        List<ItemDataInfo> list = new List<ItemDataInfo>();
        foreach (ItemDataInfo info in BagMgr.Instance.GetItemListByType(ITEMTYPE.ITEMTYPE_JEWEL))
        {
            // A gem counts as free only when mRoleID is 0.
            if (info.ItemEquipAttr.mRoleID == 0) list.Add(info);
        }
        return list;
    }

    void ShowBlanks()
    {
        // With no card, the blanks keep whatever they last showed.
        if (m_BaseAttr == null) return;
        List<int> worn = new List<int>();
        for (int i = 0; i < m_Blanks.Length; i++)
        {
            ItemDataInfo info = BagMgr.Instance.GetItemByIndex(m_BaseAttr.EquipArray[(int)EQUIP_INDEX_TYPE.EQUIP_10 + i]);
            // Collects the kinds (SmallCategory) of the gems already set in this card's slots.
            if (info != null) worn.Add(info.SmallCategory);
        }
        // An open empty slot is hinted while the bag holds a free gem of a kind the card does not wear.
        bool fits = FreeJewels().Exists(j => !worn.Contains(j.SmallCategory));
        // Example: the card wears kinds 1 and 2, and the bag holds free gems of kinds 2 and 3.
        // Kind 3 is not worn, so fits is true and every open empty slot shows the hint. With free
        // gems only of kind 2, fits is false.
        for (int i = 0; i < m_Blanks.Length; i++)
        {
            JewelBlank blank = m_Blanks[i];
            int openLevel = CsvMgr.GetGlobalConfig().gem[i];
            // Example: gem[i] = 30 at role level 25 locks the slot; its flag shows and its label
            // gives 30 with the opening text. From level 30 it is open.
            bool open = MainRole.Instance.level >= openLevel;
            ItemDataInfo info = BagMgr.Instance.GetItemByIndex(m_BaseAttr.EquipArray[(int)EQUIP_INDEX_TYPE.EQUIP_10 + i]);
            Transform parent = blank.m_JewelParent.transform;
            while (parent.childCount > 0) NGUITools.Destroy(parent.GetChild(0).gameObject);
            blank.m_SpriteFlag.gameObject.SetActive(!open);
            blank.m_LabelLevel.text = open ? string.Empty : openLevel + "级开放";
            blank.m_SpriteHint.gameObject.SetActive(open && info == null && fits);
            if (info != null)
            {
                GameObject obj = NGUITools.AddChild(blank.m_JewelParent, CoreEntry.gResLoader.Load("UI/Prefabs/Jewel/JewelItem") as GameObject);
                JewelItem item = obj.GetComponent<JewelItem>();
                item.InitData(info);
                // The slot copy hides m_LabelLevel0 and shows m_LabelLevel1, unlike the bag copies
                // ShowJewels draws.
                item.m_LabelLevel0.gameObject.SetActive(false);
                item.m_LabelLevel1.gameObject.SetActive(true);
            }
        }
    }

    void ShowJewels()
    {
        // The bag grid is refilled from FreeJewels, so a gem set into a slot leaves it on the next
        // refresh.
        m_GridJewels.DestroyAll();
        foreach (ItemDataInfo info in FreeJewels())
        {
            GameObject obj = AddObjToGrid("UI/Prefabs/Jewel/JewelItem", m_GridJewels);
            obj.GetComponent<JewelItem>().InitData(info);
            UIEventListener.Get(obj).onClick = OnJewelClick;
        }
        m_GridJewels.Reposition();
    }

    void OnBlankClick(GameObject obj)
    {
        if (m_BaseAttr == null) return;
        // The blank's position, the same i that ShowBlanks drew it with.
        int i = System.Array.IndexOf(m_Blanks, obj.GetComponent<JewelBlank>());
        int index = (int)EQUIP_INDEX_TYPE.EQUIP_10 + i;
        // A locked slot only shows a tip with its opening level.
        if (MainRole.Instance.level < CsvMgr.GetGlobalConfig().gem[i])
        {
            Tips.SetTipsText(string.Format("{0}级开放", CsvMgr.GetGlobalConfig().gem[i]), "OnBlankClick");
            return;
        }
        ItemDataInfo info = BagMgr.Instance.GetItemByIndex(m_BaseAttr.EquipArray[index]);
        if (info != null)
        {
            JewelUpgradeUI upgrade = MainPanelMgr.Instance.ShowDialog("JewelUpgradeUI") as JewelUpgradeUI;
            // The dialog gets the gem, the card and the absolute equip index, not the slot
            // position.
            upgrade.InitData(info, m_BaseAttr, index);
            return;
        }
        SelectJewelUI select = MainPanelMgr.Instance.ShowDialog("SelectJewelUI") as SelectJewelUI;
        select.InitData(m_BaseAttr, index);
    }

    void OnJewelClick(GameObject obj)
    {
        JewelInfoUI info = MainPanelMgr.Instance.ShowDialog("JewelInfoUI") as JewelInfoUI;
        // m_BaseAttr is null here when the role has no cards.
        info.InitData(obj.GetComponent<JewelItem>().Info, m_BaseAttr);
        // A decompose from the detail dialog redraws this screen; the gem passed back is not used.
        info.JewelCompCallback = OnDecomposed;
    }

    void OnDecomposed(ItemDataInfo info)
    {
        Refresh();
    }

    void OnDecomposeClick(GameObject obj)
    {
        JewelDecomposeUI decompose = MainPanelMgr.Instance.ShowDialog("JewelDecomposeUI") as JewelDecomposeUI;
        // The callback ignores the list it receives and redraws everything.
        decompose.JewelCompCallback = list => Refresh();
    }

    void OnJingJieClick(GameObject obj)
    {
        // The tier screen needs a card, so the click does nothing without one.
        if (m_BaseAttr == null) return;
        JewelJingJieUI jingjie = MainPanelMgr.Instance.ShowDialog("JewelJingJieUI") as JewelJingJieUI;
        jingjie.InitData(m_BaseAttr);
    }

    void OnGuessClick(GameObject obj)
    {
        // Opens a full panel rather than a dialog, unlike the other buttons.
        MainPanelMgr.Instance.ShowPanel("JewelGuessUI");
    }
}
