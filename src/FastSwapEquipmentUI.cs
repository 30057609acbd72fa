/*
 * Swaps equipment between two heroes. Awake finds child widgets by name, and Start wires the
 * return, swap and target-select clicks. A caller must call InitData with the source card id. That
 * fills the left hero slot and hides the right one. Clicking the target area opens
 * SimritiChoosePanel, whose callback OnSelect stores the target id and fills the right slot. The
 * swap click checks that a target is set and that the player level is high enough, then sends the
 * request. The result arrives as an event that is listened to only while the panel is enabled.
 */
using RENNOTIA;
using UnityEngine;
using Configs;

public class FastSwapEquipmentUI : PanelBase
{
    private GameObject m_SmallBG = null;
    private UIButton m_ButtonReturn = null;
    private UIButton m_ButtonSwap = null;
    private GameObject m_TargetContainer = null;
    private SwapEquipmentHero m_SwapEquipmentHero0 = null;
    private SwapEquipmentHero m_SwapEquipmentHero1 = null;
    /// <summary>
    /// Zero means no target chosen; OnSwapClick refuses to send while it stays zero.
    /// </summary>
    private int m_SourceId = 0;
    private int m_TargetId = 0;

    private void Awake()
    {
        m_ButtonReturn = FindComponentDeepSearch<UIButton>("ButtonReturn");
        m_ButtonSwap = FindComponentDeepSearch<UIButton>("ButtonSwap");
        m_TargetContainer = FindComponentDeepSearch<Transform>("TargetContainer").gameObject;
        m_SwapEquipmentHero0 = FindComponentDeepSearch<SwapEquipmentHero>("SwapEquipmentHero0");
        m_SwapEquipmentHero1 = FindComponentDeepSearch<SwapEquipmentHero>("SwapEquipmentHero1");
        m_SmallBG = FindComponentDeepSearch<Transform>("小黄背景").gameObject;
    }

    private void Start()
    {
        // Assigning with = replaces any earlier handler instead of adding another.
        UIEventListener.Get(m_ButtonReturn.gameObject).onClick = OnReturnClick;
        UIEventListener.Get(m_ButtonSwap.gameObject).onClick = OnSwapClick;
        UIEventListener.Get(m_TargetContainer).onClick = OnSelectClick;
    }

    //确保之前已经调用init了，所以都不需要判空了
    public void InitData(int id)
    {
        // Clears any target picked during a previous opening.
        m_TargetId = 0;
        m_SourceId = id;

        m_SwapEquipmentHero1.gameObject.SetActive(false);

        PlayerAttr attr = CardMgr.Instance.getCard(id);
        m_SwapEquipmentHero0.m_LabelName.text = attr.CardRecord.name;
        ItemCommonFunc.SetIconBySplitName(ref m_SwapEquipmentHero0.m_SpriteIcon, attr.CreatureDisplayDesc.headIcon);
        m_SwapEquipmentHero0.m_SpriteQuality.spriteName = "level_" + attr.StarLevelView.ToString();
        m_SwapEquipmentHero0.m_LabelLevel.text = "Lv." + attr.Level;
        // The awake-level label is shown only at 8 stars or more: a 7-star hero hides it.
        m_SwapEquipmentHero0.m_LabelAwakeLevel.gameObject.SetActive(attr.StarLevel >= 8);
        m_SwapEquipmentHero0.m_LabelAwakeLevel.text = attr.WakeupLevel.ToString();
        m_SwapEquipmentHero0.m_StarProgress.CurValue = attr.StarLevel;
    }

    private void OnReturnClick(GameObject obj)
    {
        // Plays the shrink tween on the background and hides the dialog when it finishes.
        StartTweenScaleHide(m_SmallBG, OnHideFinish);
    }

    private void OnHideFinish(UnityEngine.GameObject obj)
    {
        MainPanelMgr.Instance.HideDialog("FastSwapEquipmentUI");
    }

    private void OnSwapClick(GameObject obj)
    {
        if (m_TargetId == 0)
        {
            Tips.SetTipsText("请选择目标武将");
            return;
        }
        GlobalConfigure global = CsvMgr.GetGlobalConfig();

        // A player at level 29 with ChangeLevel 30 is stopped here with a tip.
        if (MainRole.Instance.level < global.ChangeLevel)
        {
            Tips.SetTipsText("主公等级要达到" + global.ChangeLevel + "级");
            return;
        }

        // The panel stays open; closing happens in OnEquipmentSwap when the result event arrives.
        NetLogicGame.Instance.sendSwapEquipment(m_SourceId, m_TargetId);
    }

    private void OnSelectClick(GameObject obj)
    {
        SimritiChoosePanel simritiChoosePanel = MainPanelMgr.Instance.ShowDialog("SimritiChoosePanel") as SimritiChoosePanel;
        simritiChoosePanel.Callback = OnSelect;
    }

    private void OnSelect(int id)
    {
        m_TargetId = id;
        m_SwapEquipmentHero1.gameObject.SetActive(true);
        PlayerAttr attr = CardMgr.Instance.getCard(id);
        m_SwapEquipmentHero1.m_LabelName.text = attr.CardRecord.name;
        ItemCommonFunc.SetIconBySplitName(ref m_SwapEquipmentHero1.m_SpriteIcon, attr.CreatureDisplayDesc.headIcon);
        m_SwapEquipmentHero1.m_SpriteQuality.spriteName = "level_" + attr.StarLevelView.ToString();
        m_SwapEquipmentHero1.m_LabelLevel.text = "Lv." + attr.Level;
        m_SwapEquipmentHero1.m_LabelAwakeLevel.gameObject.SetActive(attr.StarLevel >= 8);
        m_SwapEquipmentHero1.m_LabelAwakeLevel.text = attr.WakeupLevel.ToString();
        m_SwapEquipmentHero1.m_StarProgress.CurValue = attr.StarLevel;
    }

    private void OnEquipmentSwap(GameEvent ge, EventParameter parameter)
    {
        MsgData_sPetChangeItem msg = parameter.msgParameter as MsgData_sPetChangeItem;
        // Only result 0 shows success and closes; any other result leaves the panel open with no
        // message.
        if (msg.Result == 0)
        {
            Tips.SetTipsText("交换成功!");
            MainPanelMgr.Instance.HideDialog("FastSwapEquipmentUI");
        }
    }

    private void OnEnable()
    {
        // The listener added here is removed in OnDisable, so results are handled only while the
        // panel is enabled.
        StartTweenScaleShow(m_SmallBG, null);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_CARD_SWAP_EQUIP, OnEquipmentSwap);
    }

    private void OnDisable()
    {
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_CARD_SWAP_EQUIP, OnEquipmentSwap);
    }
}
