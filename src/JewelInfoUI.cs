/*
 * Dialog for one jewel item on a given hero, with decompose, equip and close actions. InitData
 * must run before any click: it stores the item and hero and fills the labels, keeping placeholder
 * text when no gem record matches the item id and level. Decompose works only on an unequipped
 * jewel; equip either fills a free unlocked gem slot or offers to replace a same-category jewel of
 * lower quality. Closing plays a scale tween and hides the dialog when it ends.
 */
using UnityEngine;
using RENNOTIA;
using Configs;
using System.Collections.Generic;

public class JewelInfoUI : PanelBase
{
	public GameObject m_SmallBG;
	public UIButton m_ButtonDecompose;
	public UISprite m_SpriteQuality;
	public UISprite m_SpriteIcon;
	public UILabel m_LabelName;
	public UILabel m_LabelLevel;
	public UILabel m_LabelNumber;
	public UILabel m_LabelAttr;
	public UILabel m_LabelDesc;
    public UIButton m_ButtonEquip;

	private GameObject m_BlackBG;

	private BaseAttr m_BaseAttr;
	
	void Awake()
	{
        m_ButtonEquip = transform.FindChild("小黄背景/ButtonEquip").GetComponent<UIButton>();
		// Clicking this background closes the dialog with the hide tween.
		m_BlackBG = FindComponentDeepSearch<Transform>("大黑背景").gameObject;
	}

	void Start()
	{
		UIEventListener.Get(m_ButtonDecompose.gameObject).onClick = OnDecomposeClick;
        UIEventListener.Get(m_ButtonEquip.gameObject).onClick = OnEquipClick;
		UIEventListener.Get(m_BlackBG).onClick = OnRenturnClick;
	}

    ItemDataInfo m_ItemInfo;
	public void InitData(ItemDataInfo info,BaseAttr attr)
	{
		m_BaseAttr = attr;
        m_ItemInfo = info;
		ItemCommonFunc.setQuartyByItemDataInfo(ref m_SpriteQuality, info);
		ItemCommonFunc.SetIconBySplitName(ref m_SpriteIcon, info.ItemIcon);
		string colorStr = ItemCommonFunc.GetItemColorString(info.Category, info.ItemQuality);
        m_LabelName.text = colorStr + info.ItemName + " Lv." + info.ItemEquipAttr.mLevel;
		m_LabelLevel.text = "等级: " + info.ItemEquipAttr.mLevel;

        m_LabelNumber.text = "??";
        m_LabelAttr.text = "???????????????";
        gem record = JewelMgr.Instance.TryGetGemDesc(info.ItemID, info.ItemEquipAttr.mLevel);
        if (record != null)
        {
            m_LabelNumber.text = record.soul.ToString();
            List<string> lsStr = JewelMgr.Instance.AnalyzeAttrStr(record, false);
            string tempstr = string.Empty;
            for (int i = 0; i < lsStr.Count; i++)
            {
                // Each attribute line ends with a newline, the last one included.
                tempstr = tempstr + lsStr[i] + "\n";
            }
            m_LabelAttr.text = tempstr;
        }

        m_LabelDesc.text = info.Description;
    }

    void OnEnable()
    {
        StartTweenScaleShow(m_SmallBG, OnShowFinish);
    }

    void OnShowFinish(GameObject obj)
    {
     
    }

    public delegate void DecomposeCallback (RENNOTIA.ItemDataInfo info);

    private DecomposeCallback m_DecomposeCallback;
    public DecomposeCallback JewelCompCallback
    {
        get { return m_DecomposeCallback; }
        set { m_DecomposeCallback = value; }
    }
	void OnDecomposeClick(GameObject obj)
	{
        // A non-zero mRoleID is treated as equipped, so refining is refused.
        if (m_ItemInfo.ItemEquipAttr.mRoleID != 0)
        {
            RENNOTIA.Tips.SetTipsText("宝石已装备", "OnDecomposeClick");
			return;
		}
		// The refine request is sent and the dialog hidden at once, without the tween, before the
		// callback receives the item.
		NetLogicGame.Instance.sendStoneRefine(m_ItemInfo.Index);
		MainPanelMgr.Instance.HideDialog("JewelInfoUI");
        if (m_DecomposeCallback != null)
            m_DecomposeCallback(m_ItemInfo);
	}
    /// <summary>
    /// Slot picked for replacement in OnEquipClick; OnConfirmClick reads it after the user agrees.
    /// </summary>
    int m_ChangeIndex;

