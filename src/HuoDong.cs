/*
 * Builds and refreshes a scrollable grid of activity entries. Awake clears the grid except its
 * LocalItem placeholders, sorts the Activity table by order, and creates one HuoDongItem per
 * top-level activity, placing each on a matching placeholder position. OnEnable recomputes every
 * entry's schedule text, level lock, effect and hint sprite from the records and managers. It then
 * registers three event listeners and sends the matching network requests. The handlers turn on
 * the hints of entries 5 and 3, and set or clear the hint of entry 4. Clicks come back through
 * onItemClick, and returning to the main UI waits for the top bar's leave animation.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Configs;
using RENNOTIA;

public class HuoDong : PanelBase
{
    /// <summary>
    /// Parent of the generated entries. Children named LocalItem are kept as placeholders, and the
    /// three data handlers skip them.
    /// </summary>
    public UIGrid m_Grid;
    public UIScrollView m_ScrollView;
    private CsvTable m_HuoDongTable;
    /// <summary>
    /// Position anchors: the n-th created entry takes the world position of m_LocalItems[n], so
    /// this array needs at least as many elements as there are shown activities.
    /// </summary>
    public GameObject[] m_LocalItems;
    /// <summary>
    /// Entries created in Awake, in sorted order. OnEnable refreshes exactly these.
    /// </summary>
    private List<HuoDongItem> m_ItemScriptList = new List<HuoDongItem>();
    /// <summary>
    /// When this is true on enable, the view is moved two cells along and the flag is cleared, so
    /// it affects a single opening only.
    /// </summary>
    public static bool sJumpLast = false;

    /// <summary>
    /// Assigned by DelayShowTopBar 0.1 s after enable. OnReturnPrePanel uses it to play the leave
    /// animation.
    /// </summary>
    private CommonTopBar m_CommonTopBar;

    public override void Init()
    {
        base.Init();
    }

    public override void Show(bool enable)
    {
        base.Show(enable);
    }

    public override void Hide(bool disable)
    {
        base.Hide(disable);
    }


    /// <summary>
    /// Invoked from OnEnable, so the shared top bar dialog appears a tenth of a second after the
    /// panel; its reference is kept for the return animation.
    /// </summary>
    void DelayShowTopBar()
    {

        m_CommonTopBar = MainPanelMgr.Instance.ShowDialog("CommonTopBar", true) as CommonTopBar;
    }


    /// <summary>
    /// Plays the top bar's leave animation first, then shows the main UI after
    /// PanelMainUI.ANIM_TIME seconds so the animation can run before the switch.
    /// </summary>
    public override void OnReturnPrePanel(bool hasEffect)
    {
        m_CommonTopBar.playLeaveAnimation();
        Invoke("DelayReturn", PanelMainUI.ANIM_TIME);
    }




    void DelayReturn()
    {
        PanelMgr.ShowPanel("PanelMainUI", true);

    }


    /// <summary>
    /// Builds the entries once per instance; later enables only refresh them.
    /// </summary>
    void Awake()
    {
        var Childs = m_Grid.GetChildList();
        Transform[] TempTransArray = Childs.ToArray();

        if (TempTransArray != null)
        {
            // Removes leftover entries from the grid, keeping only the LocalItem placeholders
            // whose positions are reused below.
            for (int i = 0; i != TempTransArray.Length; i++)
            {
                if (TempTransArray[i].name != "LocalItem")
                {
                    Destroy(TempTransArray[i].gameObject);
                }
            }

        }

        // The loops below reorder this table's mList in place by ascending order.
        m_HuoDongTable = CsvMgr.Instance.getTable("Activity");
        //按order排序
        for (int i = m_HuoDongTable.mList.Count; i > 0; i--)
        {
            for (int j = 0; j < i - 1; j++)
            {
                BaseCSVObject obj1 = m_HuoDongTable.mList[j] as BaseCSVObject;
                BaseCSVObject obj2 = m_HuoDongTable.mList[j + 1] as BaseCSVObject;
                Configs.Activity Activity1 = obj1 as Configs.Activity;
                Configs.Activity Activity2 = obj2 as Configs.Activity;
                // Entries swap only on a strictly greater order, so equal orders keep their table
                // sequence. Example: orders 3,1,2 become 1,3,2 and then 1,2,3 in the first pass;
                // later passes find nothing to swap.
                if (Activity1.order > Activity2.order)
                {
                    object t = m_HuoDongTable.mList[j+1];
                    m_HuoDongTable.mList[j + 1] = m_HuoDongTable.mList[j];
                    m_HuoDongTable.mList[j] = t;
                }
            }
        }

        m_ItemScriptList.Clear();
        // localNum counts the created entries and indexes m_LocalItems.
        int localNum = 0;
        for (int i = 0; i < m_HuoDongTable.mList.Count; ++i)
        {
            BaseCSVObject company = m_HuoDongTable.mList[i] as BaseCSVObject;

            Configs.Activity Activity = company as Configs.Activity;

            // Only records with parentID 0 and a nonzero order get an entry.
            if (Activity.parentID != 0 || Activity.order == 0)
                continue;

            GameObject ActivityInstance = NGUITools.AddChild(m_Grid.gameObject,
                   CoreEntry.gResLoader.Load("UI/Prefabs/HuoDong/HuoDongItem", 0f, string.Empty, true) as GameObject);

            // Example: the third shown activity (localNum 2) sits at m_LocalItems[2], whatever its
            // position in the table.
            ActivityInstance.transform.position = m_LocalItems[localNum].transform.position;
            localNum++;


            HuoDongItem item = ActivityInstance.GetComponent<HuoDongItem>();
            item.m_HuoDong = this;
            // icon is the unlocked sprite; OnEnable swaps it for a lock sprite when the role's
            // level is too low and restores it afterwards.
            item.m_SpriteIcon.spriteName = Activity.icon;
            item.m_SpriteName.spriteName = Activity.iconClose;
            item.m_Id = Activity.id;
            // Names look like HuoDongItem5, which never equals LocalItem, so the handlers treat
            // them as real entries.
            item.name = "HuoDongItem" + item.m_Id;
            item.m_SpriteHint.gameObject.SetActive(false);
            m_ItemScriptList.Add(item);

            // A missing effect only logs and skips the attachment. The entry stays in
            // m_ItemScriptList with m_Effect null, and OnEnable null-checks that field.
            GameObject effect = (GameObject)CoreEntry.gResLoader.Load(Activity.effectPath, 0f, string.Empty, true);
            if (effect == null)
            {
                RENNOTIA.LogMgr.UnityError("特效路径" + Activity.effectPath + "有问题");
                continue;
            }
            item.m_Effect = NGUITools.AddChild(ActivityInstance, effect);
        }
    }

    void OnEnable()
    {
        // Scrolls back to the start on every opening; sJumpLast below may then move the view.
        m_ScrollView.ResetPosition();
        System.DateTime now = System.DateTime.Now;
        System.TimeSpan TodayCountTime = now.TimeOfDay;
        UnityEngine.Debug.Log(TodayCountTime.Hours + ":" + System.DateTime.Now.TimeOfDay.Minutes);

        Invoke("DelayShowTopBar", 0.1f);


        for (int i = 0; i != m_ItemScriptList.Count; i++)
        {
            HuoDongItem item = m_ItemScriptList[i];
            // Re-reads the record by id on every enable, so the text tracks the current clock and
            // level.
            Configs.Activity Activity = CsvLoader.GetRecordActivity(item.m_Id);
            // Hints are reset on every enable. The checks below and the network handlers turn them
            // back on.
            item.m_SpriteHint.gameObject.SetActive(false);

            bool isOpen = false;
            // Seconds since local midnight by the device clock. Each window's start and close are
            // both inclusive. Example: 15:00 gives 54000.
            int timeSec = (int)(System.DateTime.Now.TimeOfDay.TotalSeconds);
            for (int j = 0; j < Activity.startHour.Length; j++)
            {
                // Example: a window from 10:00 to 12:00 spans 36000 to 43200 seconds.
                int timeSec1 = Activity.startHour[j] * 3600 + Activity.startMin[j] * 60;
                int timeSec2 = Activity.closeHour[j] * 3600 + Activity.closeMin[j] * 60;
                if (timeSec >= timeSec1 && timeSec <= timeSec2)
                {
                    item.m_LabelDesc.text = "[FFDE00]" + Activity.desc;
                    isOpen = true;
                    break;
                }
            }

            // When no window contains the current time, the next upcoming window is shown. This
            // branch reads indexes 0 and 1 regardless of array length, so records need at least
            // two windows. Example with 10:00-12:00 and 20:00-22:00: at 08:00 the first is shown;
            // at 15:00 the second is shown (54000 ≤ 72000); at 23:00 the first is shown again.
            if (isOpen == false)
            {
                int timeSec1 = Activity.startHour[0] * 3600 + Activity.startMin[0] * 60;
                int timeSec2 = Activity.startHour[1] * 3600 + Activity.startMin[1] * 60;
                if (timeSec <= timeSec1)
                {
                    item.m_LabelDesc.text = string.Format("[FFF55C]{0}:{1} - {2}:{3}", Activity.startHour[0].ToString("00"),
                        Activity.startMin[0].ToString("00"), Activity.closeHour[0].ToString("00"), Activity.closeMin[0].ToString("00"));
                }
                else if (timeSec <= timeSec2)
                {
                    item.m_LabelDesc.text = string.Format("[FFF55C]{0}:{1} - {2}:{3}", Activity.startHour[1].ToString("00"),
                        Activity.startMin[1].ToString("00"), Activity.closeHour[1].ToString("00"), Activity.closeMin[1].ToString("00"));
                }
                else
                {
                    item.m_LabelDesc.text = string.Format("[FFF55C]{0}:{1} - {2}:{3}", Activity.startHour[0].ToString("00"),
                        Activity.startMin[0].ToString("00"), Activity.closeHour[0].ToString("00"), Activity.closeMin[0].ToString("00"));
                }
            }


            // The level lock runs after the time text and overwrites it, sets the lock sprite and
            // hides the effect. Otherwise the unlocked icon and effect are restored, undoing a
            // lock left from an earlier enable.
            if (MainRole.Instance.level < Activity.level)
            {
                item.m_LabelDesc.text = ("[FFDE00]" + Activity.level.ToString() + "级开放");
                item.m_SpriteIcon.spriteName = "HD_wkq";
                if (item.m_Effect != null)
                    item.m_Effect.SetActive(false);
            }
            else
            {
                item.m_SpriteIcon.spriteName = Activity.icon;

                if (item.m_Effect != null)
                    item.m_Effect.SetActive(true);
            }


            if (Activity.id == 1)
            {  //竞技场 提示
                // Remaining arena attempts are 5 plus bought minus used. Example: buytimes 1 and
                // times 4 give 2, so the hint shows if the level is met.
                if (5 + ArenaMgr.Instance.m_ArenaState.buytimes - ArenaMgr.Instance.m_ArenaState.times > 0 && MainRole.Instance.level >= Activity.level)
                {
                    item.m_SpriteHint.gameObject.SetActive(true);
                }
            }
            else if (Activity.id == 2)
            {  //宝库提示
                if (DuoBaoMgr.Instance.CheckAllBookParts()
                    || DuoBaoMgr.Instance.GetDuoBaoPointHint())     //抢劫提示
                {
                    item.m_SpriteHint.gameObject.SetActive(true);
                }
            }
            else if (Activity.id == 17)
            {   // 世界boss
                if (WorldBossDataMGr.Instance.IsGetAward())
                {
                    item.m_SpriteHint.gameObject.SetActive(true);
                }
            }
            else if (Activity.id == 18)
            {  // 副本冲关
                if (FbPassMgr.Instance.ConquerState.state == 0)
                {
                    item.m_SpriteHint.gameObject.SetActive(true);
                }
            }
        }

        // Each listener is added before its request is sent, so a reply always finds a handler.
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_ZHENGZHANTIANXIA_DATA, onGetZhengZhanData);
        NetLogicGame.Instance.sendReqZhengzhantianxiaData();

        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_RICHANGFUBEN_DATA, OnEvent_RICHANGFUBEN_DATA);
        NetLogicGame.Instance.sendReqRichangfubenData();

        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_WANGZHEBAYE_DATA, OnNetWangZheData);
        NetLogicGame.Instance.sendReqWangzhebayeData();

        if (sJumpLast)
        {
            // Moves the content by two cell widths along negative x, then clamps it inside the
            // scroll bounds.
            m_ScrollView.MoveRelative(new Vector3(-m_Grid.cellWidth * 2, 0));
            m_ScrollView.RestrictWithinBounds(true, m_ScrollView.canMoveHorizontally, m_ScrollView.canMoveVertically);
        }

        sJumpLast = false;

        // Notifies the guide system 0.2 s after enable, later than the top bar.
        Invoke("OnTweenFinish", 0.2f);
    }

    private void OnTweenFinish()
    {
        GuidDataMgr.SendMsgToGuideMgr("HuoDong");
    }

    /// <summary>
    /// Removes exactly the three listeners added in OnEnable, so a hidden panel ignores these
    /// replies.
    /// </summary>
    private void OnDisable()
    {
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_ZHENGZHANTIANXIA_DATA, onGetZhengZhanData);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_RICHANGFUBEN_DATA, OnEvent_RICHANGFUBEN_DATA);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_WANGZHEBAYE_DATA, OnNetWangZheData);
    }



    /***
     * 
     * 战役（正战天下、每日副本、王者霸业）
    ***/
    //征战天下返回
    public void onGetZhengZhanData(GameEvent ge, EventParameter parameter)
    {
        MsgData_sZhengzhantianxiaData msgInfo = parameter.msgParameter as MsgData_sZhengzhantianxiaData;

        // Level gate on activity 5. Below that level, no hint is added.
        Activity record = CsvLoader.GetRecordActivity(5);
        if (MainRole.Instance.level < record.level)
        {
            return;
        }

        // Global configure record 1 holds the attempt caps compared below.
        GlobalConfigure gl = CsvLoader.GetRecordGlobalConfigure(1);

        var childs = m_Grid.GetChildList();
        Transform[] TempTransArray = childs.ToArray();
        HuoDongItem item = null;

        if (TempTransArray != null)
        {
            for (int i = 0; i != TempTransArray.Length; i++)
            {
                if (TempTransArray[i].name == "LocalItem")
                    continue;
                item = TempTransArray[i].gameObject.GetComponent<HuoDongItem>();
                item.name = "HuoDongItem" + item.m_Id;

                // Entry 5 combines four records (6, 7, 9 and 16). Its hint turns on if any
                // unlocked one has total attempts below its cap, or is open today by its week
                // table with attempts below the cap.
                if (item.m_Id == 5)
                {

                    {  //宫城略数据
                        Activity activity = CsvLoader.GetRecordActivity(6);
                        if (activity.level <= MainRole.Instance.level)
                        {
                            if (msgInfo.gongchenglueditimes_total < gl.GongChengTimes)
                            {
                                item.m_SpriteHint.gameObject.SetActive(true);
                            }
                            // week is indexed by the server's DayOfWeek, from Sunday 0 to Saturday
                            // 6; a value of 1 marks an open day.
                            if (activity.week[(int)MainRole.Instance.GetServerCurTime().DayOfWeek] == 1
                                && msgInfo.gongchenglueditimes < gl.GongChengTimes)
                            { //本周开启
                                item.m_SpriteHint.gameObject.SetActive(true);
                            }
                        }
                    }
                    {  //讨伐群雄数据
                        Activity activity = CsvLoader.GetRecordActivity(7);
                        if (activity.level <= MainRole.Instance.level)
                        {
                            if (msgInfo.taofaqunxiongtimes_total < gl.TaoFaTimes)
                            {
                                item.m_SpriteHint.gameObject.SetActive(true);
                            }
                            if (activity.week[(int)MainRole.Instance.GetServerCurTime().DayOfWeek] == 1
                                && msgInfo.taofaqunxiongtimes < gl.TaoFaTimes)
                            { //本周开启
                                item.m_SpriteHint.gameObject.SetActive(true);
                            }
                        }
                    }
                    {  //援征辽东数据
                        Activity activity = CsvLoader.GetRecordActivity(9);
                        if (activity.level <= MainRole.Instance.level)
                        {
                            if (msgInfo.yuanzhengliaodongtimes_total < gl.YuanZhengTimes)
                            {
                                item.m_SpriteHint.gameObject.SetActive(true);
                            }
                            if (activity.week[(int)MainRole.Instance.GetServerCurTime().DayOfWeek] == 1
                                && msgInfo.yuanzhengliaodongtimes < gl.YuanZhengTimes)
                            { //本周开启
                                item.m_SpriteHint.gameObject.SetActive(true);
                            }
                        }
                    }
                    {  //机关谜阵数据
                        Activity activity = CsvLoader.GetRecordActivity(16);
                        if (activity.level <= MainRole.Instance.level)
                        {
                            if (msgInfo.jiguanmizhentimes_total < gl.JiGuanTimes)
                            {
                                item.m_SpriteHint.gameObject.SetActive(true);
                            }
                            if (activity.week[(int)MainRole.Instance.GetServerCurTime().DayOfWeek] == 1
                                && msgInfo.jiguanmizhentimes < gl.JiGuanTimes)
                            { //本周开启
                                item.m_SpriteHint.gameObject.SetActive(true);
                            }
                        }
                    }
                    // Stops after entry 5. This handler only turns the hint on and relies on
                    // OnEnable's reset to clear it.
                    break;
                }
            }
        }

    }

    //每日副本返回
    public void OnEvent_RICHANGFUBEN_DATA(GameEvent gevent, EventParameter param)
    {

        MsgData_sRichangfubenData msgInfo = param.msgParameter as MsgData_sRichangfubenData;

        // Level gate on activity 3.
        Activity record = CsvLoader.GetRecordActivity(3);
        if (MainRole.Instance.level < record.level)
        {
            return;
        }

        GlobalConfigure gl = CsvLoader.GetRecordGlobalConfigure(1);

        var Childs = m_Grid.GetChildList();
        Transform[] TempTransArray = Childs.ToArray();
        HuoDongItem item = null;

        if (TempTransArray != null)
        {
            for (int i = 0; i != TempTransArray.Length; i++)
            {
                if (TempTransArray[i].name == "LocalItem")
                    continue;
                item = TempTransArray[i].gameObject.GetComponent<HuoDongItem>();
                item.name = "HuoDongItem" + item.m_Id;

                if (item.m_Id == 3)
                {
                    // The hint shows while attempts remain. Example: a cap of 3 with times 2
                    // leaves 1.
                    if (gl.richangfubentimes - msgInfo.times > 0)
                    {
                        item.m_SpriteHint.gameObject.SetActive(true);
                    }
                    break;
                }
            }
        }

    }

    /***
     * 
     * 王者霸业
    ***/
    /**
     * 消息处理：王者霸业数据返回
     */
    public void OnNetWangZheData(GameEvent ge, EventParameter paramter)
    {

        MsgData_sWangzhebayeData info = paramter.msgParameter as MsgData_sWangzhebayeData;

        // Level gate on activity 4.
        Activity record = CsvLoader.GetRecordActivity(4);
        if (MainRole.Instance.level < record.level)
        {
            return;
        }

        var Childs = m_Grid.GetChildList();
        Transform[] TempTransArray = Childs.ToArray();
        HuoDongItem item = null;

        if (TempTransArray != null)
        {
            for (int i = 0; i != TempTransArray.Length; i++)
            {
                if (TempTransArray[i].name == "LocalItem")
                    continue;
                item = TempTransArray[i].gameObject.GetComponent<HuoDongItem>();
                item.name = "HuoDongItem" + item.m_Id;

                if (item.m_Id == 4)
                {
                    GlobalConfigure global = CsvMgr.GetGlobalConfig() as GlobalConfigure;
                    // Unlike the other handlers, this one both sets and clears the hint. It is
                    // hidden when used attempts reach bought plus wzbyTimes. Example: wzbyTimes 5
                    // and buytimes 1 hide it at times 6 and show it at times 4.
                    if (info.times >= info.buytimes + global.wzbyTimes)
                    {
                        item.m_SpriteHint.gameObject.SetActive(false);
                    }
                    else
                    {
                        item.m_SpriteHint.gameObject.SetActive(true);
                    }
                    break;
                }
            }
        }

    }

    void Start()
    {
      


    }


    /// <summary>
    /// Reached from HuoDongItem.onClick with the entry's id. Below the record's level it only shows
    /// a tip; otherwise it opens the panel named in the record.
    /// </summary>
    public void onItemClick(int id)
    {
        Configs.Activity data = CsvLoader.GetRecordActivity(id);
        if (MainRole.Instance.level < data.level)
        {
            Tips.SetTipsText("等级不足", "onItemClick");
            return;
        }

        PanelMgr.ShowPanel(data.panelName, true);
    }

    public override string getPanelName()
    {
        return "战役";
    }

}
