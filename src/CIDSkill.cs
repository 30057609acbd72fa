/*
 * Shows the details of one of a card's skills in a UI panel. OnRefreshData takes a PlayerAttr,
 * binds three skill buttons to the card's skill IDs and selects the first. Clicking a button also
 * stores its skill ID, and both paths then call showSkill. showSkill fills the name, unlock and
 * buff labels and calls getSkillDesc for the description and cooldown text. If the panel is
 * enabled after CardAttr has been set, OnEnable schedules a refresh.
 */
using UnityEngine;
using RENNOTIA;
using Configs;
using System.Text.RegularExpressions;

public class CIDSkill : CIDToggleBase
{
    public UILabel m_lblLevel;

    private int m_skillID = 0;
	public int SkillID 
	{
		get 
		{
			return m_skillID;
		}
		set 
		{
			m_skillID = value;
		}
	}

    public UILabel m_skillName = null;
    public UILabel m_openCondition = null;                  //解锁要求
    public UILabel m_skillBaseDesc = null;
    public UILabel m_skillAttachDesc = null;
    public GameObject m_skillAttachInfo = null;
    public UILabel m_timeCd;

    /// <summary>
    /// NGUI-style colour tag that ConvertToAttr puts before each substituted value; "[-]" closes
    /// it.
    /// </summary>
    private static string strRed = "[00cd12]";
    //获取技能描述
    public string getSkillDesc(PlayerAttr cardAttr, int  SkillID)
    {
        string desc = string.Empty;
        int level = cardAttr.GetSkillLevel(SkillID);
        SkillDesc skill  = CsvLoader.GetRecordSkillDesc(SkillID);
        skillBuff buff  = CsvLoader.GetRecordskillBuff(skill.TargetBuffID);
        skillBuffEffect buffEffect = null;
        //技能BuffEffect
        if (buff!=null)
        {
            buffEffect = BuffEffect.CreateBuffEffectDesc(buff.buffeffect[0], level - 1);
        }
        //技能升级表数据
        SkillUpgrade curSkillUpgrade = CardMgr.Instance.getSkillUpgrade(SkillID, level);
        int damage;
        if (skill.skillAttrib == (int)CSkillProperty.MAGIC)
        {
            damage = skill.magicDmg + (int)(cardAttr.MAtk * skill.magicAttackPercent) + curSkillUpgrade.addDamage;
            // CD is divided by 100 and floored, then divided by 10, which keeps one decimal.
            // Example: a CD of 12345 becomes 123, then 12.3, and the label shows "12.3秒冷却".
            float cd= Mathf.FloorToInt(skill.CD / 100.0f);
            cd = cd / 10.0f;
            desc += cd.ToString();
            desc += "秒冷却";
        }
        else if (skill.skillAttrib == (int)CSkillProperty.PHYSICAL)
        {
            desc = string.Empty;
            int phyDmg = skill.phyDmg + (int)(cardAttr.PAtk * skill.phyAttackPercent) + curSkillUpgrade.addDamage;
            float cd = Mathf.FloorToInt(skill.CD / 100.0f);
            cd = cd / 10.0f;
            desc += cd.ToString();
            desc += "秒冷却";
        }
        else if (skill.skillAttrib == (int)CSkillProperty.PHYSICAL_MAGIC)
        {
            desc = string.Empty;
            int phyDmg = skill.phyDmg + (int)(cardAttr.PAtk * skill.phyAttackPercent) + curSkillUpgrade.addDamage;
            float cd = Mathf.FloorToInt(skill.CD / 100.0f);
            cd = cd / 10.0f;
            desc += cd.ToString();
            desc += "秒冷却";
        }
        else
        {
            float cd = Mathf.FloorToInt(skill.CD / 100.0f);
            cd = cd / 10.0f;
            desc += string.Format("{0}秒冷却", cd);
        }
        m_timeCd.text = desc;
        string tempDesc = skill.desc;
        // Each #name# token in the table's description is replaced with the string that
        // ConvertToAttr returns for that name.
        Regex reg = new Regex("#(\\w+)#");
        // The filter carries the card, level, skill and upgrade row into the MatchEvaluator
        // callback, because Regex.Replace only passes the Match.
        SkillAttrFilter filter = new SkillAttrFilter();
        filter.cardAttr = cardAttr;
        filter.curSkillLevel = level;
        filter.skill = skill;
        filter.curSkillUpgrade = curSkillUpgrade;
        MatchEvaluator match = new MatchEvaluator(filter.ConvertToAttr);
        string newDesc = "[6983b0]" + reg.Replace(tempDesc, match) + "[-]";
        return newDesc;
    }

    /// <summary>
    /// Turns a token name into a coloured value string for getSkillDesc's regex replacement. An
    /// unrecognised name returns an empty string, so that token disappears from the text.
    /// </summary>
    public class SkillAttrFilter
    {
        public PlayerAttr cardAttr;
        public int         curSkillLevel;
        public SkillDesc   skill;
        public SkillUpgrade curSkillUpgrade;
        public SkillDesc   m_buffEffect;

