/*
 * Shows the VIP daily discount offers and handles buying them. VIPActivityPanel builds one
 * VIPActivityItem per VipDiscount record and marks a record bought when the stored daily mall info
 * has a purchase of that id today. Each item fills its reward slots, VIP state and buy button. On
 * click it checks VIP level and yuanbao before passing its id back to the panel. The panel sends
 * the buy request with mall type 1; the buy reply shows the received items and requests fresh mall
 * info, and that info reply rebuilds the list if the panel is shown.
 */
using UnityEngine;
using System.Collections;
using Configs;
using System.Collections.Generic;
using System;

/// <summary>
/// One offer row; InitData must run before any click, because it sets the id and the callback that
/// the buy handler relies on.
/// </summary>
public class VIPActivityItem : MonoBehaviour
{
    public Transform m_AchieveTag;
    public Transform m_UnAchieveTag;

    public UILabel m_LabelDesc;
    //奖品
    public UISprite[] m_ItemFrame;
    public UISprite[] m_ItemIcon;
    public UILabel[] m_ItemNum;

    //价格
    public UILabel m_PrePrice;
    public UILabel m_CurPrice;

    public UISprite m_BuyBtn;
    public UILabel m_BuyLabel;
    public Transform m_CanBuyTran;

    //vip需求
    public UILabel m_CurVIPProg;

    /// <summary>
    /// Id of the VipDiscount record this row shows; the click handler rereads the record by this id
    /// instead of keeping the record.
    /// </summary>
    public int m_VIPID;
    private Action<int> m_BuyCallback;

    public void InitData(VipDiscount data, Boolean bBuy, Action<int> buyCallback)
    {
        m_VIPID = data.id;

        m_PrePrice.text = data.DiscountFirst.ToString();
        m_CurPrice.text = data.DiscountLast.ToString();

        m_LabelDesc.text = data.vipLevel.ToString();

        // m_ItemFrame, m_ItemIcon and m_ItemNum are used in parallel, and data.itemid and
        // data.itemcnt are read with the same index, so all of them need at least as many entries
        // as there are frames.
        for (int i = 0; i < m_ItemFrame.Length; ++i)
        {
            // An item id of 0 marks an empty slot, which is hidden.
            if (data.itemid[i] == 0)
            {
                CommonTools.SetRenderActive(m_ItemFrame[i].transform, false);
            }
            else
            {
                ItemDesc descData = CsvLoader.GetRecordItemDesc(data.itemid[i]);

                m_ItemNum[i].text = data.itemcnt[i].ToString();
                // The item quality number serves as the frame's sprite name.
                m_ItemFrame[i].spriteName = descData.itemQuality.ToString();

                RENNOTIA.ItemCommonFunc.SetIconBySplitName(ref m_ItemIcon[i], descData.itemIcon);
                // The frame object is renamed to the item id so OnItemPress can read it back with
                // int.Parse(obj.name).
                m_ItemFrame[i].gameObject.name = data.itemid[i] + "";

                CommonTools.SetRenderActive(m_ItemFrame[i].transform, true);

                UIEventListener.Get(m_ItemFrame[i].gameObject).onPress = OnItemPress;
            }
        }

        // At the required level the progress label is hidden and the button shows either the
        // bought state or the buy group. Below it the progress reads current/required, e.g. VIP 3
        // against 5 shows "3/5", and the button stays clickable so a click can lead to recharge.
        if (RENNOTIA.MainRole.Instance.viplevel >= data.vipLevel)
        {
            CommonTools.SetRenderActive(m_CurVIPProg.transform, false);

            CommonTools.SetRenderActive(m_AchieveTag, true);
            CommonTools.SetRenderActive(m_UnAchieveTag, false);

            if (bBuy)
            {
                m_BuyBtn.color = Color.gray;
                m_BuyBtn.gameObject.GetComponent<BoxCollider>().enabled = false;
                CommonTools.SetRenderActive(m_BuyLabel.transform, true);
                m_BuyLabel.text = "已购买";
                CommonTools.SetRenderActive(m_CanBuyTran, false);
            }
            else
            {
                m_BuyBtn.color = Color.white;
                m_BuyBtn.gameObject.GetComponent<BoxCollider>().enabled = true;
                CommonTools.SetRenderActive(m_BuyLabel.transform, false);
                CommonTools.SetRenderActive(m_CanBuyTran, true);
            }
        }
        else
        {
            CommonTools.SetRenderActive(m_AchieveTag, false);
            CommonTools.SetRenderActive(m_UnAchieveTag, true);

            CommonTools.SetRenderActive(m_CurVIPProg.transform, true);
            m_CurVIPProg.text = string.Format("{0}/{1}", RENNOTIA.MainRole.Instance.viplevel, data.vipLevel);

            m_BuyBtn.color = Color.white;
            m_BuyBtn.gameObject.GetComponent<BoxCollider>().enabled = true;
            CommonTools.SetRenderActive(m_BuyLabel.transform, false);
        }

        // Handlers are assigned, not added, so calling InitData again on a reused row replaces
        // them rather than stacking them.
        UIEventListener.Get(m_BuyBtn.gameObject).onClick = OnClickBuyBtn;
        m_BuyCallback = buyCallback;
    }

