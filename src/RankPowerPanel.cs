/*
 * Builds the power ranking activity list. ShowInfo runs as a coroutine that creates one row per
 * PowerRank record plus a final power-threshold row, and it uses OperationalActivityMgr state to
 * decide whether each reward can be taken or is already taken. Row clicks come back through
 * CallClick, which sends a prize request. The prize reply arrives as an event handled by
 * OnPowerPankPrize, which shows the won items and rebuilds the list. Listeners exist only while
 * the component is enabled, and a repeating timer started at the end of ShowInfo refreshes the
 * description text.
 */
using RENNOTIA;
using Configs;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RankPowerPanel : BaseActivitySinglePanel
{
    public UIGrid m_GridAward;
    public Vector3 scrollPos;
    public Vector2 clipoffset;
    public UILabel m_activeserver;
    public string mDescstr = string.Empty;

    void Awake()
    {
        scrollPos = mUIScrollView.transform.localPosition;
        UIPanel panel = mUIScrollView.GetComponent<UIPanel>();
        clipoffset = panel.clipOffset;
    }

    void Start()
    {
        
    }

    void OnEnable()
    {
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_POWER_RANK, OnPowerRank);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_POWER_RANK_PRIZE, OnPowerPankPrize);
    }

    void OnDisable()
    {
        CleanUpActiveItem();
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_POWER_RANK, OnPowerRank);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_POWER_RANK_PRIZE, OnPowerPankPrize);
    }

    public IEnumerator ShowInfo()
    {
        CleanUpActiveItem();
        CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_REFSH_OPERATIONAL_HINTSPRITE, null);
        CsvTable levelprizeTable = CsvMgr.Instance.getTable("PowerRank");
        if (levelprizeTable == null)
        {
            yield break;
        }
        GameObject itemPrefab = CoreEntry.gResLoader.Load("UI/Prefabs/OperationalActivityPanel/RankPowerItem", typeof(GameObject)) as GameObject;
        if (itemPrefab == null)
        {
            yield break;
        }
        itemPrefab.SetActive(true);
        int i = 0;
        // i is declared outside the loop because the threshold row after it is placed at index i,
        // one cell below the last record slot.
        for (; i < levelprizeTable.Count; ++i)
        {
            PowerRank tempRecord = levelprizeTable.mList[i] as PowerRank;
            // A null record is skipped, but i still advances, so an empty cell is left at its
            // slot.
            if (tempRecord == null)
                continue;
            // The description shown by RefshTime comes only from the first record.
            if(i == 0)
                mDescstr = tempRecord.dece;
            GameObject go = GetItemObj(m_GridAward.gameObject, itemPrefab);
            // Rows step down one cell each: with cellHeight 100, the record at i = 2 sits at y =
            // -200.
            go.transform.localPosition = new Vector3(0, -m_GridAward.cellHeight * i);
            if (i == 1)
            {
                mUIScrollView.ResetPosition();
            }
            RankPowerItem script = go.GetComponent<RankPowerItem>();
            script.mCallClick = CallClick;
            script.m_AwardGrid.DestroyAll();
            // The icon name is built from the rank start, so start 1 gives PHB_Icon_01; start 3 is
            // overridden with a shared sprite just below.
            script.m_spriteIcon.spriteName = "PHB_Icon_0" + tempRecord.start;
            if (tempRecord.start == 3)
            {
                script.m_spriteIcon.spriteName = "Jc_Panel_07";
            }
            MsgData_stPowerRankInfo rankinfo = null;
            // Holder data is looked up only for starts below 3; other rows fall back to configured
            // text.
            if (tempRecord.start < 3)
            {
                rankinfo = OperationalActivityMgr.Instance.GetPowerRank(tempRecord.id);
            }
            if (rankinfo != null)
            {
                script.m_LabelDay.text = rankinfo.actorname;
            }
            else
            {
                // This test uses the record id, not its start: ids below 3 with no holder get a
                // fixed placeholder text, and the rest show the record's name.
                if (tempRecord.id < 3)
                {
                    script.m_LabelDay.text = "虚位以待";
                }
                else
                {
                    script.m_LabelDay.text = tempRecord.name;
                }
            }
            script.level = tempRecord.start;

            bool bCanAward = false;
            // One claimed flag is shared by all ranked rows; the marker shows only on rows the
            // player qualifies for.
            bool bGetAward = OperationalActivityMgr.Instance.GetRankAward();
            int selfrank = OperationalActivityMgr.Instance.GetSelfRank(MainRole.Instance.actorid);

            // A row below start 3 qualifies when its start equals the player's rank; the start-3
            // row qualifies for any rank of 3 or more, so rank 5 matches only that row.
            if (tempRecord.start < 3 && tempRecord.start == selfrank)
            {
                bCanAward = true;
            }
            if (tempRecord.start == 3 && selfrank >= 3)
            {
                bCanAward = true;
            }
            // The take button appears only while the row is claimable and unclaimed, and the taken
            // marker only while it is claimable and claimed.
            script.m_ButtonTake.gameObject.SetActive(bCanAward && !bGetAward);
            script.m_GetAward.SetActive(bCanAward ? bGetAward : false);

            Configs.Libao lbConfig = Configs.CsvLoader.GetRecordLibao(tempRecord.number);
            if (lbConfig == null)
            {
                LogMgr.UnityError("没有找到礼包 id: " + tempRecord.number);
            }
            else
            {
                for (int j = 0, jcount = lbConfig.itemid.Length; j < jcount; j++)
                {
                    if (lbConfig.itemid[j] != 0)
                    {
                        script.AddItem(lbConfig.itemid[j], lbConfig.itemcnt[j]);
                    }
                }
                // Yields one frame per row that has a gift, spreading row creation over frames;
                // rows without a gift config do not yield.
                yield return null;
            }
        }
        // The extra threshold row sits at index i, which equals the table count once the loop
        // ends.
        GameObject god = GetItemObj(m_GridAward.gameObject, itemPrefab);
        god.transform.localPosition = new Vector3(0, -m_GridAward.cellHeight * i);
        RankPowerItem scriptd = god.GetComponent<RankPowerItem>();
        scriptd.mCallClick = CallClick;
        scriptd.m_LabelDay.text = string.Format("战力达到{0}",CsvMgr.GetGlobalConfig().powerrank);
        // The value 5000 makes CallClick send prize type 2 for this row; ranked rows keep their
        // smaller start value and send type 1.
        scriptd.level = 5000;
        scriptd.m_AwardGrid.DestroyAll();
        
        bool bCanAward1 = OperationalActivityMgr.Instance.GetCanPowerAward();
        bool bGetAward1 = OperationalActivityMgr.Instance.GetPowerAward();
        scriptd.m_ButtonTake.gameObject.SetActive(bCanAward1 && !bGetAward1);
        // Unlike the ranked rows, this taken marker depends only on the power award flag.
        scriptd.m_GetAward.SetActive(bGetAward1);
        scriptd.m_spriteIcon.spriteName = "Jc_Panel_07";

        Configs.Libao lbConfigD = Configs.CsvLoader.GetRecordLibao(CsvMgr.GetGlobalConfig().powerranklibao);
        if (lbConfigD != null)
        {
            for (int j = 0, jcount = lbConfigD.itemid.Length; j < jcount; j++)
            {
                if (lbConfigD.itemid[j] != 0)
                {
                    scriptd.AddItem(lbConfigD.itemid[j], lbConfigD.itemcnt[j]);
                }
            }
        }
        // Cancelling first keeps a single RefshTime schedule when ShowInfo runs again; the first
        // refresh runs at once, then every 59 seconds.
        this.CancelInvoke("RefshTime");
        this.InvokeRepeating("RefshTime", 0, 59);
    }

    public void RefshTime()
    {
        string str = mDescstr;
        // Turns the two-character sequence backslash-n from the table text into a real line break.
        str = str.Replace(@"\n", "\n");
        // Swaps a fixed sentence for the time text from OperationalActivityMgr; if the table text
        // does not contain that sentence exactly, nothing is replaced.
        str = str.Replace("当前开服第#天。", OperationalActivityMgr.Instance.GetRankPowerTimeDesc());
        m_activeserver.text = str;
    }

    public void reposition()
    {
        m_GridAward.repositionNow = true;
    }

    public void CallClick(int level)
    {
        // Levels below 5000 belong to ranked rows and request prize type 1; the threshold row's
        // 5000 requests type 2.
        if (level < 5000)
        {
            NetLogicGame.Instance.sendGetPowerRankPrize(1);
        }
        else
        {
            NetLogicGame.Instance.sendGetPowerRankPrize(2);
        }
    }

    void MoveRelative()
    {

    }

    public void OnPowerRank(GameEvent ge,EventParameter paramter)
    {
    }

    public void RefshInfo()
    {
        StartCoroutine(ShowInfo());
    }

    public void OnPowerPankPrize(GameEvent ge, EventParameter paramter)
    {
        MsgData_sRetPowerRankPrize retdata = paramter.msgParameter as MsgData_sRetPowerRankPrize;
        // A result of 1, or a panel that is not shown, skips both the item tips and the rebuild.
        if (retdata.result == 1 || !IsShow)
        {
            return;
        }
        Configs.Libao lbConfig = Configs.CsvLoader.GetRecordLibao((int)retdata.itemid);
        if (lbConfig == null)
        {
            LogMgr.UnityError("没有找到礼包 id: " + retdata.itemid);
            return;
        }
        MsgData_sUseItemResult data = new MsgData_sUseItemResult();
        data.items = new List<MsgData_sAwardItem>();
        for (int i = 0, count = lbConfig.itemid.Length; i < count; i++)
        {
            if (lbConfig.itemid[i] != 0)
            {
                MsgData_sAwardItem itemS = new MsgData_sAwardItem();
                itemS.itemid = lbConfig.itemid[i];
                itemS.itemcnt = lbConfig.itemcnt[i];
                data.items.Add(itemS);
                // Currency gains are reported to analytics along with the player's current
                // balance; other items are only listed.
                if (itemS.itemid == 2)                //元宝
                {
                    DataAnalyser.instance.Coin_Get("战力之王", DataEvent.DE_YUANBAO, itemS.itemcnt, 0, MainRole.Instance.yuanbao);
                }
                else if (itemS.itemid == 1)               //铜币
                {
                    DataAnalyser.instance.Coin_Get("战力之王", DataEvent.DE_GOLD, itemS.itemcnt, 0, MainRole.Instance.money);
                }
            }
        }
        GetItemTips.SetTipsItem(data.items, "获得物品");
        RefshInfo();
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
        this.CancelInvoke("RefshTime");
    }
}
