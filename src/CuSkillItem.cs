/*
 * Shows one row of a skill upgrade list. SetSkillID fills the icon, name, level and an effect text
 * that compares the current and next upgrade rows. It then switches widgets between locked,
 * upgradeable, level-gated and max-level states. Clicking the icon opens the skill info dialog for
 * the stored skill and card. OnBtnAdd either opens the item source window when the bag holds too
 * few upgrade items, or sends the upgrade request and calls the CUSkill parent found in Start. A
 * later OnSkillLevelUp call plays a three-second effect only on the row whose skill ID matches.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Configs;
using RENNOTIA;

public class CuSkillItem : MonoBehaviour
{

	public UISprite m_skillIcon;
	public UILabel m_skillName;
	public UILabel m_skillDesc;
	public UILabel m_skillLevel;
	public UILabel m_needLevel;
	public UILabel m_openStarLvel;
	public UILabel m_needStoneCount;
	public GameObject m_addBtn;
	public GameObject m_upEffect;
	public GameObject m_iconBG;
	public GameObject m_SpriteDisableBG;
	public UISprite m_SmallBG;
	CUSkill m_parent;
	BaseAttr m_cardAttr;
	/// <summary>
	/// Stays -1 until SetSkillID runs; IDs of 0 or below leave the row's widgets unfilled.
	/// </summary>
	int m_skillID = -1;
	// Use this for initialization
	void Awake ()
	{
		UIEventListener.Get(m_iconBG).onClick = OnIconBgClick;
	}

	void Start ()
	{
		// OnBtnAdd calls this parent, so the row must sit under a CUSkill object.
		m_parent = NGUITools.FindInParents<CUSkill>(gameObject);
	}

	void OnIconBgClick(GameObject go)
	{
		DialogSkillInfo.ShowDialog(m_skillID,m_cardAttr);
	}
	void OnEnable()
	{
		// Coroutines stop when the object is disabled, so an effect switched on by showEffect
		// could stay active; hiding it here clears that.
		m_upEffect.SetActive(false);
	}

	public void OnSkillLevelUp(int skillID)
	{
		if(m_skillID != skillID)
		{
			return;
		}
		StartCoroutine(showEffect());
	}

	IEnumerator showEffect()
	{
		// Turning the effect off before on restarts it even if it is already active.
		m_upEffect.SetActive(false);
		m_upEffect.SetActive(true);
		yield return new WaitForSeconds(3.0f);
		m_upEffect.SetActive(false);
	}

	private string getBuffDesc(Configs.SkillDesc skill, int curSkillLevel)
	{
		string tempStr = string.Empty;
		skillBuff curBuff1 = Configs.CsvLoader.GetRecordskillBuff(skill.OwnerBuffID);
		skillBuff curBuff2 = Configs.CsvLoader.GetRecordskillBuff(skill.TargetBuffID);
		skillBuffEffect curEffect1 = null;
		if (null != curBuff1)
		{
			// Buff effect levels are indexed from zero, so skill level 3 uses index 2.
			curEffect1 = BuffEffect.CreateBuffEffectDesc(curBuff1.buffeffect[0], curSkillLevel - 1);
		}
		skillBuffEffect curEffect2 = null;
		if (null != curBuff2)
		{
			curEffect2 = BuffEffect.CreateBuffEffectDesc(curBuff2.buffeffect[0], curSkillLevel - 1);
		}
		// Effects whose detailDesc is shorter than 3 characters count as empty.
		if (null == curEffect1 || curEffect1.detailDesc.Length < 3)
		{
		}
		else
		{
			tempStr = DialogSkillInfo.MakeBuffEffectStr(curEffect1);
		}
		if (null == curEffect2 || curEffect2.detailDesc.Length < 3)
		{
		}
		else
		{
			// The owner buff text takes priority; the target buff text is used only when the owner
			// buff produced nothing.
			if (tempStr.Length == 0)
			{
				tempStr = DialogSkillInfo.MakeBuffEffectStr(curEffect2);
			}
		}
		return tempStr;
	}

	public void SetSkillID(int skillID,BaseAttr cardAttr)
	{
		m_cardAttr = cardAttr;
		m_skillID = skillID;
		// Both fields are stored before the early return, so the icon click still passes the given
		// ID and card.
		if (skillID <= 0)
		{
			return;
		}
		int curSkillLevel = cardAttr.GetSkillLevel(skillID);
		Configs.SkillDesc skill = Configs.CsvLoader.GetRecordSkillDesc(skillID);
		Configs.SkillComboDesc curSkillCombo = Configs.CsvLoader.GetRecordSkillComboDesc(skillID);
		m_skillIcon.spriteName = curSkillCombo.skillIcon;
		m_skillName.text = skill.name;
		m_skillLevel.text = "等级 " + curSkillLevel;
		
		SkillUpgrade curSkillUpgrade = CardMgr.Instance.getSkillUpgrade(skillID, curSkillLevel);
		SkillUpgrade nextSkillUpgrade = CardMgr.Instance.getSkillUpgrade(skillID, curSkillLevel + 1);
		int itemCount = BagMgr.Instance.GetItemCountByItemID(curSkillUpgrade.itemid);
		
		/// 相性技和合体技
		if(curSkillUpgrade.addDamage == 0)
		{
			if(null == nextSkillUpgrade)
			{
				m_skillDesc.text = "\t状态效果:  \t" + getBuffDesc(skill, curSkillLevel) + "\t\t  (已到最高等级)";
			}
			else
			{
				m_skillDesc.text = "\t状态效果:  \t" + getBuffDesc(skill, curSkillLevel)
					+ "\t\t  下级效果:  \t" + getBuffDesc(skill, curSkillLevel + 1);
			}
		}
		else
		{
			if(null == nextSkillUpgrade)
			{
				m_skillDesc.text = "\t额外伤害:  \t" + curSkillUpgrade.addDamage +"\t\t   (最高等级)";
			}
			else
			{
				m_skillDesc.text = "\t额外伤害:  \t" + curSkillUpgrade.addDamage
					+ "\t\t  下级效果:  \t" + nextSkillUpgrade.addDamage;
			}
		}

		// Below the opening star level the row shows locked: the add button, level, description
		// and cost are hidden, and the required star count is shown.
		if (cardAttr.StarLevel < skill.openStarLevel)
		{
			m_SmallBG.color = new Color(1,1,1,0.7f);
			m_addBtn.SetActive(false);
			m_openStarLvel.gameObject.SetActive(true);
			m_needLevel.gameObject.SetActive(false);
			m_SpriteDisableBG.SetActive(true);
			m_openStarLvel.text = string.Format("武将{0}星开启", skill.openStarLevel);
			m_skillDesc.gameObject.SetActive(false);
			m_needStoneCount.gameObject.SetActive(false);
			m_skillLevel.gameObject.SetActive(false);
		}
		else
		{
			m_SmallBG.color = Color.white;
			m_needStoneCount.gameObject.SetActive(true);
			m_skillLevel.gameObject.SetActive(true);
			m_skillDesc.gameObject.SetActive(true);
			m_openStarLvel.gameObject.SetActive(false);
			// The add button appears only when a next level exists and the card meets its
			// requireLevel. For example, requireLevel 30 with card level 28 hides the button and
			// shows "30级".
			if (null != nextSkillUpgrade && cardAttr.Level >= nextSkillUpgrade.requireLevel)
			{
				m_addBtn.SetActive(true);
				m_needLevel.gameObject.SetActive(false);
				m_SpriteDisableBG.SetActive(false);
			}
			else
			{
				m_addBtn.SetActive(false);
				m_needLevel.gameObject.SetActive(true);
				m_SpriteDisableBG.SetActive(true);
				if (null != nextSkillUpgrade)
				{
					m_needLevel.text = nextSkillUpgrade.requireLevel + "级";
				}
			}
		}
		
		if(null != nextSkillUpgrade)
		{
			// 经验
			m_needStoneCount.text = nextSkillUpgrade.itemcnt.ToString();
			// With 4 items held and 5 needed, the cost turns red; with 5 or more it turns green.
			if(itemCount < nextSkillUpgrade.itemcnt)
			{
				m_needStoneCount.color = Color.red;
			}
			else
			{
				m_needStoneCount.color = Color.green;
			}	
		}
		else
		{
			// 满级
			m_needStoneCount.text = string.Empty;
			// At the highest level these lines override the buttons set in the branch above.
			m_addBtn.SetActive(false);
			m_needLevel.gameObject.SetActive(false);
			m_SpriteDisableBG.SetActive(false);
		}
	}

	public static string getSkillDesc(Configs.SkillDesc skill,BaseAttr cardAttr)
	{
		string tempDesc = "附加伤害:";
		return tempDesc;
	}
	
	public void OnBtnAdd()
	{
		int curSkillLevel = m_cardAttr.GetSkillLevel(m_skillID);
		SkillUpgrade nextSkillUpgrade = CardMgr.Instance.getSkillUpgrade(m_skillID, curSkillLevel + 1);
		// Here the count uses the next row's item ID, the same row whose itemcnt it is compared
		// against.
		int itemCount = BagMgr.Instance.GetItemCountByItemID(nextSkillUpgrade.itemid);
		if (itemCount < nextSkillUpgrade.itemcnt)
		{
			sourceWindow.ShowSourceItem(nextSkillUpgrade.itemid);
		}
		else
		{
			Configs.SkillComboDesc curSkillCombo = Configs.CsvLoader.GetRecordSkillComboDesc(m_skillID);
			// The button index is sent as an offset from SKILL_BUTTON_INDEX_COMBO_0, so a
			// bindSkillButtonID two above it sends 2. Both the server ID and the offset are
			// narrowed to byte.
			NetLogicGame.Instance.sendPetSkillUpgrade((byte)m_cardAttr.ServerID, m_skillID, (byte)(curSkillCombo.bindSkillButtonID - (int)skillButtonIndex.SKILL_BUTTON_INDEX_COMBO_0));
			m_parent.OnBtnAdd();
		}
	}
}
