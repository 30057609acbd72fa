/*
 * Lists up to three travel entries from GirlMgr.Instance.RobData over a 3x3 grid of road items,
 * with one row per entry and one column per trip length. OnEnable hides the grid, registers the
 * list and award listeners that OnDisable removes, and requests the list. GetRobList then fills
 * each info panel, shows its road item and sets its countdowns. Each take button either opens the
 * rob dialog or asks the server for the reward. A successful award reply logs the currency and
 * requests the list again.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using RENNOTIA;
using Configs;

public class GirlJourneyRobUI : PanelBase {
    private UIButton m_ButtonRefresh = null;
    private CommonTopBar m_CommonTopBar = null;
    /// <summary>
    /// Nine road items, found as ProgessBar0 to ProgessBar8. The first three form the top row, the
    /// next three the middle row and the last three the bottom row.
    /// </summary>
    private JourneyRoadItem[] m_ProgressBars = new JourneyRoadItem[9];
    private JourneyInfoItem[] m_JourneyInfoItems = new JourneyInfoItem[3];
    /// <summary>
    /// One dictionary per row, keyed by trip length in hours (4, 8, 12). For example, index 4 lands
    /// in the middle row under key (4 - 2) * 4 = 8.
    /// </summary>
    private List<Dictionary<int, JourneyRoadItem>> m_RoadItems = new List<Dictionary<int, JourneyRoadItem>>();

	void Awake () {
		m_ButtonRefresh = FindComponentDeepSearch <UIButton> ("ButtonRefresh");
		for (int i = 0 ; i < 9 ; i++) {
			m_ProgressBars.SetValue (FindComponentDeepSearch <JourneyRoadItem> ("ProgessBar" + i) , i);
		}

		int index = 0;
        // 屏幕最上面的一排从左到右的顺序为日程为4小时 | 8小时 | 12小时
		m_RoadItems.Add (new Dictionary<int, JourneyRoadItem>());
		for (; index < 3 ; ++index) {
            // 4* 1, 4* 2, 4* 3
			m_RoadItems[0].Add ((index + 1) * 4 , m_ProgressBars[index]);
		}
        // 屏幕中间的一排从左到右的顺序为日程为4小时 | 8小时 | 12小时
		m_RoadItems.Add (new Dictionary<int, JourneyRoadItem>());
		for (; index < 6 ; ++index) {
            // 4* 1, 4* 2, 4* 3
            m_RoadItems[1].Add ((index - 2) * 4 , m_ProgressBars[index]);
		}
        // 屏幕最下面的一排从左到右的顺序为日程为4小时 | 8小时 | 12小时
		m_RoadItems.Add (new Dictionary<int, JourneyRoadItem>());
		for (; index < 9 ; ++index) {
            // 4* 1, 4* 2, 4* 3
            m_RoadItems[2].Add ((index - 5) * 4 , m_ProgressBars[index]);
		}

		//----------刷新页面
		for (int i = 0 ; i < 3 ; ++i) {
			m_JourneyInfoItems.SetValue (FindComponentDeepSearch<JourneyInfoItem> ("JourneyInfoItem" + i) , i);
		}
	}
	
	void Start () {
		UIEventListener.Get (m_ButtonRefresh.gameObject).onClick = OnRefreshClick;

		for (int i = 0 ; i < 3 ; ++i) {
			// Each take button is named by its position, so OnRobClick can parse the RobData index
			// back from the clicked object.
			m_JourneyInfoItems[i].m_ButtonTake.name = i.ToString ();
			UIEventListener.Get (m_JourneyInfoItems[i].m_ButtonTake).onClick = OnRobClick;
		}
	}

	private void OnRobClick (GameObject obj) {
		int index = int.Parse (obj.name);
		MsgData_StBeautyRobData data = GirlMgr.Instance.RobData[index];
		// A zero robtime means the entry has not been robbed, so the click opens the rob dialog.
		// Otherwise the click tries to collect the reward.
		if (data.robtime == 0) {
			GirlRobStartUI robUi = MainPanelMgr.Instance.ShowDialog ("GirlRobStartUI" , true) as GirlRobStartUI;
			robUi.InitData (data , ROB_TYPE.ROB);
		} else {
            // 领取掠夺到的物品
			// robtime是否超过1小时
			DateTime now = MainRole.Instance.GetServerCurTime();
			// Server times count seconds from 2010-01-01 00:00:00, and this line builds that base.
			DateTime dtbase2010 = DateTime.Parse (DateTime.Now.ToString("2010-01-01 00:00:00"));
			DateTime dtrobtime = dtbase2010.AddSeconds (data.robtime);
			TimeSpan ts = now.Subtract (dtrobtime);
			// Collecting needs at least an hour since robtime, and earlier clicks do nothing. The
			// road items stay hidden until the refreshed list arrives.
			if (ts.TotalSeconds >= 3600) {
                //! 刷新路线表: 领取后需要刷新路线表的状态
				for (int i = 0 ; i < 9 ; i++) {
					m_ProgressBars[i].gameObject.SetActive(false);
				}
                // 通知服务器进行领取操作
				NetLogicGame.Instance.sendTakeRobAward (data.actorid , data.beautyid);
			}
		}
	}

	private void OnRefreshClick (GameObject obj) {
		NetLogicGame.Instance.sendGirlRobList ();
	}

	private void OnEnable () {
		CoreEntry.gEventMgr.AddListener (GameEvent.GE_MSG_GIRL_ROB_LIST , GetRobList);
		// 处理领取掠夺奖励后的消息
		CoreEntry.gEventMgr.AddListener (GameEvent.GE_MSG_GIRL_ROB_AWARD , GetRobAward);
		// The top bar is shown 0.1 seconds later. OnReturnPrePanel uses m_CommonTopBar, so this
		// must have run first.
		Invoke ("DelayShowTopBar" , 0.1f);

		for (int i = 0 ; i < 9 ; i++) {
			this.m_ProgressBars[i].gameObject.SetActive(false);
		}
		// 重新打开该界面的时候，就会发送这个旅游的消息数据: 进入之后会发送旅行请求数据
		NetLogicGame.Instance.sendGirlRobList ();
	}

	private void OnDisable () {
		CoreEntry.gEventMgr.RemoveListener (GameEvent.GE_MSG_GIRL_ROB_LIST , GetRobList);
		CoreEntry.gEventMgr.RemoveListener (GameEvent.GE_MSG_GIRL_ROB_AWARD , GetRobAward);
	}

	//------------------------------领取奖励后刷新
	private void GetRobAward (RENNOTIA.GameEvent ge , RENNOTIA.EventParameter paramter) {
		MsgData_sGetBeautyRobPrizeResult msgData = paramter.msgParameter as MsgData_sGetBeautyRobPrizeResult;
		// Only a zero result is handled. Item id 2 is logged as yuanbao and id 1 as gold, then the
		// tips show and the list is requested again, which triggers GetRobList.
		if (msgData.result == 0) {
			for (int i = 0 ; i < msgData.items.Count ; i++) {
				if (msgData.items[i].itemid == 2) {
					DataAnalyser.instance.Coin_Get ("美人掠夺奖励" , DataEvent.DE_YUANBAO , msgData.items [i].itemcnt , 0 , MainRole.Instance.yuanbao);
				} else if (msgData.items[i].itemid == 1) {
					DataAnalyser.instance.Coin_Get ("美人掠夺奖励" , DataEvent.DE_GOLD , msgData.items [i].itemcnt , 0 , MainRole.Instance.money);
				}
			}
			RENNOTIA.GetItemTips.SetTipsItem (msgData.items , "获得奖励");
			NetLogicGame.Instance.sendGirlRobList ();
		}
	}

	//-------------------------------打开界面显示路线图标
	private void GetRobList (GameEvent ge , EventParameter paramter) {
		DateTime now = MainRole.Instance.GetServerCurTime ();
		for (int i = 0 ; i < m_JourneyInfoItems.Length ; i++) {
			m_JourneyInfoItems[i].m_JourneyInfo.SetActive (true);
			int index = i;
			JourneyInfoItem jourItem = this.m_JourneyInfoItems[i];
			// Every info panel is shown, but only those with a RobData entry get filled.
			if (index < GirlMgr.Instance.RobData.Count) {
				MsgData_StBeautyRobData data = GirlMgr.Instance.RobData[i];
                // 小于3就是第一行  小于6就是第二行 小于9就是第三行
				jourItem.m_JourneyRoadItem = m_RoadItems[i][data.timetype];
				jourItem.m_JourneyRoadItem.gameObject.SetActive (true);

                jourItem.m_SpriteCityName.spriteName = GirlJourneyUI.gCityNameMaps[data.timetype];
				DateTime dtbase2010 = DateTime.Parse(DateTime.Now.ToString("2010-01-01 00:00:00"));
				DateTime starttime = dtbase2010.AddSeconds (data.starttime);
				Harem haremRecord = CsvLoader.GetRecordHarem ((int)data.beautyid);
				// Prize tiers are indexed by timetype / 4 - 1, so an 8-hour trip reads tier 1.
				// Each listed count is then divided by timetype; for example, 24 over 8 hours
				// shows X3.
				BeautyTravelPrize travelSpriteName = GirlMgr.gTravelPrizeMap[haremRecord.femeID][data.timetype / 4 - 1];
				jourItem.m_LabelInfo.text = haremRecord.name + "出游中\n占领获得奖励:\n";
				for (int j = 0 ; j < travelSpriteName.itemid.Length ; ++j) {
					ItemDesc item = Configs.CsvLoader.GetRecordItemDesc (travelSpriteName.itemid[j]);
					if (item != null) {
						jourItem.m_LabelInfo.text += (item.itemName + "X" + (travelSpriteName.itemcnt[j] / data.timetype) + "\n");
					}
                }
				TimeSpan ts = now.Subtract (starttime);
				int ticks = (int)ts.TotalSeconds;
				int leftSeconds = data.timetype * 60 * 60;
				// Left time is the trip length minus the time since start. A 4-hour trip started
				// 3000 seconds ago leaves 14400 - 3000 = 11400.
				int total = leftSeconds - ticks;
				jourItem.m_LeftTime = total;
				jourItem.m_TotalTime = leftSeconds;

				if (haremRecord != null) {
					jourItem.m_JourneyRoadItem.m_SpriteGirlIcon.spriteName = haremRecord.HeadIcon;
				}

				if (data.robtime > 0) {
					jourItem.m_JourneyRoadItem.m_SpriteFuck.SetActive(true);
					jourItem.m_JourneyRoadItem.m_LabelRobName.text = MainRole.Instance.name;
					DateTime robtimedata = DateTime.Parse(DateTime.Now.ToString("2010-01-01 00:00:00")).AddSeconds(data.robtime);
					ts = now.Subtract (robtimedata);
					// Within an hour of robtime, a rob countdown runs and the button stays hidden.
					// After that, the button offers to take the reward.
					if (ts.TotalSeconds < 3600) {
						jourItem.m_RobLeftTime = 3600 - (int)ts.TotalSeconds;
						jourItem.m_ButtonTake.SetActive(false);
					} else {
						jourItem.m_ButtonTake.SetActive(true);
						jourItem.m_LabelButtonText.text = "领取";
					}
				} else {
					jourItem.m_JourneyRoadItem.m_SpriteFuck.SetActive(false);
					jourItem.m_ButtonTake.SetActive(true);
					jourItem.m_LabelButtonText.text = "占领";
					// Unrobbed entries offer the occupy button and clear any old rob countdown.
					jourItem.m_RobLeftTime = 0;
				}
				jourItem.CountDownTick ();
			}
		}
	}

	public override string getPanelName ()
    {
        return "夺爱";
	}

	private void DelayShowTopBar(){
        m_CommonTopBar = (CommonTopBar)MainPanelMgr.Instance.ShowDialog ("CommonTopBar" , true);
    }

    public override void OnReturnPrePanel(bool hasEffect)
    {
		m_CommonTopBar.playLeaveAnimation ();
		// The return waits PanelMainUI.ANIM_TIME so the top bar's leave animation can play.
		Invoke ("DelayReturn" , PanelMainUI.ANIM_TIME);
    }

	private void DelayReturn(){
		// If there is no previous panel to go back to, GirlJourneyUI is opened instead.
		if (!MainPanelMgr.Instance.ReturnPrePanel (true)) {
			PanelMgr.ShowPanel ("GirlJourneyUI" , true , null);
		}
	}
}
