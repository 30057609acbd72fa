/*
 * Drives the daily-activity panel: a label with the current activity points, a progress bar, and
 * four reward boxes, each unlocked at a configured point threshold (DailyTaskActive records 1–4).
 * Each box's state comes from DailyTaskMgr's activity points and claimed-bit mask. Clicking a box
 * gives a tip if already opened, a claim request to the server if it is available, or a reward
 * preview if it is still locked. The server's reply comes back through the award event, which
 * marks the bit, shows and logs the items, and redraws the panel. Init must be called once the
 * activity data exists, because every refresh dereferences mDailyTaskData.
 */
using UnityEngine;
using System.Collections.Generic;
using Configs;

namespace RENNOTIA
{
    /// <summary>
    /// 每日活跃度领取
    /// </summary>
    public class DailyTaskActiveProgress : MonoBehaviour
    {
        /// <summary>
        /// Public fields are assigned in the Unity inspector.
        /// </summary>
        public UILabel CurrentActiveLabel;
        public UISlider mUISlider;//进度条

        //四个按钮，（这样写代码不是特别优雅，但是目前简化工作流程）
        public CommonUIButton mCommonUIButton1;
        public CommonUIButton mCommonUIButton2;
        public CommonUIButton mCommonUIButton3;
        public CommonUIButton mCommonUIButton4;

        /// <summary>
        /// Opened means claimed, Active means the threshold is reached but not claimed, and Disable
        /// means below the threshold; GetTaskProgressBtnStatus chooses among them.
        /// </summary>
        enum TaskProgressStatus
        {
            Opened = 0,
            Active,
            Disable
        }

