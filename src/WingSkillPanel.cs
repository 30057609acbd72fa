/*
 * Drives the wing skill screen, which lists the skill slots of the wing on the current card, shows
 * the selected slot's stone and skill, and sends refresh and unload requests. Show reads the wing
 * from the card's equip array, then rebuilds the slots, the six description rows, the selected
 * slot's detail and the power total. Server replies come back as wing skill events. Those handlers
 * check that the reply matches this wing or this stone, repeat the same refresh steps, and close
 * the wait that CONNECT_START opened when the request was sent. The static mSkillIndex is the
 * selected slot and is shared by every click and reply handler.
 */
using System;
using System.Collections.Generic;
using Configs;
using Extension;
using RENNOTIA;
using UnityEngine;

public class WingSkillPanel : PanelBase
{
    [Header("Skills")]
    public WPSlot mSlotMgr;

    [Header("Description")]
    public UIPanel mScrollPanel;
    public GameObject mItemGrid;

    [Header("Skill Details")]
    public UISprite mSkillIcon;
    public UILabel mSkillName;
    public UILabel mSkillDesc;
    public UILabel mSkillFreshLabel;
    public UISprite mRefreshBtn;
    public UISprite mUnloadBtn;

    /// <summary>
    /// Static, so the selected slot stays the same across later opens of the panel, and Show
    /// reselects it through mSlotMgr.
    /// </summary>
    public static int mSkillIndex = -1;
    private ItemDataInfo mItemData = null;

    /// <summary>
    /// The value -1 means no power has been computed since Show. UpdatePower only shows a change
    /// tip when the old value is 0 or more, so the first total after opening the panel never shows
    /// a tip.
    /// </summary>
    private int oldPower = -1;
    private CommonTopBar mTopBar = null;

    /// <summary>
    /// Loads the row prefab on every access. It is only read when UpdateSkillDesc has to create a
    /// row it does not have yet.
    /// </summary>
    private GameObject mSkillItemObj
    {
        get
        {
            return CommonTools.LoadResouce<GameObject>("UI/Prefabs/Wing/WSPSkillItem");
        }
    }

    /// <summary>
    /// The rows are created once and then reused. HideItems only moves them out of view and never
    /// destroys them.
    /// </summary>
    private List<WSPSkillItem> mSkillItemList = new List<WSPSkillItem>();


    void Start()
    {
        UIEventListener.Get(mRefreshBtn.gameObject).onClick = new UIEventListener.VoidDelegate(OnClickRefreshBtn);
        UIEventListener.Get(mUnloadBtn.gameObject).onClick = new UIEventListener.VoidDelegate(OnClickUnloadBtn);
    }

