/*
 * A popup with two tabs: the damage ranking, built from RankData's WordBossAtkRank entry, and the
 * rank rewards, built from the WbDamageRank table. The damage tab first requests fresh ranking
 * data and builds only when GE_RANK_NEW_RANK_DATA arrives, gated by IsUpdate; the reward tab
 * builds at once. Show stops any running builder and starts one coroutine, which clears mRankGroup
 * and adds one row per frame through GetRankChildItem. Init opens the popup and selects the damage
 * tab once the open tween ends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using RENNOTIA;
using Configs;

public class WorldbossRankPanel : PanelBase
{
    public enum WorldBossRankType
    {
        HurtRank = 0,
        AwardRank,
    }

    public CommonUIButton HurtRankBtn;
    public CommonUIButton AwardRankBtn;
    public CommonUIButton CloseBtn;

    public UILabel mRankLabel;
    public UILabel mHurtLabel;

    public UIScrollView mUIDragScrollView;
    public GameObject mGrid;
    public GameObject mScaleRoot;

    WordBossPanel mParent;
    List<BaseRankChild> mRankGroup = new List<BaseRankChild>();
    /// <summary>
    /// True only while a damage-tab request waits for its data; cleared when that data is shown or
    /// the reward tab is picked, so a late reply does not replace the reward list.
    /// </summary>
    bool IsUpdate = true;
    /// <summary>
    /// Handle of the running builder, kept so Show can stop it before starting another.
    /// </summary>
    Coroutine mShowRoutine;

    GameObject HurtRankChildPrefab
    {
        get
        {
            return Bundle.AssetBundleLoadManager.Instance.LoadPrefab("UI/Prefabs/WordBoss/WorldBossRankChildItem") as GameObject;
        }
    }

    GameObject AwardRankChildPrefab
    {
        get
        {
            return Bundle.AssetBundleLoadManager.Instance.LoadPrefab("UI/Prefabs/WordBoss/WorldBossRankAwardItem") as GameObject;
        }
    }

	void Start () 
    {
        HurtRankBtn.SetClickCallBack(OnRankBtnClick, WorldBossRankType.HurtRank);
        AwardRankBtn.SetClickCallBack(OnRankBtnClick, WorldBossRankType.AwardRank);
        CloseBtn.SetClickCallBack(OnCloseBtnClick);
        // Stays registered while the popup is hidden, until OnDestroy; OnRankDataUpdate checks
        // activeSelf for that reason.
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_RANK_NEW_RANK_DATA, OnRankDataUpdate);
	}

    void OnDestroy()
    {
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_RANK_NEW_RANK_DATA, OnRankDataUpdate);
    }

    public void Init(WordBossPanel parent)
    {
        mParent = parent;

        gameObject.SetActive(true);

        TweenShowDialogAnim(mScaleRoot, delegate()
        {
            OnRankBtnClick(WorldBossRankType.HurtRank);
        });
    }

    void OnCloseBtnClick()
    {
        TweenHideDialogAnim(mScaleRoot, delegate()
        {
            gameObject.SetActive(false);
        });
    }

    void OnRankBtnClick(object obj)
    {
        WorldBossRankType mType = (WorldBossRankType)(int)obj;
        // The reward tab needs no server data and builds immediately; the damage tab waits for the
        // rank reply.
        if (mType == WorldBossRankType.AwardRank)
        {
            IsUpdate = false;
            Show(WorldBossRankType.AwardRank);
        }
        else
        {
            IsUpdate = true;
            RankData.Instance.GetNewRankeData(RankType.WordBossAtkRank);
        }
    }

    void OnRankDataUpdate(GameEvent mevent, EventParameter parameter)
    {
        // Replies that arrive while the popup is hidden, or when no damage request is pending, are
        // ignored.
        if (!gameObject.activeSelf || !IsUpdate) return;

        RankType mRankType = (RankType)parameter.intParameter;

        if (mRankType == RankType.WordBossAtkRank)
        {
            // Clearing the flag first means one request builds the list once, even if more rank
            // events follow.
            IsUpdate = false;
            Show(WorldBossRankType.HurtRank);
        }
    }

    /// <summary>
    /// Both tab builders destroy mRankGroup first, and any running builder is stopped before
    /// a new one starts.
    /// </summary>
    void Show(WorldBossRankType type)
    {
        if (mShowRoutine != null) StopCoroutine(mShowRoutine);
        switch (type)
        {
            case WorldBossRankType.AwardRank:
                HurtRankBtn.mUiSprite.spriteName = "WJSZ_off_tab";
                AwardRankBtn.mUiSprite.spriteName = "WJSZ_on_tab";
                mShowRoutine = StartCoroutine(InitRankAwardItemGroupForTime());
                break;
            case WorldBossRankType.HurtRank:
                HurtRankBtn.mUiSprite.spriteName = "WJSZ_on_tab";
                AwardRankBtn.mUiSprite.spriteName = "WJSZ_off_tab";
                mShowRoutine = StartCoroutine(InitRankChildItemGroupForTime());
                break;
        }
    }

    IEnumerator InitRankChildItemGroupForTime()
    {
        mUIDragScrollView.ResetPosition();
        mRankData rankData = RankData.Instance.mRankDataDic[RankType.WordBossAtkRank];

        // Rows left behind by a builder that Show stopped are still in mRankGroup, so they are
        // destroyed here as well.
        CommonTools.ApplyAllItem<BaseRankChild>(mRankGroup, delegate(BaseRankChild C)
        {
            Destroy(C.gameObject);
        });
        mRankGroup.Clear();

        CommonTools.SetText(mRankLabel,"我的排名：" + rankData.nMyRanking);
        CommonTools.SetText(mHurtLabel,"伤害输出：" + mParent.mNetData.myhurt);

        for (int i = 0; i < rankData.RankDataGroup.Count; i++)
        {
            MsgData_sRankingPageInfo child = rankData.RankDataGroup[i];
            WorldBossRankChild mChild = GetRankChildItem(HurtRankChildPrefab, i) as WorldBossRankChild;
            mChild.Show(child);
            yield return null;
        }
    }

    IEnumerator InitRankAwardItemGroupForTime()
    {
        mUIDragScrollView.ResetPosition();
        CommonTools.ApplyAllItem<BaseRankChild>(mRankGroup, delegate(BaseRankChild C)
        {
            Destroy(C.gameObject);
        });
        mRankGroup.Clear();

        CsvTable mTable = CsvMgr.Instance.loadFile("WbDamageRank");

        for (int i = 0; i < mTable.mList.Count; i++)
        {
            WbDamageRank mData = mTable.mList[i] as WbDamageRank;
            // Rows are placed by rank, not by table order: rank 1 goes to index 0 at y = 0 and
            // rank 3 to y = −200.
            WorldBossRankAwardChild awardChild = GetRankChildItem(AwardRankChildPrefab, mData.rank - 1) as WorldBossRankAwardChild;
            awardChild.Show(mData);
            yield return null;
        }
    }

    /// <summary>
    /// Every row is recorded in mRankGroup so the next build can destroy it; rows step 100 units
    /// down per index.
    /// </summary>
    BaseRankChild GetRankChildItem(GameObject itemPrefab, int index)
    {
        BaseRankChild child = NGUITools.AddChild(mGrid, itemPrefab).GetComponent<BaseRankChild>();
        child.transform.localPosition = new Vector3(0, -100 * index, 0);
        mRankGroup.Add(child);
        return child;
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
