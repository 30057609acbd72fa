/*
 * Lets the player pick a trip city and a girl for a journey. Awake builds three city items and one
 * photo item per Harem record. Clicks store the picks in GirlMgr.Instance.JourneyCityId and
 * JourneyGirlId. Once both are set, the expected award and the journey button appear, and the
 * button opens JourneyTeamSetUI as ROB_TYPE.DEPART. OnEnable clears both picks and recolours each
 * photo by whether that girl is travelling, owned or not owned.
 */
using UnityEngine;
using System.Collections.Generic;
using RENNOTIA;
using Configs;

public class GirlJourneyStartUI : PanelBase {
    private UIGrid m_GridPhoto = null;
    private UIGrid m_GridCity = null;
    private UIButton m_ButtonJourney = null;
    private UIButton m_ButtonAward = null;
    private GameObject m_BigBG = null;
    private GameObject m_SmallBG = null;
    private UILabel m_LabelAward = null;

	private List<GirlJourneyPhotoItem> m_ItemList = new List<GirlJourneyPhotoItem>();

	void Awake(){
		m_GridPhoto = FindComponentDeepSearch<UIGrid> ("GridPhoto");
		m_GridCity = FindComponentDeepSearch<UIGrid> ("GridCity");
		m_ButtonJourney = FindComponentDeepSearch<UIButton> ("ButtonJourney");
		m_ButtonAward = FindComponentDeepSearch<UIButton> ("ButtonAward");
		m_BigBG = FindComponentDeepSearch<Transform> ("大黑背景").gameObject;
		m_LabelAward = FindComponentDeepSearch<UILabel> ("LabelAward");

		for (int i = 0 ; i < 3 ; i++) {
			GameObject obj = NGUITools.AddChild (m_GridCity.gameObject , CoreEntry.gResLoader.Load ("UI/Prefabs/Girl/GirlJourneyCityItem") as GameObject);
			// Each city item is named by its trip hours (4, 8, 12). OnCityClick parses that name
			// back, and the same value keys the icon map.
			obj.name = ((i + 1) * 4).ToString ();
			GirlJourneyCityItem item = obj.GetComponent<GirlJourneyCityItem> ();
			item.m_SpriteIcon.spriteName = GirlJourneyUI.gCityIconMaps [(i + 1) * 4];
			item.m_LabelTime.text = "护送时间:" + ((i + 1) * 4) + "小时";
			UIEventListener.Get (obj).onClick = OnCityClick;
		}

		m_ItemList.Clear ();
		CsvTable harem = CsvMgr.Instance.loadFile ("Harem");
		for (int i = 0 ; i < harem.Count ; i++) {
			Harem record = harem.mList[i] as Harem;
			GameObject obj = NGUITools.AddChild (m_GridPhoto.gameObject , CoreEntry.gResLoader.Load ("UI/Prefabs/Girl/GirlJourneyPhotoItem") as GameObject);
			// Photo items are named by femeID, so clicks and OnEnable read the girl id from the
			// object name.
			obj.name = record.femeID.ToString ();
			GirlJourneyPhotoItem item = obj.GetComponent<GirlJourneyPhotoItem> ();
			item.m_Texture.mainTexture = CoreEntry.gResLoader.Load (record.model , typeof (Texture)) as Texture;
			item.m_TextureName.mainTexture = CoreEntry.gResLoader.Load (record.pic , typeof (Texture)) as Texture;
			item.m_LabelAward.text = string.Empty;
			item.m_SpriteJourney.SetActive (false);
			m_ItemList.Add (item);
			UIEventListener.Get (obj).onClick = OnGirlClick;
		}
	}

	private void OnCityClick (GameObject obj) {
		int cityId = int.Parse (obj.name);
		GirlMgr.Instance.JourneyCityId = cityId;
		CheckJourneyButton ();
	}

