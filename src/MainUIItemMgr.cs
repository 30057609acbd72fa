/*
 * Coordinates the six button areas of the main UI. Init binds each MainUISide to its area type,
 * and the show and hide calls fan out to the sides. On a level-up event or on enable, it gathers
 * newly unlocked button configs from every side into a shared list. If a dialog is open, it polls
 * until the dialog closes; otherwise a coroutine plays the unlock animations one config at a time.
 * Each animation's finish callback re-enters ShowUnLockItemAnimGroup to take the next entry. When
 * the list is empty, the unlock panel closes, guides may be triggered and a completion event
 * fires.
 */
using RENNOTIA;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Configs;
using UnityEngine;

public class MainUIItemMgr : MonoBehaviour
{
    public MainUISide LeftBottomRoot;
    public MainUISide BottomLeftRoot;
    public MainUISide BottomRightRoot;
    public MainUISide RightRoot;
    public MainUISide UpRightRoot;
    public MainUISide UpLeftRoot;

    /// <summary>
    /// Static, so it is shared by all instances. It is true while the unlock queue is playing and
    /// false again once the queue drains.
    /// </summary>
    public static bool IsShowNow = false;
    /// <summary>
    /// Holds the last queued config, captured when playback starts. It is read after the queue
    /// empties to decide whether guides are triggered.
    /// </summary>
    public static MainUIConfig sUpNewCfg;
    /// <summary>
    /// Reused queue: GetNewUnLockBtnConfigGroup clears and refills it, and ShowUnLockItemAnimGroup
    /// consumes it from the front.
    /// </summary>
    private List<MainUIConfig> NewUnLockConfigGroup = new List<MainUIConfig>();

    /// <summary>
    /// 主UI节点
    /// </summary>
    public PanelMainUI mParent { get; set; }

    #region EventHandle

