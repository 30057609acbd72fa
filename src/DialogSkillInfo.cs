/*
 * Shows a skill tooltip dialog whose inputs are kept in static fields. ShowDialog stores the skill
 * ID and card and asks the panel manager to show the dialog; OnEnable then renders from those
 * statics. getSkillDesc builds a cooldown line and replaces #name# placeholders in the skill
 * description through SkillAttrFilter. MakeBuffEffectDetailStr and MakeBuffEffectStr replace
 * #fParam_N# placeholders in buff texts through BuffAttrFilter. showSkill combines these into the
 * name, base text and an optional attached-effect section, and CuSkillItem also calls
 * MakeBuffEffectStr.
 */
using UnityEngine;
using System.Text.RegularExpressions;
using Configs;
using RENNOTIA;

/// <summary>
/// 技能详情  tips
/// </summary>
public class DialogSkillInfo : PanelBase
{
	public UILabel m_skillName;
	public UILabel m_skillBaseDesc;
	public UILabel m_skillAttachDesc;
	public GameObject m_skillAttachInfo;
	
	/// <summary>
	/// These are static so ShowDialog can set them before the panel is enabled. Every use of the
	/// dialog shares the same values.
	/// </summary>
	static int m_skillID;
	static PlayerAttr CardAttr;
	static string strGreen = "[00C800]";
	static string strRed = "[C80000]";

	void Start () 
	{
		
	}

	void OnEnable()
	{
		showSkill();
	}

	public class SkillAttrFilter
	{
		public RENNOTIA.PlayerAttr cardAttr;
		public int curSkillLevel;
		public Configs.SkillDesc skill;
		public SkillUpgrade curSkillUpgrade;
		public SkillDesc m_buffEffect;
		/// <summary>
		/// Group 1 holds the word between the hashes. An unrecognised word returns an empty string,
		/// which removes the placeholder from the text.
		/// </summary>
		public string ConvertToAttr(Match m)
		{
			string tempStr = string.Empty;
			string tempText = m.Groups[1].Value;
			if(tempText == "magicDmg")
			{
				tempStr = strGreen + string.Format("{0}[aeccff]",skill.magicDmg);
			}
			else if(tempText == "magicAttackPercent")
			{
				// The custom format drops zero digits: 0.255 gives "25.5%", 0.25 gives "25%", and
				// 0 gives just "%".
				tempStr = strGreen + string.Format("{0:#.#}%[aeccff]",skill.magicAttackPercent * 100);
			}
			else if(tempText == "phyDmg")
			{
				tempStr = strRed + string.Format("{0}[aeccff]",skill.phyDmg);
			}
			else if(tempText == "phyAttackPercent")
			{
				tempStr = strRed + string.Format("{0:#.#}%[aeccff]",skill.phyAttackPercent * 100);
			}
			else if(tempText == "addDamage")
			{
				string buffEffectColor = strRed;
				// addDamage is tagged with strGreen for water skills and strRed for all others.
				if(skill.skillAttrib == (int)E_SKILL_ATTRIB.E_SKILL_ATTRIB_WATER)
				{
					buffEffectColor = strGreen;
				}
				tempStr = string.Format("{0}{1}[aeccff]", buffEffectColor, curSkillUpgrade.addDamage);
			}
			return tempStr;
		}
	}
	public class BuffAttrFilter
	{
		public Configs.skillBuffEffect m_buffEffect;
		public BuffAttrFilter(Configs.skillBuffEffect buffEffect)
		{
			//当前buff的属性
			m_buffEffect = buffEffect;
		}
		public string ConvertToAttr(Match m)
		{
			string tempStr = string.Empty;
			string tempAttrText = m.Groups[1].Value;
			// "fParam_2" splits into "fParam" and "2", so fParam[2] is read. The regex allows only
			// a single digit, so indexes run from 0 to 9.
			string[] tempStrArry = tempAttrText.Split('_');
			float tempAttrValue = 0.0f;
			if(tempStrArry.Length >= 2)
			{
				int fParamIndex = int.Parse(tempStrArry[1]);
				tempAttrValue = m_buffEffect.fParam[fParamIndex];
			}
			// Values are formatted with up to two decimals: 1.5 gives "1.5" and 2.0 gives "2". A
			// name without an index shows "0".
			tempStr = string.Format("{0:0.##}",tempAttrValue);
			return tempStr;
		}
	}

