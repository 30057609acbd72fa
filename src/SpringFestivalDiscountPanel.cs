/*
 * Lists the discount offers of the current festival activity and handles buying them. Show starts
 * a 30-second refresh of the remaining-time label and the ShowInfo coroutine. ShowInfo builds one
 * LimitTimeDiscountItem per "jierizhekou" row whose activity id matches the active one, one row
 * per frame. A buy click sends a request; the buy reply shows the received items, logs currency
 * gains and asks the server for fresh item state, and that reply runs ShowInfo again. The two
 * listeners exist only while the component is enabled, and rows are cleared on disable, on hide
 * and at the start of each rebuild.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Configs;
using UnityEngine;

public class SpringFestivalDiscountPanel : BaseActivitySinglePanel
{
    public UIGrid m_GridAward;
    public Vector3 scrollPos;
    public Vector2 clipoffset;

    public UILabel mDescription;
    public UILabel mSurplusTime;

    // 设置默认值
    void Awake()
    {
        // Records the scroll view's starting local position and its panel's clip offset as soon as
        // the component awakes, before any rows are built.
        scrollPos = mUIScrollView.transform.localPosition;
        UIPanel mPanel = mUIScrollView.GetComponent<UIPanel>();
        clipoffset = mPanel.clipOffset;
    }

    void OnEnable()
    {
        RENNOTIA.CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_RETJIERIITEM, OnRetJieRiItem);
        RENNOTIA.CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_RETBUYJIERIITEM, OnRetBuyJieRiItem);
    }

    void OnDisable()
    {
        RENNOTIA.CoreEntry.gEventMgr.RemoveListener(RENNOTIA.GameEvent.GE_MSG_RETJIERIITEM, OnRetJieRiItem);
        RENNOTIA.CoreEntry.gEventMgr.RemoveListener(RENNOTIA.GameEvent.GE_MSG_RETBUYJIERIITEM, OnRetBuyJieRiItem);
        CleanUpActiveItem();
    }

    public void OnRetJieRiItem(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter parameter)
    {
        // Any item-info reply restarts the full rebuild, including the reply requested after a
        // purchase.
        StartCoroutine(ShowInfo());
    }

    public void OnRetBuyJieRiItem(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter parameter)
    {
        RENNOTIA.MsgData_sBuyJieRiItemRet data = parameter.msgParameter as RENNOTIA.MsgData_sBuyJieRiItemRet;
        List<RENNOTIA.MsgData_sAwardItem> items = new List<RENNOTIA.MsgData_sAwardItem>();

        // Each purchased entry becomes an award item; item id 2 is logged as a yuanbao gain and id
        // 1 as a gold gain, both against the role's current balance, and other ids are only shown.
        for (int i = 0; i < data.info.Count; ++i)
        {
            RENNOTIA.MsgData_sAwardItem item = new RENNOTIA.MsgData_sAwardItem();
            item.itemid = (int)data.info[i].itemid;
            item.itemcnt = (int)data.info[i].num;
            items.Add(item);

            if (item.itemid == 2)
            {
                DataAnalyser.instance.Coin_Get("购买节日折扣", RENNOTIA.DataEvent.DE_YUANBAO, item.itemcnt, 0, RENNOTIA.MainRole.Instance.yuanbao);
            }
            else if (item.itemid == 1)
            {
                DataAnalyser.instance.Coin_Get("购买节日折扣", RENNOTIA.DataEvent.DE_GOLD, item.itemcnt, 0, RENNOTIA.MainRole.Instance.money);
            }
        }

        RENNOTIA.GetItemTips.SetTipsItem(items);
        // Asks for the item state again so that the counts and award flags on the rows match the
        // server after buying.
        RENNOTIA.NetLogicGame.Instance.SendReqJieRiItem();
    }

    public IEnumerator ShowInfo()
    {
        RENNOTIA.CoreEntry.gEventMgr.TriggerEvent(RENNOTIA.GameEvent.GE_MSG_REFSH_OPERATIONAL_HINTSPRITE, null);
        // Old rows are cleared first, so a repeated call, for example after a purchase, never
        // stacks new rows over the previous ones.
        CleanUpActiveItem();
        int acitiveId = OperationalActivityMgr.Instance.GetBuyJieRiAcitiveId();

        CsvTable jierizhekouTable = CsvMgr.Instance.getTable("jierizhekou");
        GameObject itemPrefab = RENNOTIA.CoreEntry.gResLoader.Load("UI/Prefabs/OperationalActivityPanel/LimitTimeDiscountItem") as GameObject;

        if (itemPrefab == null)
        {
            yield break;
        }

        itemPrefab.SetActive(true);

        int tempIndex = 0;

        for (int i = 0; i < jierizhekouTable.Count; ++i)
        {
            jierizhekou tempRecord = (jierizhekou)jierizhekouTable.mList[i];

            // Rows of other activities are skipped, and tempIndex advances only for kept rows, so
            // kept rows sit in consecutive grid cells.
            if (tempRecord.activityid != acitiveId)
            {
                continue;
            }

            GameObject obj = GetItemObj(m_GridAward.gameObject, itemPrefab);
            LimitTimeDiscountItem script = obj.GetComponent<LimitTimeDiscountItem>();
            // Rows stack downward from the grid origin: with cellHeight 100 the third kept row
            // lands at y = -200.
            script.transform.localPosition = new Vector3(0, -m_GridAward.cellHeight * tempIndex++, 0);
            script.m_AwardGrid.DestroyAll();
            script.mRechargeClick = RechargeClick;
            script.mBuyClick = BuyClick;
            script.m_LabelDay.text = string.Empty;
            script.level = tempRecord.id;
            // The discount is in tenths of the full price: cost_price 99 with discount 7 gives
            // FloorToInt(99 * 0.7) = 69, shown beside the old price 99 and the label "7折". The
            // same floored value is passed to GetJieRiItemFlag below.
            int discount = Mathf.FloorToInt(tempRecord.cost_price * ((float)tempRecord.discount / 10));
            script.m_CurrPrice.text = discount.ToString();
            script.m_OldPrice.text = tempRecord.cost_price.ToString();
            script.m_currDiscount.text = tempRecord.discount.ToString() + "折";

            // iteminfo holds reward pairs written as "id;count" and joined by '|', so
            // "101;2|205;1" adds two items; a piece that does not split into exactly two parts is
            // skipped.
            string[] ItemStrs = tempRecord.iteminfo.Split('|');

            foreach (var itemstr in ItemStrs)
            {
                string[] rewardItems = itemstr.Split(';');

                if (rewardItems != null && rewardItems.Length == 2)
                {
                    script.AddItem(int.Parse(rewardItems[0]), int.Parse(rewardItems[1]));
                }
            }

            // All three state markers are hidden first so that at most one ends up visible: the
            // received marker, the unfinished marker or the take button.
            script.m_NoFinish.SetActive(false);
            script.m_GetAward.SetActive(false);
            script.m_ButtonTake.gameObject.SetActive(false);

            script.m_leftTime.text = OperationalActivityMgr.Instance.GetJieRiItemLeftTime(tempRecord.id, tempRecord.times).ToString();

            if (OperationalActivityMgr.Instance.GetJieRiItemGetAward(tempRecord.id, tempRecord.times))
            {
                script.m_GetAward.SetActive(true);
            }
            else
            {
                // 未完成
                if (!OperationalActivityMgr.Instance.GetJieRiItemFlag(tempRecord.id, tempRecord.times, discount))
                {
                    script.m_NoFinish.SetActive(true);
                    script.m_GetAward.SetActive(false);
                    script.m_ButtonTake.gameObject.SetActive(false);
                }
                else
                {
                    script.m_ButtonTake.gameObject.SetActive(true);
                }
            }
            
            // Waiting one frame after each row spreads the building over several frames.
            yield return null;
        }
    }

    public void RechargeClick(int id)
    {
        TipsBuyMgr.Inistance.goChongzhi();
    }

    public void BuyClick(int id)
    {
        RENNOTIA.NetLogicGame.Instance.SendReqBuyJieRiItem(id);
    }

    public override void Show()
    {
        base.Show();
        GetSurplusTime();
        StartCoroutine(ShowInfo());
    }

    public override void Hide()
    {
        base.Hide();
        CancelInvoke("GetSurplusTime");
        CleanUpActiveItem();
    }

    public void GetSurplusTime()
    {
        if (m_curToggle == null)
        {
            return;
        }

        // Re-arms itself every 30 seconds only while a toggle is selected; Hide cancels it by the
        // same method name, so a rename must change both strings.
        Invoke("GetSurplusTime", 30);
        string timestr = string.Empty;
        timestr = OperationalActivityMgr.Instance.GetSurplusTimes(m_curToggle.m_cfg);
        mSurplusTime.text = timestr;
    }
}
