/*
 * Runs a two-tab panel that lists either daily tasks with an activity progress bar or
 * achievements, and handles their reward and go-to buttons. Show registers three event listeners
 * and calls StartTweenScale, which hides every list container. OnWindowShowFinish then syncs the
 * toggles to mDailyTaskType and calls InitData to show and fill the current tab. Each button first
 * runs an instance callback that either starts the connection wait or notifies the guide manager,
 * then a static handler that sends the reward request or navigates. Server replies end the wait,
 * rebuild the lists and show the reward popup, and Hide removes the listeners.
 */
using System;
using System.Collections.Generic;
using Configs;
using RENNOTIA;
using UnityEngine;

/// <summary>
/// 日常任务显示界面
/// </summary>
public class DailyTaskPanel : PanelBase
{
    /// <summary>
    /// 活跃度奖励显示滚动视口
    /// </summary>
    public UIScrollView mActiveScrollView;

    /// <summary>
    /// 活跃度奖励显示Grid，是A3的前身吧，Grid=XKright？
    /// </summary>
    public UIGrid mActiveGrid;

    /// <summary>
    /// 日常任务显示滚动视口
    /// </summary>
    public UIScrollView mDailyTaskScrollView;

    /// <summary>
    /// 日常任务显示grid,是A3的前身吧
    /// </summary>
    public UIGrid mDailyTaskGrid;

    /// <summary>
    /// 日常barBtn
    /// </summary>
    public UIToggle mDailyToggle;

    /// <summary>
    /// 成就barBtn
    /// </summary>
    public UIToggle mAchievementToggle;

    /// <summary>
    /// 全屏幕背景点击lion
    /// </summary>
    public GameObject mBackground;

    /// <summary>
    /// 日常的红色气泡
    /// </summary>
    public GameObject mDailyHintSprite;

    /// <summary>
    /// 主线的红色气泡
    /// </summary>
    public GameObject mActiveHintSprite;

    /// <summary>
    /// 活跃度进度条脚本
    /// </summary>
    public DailyTaskActiveProgress mDailyTaskActiveProgress;

    /// <summary>
    /// 日常任务类型
    /// </summary>
    private Enum_DailyTask mDailyTaskType = Enum_DailyTask.DailyTask_daily;

    /// <summary>
    /// 活跃度DargParent，吧原来XKright:Right分开
    /// </summary>
    public DragParent mActiveDragParent;

    /// <summary>
    /// 日常任务DargParent，吧原来XKright:Right分开
    /// </summary>
    public DragParent mDailyTaskDragParent;

    /// <summary>
    /// Item组
    /// </summary>
    private List<DailyTaskItem> mCacheItem = new List<DailyTaskItem>();

    /// <summary>
    /// 拿到第一级的顶部页
    /// </summary>
    private CommonTopBar m_CommonTopBar;

    /// <summary>
    /// Enum_DailyTask
    /// </summary>
    private enum Enum_DailyTask
    {
        /// <summary>
        /// DailyTask_daily
        /// </summary>
        DailyTask_daily = 0,

        /// <summary>
        /// DailyTask_Achievement
        /// </summary>
        DailyTask_Achievement
    }

    /// <summary>
    /// 开始动画
    /// </summary>
    public void StartTweenScale()
    {
        // Every container is turned off first; InitData, reached through OnWindowShowFinish, turns
        // back on only the ones the current tab uses.
        SetItemShowEnable(mActiveScrollView.gameObject.transform, false);
        SetItemShowEnable(mDailyTaskScrollView.gameObject.transform, false);
        SetItemShowEnable(mDailyTaskActiveProgress.gameObject.transform, false);
        OnWindowShowFinish();
    }

    /// <summary>
    /// 初始化完成_一个Item初始化完成后补上状态显示
    /// </summary>
    private void OnWindowShowFinish()
    {
        // Sets both value and startsActive so each toggle's current and starting state match
        // mDailyTaskType; the daily toggle is on exactly when the achievement toggle is off.
        mAchievementToggle.value = !(mDailyTaskType == Enum_DailyTask.DailyTask_daily);
        mAchievementToggle.startsActive = !(mDailyTaskType == Enum_DailyTask.DailyTask_daily);
        mDailyToggle.value = mDailyTaskType == Enum_DailyTask.DailyTask_daily;
        mDailyToggle.startsActive = (mDailyTaskType == Enum_DailyTask.DailyTask_daily);

        InitData();
        // Notifies the guide manager with this panel's name once the lists have been requested.
        GuidDataMgr.SendMsgToGuideMgr("DailyTaskPanel");
    }

