/*
 * Drives a journey panel with three slots, each showing one beauty's trip on one of nine progress
 * bars, grouped three per slot. Enabling the panel registers event listeners and requests the
 * journey list. The list reply fills each slot with a bar picked by trip length, prize text, city
 * sprite, countdown and rob state. Buttons claim awards or open the start, rob and counterattack
 * dialogs, and a successful claim clears the slots and requests the list again.
 */
using UnityEngine;
using System.Collections.Generic;
using Configs;
using System;
using RENNOTIA;

public class GirlJourneyUI : PanelBase
{
    static public Dictionary<int, string> gCityIconMaps;
    static public Dictionary<int, string> gCityNameMaps;

    static GirlJourneyUI()
    {
        gCityIconMaps = new Dictionary<int, string>();
        gCityIconMaps.Add(4, "MR_CY_Icon_01");
        gCityIconMaps.Add(8, "MR_CY_Icon_02");
        gCityIconMaps.Add(12, "MR_CY_Icon_03");
        gCityNameMaps = new Dictionary<int, string>();
        gCityNameMaps.Add(4, "qinghexi");
        gCityNameMaps.Add(8, "tongqvetai");
        gCityNameMaps.Add(12, "luoyangcheng");
    }

    UIButton m_ButtonTakeLove;
    CommonTopBar m_CommonTopBar;

    JourneyRoadItem[] m_ProgressBars = new JourneyRoadItem[9];
    JourneyInfoItem[] m_JourneyInfoItems = new JourneyInfoItem[3];
    /// <summary>
    /// One dictionary per slot, mapping a timetype of 4, 8 or 12 to that slot's bar for that trip
    /// length.
    /// </summary>
    List<Dictionary<int, JourneyRoadItem>> m_RoadItems = new List<Dictionary<int, JourneyRoadItem>>();

    void Awake()
    {
        m_ButtonTakeLove = FindComponentDeepSearch<UIButton>("ButtonTakeLove");
        for (int i = 0; i < 9; ++i)
        {
            m_ProgressBars[i] = FindComponentDeepSearch<JourneyRoadItem>("ProgessBar" + i);
        }

        // k carries on across the three loops, so bars 0–2 go to slot 0, bars 3–5 to slot 1 and
        // bars 6–8 to slot 2.
        int k = 0;
        m_RoadItems.Add(new Dictionary<int, JourneyRoadItem>());
        for (; k < 3; ++k)
        {
            m_RoadItems[0].Add((k + 1) * 4, m_ProgressBars[k]);
        }

        m_RoadItems.Add(new Dictionary<int, JourneyRoadItem>());
        for (; k < 6; ++k)
        {
            // The offset brings each group back to keys 4, 8 and 12: for k = 3, (3 - 2) * 4 = 4,
            // and for k = 5, (5 - 2) * 4 = 12.
            m_RoadItems[1].Add((k - 2) * 4, m_ProgressBars[k]);
        }

        m_RoadItems.Add(new Dictionary<int, JourneyRoadItem>());
        for (; k < 9; ++k)
        {
            m_RoadItems[2].Add((k - 5) * 4, m_ProgressBars[k]);
        }

        for (int i = 0; i < 3; ++i)
        {
            m_JourneyInfoItems[i] = FindComponentDeepSearch<JourneyInfoItem>("JourneyInfoItem" + i);
        }
    }

    void Start()
    {
        UIEventListener.Get(m_ButtonTakeLove.gameObject).onClick = OnRobClick;
        for (int i = 0; i < 3; ++i)
        {
            UIEventListener.Get(m_JourneyInfoItems[i].gameObject).onClick = OnJourneyClick;
            // Each take button is renamed to its slot index so that OnTakeAwardClick can recover
            // the index with int.Parse on the clicked object's name.
            m_JourneyInfoItems[i].m_ButtonTake.name = i.ToString();
            UIEventListener.Get(m_JourneyInfoItems[i].m_ButtonTake).onClick = OnTakeAwardClick;
        }
    }

    void OnRobClick(GameObject obj)
    {
        PanelMgr.ShowPanel("GirlJourneyRobUI");
    }

    void OnJourneyClick(GameObject obj)
    {
        JourneyInfoItem jourItem = obj.GetComponent<JourneyInfoItem>();
        // A visible limit label marks a slot that is still locked, so the click shows a tip
        // instead of opening the start dialog.
        if (jourItem.m_LabelLimite.gameObject.activeInHierarchy)
        {
            Tips.SetTipsText("条件不足");
        }
        else
        {
            MainPanelMgr.Instance.ShowDialog("GirlJourneyStartUI", true);
        }
    }