	private void OnGirlClick (GameObject obj) {
		int FemeId = int.Parse (obj.name);
		// Girls the player does not own, and girls already travelling, are ignored.
		if (!GirlMgr.Instance.GirlInfo.beautyid.Contains ((uint)FemeId) || GirlMgr.Instance.JourneyGirlIds.Contains (FemeId)) {
			return;
		}
		GirlMgr.Instance.JourneyGirlId = FemeId;
		CheckJourneyButton ();
	}

	private void CheckJourneyButton () {
		// The award text and journey button appear only once both a city and a girl are chosen.
		// Nothing here hides the button again; OnEnable does that.
		if (GirlMgr.Instance.JourneyCityId > 0 && GirlMgr.Instance.JourneyGirlId > 0) {
			// The tier index is hours / 4 - 1, so a 12-hour city reads tier 2. Counts are shown
			// whole, each followed by the separator, including the last.
			BeautyTravelPrize admiration = GirlMgr.gTravelPrizeMap[GirlMgr.Instance.JourneyGirlId][GirlMgr.Instance.JourneyCityId / 4 - 1];

			m_LabelAward.text = "可获得: ";
			for (int i = 0 ; i < admiration.itemid.Length ; ++i) {
				ItemDesc desc = CsvLoader.GetRecordItemDesc (admiration.itemid[i]);
				if (desc != null) {
					m_LabelAward.text += (desc.itemName + "X" + admiration.itemcnt[i] + "、");
				}
			}
			m_ButtonJourney.gameObject.SetActive (true);
		}
	}
	
	private void OnJourneyClick (GameObject obj) {
		JourneyTeamSetUI JourneyTeam = MainPanelMgr.Instance.ShowDialog ("JourneyTeamSetUI" , true) as JourneyTeamSetUI;
		JourneyTeam.RobType = ROB_TYPE.DEPART;
	}

	// Use this for initialization
	void Start () {
		UIEventListener.Get (m_BigBG).onClick = OnReturnClick;
		UIEventListener.Get (m_ButtonJourney.gameObject).onClick = OnJourneyClick;
	}

	void OnEnable () {
		// The picks are zeroed on each open, so CheckJourneyButton stays idle until both are
		// chosen again.
		GirlMgr.Instance.JourneyCityId = 0;
		GirlMgr.Instance.JourneyGirlId = 0;
		m_ButtonJourney.gameObject.SetActive (false);
		m_LabelAward.text = string.Empty;
		
		for (int i = 0 ; i < m_ItemList.Count ; i++) {
			uint FemeId = uint.Parse (m_ItemList[i].gameObject.name);
			GirlJourneyPhotoItem item = m_ItemList[i];
			item.GetComponent<UIToggle> ().curValue = false;
			// Travelling girls are greyed out, locked and given the journey marker. Owned girls
			// are shown normally, and all others are blacked out and locked.
			if (GirlMgr.Instance.JourneyGirlIds.Contains ((int)FemeId)) {
				item.m_Texture.color = new Color (0.5f , 0.5f , 0.5f , 1f);
				item.GetComponent<UIToggle> ().enabled = false;
				item.m_SpriteJourney.SetActive (true);
			} else if (GirlMgr.Instance.GirlInfo.beautyid.Contains (FemeId)) {
				item.m_Texture.color = new Color (1f , 1f , 1f , 1f);
				item.GetComponent<UIToggle> ().enabled = true;
				item.m_SpriteJourney.SetActive (false);
			} else {
				item.m_Texture.color = new Color (0f , 0f , 0f , 1f);
				item.GetComponent<UIToggle> ().enabled = false;
				item.m_SpriteJourney.SetActive (false);
			}
		}
	}
	
	void OnDisable () {
	}

	private void OnReturnClick (GameObject obj) {
		// Clicking the big black background closes this dialog.
		MainPanelMgr.Instance.HideDialog ("GirlJourneyStartUI" , true);
	}
}