    /// <summary>
    /// 对活跃度和日常的数据进行初始化
    /// </summary>
    public void InitData()
    {
        // sdata is true on the daily tab, which shows the daily list and progress bar and hides
        // mActiveScrollView, the view holding achievements. The achievement tab does the reverse.
        bool sdata = mDailyTaskType == Enum_DailyTask.DailyTask_daily;

        // Both scroll views return to their start position, so switching tabs shows the top of
        // each list.
        mActiveScrollView.ResetPosition();
        mDailyTaskScrollView.ResetPosition();
        SetItemShowEnable(mActiveScrollView.transform, !sdata);
        SetItemShowEnable(mDailyTaskScrollView.transform, sdata);
        SetItemShowEnable(mDailyTaskActiveProgress.transform, sdata);

        // Literal 0 converts to any enum in C#, and 0 is DailyTask_daily, so this is the same test
        // as sdata.
        if (mDailyTaskType == 0)
        {
            InitDailyTaskData();
        }
        else
        {
            InitAchievementData();
        }

        // Red dots are recomputed after every rebuild, and the reward replies also call InitData.
        refshHintSprite();
    }

    /// <summary>
    /// 初始化成就任务数据
    /// </summary>
    public void InitAchievementData()
    {
        // Each achievement record becomes one DailyItemData holding its id in mId, the record
        // itself in ConfigData and the achievement button callbacks. An empty list gives an empty
        // dataGroup.
        List<AchieveData> allAchieveData = AchieveMgr.Instance.GetShowAchieveList();

        //// 缓存一个GameObject
        var itemObj = (GameObject)CoreEntry.gResLoader.Load("UI/Prefabs/DailyTask/DailyTaskItem");

        List<object> dataGroup = new List<object>();

        CommonTools.ApplyAllItem<AchieveData>(
                                        allAchieveData,
                                        (C) =>
                                        {
                                            dataGroup.Add(
                                                          new DailyItemData()
                                                          {
                                                              GoBtnCallBack = OnAchieveActioinBtnCallback,
                                                              GetItemCallBack = OnAchieveItemBtn,
                                                              mId = C.id,
                                                              ConfigData = C
                                                          });
                                        });

        // The prefab and wrapped data go to the achievement DragParent with the same other
        // arguments the daily list uses.
        mActiveDragParent.Init(itemObj, 8, dataGroup, 0, 125, 1, true, false, false);
    }

    /// <summary>
    /// 初始化日常任务数据
    /// </summary>
    public void InitDailyTaskData()
    {
        // Daily entries are plain task ids: ConfigData holds the id, isDailyItemData marks the
        // entry as daily, and mId keeps its default.
        var dailyTaskId = DailyTaskMgr.Instance.GetShowDailyTaskList();

        //// 缓存一个GameObject
        var itemObj = (GameObject)CoreEntry.gResLoader.Load("UI/Prefabs/DailyTask/DailyTaskItem");

        List<object> dataGroup = new List<object>();

        CommonTools.ApplyAllItem<int>(
                                    dailyTaskId,
                                    (C) =>
                                    {
                                        dataGroup.Add(
                                                      new DailyItemData()
                                                      {
                                                          isDailyItemData = true,
                                                          GoBtnCallBack = OnActioinBtnCallback,
                                                          GetItemCallBack = OnItemBtn,
                                                          ConfigData = C
                                                      });
                                    });

        // The progress bar is re-initialised on every daily rebuild, before the list is handed to
        // its DragParent.
        mDailyTaskActiveProgress.Init();

        //// 显示滚动条
        mDailyTaskDragParent.Init(itemObj, 8, dataGroup, 0, 125, 1, true, false, false);
    }

