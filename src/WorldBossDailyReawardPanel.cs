/*
 * A popup that lists the daily world boss rewards the player's level qualifies for, with unclaimed
 * rewards first. Show clears the grid, plays the open tween and then builds one item per frame.
 * When a GE_MSG_WORLDBOSS_AWARD reply arrives, the reward is marked claimed, the list is rebuilt
 * to re-sort it, and the won item is shown in a tips popup. Closing refreshes the parent's award
 * hint.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Bundle;
using System;
using RENNOTIA;
using Configs;

public class WorldBossDailyReawardPanel : PanelBase
{
    public GameObject TweenScaleRoot;
    public GameObject GridRoot;
    public GameObject CloseBtn;

    public UIScrollView mUIScrollView;

    public WordBossPanel mParent { get; set; }

    GameObject ChildRewardItemPrefab
    {
        get
        {
            return AssetBundleLoadManager.Instance.Load<GameObject>("UI/Prefabs/WordBoss/WorldBossAwardItem");
        }
    }

    void Start()
    {
        UIEventListener.Get(CloseBtn).onClick = OnCloseBtnCLick;
    }

    void OnEnable()
    {
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_WORLDBOSS_AWARD, OnGetWorldBossReward);
    }

    void OnDisable()
    {
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_WORLDBOSS_AWARD, OnGetWorldBossReward);
    }

    public void Show(WordBossPanel parent)
    {
        // Old items are destroyed first, so each Show starts from an empty grid.
        CommonTools.CleanUpChild(GridRoot.transform);

        mParent = parent;
        gameObject.SetActive(true);
        // ResetPosition runs both now and again after the open tween finishes, in its completion
        // callback.
        mUIScrollView.ResetPosition();
        TweenShowDialogAnim(TweenScaleRoot, delegate
        {
            mUIScrollView.ResetPosition();
            StartCoroutine(ShowItemForTime());
        });
    }

    /// <summary>
    /// Yields one frame per item, so building a long list is spread across frames.
    /// </summary>
    IEnumerator ShowItemForTime()
    {
        List<WbDailyReward> rewardGroup = GetDialyRewardGroup();

        for (int i = 0; i < rewardGroup.Count; i++)
        {
            WorldBossDailyRewardItem child = GetRewardItem(i);
            child.Show(rewardGroup[i], this);
            yield return null;
        }
    }

    WorldBossDailyRewardItem GetRewardItem(int index)
    {
        WorldBossDailyRewardItem child = NGUITools.AddChild(GridRoot, ChildRewardItemPrefab).GetComponent<WorldBossDailyRewardItem>();
        // Items step 100 units downward by index: index 2 sits at y = −200.
        child.transform.localPosition = new Vector3(0, -100 * index, 0);
        return child;
    }

    List<WbDailyReward> GetDialyRewardGroup()
    {
        List<WbDailyReward> rewardGroup = new List<WbDailyReward>();
        CsvTable mTable = CsvMgr.Instance.loadFile("WbDailyReward");
        CommonTools.ApplyAllItem(mTable.mList, delegate(object C)
        {
            WbDailyReward mData = C as WbDailyReward;
            // A row is listed only when its level requirement is at most the player's level.
            if (MainRole.Instance.level >= mData.level)
            {
                rewardGroup.Add(mData);
            }
        });

        // Unclaimed rows sort before claimed ones, and ties go by ascending id: if id 1 is claimed
        // and 2 and 3 are not, the order is 2, 3, 1.
        rewardGroup.Sort(delegate(WbDailyReward left, WbDailyReward right)
        {
            if (!WorldBossDataMGr.Instance.IsDailyTaskGeted(left.id) && WorldBossDataMGr.Instance.IsDailyTaskGeted(right.id))
                return -1;
            else if (WorldBossDataMGr.Instance.IsDailyTaskGeted(left.id) && !WorldBossDataMGr.Instance.IsDailyTaskGeted(right.id))
                return 1;
            else
                return left.id.CompareTo(right.id);
        });

        return rewardGroup;
    }

    void OnGetWorldBossReward(GameEvent mge, EventParameter param)
    {
        MsgData_sGetWBaward msgData = param.msgParameter as MsgData_sGetWBaward;
        // Marking the reward claimed before the rebuild lets the sort move this row into the
        // claimed group.
        WorldBossDataMGr.Instance.SetDailyTaskActiveGet(msgData.id);
        Show(mParent);

        WbDailyReward data = CsvLoader.GetRecordWbDailyReward(msgData.id);
        // An id with no record still rebuilds the list but shows no tips.
        if (data == null)
        {
            return;
        }

        MsgData_sUseItemResult itemResult = new MsgData_sUseItemResult();
        itemResult.items = new List<MsgData_sAwardItem>();
        // With itemid 0 no item is added, so the tips receive an empty list; item ids 2 and 1 are
        // also reported to DataAnalyser as yuanbao and gold.
        if (data.itemid != 0)
        {
            MsgData_sAwardItem item = new MsgData_sAwardItem { itemid = data.itemid, itemcnt = data.itemcnt };
            itemResult.items.Add(item);

            if (item.itemid == 2)
            {
                DataAnalyser.instance.Coin_Get("世界boss奖励", DataEvent.DE_YUANBAO, item.itemcnt, 0, MainRole.Instance.yuanbao);
            }
            else if (item.itemid == 1)
            {
                DataAnalyser.instance.Coin_Get("世界boss奖励", DataEvent.DE_GOLD, item.itemcnt, 0, MainRole.Instance.money);
            }
        }
        GetItemTips.SetTipsItem(itemResult.items, "恭喜主公,获得任务完成奖励", null);
    }

    void OnCloseBtnCLick(GameObject go)
    {
        // The parent's hint is refreshed at once, while the hide waits for the tween to finish.
        TweenHideDialogAnim(TweenScaleRoot, delegate { gameObject.SetActive(false); });
        mParent.UpdateGetAwardHit();
    }
}
