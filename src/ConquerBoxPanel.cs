/*
 * Drives one chapter's reward box. InitData computes the player's conquest progress and sets up
 * the box. A click shows a tip listing the box's items and enables its take button only when the
 * reward is claimable; taking sends a reward request. The server's reply arrives as an event while
 * the panel is enabled, shows the items received and calls InitData again so the box state
 * refreshes.
 */
using Configs;
using RENNOTIA;
using System.Collections.Generic;
using UnityEngine;

// A18_MapReward
public class ConquerBoxPanel : MonoBehaviour
{
    public ConquerBox m_ConquerBox;

    private Configs.ConquerTheWorld m_ConquerChapter;
    private ConquerBox m_CurBox;             // 当前领奖盒子
    private int m_CurConquerID;              // 玩家当前通关conquerID
    private int m_CurStageIndex;             // 玩家当前通过mapindex

    /// <summary>
    /// The listener exists only while the panel is enabled, so replies that arrive while it is
    /// disabled are not handled here.
    /// </summary>
    private void OnEnable()
    {
        CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_CONQUER_PASSREWARD, new RENNOTIA.EventMgr.EventFunction(OnConquerPassAward));
    }

    private void OnDisable()
    {
        CoreEntry.gEventMgr.RemoveListener(RENNOTIA.GameEvent.GE_MSG_CONQUER_PASSREWARD, new RENNOTIA.EventMgr.EventFunction(OnConquerPassAward));
    }

    public void InitData(ConquerTheWorld chapter)
    {
        m_ConquerChapter = chapter;
        m_CurConquerID = -1;
        m_CurStageIndex = -1;

        // Progress stays at -1 when the calculation finds none.
        FbPassMgr.Instance.CalConquerProgress(ref m_CurConquerID, ref m_CurStageIndex);
        if(m_CurConquerID < 0)
        {
            CsvTable mapTable = CsvMgr.Instance.loadFile("ConquerTheWorld");
            // Without progress, curID is set past the table's row count and stage to 0, so
            // conquerID < curID holds for any chapter ID up to that count.
            m_CurConquerID = mapTable.Count + 1;//负数的conquerId将被解析为0
            m_CurStageIndex = 0;
        }

        // Only map index 7 of the chapter gets a box.
        m_ConquerBox.Init(m_ConquerChapter.iD, 7, m_CurConquerID, m_CurStageIndex, OnClickBox);
    }

    private void OnClickBox(int conquerID, int mapIndex)
    {
        // Remembers the clicked box for OnTakeClick.
        m_CurBox = m_ConquerBox;
        
        string tip;
        if(m_CurBox.BoxState == 0)
        {
            tip = "奖励已领取";
        }
        else if(m_CurBox.BoxState == -1)
        {
            MapDesc curMap = CsvLoader.GetRecordMapDesc(m_ConquerChapter.map[mapIndex]);
			tip = string.Format("通关{0}{1}后可领取奖励", curMap.chapterName, curMap.name);
        }
        else if(m_CurBox.BoxState == 1)
        {
            tip = "可以领取奖励";
        }
        else
        {
            tip = string.Empty;
        }

        // tip
        List<MsgData_sAwardItem> awardItemList = new List<MsgData_sAwardItem>();
        // Builds the award list from this map's gift pack in the chapter, skipping item IDs of 0.
        Libao libao = CsvLoader.GetRecordLibao(m_ConquerChapter.libao[mapIndex]);
        for (int i = 0; i < libao.itemid.Length; i++)
        {
            if(libao.itemid[i] == 0)
            {
                continue;
            }
            MsgData_sAwardItem awardItem = new MsgData_sAwardItem();
            awardItem.itemid = libao.itemid[i];
            awardItem.itemcnt = libao.itemcnt[i];
            awardItemList.Add(awardItem);
        }

        // OnTakeClick becomes the action of the tip's OK button.
        GetItemTipsEx tips = GetItemTipsEx.SetTipsItem(awardItemList, tip, OnTakeClick);
        // 已领取 或未通关
        tips.m_ButtonOK.state = (m_CurBox.BoxState == 1) ? UIButtonColor.State.Normal:UIButtonColor.State.Disabled;
    }

    /// <summary>
    /// Acts only on a claimable box; with a full bag it shows the full-bag tip and sends nothing.
    /// The request carries the map ID narrowed to ushort.
    /// </summary>
    private void OnTakeClick(GameObject obj)
    {
        if (m_CurBox != null)
        {
            if (m_CurBox.BoxState == 1)
            {
                if (ItemCommonFunc.IsFullBag())
                {
                    ItemCommonFunc.FullBagTips();
                    return;
                }
                ConquerTheWorld record = CsvLoader.GetRecordConquerTheWorld(m_CurBox.ConquerID);
                NetLogicGame.Instance.sendReqConquerPassReward((ushort)record.map[m_CurBox.MapIndex]);
            }

        }

    }

    /// <summary>
    /// Ignores events with no message and replies with a nonzero result, then reads only the first
    /// count items and skips IDs of 0.
    /// </summary>
    void OnConquerPassAward(GameEvent ge, EventParameter parameter)
    {
        if (CommonTools.IsEventMsgNull(parameter))
        {
            return;
        }

        MsgData_sBushidoPassPrizeResult msgBox = parameter.msgParameter as MsgData_sBushidoPassPrizeResult;
        if (msgBox.result != 0)
        {
            return;
        }
        List<RENNOTIA.MsgData_sAwardItem> itemList = new List<RENNOTIA.MsgData_sAwardItem>();
        for (int i = 0; i < msgBox.count; i++)
        {
            if (msgBox.items[i].itemid == 0)
            {
                continue;
            }
            RENNOTIA.MsgData_sAwardItem awardItem = new RENNOTIA.MsgData_sAwardItem();
            awardItem.itemid = msgBox.items[i].itemid;
            awardItem.itemcnt = msgBox.items[i].count;
            itemList.Add(awardItem);

            // 资源统计
            if (awardItem.itemid == 2)
            {
                // Item ID 2 is recorded against the yuanbao balance and item ID 1 against money.
                DataAnalyser.instance.Coin_Get("征战天下领取宝箱", DataEvent.DE_YUANBAO, awardItem.itemcnt, 0, RENNOTIA.MainRole.Instance.yuanbao);
            }
            else if (awardItem.itemid == 1)
            {
                DataAnalyser.instance.Coin_Get("征战天下领取宝箱", DataEvent.DE_GOLD, awardItem.itemcnt, 0, RENNOTIA.MainRole.Instance.money);
            }

        }
        RENNOTIA.GetItemTips.SetTipsItem(itemList, "获得物品");
        CoreEntry.gAudioMgr.PlayUISound(100061);

        // Running InitData again recomputes progress, so the box shows its new state.
        InitData(m_ConquerChapter);
    }

}
