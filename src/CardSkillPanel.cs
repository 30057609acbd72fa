/*
 * Shows one of a card's skills with its damage, cooldown and description, and lets three buttons
 * switch between skills. RefreshData binds the buttons to skill IDs from the card's
 * BigSkillIdArray and shows the first one. A click stores the button's SkillID and calls
 * showSkill. showSkill reads the card from the enclosing PanelCardInfo and fills the labels from
 * the skill's description record.
 */
using UnityEngine;
using System.Collections;
using Configs;
using RENNOTIA;

public class CardSkillPanel : MonoBehaviour
{

    private int m_skillID;
    public UILabel m_skillName;
    public UILabel m_skillBaseDesc;
    public UILabel m_skillAttachDesc;

    public GameObject m_skillAttachInfo;

    public SkillBtnCtrl[] m_skillBtnCtrl;


    public int SkillID
    {
        set
        {
            m_skillID = value;
        }
        get
        {
            return m_skillID;
        }
    }

    private float ANIM_TIME = 0.3f;

    // Use this for initialization
    void Start()
    {

    }

    void OnEnable()
    {
        StartCoroutine(RefreshData());
    }

    void OnDisable()
    {

    }

    public void OnCardDataChange(GameEvent ge, EventParameter paramter)
    {
    }

    public void OnBtnSkill(GameObject go)
    {
        m_skillID = go.GetComponent<SkillBtnCtrl>().SkillID;
        showSkill();
    }


    IEnumerator RefreshData()
    {
		CoreEntry.gTimeMgr.TimeScale = 1f;

        yield return new WaitForSeconds(0.001f);
        PanelCardInfo parent = NGUITools.FindInParents<PanelCardInfo>(this.gameObject);
        PlayerAttr cardAttr = parent.CardAttr;
        // Needs at least three button controls and four array entries. Buttons 0 to 2 take
        // BigSkillIdArray[1] to [3]; index 0 is not used here.
        for (int i = 0; i < 3; i++)
        {
            m_skillBtnCtrl[i].SkillID = cardAttr.BigSkillIdArray[i+1];  // 被动技能.
            UIEventListener.Get(m_skillBtnCtrl[i].gameObject).onClick = OnBtnSkill;
        }

        m_skillID = cardAttr.BigSkillIdArray[1];
        showSkill();
    }