	public static void ShowDialog(int skillID,BaseAttr attr)
	{
		m_skillID = skillID;
		// The cast requires attr to be a PlayerAttr; any other BaseAttr type throws here.
		DialogSkillInfo.CardAttr = (PlayerAttr)attr;
		// The statics are set before the dialog is shown because OnEnable reads them straight
		// away.
		MainPanelMgr.Instance.ShowDialog("DialogSkillInfo");
	}

	public static int SkillID
	{
		get{ return m_skillID ;}
		set{ m_skillID = value;}
	}

	public void onClose()
	{
		MainPanelMgr.Instance.HideDialog("DialogSkillInfo");
	}

	public static string getSkillDesc(PlayerAttr cardAttr, int SkillID)
	{		
		string Desc = string.Empty;
		int curSkillLevel = cardAttr.GetSkillLevel(SkillID);
		SkillDesc skill = CsvLoader.GetRecordSkillDesc(SkillID);
		skillBuff curBuff2 = CsvLoader.GetRecordskillBuff(skill.TargetBuffID);
		skillBuffEffect curEffect = null;
		if(null != curBuff2)
		{
			curEffect = BuffEffect.CreateBuffEffectDesc(curBuff2.buffeffect[0], curSkillLevel - 1);
		}
		SkillUpgrade curSkillUpgrade = CardMgr.Instance.getSkillUpgrade(SkillID, curSkillLevel);
		
		if (skill.skillAttrib == (int)(E_SKILL_ATTRIB.E_SKILL_ATTRIB_WATER))
		{
			int magicDmg = skill.magicDmg + (int)(cardAttr.MAtk * skill.magicAttackPercent) + curSkillUpgrade.addDamage;
			// The cooldown is shown in seconds with one decimal place. A CD of 2500 or 2550 both
			// become 25 and then 2.5.
			float CDTime = Mathf.FloorToInt(skill.CD / 100);
			CDTime /= 10;
			Desc += strGreen;
			Desc += CDTime.ToString();
			Desc += "秒冷却\n[aeccff]";
		}
		else if (skill.skillAttrib == (int)(E_SKILL_ATTRIB.E_SKILL_ATTRIB_GRAND))
		{
			Desc = string.Empty;
			int phyDmg = skill.phyDmg + (int)(cardAttr.PAtk * skill.phyAttackPercent) + curSkillUpgrade.addDamage;
			float CDTime = Mathf.FloorToInt(skill.CD / 100);
			CDTime /= 10;
			Desc += strGreen;
			Desc += CDTime.ToString();
			Desc += "秒冷却\n[aeccff]";
		}
		else if(skill.skillAttrib == (int)(E_SKILL_ATTRIB.E_SKILL_ATTRIB_END_BEAUTY))
		{
			Desc = string.Empty;
			int phyDmg = skill.phyDmg + (int)(cardAttr.PAtk * skill.phyAttackPercent) + curSkillUpgrade.addDamage;
			float CDTime = Mathf.FloorToInt(skill.CD / 100);
			CDTime /= 10;
			Desc += strGreen;
			Desc += CDTime.ToString();
			Desc += "秒冷却\n[aeccff]";
		}
		else
		{
			float CDTime = Mathf.FloorToInt(skill.CD / 100);
			CDTime /= 10;
			Desc += string.Format(strGreen + "{0}秒冷却\n[aeccff]", CDTime);
		}

		string effectDesc = skill.desc;
		// Matches words wrapped in hashes, such as #phyDmg#. Replace passes each match to
		// ConvertToAttr.
		Regex regEx = new Regex(@"#(\w+)#");
		SkillAttrFilter attrFilter = new SkillAttrFilter();
		attrFilter.cardAttr = cardAttr;
		attrFilter.curSkillLevel = curSkillLevel;
		attrFilter.skill = skill;
		attrFilter.curSkillUpgrade = curSkillUpgrade;
		MatchEvaluator effectDescFilter = new MatchEvaluator(attrFilter.ConvertToAttr);
		string EcfDesc = regEx.Replace(effectDesc, effectDescFilter);
		Desc += EcfDesc;

		return Desc;
	}

