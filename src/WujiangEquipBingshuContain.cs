/*
 * Draws the currently selected card's four equipment slots (EquipArray 0-3) and four bingshu slots
 * (EquipArray 4-7), with icons, levels, quality effects, lock states, hint dots and suit markers.
 * Game events redraw all slots, and an equip change can show the activated suit text before the
 * power change. While the component is enabled, a self-rescheduling Invoke refreshes the equipment
 * hint dots every second. Clicks on slots store the selection in EquipDataMgr or BSDataMgr statics
 * and open the matching panel.
 */
using System.Collections.Generic;
using UnityEngine;
using Configs;
using RENNOTIA;

public class WujiangEquipBingshuContain : MonoBehaviour {

    public RoleEquipItem[] mRoleEquipItems;

    public RoleEquipItem[] mRoleBingshuItems;

    /// <summary>
    /// fromValue and toValue keep the power values from the last equip-change event, so
    /// ShowTipsChangeValue can show them 1.5 seconds later.
    /// </summary>
    private int fromValue = 0;

    private int toValue = 0;

    /// <summary>
    /// Handlers are bound once, in Awake, so enabling the component again adds no duplicate
    /// handlers. Each item's GameObject name must end in its slot digit for the click handlers.
    /// </summary>
    void Awake()
    {
        for (int i = 0; i < mRoleEquipItems.Length; ++i)
        {
            UIEventListener.Get(mRoleEquipItems[i].gameObject).onClick += OnEquipItemClick;
        }
        for (int i = 0; i < mRoleEquipItems.Length; ++i)
        {

            UIEventListener.Get(mRoleBingshuItems[i].gameObject).onClick += OnBingshuItemClick;
        }
    }
    void OnEnable()
    {
        int cardId = CardMgr.Instance.CurCardItemID;
        ReshEquipRoleItem();
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_EQUIP_JINJIE, onEventjinjie);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_UI_EQUIP_CHANGE, onEventEquipChangeGame);

        CoreEntry.gEventMgr.AddListener(GameEvent.GE_UI_EQUIP_CHANGE_UPALL, onEventEquipChangeGameUPALL);

        // Card info changes share onEventEquipChangeGame; with a null parameter that handler only
        // redraws.
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_UI_CARD_INFO_CHANGE, onEventEquipChangeGame);
       
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_BINGSHU_SUITEFFECT, onEventBingShuSuitEffect);

        // Calling this starts the once-per-second hint refresh chain that OnDisable cancels.
        ReshBingshuRoleItem();

    }
    void OnDisable()
    {
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_UI_EQUIP_CHANGE, onEventEquipChangeGame);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_UI_EQUIP_CHANGE_UPALL, onEventEquipChangeGameUPALL);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_EQUIP_JINJIE, onEventjinjie);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_UI_CARD_INFO_CHANGE, onEventEquipChangeGame);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_BINGSHU_SUITEFFECT, onEventBingShuSuitEffect);
        // This stops the chain that ReshBingshuRoleItem schedules on itself.
        CancelInvoke("ReshBingshuRoleItem");
    }
    /// <summary>
    /// The method schedules itself one second ahead and then updates the equipment hint dots, so
    /// the hints are re-evaluated every second. The string passed to Invoke must match the method
    /// name.
    /// </summary>
    public void ReshBingshuRoleItem()
    {
        Invoke("ReshBingshuRoleItem", 1f);
        OnChangeReshEquipRoleItem();
    }
    /// <summary>
    /// Scans bingshu slots 4-7 in order and stops at the first empty slot or the first item not
    /// found in the bag. It returns false as soon as an item has the given SmallCategory, and true
    /// otherwise.
    /// </summary>
    bool hasSameBingShu(BaseAttr eqdInfo, sbyte smallCategory)
    {
        for (int k = 0; k < 4; k++)
        {
            ulong equipItemId = eqdInfo.EquipArray[k + 4];
            if (equipItemId == 0)
                break;

            ItemDataInfo ido = BagMgr.Instance.GetItemByIndex(equipItemId);
            if (ido == null) break;
            if (ido.SmallCategory == smallCategory)
            {
                return false;
            }
        }

        return true;
    }
    public void onEventBingShuSuitEffect(GameEvent ge, EventParameter paramter)
    {
        // A null parameter hides all four suit containers without a redraw; any other parameter
        // redraws everything, which sets the containers again from the suit list.
        if (paramter == null)
        {
            for (int i = 0; i < 4; ++i)
            {
                mRoleBingshuItems[i].mSuitEffectContainer.SetActive(false);
            }
            return;
        }
        ReshEquipRoleItem();
    }
    public void onEventEquipChangeGame(GameEvent ge, EventParameter paramter)
    {
        // The redraw runs before the parameter is checked, so card-info events with no message
        // still update the slots.
        ReshEquipRoleItem();
        if (paramter == null)
        {
            return;
        }

        MsgData_sPetEquipChange msgIn = (MsgData_sPetEquipChange)paramter.msgParameter;
        MsgData_petEquipChangeUnit msgUnit = msgIn.items[0];

        // Slot indices above 7 lie outside the eight slots drawn here, so no tip is shown for
        // them.
        if (msgUnit.equipindex > 7)
        {
            return;
        }
        fromValue = paramter.intParameter1;
        toValue = paramter.intParameter2;
        // An unequip (old guid set, new guid 0) only shows the power change.
        if (msgUnit.olditemguid != 0 && msgUnit.newitemguid == 0)
        {
            Tips.SetTipsPowerChangeValue(fromValue, toValue);
            return;
        }

        // The item is looked up through msgUnit.equipindex, the slot that changed.
        var cardInfo = BSDataMgr.GetSelPlayInfo();
        var itemInfo = BagMgr.Instance.GetItemByIndex(cardInfo.EquipArray[msgUnit.equipindex]);
        if (itemInfo == null)
        {
            Tips.SetTipsPowerChangeValue(fromValue, toValue);
            return;
        }
        // Every active suit that matches the new item's suitid adds text: its activate count, for
        // example 2, followed by a fixed label and its attribute strings separated by spaces. The
        // whole text is prefixed with an NGUI color tag.
        List<suit> suitList = BingshuSuitMgr.Instance.getProperty(cardInfo);
        if (suitList != null)
        {
            string tmpStr = string.Empty;
            for (int i = 0; i < suitList.Count; ++i)
            {
                if (itemInfo.ItemConfig.suitid == suitList[i].suitid)
                {
                    List<string> tmpList = BingshuSuitMgr.Instance.AnalyzeAttrStr(suitList[i]);
                    string desc = string.Empty;
                    desc += suitList[i].activate + "件套装激活效果:   \n";
                    for (int ii = 0; ii < tmpList.Count; ++ii)
                    {
                        desc += tmpList[ii];
                        desc += "    ";
                    }
                    tmpStr += desc;
                }
            }
            if (tmpStr != string.Empty)
            {
                tmpStr = "[9de157]" + tmpStr;
                Tips.SetTipsText(tmpStr, "OnEventResfshchange");
                // The power tip follows 1.5 seconds later and reads fromValue and toValue at that
                // moment, so a newer event in between replaces the shown numbers.
                Invoke("ShowTipsChangeValue", 1.5f);
            }
            else
            {
                Tips.SetTipsPowerChangeValue(fromValue, toValue);
            }
        }
        else
        {
            Tips.SetTipsPowerChangeValue(fromValue, toValue);
        }

    }
    public void ShowTipsChangeValue()
    {
        Tips.SetTipsPowerChangeValue(fromValue, toValue);
    }
    public void onEventjinjie(GameEvent ge, EventParameter paramter)
    {
        ReshEquipRoleItem();

    }
    public void onEventEquipChangeGameUPALL(GameEvent ge, EventParameter paramter)
    {
        ReshEquipRoleItem();
    }
    /// <summary>
    /// Redraws all eight slots for EquipDataMgr's current card. If there is no card, every slot
    /// shows the lock sprite, and the bingshu slots show their unlock levels.
    /// </summary>
    public void ReshEquipRoleItem()
    {
        int cardId = EquipDataMgr.Instance.CurCardItemID;
        BaseAttr cInfo = CardMgr.Instance.getCard(cardId);
        if (cInfo == null)
        {
            // The loops here are fixed at 4, so both item arrays need at least four entries.
            for (int i = 0; i < 4; ++i)
            {
                mRoleEquipItems[i].mQuality.spriteName = "WJXQ_suo_icon";
                mRoleEquipItems[i].mIcon.gameObject.SetActive(false);
                mRoleEquipItems[i].mHint.gameObject.SetActive(false);
                mRoleEquipItems[i].mtypeBg.gameObject.SetActive(false);
                int lockLevel = BSDataMgr.Instance.GetLockLevel(i);
                mRoleBingshuItems[i].mLockLevel.text = string.Format("{0}\n{1}级开启", ItemConstNameMap.cBingshuNameMap[(sbyte)i], lockLevel);
                mRoleBingshuItems[i].mLockLevel.enabled = true;
                mRoleBingshuItems[i].mtype.gameObject.SetActive(false);
                mRoleBingshuItems[i].mQuality.spriteName = "WJXQ_suo_icon";
                mRoleBingshuItems[i].mIcon.gameObject.SetActive(false);
                mRoleBingshuItems[i].mHint.gameObject.SetActive(false);
                mRoleBingshuItems[i].mSuitEffectContainer.SetActive(false);
            }
            return;
        }

        BaseAttr eqdInfo = CardMgr.Instance.getCard(cardId);
        if (eqdInfo == null)
        {
            return;
        }

        for (int k = 0; k < 4; k++)
        {
            // Each equipment slot is cleared first, so a slot whose id is not found in the bag
            // stays blank after the log entry.
            mRoleEquipItems[k].mIcon.enabled = false;
            mRoleEquipItems[k].mQuality.enabled = false;
            mRoleEquipItems[k].mtypeBg.gameObject.SetActive(false);
            ulong equipItemId = eqdInfo.EquipArray[k];
            ItemDataInfo ido = BagMgr.Instance.GetItemByIndex(equipItemId);
            if (ido == null)
            {
                //　装备里保存了错误的装备id
                RENNOTIA.LogMgr.UnityLog("数据错误,没找到该物品");
                continue;

            }
            mRoleEquipItems[k].mtypeBg.gameObject.SetActive(true);
            mRoleEquipItems[k].mtype.text = ido.ItemEquipAttr.mLevel.ToString();
            ItemCommonFunc.SetIconBySplitName(ref mRoleEquipItems[k].mIcon, ido.ItemIcon);
            ItemCommonFunc.setQuartyByItemDataInfo(ref mRoleEquipItems[k].mQuality, ido, string.Empty);
            // The old QualityEffect child is removed before a new one is considered, so redraws
            // never stack effects.
            Transform oldEff = mRoleEquipItems[k].transform.FindChild("QualityEffect");
            if (oldEff != null)
            {
                NGUITools.Destroy(oldEff.gameObject);
                oldEff = null;
            }
            // Only quality above 1 gets an effect. The quality maps to a name string that picks
            // the effect prefab and, parsed as an int, the tint colour.
            if (ido.ItemQuality > 1)
            {
                GameObject obj = NGUITools.AddChild(mRoleEquipItems[k].gameObject, CoreEntry.gResLoader.LoadResource(ItemConstNameMap.cEffectQuartyeEquipNameMap[ItemConstNameMap.cQuartyeEquipNameMap[ido.ItemQuality]]) as GameObject);
                obj.name = "QualityEffect";
                obj.transform.localPosition = Vector3.zero;
                obj.transform.localScale = Vector3.one;
                int quality = int.Parse(ItemConstNameMap.cQuartyeEquipNameMap[ido.ItemQuality]);
                obj.GetComponent<UITexture>().color = ItemConstNameMap.cQuartyCommonNameColorMap[(sbyte)quality];
            }
            mRoleEquipItems[k].mHint.gameObject.SetActive(EquipCheck.Instance.IsCardInfoHint(cardId,k));
        }

        
        // The active suit list is computed once and used to light the suit container of any
        // equipped bingshu whose suitid appears in it.
        List<suit> suitList = BingshuSuitMgr.Instance.getProperty(eqdInfo);
        for (int k = 4; k < 4 + 4; k++)
        {
            int tmpk = k - 4;
            mRoleBingshuItems[tmpk].mIcon.enabled = false;
            mRoleBingshuItems[tmpk].mQuality.enabled = true;
            mRoleBingshuItems[tmpk].mLockLevel.enabled = false;
            mRoleBingshuItems[tmpk].mHint.gameObject.SetActive(false);
            mRoleBingshuItems[tmpk].mtype.gameObject.SetActive(false);
            mRoleBingshuItems[tmpk].mSuitEffectContainer.SetActive(false);
            int lockLevel = BSDataMgr.Instance.GetLockLevel(tmpk);
            // A slot above the role level shows its unlock level and skips the item and hint
            // logic. HasCurrentSelectCard repeats the card lookup that already succeeded above.
            if (lockLevel > MainRole.Instance.level && HasCurrentSelectCard())
            {
                mRoleBingshuItems[tmpk].mLockLevel.enabled = true;
                mRoleBingshuItems[tmpk].mLockLevel.text = string.Format("{0}\n{1}级开启", ItemConstNameMap.cBingshuNameMap[(sbyte)tmpk], lockLevel);
                mRoleBingshuItems[tmpk].mQuality.spriteName = "WJXQ_suo_icon";
                continue;
            }
            ulong equipItemId = eqdInfo.EquipArray[k];
            // The strengthen, refine and tupo hints need an equipped item; the change hint can
            // show on an empty slot too.
            mRoleBingshuItems[tmpk].mHint.gameObject.SetActive(
                (BingShuCheck.Instance.IsCanStrong(eqdInfo.ResID, k) && equipItemId != 0)
                || (BingShuCheck.Instance.IsCanRefine(eqdInfo.ResID, k) && equipItemId != 0)
                || (BingShuCheck.Instance.IsCanTupo(eqdInfo.ResID, k) && equipItemId != 0)
                || BingShuCheck.Instance.IsCanChange(eqdInfo.ResID, k)
                );
            ItemDataInfo iInfo = BagMgr.Instance.GetItemByIndex(equipItemId);
            if (iInfo == null)
            {
                // An empty slot, or one whose item is not found in the bag, shows the empty-frame
                // sprite with no icon.
                mRoleBingshuItems[tmpk].mQuality.spriteName = "WJBS_wpk";
            }
            else
            {
                if (suitList.Find(v=> v.suitid == iInfo.ItemConfig.suitid) !=null)
                {
                    mRoleBingshuItems[tmpk].mSuitEffectContainer.SetActive(true);

                }
                mRoleBingshuItems[tmpk].mtype.gameObject.SetActive(true);
                mRoleBingshuItems[tmpk].mtype.text = iInfo.ItemEquipAttr.mLevel.ToString();
                ItemCommonFunc.SetIconBySplitName(ref  mRoleBingshuItems[tmpk].mIcon, iInfo.ItemIcon);
                ItemCommonFunc.setQuartyByItemDataInfo(ref mRoleBingshuItems[tmpk].mQuality, iInfo, string.Empty);

            }
        }
    }
    /// <summary>
    /// This lighter pass, used by the one-second loop, only updates the equipment hint dots and
    /// leaves icons and bingshu slots alone.
    /// </summary>
    public void OnChangeReshEquipRoleItem()
    {
        int cardId = EquipDataMgr.Instance.CurCardItemID;
        BaseAttr cInfo = CardMgr.Instance.getCard(cardId);
        if (cInfo == null)
        {
            return;
        }

        BaseAttr eqdInfo = CardMgr.Instance.getCard(cardId);
        if (eqdInfo == null)
        {
            return;
        }

        for (int k = 0; k < 4; k++)
        {
            mRoleEquipItems[k].mHint.gameObject.SetActive(EquipCheck.Instance.IsCardInfoHint(cardId, k));
        }
    }
    public void OnEquipItemClick(GameObject obj)
    {
        // The slot index comes from the last character of the GameObject name; a name ending in
        // "3" gives index 3, so only single-digit slots work.
        int index = int.Parse(obj.name.Substring(obj.name.Length - 1));
        if (!HasCurrentSelectCard())
        {
            return;
        }
        if (UIConfig.LVL_Equip_Icon > MainRole.Instance.level)
        {
            Tips.SetTipsText(string.Format("装备升级强化功能{0}级开放", UIConfig.LVL_Equip_Icon), "OnItemIconClick");
            return;
        }
        //装备操作
        int cardId = CardMgr.Instance.CurCardItemID;
        // The slot and operate type 0 are stored in EquipDataMgr statics before EquipMainPanel is
        // shown.
        EquipDataMgr.SelIndex = index;
        EquipDataMgr.EquipOperateType = 0;
        MainPanelMgr.Instance.ShowPanel("EquipMainPanel");
    }
    public void OnBingshuItemClick(GameObject obj)
    {
        int cardId = CardMgr.Instance.CurCardItemID;
        if (!HasCurrentSelectCard())
        {
            Tips.SetTipsText("该武将还未招募", "OnItemIconClick");
            return;
        }
        // The card check comes before the name is parsed, and the unlock level is checked per slot
        // against the role level.
        int index = int.Parse(obj.name.Substring(obj.name.Length - 1));
        int lockLevel = BSDataMgr.Instance.GetLockLevel(index);
        if (lockLevel > MainRole.Instance.level)
        {
            Tips.SetTipsText(string.Format("{0}级解锁", lockLevel), "OnItemIconClick");
            return;
        }
        //兵书操作
        BSDataMgr.nSelIndex = index;

        BSDataMgr.mOperatorIndex = BSDataMgr.GetItemIdBySelIndex();
        // An item id of 0 for the slot opens the BSChangePanel dialog; otherwise operate type 3 is
        // set and BSMainPanel opens.
        if (BSDataMgr.mOperatorIndex == 0)
        {
            MainPanelMgr.Instance.ShowDialog("BSChangePanel",true,0);
            return;
        }

        BSDataMgr.nOperateType = 3;
        MainPanelMgr.Instance.ShowPanel("BSMainPanel");
    }

    /// <summary>
    /// Returns true only when CardMgr has a card for EquipDataMgr's current id; the same lookup is
    /// made twice with that id.
    /// </summary>
    public static bool HasCurrentSelectCard()
    {
        int cardId = EquipDataMgr.Instance.CurCardItemID;
        BaseAttr mCardInfo = CardMgr.Instance.getCard(EquipDataMgr.Instance.CurCardItemID);
        if (mCardInfo == null)
        {
            return false;
        }

        BaseAttr cInfo = CardMgr.Instance.getCard(cardId);
        if (cInfo == null)
        {
            return false;
        }
        return true;
    }
}