    void OnItemPress(GameObject obj, bool state)
    {
        // Pressing down opens the shared ItemTips dialog at the frame's world position for the
        // item id stored in its name; releasing hides it.
        if (state)
        {
            ItemTips tips = (ItemTips)MainPanelMgr.Instance.ShowDialog("ItemTips", true, 0);

            Vector3 pos;
            pos.x = obj.transform.position.x;
            pos.y = obj.transform.position.y;
            pos.z = obj.transform.position.z;

            tips.SetDetail(pos, int.Parse(obj.name));
        }
        else
        {
            MainPanelMgr.Instance.HideDialog("ItemTips", true);
        }
    }

    // 购买
    void OnClickBuyBtn(GameObject obj)
    {
        // Without a callback the click does nothing. The checks run in order: a VIP level below
        // the requirement leads to recharge, then too little yuanbao opens the pre-recharge
        // dialog; only after both pass is the spend logged and the callback invoked.
        if (m_BuyCallback != null)
        {
            VipDiscount data = CsvLoader.GetRecordVipDiscount(m_VIPID);

            if (RENNOTIA.MainRole.Instance.viplevel < data.vipLevel)
            {
                TipsBuyMgr.Inistance.goChongzhi();
                return;
            }
            if (RENNOTIA.MainRole.Instance.yuanbao < data.DiscountLast)
            {
                TipsBuyMgr.Inistance.preGoChongzhiDialog();
                return;
            }

            // The logged balance is the amount expected after the purchase, before any server
            // reply: 500 yuanbao buying at 120 logs 380.
            DataAnalyser.instance.Coin_Use("VIP每日折扣购买", RENNOTIA.DataEvent.DE_YUANBAO, data.DiscountLast, RENNOTIA.MainRole.Instance.yuanbao - data.DiscountLast);
            m_BuyCallback(m_VIPID);
        }
    }
}

/// <summary>
/// Panel holding the daily rows; mall type 1 is used for both its buy requests and its info
/// requests.
/// </summary>
public class VIPActivityPanel : BaseActivitySinglePanel
{
    public UILabel m_ActivityRoleLabel;
    public UILabel m_VIPLevelLabel;
    public GameObject m_ParentRoot;
    public UIGrid m_grid;