        public string ConvertToAttr(Match m)
        {
            
            string value = string.Empty;
            string matchValue = m.Groups[1].Value;
            if (matchValue == "magicDmg")
            {
                value = string.Format(strRed+"{0}[-]",skill.magicDmg);
            }
            else if (matchValue == "magicAttackPercent")
            {
                // The fraction is shown as a percent with at most one decimal. For example, 0.25
                // gives "25%" and 0.125 gives "12.5%".
                value = string.Format(strRed + "{0:#.#}%[-]", skill.magicAttackPercent * 100);
            }
            else if (matchValue == "phyDmg")
            {
                value = string.Format(strRed + "{0}[-]", skill.phyDmg.ToString());
            }
            else if (matchValue == "phyAttackPercent")
            {
                value = string.Format(strRed + "{0:#.#}%[-]", skill.phyAttackPercent * 100);
            }
            else if (matchValue == "addDamage")
            {
                string addDeltaStr = strRed;
                value = string.Format("{0}{1}[-]", addDeltaStr,curSkillUpgrade.addDamage.ToString());
            }
            return value;
        }
    }

	private void Start () 
    {
	
	}
    void OnEnable()
    {
        // CardAttr is only set after OnRefreshData has run once, so the first enable before any
        // data has arrived does nothing.
        if (CardAttr != null)
        {
            // Delays the refresh by calling DelayRefreshExp through Invoke after a tiny delay,
            // instead of refreshing directly inside OnEnable.
            Invoke("DelayRefreshExp", 0.001f);
        }
    }
    void OnDisable()
    {
    }

    void DelayRefreshExp()
    {
        OnRefreshData(CardAttr);
    }

    public override void OnRefreshData(BaseAttr attr)
    {
        // The attribute is stored before the active check, so a hidden panel can still refresh
        // from it later in OnEnable.
        CardAttr = (PlayerAttr)attr;
        if (gameObject.activeSelf == false)
        {
            return;
        }
        LogMgr.UnityLog(" CUUplevel   OnRefreshData");
        // Resets the global time scale to normal speed every time the panel refreshes.
        CoreEntry.gTimeMgr.TimeScale = 1f;
        // Buttons 0 to 2 get entries 1 to 3 of BigSkillIdArray, and entry 0 is never shown.
        // m_skillBtnCtrl needs at least three elements and the array at least four.
        for (int i = 0; i < 3; i++)
        {
            m_skillBtnCtrl[i].SkillID = CardAttr.BigSkillIdArray[i+1];
            UIEventListener.Get(m_skillBtnCtrl[i].gameObject).onClick = OnBtnSkill;
        }
        m_skillID = CardAttr.BigSkillIdArray[1];

        showSkill();
        
    }
    public SkillBtnCtrl[] m_skillBtnCtrl;
    public void OnBtnSkill(GameObject go)
    {
        m_skillID = go.GetComponent<SkillBtnCtrl>().SkillID;

        showSkill();
        
    }
    void showSkill()
    {
        PlayerAttr cardAttr = CardAttr;
        int level = cardAttr.GetSkillLevel(SkillID);
        SkillDesc skill = CsvLoader.GetRecordSkillDesc(SkillID);
        skillBuff buff_1 = CsvLoader.GetRecordskillBuff(skill.OwnerBuffID);
        skillBuff buff_2 = CsvLoader.GetRecordskillBuff(skill.TargetBuffID);

        // Clears the buff text and hides its container first, so text from the previously shown
        // skill does not remain when the new skill has no buff details.
        m_skillAttachDesc.text = string.Empty;
        m_skillAttachInfo.SetActive(false);
        // 条件不通过        
        if (cardAttr.StarLevel < skill.openStarLevel)
        {
            m_openCondition.text = string.Format("({0}星开启)", skill.openStarLevel);
            m_openCondition.gameObject.SetActive(true);
        }
        else
        {
            m_openCondition.gameObject.SetActive(false);
        }

        skillBuffEffect effect_1 = null;
        if(buff_1!=null)
        {
            effect_1 = BuffEffect.CreateBuffEffectDesc(buff_1.buffeffect[0], level - 1);
        }  
        skillBuffEffect effect_2 = null;
        if (buff_2 != null)
        {
            effect_2 = BuffEffect.CreateBuffEffectDesc(buff_2.buffeffect[0], level - 1);
        }      
        // 技能升级效果
        SkillUpgrade curSkillUpgrade = CardMgr.Instance.getSkillUpgrade(SkillID, level);

        m_skillName.text = skill.name;
        m_skillBaseDesc.text = getSkillDesc(CardAttr, SkillID);
        // Owner-buff details replace the buff text, and target-buff details below are appended to
        // it. This happens only when an effect's detailDesc has at least three entries.
        if (effect_1 != null && effect_1.detailDesc.Length >= 3)
        {
            m_skillAttachInfo.SetActive(true);
            m_skillAttachDesc.text = DialogSkillInfo.MakeBuffEffectDetailStr(effect_1);
        }
        if (effect_2 != null && effect_2.detailDesc.Length >= 3)
        {
            m_skillAttachInfo.SetActive(true);
            m_skillAttachDesc.text += DialogSkillInfo.MakeBuffEffectDetailStr(effect_2);
        }
    }
}
