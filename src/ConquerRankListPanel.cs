/*
 * Ranking list dialog. OnEnable subscribes to new-rank-data events, and once the show tween ends
 * it clears the rows and requests rank data. Each matching event starts UpdateRank. UpdateRank
 * fills the player's own rank and score, then adds one row per frame until the rows match the
 * loaded data count. When the player drags to the bottom and more entries exist, OnDragFinished
 * asks for the next page. The event that follows reruns UpdateRank, which appends only the new
 * rows because it starts from the current row count.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using RENNOTIA;
using Configs;

public class ConquerRankListPanel : PanelBase 
{
	private GameObject m_BG;
	private GameObject m_BtnClose;
	private UILabel m_RankLabel;
	private UILabel m_RankScore;
	private UIScrollView m_ScrollView;
	private Transform m_ItemRoot;
	private GameObject m_RankTips;


	/// <summary>
	/// The row count is the index of the next row to create, and it is compared with the server
	/// counts for paging.
	/// </summary>
	private List<BaseRankChild> m_RankItems = new List<BaseRankChild>();

	private GameObject RankItemGameOject
	{
		get
		{
			return (GameObject)CoreEntry.gResLoader.Load("UI/Prefabs/ConquerTheWorld/ConquerRankItem", 0, "", true);
		}
	}

	private GameObject RankTipsGameObject
	{
		get
		{
			return (GameObject)CoreEntry.gResLoader.Load("UI/Prefabs/ConquerTheWorld/ConquerRankDragTips", 0, "", true);
		}
	}

	void Awake()
	{
		m_BG = transform.FindChild("BG").gameObject;
		m_BtnClose = transform.FindChild("BG/BtnClose").gameObject;
		m_RankLabel = transform.FindChild("BG/My/MyRank").GetComponent<UILabel>();
		m_RankScore = transform.FindChild("BG/My/MyScore/MyScore").GetComponent<UILabel>();
		m_ScrollView = transform.FindChild("BG/Panel").GetComponent<UIScrollView>();
		m_ItemRoot = transform.FindChild("BG/Panel/ItemRoot");
		UIEventListener.Get(m_BtnClose).onClick = OnBtnClose;
		m_ScrollView.onDragFinished = OnDragFinished;
	}

	void OnEnable()
	{
		CoreEntry.gEventMgr.AddListener(GameEvent.GE_RANK_NEW_RANK_DATA, OnRankDataUpdate);
		// Rows are cleared and data requested only after the show animation finishes.
		TweenShowDialogAnim(m_BG, delegate
		{
			CommonTools.CleanUpChild(m_ItemRoot);
			m_RankItems.Clear();
			m_ScrollView.ResetPosition();
			RankData.Instance.GetNewRankeData(RankType.mConquerTheWorld);
		});
	}

	void OnDisable()
	{
		CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_RANK_NEW_RANK_DATA, OnRankDataUpdate);
	}

	private void UpdateData()
	{
		CsvTable robotTable = CsvMgr.Instance.loadFile("robot");
		// Builds at most 10 rows from the robot table with descending points: the first gets
		// 10000, the second 9999.
		for (int i = 0; i < 10 && i < robotTable.Count; i++) 
		{
            var robot = robotTable.mList[i] as robot;

			GameObject obj = (GameObject)NGUITools.AddChild(m_ItemRoot.gameObject, RankItemGameOject);
			// Rows are 110 units apart, going downward.
			obj.transform.localPosition = new Vector3(0, -110 * i, 0);
			ConquerRankItem item = obj.GetComponent<ConquerRankItem>();

			MsgData_sRankingPageInfo data = new MsgData_sRankingPageInfo();
			data.ID = (uint)robot.robotId;
			data.index = (ushort)(i + 1);
			data.Point = (uint)(10000 - i);
			data.name = robot.name;
			data.level = (byte)robot.robotLevel;
			data.param5 = "征战将军";
            
			item.Show(data);
			m_RankItems.Add(item);
		}
	}

	private void OnRankDataUpdate(GameEvent ge, EventParameter parameter)
	{
		// The event carries a rank type; other types are ignored.
		var type = (RankType)parameter.intParameter;
		if (type == RankType.mConquerTheWorld)
		{
			StartCoroutine(UpdateRank());
		}
	}

	private IEnumerator UpdateRank()
	{
		// Any earlier drag hint is removed so that a new one can go below the longer list.
		if (m_RankTips != null) 
		{
			Destroy(m_RankTips);
		}
		mRankData rankData = RankData.Instance.mRankDataDic[RankType.mConquerTheWorld];

		// A rank of 0 means the player is unranked and shows the unranked text.
		m_RankLabel.text = rankData.nMyRanking != 0 ? rankData.nMyRanking.ToString() : "未入榜";
		m_RankScore.text = FbPassMgr.Instance.GetConquerAllScore().ToString();

		// Yields before each row, spreading row creation over frames. The current count is both
		// the row position and the data entry to show, so a second run only appends.
		while (rankData.DataCount > m_RankItems.Count)
		{
			yield return null;
			int index = m_RankItems.Count;
			GameObject obj = (GameObject)NGUITools.AddChild(m_ItemRoot.gameObject, RankItemGameOject);
			obj.transform.localPosition = new Vector3(0, -110 * index, 0);
			ConquerRankItem item = obj.GetComponent<ConquerRankItem>();
			item.Show(rankData.RankDataGroup[m_RankItems.Count]);
			m_RankItems.Add(item);
		}

		int allCount = rankData.MaxCount;
		// The drag hint shows only from 20 rows up while more exist on the server; its y is -110
		// per row plus 30, the same 110 per row as the rows, so it sits below the last row.
		if (m_RankItems.Count >= 20 && m_RankItems.Count < allCount) 
		{
			m_RankTips = (GameObject)NGUITools.AddChild(m_ItemRoot.gameObject, RankTipsGameObject);
			m_RankTips.transform.localPosition = new Vector3(0, -110 * m_RankItems.Count + 30, 0);
		}
	}

	private void OnDragFinished()
	{
		if (!RankData.Instance.mRankDataDic.ContainsKey(RankType.mConquerTheWorld))
		{
			return;
		}
		// Passing the bounds minimum as both corners measures how far the content's bottom is from
		// the clip area; y below 1 is taken as the end of the list being reached.
		Vector3 constraint = m_ScrollView.panel.CalculateConstrainOffset(m_ScrollView.bounds.min, m_ScrollView.bounds.min);
		// MaxCount stops page requests once every entry is loaded.
		if (constraint.y < 1 && m_RankItems.Count < RankData.Instance.mRankDataDic[RankType.mConquerTheWorld].MaxCount)
		{
			RankData.Instance.GetRankDataByNewPage(RankType.mConquerTheWorld);
		}
	}

	private void OnBtnClose(GameObject obj)
	{
		// Rows are destroyed only after the hide animation, then the dialog is hidden.
		TweenHideDialogAnim(m_BG, delegate {
			CommonTools.CleanUpChild(m_ItemRoot);
			MainPanelMgr.Instance.HideDialog("ConquerRankListPanel", true);
		});
	}
}