    private void Awake()
    {
        // Subscribed in Awake and removed in OnDestroy, so the listener stays attached while the
        // object is disabled. UpdateLevel ignores events in that state.
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MAINUI_ONLEVELUP, UpdateLevel);
    }

    private void OnDestroy()
    {
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MAINUI_ONLEVELUP, UpdateLevel);
    }

    private void OnEnable()
    {
        // Rechecks unlocks whenever the UI is shown again, because level-ups that arrived while it
        // was inactive were dropped.
        UpdateLevel(GameEvent.GE_NONE);
    }

    #endregion

    public void Init(PanelMainUI parent)
    {
        mParent = parent;

        LeftBottomRoot.Init(MainUIAreaType.LeftBottom, this);
        BottomLeftRoot.Init(MainUIAreaType.BottomLeft, this);
        BottomRightRoot.Init(MainUIAreaType.BottomRight, this);
        RightRoot.Init(MainUIAreaType.Right, this);
        UpRightRoot.Init(MainUIAreaType.UpRight, this);
        UpLeftRoot.Init(MainUIAreaType.UpLeft, this);      
    }

    public void TweenHideAllPanel()
    {
        LeftBottomRoot.TweenHideBtnGroup();
        BottomLeftRoot.TweenHideBtnGroup();
        BottomRightRoot.TweenHideBtnGroup();
        RightRoot.TweenHideBtnGroup();
        UpRightRoot.TweenHideBtnGroup();
        UpLeftRoot.TweenHideBtnGroup();       
    }

    /// <summary>
    /// When the flag is true, both LeftBottom and BottomLeft are left as they are and only the
    /// other four sides open.
    /// </summary>
    public void TweenShowAllPanel(bool isWithoutLeftBottomRoot = false)
    {
        if (!isWithoutLeftBottomRoot)
        {
            LeftBottomRoot.TweenShowBtnGroup();
            BottomLeftRoot.TweenShowBtnGroup();
        }
        BottomRightRoot.TweenShowBtnGroup();
        RightRoot.TweenShowBtnGroup();
        UpRightRoot.TweenShowBtnGroup();
        UpLeftRoot.TweenShowBtnGroup();        
    }

    #region UpdateLevel

    /// <summary>
    /// 升级
    /// </summary>
    private void UpdateLevel(GameEvent gEvent, EventParameter param = null)
    {
        // Acts only when this object is active and the main UI is the current panel; otherwise the
        // event is dropped and OnEnable catches up later.
        if (gameObject.activeSelf == false || (MainPanelMgr.Instance.CurPanelName != "PanelMainUI"))
        {
            return;
        }
      
        int PlayerLev = MainRole.Instance.level;
        List<MainUIConfig> unLockGroup = GetNewUnLockBtnConfigGroup();
        if (unLockGroup.Count > 0)
        {
            if (MainPanelMgr.Instance.HasDialog())
            {
                // CancelInvoke stops any earlier poll so only one repeating check runs: the first
                // check comes after 0.1 s, then one every 0.5 s.
                CancelInvoke();
                InvokeRepeating("CheckIsDiaLogClose", 0.1f, 0.5f);
            }
            else
            {
                // Restarts playback from scratch if a playback coroutine was already pending,
                // since the list has just been refilled.
                StopAllCoroutines();
                StartCoroutine(ShowUnLockItemAnimGroupForTime());
            }
        }
    }

    private void CheckIsDiaLogClose()
    {
        // Once no dialog is open, UpdateLevel recollects and starts playback, and CancelInvoke
        // then ends the polling.
        if (!MainPanelMgr.Instance.HasDialog())
        {
            UpdateLevel(GameEvent.GE_NONE);
            CancelInvoke();
        }
    }

    private List<MainUIConfig> GetNewUnLockBtnConfigGroup()
    {
        // Clearing first makes each call return only the current set. Sides append in a fixed
        // order (LeftBottom, BottomLeft, BottomRight, Right, UpRight, UpLeft), and playback
        // follows that order.
        NewUnLockConfigGroup.Clear();
        LeftBottomRoot.GetNewUnLockBtnConfig(ref NewUnLockConfigGroup);
        BottomLeftRoot.GetNewUnLockBtnConfig(ref NewUnLockConfigGroup);
        BottomRightRoot.GetNewUnLockBtnConfig(ref NewUnLockConfigGroup);
        RightRoot.GetNewUnLockBtnConfig(ref NewUnLockConfigGroup);
        UpRightRoot.GetNewUnLockBtnConfig(ref NewUnLockConfigGroup);
        UpLeftRoot.GetNewUnLockBtnConfig(ref NewUnLockConfigGroup);
        return NewUnLockConfigGroup;
    }

    private IEnumerator ShowUnLockItemAnimGroupForTime()
    {
        // Waits one frame before reading the queue. The last entry is kept; for example, with
        // three configs queued, sUpNewCfg is the third.
        yield return null;
        sUpNewCfg = NewUnLockConfigGroup.Count <= 0 ? null : NewUnLockConfigGroup[NewUnLockConfigGroup.Count - 1];
        ShowUnLockItemAnimGroup();
    }

    private void ShowUnLockItemAnimGroup()
    {
        if (NewUnLockConfigGroup.Count > 0)
        {
            // Every side receives the config, but only the side whose area matches builds a
            // button. That side's callback re-enters this method to advance the queue.
            IsShowNow = true;
            mParent.mMainUINewItemUnLockPanel.Show();
            MainUIConfig nextConfig = NewUnLockConfigGroup[0];
            NewUnLockConfigGroup.RemoveAt(0);
            LeftBottomRoot.UnLockNewBtnItem(nextConfig, ShowUnLockItemAnimGroup);
            BottomLeftRoot.UnLockNewBtnItem(nextConfig, ShowUnLockItemAnimGroup);
            BottomRightRoot.UnLockNewBtnItem(nextConfig, ShowUnLockItemAnimGroup);
            RightRoot.UnLockNewBtnItem(nextConfig, ShowUnLockItemAnimGroup);
            UpRightRoot.UnLockNewBtnItem(nextConfig, ShowUnLockItemAnimGroup);
            UpLeftRoot.UnLockNewBtnItem(nextConfig, ShowUnLockItemAnimGroup);
        }
        else
        {
            IsShowNow = false;
            mParent.mMainUINewItemUnLockPanel.Close();
            if (sUpNewCfg != null)
            {
                // Guides fire unless the last config has FunIndex 8 and an id of 8 or lower. A
                // level-based guide runs first, and for TriggerType 2 a second guide keyed by
                // TriggerValue plus 10000 follows.
                if (sUpNewCfg.FunIndex != 8 || (sUpNewCfg.FunIndex == 8 && sUpNewCfg.id > 8))
                {
                    GuidMgr.Instance.TriggerGuid(MainRole.Instance.level);
                    if (sUpNewCfg != null && sUpNewCfg.TriggerType == 2)
                    {
                        GuidMgr.Instance.TriggerGuid(sUpNewCfg.TriggerValue + 10000);
                    }
                    GuidDataMgr.SendMsgToGuideMgr("PanelMainUI");
                }
            }
            // Raised every time the queue empties, whether or not guides fired.
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_UNLOCKNEWITEM_COMPLETE);
        }
    }

    #endregion

    /// <summary>
    /// 播放开启动画的起始位置
    /// </summary>
    public void ShowUnLockItemAnim(ref Vector3 itemFromPos)
    {
        // Unlocked buttons begin their fly-in from this manager's world position; the ref
        // parameter lets the caller fill a local variable.
        itemFromPos = transform.position;
    }

    /// <summary>
    /// 动画结束
    /// </summary>
    public void HideUnLockItemAnim()
    {
    }
}