    void OnTakeAwardClick(GameObject obj)
    {
        JourneyInfoItem jourItem = obj.transform.parent.parent.GetComponent<JourneyInfoItem>();
        int idx = int.Parse(obj.name);
        // A finished trip is recognised by the countdown label holding the fixed arrival text, and
        // the award request carries that slot's beauty id.
        if (jourItem.m_LabelLeftTime.text == "抵达目的地")
        {
            NetLogicGame.Instance.sendTakeJourneyAward((int)GirlMgr.Instance.JourneyData[idx].beautyid);
        }
        else if(jourItem.m_JourneyRoadItem.m_SpriteFuck.gameObject.activeInHierarchy)
        {
            // If the trip is not finished but the rob sprite is showing, the counterattack dialog
            // opens with this slot's journey data; in any other state the click does nothing.
            GirlBeatBackUI uiTips = MainPanelMgr.Instance.ShowDialog("GirlBeatBackUI", true) as GirlBeatBackUI;
            uiTips.InitData(GirlMgr.Instance.JourneyData[idx], ROB_TYPE.BB);
        }
    }

    /// <summary>
    /// The start reply's contents are not read; any reply requests the list again so that
    /// GetGirlJourneyInfo redraws the slots.
    /// </summary>
    void StartJourneyResult(GameEvent ge, EventParameter paramter)
    {
        MsgData_sSelectBeautyTravelResult result = paramter.msgParameter as MsgData_sSelectBeautyTravelResult;
        NetLogicGame.Instance.sendGirlJourneyInfo();
    }

