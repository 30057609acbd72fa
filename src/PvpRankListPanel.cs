/*
 * Dialog that lists the PvP ranking page by page. After the show animation, OnEnable clears the
 * list and asks RankData for the first page. Each GE_RANK_NEW_RANK_DATA event for this ranking
 * type starts UpdateRank, which adds one PvpRankItem per frame until the rows catch up with the
 * cached entries. Ending a drag at the bottom of the list requests the next page while fewer rows
 * exist than the ranking's MaxCount, and the resulting event appends the new rows. m_RankItems
 * mirrors RankDataGroup by position, so it is cleared together with the item root.
 */
using System.Collections;
using System.Collections.Generic;
using Configs;
using RENNOTIA;
using UnityEngine;

public class PvpRankListPanel : PanelBase
{
    /// <summary>
    /// 面板中的背景
    /// </summary>
    private GameObject m_BG;
    /// <summary>
    /// 结束按钮
    /// </summary>
    private GameObject m_BtnClose;

    /// <summary>
    /// 我的排名 label
    /// </summary>
    private UILabel m_RankLabel;
    /// <summary>
    /// 我的展示分数label
    /// </summary>
    private UILabel m_RankScore;
    /// <summary>
    /// 滑动视图
    /// </summary>
    private UIScrollView m_ScrollView;
    /// <summary>
    /// 排行预设位置父节点
    /// </summary>
    private Transform m_ItemRoot;

    /// <summary>
    /// Rows created so far, in rank order; its count is the next index read from RankDataGroup.
    /// </summary>
    List<BaseRankChild> m_RankItems = new List<BaseRankChild>();

    /// <summary>
    /// 滑到底部时的提示
    /// </summary>
    private GameObject m_RankTips;

    private GameObject RankItemGameOject
    {
        get { return (GameObject)CoreEntry.gResLoader.Load("UI/Prefabs/PvpRank/PvpRankItem"); }
    }

    private GameObject RankTipsGameObject
    {
        get { return (GameObject)CoreEntry.gResLoader.Load("UI/Prefabs/PvpRank/PvpRankDragTips"); }
    }

    private void Awake()
    {
        m_BG = transform.FindChild("BG").gameObject;
        m_BtnClose = transform.FindChild("BG/BtnClose").gameObject;
        m_RankLabel = transform.FindChild("BG/My/MyRank").GetComponent<UILabel>();
        m_RankScore = transform.FindChild("BG/My/MyScore/MyScore").GetComponent<UILabel>();
        m_ScrollView = transform.FindChild("BG/Panel").GetComponent<UIScrollView>();
        m_ItemRoot = transform.FindChild("BG/Panel/ItemRoot");
        UIEventListener.Get(m_BtnClose).onClick = OnBtnClose;
        // New pages are requested only when a drag ends, in OnDragFinished.
        m_ScrollView.onDragFinished = OnDragFinished;
    }

    private void OnEnable()
    {
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_RANK_NEW_RANK_DATA, OnRankDataUpdate);
        // Clearing and the data request wait for the show animation to finish, so every opening
        // starts from an empty list and the first page.
        TweenShowDialogAnim(m_BG, () =>
        {
            CommonTools.CleanUpChild(m_ItemRoot);
            m_RankItems.Clear();
            m_ScrollView.ResetPosition();
            RankData.Instance.GetNewRankeData(RankType.PvpRongYuAwardRank);
        });
    }

    private void OnDisable()
    {
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_RANK_NEW_RANK_DATA, OnRankDataUpdate);
    }

    private void OnRankDataUpdate(GameEvent ge, EventParameter parameter)
    {
        RankType type = (RankType)parameter.intParameter;
        if (type == RankType.PvpRongYuAwardRank)
            StartCoroutine(UpdateRank());
    }

    private IEnumerator UpdateRank()
    {
        // The bottom tip is removed before rows are added and created again below the last row if
        // more entries remain.
        if (m_RankTips != null)
            Destroy(m_RankTips);
        mRankData rankData = RankData.Instance.mRankDataDic[RankType.PvpRongYuAwardRank];
        m_RankLabel.text = rankData.nMyRanking == 0 ? "未入榜" : rankData.nMyRanking.ToString();
        m_RankScore.text = WinningStreakMgr.Instance.OnGetPvpScoreRankInfo().ToString();
        // Adds one row per frame, spaced 110 units apart: the fifth row, index 4, sits at y =
        // -440.
        while (rankData.DataCount > m_RankItems.Count)
        {
            yield return null;
            int index = m_RankItems.Count;
            GameObject obj = NGUITools.AddChild(m_ItemRoot.gameObject, RankItemGameOject);
            obj.transform.localPosition = new Vector3(0, -110 * index, 0);
            PvpRankItem item = obj.GetComponent<PvpRankItem>();
            item.Show(rankData.RankDataGroup[m_RankItems.Count]);
            m_RankItems.Add(item);
        }
        int maxCount = rankData.MaxCount;

        // The tip appears only once there are at least 20 rows and the ranking has more entries
        // than are shown; with 20 rows it sits at y = -2200 + 30 = -2170, above where the next row
        // would go.
        if (m_RankItems.Count >= 20 && m_RankItems.Count < maxCount)
        {
            m_RankTips = NGUITools.AddChild(m_ItemRoot.gameObject, RankTipsGameObject);
            m_RankTips.transform.localPosition = new Vector3(0, -110 * m_RankItems.Count + 30, 0);
        }
    }


    /// <summary>
    /// 滑动面板
    /// </summary>
    private void OnDragFinished()
    {
        if (!RankData.Instance.mRankDataDic.ContainsKey(RankType.PvpRongYuAwardRank))
            return;
        // The constrain offset of the content's lower corner serves as the at-bottom test; a y
        // below 1 counts as the end of the list being reached.
        Vector3 constraint = m_ScrollView.panel.CalculateConstrainOffset(m_ScrollView.bounds.min, m_ScrollView.bounds.min);
        if (constraint.y < 1 && m_RankItems.Count < RankData.Instance.mRankDataDic[RankType.PvpRongYuAwardRank].MaxCount)
        {
            RankData.Instance.GetRankDataByNewPage(RankType.PvpRongYuAwardRank);
        }
    }

    private void OnBtnClose(GameObject obj)
    {
        TweenHideDialogAnim(m_BG, () =>
        {
            // Rows are destroyed before hiding; m_RankItems itself is cleared on the next
            // OnEnable.
            CommonTools.CleanUpChild(m_ItemRoot);
            MainPanelMgr.Instance.HideDialog("PvpRankListPanel");
        });
    }
}