    /// <summary>
    /// The listeners added here are removed in Hide. The order matters: mItemData must be set
    /// before the four refresh calls, because each of them reads it.
    /// </summary>
    public override void Show(bool active)
    {
        base.Show(active);
        SetRendereActive(true);

        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_WING_SKILL_UPDATE, GE_MSG_WING_SKILL_UPDATE);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_WING_SKILL_REFRESH, GE_MSG_WING_SKILL_REFRESH);

        // Shows the yuanbao cost of one refresh, taken from global config record 1.
        // OnClickRefreshBtn checks the same field.
        mSkillFreshLabel.text = CsvLoader.GetRecordGlobalConfigure(1).wingskillyuanbao.ToString();

        PlayerAttr attr = CardMgr.Instance.getCard(CardMgr.Instance.CurCardItemID);
        // Looks up the wing bag item through the index stored in the current card's wing equip
        // slot.
        mItemData = BagMgr.Instance.GetItemByIndex(attr.EquipArray[(byte)EQUIP_PART.EP_WING]);
        oldPower = -1;
        UpdateSlot();
        UpdateSkillDesc();
        mSlotMgr.OnSelectItem(mSkillIndex, true);
        UpdatePower();

        // Keeps the top bar so that OnReturnPrePanel can play its leave animation.
        mTopBar = (CommonTopBar)MainPanelMgr.Instance.ShowDialog("CommonTopBar", false, 450);
    }
    public override void Hide(bool disable)
    {
        // Always passes false to the base Hide, whatever disable holds.
        base.Hide(false);
        SetRendereActive(false);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_WING_SKILL_UPDATE, GE_MSG_WING_SKILL_UPDATE);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_WING_SKILL_REFRESH, GE_MSG_WING_SKILL_REFRESH);
        // Parks the rows at z -10000 so they are out of view until the next Show places them
        // again.
        HideItems();
    }


    private void UpdateSlot()
    {
        mSlotMgr.UpdateData(mItemData, OnClickSkill);
    }

    private void UpdateSkillDesc()
    {
        UIExtension.ResetPanel(mScrollPanel, UIScrollView.Movement.Vertical);
        // The wing config key is SmallCategory * 1000 + level. For example, SmallCategory 3 at
        // level 12 gives key 3012. UpdateSkillDetail and UpdatePower build the same key.
        Wing wingData = CsvLoader.GetRecordWing(mItemData.SmallCategory * 1000 + mItemData.ItemEquipAttr.mLevel);

        const int MaxSlot = 6; // 最多显示6个技能
        float y = 0;
        // Always lays out six rows. The first skillnum rows are unlocked slots and the rest are
        // shown as locked.
        for (int i = 0; i < MaxSlot; ++i)
        {
            GameObject itemObj = null;
            WSPSkillItem item = null;
            // Reuses a row that already exists and only creates the missing ones, so repeated
            // refreshes do not add children.
            if (i < mSkillItemList.Count)
            {
                item = mSkillItemList[i];
                itemObj = item.gameObject;
            }
            else
            {
                itemObj = NGUITools.AddChild(mItemGrid, mSkillItemObj);
                item = itemObj.GetComponent<WSPSkillItem>();
                mSkillItemList.Add(item);
            }
            itemObj.transform.localPosition = new Vector3(0, y, 0);

            if (i < wingData.skillnum)
            {
                item.UpdateData(wingData.id, i, true, mItemData.ItemArray[i]);
                // An empty unlocked slot takes 40 units of height and a filled one takes 75. With
                // skillnum 2, slot 0 filled and slot 1 empty, the rows sit at y 0, -75, -115,
                // -155, -195 and -235.
                if (mItemData.ItemArray[i] == 0)
                {
                    y -= 40;
                }
                else
                {
                    y -= 75;
                }
            }
            else
            {
                item.UpdateData(wingData.id, i, false, 0);
                y -= 40;
            }
        }
    }

    /// <summary>
    /// Fills the detail area for mSkillIndex. The refresh and unload buttons are enabled only when
    /// the slot is unlocked and holds a stone. Name, description and icon appear only if that stone
    /// is found in the bag and has a SkillDesc record, which is keyed by the stone's mRefineExp.
    /// </summary>
    private void UpdateSkillDetail()
    {
        ItemDataInfo ED = mItemData;
        Wing wingData = CsvLoader.GetRecordWing(mItemData.SmallCategory * 1000 + mItemData.ItemEquipAttr.mLevel);
        if (mSkillIndex < wingData.skillnum && ED.ItemArray[mSkillIndex] != 0)
        {
            ItemDataInfo item = BagMgr.Instance.GetItemByIndex(ED.ItemArray[mSkillIndex]);
            if (item != null)
            {
                SkillDesc skillDescData = CsvLoader.GetRecordSkillDesc(item.ItemEquipAttr.mRefineExp);
                if (skillDescData != null)
                {
                    CommonTools.SetRenderActive(mSkillIcon.transform, true);
                    ItemCommonFunc.SetIconBySplitName(ref mSkillIcon, skillDescData.icon);
                    mSkillName.text = skillDescData.name;
                    mSkillDesc.text = skillDescData.desc;
                }
                else
                {
                    CommonTools.SetRenderActive(mSkillIcon.transform, false);
                    mSkillName.text = string.Empty;
                    mSkillDesc.text = string.Empty;
                }
            }
            else
            {
                CommonTools.SetRenderActive(mSkillIcon.transform, false);
                mSkillName.text = string.Empty;
                mSkillDesc.text = string.Empty;
            }

            // 设置按钮
            mRefreshBtn.color = Color.white;
            // Both tint and collider are switched: the colour only shows the state, and the
            // BoxCollider controls whether the click fires at all.
            mRefreshBtn.gameObject.GetComponent<BoxCollider>().enabled = true;
            mUnloadBtn.color = Color.white;
            mUnloadBtn.gameObject.GetComponent<BoxCollider>().enabled = true;
        }
        else
        {
            CommonTools.SetRenderActive(mSkillIcon.transform, false);
            mSkillName.text = string.Empty;
            mSkillDesc.text = string.Empty;

            // 设置按钮
            mRefreshBtn.color = Color.gray;
            mRefreshBtn.gameObject.GetComponent<BoxCollider>().enabled = false;
            mUnloadBtn.color = Color.gray;
            mUnloadBtn.gameObject.GetComponent<BoxCollider>().enabled = false;
        }
    }

    /// <summary>
    /// This is the slot click callback passed to mSlotMgr. It always updates the detail view first.
    /// An unlocked empty slot also opens the stone picker, which reads the wing guid and slot index
    /// from the two statics set just before it opens.
    /// </summary>
    private void OnClickSkill(ItemDataInfo item, int index, bool isOpen, UInt64 skillID)
    {
        mSkillIndex = index;
        UpdateSkillDetail();

        if (isOpen && skillID == 0)
        {
            WingSkillStonePanel.mWingGuid = mItemData.Index;
            WingSkillStonePanel.mWingIndex = index;
            MainPanelMgr.Instance.ShowDialog("WingSkillStonePanel", true, 0);
        }
    }
    private void HideItems()
    {
        for (int i = 0; i < mSkillItemList.Count; ++i)
        {
            mSkillItemList[i].transform.localPosition = new Vector3(0, 0, -10000);
        }
    }
    public void OnClickRefreshBtn(GameObject obj)
    {
        // 元宝数
        if (CsvLoader.GetRecordGlobalConfigure(1).wingskillyuanbao > MainRole.Instance.yuanbao)
        {
            TipsBuyMgr.Inistance.preGoChongzhiDialog();
            return;
        }

        if (mItemData == null)
        {
            return;
        }

        if (mItemData.ItemArray[mSkillIndex] == 0)
        {
            return;
        }

        // CONNECT_START is paired with the CONNECT_SUCCESS that GE_MSG_WING_SKILL_REFRESH raises
        // once the matching reply comes in.
        CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_UI_PANEL_CONNECT_START, null);
        NetLogicGame.Instance.sendWingSkillRefresh(mItemData.ItemArray[mSkillIndex]);
    }

    public void OnClickUnloadBtn(GameObject obj)
    {
        if (mItemData.ItemArray[mSkillIndex] == 0)
        {
            return;
        }

        CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_UI_PANEL_CONNECT_START, null);
        // Operation code 2 with the wing guid, the slot and the stone guid in that slot. The reply
        // comes back as GE_MSG_WING_SKILL_UPDATE.
        NetLogicGame.Instance.sendWingSkillUpdate(2, mItemData.Index, (byte)mSkillIndex, mItemData.ItemArray[mSkillIndex]);
    }

    private void GE_MSG_WING_SKILL_UPDATE(GameEvent ge, EventParameter parameter)
    {
        MsgData_sPetWingSkill msgData = parameter.msgParameter as MsgData_sPetWingSkill;
        // Ignores replies for any other wing, so updates to other wings do not redraw this panel.
        if (msgData == null || msgData.wingguid != mItemData.Index)
        {
            return;
        }

        UpdateSlot();
        UpdateSkillDesc();
        UpdateSkillDetail();
        UpdatePower();
        CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_UI_PANEL_CONNECT_SUCCESS, null);

    }

    private void GE_MSG_WING_SKILL_REFRESH(GameEvent ge, EventParameter parameter)
    {
        MsgData_sPetWingReSkill msgData = parameter.msgParameter as MsgData_sPetWingReSkill;
        // A refresh reply is matched by the stone guid in the selected slot, not by the wing guid.
        if (msgData == null || msgData.itemguid != mItemData.ItemArray[mSkillIndex])
        {
            return;
        }

        UpdateSlot();
        UpdateSkillDesc();
        UpdateSkillDetail();
        UpdatePower();
        CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_UI_PANEL_CONNECT_SUCCESS, null);
    }


    /// <summary>
    /// Computes a power total for the wing and shows a change tip against the previous total. If
    /// there is no wing, no wing config or no global config, the total drops to 0, and a tip
    /// appears only when the old total was above 0.
    /// </summary>
    private void UpdatePower()
    {
        if (mItemData == null)
        {
            if (oldPower > 0)
            {
                Tips.SetTipsPowerChangeValue(oldPower, 0.0f);
            }
            oldPower = 0;
            return;
        }

        Wing wingData = CsvLoader.GetRecordWing(mItemData.SmallCategory * 1000 + mItemData.ItemEquipAttr.mLevel);
        if (wingData == null)
        {
            if (oldPower > 0)
            {
                Tips.SetTipsPowerChangeValue(oldPower, 0.0f);
            }
            oldPower = 0;
            return;
        }

        GlobalConfigure globalConfig = CsvMgr.GetGlobalConfig();
        if (globalConfig != null)
        {
            PlayerAttr attr = CardMgr.Instance.getCard(CardMgr.Instance.CurCardItemID);
            int attack = wingData.pAtk;
            // JOB_3 cards use the wing's mAtk and all other jobs use pAtk.
            if (attr.CardRecord.cardJob == (byte)JOB_TYPE.JOB_3)
            {
                attack = wingData.mAtk;
            }
            // 战斗力=基础血量值*武器战力系数+基础法术或物理攻击力*武器战力系数+（基础法术防御+基础物理防御值）*武器战力系数
            int newPower = Mathf.FloorToInt(wingData.maxHP * globalConfig.power_blood +
                attack * globalConfig.power_atk +
                  (wingData.pDef + wingData.mDef) * globalConfig.power_def);

            // Each filled slot of the six adds the power from its skillpower record, keyed by the
            // stone's mRefineExp. Stones missing from the bag and records that are not found add
            // nothing.
            for (int i = 0; i < 6; ++i)
            {
                if (mItemData.ItemArray[i] != 0)
                {
                    ItemDataInfo item = BagMgr.Instance.GetItemByIndex(mItemData.ItemArray[i]);
                    if (item == null)
                    {
                        continue;
                    }

                    skillpower skillpowerData = CsvLoader.GetRecordskillpower(item.ItemEquipAttr.mRefineExp);
                    if (skillpowerData == null)
                    {
                        continue;
                    }
                    newPower += skillpowerData.power;

                }
            }

            // No tip while oldPower is still -1 from Show, and none when the total has not
            // changed.
            if (oldPower >= 0 && oldPower != newPower)
            {
                Tips.SetTipsPowerChangeValue(oldPower, newPower);
            }
            oldPower = newPower;
        }
        else
        {
            if (oldPower > 0)
            {
                Tips.SetTipsPowerChangeValue(oldPower, 0.0f);
            }
            oldPower = 0;
        }

    }

    public override string getPanelName()
    {
        return "神翼技能";
    }

    public override void OnReturnPrePanel(bool hasEffect)
    {
        mTopBar.playLeaveAnimation();
        // Waits ANIM_TIME so the top bar's leave animation can play before the panel switches.
        base.Invoke("DelayReturn", PanelMainUI.ANIM_TIME);
    }
    void DelayReturn()
    {
        if (!MainPanelMgr.Instance.ReturnPrePanel(true))
        {
            // If there is no previous panel to return to, it falls back to opening WingPanel.
            PanelMgr.ShowPanel("WingPanel", true, null);
        }
    }
}
