/*
 * Drives the seven-day welfare panel. A row of day toggles writes a zero-based day into the static
 * CurrDay, sub-toggles switch between four sub-panels, and a countdown label shows the days and
 * hours left. While enabled, the panel listens for server replies about daily awards, recharge
 * awards, bargain buys, achievement awards and data pushes, each in a base and an Ex variant;
 * SevenDaysAwardMgr.IsSevenDayEx picks which one applies. Each reply handler builds an item list
 * from the CSV config, reports coin gains to DataAnalyser, sets the claimed bit in the manager's
 * flag byte, then redraws the sub-panels and the hint sprites. Awake must run before OnEnable so
 * the saved sub-toggle positions exist when they are re-packed.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using RENNOTIA;
using Configs;

// 七天福利
public class SevenDaysAwardPanel : PanelBase
{
    /// <summary>
    /// Day toggles. ShowHintSprite reads indices 0 to 6, so at least seven are needed, and each
    /// must have a child named HintSprite.
    /// </summary>
    public GameObject[] mTogle;

    /// <summary>
    /// Sub-panels in a fixed order. RefeshInfo and ShowInfo expect SubPanelTodayWelfare at 0,
    /// SubPanelMainFuben at 1, SubPanelEquipStrong at 2 and SubPanelRicharge at 3.
    /// OnToggleStateChange indexes this array by the toggle's name.
    /// </summary>
    public GameObject[] m_SubPanels;

    public GameObject mBackground;

    /// <summary>
    /// Countdown text, rewritten every 60 seconds by ShowEevenTotalDay.
    /// </summary>
    public UILabel mRemainderTime;
    /// <summary>
    /// Set by DelayShowTopBar from the dialog that MainPanelMgr returns.
    /// </summary>
    CommonTopBar m_CommonTopBar;

    /// <summary>
    /// Description sprite whose sprite name ShowInfo swaps between the base and the Ex artwork.
    /// </summary>
    public UISprite m_spritedesc;

    /// <summary>
    /// Sub-toggles that select sub-panels. Entries 1 and 2 are hidden in Ex mode, and ShowInfo sets
    /// their label text from the day config.
    /// </summary>
    public GameObject[] mSubTogle;

    public UIGrid m_subGrid;

    /// <summary>
    /// Original local positions of the sub-toggles, captured once in Awake and used as packing
    /// slots in OnEnable.
    /// </summary>
    public Vector3[] m_PosSubToggle;

    /// <summary>
    /// Zero-based selected day. Being static, it outlives a panel close and is shared with any
    /// other reader. Configs are looked up with CurrDay + 1.
    /// </summary>
    public static int CurrDay = 0;

    /// <summary>
    /// Length of the event in days, taken from the global config and used by the countdown.
    /// </summary>
    public static int sevenTotalDay = 0;

    /// <summary>
    /// Shows or hides the sub-panel whose index is the toggle's GameObject name, following the
    /// toggle's checked state. The name must parse as an integer inside m_SubPanels, otherwise
    /// Parse or the array index throws.
    /// </summary>
    public void OnToggleStateChange(GameObject obj)
    {
        int index = int.Parse(obj.name);
        UIToggle toggle = obj.GetComponent<UIToggle>();

        m_SubPanels[index].SetActive(toggle.value);
    }

    /// <summary>
    /// Only a toggle turning on updates CurrDay and redraws, so the off event of the previously
    /// selected day cannot overwrite the new choice. The toggle name must hold the zero-based day.
    /// </summary>
    public void OnToggleDayStateChange(GameObject obj)
    {
        int day = int.Parse(obj.name);
        UIToggle toggle = obj.GetComponent<UIToggle>();
        if(toggle.value)
        {
            CurrDay = day;
            ShowInfo();
        }
    }

    /// <summary>
    /// Empty, but it is still called after an achievement award and after the top bar opens.
    /// </summary>
    public void InitData()
    { 
    }

    /// <summary>
    /// Deactivates the whole panel object, which also makes Unity call OnDisable and so removes the
    /// listeners.
    /// </summary>
    void OnHideFinish(GameObject obj)
    {
        this.gameObject.SetActive(false);
    }

    void Awake()
    {
        // Read once per Awake; every later countdown tick uses this value.
        sevenTotalDay = CsvMgr.GetGlobalConfig().sevendayTimeout;

        // The array has four fixed slots, so mSubTogle may hold at most four entries for the loop
        // below to stay in range.
        m_PosSubToggle = new Vector3[4];
        for (int i = 0; i < mSubTogle.Length; ++i)
        {
            m_PosSubToggle[i] = mSubTogle[i].transform.localPosition;
        }
    }

    void OnEnable()
    {
        // Opens the top bar 0.1 seconds later through DelayShowTopBar instead of here.
        Invoke("DelayShowTopBar", 0.1f);

        // Every listener added here has a matching RemoveListener in OnDisable. Keep the two lists
        // in step, or a handler stays registered after the panel is hidden.
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_SDAWARD_RET, OnEventSDAwardRet);                 // 服务器返回领取每日奖励结果
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_SDPAY_RET, OnEventSDPayRet);                     // 服务器返回领取充值奖励结果
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_SDDATA_RET, OnEventSdDataRet);                   // 服务器返回数据
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_ACHIEVE_GETAWARD, OnEvent_ACHIEVE_GETAWARD);     // 成就领取成功
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_SDBUY_RET, OnEvent_SDBuyRet);                    // 超值抢购返回
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_SDAWARD_RET_EX, OnEventSDAwardRetEx);            // 服务器返回领取每日奖励结果
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_SDPAY_RET_EX, OnEventSDPayRetEx);                // 服务器返回领取充值奖励结果
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_SDDATA_RET_EX, OnEventSdDataRetEx);              // 服务器返回数据
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_SDBUY_RET_EX, OnEvent_SDBuyRetEx);               // 超值抢购返回
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_RECHARGE_SUCCESS, OnEventRechargeSuccess);

        // Ex mode hides sub-toggles 1 and 2, then the remaining active toggles are packed into the
        // saved slots in order. Example: in Ex mode toggles 0 and 3 stay active, so 0 takes slot 0
        // and 3 moves to slot 1. In base mode all four keep their own slots.
        bool IsSevenDayEx = SevenDaysAwardMgr.Instance.IsSevenDayEx();
        this.mSubTogle[1].gameObject.SetActive(!IsSevenDayEx);
        this.mSubTogle[2].gameObject.SetActive(!IsSevenDayEx);
        int iCnt = 0;
        for(int i = 0; i < this.mSubTogle.Length; ++i)
        {
            if(this.mSubTogle[i].activeSelf)
            {
                this.mSubTogle[i].transform.localPosition = this.m_PosSubToggle[iCnt];
                iCnt++;
            }
        }

        // Starts the countdown, which reschedules itself.
        ShowEevenTotalDay();
        CoreEntry.gAudioMgr.PlayUISound(200064,this.gameObject);
    }

    void OnDisable()
    { 
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_SDAWARD_RET, OnEventSDAwardRet);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_SDPAY_RET, OnEventSDPayRet);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_SDDATA_RET, OnEventSdDataRet);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_ACHIEVE_GETAWARD, OnEvent_ACHIEVE_GETAWARD); 
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_SDBUY_RET, OnEvent_SDBuyRet);  
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_SDAWARD_RET_EX, OnEventSDAwardRetEx);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_SDPAY_RET_EX, OnEventSDPayRetEx);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_SDDATA_RET_EX, OnEventSdDataRetEx);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_SDBUY_RET_EX, OnEvent_SDBuyRetEx);      
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_RECHARGE_SUCCESS, OnEventRechargeSuccess);
    }

    /// <summary>
    /// Shows the days and hours left in the event. It queues its own next call 60 seconds ahead
    /// before computing, so the label keeps ticking while the invoke chain runs.
    /// </summary>
    public void ShowEevenTotalDay()
    {
        Invoke("ShowEevenTotalDay", 60f);
        int today = 0;
        // Without day data, the elapsed day count stays 0.
        if (SevenDaysAwardMgr.Instance.mSevernDayList != null)
        {
            today = SevenDaysAwardMgr.Instance.mSevernDayList.today;
        }

        // The short date string of now, plus 23:59:59, is parsed back with the same culture to get
        // the end of the current day.
        DateTime today8 = DateTime.Parse(DateTime.Now.ToShortDateString() + " 23:59:59");   // 拿到当天的23点59分59秒作为截至时间
        DateTime currentdate = DateTime.Now;                // 拿到用户当前的日期
        TimeSpan span = new TimeSpan();                            // 获取时间相差
        span = today8 - currentdate;
        // span.ToString() yields an hh:mm:ss text, which is parsed as a time of today and
        // re-formatted as hours and minutes. Example: at 20:15:00 the span is 03:44:59, shown as
        // 03小时44分.
        string hour = System.DateTime.Parse(span.ToString()).ToString("HH小时mm分");      // 把时间格式字符串转成DateTime类型
        // Whole days left exclude the current day. Example: sevenTotalDay 7 and today 2 give 4, so
        // the label reads 4天 followed by the hours.
        mRemainderTime.text = string.Format(" {0}天{1}", sevenTotalDay - today - 1, hour);
        // Example: today 7 with sevenTotalDay 7 gives -1, so the ended text replaces the
        // countdown.
        if (sevenTotalDay - today - 1 < 0)
        {
            mRemainderTime.text = "活动已结束";
        }
    }

    // 成就领取成功
    public void OnEvent_ACHIEVE_GETAWARD(GameEvent ge, EventParameter parameter)
    {
        // Any nonzero result stops right after the connection event is raised. On success, the
        // reward list is rebuilt from the Achieve config rather than read from the message.
        MsgData_sGetAchieveAward msg = parameter.msgParameter as MsgData_sGetAchieveAward;
        CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_UI_PANEL_CONNECT_SUCCESS, null);
        if (msg.result != 0)
        {
            return;
        }

        this.InitData();

        Achieve cfg = CsvLoader.GetRecordAchieve(msg.id);
        if (cfg == null)
        {
            return;
        }
        MsgData_sUseItemResult result = new MsgData_sUseItemResult();
        result.items = new List<MsgData_sAwardItem>();
        // Fixed ids are used: 1 carries gold, 2 yuanbao and 3 exp, plus the config's own item when
        // its id is nonzero. Only gold and yuanbao are reported to DataAnalyser, together with the
        // role's current balance.
        if (cfg.gold != 0)
        {
            MsgData_sAwardItem res = new MsgData_sAwardItem();
            res.itemid = 1;
            res.itemcnt = cfg.gold;
            result.items.Add(res);
            DataAnalyser.instance.Coin_Get("成就任务奖励", DataEvent.DE_GOLD, res.itemcnt, 0, MainRole.Instance.money);
        }
        if (cfg.yuanbao != 0)
        {
            MsgData_sAwardItem res = new MsgData_sAwardItem();
            res.itemid = 2;
            res.itemcnt = cfg.yuanbao;
            result.items.Add(res);
            DataAnalyser.instance.Coin_Get("成就任务奖励", DataEvent.DE_YUANBAO, res.itemcnt, 0, MainRole.Instance.yuanbao);
        }
        if (cfg.exp != 0)
        {
            MsgData_sAwardItem res = new MsgData_sAwardItem();
            res.itemid = 3;
            res.itemcnt = cfg.exp;
            result.items.Add(res);
        }
        if (cfg.itemid != 0)
        {
            MsgData_sAwardItem res = new MsgData_sAwardItem();
            res.itemid = cfg.itemid;
            res.itemcnt = cfg.itemcnt;
            result.items.Add(res);
        }

        GetItemTips.SetTipsItem(result.items, "恭喜主公,获得任务完成奖励", null);
        // Uses RefeshInfo rather than ShowInfo, so sub-panels 1 and 2 reload their data instead of
        // only redrawing.
        RefeshInfo();
        ShowHintSprite();
        return;
    }

    // 领取超值抢购
    private void OnEvent_SDBuyRet(GameEvent ge, EventParameter parameter)
    {
        // Here only result 1 aborts; every other value goes on to grant the items.
        MsgData_sTakeSevenDayBuyResult msg = parameter.msgParameter as MsgData_sTakeSevenDayBuyResult;
        CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_UI_PANEL_CONNECT_SUCCESS, null);
        if (msg.result == 1)
        {
            return;
        }

        // Unlike the daily and recharge handlers, the config row is keyed by the day in the
        // message, not by CurrDay.
        Configs.SevenDay sevenday = Configs.CsvLoader.GetRecordSevenDay(msg.day);
        if (sevenday == null)
        {
            return;
        }

        MsgData_sUseItemResult result = new MsgData_sUseItemResult();
        result.items = new List<MsgData_sAwardItem>();
        // Slots with item id 0 are empty and skipped. buycnt is read at the same index, so it must
        // be at least as long as buyitem.
        for (int i = 0; i < sevenday.buyitem.Length; i++)
        {
            if (sevenday.buyitem[i] == 0)
            {
                continue;
            }

            MsgData_sAwardItem res = new MsgData_sAwardItem();
            res.itemid = sevenday.buyitem[i];
            res.itemcnt = sevenday.buycnt[i];
            result.items.Add(res);

            if (res.itemid == 2)
            {
                DataAnalyser.instance.Coin_Get("超值抢购", DataEvent.DE_YUANBAO, res.itemcnt, 0, MainRole.Instance.yuanbao);
            }
            else if(res.itemid == 1)
            {
                DataAnalyser.instance.Coin_Get("超值抢购", DataEvent.DE_GOLD, res.itemcnt, 0, MainRole.Instance.money);
            }
			
        }
        int value = SevenDaysAwardMgr.Instance.mSevernDayList.buyFlag;
        // Sets bit day-1 of the buy flags. Example: day 3 sets bit 2, adding 4, so flags 0b0000011
        // become 0b0000111.
        value = value | (1 << (msg.day -1));
        // Only the lowest byte of the int is kept, and it must fit a signed byte. Days 1 to 7 give
        // at most 127 (all seven bits set); a bit for day 8 would push the byte past 127 and make
        // ToSByte throw OverflowException.
        SevenDaysAwardMgr.Instance.mSevernDayList.buyFlag = Convert.ToSByte(BitConverter.GetBytes(value)[0]);
        GetItemTips.SetTipsItem(result.items, "恭喜主公,获得任务完成奖励", null);
        RefeshInfo();
        ShowHintSprite();
        return;
    }

    // 服务器返回领取每日奖励结果
    void OnEventSDAwardRet(GameEvent ge, EventParameter paramter)
    {
        // The connection event fires before the result is checked, so it is raised on failure as
        // well.
        CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_UI_PANEL_CONNECT_SUCCESS, null);
        MsgData_sTakeSevenDayAwardResult msg = paramter.msgParameter as MsgData_sTakeSevenDayAwardResult;

        // On failure nothing is granted, but the panel is still redrawn below.
        if (msg.result == 0)
        {
            // Items are read from the selected day's config, while the flag bit below comes from
            // msg.day.
            Configs.SevenDay sevenday = Configs.CsvLoader.GetRecordSevenDay(CurrDay + 1);  // 用Day + 1来获取当天的配置表
            if (sevenday != null)
            {
                MsgData_sUseItemResult result = new MsgData_sUseItemResult();
                result.items = new List<MsgData_sAwardItem>();
                // Exactly two reward slots are read, id 0 entries included, whereas the buy
                // handlers skip zero ids.
                for (int i = 0; i < 2; i++)
                {
                    MsgData_sAwardItem res = new MsgData_sAwardItem();
                    res.itemid = sevenday.dailyawarditem[i];
                    res.itemcnt = sevenday.dailyawardcnt[i];
                    result.items.Add(res);
                    //           2是元宝，1是铜钱
                    if (res.itemid == 2)
                    {
                        DataAnalyser.instance.Coin_Get("七天登陆奖励", DataEvent.DE_YUANBAO, res.itemcnt, 0, MainRole.Instance.yuanbao);

                    }
                    else if (res.itemid == 1)
                    {
                        DataAnalyser.instance.Coin_Get("七天登陆奖励", DataEvent.DE_GOLD, res.itemcnt, 0, MainRole.Instance.money);
                    }
                }

                GetItemTips.SetTipsItem(result.items, "获得物品", null);
            }
            // Marks the day's login award as claimed, one bit per day, in the same way as the buy
            // flags.
            int value = SevenDaysAwardMgr.Instance.mSevernDayList.dayFlag;
            value = value | (1 << (msg.day - 1));
            SevenDaysAwardMgr.Instance.mSevernDayList.dayFlag = Convert.ToSByte(BitConverter.GetBytes(value)[0]);
        }
        // ShowInfo itself ends by calling ShowHintSprite, so the hints are evaluated twice on this
        // path.
        ShowInfo();
        ShowHintSprite();
        return;
    }

    // 服务器返回领取充值奖励结果
    void OnEventSDPayRet(GameEvent ge, EventParameter paramter)
    {
        // Mirrors OnEventSDAwardRet but uses the pay reward columns and payFlag, and refreshes
        // through RefeshInfo instead of ShowInfo.
        CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_UI_PANEL_CONNECT_SUCCESS, null);
        MsgData_sTakeSevenDayPayResult msg = paramter.msgParameter as MsgData_sTakeSevenDayPayResult;

        if (msg.result == 0)
        {
            Configs.SevenDay sevenday = Configs.CsvLoader.GetRecordSevenDay(CurrDay + 1);  // 用Day + 1来获取当天的配置表
            if (sevenday != null)
            {
                MsgData_sUseItemResult result = new MsgData_sUseItemResult();
                result.items = new List<MsgData_sAwardItem>();
                for (int i = 0; i < 2; i++)
                {
                    MsgData_sAwardItem res = new MsgData_sAwardItem();
                    res.itemid = sevenday.payawarditem[i];
                    res.itemcnt = sevenday.payawardcnt[i];
                    result.items.Add(res);
                    //           2是元宝，1是铜钱
                    if (res.itemid == 2)
                    {
                        DataAnalyser.instance.Coin_Get("七天充值奖励", DataEvent.DE_YUANBAO, res.itemcnt, 0, MainRole.Instance.yuanbao);

                    }
                    else if (res.itemid == 1)
                    {
                        DataAnalyser.instance.Coin_Get("七天充值奖励", DataEvent.DE_GOLD, res.itemcnt, 0, MainRole.Instance.money);
                    }
                }
                GetItemTips.SetTipsItem(result.items, "获得物品", null);
            }
            int value = SevenDaysAwardMgr.Instance.mSevernDayList.payFlag;
            value = value | (1 << (msg.day -1));
            SevenDaysAwardMgr.Instance.mSevernDayList.payFlag = Convert.ToSByte(BitConverter.GetBytes(value)[0]);
        }
        RefeshInfo();
        ShowHintSprite();
        return;
    }

    // 服务器返回数据
    public void OnEventSdDataRet(GameEvent ge, EventParameter paramter)
    {
        // A data push redraws everything for the current CurrDay.
        CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_UI_PANEL_CONNECT_SUCCESS, null);
        ShowInfo();
    }

    // 领取超值抢购
    private void OnEvent_SDBuyRetEx(GameEvent ge, EventParameter parameter)
    {
        // Ex counterpart of OnEvent_SDBuyRet. The message day is mapped through GetCurrSevenDayEx
        // to pick the SevenDayEx row, and the flag is written to mSevernDayListEx.
        MsgData_sTakeSevenDayBuyResult msg = parameter.msgParameter as MsgData_sTakeSevenDayBuyResult;
        CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_UI_PANEL_CONNECT_SUCCESS, null);
        if (msg.result == 1)
        {
            return;
        }

        // A null row ends the handler without setting the buy bit.
        Configs.SevenDayEx sevenday = Configs.CsvLoader.GetRecordSevenDayEx(SevenDaysAwardMgr.Instance.GetCurrSevenDayEx(msg.day));
        if (sevenday == null)
        {
            return;
        }

        MsgData_sUseItemResult result = new MsgData_sUseItemResult();
        result.items = new List<MsgData_sAwardItem>();
        for (int i = 0; i < sevenday.buyitem.Length; i++)
        {
            if (sevenday.buyitem[i] == 0)
            {
                continue;
            }

            MsgData_sAwardItem res = new MsgData_sAwardItem();
            res.itemid = sevenday.buyitem[i];
            res.itemcnt = sevenday.buycnt[i];
            result.items.Add(res);

            if (res.itemid == 2)
            {
                DataAnalyser.instance.Coin_Get("超值礼包", DataEvent.DE_YUANBAO, res.itemcnt, 0, MainRole.Instance.yuanbao);
            }
            else if (res.itemid == 1)
            {
                DataAnalyser.instance.Coin_Get("超值礼包", DataEvent.DE_GOLD, res.itemcnt, 0, MainRole.Instance.money);
            }

        }
        int value = SevenDaysAwardMgr.Instance.mSevernDayListEx.buyFlag;
        value = value | (1 << (msg.day - 1));
        SevenDaysAwardMgr.Instance.mSevernDayListEx.buyFlag = Convert.ToSByte(BitConverter.GetBytes(value)[0]);
        GetItemTips.SetTipsItem(result.items, "恭喜主公,获得任务完成奖励", null);
        RefeshInfo();
        ShowHintSprite();
        return;
    }

    // 服务器返回领取每日奖励结果
    void OnEventSDAwardRetEx(GameEvent ge, EventParameter paramter)
    {
        // Ex counterpart of the daily award handler. The selected day plus one is mapped through
        // GetCurrSevenDayEx before the SevenDayEx lookup, and the flag goes to mSevernDayListEx.
        CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_UI_PANEL_CONNECT_SUCCESS, null);
        MsgData_sTakeSevenDayAwardResult msg = paramter.msgParameter as MsgData_sTakeSevenDayAwardResult;

        if (msg.result == 0)
        {
            Configs.SevenDayEx sevenday = Configs.CsvLoader.GetRecordSevenDayEx(SevenDaysAwardMgr.Instance.GetCurrSevenDayEx(CurrDay + 1));  // 用Day + 1来获取当天的配置表
            if (sevenday != null)
            {
                MsgData_sUseItemResult result = new MsgData_sUseItemResult();
                result.items = new List<MsgData_sAwardItem>();
                for (int i = 0; i < 2; i++)
                {
                    MsgData_sAwardItem res = new MsgData_sAwardItem();
                    res.itemid = sevenday.dailyawarditem[i];
                    res.itemcnt = sevenday.dailyawardcnt[i];
                    result.items.Add(res);
                    //           2是元宝，1是铜钱
                    if (res.itemid == 2)
                    {
                        DataAnalyser.instance.Coin_Get("七天登陆奖励", DataEvent.DE_YUANBAO, res.itemcnt, 0, MainRole.Instance.yuanbao);

                    }
                    else if (res.itemid == 1)
                    {
                        DataAnalyser.instance.Coin_Get("七天登陆奖励", DataEvent.DE_GOLD, res.itemcnt, 0, MainRole.Instance.money);
                    }
                }

                GetItemTips.SetTipsItem(result.items, "获得物品", null);
            }
            int value = SevenDaysAwardMgr.Instance.mSevernDayListEx.dayFlag;
            value = value | (1 << (msg.day - 1));
            SevenDaysAwardMgr.Instance.mSevernDayListEx.dayFlag = Convert.ToSByte(BitConverter.GetBytes(value)[0]);
        }
        ShowInfo();
        ShowHintSprite();
        return;
    }

    // 服务器返回领取充值奖励结果
    void OnEventSDPayRetEx(GameEvent ge, EventParameter paramter)
    {
        // Ex counterpart of the recharge award handler, writing payFlag of mSevernDayListEx.
        CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_UI_PANEL_CONNECT_SUCCESS, null);
        MsgData_sTakeSevenDayPayResult msg = paramter.msgParameter as MsgData_sTakeSevenDayPayResult;

        if (msg.result == 0)
        {
            Configs.SevenDayEx sevenday = Configs.CsvLoader.GetRecordSevenDayEx(SevenDaysAwardMgr.Instance.GetCurrSevenDayEx(CurrDay + 1));  // 用Day + 1来获取当天的配置表
            if (sevenday != null)
            {
                MsgData_sUseItemResult result = new MsgData_sUseItemResult();
                result.items = new List<MsgData_sAwardItem>();
                for (int i = 0; i < 2; i++)
                {
                    MsgData_sAwardItem res = new MsgData_sAwardItem();
                    res.itemid = sevenday.payawarditem[i];
                    res.itemcnt = sevenday.payawardcnt[i];
                    result.items.Add(res);
                    //           2是元宝，1是铜钱
                    if (res.itemid == 2)
                    {
                        DataAnalyser.instance.Coin_Get("七天充值奖励", DataEvent.DE_YUANBAO, res.itemcnt, 0, MainRole.Instance.yuanbao);

                    }
                    else if (res.itemid == 1)
                    {
                        DataAnalyser.instance.Coin_Get("七天充值奖励", DataEvent.DE_GOLD, res.itemcnt, 0, MainRole.Instance.money);
                    }
                }
                GetItemTips.SetTipsItem(result.items, "获得物品", null);
            }
            int value = SevenDaysAwardMgr.Instance.mSevernDayListEx.payFlag;
            value = value | (1 << (msg.day - 1));
            SevenDaysAwardMgr.Instance.mSevernDayListEx.payFlag = Convert.ToSByte(BitConverter.GetBytes(value)[0]);
        }
        RefeshInfo();
        ShowHintSprite();
        return;
    }

    // 服务器返回数据
    public void OnEventSdDataRetEx(GameEvent ge, EventParameter paramter)
    {
        CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_UI_PANEL_CONNECT_SUCCESS, null);
        ShowInfo();
    }

    /// <summary>
    /// Sends both the base and the Ex seven-day data requests after a recharge, whichever mode is
    /// active.
    /// </summary>
    public void OnEventRechargeSuccess(GameEvent ge, EventParameter paramter)
    {
        // 充值成功后发送消息回去
        NetLogicGame.Instance.sendReqSevenDayInfo();
        NetLogicGame.Instance.sendReqSevenDayInfoEx();
    }

    /// <summary>
    /// Same index-bound dispatch as ShowInfo, except that sub-panels 1 and 2 reload their data
    /// through RefeshData. A panel beyond index 3 is ignored, and a panel missing its expected
    /// component throws on the call.
    /// </summary>
    void RefeshInfo()
    { 
        for(int i=0; i < m_SubPanels.Length; ++i)
        {
            switch(i)
            {
                case 0:
                    m_SubPanels[i].GetComponent<SubPanelTodayWelfare>().ShowInfo();
                    break;
                case 1:
                    m_SubPanels[i].GetComponent<SubPanelMainFuben>().RefeshData();
                    break;
                case 2:
                    m_SubPanels[i].GetComponent<SubPanelEquipStrong>().RefeshData();
                    break;
                case 3:
                    m_SubPanels[i].GetComponent<SubPanelRicharge>().ShowInfo();
                    break;
            }
        }
    }

    /// <summary>
    /// Redraws every sub-panel, relabels sub-toggles 1 and 2 from the selected day's achievePic
    /// columns, swaps the description art by mode, and finishes with the hint sprites.
    /// </summary>
    void ShowInfo()
    {
        for (int i=0; i < m_SubPanels.Length; ++i)
        {
            switch(i)
            {
                case 0:
                    m_SubPanels[i].GetComponent<SubPanelTodayWelfare>().ShowInfo();
                    break;
                case 1:
                    m_SubPanels[i].GetComponent<SubPanelMainFuben>().ShowInfo();
                    break;
                case 2:
                    m_SubPanels[i].GetComponent<SubPanelEquipStrong>().ShowInfo();
                    break;
                case 3:
                    m_SubPanels[i].GetComponent<SubPanelRicharge>().ShowInfo();
                    break;
            }
        }

        SevenDay temp = CsvLoader.GetRecordSevenDay(CurrDay + 1);
        if (temp != null)
        {
            // Each label is set twice, on the plain child and on the one under Checkmark, so the
            // text matches whether or not the toggle is checked.
            this.mSubTogle[1].transform.FindChild("Sprite").GetComponent<UILabel>().text = temp.achievePic_0;
            this.mSubTogle[1].transform.FindChild("Checkmark/Sprite").GetComponent<UILabel>().text = temp.achievePic_0;
            this.mSubTogle[2].transform.FindChild("Sprite").GetComponent<UILabel>().text = temp.achievePic_1;
            this.mSubTogle[2].transform.FindChild("Checkmark/Sprite").GetComponent<UILabel>().text = temp.achievePic_1;
        }

        string newPicname = "QTFL_word";
        bool IsSevenDayEx = SevenDaysAwardMgr.Instance.IsSevenDayEx();
        if(IsSevenDayEx)
        {
            newPicname = "QTFL_wordtwo";
        }
        // MakePixelPerfect resizes the sprite to the native size of the new art.
        this.m_spritedesc.spriteName = newPicname;
        this.m_spritedesc.MakePixelPerfect();

        ShowHintSprite();
    }

    /// <summary>
    /// Lights the hint dots. Day toggles follow ShowHintSpriteByDay. All sub-toggle dots are
    /// cleared first, and one is lit again only if its checks below reach the final SetActive(true)
    /// without a continue.
    /// </summary>
    void ShowHintSprite()
    {
        bool IsSevenDayEx = SevenDaysAwardMgr.Instance.IsSevenDayEx();
        if (IsSevenDayEx)
        {
            for (int i = 0; i < 7; i++)
            {
                this.mTogle[i].transform.FindChild("HintSprite").gameObject.SetActive(SevenDaysAwardMgr.Instance.ShowHintSpriteByDay(i + 1));
            }
            for (int i = 0; i < this.mSubTogle.Length; ++i)
            {
                this.mSubTogle[i].transform.FindChild("HintSprite").gameObject.SetActive(false);
            }

            // Without a row for the selected day, all sub-toggle dots stay off.
            Configs.SevenDayEx sevenday = Configs.CsvLoader.GetRecordSevenDayEx(SevenDaysAwardMgr.Instance.GetCurrSevenDayEx(CurrDay + 1));  // 用Day + 1来获取当天的配置表
            if (sevenday == null)
            {
                return;
            }
            for (int i = 0; i < this.mSubTogle.Length; ++i)
            {
                // Every sub-toggle is skipped while mSevernDayList.today is below
                // GetCurrSevenDayEx(CurrDay).
                if (SevenDaysAwardMgr.Instance.mSevernDayList.today < SevenDaysAwardMgr.Instance.GetCurrSevenDayEx(CurrDay))
                {
                    continue;
                }
                if(i == 0)
                {
                    // The selected day's recharge amount, or 0 when the list is too short.
                    // Example: CurrDay 4 with three entries gives 0.
                    List<uint> dailyRechargeList = SevenDaysAwardMgr.Instance.mSevernDayListEx.dailyrechange;
                    int iVal = 0;
                    if (dailyRechargeList.Count > CurrDay)
                    {
                        iVal = (int)dailyRechargeList[CurrDay];
                    }

                    // No dot once the daily award is taken and the recharge award is either taken
                    // or not yet reachable (amount below paycnt). Example: daily award taken, pay
                    // award not taken, 300 recharged with paycnt 600 gives no dot.
                    if (SevenDaysAwardMgr.Instance.GetDayAwardEx(CurrDay) && (SevenDaysAwardMgr.Instance.GetPayAwardEx(CurrDay) || (iVal < sevenday.paycnt)))
                    {
                        continue;
                    }
                }
                else if(i == 1)
                {
                    // In Ex mode sub-toggles 1 and 2 never light.
                    continue;
                }
                else if(i == 2)
                {
                    continue;
                }
                else if (i == 3)
                {
                    // The bargain dot needs the buy to be unclaimed, VIP level at least
                    // buyviplimit, and yuanbao at least buyprice.
                    if (SevenDaysAwardMgr.Instance.GetBuyEx(CurrDay))
                    {
                        continue;
                    }

                    Configs.SevenDayEx rechargeDayConfig = sevenday;
                    if (rechargeDayConfig.buyviplimit > RENNOTIA.MainRole.Instance.viplevel)
                    {
                        continue;
                    }
                    if (rechargeDayConfig.buyprice > RENNOTIA.MainRole.Instance.yuanbao)
                    {
                        continue;
                    }
                }
                this.mSubTogle[i].transform.FindChild("HintSprite").gameObject.SetActive(true);
            }
        }
        else
        {
            int today = SevenDaysAwardMgr.Instance.mSevernDayList.today;

            for(int i = 0; i < 7; i++)
            {
                // Same day-toggle rule as the Ex branch.
                this.mTogle[i].transform.FindChild("HintSprite").gameObject.SetActive(SevenDaysAwardMgr.Instance.ShowHintSpriteByDay(i + 1));
            }
            for (int i = 0; i < this.mSubTogle.Length; ++i)
            {
                this.mSubTogle[i].transform.FindChild("HintSprite").gameObject.SetActive(false);
            }

            Configs.SevenDay sevenday = Configs.CsvLoader.GetRecordSevenDay(CurrDay + 1);  // 用Day + 1来获取当天的配置表
            if (sevenday == null)
            {
                return;
            }
            for (int i = 0; i < this.mSubTogle.Length; ++i)
            {
                // Days after the current server day get no sub-toggle dots. Example: today 2 and
                // CurrDay 3 skips all of them.
                if (SevenDaysAwardMgr.Instance.mSevernDayList.today < CurrDay)
                {
                    continue;
                }

                if (i == 0)
                {
                    // Same rule as the Ex branch, but compared against the role's total recharge
                    // count instead of a per-day amount.
                    if (SevenDaysAwardMgr.Instance.GetDayAward(CurrDay) && (SevenDaysAwardMgr.Instance.GetPayAward(CurrDay) || (MainRole.Instance.totalrechargecount < sevenday.paycnt)))
                    {
                        continue;
                    }
                }
                else if (i == 1)
                {
                    // Sub-toggle 1 uses achievement group 0 and sub-toggle 2 uses group 1. A null
                    // list means no dot.
                    List<AchieveData> list = AchieveMgr.Instance.GetShowActivityAchieveList(sevenday.achieveGroup[0]);
                    if (list == null)
                    {
                        continue;
                    }
                    // isfinish ends true when the loop meets an achievement whose flag is set and
                    // whose award is not taken, since it breaks before the last-index check. It
                    // ends false when the last entry passes without such a match. An empty list
                    // never enters the loop and leaves it true. Example: three entries where the
                    // second is flagged but unclaimed light the dot.
                    bool isfinish = true;
                    for (int n = 0; n < list.Count; n++)
                    {
                        bool award = AchieveMgr.Instance.GetAward(list[n].id);
                        bool getFlag = AchieveMgr.Instance.GetFlag(list[n].id);
                        if (!award && getFlag != false)
                        {
                            break;
                        }

                        if (n == list.Count - 1)
                        {
                            isfinish = false;
                            break;
                        }
                    }
                    if (!isfinish)
                    {
                        continue;
                    }
                }
                else if (i == 2)
                {
                    List<AchieveData> list = AchieveMgr.Instance.GetShowActivityAchieveList(sevenday.achieveGroup[1]);
                    if (list == null)
                    {
                        continue;
                    }
                    // Same scan as sub-toggle 1, over group 1.
                    bool isfinish = true;
                    for (int n = 0; n < list.Count; n++)
                    {
                        bool award = AchieveMgr.Instance.GetAward(list[n].id);
                        bool getFlag = AchieveMgr.Instance.GetFlag(list[n].id);
                        if (!award && getFlag != false)
                        {
                            break;
                        }

                        if (n == list.Count - 1)
                        {
                            isfinish = false;
                            break;
                        }
                    }
                    if (!isfinish)
                    {
                        continue;
                    }
                }
                else if (i == 3)
                {
                    if (SevenDaysAwardMgr.Instance.GetBuy(CurrDay))
                    {
                        continue;
                    }

                    // Fetches the same row as sevenday again; that row was already checked for
                    // null above.
                    Configs.SevenDay rechargeDayConfig = Configs.CsvLoader.GetRecordSevenDay(CurrDay + 1);
                    if (rechargeDayConfig.buyviplimit > RENNOTIA.MainRole.Instance.viplevel)
                    {
                        continue;
                    }
                    if (rechargeDayConfig.buyprice > RENNOTIA.MainRole.Instance.yuanbao)
                    {
                        continue;
                    }
                }
                this.mSubTogle[i].transform.FindChild("HintSprite").gameObject.SetActive(true);
            }
        }
    }

    void DelayShowTopBar()
    {
        m_CommonTopBar = (CommonTopBar)MainPanelMgr.Instance.ShowDialog("CommonTopBar",true);   // 初始化顶部栏时出现Panel有重新设定获得关闭时会发送消息关闭其他打开的界面,停服修改不打开其他界面
        // InitData runs only after the top bar is opened.
        InitData();
    }
    public override void OnReturnPrePanel(bool hasEffect)
    {
        // hasEffect is ignored; the manager is always asked to return with true.
        MainPanelMgr.Instance.ReturnPrePanel(true);
    }

    public override string getPanelName()
    {
        // Panel title handed to the panel system.
        return "七天福利";
    }
}