    void OnEnable()
    {
        // Every bar is hidden first, because GetGirlJourneyInfo only turns on the bars of trips in
        // the list.
        for(int i = 0; i < m_ProgressBars.Length; ++i)
        {
            m_ProgressBars[i].gameObject.SetActive(false);
        }
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_GIRL_JOURNEY_INFO, GetGirlJourneyInfo);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_GIRL_START_JOURNEY, StartJourneyResult);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_GIRL_JOURNEY_AWARD, GetJourneyAward);

        Invoke("DelayShowTopBar", 0.1f);
        NetLogicGame.Instance.sendGirlJourneyInfo();
    }

    void OnDisable()
    {
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_GIRL_JOURNEY_INFO, GetGirlJourneyInfo);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_GIRL_START_JOURNEY, StartJourneyResult);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_GIRL_JOURNEY_AWARD, GetJourneyAward);
    }

    void GetJourneyAward(GameEvent ge, EventParameter paramter)
    {
        MsgData_sBeautyTravelPrizeResult data = paramter.msgParameter as MsgData_sBeautyTravelPrizeResult;
        if (data.result == 0) // 判断返回结果是否领取成功，如果成功则刷新获得的物品及其它相关信息
        {
            // Only item ids 2 and 1 are reported to analytics, as yuanbao and gold with the role's
            // current balance; other items are skipped.
            for (int i = 0; i < data.items.Count; ++i)
            {
                if (data.items[i].itemid == 2)
                {
                    DataAnalyser.instance.Coin_Get("领取美人奖励", DataEvent.DE_YUANBAO, data.items[i].itemcnt, 0, MainRole.Instance.yuanbao);
                }
                else if (data.items[i].itemid == 1)
                {
                    DataAnalyser.instance.Coin_Get("领取美人奖励", DataEvent.DE_GOLD, data.items[i].itemcnt, 0, MainRole.Instance.money);
                }
            }

            // Slots and bars are cleared before the follow-up request, so a slot that drops out of
            // the list stays blank after the redraw.
            for (int i = 0; i < 3; ++i)
            {
                m_JourneyInfoItems[i].m_JourneyInfo.SetActive(false);
            }
            for (int i = 0; i < 9; ++i)
            {
                m_ProgressBars[i].gameObject.SetActive(false);
            }
            GetItemTips.SetTipsItem(data.items, "获得奖励");
            NetLogicGame.Instance.sendGirlJourneyInfo();
        }
    }

    void GetGirlJourneyInfo(GameEvent ge, EventParameter paramter)
    {
        MsgData_sBeautyTravelList data = paramter.msgParameter as MsgData_sBeautyTravelList;
        DateTime serverTime = MainRole.Instance.GetServerCurTime();
        GlobalConfigure gconfig = CsvMgr.GetGlobalConfig();
        for (int i = 0; i < m_JourneyInfoItems.Length; ++i)
        {
            JourneyInfoItem item = m_JourneyInfoItems[i];

            if (i < data.items.Count)
            {
                item.m_JourneyInfo.SetActive(true);
                // The trip's timetype picks this slot's bar; for example, slot 1 with timetype 8
                // gets the bar at index 4.
                item.m_JourneyRoadItem = m_RoadItems[i][data.items[i].timetype];
                item.m_JourneyRoadItem.gameObject.SetActive(true);

                Harem table = CsvLoader.GetRecordHarem((int)data.items[i].beautyid);
                // The prize entry index is timetype / 4 - 1, so trips of 4, 8 and 12 hours read
                // entries 0, 1 and 2 of this beauty's prize list.
                BeautyTravelPrize beautyTravelPrize = GirlMgr.gTravelPrizeMap[table.femeID][data.items[i].timetype / 4 - 1];

                item.m_LabelInfo.text = table.name + "出游中\n此行获得奖励:\n";
                for (int j = 0; j < beautyTravelPrize.itemid.Length; ++j)
                {
                    ItemDesc itemDesc = CsvLoader.GetRecordItemDesc(beautyTravelPrize.itemid[j]);
                    if (itemDesc == null)
                    {
                        continue;
                    }
                    item.m_LabelInfo.text += (itemDesc.itemName + "X" + beautyTravelPrize.itemcnt[j] + "\n");
                }

                item.m_SpriteCityName.spriteName = gCityNameMaps[data.items[i].timetype];

                DateTime now = DateTime.Now;

                // The format string holds no date specifiers, so this always parses to midnight of
                // 2010-01-01, and starttime is added as seconds from that base.
                DateTime start = DateTime.Parse(now.ToString("2010-01-01 00:00:00")).AddSeconds(data.items[i].starttime);
                TimeSpan ts = serverTime.Subtract(start);
                int curTime = (int)ts.TotalSeconds;
                // Example: timetype 8 gives 8 * 3600 = 28800 s; with 3600 s elapsed, leftTime is
                // 25200. The value goes below zero once the trip runs past its length.
                int totoalTime = data.items[i].timetype*3600;
                int leftTime = totoalTime - curTime;
                item.m_LeftTime = leftTime;
                item.m_TotalTime = totoalTime;

                if (table == null)
                {
                    Tips.SetTipsText("美人id" + data.items[i].beautyid + "不存在");
                }
                else
                {
                    item.m_JourneyRoadItem.m_SpriteGirlIcon.spriteName = table.HeadIcon;
                }
                // A positive rob actor id marks a robbed trip: the rob sprite, the robber's name
                // and the take button are shown with the counter label. Otherwise the button is
                // hidden and its label is reset.
                if (data.items[i].robactorid > 0)
                {
                    item.m_JourneyRoadItem.m_SpriteFuck.SetActive(true);
                    item.m_JourneyRoadItem.m_LabelRobName.text = data.items[i].robname;
                    item.m_ButtonTake.SetActive(true);
                    item.m_LabelButtonText.text = "反击";
                }
                else
                {
                    item.m_JourneyRoadItem.m_SpriteFuck.SetActive(false);
                    item.m_ButtonTake.SetActive(false);
                    item.m_LabelButtonText.text = "领取";
                }

                item.CountDownTick();
            }
            else
            {
                // The slot stays locked only while both level and VIP are below the thresholds for
                // index i, so reaching either one unlocks it; with thresholds of level 30 and VIP
                // 2, a level-30 role at VIP 0 sees no limit label.
                if (MainRole.Instance.level < gconfig.MeirenTeamOpenLV[i]
                    &&
                    MainRole.Instance.viplevel < gconfig.MeirenTeamOpenVIP[i])
                {
                    item.m_LabelLimite.gameObject.SetActive(true);
                    item.m_LabelLimite.text = "等级" + gconfig.MeirenTeamOpenLV[i] + "级或" + "VIP" + gconfig.MeirenTeamOpenVIP[i] + "开启";
                }
                else
                {
                    item.m_LabelLimite.gameObject.SetActive(false);
                }
            }
        }
    }

    public override string getPanelName()
    {
        return "美人出游";
    }

    void DelayShowTopBar()
    {
        m_CommonTopBar = (CommonTopBar)MainPanelMgr.Instance.ShowDialog("CommonTopBar");
    }

    /// <summary>
    /// This relies on m_CommonTopBar having been set by DelayShowTopBar, and the return waits
    /// ANIM_TIME so the bar's leave animation can play.
    /// </summary>
    public override void OnReturnPrePanel(bool hasEffect)
    {
        m_CommonTopBar.playLeaveAnimation();
        Invoke("DelayReturn", PanelMainUI.ANIM_TIME);
    }

    void DelayReturn()
    {
        // GirlUI is shown when ReturnPrePanel returns false.
        if (!MainPanelMgr.Instance.ReturnPrePanel(true))
        {
            PanelMgr.ShowPanel("GirlUI");
        }
    }
}