    /// <summary>
    /// 初始化Item实例化组
    /// </summary>
    /// <param name="itemCount">
    /// Item数量
    /// </param>
    /// <param name="parentRoot">
    /// 需要设置的父物体
    /// </param>
    private void InitItemInstanceGroup(int itemCount, GameObject parentRoot)
    {
        CommonTools.ApplyAllItem<DailyTaskItem>(mCacheItem, (C) =>
        {
            C.transform.parent = parentRoot.transform;
            C.RefrenceDragScrollView();
        });

        for (var i = mCacheItem.Count; i < itemCount; ++i)
        {
            var itemGameObj = NGUITools.AddChild(parentRoot,
                                                 (GameObject)CoreEntry.gResLoader.Load("UI/Prefabs/DailyTask/DailyTaskItem"));
            itemGameObj.name = string.Format("DailyTaskItem{0}", i);
            var dailyTaskItem = itemGameObj.GetComponent<DailyTaskItem>();
            dailyTaskItem.mActionbutton.name = string.Format("DailyTaskItemAction{0}", i);
            mCacheItem.Add(dailyTaskItem);
        }
    }

    /// <summary>
    /// 成就任务预留回调函数
    /// </summary>
    /// <param name="index">
    /// 任务CfgID
    /// </param>
    public void OnAchieveActioinBtnCallback(int index)
    {
        // GetFlag true means the static handler will send an award request, so the connection wait
        // starts here to match the CONNECT_SUCCESS trigger in OnEvent_ACHIEVE_GETAWARD. Otherwise
        // the guide manager is told about the main UI.
        bool flag = AchieveMgr.Instance.GetFlag(index);

        if (flag)
        {
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_UI_PANEL_CONNECT_START, null);
        }
        else
        {
            OnReturn();
        }