    void OnEquipClick(GameObject obj)
    {
        // 寻找合适的空位
        int index = -1;
        int changeindex = -1;

        ItemDataInfo OldItem = null;
        // Scans slots EQUIP_10 up to, not including, EQUIP_16. An empty slot counts as free only
        // once the player's level reaches gem[i - EQUIP_10]. Later matches overwrite earlier ones,
        // so the last free slot and the last same-category slot are the ones kept.
        for (int i = (int)EQUIP_INDEX_TYPE.EQUIP_10; i < (int)EQUIP_INDEX_TYPE.EQUIP_16; i++)
        {
            ulong itemindex = m_BaseAttr.EquipArray[i];
            ItemDataInfo itemInfo = BagMgr.Instance.GetItemByIndex(itemindex);
            if (itemInfo == null && MainRole.Instance.level >= CsvMgr.GetGlobalConfig().gem[i - (int)EQUIP_INDEX_TYPE.EQUIP_10])
            {
                index = i;
            }
            else if (itemInfo != null && itemInfo.SmallCategory == m_ItemInfo.SmallCategory)
            {
                OldItem = itemInfo;
                changeindex = i;
            }
        }

        // A same-category jewel takes priority: if one was found, the free slot is not used.
        if (OldItem == null)
        {
            if (index == -1)
            {
                Tips.SetTipsText("当前武将未有空余宝石栏", "OnEquipClick");
                return;
            }
            MsgData_petEquipChangeUnit[] units = new MsgData_petEquipChangeUnit[1];
            units[0] = new MsgData_petEquipChangeUnit();
            // Pet id and slot are narrowed to byte; the old guid is 0 because the slot holds no
            // item.
            units[0].petuid = (byte)m_BaseAttr.ServerID;
            units[0].equipindex = (byte)index;
            units[0].olditemguid = 0;
            units[0].newitemguid = m_ItemInfo.Index;
            NetLogicGame.Instance.sendPetEquipChange(units);
            OnRenturnClick(null);
        }
        else
        {
            // Replacement is offered only for strictly higher quality; equal or lower quality gets
            // the tip.
            if (m_ItemInfo.ItemConfig.itemQuality > OldItem.ItemConfig.itemQuality)
            {
                ConfirmTips gui = MainPanelMgr.Instance.ShowDialog("ConfirmTips") as ConfirmTips;
                gui.m_LabelText.text = "是否替换低品质宝石?";
                UIEventListener.Get(gui.m_ButtonOK.gameObject).onClick = OnConfirmClick;
                m_ChangeIndex = changeindex;
            }
            else
            {
                Tips.SetTipsText("已装备同类型宝石", "OnEquipClick");
            }
        }
    }
 
    /// <summary>
    /// Reads the old item again from the stored slot, so the request carries the index that is
    /// there now.
    /// </summary>
    void OnConfirmClick(GameObject obj)
    {
        ulong itemindex = m_BaseAttr.EquipArray[m_ChangeIndex];
        ItemDataInfo OldItem = BagMgr.Instance.GetItemByIndex(itemindex);
        MsgData_petEquipChangeUnit[] units = new MsgData_petEquipChangeUnit[1];
        units[0] = new MsgData_petEquipChangeUnit();
        units[0].petuid = (byte)m_BaseAttr.ServerID;
        units[0].equipindex = (byte)m_ChangeIndex;
        units[0].olditemguid = OldItem.Index;
        units[0].newitemguid = m_ItemInfo.Index;
        NetLogicGame.Instance.sendPetEquipChange(units);

        OnRenturnClick(null);
    }

    /// <summary>
    /// Public so other code can also close the dialog with the tween.
    /// </summary>
    public void OnRenturnClick(GameObject obj)
    {
        StartTweenScaleHide(m_SmallBG, OnHideFinish);
    }

    void OnHideFinish(GameObject obj)
    {
        MainPanelMgr.Instance.HideDialog("JewelInfoUI");
    }
}
