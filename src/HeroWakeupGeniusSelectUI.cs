/*
 * Lists the wakeup stones in the bag that fit one of a hero's talent slots and sends the chosen
 * stone to the server for that hero. InitData rebuilds the grid on each call. Slots below 3 list
 * every bag stone whose quality matches the slot, and any other slot lists only the card's own
 * awaken item, if the bag holds it. Each row is named after its item id, which OnItemClick parses
 * back. An empty grid shows a button that opens the mall and refreshes HeroWakeupUI when the mall
 * calls back.
 */
using UnityEngine;
using System.Collections.Generic;
using RENNOTIA;
using Configs;

public class HeroWakeupGeniusSelectUI : PanelBase {
    GameObject m_BigBG;
    GameObject m_SmallBG;
    UIGrid m_GridGenius;
    UIButton m_ButtonGoTo;
    PlayerAttr m_Attr;

    void Awake() {
        m_BigBG = FindComponentDeepSearch<UISprite>("大黑背景").gameObject;
        m_SmallBG = FindComponentDeepSearch<UISprite>("小黄背景").gameObject;
        m_GridGenius = FindComponentDeepSearch<UIGrid>("GridGenius");
        m_ButtonGoTo = FindComponentDeepSearch<UIButton>("ButtonGoTo");
    }

    public void InitData(PlayerAttr attr,int index) {
        m_Attr = attr;
        // Maps a slot index to the stone quality it accepts: slot 0 takes quality 3, slot 1
        // quality 4 and slot 2 quality 5.
        int[] range = new int[] { 3, 4, 5, 6 };
        // Old rows are cleared first so that a second call does not append to the previous list.
        m_GridGenius.DestroyAll();
        if (index < 3) {
            List<ItemDataInfo> list = BagMgr.Instance.GetItemListByType(ITEMTYPE.ITEMTYPE_WAKEUP_STONE);
            for (int i = 0; i < list.Count; ++i) {
                if (list[i].ItemConfig.itemQuality == range[index]) {
                    GameObject obj = NGUITools.AddChild(m_GridGenius.gameObject, (GameObject)CoreEntry.gResLoader.Load("UI/Prefabs/HeroWakeup/WakeupStoneItem"));
                    obj.name = list[i].ItemID.ToString();
                    UIEventListener.Get(obj).onClick = OnItemClick;
                    WakeupStoneItem item = obj.GetComponent<WakeupStoneItem>();
                    ItemCommonFunc.SetIconBySplitName(ref item.m_SpriteIcon, list[i].ItemConfig.itemIcon);
                    item.m_LabelName.text = ItemCommonFunc.GetItemColorString(list[i].ItemConfig.category, list[i].ItemConfig.itemQuality) + list[i].ItemConfig.itemName;
                    item.m_LabelDesc.text = "[B1CAFF]" + list[i].ItemConfig.description;
                    ItemCommonFunc.setQuartyByItemDesc(ref item.m_SpriteQuality, list[i].ItemConfig);
                    item.m_LabelNumber.text = "[B1CAFF]当前拥有" + BagMgr.Instance.GetItemCountByItemID(list[i].ItemID) + "个";
                }
            }
        } else {
            // For slots 3 and above the card's awakeItem is looked up directly, so at most one row
            // is added.
            int itemid = attr.CardRecord.awakeItem;
            ItemDataInfo info = BagMgr.Instance.GetItemByItemID(itemid);
            if (info != null) {
                GameObject obj = NGUITools.AddChild(m_GridGenius.gameObject, (GameObject)CoreEntry.gResLoader.Load("UI/Prefabs/HeroWakeup/WakeupStoneItem"));
                obj.name = itemid.ToString();
                UIEventListener.Get(obj).onClick = OnItemClick;
                WakeupStoneItem item = obj.GetComponent<WakeupStoneItem>();
                ItemCommonFunc.SetIconBySplitName(ref item.m_SpriteIcon, info.ItemConfig.itemIcon);
                item.m_LabelName.text = ItemCommonFunc.GetItemColorString(info.ItemConfig.category, info.ItemConfig.itemQuality) + info.ItemConfig.itemName;
                item.m_LabelDesc.text = "[B1CAFF]" + info.ItemConfig.description;
                ItemCommonFunc.setQuartyByItemDataInfo(ref item.m_SpriteQuality, info);
                item.m_LabelNumber.text = "[B1CAFF]当前拥有" + BagMgr.Instance.GetItemCountByItemID(info.ItemID) + "个";
            }
        }
        m_GridGenius.Reposition();
        // The go-to button appears only when no row was added, for example with an empty bag or no
        // stone of the matching quality.
        m_ButtonGoTo.gameObject.SetActive(m_GridGenius.transform.childCount == 0);
    }

    void Start() {
        UIEventListener.Get(m_BigBG).onClick = OnReturnClick;
        UIEventListener.Get(m_ButtonGoTo.gameObject).onClick = OnGoToClick;
    }

    void OnEnable() {
        StartTweenScaleShow(m_SmallBG, null);
    }

    void OnItemClick(GameObject obj) {
        int id = int.Parse(obj.name);
        // Sends operation code 1 with the stone id parsed from the row name, and the panel stays
        // open.
        NetLogicGame.Instance.sendHandleWakeupStone((byte)m_Attr.ServerID, (uint)id, 1);
    }

    void OnGoToClick(GameObject obj) {
        MainPanelMgr.Instance.HideDialog("HeroWakeupGeniusSelectUI", true);
        MainPanelMgr.Instance.ShowPanel("WakeupMall", true);
        WakeupMall mall = MainPanelMgr.Instance.GetPanel("WakeupMall") as WakeupMall;
        // The callback captures m_Attr at click time, so HeroWakeupUI is refreshed with the hero
        // this panel was opened for.
        mall.SetCallbackAction(() => {
            HeroWakeupUI ui = MainPanelMgr.Instance.GetPanel("HeroWakeupUI") as HeroWakeupUI;
            ui.InitData(m_Attr);
        });
    }

    void OnReturnClick(GameObject obj) {
        StartTweenScaleHide(m_SmallBG, OnHideFinish);
    }

    void OnHideFinish(GameObject obj) {
        MainPanelMgr.Instance.HideDialog("HeroWakeupGeniusSelectUI", true);
    }
}