        OnAchieveActioinBtn(index);
    }

    /// <summary>
    /// 成就任务回调函数
    /// </summary>
    /// <param name="index">
    /// 任务CfgID
    /// </param>
    public static void OnAchieveActioinBtn(int index)
    {
        // Static, so it can run without a panel. With GetFlag true it requests the award,
        // narrowing the id to ushort. Otherwise it looks up the achievement config and goes to
        // gotopage, but if the record's level is above the player's level it shows only a tip. A
        // missing record skips both the check and the navigation but still logs.
        var flag = AchieveMgr.Instance.GetFlag(index);
        if (flag)
        {
            NetLogicGame.Instance.sendGetAchieveAward((ushort)index, 1);
            LogMgr.DebugLog(string.Format("领取{0}", index.ToString()));
        }
        else
        {
            var configData = CsvLoader.GetRecordAchieve(index);
            if (null != configData)
            {
                if (configData.level > MainRole.Instance.level)
                {
                    Tips.SetTipsText("等级不足" ,"OnAchieveActioinBtn");
                    return;
                }

                AchieveMgr.Instance.OnGoToActiveTarget(configData.gotopage);
            }

            LogMgr.DebugLog(string.Format("前往{0}", index.ToString()));
        }
    }

    /// <summary>
    /// 成就任务内步按钮回调预留接口
    /// </summary>
    /// <param name="index">
    /// </param>
    private void OnAchieveItemBtn(int index)
    {
    }

    /// <summary>
    /// 日常任务预留回调函数
    /// </summary>
    /// <param name="index">
    /// </param>
    public void OnActioinBtnCallback(int index)
    {
        // Mirrors OnActioinBtn. The wait starts only when GetAward is false and GetFlag is true,
        // the one case where that handler sends a request; every other case sends the guide
        // message instead.
        if (!DailyTaskMgr.Instance.GetAward((byte)index))
        {
            if (DailyTaskMgr.Instance.GetFlag((byte)index))
            {
                CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_UI_PANEL_CONNECT_START, null);
            }
            else
            {
                OnReturn();
            }
        }
        else
        {
            OnReturn();
        }

        OnActioinBtn(index);
    }

    /// <summary>
    /// 日常任务回调函数
    /// </summary>
    /// <param name="index">
    /// 任务CfgID
    /// </param>
    public static void OnActioinBtn(int index)
    {
        //// 自上而下的判断，医院领取奖励还是前往
        if (!DailyTaskMgr.Instance.GetAward((byte)index))
        {
            // Returning here is the only way to skip navigation; when GetAward is true or GetFlag
            // is false, the code falls through to the task's gotopage. Ids are cast to byte, so
            // they are expected in 0 to 255, and 300 would become 44.
            if (DailyTaskMgr.Instance.GetFlag((byte)index))
            {
                NetLogicGame.Instance.sendDailyTaskGetAward((byte)index);
                return;
            }
        }

        // A missing config record skips navigation, but the log line still runs.
        var configData = CsvLoader.GetRecordDailyTask(index);
        if (null != configData)
        {
            AchieveMgr.Instance.OnGoToActiveTarget(configData.gotopage);
        }

        LogMgr.DebugLog(string.Format("前往{0}", index.ToString()));
    }

    /// <summary>
    /// 日常任务内步按钮回调预留接口
    /// </summary>
    /// <param name="index">
    /// </param>
    private void OnItemBtn(int index)
    {
        // Only logs; this callback starts no request or navigation.
        LogMgr.DebugLog(string.Format("领取{0}", index.ToString()));
    }

    /// <summary>
    /// Grid排序的手动指定
    /// </summary>
    /// <param name="a">
    /// 排序的Item名字1
    /// </param>
    /// <param name="b">
    /// 排序的Item名字2
    /// </param>
    /// <returns>
    /// 排序的方式
    /// </returns>
    public static int SortByName(Transform a, Transform b)
    {
        // Orders items by the number after the DailyTaskItem prefix, so DailyTaskItem3 sorts
        // before DailyTaskItem12, the reverse of plain string order. A suffix that fails to parse
        // leaves 0, so such names sort with item 0.
        var nameA = a.name.Replace("DailyTaskItem", string.Empty);
        var nameB = b.name.Replace("DailyTaskItem", string.Empty);
        int intA = 0;
        int intB = 0;
        int.TryParse(nameA, out intA);
        int.TryParse(nameB, out intB);
        var result = intA.CompareTo(intB);
        return result;
    }

    /// <summary>
    /// Awake Mono函数
    /// </summary>
    private void Awake()
    {
        // Click handlers are added once per instance here rather than in Show, so repeated Show
        // calls do not stack them.
        UIEventListener.Get(mDailyToggle.gameObject).onClick += OnDailyToggle;
        UIEventListener.Get(mAchievementToggle.gameObject).onClick += OnAchievementToggle;
        // The grid uses onCustomSort only while sorting is Custom.
        mActiveGrid.onCustomSort = SortByName;
        mActiveGrid.sorting = UIGrid.Sorting.Custom;
    }

    /// <summary>
    ///  显示
    /// </summary>
    /// <param name="active">被动</param>
    public override void Show(bool active)
    {
        // Each listener added here has a matching RemoveListener in Hide, so Show and Hide are
        // expected to alternate.
        CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_DAILYTASK_GETAWARD, OnEvent_DAILYTASK_GETAWARD);
        CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_ACHIEVE_GETAWARD, OnEvent_ACHIEVE_GETAWARD);
        CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_Guide_GetItem_Hide, OnGuildGetItemHide);
        StartTweenScale();
        refshHintSprite();
        base.Show(true);
        SetRendereActive(true);

      // The top bar is kept because Hide calls Hide on it, so Hide expects Show to have run first.
      m_CommonTopBar=(CommonTopBar)MainPanelMgr.Instance.ShowDialog("CommonTopBar",false, 450);
    }

    /// <summary>
    /// 隐藏
    /// </summary>
    /// <param name="disable">失效</param>
    public override void Hide(bool disable)
    {
        CoreEntry.gEventMgr.RemoveListener(RENNOTIA.GameEvent.GE_MSG_DAILYTASK_GETAWARD, OnEvent_DAILYTASK_GETAWARD);
        CoreEntry.gEventMgr.RemoveListener(RENNOTIA.GameEvent.GE_MSG_ACHIEVE_GETAWARD, OnEvent_ACHIEVE_GETAWARD);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_Guide_GetItem_Hide, OnGuildGetItemHide);
        ////史诗碎片活动领取活跃度显示需要
        if(MainPanelMgr.Instance.CurPanelName!= null && MainPanelMgr.Instance.CurPanelName.Equals("BaowuOperatingActivityPanel"))
        {
            NetLogicGame.Instance.sendGetBaoWuHdInfo();
        }
        base.Hide(false);
        SetRendereActive(false);
        m_CommonTopBar.Hide(true);
    }

    /// <summary>
    /// OnEnable Mono函数
    /// </summary>
    private void OnEnable()
    {
    }

    /// <summary>
    /// 刷新提示小红点
    /// </summary>
    private void refshHintSprite()
    {
        mDailyHintSprite.SetActive(DailyTaskMgr.Instance.CanGetReward());
        mActiveHintSprite.SetActive(AchieveMgr.Instance.CanGetReward());
    }

    /// <summary>
    /// OnDisable Mono函数
    /// </summary>
    private void OnDisable()
    {
    }

    /// <summary>
    /// 领取日常奖励回包事件
    /// </summary>
    /// <param name="ge">
    /// 事件枚举ID
    /// </param>
    /// <param name="parameter">
    /// 回包参数
    /// </param>
    public void OnEvent_DAILYTASK_GETAWARD(GameEvent ge, EventParameter parameter)
    {
        // The connection wait ends before the result is checked. It therefore also ends when the
        // result is 1 and the handler stops without rebuilding.
        CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_UI_PANEL_CONNECT_SUCCESS, null);
        // The cast uses as, and data is read without a null test, so this event must carry this
        // message type.
        var data = parameter.msgParameter as MsgData_sGetEveryDayActivityAward;
        if (data.result == 1)
        {
            return;
        }

        InitData();

        // The reward popup is built from the local task config; only data.id comes from the reply.
        var configData = CsvLoader.GetRecordDailyTask(data.id);
        if (null == configData)
        {
            return;
        }

        var receive = new MsgData_sUseItemResult();
        receive.items = new List<MsgData_sAwardItem>();
        // Currencies are listed under fixed item ids (gold 1, yuanbao 2, exp 3), followed by the
        // config's own item. A task with gold 500 and nothing else yields the single entry (1,
        // 500), and zero amounts are left out. Only gold and yuanbao are reported to DataAnalyser.
        if (configData.gold != 0)
        {
            receive.items.Add(GetAwardItem(1, configData.gold));
            DataAnalyser.instance.Coin_Get("日常任务", DataEvent.DE_GOLD, configData.gold,(float)0, MainRole.Instance.money);
        }

        if (configData.yuanbao != 0)
        {
            receive.items.Add(this.GetAwardItem(2, configData.yuanbao));
            DataAnalyser.instance.Coin_Get("日常任务", DataEvent.DE_YUANBAO, configData.yuanbao, 0, MainRole.Instance.yuanbao);
        }

        if (configData.exp != 0)
        {
            receive.items.Add(this.GetAwardItem(3, configData.exp));
        }

        if (configData.itemid != 0)
        {
            receive.items.Add(this.GetAwardItem(configData.itemid, configData.itemcnt));
        }

        // Only the daily reply advances the activity progress bar; the achievement handler below
        // has no such step.
        mDailyTaskActiveProgress.OnDailyTaskSucess(data.id);

        GetItemTips.SetTipsItem(receive.items, "恭喜主公,获得任务完成奖励");
    }

    /// <summary>
    /// 领取成就奖励回包事件
    /// </summary>
    /// <param name="ge">
    /// 事件枚举ID
    /// </param>
    /// <param name="parameter">
    /// 回包参数
    /// </param>
    public void OnEvent_ACHIEVE_GETAWARD(GameEvent ge, EventParameter parameter)
    {
        // Follows the daily handler with the achievement config and analytics label, but without
        // the progress bar update.
        CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_UI_PANEL_CONNECT_SUCCESS, null);
        var data = parameter.msgParameter as MsgData_sGetAchieveAward;
        if (data.result == 1)
        {
            return;
        }

        InitData();

        var configData = CsvLoader.GetRecordAchieve(data.id);
        if (null == configData)
        {
            return;
        }

        var receive = new MsgData_sUseItemResult();
        receive.items = new List<MsgData_sAwardItem>();
        if (configData.gold != 0)
        {
            receive.items.Add(GetAwardItem(1, configData.gold));
            DataAnalyser.instance.Coin_Get("成就任务", DataEvent.DE_GOLD, configData.gold, 0, MainRole.Instance.money);
        }

        if (configData.yuanbao != 0)
        {
            receive.items.Add(this.GetAwardItem(2, configData.yuanbao));
            DataAnalyser.instance.Coin_Get("成就任务", DataEvent.DE_YUANBAO, configData.yuanbao, 0, MainRole.Instance.yuanbao);
        }

        if (configData.exp != 0)
        {
            receive.items.Add(this.GetAwardItem(3, configData.exp));
        }

        if (configData.itemid != 0)
        {
            receive.items.Add(this.GetAwardItem(configData.itemid, configData.itemcnt));
        }

        GetItemTips.SetTipsItem(receive.items, "恭喜主公,获得任务完成奖励");
    }

    /// <summary>
    /// 当领取宝箱界面成功得到金子后，如果发现活跃度足够，则可显示第二个宝箱
    /// </summary>
    /// <param name="ge">
    /// 事件枚举ID
    /// </param>
    /// <param name="parameter">
    /// 回包参数
    /// </param>
    public void OnGuildGetItemHide(GameEvent ge, EventParameter parameter)
    {
        // Acts only on the daily tab. The crate drop fires when the guide allows it and the
        // activity points reach the threshold of active record 1. With activepoints 20 and huoyue
        // 25 it triggers; with huoyue 15 it does not.
        if (mDailyTaskType != Enum_DailyTask.DailyTask_Achievement)
        {
            if (GuidMgr.Instance.IsCanTaskCrateDrops())
            {
                if (CsvLoader.GetRecordDailyTaskActive(1).activepoints <= DailyTaskMgr.Instance.mDailyTaskData.huoyue)
                {
                    GuidMgr.Instance.TriggerTaskCrateDrops();
                }
            }
        }
    }

    /// <summary>
    /// 获得道具
    /// </summary>
    /// <param name="itemID">道具编号</param>
    /// <param name="num">个数</param>
    /// <returns></returns>
    private MsgData_sAwardItem GetAwardItem(int itemID, int num)
    {
        MsgData_sAwardItem msg = new MsgData_sAwardItem();
        msg.itemid = itemID;
        msg.itemcnt = num;

        return msg;
    }

    /// <summary>
    /// 点击日常Toggle
    /// </summary>
    /// <param name="obj">日常Toggle标签</param>
    public void OnDailyToggle(GameObject obj)
    {
        // A click on the tab already shown returns early, so the list is not rebuilt.
        if (mDailyTaskType == Enum_DailyTask.DailyTask_daily)
        {
            return;
        }

        mDailyTaskType = Enum_DailyTask.DailyTask_daily;
        mAchievementToggle.value = false;
        mAchievementToggle.startsActive = false;
        mDailyToggle.value = true;
        mDailyToggle.startsActive = true;
        InitData();
    }

    /// <summary>
    /// 点击成就Toggle
    /// </summary>
    /// <param name="obj">成就Toggle标签</param>
    public void OnAchievementToggle(GameObject obj)
    {
        if (mDailyTaskType == Enum_DailyTask.DailyTask_Achievement)
        {
            return;
        }

        // The type is set before InitData, which reads it to choose the tab.
        mDailyTaskType = Enum_DailyTask.DailyTask_Achievement;
        mAchievementToggle.value = true;
        mAchievementToggle.startsActive = true;
        mDailyToggle.value = false;
        mDailyToggle.startsActive = false;
        InitData();
    }

    /// <summary>
    /// 点击背景关闭(但是日常没有背景)
    /// </summary>
    public void OnReturn()
    {
        // Forwards to OnHideFinish, which only sends the guide message; the panel itself is not
        // hidden here.
        OnHideFinish();
    }

    /// <summary>
    /// 主ui说成就点击引导中时需要调用
    /// </summary>
    private void OnHideFinish()
    {
        GuidDataMgr.SendMsgToGuideMgr("PanelMainUI");
    }

    /// <summary>
    /// 获取Panel的名字
    /// </summary>
    /// <returns>Panel的名字</returns>
    public override string getPanelName()
    {
        return "任务";
    }

    /// <summary>
    /// 在子类中重写关闭本面板操作
    /// </summary>
    /// <param name="hasEffect">是否有动画（是否有调整摄像机）</param>
    public override void OnReturnPrePanel(bool hasEffect = true)
    {
        // Switches to the main UI panel, then sends the same guide message OnReturn sends.
        MainPanelMgr.Instance.ShowPanel("PanelMainUI", true);
        OnHideFinish();
    }
}