        // Use this for initialization
        void Start()
        {
            // The number given with each button is its box index, returned to OnProgressBtnClick
            // as a boxed int and used as both the config id and the claimed-bit position.
            mCommonUIButton1.SetClickCallBack(OnProgressBtnClick,1);
            mCommonUIButton2.SetClickCallBack(OnProgressBtnClick,2);
            mCommonUIButton3.SetClickCallBack(OnProgressBtnClick,3);
            mCommonUIButton4.SetClickCallBack(OnProgressBtnClick,4);
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_DAILYTASK_HUOYUE_AWARD, OnGetHuoYueAward);
        }
        void OnDestroy()
        {
            // Removes the listener added in Start, so a destroyed panel gets no more award events.
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_DAILYTASK_HUOYUE_AWARD, OnGetHuoYueAward);
        }
        void OnGetHuoYueAward(GameEvent mEvent, EventParameter parem)
        {
            MsgData_sGetEveryDayhuoyueAward msgEveryDayHuoYue = parem.msgParameter as MsgData_sGetEveryDayhuoyueAward;
            // A result of 0 is success; the panel is redrawn either way.
            if(msgEveryDayHuoYue.result == 0)
            {
                List<MsgData_sAwardItem> mItemList = new List<MsgData_sAwardItem>();
                // Items shown come from the local box config, not from the reply.
                GetTaskAwardItemGroup(msgEveryDayHuoYue.id, ref mItemList);
                GetItemTips.SetTipsItem(mItemList, "恭喜主公,获得任务完成奖励");
                

                //设置活跃度已经领取
                DailyTaskMgr.Instance.SetDailyTaskActiveGet(msgEveryDayHuoYue.id);

                for (int i = 0; i < mItemList.Count; i++)
                {
                    // Item id 2 is logged as yuanbao and item id 1 as gold, each with the player's
                    // current balance.
                    if (mItemList[i].itemid == 2)
                    {
                        DataAnalyser.instance.Coin_Get("每日活跃领取", DataEvent.DE_YUANBAO, mItemList[i].itemcnt, 0, MainRole.Instance.yuanbao);
                    }
                    else if (mItemList[i].itemid == 1)
                    {
                        DataAnalyser.instance.Coin_Get("每日活跃领取", DataEvent.DE_GOLD, mItemList[i].itemcnt, 0, MainRole.Instance.money);
                    }
                }
                
            }

            UpdateCurrentPanelStatus();
        }
        
        #region Public

        public void Init()
        {
            UpdateCurrentPanelStatus();
        }

        public void OnDailyTaskSucess(int id)
        {
            Configs.DailyTask recodDialTask = CsvLoader.GetRecordDailyTask(id);
            // Adds the finished task's configured points to the cached total locally, without
            // waiting for a server update.
            DailyTaskMgr.Instance.mDailyTaskData.huoyue += (uint)recodDialTask.activepoints;
            UpdateCurrentPanelStatus();
        }

        #endregion
        
        /// <summary>
        /// 更新活跃状态和每日活跃领取状态
        /// </summary>
        void UpdateCurrentPanelStatus()
        {
            CommonTools.SetText(CurrentActiveLabel, string.Format("当前活跃度：{0}", DailyTaskMgr.Instance.mDailyTaskData.huoyue));
            

            SetButtonStatusByItemIndex(1, mCommonUIButton1);
            SetButtonStatusByItemIndex(2, mCommonUIButton2);
            SetButtonStatusByItemIndex(3, mCommonUIButton3);
            SetButtonStatusByItemIndex(4, mCommonUIButton4);

            #region 计算进度条

            // The bar is four equal quarters, one per threshold gap, each filled by how far huoyue
            // has come through its gap. With thresholds 20/40/60/100 and huoyue 50, the parts
            // clamp to 1, 1, 0.5 and 0, so the value is 2.5/4 = 0.625.
            uint huoyue = DailyTaskMgr.Instance.mDailyTaskData.huoyue;

            Configs.DailyTaskActive taskActive1 = CsvLoader.GetRecordDailyTaskActive(1);
            float pointActive1 = taskActive1.activepoints;

            Configs.DailyTaskActive taskActive2 = CsvLoader.GetRecordDailyTaskActive(2);
            float pointActive2 = taskActive2.activepoints;

            Configs.DailyTaskActive taskActive3 = CsvLoader.GetRecordDailyTaskActive(3);
            float pointActive3 = taskActive3.activepoints;

            Configs.DailyTaskActive taskActive4 = CsvLoader.GetRecordDailyTaskActive(4);
            float pointActive4 = taskActive4.activepoints;

            float progress0 = huoyue / pointActive1;
            // Casting to float before subtracting keeps a huoyue below the threshold from wrapping
            // as an unsigned value; the negative result is clamped to 0.
            float progress1 = (huoyue - (float)pointActive1) / ((float)pointActive2 -(float) pointActive1);
            float progress2 = (huoyue - (float)pointActive2) / ((float)pointActive3 - (float)pointActive2);
            float progress3 = (huoyue - (float)pointActive3) / ((float)pointActive4 - (float)pointActive3);

            float progress = (Mathf.Clamp(progress0,0,1) + Mathf.Clamp(progress1, 0, 1)
                + Mathf.Clamp(progress2, 0, 1) + Mathf.Clamp(progress3, 0, 1)) / 4;

            mUISlider.value = progress;

            #endregion
        }
        
        /// <summary>
        /// Box 4 uses the "_bai" sprite variants; only the Active state shows mUiSprite_2.
        /// </summary>
        void SetButtonStatusByItemIndex(int index,CommonUIButton button)
        {
            Configs.DailyTaskActive recodActiveTask = CsvLoader.GetRecordDailyTaskActive(index);

            TaskProgressStatus mStatus = GetTaskProgressBtnStatus(index);
            switch (mStatus)
            {
                case TaskProgressStatus.Active:
                    {
                        if(index!=4)
                            button.SetSprite("box_close");
                        else
                            button.SetSprite("box_close_bai");
                        button.mUiSprite_2.gameObject.SetActive(true);
                    }
                    break;
                case TaskProgressStatus.Disable:
                    {
                        if (index != 4)
                            button.SetSprite("box_close");
                        else
                            button.SetSprite("box_close_bai");
                        button.mUiSprite_2.gameObject.SetActive(false);
                    }
                    break;
                case TaskProgressStatus.Opened:
                    {
                        if (index != 4)
                            button.SetSprite("box_open");
                        else
                            button.SetSprite("box_open_bai");
                        button.mUiSprite_2.gameObject.SetActive(false);
                    }
                    break;
            }


            // mUiSprite_2 was just set in the switch, so this reads the Active state: the label
            // gets a gradient and a claimable suffix only then.
            button.mLabel.applyGradient = button.mUiSprite_2.gameObject.activeSelf;

            if (button.mUiSprite_2.gameObject.activeSelf)
            {
                button.SetLabel(string.Format("{0}(可领取)", recodActiveTask.activepoints.ToString()));
            }
            else
            {
                button.SetLabel(recodActiveTask.activepoints.ToString());
            }
        }

        #region private

        /// <summary>
        /// 获取当前任务的状态
        /// 0-已经开启  1-活跃,可以领取  2-表示该任务即将开放
        /// </summary>
        /// <returns></returns>
        TaskProgressStatus GetTaskProgressBtnStatus(int btnIndex)
        {
            // The initial value is always overwritten; the points check comes first, so an
            // under-threshold box reads as Disable even if its claimed bit is set.
            TaskProgressStatus mStatus = TaskProgressStatus.Active;
            Configs.DailyTaskActive taskActive = CsvLoader.GetRecordDailyTaskActive(btnIndex);

            if (DailyTaskMgr.Instance.mDailyTaskData.huoyue < taskActive.activepoints)
            {
                mStatus = TaskProgressStatus.Disable;
            }
            else
            {
                if (DailyTaskMgr.Instance.IsDailyTaskActiveGet(btnIndex))
                {
                    mStatus = TaskProgressStatus.Opened;
                }
                else
                {
                    mStatus = TaskProgressStatus.Active;
                }
            }


            return mStatus;
        }

        void OnProgressBtnClick(object param)
        {
            // The cast matches the boxed int given to SetClickCallBack in Start.
            int mIndex = (int)param;
            TaskProgressStatus mStatus = GetTaskProgressBtnStatus(mIndex);
            switch (mStatus)
            {
                case TaskProgressStatus.Opened:
                    Tips.SetTipsText("奖励已领取", string.Empty);
                    break;
                case TaskProgressStatus.Active:
                    UnityEngine.Debug.Log("发送消息到后台请求数据");
                    // Only sends the request; the state changes when the reply reaches
                    // OnGetHuoYueAward.
                    NetLogicGame.Instance.sendReqHuoyueGetAward(mIndex);    //获取活跃度
                    break;
                case TaskProgressStatus.Disable:
                    {
                        List<MsgData_sAwardItem> mItemList = new List<MsgData_sAwardItem>();
                        GetTaskAwardItemGroup(mIndex, ref mItemList);
                        Configs.DailyTaskActive taskActive = CsvLoader.GetRecordDailyTaskActive(mIndex);
                        string contntet = string.Format("活跃度达到{0}可获得奖励", taskActive.activepoints);
                        GetItemTipsEx.SetTipsItem(mItemList, contntet);
                    }
                    break;
            }
        }
        
        /// <summary>
        /// 获取某个宝箱的奖励
        /// </summary>
        /// <param name="index"></param>
        /// <param name="itemGroup"></param>
        void GetTaskAwardItemGroup(int index, ref List<MsgData_sAwardItem> itemGroup)
        {
            // Adds up to four items, skipping slots whose item id is 0; it appends to the list
            // passed in and does not clear it.
            Configs.DailyTaskActive recodActiveTask = CsvLoader.GetRecordDailyTaskActive(index);
            if (recodActiveTask.itemid1 != 0)
            {
                itemGroup.Add(new MsgData_sAwardItem { itemid = recodActiveTask.itemid1, itemcnt = recodActiveTask.itemcnt1 });
            }
            if (recodActiveTask.itemid2 != 0)
            {
                itemGroup.Add(new MsgData_sAwardItem { itemid = recodActiveTask.itemid2, itemcnt = recodActiveTask.itemcnt2 });
            }
            if (recodActiveTask.itemid3 != 0)
            {
                itemGroup.Add(new MsgData_sAwardItem { itemid = recodActiveTask.itemid3, itemcnt = recodActiveTask.itemcnt3 });
            }
            if (recodActiveTask.itemid4 != 0)
            {
                itemGroup.Add(new MsgData_sAwardItem { itemid = recodActiveTask.itemid4, itemcnt = recodActiveTask.itemcnt4 });
            }
        }
        #endregion
    }
}