    void showSkill()
    {
        PanelCardInfo parent = NGUITools.FindInParents<PanelCardInfo>(this.gameObject);
        PlayerAttr cardAttr = parent.CardAttr;

        SkillDesc skillDesc = CsvLoader.GetRecordSkillDesc(SkillID);

        m_skillName.text = skillDesc.name;


        // The layout is chosen in order. magicDmg 1 or a non-zero magic percent selects the magic
        // layout. Otherwise, magicDmg 0 or a non-zero physical percent selects the physical
        // layout. The remaining case has both percents at zero and some other magicDmg, and it
        // sums all damage.
        if (skillDesc.magicDmg == 1 || skillDesc.magicAttackPercent!= 0)//魔法技能
		{
			m_skillBaseDesc.text = string.Empty;
			
			// Damage is the flat value plus the truncated attack share. For example, magicDmg 1,
			// MAtk 200 and percent 0.5 give 1 + 100 = 101.
			int magicDamage = skillDesc.magicDmg + (int)(cardAttr.MAtk*skillDesc.magicAttackPercent);
			
			
			// The cooldown is cut to tenths: CD 2550 floors to 25 after dividing by 100, then
			// becomes 2.5.
			float CD_CALC = Mathf.FloorToInt(skillDesc.CD/100f);
			CD_CALC = CD_CALC/10;
			
			m_skillBaseDesc.text += "[00FF00]";
			m_skillBaseDesc.text += magicDamage;
			m_skillBaseDesc.text += "/法术伤害[00ff00]";
			
			// Padding keeps the cooldown text roughly aligned. Each character left under 11 adds
			// two spaces, so 101 and 2.5 use 6 characters, leave 5, and add 10 spaces.
			int spaceCount = 11;
			spaceCount -= magicDamage.ToString().Length;
			spaceCount -= CD_CALC.ToString().Length;
			
			while (spaceCount > 0)
			{
				spaceCount -= 1;
				m_skillBaseDesc.text += "  ";
			}
			
			m_skillBaseDesc.text += CD_CALC;
			m_skillBaseDesc.text += "秒冷却\n[FFFFFF]";
			
			string repStr = skillDesc.desc;
			// Description placeholders are replaced with the raw flat damage and with the coloured
			// attack share.
			repStr = repStr.Replace("%magiDmg%", skillDesc.magicDmg.ToString());
			
			
			string attStr = "[00FF00]";
			attStr += ((int)((cardAttr.MAtk * skillDesc.magicAttackPercent))).ToString();
			attStr += "[FFFFFF]";
			
			repStr = repStr.Replace("%magicAttackPercent%", attStr);
			m_skillBaseDesc.text += repStr;
		}
		else if ( skillDesc.magicDmg == 0 || skillDesc.phyAttackPercent != 0)
		{
			m_skillBaseDesc.text = string.Empty;
			
			int phyDamage = skillDesc.phyDmg + (int)(cardAttr.PAtk*skillDesc.phyAttackPercent);
			
			float CD_CALC = Mathf.FloorToInt(skillDesc.CD/100f);
			CD_CALC = CD_CALC/10;
			
			m_skillBaseDesc.text += "[FF0000]";
			m_skillBaseDesc.text += phyDamage;
			m_skillBaseDesc.text += "/物理伤害[00ff00]";
			
			// The physical layout pads to 9 characters instead of 11.
			int spaceCount = 9;
			spaceCount -= phyDamage.ToString().Length;
			spaceCount -= CD_CALC.ToString().Length;
			
			while (spaceCount > 0)
			{
				spaceCount -= 1;
				m_skillBaseDesc.text += "  ";
			}
			
			m_skillBaseDesc.text += CD_CALC;
			m_skillBaseDesc.text += "秒冷却\n[FFFFFF]";
			
			string repStr = skillDesc.desc;
			repStr = repStr.Replace("%phydmg%", skillDesc.phyDmg.ToString());
			string attStr = "[FF0000]";
			attStr += ((int)((cardAttr.PAtk * skillDesc.phyAttackPercent))).ToString();
			attStr += "[FFFFFF]";
			
			repStr = repStr.Replace("%phyAttackPercent%", attStr);
			
			m_skillBaseDesc.text += repStr;
			
		}
		else
		{
			m_skillBaseDesc.text = string.Empty;
			
			// This total adds magicDmg to the physical damage but does not add the magic attack
			// share.
			int phyDamage = skillDesc.phyDmg + (int)(cardAttr.PAtk*skillDesc.phyAttackPercent) + skillDesc.magicDmg;
			
			float CD_CALC = Mathf.FloorToInt(skillDesc.CD/100f);
			CD_CALC = CD_CALC/10;
			
			m_skillBaseDesc.text += "[FF0000]";
			m_skillBaseDesc.text += phyDamage;
			m_skillBaseDesc.text += "/全部伤害[00ff00]";
			
			int spaceCount = 9;
			spaceCount -= phyDamage.ToString().Length;
			spaceCount -= CD_CALC.ToString().Length;
			
			while (spaceCount > 0)
			{
				spaceCount -= 1;
				m_skillBaseDesc.text += "  ";
			}
			
			m_skillBaseDesc.text += CD_CALC;
			m_skillBaseDesc.text += "秒冷却\n[FFFFFF]";
			
			string repStr = skillDesc.desc;
			repStr = repStr.Replace("%magiDmg%", skillDesc.magicDmg.ToString());
			string attStr2 = "[00FF00]";
			attStr2 += ((int)((cardAttr.MAtk * skillDesc.magicAttackPercent))).ToString();
			attStr2 += "[FFFFFF]";
			repStr = repStr.Replace("%magicAttackPercent%", attStr2);
			
			// Both sets of placeholders are filled here, so one description may use magic and
			// physical markers together.
			repStr = repStr.Replace("%phydmg%", skillDesc.phyDmg.ToString());
			string attStr = "[FF0000]";
			attStr += ((int)((cardAttr.PAtk * skillDesc.phyAttackPercent))).ToString();
			attStr += "[FFFFFF]";
			repStr = repStr.Replace("%phyAttackPercent%", attStr);
			
			
			m_skillBaseDesc.text += repStr;
	}



        m_skillAttachDesc.text = skillDesc.addon;
        // The add-on block is shown only when the skill record has add-on text.
        if( m_skillAttachDesc.text == string.Empty )
        {
            m_skillAttachInfo.SetActive(false);
        }else
        {
            m_skillAttachInfo.SetActive(true);
        }
    }

    public void OnBtnClose()
    {
        StartCoroutine(AnimationLeave());

    }

    IEnumerator AnimationLeave()
    {
        BroadcastMessage("PlayLeaveAnimation", ANIM_TIME);
        yield return new WaitForSeconds(ANIM_TIME + 0.1f);

        MainPanelMgr.Instance.mutexDialogMgr.showDialog(this.gameObject, false);

    }
}
