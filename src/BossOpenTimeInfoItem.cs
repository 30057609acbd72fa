/*
 * One row of the boss opening schedule. setItem fills it from a guild-level entry: boss name,
 * icon, activity opening time and required level. The guild's current boss is shown white and
 * every other boss is greyed, and the kill labels and award button refer to the same entry.
 */
using UnityEngine;
using RENNOTIA;
using Configs;
public class BossOpenTimeInfoItem : MonoBehaviour {
	
	/// <summary>
	/// 开启时间
	/// </summary>
	public UILabel m_OpenTimeLabel;
	
	
	/// <summary>
	/// 开启等级
	/// </summary>
	public UILabel m_OpenLevelLabel;
	
	/// <summary>
	/// boss名字
	/// </summary>
	public UILabel m_bossNameLabel;
	
	/// <summary>
	/// 开启鼓舞精神
	/// </summary>
	public UISprite m_OpenContainer;
	
	
	/// <summary>
	/// 击杀成功
	/// </summary>
	public GameObject m_bossKillLabel;
	
	
	/// <summary>
	/// 击杀失败
	/// </summary>
	public UILabel m_bossNokillLabel;
	
	/// <summary>
	/// boss图片
	/// </summary>
	public UISprite m_bossIcon;
	
	
	/// <summary>
	/// 领奖按钮
	/// </summary>
	public GameObject m_awardBtnSprite;
	
	
	public int GuildLevelID;
	public GuildLevel m_cfg;
	void Awake () {
		UIEventListener.Get (m_awardBtnSprite).onClick = BrowseAward;		
		
		UIEventListener.Get (this.gameObject).onClick = OnItemClick;
	}
	
	public void LoadControl(){
		
	}
	
	
	public void OnItemClick(GameObject obj){
		// The icon color doubles as state. setItem leaves it white only for the guild's current
		// boss, and only then does a click show the tip.
		if(m_bossIcon.color == Color.white)
			Tips.SetTipsText("未到开放时间!", "OnItemClick");
	}
	
	public void BrowseAward(GameObject obj){
		
		// Nothing opens until setItem has bound an entry. The dialog is told which level's awards
		// to show.
		if (m_cfg == null)
			return;
		BossAwardBrowerPanel panel = (BossAwardBrowerPanel)MainPanelMgr.Instance.ShowDialog ("BossAwardBrowerPanel");
		panel.m_guildLevel	= this.m_cfg.level;
	}
	
	public void setItem(GuildLevel cfg){
		this.m_cfg = cfg;
		// gul is the boss entry for the guild's current level, used to pick out the boss that is
		// open now; a role in no guild has none.
		Configs.GuildLevel gul = GuildDataMgr.Instance.GuildInfo == null ? null : CsvLoader.GetRecordGuildLevel (GuildDataMgr.Instance.GuildInfo.level);
		m_bossIcon.spriteName = this.m_cfg.icon;
		m_bossIcon.color = Color.white;
		m_bossNameLabel.text = cfg.bossName;
		
		Configs.Activity act = Configs.CsvLoader.GetRecordActivity (19);
		
		// Uses only the first start and close times of activity record 19, each padded to two
		// digits inside NGUI color tags. For example, hours 9 and 21 with minutes 0 and 30 give
		// 09:00-21:30.
		string str = string.Format ("[0c860c]{0}:{1}-{2}:{3}[-][4d6574]  开启[-]",
		                            act.startHour[0].ToString ("00"),
		                            act.startMin[0].ToString ("00"),
		                            act.closeHour[0].ToString ("00"),
		                            act.closeMin[0].ToString ("00"));
		
		CommonTools.SetText(m_OpenTimeLabel,str);
		
		m_OpenLevelLabel.text = string.Format ("{0}级开启", cfg.level);
		m_OpenContainer.gameObject.SetActive (true);
		
		// An entry is unlocked when a guild exists and its level is at least the entry's level.
		// Among unlocked entries, only the one whose bossId matches the current level's boss is
		// marked open.
		if (GuildDataMgr.Instance.GuildInfo != null && this.m_cfg.level <= GuildDataMgr.Instance.GuildInfo.level) {
			if (this.m_cfg.bossId == gul.bossId) {
				m_OpenContainer.gameObject.SetActive (false);
				m_OpenLevelLabel.text =string.Format ("已开启", "");
			} else {
				m_bossIcon.color = Color.gray;
				m_OpenContainer.gameObject.SetActive (true);
			}
		} else {
			m_bossIcon.color = Color.gray;
			m_OpenContainer.gameObject.SetActive (true);
		}
		
		
		/// 击杀 状态
		m_bossKillLabel.gameObject.SetActive (false);
		
		// Both labels require the entry to be the current, unlocked boss. State 2 shows the killed
		// mark and state 3 shows the not-killed label.
		if (GuildDataMgr.Instance.mDataBossInfo != null && GuildDataMgr.Instance.GuildInfo != null){
			m_bossKillLabel.gameObject.SetActive (
				(this.m_cfg.bossId == gul.bossId)
				&& GuildDataMgr.Instance.mDataBossInfo.state == 2
				&& !(this.m_cfg.level > GuildDataMgr.Instance.GuildInfo.level));
			m_bossNokillLabel.gameObject.SetActive (
				(this.m_cfg.bossId == gul.bossId)
				&& GuildDataMgr.Instance.mDataBossInfo.state == 3
				&& !(this.m_cfg.level > GuildDataMgr.Instance.GuildInfo.level));
			
		}
		
	}
}