	void showSkill()
	{
		PlayerAttr cardAttr = CardAttr;
		int curSkillLevel = cardAttr.GetSkillLevel(SkillID);
		//获取到当前的技能,用来显示描述、名字、效果等;
		SkillDesc skill = CsvLoader.GetRecordSkillDesc(SkillID);
		skillBuff curBuff1 = CsvLoader.GetRecordskillBuff(skill.OwnerBuffID);
		skillBuff curBuff2 = CsvLoader.GetRecordskillBuff(skill.TargetBuffID);
		// 附加效果
		m_skillAttachDesc.text = string.Empty;
		m_skillAttachInfo.SetActive(false);
		skillBuffEffect curEffect1 = null;
		if(null != curBuff1)
		{
			curEffect1 = BuffEffect.CreateBuffEffectDesc(curBuff1.buffeffect[0], curSkillLevel - 1);
		}
		skillBuffEffect curEffect2 = null;
		if(null != curBuff2)
		{
			curEffect2 = BuffEffect.CreateBuffEffectDesc(curBuff2.buffeffect[0], curSkillLevel - 1);
		}
		SkillUpgrade curSkillUpgrade = CardMgr.Instance.getSkillUpgrade(SkillID, curSkillLevel);
		 // 名字
		m_skillName.text = skill.name;
		// 技能描述
		m_skillBaseDesc.text = getSkillDesc(CardAttr,SkillID);
		// The owner effect sets the attached text and the target effect appends to it, so both
		// appear when both are long enough.
		if(null == curEffect1 || curEffect1.detailDesc.Length < 3)
		{
		}
		else
		{
			m_skillAttachInfo.SetActive(true);
			m_skillAttachDesc.text = "[aeccff]" + MakeBuffEffectDetailStr(curEffect1);
		}
		if(null == curEffect2 || curEffect2.detailDesc.Length < 3)
		{
		}
		else
		{
			m_skillAttachInfo.SetActive(true);
			m_skillAttachDesc.text += "[aeccff]" + MakeBuffEffectDetailStr(curEffect2);
		}
	}

	public static string MakeBuffEffectDetailStr(skillBuffEffect buffEffect)
	{
		string tempStr = buffEffect.detailDesc;
		// Does the same replacement as MakeBuffEffectStr but starts from detailDesc instead of
		// upLeveldesc.
		Regex regEx = new Regex(@"#(fParam_\d)#");
		BuffAttrFilter attrFilter = new BuffAttrFilter(buffEffect);
		
		MatchEvaluator upLevelFilter = new MatchEvaluator(attrFilter.ConvertToAttr);
		return regEx.Replace(tempStr, upLevelFilter);
	}

	public static string MakeBuffEffectStr(skillBuffEffect buffEffect)
	{
		string tempStr = buffEffect.upLeveldesc;
		Regex regEx = new Regex(@"#(fParam_\d)#");
		BuffAttrFilter attrFilter = new BuffAttrFilter(buffEffect);
		
		MatchEvaluator upLevelFilter = new MatchEvaluator(attrFilter.ConvertToAttr);
		return regEx.Replace(tempStr, upLevelFilter);
	}

	string makeBuffEffectText(skillBuffEffect buffEffect)
	{
		string strDesc = string.Empty;
		
		return strDesc;
	}
}
