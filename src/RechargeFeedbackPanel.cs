/*
 * Shows the holiday recharge rewards for the current activity. ShowInfo lists one row per
 * jierichongzhi record of that activity, and each row is in one of three states: taken, not yet
 * reached, or claimable. A row's button sends a reward request with the record id. The reward
 * reply shows the won items and asks the server for recharge status again, and the status reply
 * rebuilds the list. A remaining-time label is refreshed by a self-rescheduling invoke begun in
 * Show and cancelled in Hide.
 */
using RENNOTIA;
using Configs;
using System.Collections.Generic;
using UnityEngine;

public class RechargeFeedbackPanel : BaseActivitySinglePanel
{
    public UIGrid m_GridAward;
    public Vector3 scrollPos;
    public Vector2 clipoffset;
    public UILabel mDescription;
    public UILabel mSurplusTime;

    void Awake()
    {
        scrollPos = mUIScrollView.transform.localPosition;
        UIPanel panel = mUIScrollView.GetComponent<UIPanel>();
        clipoffset = panel.clipOffset;
    }
    
    void OnEnable()
    {
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_RETJIERIRECHARGE,OnRetJieRiRecharge);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_RETGETJIERIRECHARGEREWARD, OnRetGetJieRiRechargeReward);
    }

    void OnDisable()
    {
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_RETJIERIRECHARGE, OnRetJieRiRecharge);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_RETGETJIERIRECHARGEREWARD, OnRetGetJieRiRechargeReward);
        CleanUpActiveItem();
    }

    public void GetSurplusTime()
    {
        if (m_curToggle == null)
        {
            return;
        }
        // Reschedules itself every 30 seconds; the chain ends when Hide cancels it or when a call
        // finds no current toggle.
        this.Invoke("GetSurplusTime", 30f);
        string str = string.Empty;
        str = OperationalActivityMgr.Instance.GetSurplusTimes(m_curToggle.m_cfg);
        mSurplusTime.text = str;
    }

    public void OnRetJieRiRecharge(GameEvent ge, EventParameter parameter)
    {
        // Any recharge status reply rebuilds the whole list.
        ShowInfo();
    }

    public void OnRetGetJieRiRechargeReward(GameEvent ge, EventParameter parameter)
    {
        MsgData_sGetJieRiRechargeRewardRet retdata = parameter.msgParameter as MsgData_sGetJieRiRechargeRewardRet;
        List<MsgData_sAwardItem> items = new List<MsgData_sAwardItem>();

        Configs.jierichongzhi jrConfig = Configs.CsvLoader.GetRecordjierichongzhi((int)retdata.id);
        if (jrConfig == null)
        {
            return;
        }

        int itemId = jrConfig.libaoitem;
        Configs.Libao lbConfig = Configs.CsvLoader.GetRecordLibao(itemId);
        // If the gift config is missing, the tips still show with an empty list and fresh status
        // is still requested.
        if (lbConfig != null)
        {
            for (int i = 0; i < lbConfig.itemid.Length; i++)
            {
                if (lbConfig.itemid[i] == 0)
                    continue;
                MsgData_sAwardItem itemS = new MsgData_sAwardItem();
                itemS.itemid = lbConfig.itemid[i];
                itemS.itemcnt = lbConfig.itemcnt[i];
                items.Add(itemS);
                if (itemS.itemid == 2)                //元宝
                {
                    DataAnalyser.instance.Coin_Get("节日充值", DataEvent.DE_YUANBAO, itemS.itemcnt, 0, MainRole.Instance.yuanbao);
                }
                else if (itemS.itemid == 1)               //铜币
                {
                    DataAnalyser.instance.Coin_Get("节日充值", DataEvent.DE_GOLD, itemS.itemcnt, 0, MainRole.Instance.money);
                }
            }
        }
        GetItemTips.SetTipsItem(items,"获得物品");
        // Requests recharge status again, so the list can be rebuilt from the reply.
        NetLogicGame.Instance.SendReqJieRiRecharge();
    }

    public void ShowInfo()
    {
        CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_REFSH_OPERATIONAL_HINTSPRITE, null);
        CleanUpActiveItem();
        int id = OperationalActivityMgr.Instance.GetJieRiRechargeAcitiveId();
        CsvTable dayTable = CsvMgr.Instance.getTable("jierichongzhi");
        jierichongzhi record;
        GameObject itemPrefab = CoreEntry.gResLoader.Load("UI/Prefabs/OperationalActivityPanel/LoginAwardItem", typeof(GameObject)) as GameObject;
        if (itemPrefab == null)
        {
            return;
        }
        itemPrefab.SetActive(true);
        int index = 0;
        for (int i = 0; i < dayTable.Count; i++)
        {
            record = dayTable.mList[i] as jierichongzhi;
            // Only records of the active activity are listed; index counts only the listed rows,
            // so skipped records leave no gaps.
            if (record.activityid != id)
                continue;
            GameObject go = GetItemObj(m_GridAward.gameObject, itemPrefab);
            LoginAwardItem script = go.GetComponent<LoginAwardItem>();
            script.transform.localPosition = new Vector3(0, -m_GridAward.cellHeight * index++);
            script.m_AwardGrid.DestroyAll();
            script.mCallClick = CallClick;
            script.m_LabelDay.text = string.Format("{0}", record.desc);
            // The record id is stored as level and passed back through CallClick as the reward
            // request id.
            script.level = record.id;
            int libaoId = record.libaoitem;

            Configs.Libao lbConfig = Configs.CsvLoader.GetRecordLibao(libaoId);
            if (lbConfig != null)
            {
                for (int j = 0; j < lbConfig.itemid.Length; j++)
                {
                    if (lbConfig.itemid[j] == 0)
                        continue;
                    script.AddItem(lbConfig.itemid[j], lbConfig.itemcnt[j]);
                }
            }

            // All three state objects start hidden, and exactly one of the branches below turns
            // one of them back on.
            script.m_NoFinish.SetActive(false);
            script.m_GetAward.SetActive(false);
            script.m_ButtonTake.gameObject.SetActive(false);
            //是否已经领取
            if (OperationalActivityMgr.Instance.GetJieRiRechargeGetAward(record.id - id * 100))
            {
                // The claimed lookup uses the record id minus the activity id times 100, so
                // activity 3 with record 305 checks slot 5.
                script.m_GetAward.SetActive(true);
            }
            else if (!OperationalActivityMgr.Instance.GetJieRiRechargeFlag(record.tp, record.yuanbao))//检查领取条件
            {
                script.m_NoFinish.SetActive(true);
                script.m_GetAward.SetActive(false);
                script.m_ButtonTake.gameObject.SetActive(false);
            }
            else
            {
                // Claimable means not yet taken and the condition built from the record's tp and
                // yuanbao fields is met.
                script.m_ButtonTake.gameObject.SetActive(true);
            }
        }
    }

    public void CallClick(int id)
    {
        NetLogicGame.Instance.SendReqGetJieRiRechargeReward(id);
    }

    public override void Show()
    {
        base.Show();
        // Starts the remaining-time chain before the list is built.
        GetSurplusTime();
        ShowInfo();
    }

    public override void Hide()
    {
        base.Hide();
        this.CancelInvoke("GetSurplusTime");
        CleanUpActiveItem();
    }
}
