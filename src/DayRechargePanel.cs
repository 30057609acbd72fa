/*
 * Shows the single recharge list, with one pooled DayRechargeItem row for each config entry of the
 * current activity, giving its description, rewards and claim state. ShowInfo is a coroutine that
 * first returns all rows to the pool, then builds one row per frame; Show, the info event and a
 * claim result start it. A row's claim button sends that row's level to the server. The prize
 * reply requests fresh info, shows the received items, logs currency gains and redraws. Listeners
 * are added in OnEnable and removed in OnDisable, which also returns rows to the pool.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using RENNOTIA;

/// <summary>
/// 单笔充值
/// </summary>
public class DayRechargePanel : BaseActivitySinglePanel {
    public UIScrollView m_ScrollView;
    public UIGrid m_GridAward;
    public UILabel mLabelBuy;
    public UIButton mButtonBuy;
    public UILabel mLabelDesc;
    /// <summary>
    /// Awake stores the scroll view's local position and its panel's clip offset, found under the
    /// child "ScrollViewSignIn7".
    /// </summary>
    public Vector3 scrollPos;
    public Vector2 clipoffset;

    /// <summary>
    /// GetSurplusTime shows this text above the remaining time.
    /// </summary>
    public string strDesc = "活动规则：单笔储值指定元宝即可领取奖励。";
    void Awake()
    {
        m_ScrollView = this.transform.FindChild("ScrollViewSignIn7").GetComponent<UIScrollView>();
        scrollPos = m_ScrollView.transform.localPosition;
        UIPanel tempPanel = m_ScrollView.GetComponent<UIPanel>();
        clipoffset = tempPanel.clipOffset;
    }
    void Start()
    {
    }
    void OnEnable()
    {
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_SINGLE_RECHARGE_INFO, OnSingleRechargeInfo);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_SINGLE_RECHARGE_PRIZE, OnSingleRechargeResult);
    }
    void OnDisable()
    {
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_SINGLE_RECHARGE_INFO, OnSingleRechargeInfo);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_SINGLE_RECHARGE_PRIZE, OnSingleRechargeResult);
        // Rows are hidden and queued for reuse.
        CleanUpActiveItem();
    }

    public IEnumerator ShowInfo()
    {
        CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_REFSH_OPERATIONAL_HINTSPRITE, null);
        // Rows from an earlier run return to the pool first, so reused rows come back in queue
        // order.
        CleanUpActiveItem();
        MsgData_sSingleRechargeCfg m_SingleRechargeCfg = OperationalActivityMgr.Instance.m_SingleRechargeCfg;
        if (m_SingleRechargeCfg == null)
        {
            yield break;
        }
        if(m_SingleRechargeCfg.pointset == null)
        {
            yield break;
        }
        GameObject itemPrefab = CoreEntry.gResLoader.Load("UI/Prefabs/OperationalActivityPanel/DayRechargeItem", typeof(GameObject), 0, string.Empty)as GameObject;
        // Activates the loaded prefab itself, so rows created from it start active.
        itemPrefab.SetActive(true);
        int acitiveid = OperationalActivityMgr.Instance.GetSingleRechargeActivityId();


        // Counts only the rows shown, so positions stay contiguous when entries of other
        // activities are skipped; the third kept row sits at -2 * cellHeight.
        int tempIndex = 0;
        for (int i = 0; i < m_SingleRechargeCfg.pointset.Count; i++)
        {
            MsgData_stSingleRechargeCfg tempRecord = m_SingleRechargeCfg.pointset[i];
            if (tempRecord == null)
                continue;
            if(tempRecord.activityid != acitiveid)
            {
                continue;
            }
            GameObject obj = GetItemObj(m_GridAward.gameObject,itemPrefab);

            obj.transform.localPosition = new Vector3(0, -m_GridAward.cellHeight* tempIndex++);
            DayRechargeItem script = obj.GetComponent<DayRechargeItem>();
            script.mCallClick = CallClick;
            script.level = (int)tempRecord.index;
            // A reused row still holds the award icons from its last use, and DestroyAll clears
            // them before AddItem runs.
            script.m_AwardGrid.DestroyAll();
            script.m_LabelDay.text = string.Empty;

            string desc = OperationalActivityMgr.Instance.GetOperationDescStr(11, (int)tempRecord.type);
            // With two parts, startyuanbao goes between them. With three, startyuanbao and
            // endyuanbao fill the two gaps, so "A#B#C" with 100 and 500 gives "A100B500C". Any
            // other count leaves the label empty.
            string[] descArry = desc.Split(new char[] { '#' });
            if (descArry != null)
            {
                if (descArry.Length == 2)
                {
                    script.m_LabelDay.text = string.Format("{0}{1}{2}", descArry[0], tempRecord.startyuanbao, descArry[1]);
                }
                else if (descArry.Length == 3)
                {
                    script.m_LabelDay.text = string.Format("{0}{1}{2}{3}{4}", descArry[0], tempRecord.startyuanbao, descArry[1], tempRecord.endyuanbao, descArry[2]);
                }
            }

            for (int j = 0, count = tempRecord.awarditem.Count; j < count; j++)
            {
                // Entries with item id 0 are skipped.
                if (tempRecord.awarditem[j].itemid != 0)
                    script.AddItem(tempRecord.awarditem[j].itemid, tempRecord.awarditem[j].itemcnt);
            }

            // Both manager lookups take a 0-based slot, one less than the config index.
            bool bflag = OperationalActivityMgr.Instance.SingleRechargeGetFlag((int)tempRecord.index - 1, (int)tempRecord.type);
            bool barward = OperationalActivityMgr.Instance.SingleRechargeGetAward((int)tempRecord.index - 1, (int)tempRecord.type);

            script.m_NoFinish.SetActive(false);
            // The claim button shows only when the tier is reached and not yet claimed; the
            // claimed marker follows the award flag alone.
            script.m_ButtonTake.gameObject.SetActive(bflag && !barward);
            script.m_GetAward.SetActive(barward);
            // Yields after each row, so one row is built per frame.
            yield return null;
        }
    }

    public void reposition()
    {
        mUIScrollView.ResetPosition();
    }

    public void CallClick(int level)
    {
        // The level is cast to byte, so only values 0 to 255 pass unchanged.
        NetLogicGame.Instance.sendGetSingleRechargePrize((byte)level);
    }

    void MoveRelative() {
	}

    public void OnSingleRechargeInfo(GameEvent ge, EventParameter paramter)
    {
        // Redraws only while the panel is shown.
        if (IsShow)
            StartCoroutine(ShowInfo());
    }
    public void RefshInfo()
    {
        StartCoroutine(ShowInfo());
    }
    public void OnSingleRechargeResult(GameEvent ge, EventParameter paramter)
    {
        if (paramter == null)
            return;
        if (paramter.msgParameter == null)
            return;
        // The info request is sent before the result is checked, so fresh data is asked for even
        // after a failed claim or while the panel is hidden.
        NetLogicGame.Instance.sendSingleRechargeInfo();//刷新
        MsgData_sRetSingleRechargePrize result = paramter.msgParameter as MsgData_sRetSingleRechargePrize;
        // On result 1, or while hidden, no tips are shown and nothing redraws here.
        if (result.result == 1 || !IsShow)
            return;

        MsgData_sUseItemResult itemResult = new MsgData_sUseItemResult();
        itemResult.items = new List<MsgData_sAwardItem>();

        for (int i = 0; i < result.items.Count; i++)
		{
            // Only items with a nonzero id are copied and shown.
            if(result.items[i].itemid != 0)
            {
                MsgData_sAwardItem itemTmp = new MsgData_sAwardItem();
                itemTmp.itemid = result.items[i].itemid;
                itemTmp.itemcnt = result.items[i].itemcnt;
                itemResult.items.Add(itemTmp);
                //实时更新
                if (itemTmp.itemid == 2)
                {
                    // 添加钻石变化日志
                    DataAnalyser.instance.Coin_Get("单笔充值奖励", DataEvent.DE_YUANBAO, itemTmp.itemcnt, 0, MainRole.Instance.yuanbao);
                }
                else if (itemTmp.itemid == 1)
                {

                    // 添加金币变化日志
                    DataAnalyser.instance.Coin_Get("单笔充值奖励", DataEvent.DE_GOLD, itemTmp.itemcnt, 0, MainRole.Instance.money);
                }
            }

		}

        GetItemTips.SetTipsItem(itemResult.items, "获得物品");
        // Redraws at once from cached data; the server's info reply later redraws again if the
        // panel is shown.
        RefshInfo();//刷新界面
	}



    public void OnMainRoleProperty(GameEvent ge, EventParameter paramter)
    {
    }

	public void OnGotoBtn(GameObject obj) {
		TipsBuyMgr.Inistance.goChongzhi();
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
            return;
        // Scheduled before the label is written, so the text refreshes every 30 seconds until Hide
        // cancels it.
        Invoke("GetSurplusTime", 30);
        string text = strDesc + "\n";

        text += OperationalActivityMgr.Instance.GetSurplusTimes(m_curToggle.m_cfg);

        mLabelDesc.text = text;
    }
}
