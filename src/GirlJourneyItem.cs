/*
 * Shows one travel entry's countdown. Awake caches the child widgets by name, OnEnable clears them
 * and starts a one-second repeating CountDownTick, and OnDisable stops it. Other code sets
 * m_LeftTime, m_TotalTime and m_RobLeftTime. The tick reads them, advances the progress bar and
 * writes either the travel countdown or, while a rob countdown runs, that one into the same label.
 */
using UnityEngine;

public class GirlJourneyItem : Common_Base {
    public UISprite m_SpriteIcon = null;
	public UIButton m_ButtonJourney = null;
	public UILabel m_LabelLimite = null;
	public UISlider m_ProgessBar = null;
	public UILabel m_LabelLeftTime = null;
	public UILabel m_LabelTotalTime = null;
	public GameObject m_SpriteFuck = null;
	public UISprite m_SpriteGirlIcon = null;
	public UILabel m_LabelRobName = null;
	public UISprite m_Allow = null;

	[HideInInspector]
	public int m_LeftTime = 0;
	[HideInInspector]
	public int m_TotalTime = 0;
	
	[HideInInspector]
	public int m_RobLeftTime = 0;

	void Awake(){
		m_SpriteIcon = FindComponentDeepSearch<UISprite> ("SpriteCityIcon");
		m_SpriteGirlIcon = FindComponentDeepSearch<UISprite> ("SpriteGirlIcon");
		m_ButtonJourney = FindComponentDeepSearch<UIButton> ("ButtonJourney");
		m_LabelLimite = FindComponentDeepSearch<UILabel> ("LabelLimite");
		m_ProgessBar = FindComponentDeepSearch<UISlider> ("ProgessBar");
		m_LabelLeftTime = FindComponentDeepSearch<UILabel> ("LabelLeftTime");
		m_LabelTotalTime = FindComponentDeepSearch<UILabel> ("LabelTotalTime");
		m_SpriteFuck = FindComponentDeepSearch<Transform>("SpriteFuck").gameObject;
		m_LabelRobName = FindComponentDeepSearch<UILabel> ("LabelRobName");
		m_Allow = FindComponentDeepSearch<UISprite> ("Allow");
	}
	void OnEnable(){
		this.m_ButtonJourney.gameObject.SetActive (false);
		this.m_LabelLimite.gameObject.SetActive (false);
		this.m_ProgessBar.gameObject.SetActive (false);
		this.m_LabelTotalTime.text = string.Empty;
		this.m_LabelLeftTime.text = string.Empty;
		this.m_ProgessBar.value = 0.0f;
		// Cancelling first stops a re-enable from stacking a second repeating timer. The first
		// tick fires one second after enabling.
		CancelInvoke ("CountDownTick");
		InvokeRepeating ("CountDownTick" , 1.0f , 1.0f);
	}
	void OnDisable(){
		CancelInvoke ("CountDownTick");
	}

	//---------------------倒计时------------------------
	public void CountDownTick(){
		// OnEnable hides the progress bar, so nothing counts down until other code shows it again.
		if (!m_ProgessBar.gameObject.activeInHierarchy) {
			return;
		}
		// Progress is measured before this tick's decrement: with 14400 total and 3600 left, the
		// bar reads 0.75.
		m_ProgessBar.value = (m_TotalTime - m_LeftTime) / (float)m_TotalTime;
		if (m_LeftTime > 0) {
			--m_LeftTime;
			if (m_LeftTime < 0) {
				m_LeftTime = 0;
			}
			
			int tickTemp = m_LeftTime;
			m_LabelLeftTime.text = "剩余:";
            string strHour = string.Empty;
			// Hours are not zero-padded. For example, 3725 seconds gives 1:, the remaining 125
			// gives 02: and 05, so the label reads the prefix plus 1:02:05.
			if (tickTemp >= 3600) {
                int hour = tickTemp / 3600;
				strHour = hour.ToString();
				m_LabelLeftTime.text += strHour + ":";
			} else {
				m_LabelLeftTime.text += "00:";
			}
			tickTemp = tickTemp % 3600;
			string strMinite = string.Empty;
			if (tickTemp >= 60) {
				if (tickTemp / 60 < 10) {
					strMinite = "0" + (tickTemp / 60).ToString();
				} else {
                    int minite = tickTemp / 60;
					strMinite = minite.ToString();
				}
				m_LabelLeftTime.text += strMinite + ":";
			} else {
				// The label already holds the prefix here, so anything under a minute shows as
				// 00:00:ss.
				if (m_LabelLeftTime.text != string.Empty) {
					m_LabelLeftTime.text += "00:";
				}
			}
            
			string strSec = string.Empty;
			if (tickTemp % 60 < 10) {
				strSec = "0" + (tickTemp % 60).ToString();
			} else {
                int sec = tickTemp % 60;
				strSec = sec.ToString();
			}
			m_LabelLeftTime.text += strSec;
		} else {
			m_LabelLeftTime.text = "抵达目的地";
		}

		// This runs after the travel text is written, so a running rob countdown overwrites the
		// label with its own prefix in the same h:mm:ss layout.
		if (m_RobLeftTime > 0) {
			--m_RobLeftTime;
			if (m_RobLeftTime < 0) {
				m_RobLeftTime = 0;
			}

			int tickTemp = m_RobLeftTime;
			m_LabelLeftTime.text = "占领倒计时:";
			string strHour = string.Empty;
			if (tickTemp >= 3600) {
                int hour = tickTemp / 3600;
				strHour = hour.ToString();
				m_LabelLeftTime.text += strHour + ":";
			} else {
				m_LabelLeftTime.text += "00:";
			}
			tickTemp = tickTemp % 3600;
			string strMinite = string.Empty;
			if (tickTemp >= 60) {
				if (tickTemp / 60 < 10) {
					strMinite = "0" + (tickTemp / 60).ToString();
				} else {
                    int minite = tickTemp / 60;
                    strMinite = minite.ToString();
				}
				m_LabelLeftTime.text += strMinite + ":";
			} else {
				if (m_LabelLeftTime.text != string.Empty) {
					m_LabelLeftTime.text += "00:";
				}
			}
			
			string strSec = string.Empty;
			if (tickTemp % 60 < 10) {
				strSec = "0" + (tickTemp % 60).ToString();
			} else {
				strSec = (tickTemp % 60).ToString();
			}
			m_LabelLeftTime.text += strSec;
		}
	}
}
