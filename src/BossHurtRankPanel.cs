/*
 * Popup listing the guild boss damage ranking. Enabling it clears the last hitter, asks RankData
 * for fresh guild hurt ranking data, hides the list and plays the open tween. When the new-data
 * event arrives, it finds the last-hit player and fills the list through DragParent. Closing plays
 * the hide tween and only then deactivates the object, which runs OnDisable and removes the
 * listener.
 */
using UnityEngine;
using System.Collections.Generic;
using RENNOTIA;
using Configs;


public class BossHurtRankPanel : PanelBase {

	public string itempath = "UI/Prefabs/Guild/BossHurtRankItem";
	public GameObject mMaskobj;
	public GameObject mReturnBtnobj;
	public UIScrollView  m_scrollview;
	public DragParent m_dragParent;
	public UIGrid      m_grid;
	MsgData_sRankingPageInfo m_LastHit = null;
	public UILabel      mLastHitAwardLabel;
	public UISprite     mLastHitAwardIcon;
	/// <summary>
	/// Loads a prefab and returns a new instance of it, or null when the load fails.
	/// </summary>
	private GameObject InstantiateResource(string strPrefab)
	{
		GameObject pfb = CoreEntry.gResLoader.Load(strPrefab,true) as GameObject;
		if(null == pfb)
		{
			return pfb;
		}
		
		pfb = GameObject.Instantiate(pfb) as GameObject;
		return pfb;
	}

    private void OnIconClick(GameObject obj)
    {
        ItemDetailDynamicTips panel = (ItemDetailDynamicTips)MainPanelMgr.Instance.ShowDialog(typeof(ItemDetailDynamicTips).Name, true, 0);
        panel.SetDetail(Configs.CsvLoader.GetRecordGuild(1).bossLastPrice);
    }
	
	
	void Awake () {
        UIEventListener.Get(mReturnBtnobj).onClick = OnClose;
        UIEventListener.Get(mMaskobj).onClick = OnClose;
        UIEventListener.Get(mLastHitAwardIcon.gameObject).onClick = OnIconClick;
	}
	
	
	void Start () {
	}
	
	void OnEnable () { 
		// The connect-start event raised here pairs with the connect-success event raised in
		// OnEventRankData.
		m_LastHit = null;
		RankData.Instance.GetNewRankeData(RankType.mGuildHurtRank);
		CoreEntry.gEventMgr.TriggerEvent(RENNOTIA.GameEvent.GE_UI_PANEL_CONNECT_START, null);
		m_scrollview.gameObject.SetActive (false);
		StartTweenScaleShow (this.gameObject.transform.FindChild ("ScaleContainer").gameObject, OnWindowShowFinish);
		CoreEntry.gEventMgr.AddListener (GameEvent.GE_RANK_NEW_RANK_DATA, OnEventRankData);
	}
	
	void OnDisable () { 
		CoreEntry.gEventMgr.RemoveListener (GameEvent.GE_RANK_NEW_RANK_DATA, OnEventRankData);
		m_LastHit = null;
	} 
	
	private void OnEventRankData(GameEvent ev, RENNOTIA.EventParameter data)
	{
		CoreEntry.gEventMgr.TriggerEvent(RENNOTIA.GameEvent.GE_UI_PANEL_CONNECT_SUCCESS, null);
		mRankData rextData  = null;
		if (RankData.Instance.mRankDataDic.TryGetValue (RankType.mGuildHurtRank, out rextData)) {
			if(GuildDataMgr.Instance.mDataBossInfo != null){
				// The last hitter is the ranking entry whose ID equals the boss info's LastHitID.
				// It stays null when there is no boss info or no match.
				m_LastHit = rextData.RankDataGroup.Find (ss => ss.ID == GuildDataMgr.Instance.mDataBossInfo.LastHitID);
			}
		}
		ShowInfo ();
	} 

	void ShowInfo(){ 
		
		m_scrollview.gameObject.SetActive(true);
		mRankData rextData  = null;
		// Without ranking data, the list is made visible but left unfilled.
		if (!RankData.Instance.mRankDataDic.TryGetValue (RankType.mGuildHurtRank, out rextData)){
            return;
        }
		// The last-hit award icon, with its click-through to the reward detail, appears only when
		// a last hitter was found.
		mLastHitAwardIcon.gameObject.SetActive (m_LastHit != null);
		if(m_LastHit != null){
			mLastHitAwardLabel.text = string.Format("{0}  对BOSS造成了最后一击", m_LastHit.name);
		}
		List<object> objs = new List<object>();
		for (int i = 0; i < rextData.RankDataGroup.Count; i++) {
			objs.Add (rextData.RankDataGroup [i]);
		}
		m_dragParent.Init(CoreEntry.gResLoader.Load(itempath, true) as GameObject, 8, objs, 0, 105,1,true,false,false);
	}



    private void OnWindowShowFinish(GameObject obj)
    {
    }
    private void OnHideFinish(GameObject obj) 
    { 
        this.gameObject.SetActive(false); 
    } 
   
    public void OnClose(GameObject obj)
    { 
		StartTweenScaleHide (this.gameObject.transform.FindChild ("ScaleContainer").gameObject, OnHideFinish);
    } 
}