    void OnEnable()
    {
        RENNOTIA.CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_VIPMALL_INFO, OnRequestVIPInfo);
        RENNOTIA.CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_VIPMALL_BUYRESULT, OnRequestVIPActivityResult);
    }

    void OnDisable()
    {
        RENNOTIA.CoreEntry.gEventMgr.RemoveListener(RENNOTIA.GameEvent.GE_MSG_VIPMALL_INFO, OnRequestVIPInfo);
        RENNOTIA.CoreEntry.gEventMgr.RemoveListener(RENNOTIA.GameEvent.GE_MSG_VIPMALL_BUYRESULT, OnRequestVIPActivityResult);
    }

    public override void Show()
    {
        base.Show();
        StartCoroutine(ShowInfo());
    }

    public override void Hide()
    {
        base.Hide();
        CleanUpActiveItem();
    }

    IEnumerator ShowInfo()
    {
        // Clearing first keeps repeated rebuilds, such as the one after each info reply, from
        // leaving older rows behind.
        CleanUpActiveItem();

        RENNOTIA.CoreEntry.gEventMgr.TriggerEvent(RENNOTIA.GameEvent.GE_MSG_REFSH_OPERATIONAL_HINTSPRITE, null);
        m_VIPLevelLabel.text = string.Format("VIP{0}", RENNOTIA.MainRole.Instance.viplevel);

        CsvTable weekTbl = CsvMgr.Instance.loadFile("VipDiscount");
        GameObject itemObj = RENNOTIA.CoreEntry.gResLoader.Load("UI/Prefabs/OperationalActivityPanel/VIPDayItem") as GameObject;
        // Records are looked up by id from 1 to Count. A missing id is skipped but still leaves
        // its cell empty, because the position uses i; with cellHeight 100 the row for id 1 sits
        // at y = -100.
        for (int i = 1; i <= weekTbl.Count; ++i)
        {
            VipDiscount data = CsvLoader.GetRecordVipDiscount(i);
            if (data == null)
            {
                continue;
            }

            GameObject obj = GetItemObj(m_ParentRoot, itemObj);
            obj.transform.localPosition = new Vector3(0, -m_grid.cellHeight * i, 0);
            VIPActivityItem script = obj.GetComponent<VIPActivityItem>();

            Boolean bBuy = false;

            // bBuy becomes true when any stored entry has the same id and at least one purchase
            // today.
            if (OperationalActivityMgr.Instance.m_VipDayMallInfo != null &&
                OperationalActivityMgr.Instance.m_VipDayMallInfo.items.Count > 0)
            {
                for (int j = 0; j < OperationalActivityMgr.Instance.m_VipDayMallInfo.items.Count; ++j)
                {
                    if (data.id == OperationalActivityMgr.Instance.m_VipDayMallInfo.items[j].mid &&
                        OperationalActivityMgr.Instance.m_VipDayMallInfo.items[j].buytimestoday > 0)
                    {
                        bBuy = true;
                        break;
                    }
                }
            }

            script.InitData(data, bBuy, OnClickBuyBtn);
            // One row is built per frame.
            yield return null;
        }
    }

    public void OnRequestVIPInfo(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter parameter)
    {
        // Info replies also reach this panel while it is hidden; it rebuilds only when shown.
        if (IsShow)
        {
            StartCoroutine(ShowInfo());
        }
    }

    public void OnRequestVIPActivityResult(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter parameter)
    {
        // Fired before any check, so it ends the connecting state started by OnClickBuyBtn even
        // when the result is rejected or the panel is hidden.
        RENNOTIA.CoreEntry.gEventMgr.TriggerEvent(RENNOTIA.GameEvent.GE_UI_PANEL_CONNECT_SUCCESS, null);
        RENNOTIA.MsgData_sSendWeekDayItem data = parameter.msgParameter as RENNOTIA.MsgData_sSendWeekDayItem;

        // A result of 1 or a hidden panel ends here, with no items shown and no info refresh.
        if (data.result == 1 || !IsShow)
        {
            return;
        }

        List<RENNOTIA.MsgData_sAwardItem> items = new List<RENNOTIA.MsgData_sAwardItem>();
        for (int i = 0; i < data.count; ++i)
        {
            // Entries with id 0 are skipped; id 2 is logged as a yuanbao gain and id 1 as a gold
            // gain.
            if (data.items[i].mid == 0)
            {
                continue;
            }
            RENNOTIA.MsgData_sAwardItem item = new RENNOTIA.MsgData_sAwardItem();
            item.itemid = data.items[i].mid;
            item.itemcnt = data.items[i].count;
            items.Add(item);

            if (item.itemid == 2)
            {
                DataAnalyser.instance.Coin_Get("VIP每日折扣", RENNOTIA.DataEvent.DE_YUANBAO, item.itemcnt, 0, RENNOTIA.MainRole.Instance.yuanbao);
            }
            else if (item.itemid == 1)
            {
                DataAnalyser.instance.Coin_Get("VIP每日折扣", RENNOTIA.DataEvent.DE_GOLD, item.itemcnt, 0, RENNOTIA.MainRole.Instance.money);
            }
        }
        RENNOTIA.GetItemTips.SetTipsItem(items);
        RENNOTIA.CoreEntry.gAudioMgr.PlayUISound(100061);
        // Refreshing the daily mall info updates the bought states through OnRequestVIPInfo.
        RENNOTIA.NetLogicGame.Instance.sendReqVIPMallInfo(1);
    }

    void OnClickBuyBtn(int id)
    {
        RENNOTIA.CoreEntry.gEventMgr.TriggerEvent(RENNOTIA.GameEvent.GE_UI_PANEL_CONNECT_START, null);
        RENNOTIA.NetLogicGame.Instance.sendReqVIPMallBuyItem(1, id, 1);
    }

    public void OnClickVIPBtn()
    {
        TipsBuyMgr.Inistance.goVipPanel();
    }
}
