/*
 * Drives the guild boss challenge panel. When the panel is enabled, or a boss-info or inspire
 * event arrives, ShowInfo resets every widget and then fills it from GuildDataMgr's boss info, the
 * inspire buffs, the guild level config and the guild hurt ranking. A positive server cooldown
 * starts a once-a-second countdown in updatetime, which swaps the clear-CD button for the
 * challenge button when it runs out. The inspire and clear-CD handlers check VIP level, inspire
 * state and currency locally before sending requests.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using RENNOTIA;
using Configs;
using LitJson;


public class BossChallengleInfo : MonoBehaviour {

	public UILabel m_Label_MAtk;
	public UILabel m_Label_MRank;
	public UISlider m_BloodProgress;
	public GameObject m_inspireBtnSprite;
	public UILabel m_Label_inspire;
	public UILabel m_Label_inspireVipLevel;
	public UILabel m_Label_cdtime;
	public UILabel m_Label_cdCostyuanbao;
	public UIButton m_btn_cdClear;
	public UILabel m_progressLabel;
	public UILabel m_progressBossNameLabel;
	public UIButton m_btnchallenge;
	public UISprite m_spriteCdbackground;
	public UILabel m_Label_buffAttr;
	public UITexture m_BigBg;

	/// <summary>
	/// Re-read from guild record 1 on every access. The same value appears in the hint text and
	/// serves as the VIP gate in InspireBtn.
	/// </summary>
	public int m_vipInspireLevel {
		get { 
			return Configs.CsvLoader.GetRecordGuild (1).GuildBossLevel;
		}
	}

    private int m_cd;   // 挑战冷却倒计时

    void Awake () {
    }


    /// <summary>
    /// Listeners are added here and removed in OnDisable, so the panel reacts to boss events only
    /// while it is active. ShowInfo runs at once so the panel doesn't keep its last contents.
    /// </summary>
    void OnEnable () {
		CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_GUILD_BOSSINFO, GE_MSG_GUILD_BOSSINFO); 
		CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_GUILD_BOSSGUWU, OnGuildBossAwardGuwu); 
		ShowInfo ();
	}
	
	void OnDisable () {
		CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_GUILD_BOSSINFO, GE_MSG_GUILD_BOSSINFO); 
		CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_GUILD_BOSSGUWU, OnGuildBossAwardGuwu); 
 	} 

	// 活动信息返回
	private void GE_MSG_GUILD_BOSSINFO(GameEvent mge, EventParameter param = null){ 
		ShowInfo(); 
	} 
	
	private void OnGuildBossAwardGuwu(RENNOTIA.GameEvent mge, EventParameter param) { 
		MsgData_sGBGuwu data = param.msgParameter as MsgData_sGBGuwu;
		ShowInfo (); 
	} 

	public void ShowInfo(){ 

        // Every widget is reset to its no-data state first, so with no mDataBossInfo the panel
        // shows zero damage, unranked, full HP and no cooldown.
        CommonTools.SetText(m_Label_MAtk, "我的伤害：0");
        CommonTools.SetText(m_Label_MRank, "我的排名：未上榜");
        m_Label_inspireVipLevel.text = string.Format("VIP{0}以上玩家鼓舞士\n气增加军团整体伤害", m_vipInspireLevel);
        m_BloodProgress.value = 1f;
        m_inspireBtnSprite.gameObject.SetActive(true);
        m_progressLabel.text = string.Empty;
        m_Label_inspire.text = "鼓舞士气";

        // Adds up the first parameter of the first effect of each inspire buff; a buff with no
        // config or no effect record adds nothing. For example, parameters 12.5 and 7.8 give 20.3,
        // shown as 20% after FloorToInt.
        float point = 0;
        List<int> buffList = GuildDataMgr.Instance.GetInspireBuffID();
        for (int i = 0; i < buffList.Count; ++i)
        {
            int buffID = buffList[i];
            skillBuff buffCfg = Configs.CsvLoader.GetRecordskillBuff(buffID);
            if (buffCfg == null)
                continue;

            skillBuffEffect buffEffect = CsvLoader.GetRecordskillBuffEffect(buffCfg.buffeffect[0]);
            if(buffEffect != null)
                point += buffEffect.fParam[0];
        }

		m_Label_buffAttr.text = string.Format("累积提升攻击:{0}%", Mathf.FloorToInt(point));

        m_Label_cdtime.gameObject.SetActive(false);
        Guild gu = CsvLoader.GetRecordGuild(1);
        if (gu != null)
        {
            m_Label_cdCostyuanbao.text = gu.clearCdMoney.ToString();
        }
        m_btn_cdClear.gameObject.SetActive(false);

        if (GuildDataMgr.Instance.mDataBossInfo != null && GuildDataMgr.Instance.mDataBossInfo.guwu == 1)
        {
            m_Label_inspire.text = "已鼓舞";
        }

        m_spriteCdbackground.enabled = false;

        if (GuildDataMgr.Instance.mDataBossInfo != null)
        {
            float curHP = GuildDataMgr.Instance.mDataBossInfo.hp;
            float maxHP = GuildDataMgr.Instance.BossMaxHp;
            int cdTime = (int)GuildDataMgr.Instance.mDataBossInfo.cd;
            // For example, hp 2500 of max 10000 sets the slider to 0.25 and the label to
            // 2500/10000. The decimal cast prints the numbers in plain digits rather than in float
            // exponent form.
            m_BloodProgress.value = (float)curHP / (float)maxHP;     
            m_progressLabel.text = string.Format("{0}/{1}", (decimal)curHP, (decimal)maxHP);
            uint hurt = GuildDataMgr.Instance.mDataBossInfo.myhurt;
            if (hurt != 0)
            {
                CommonTools.SetText(m_Label_MAtk, string.Format("我的伤害：{0}", hurt));
            }

            // cd
            m_btn_cdClear.gameObject.SetActive(cdTime > 0);
            m_btnchallenge.gameObject.SetActive(cdTime <= 0);
            m_spriteCdbackground.enabled = m_btn_cdClear.gameObject.activeSelf;

            GuildLevel cfg = CsvLoader.GetRecordGuildLevel(GuildDataMgr.Instance.GuildInfo.level);
            if (cfg != null)
            {
                m_progressBossNameLabel.text = cfg.bossName;
                // The previous boss effect is destroyed before the new one is added and renamed
                // effectobj, so repeated ShowInfo calls replace the effect instead of stacking
                // copies.
                Transform trans = this.transform.FindChild("effectobj");
                if (trans != null)
                {
                    NGUITools.Destroy(trans.gameObject);
                }
                Texture2D texture = (Texture2D)CoreEntry.gResLoader.Load(string.Format("UI/Atlas/Guild/{0}", cfg.bossIcon), typeof(Texture2D));
                if (texture!=null)
                {   
                    m_BigBg.mainTexture = (Texture)texture;
                }
                GameObject obj = CoreEntry.gResLoader.Load(cfg.bossEffect) as GameObject;
                obj = NGUITools.AddChild(this.gameObject, obj);
                obj.name = "effectobj";
            }

            m_cd = cdTime;
            if (m_cd > 0)
            {
                updatetime();
            }

            // 排名
            mRankData mydata = null;
            if (RankData.Instance.mRankDataDic.TryGetValue(RankType.mGuildHurtRank, out mydata))
            {
                // The player's entry is matched by role name in the guild hurt ranking. With no
                // match, the rank label keeps its unranked default.
                MsgData_sRankingPageInfo _item = mydata.RankDataGroup.Find(ss=>ss.name.Equals(MainRole.Instance.name));
                if (_item != null)
                {
                    CommonTools.SetText(m_Label_MRank, string.Format("我的排名： {0}", _item.index));
                }
            }
        }
	}

    /// <summary>
    /// Each call lowers m_cd by one before updating the widgets, then schedules itself again after
    /// 1 second while time remains. For example, a cooldown of 3 shows 2 at once and 1 a second
    /// later; at 0 it hides the timer and shows the challenge button.
    /// </summary>
    public void updatetime()
    {
        m_cd--;
        m_btn_cdClear.gameObject.SetActive(m_cd > 0);
        m_btnchallenge.gameObject.SetActive(m_cd <= 0);
        m_Label_cdtime.gameObject.SetActive(m_cd > 0);
        m_spriteCdbackground.enabled = m_btn_cdClear.gameObject.activeSelf;
        m_Label_cdtime.text = string.Format(" 下次挑战剩余时间: {0} 秒", m_cd);
        // Cancelling any pending call first keeps a single countdown chain alive when ShowInfo
        // restarts the timer mid-countdown.
        base.CancelInvoke("updatetime");
        if (m_cd <= 0)
            return;
        Invoke("updatetime", 1f);
    }

    // 请求鼓舞
    public void InspireBtn(GameObject obj)
    {
		if (MainRole.Instance.viplevel < m_vipInspireLevel) {
			Tips.SetTipsText (string.Format("VIP{0}开启鼓舞", m_vipInspireLevel), "InspireBtn");
			return;
		}

        if (GuildDataMgr.Instance.mDataBossInfo != null && GuildDataMgr.Instance.mDataBossInfo.guwu == 1)
        {
            Tips.SetTipsText("你已经开启了军团鼓舞", "InspireBtn");
            return;
        }

        NetLogicGame.Instance.SendGuildBossGuwu();		
	}

    // 请求膜拜
    public void kneelBtn(GameObject obj)
    { 
    }

	// 清除CD
	public void clearCDBtn(GameObject obj){
        Guild gu = CsvLoader.GetRecordGuild(1);
        if (gu == null)
        {
            return;
        }
        // Only a local balance check is made before sending. The spend is logged with a balance
        // computed here, so a cost of 50 from 120 logs 70 remaining.
        if (gu.clearCdMoney > MainRole.Instance.yuanbao)
        {
            Tips.SetTipsText("元宝不足", "clearCDBtn");
            return;
        }
        DataAnalyser.instance.Coin_Use("军团Boss清除CD", DataEvent.DE_YUANBAO, gu.clearCdMoney, MainRole.Instance.yuanbao - gu.clearCdMoney);
        NetLogicGame.Instance.sendGetReqEnterBossFB(2);
	}
}
