/*
 * Shows the player's damage, rank and the top three of the world boss damage ranking. Show stores
 * the parent panel and requests fresh ranking data; the labels fill in later, when
 * GE_RANK_NEW_RANK_DATA arrives for WordBossAtkRank, reading the player's damage through the
 * parent's mNetData. Start writes placeholder text, and the listener stays registered from Start
 * until OnDestroy.
 */
using UnityEngine;
using RENNOTIA;
using Configs;

public class WordBossRankTitle : MonoBehaviour
{
    public UILabel mAtkLabel;
    public UILabel mRankLabel;
    public GameObject mRankRoot;

    public GameObject LeftRankRoot;
    public GameObject CenterRankRoot;

    /// <summary>
    /// Each array needs at least two labels, which receive identical text from SetLabelTex.
    /// </summary>
    public UILabel[] mRankListLabel1;
    public UILabel[] mRankListLabel2;
    public UILabel[] mRankListLabel3;

    WordBossPanel mParent;

    void Start()
    {
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_RANK_NEW_RANK_DATA, OnRankDataUpdate);

        CommonTools.SetText(mAtkLabel, "我的伤害：0");
        CommonTools.SetText(mRankLabel, "我的排名：未上榜");
        SetLabelTex(mRankListLabel1, null);
        SetLabelTex(mRankListLabel2, null);
        SetLabelTex(mRankListLabel3, null);
    }

    void OnDestroy()
    {
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_RANK_NEW_RANK_DATA, OnRankDataUpdate);
    }

    /// <summary>
    /// isDeath true shows the centred title and hides the left title and personal stats block;
    /// false does the reverse.
    /// </summary>
    public void Show(bool isDeath, WordBossPanel parent)
    {
        mParent = parent;
        RankData.Instance.GetNewRankeData(RankType.WordBossAtkRank);
        gameObject.SetActive(true);

        //榜标题
        CenterRankRoot.SetActive(isDeath);
        LeftRankRoot.SetActive(!isDeath);
        //------以下是属性框------//
        mRankRoot.gameObject.SetActive(!isDeath);
    }

    void OnRankDataUpdate(GameEvent mevent, EventParameter parameter)
    {
        // Events for every rank type arrive here, so a hidden title ignores them all and only
        // WordBossAtkRank is handled.
        if (!gameObject.activeSelf) return;

        RankType mRankType = (RankType)parameter.intParameter;

        if (mRankType == RankType.WordBossAtkRank)
        {
            mRankData rankData = RankData.Instance.mRankDataDic[RankType.WordBossAtkRank];
            CommonTools.SetText(mAtkLabel, "我的伤害：" + mParent.mNetData.myhurt);
            CommonTools.SetText(mRankLabel, "我的排名：" + rankData.nMyRanking);

            // Missing places keep the placeholder text: with two entries, slots 1 and 2 are filled
            // and slot 3 stays empty.
            SetLabelTex(mRankListLabel1, rankData.RankDataGroup.Count <= 0 ? null : rankData.RankDataGroup[0]);
            SetLabelTex(mRankListLabel2, rankData.RankDataGroup.Count <= 1 ? null : rankData.RankDataGroup[1]);
            SetLabelTex(mRankListLabel3, rankData.RankDataGroup.Count <= 2 ? null : rankData.RankDataGroup[2]);
        }
    }

    void SetLabelTex(UILabel[] labelGroup, MsgData_sRankingPageInfo data)
    {
        string content = "虚位以待";
        if (data != null) content = string.Format("{0}:{1}", data.name, data.Point);
        CommonTools.SetText(labelGroup[0], content);
        CommonTools.SetText(labelGroup[1], content);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
