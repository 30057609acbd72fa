/*
 * Shows the materials needed to raise a hero's wakeup level by one and sends the upgrade request.
 * Awake caches the widgets and three need-item slots, and Start wires the close and upgrade
 * clicks. InitData must be called with the hero before the upgrade button is used; it fills the
 * slots from the next level's Awakenlevel record and the bag counts. OnUpgradeClick repeats the
 * same count checks before contacting the server, and closing plays a scale tween whose end hides
 * the dialog by name.
 */
using UnityEngine;
using RENNOTIA;
using Configs;

public class HeroUpgradeWakeupUI : PanelBase {
    GameObject m_BigBG;
    GameObject m_SmallBG;
    UIButton m_ButtonUpgrade;
    PlayerAttr m_Attr;
    /// <summary>
    /// Slots 0 and 1 show the record's two optional items, and slot 2 shows the hero card's
    /// fragment.
    /// </summary>
    HeroWakeupNeedItem[] m_NeedItems = new HeroWakeupNeedItem[3];

    void Awake() {
        m_BigBG = FindComponentDeepSearch<UISprite>("大黑背景").gameObject;
        m_SmallBG = FindComponentDeepSearch<UISprite>("小黄背景").gameObject;
        m_ButtonUpgrade = FindComponentDeepSearch<UIButton>("ButtonUpgrade");
        for (int i = 0; i < 3; ++i) {
            m_NeedItems[i] = FindComponentDeepSearch<HeroWakeupNeedItem>("Item" + i);
        }
    }

    void Start() {
        UIEventListener.Get(m_BigBG).onClick = OnReturnClick;
        UIEventListener.Get(m_ButtonUpgrade.gameObject).onClick = OnUpgradeClick;
    }

    void OnEnable() {
        StartTweenScaleShow(m_SmallBG, null);
    }

    void OnReturnClick(GameObject obj) {
        StartTweenScaleHide(m_SmallBG, OnHideFinish);
    }

    void OnHideFinish(GameObject obj) {
        MainPanelMgr.Instance.HideDialog("HeroUpgradeWakeupUI", true);
    }

    void OnUpgradeClick(GameObject obj) {
        // These checks mirror what InitData displays. An item id of 0 or less skips that material,
        // but the fragment is always checked. Any shortfall shows a tip and returns without a
        // request; for example, count1 = 5 with 3 in the bag stops at the first check.
        Awakenlevel record = CsvLoader.GetRecordAwakenlevel(m_Attr.WakeupLevel + 1);
        if (record.itemid1 > 0 && BagMgr.Instance.GetItemCountByItemID(record.itemid1) < record.count1) {
            Tips.SetTipsText("材料不足", "OnUpgradeClick");
            return;
        }
        if (record.itemid2 > 0 && BagMgr.Instance.GetItemCountByItemID(record.itemid2) < record.count2) {
            Tips.SetTipsText("材料不足", "OnUpgradeClick");
            return;
        }
        if (BagMgr.Instance.GetItemCountByItemID(m_Attr.CardRecord.fragmentId) < record.chipcount) {
            Tips.SetTipsText("材料不足", "OnUpgradeClick");
            return;
        }
        NetLogicGame.Instance.sendUpgradeWakeupLevel((byte)m_Attr.ServerID);
    }

    void OnItemClick(GameObject obj) {
        ItemDetailDynamicTips tips = (ItemDetailDynamicTips)MainPanelMgr.Instance.ShowDialog("ItemDetailDynamicTips", true);
        // InitData sets the slot names to item ids, so the parsed name is the id whose details are
        // shown.
        tips.SetDetail(int.Parse(obj.name));
    }

    public void InitData(RENNOTIA.PlayerAttr attr) {
        m_Attr = attr;
        // At wakeup level 20 or above nothing is refreshed, and the slots keep whatever they last
        // showed.
        if (m_Attr.WakeupLevel < 20) {
            Awakenlevel record = CsvLoader.GetRecordAwakenlevel(m_Attr.WakeupLevel + 1);
            string color = "[0AF52D]";
            ItemDesc desc = CsvLoader.GetRecordItemDesc(record.itemid1);
            if (desc != null) {
                m_NeedItems[0].name = record.itemid1.ToString();
                m_NeedItems[0].gameObject.SetActive(true);
                ItemCommonFunc.setQuartyByItemDesc(ref m_NeedItems[0].m_SpriteQuality, desc);
                ItemCommonFunc.SetIconBySplitName(ref m_NeedItems[0].m_SpriteIcon, desc.itemIcon);
                // The count label starts with an NGUI color tag chosen by whether the bag holds
                // enough, followed by "have/need". With 3 owned and 5 needed it reads the
                // shortfall tag followed by 3/5.
                color = BagMgr.Instance.GetItemCountByItemID(record.itemid1) < record.count1 ? "[CC2424]" : "[0AF52D]";
                m_NeedItems[0].m_LabelNumber.text = color + BagMgr.Instance.GetItemCountByItemID(record.itemid1) + "/" + record.count1;
            } else {
                m_NeedItems[0].gameObject.SetActive(false);
            }
            desc = CsvLoader.GetRecordItemDesc(record.itemid2);
            if (desc != null) {
                m_NeedItems[1].name = record.itemid2.ToString();
                m_NeedItems[1].gameObject.SetActive(true);
                ItemCommonFunc.setQuartyByItemDesc(ref m_NeedItems[1].m_SpriteQuality, desc);
                ItemCommonFunc.SetIconBySplitName(ref m_NeedItems[1].m_SpriteIcon, desc.itemIcon);
                color = BagMgr.Instance.GetItemCountByItemID(record.itemid2) < record.count2 ? "[CC2424]" : "[0AF52D]";
                m_NeedItems[1].m_LabelNumber.text = color + BagMgr.Instance.GetItemCountByItemID(record.itemid2) + "/" + record.count2;
            } else {
                m_NeedItems[1].gameObject.SetActive(false);
            }
            // Only the two optional slots get click handlers, so the fragment slot opens no item
            // details.
            UIEventListener.Get(m_NeedItems[0].gameObject).onClick = OnItemClick;
            UIEventListener.Get(m_NeedItems[1].gameObject).onClick = OnItemClick;
            desc = CsvLoader.GetRecordItemDesc(m_Attr.CardRecord.fragmentId);
            m_NeedItems[2].m_SpriteQuality.spriteName = desc.itemQuality.ToString();
            ItemCommonFunc.SetIconBySplitName(ref m_NeedItems[2].m_SpriteIcon, desc.itemIcon);
            color = BagMgr.Instance.GetItemCountByItemID(m_Attr.CardRecord.fragmentId) < record.chipcount ? "[CC2424]" : "[0AF52D]";
            m_NeedItems[2].m_LabelNumber.text = color + BagMgr.Instance.GetItemCountByItemID(m_Attr.CardRecord.fragmentId) + "/" + record.chipcount;
        }
    }

    void OnDisable() {

    }
}
