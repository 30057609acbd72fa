/*
 * Fills the selected skill's attribute page. When the skill has no server data it shows the
 * activation controls, and when it has data it compares the current and next level using damage
 * numbers or buff text. The parent panel pushes each selection through OnRefreshSkill. m_curSkill
 * keeps the last selection so that a re-enable can redraw it after 0.1 s. The buttons send
 * activate or equip requests to the server; the parent panel handles the resulting events, and
 * this panel only plays a sound when activation succeeds.
 */
using RENNOTIA;
using UnityEngine;
using Configs;

public class ToggleZhuZhanAttr : CUPanelBase {
	public UILabel m_ange;
	public UILabel m_desc;
	public UILabel m_addDesc;
	public GameObject m_activeParent;
	public UILabel m_activeConditionLabel;
	public UILabel m_castHeroPoint;
	public UILabel m_haveHeroPoint;
	public UIButton m_activeButton;

	public GameObject m_levelupParent;
	public GameObject m_levelupMaxParent;
	public UILabel m_maxDamege;
	public GameObject m_levelupDescParent;
	public UILabel m_preLevel;
	public UILabel m_nextLevel;
	public UILabel m_preDamege;
	public UILabel m_nextDamege;
	public UILabel m_skillLevelDesc;

	
	Configs.SkillJoinAtkStar m_SkillJoinAtkStar = null;
	Configs.SkillDesc m_curSkill;

	void OnEnable(){


		CoreEntry.gEventMgr.AddListener( GameEvent.GE_SKILL_JOIN_ATK_ACTIVE, on_GE_SKILL_JOIN_ATK_ACTIVE);
		CoreEntry.gEventMgr.AddListener( GameEvent.GE_SKILL_JOIN_ATK_SET, on_GE_SKILL_JOIN_ATK_SET);

		// Delayed so that the redraw happens after enabling, using the skill kept from the last
		// OnRefreshSkill.
		Invoke("delayRefresh", 0.1f);

	}

	private void delayRefresh(){
		if( m_curSkill != null ){
			OnRefreshSkill( m_curSkill );
		}
	}

	void OnDisable(){

		CoreEntry.gEventMgr.RemoveListener( GameEvent.GE_SKILL_JOIN_ATK_ACTIVE, on_GE_SKILL_JOIN_ATK_ACTIVE);
		CoreEntry.gEventMgr.RemoveListener( GameEvent.GE_SKILL_JOIN_ATK_SET, on_GE_SKILL_JOIN_ATK_SET);
	}

	void on_GE_SKILL_JOIN_ATK_ACTIVE(GameEvent ge, EventParameter para){

		CoreEntry.gAudioMgr.PlayUISound( 100057 , null );

	}


	void on_GE_SKILL_JOIN_ATK_SET(GameEvent ge, EventParameter para){
	}

	public void OnBtnActive(){

		LogMgr.UnityLog( "-------------------------  OnBtnActive " );

		if( m_curSkill == null ){
			return;
		}


		Configs.SkillJoinAtkActive record = Configs.CsvLoader.GetRecordSkillJoinAtkActive( m_curSkill.ID );

		// The player level must reach the record's Points before the request is sent. The server's
		// answer arrives as GE_SKILL_JOIN_ATK_ACTIVE.
		if(  MainRole.Instance.level < record.Points ){
			Tips.SetTipsText( "主公等级不够!","OnBtnActive");
			return;
		}

		if( m_curSkill != null ){
			NetLogicGame.Instance.sendReqActiveSkillJA(m_curSkill.ID);
		}
	}

	public void OnBtnUse(){
		LogMgr.UnityLog( "-------------------------  OnBtnUse " );

		// Equipping the skill that is already in use only shows a tip and sends nothing.
		if( m_curSkill != null && ZhuZhanMgr.Instance.localZhuZhanData.curskillid == m_curSkill.ID ){
			Tips.SetTipsText( "技能已经装备好了!","OnBtnUse");
			return;
		}


		if( m_curSkill != null ){
			NetLogicGame.Instance.sendSetSkillJA(m_curSkill.ID);
		}
	}

	public void OnBtnAdd(){
		LogMgr.UnityLog( "-------------------------  OnBtnAdd " );
	}
	
	void Start () {
	}
	

	//把技能描述解析,检查buff的类型,选择显示相对应的属性

	public override void OnRefreshSkill(Configs.SkillDesc skill)
	{

		// Stored so that delayRefresh and the buttons act on the latest selection.
		m_curSkill = skill;

		MsgData_stSkillJoinAtkInfo skillInfo = ZhuZhanMgr.Instance.localZhuZhanData.getSkillData( skill.ID );
		Configs.SkillJoinAtkActive curRecord = Configs.CsvLoader.GetRecordSkillJoinAtkActive( skill.ID );

		int curSkillLevel = 0;

		if( skillInfo != null ){
			m_activeButton.gameObject.SetActive(false);
			m_levelupParent.SetActive(true);
			m_activeParent.SetActive(false);

			// The star record is looked up by id, level and star. It is cleared to null on the
			// inactive branch below.
			SkillJoinAtkStar star = ZhuZhanMgr.Instance.localZhuZhanData.findAtkStar( skill.ID,skillInfo.level,skillInfo.star);
			m_SkillJoinAtkStar = star;
			m_preLevel.text = "Lv." + skillInfo.level;
			m_nextLevel.text = "Lv." + (skillInfo.level + 1);

			curSkillLevel = skillInfo.level;

			Configs.SkillUpgrade pre = CardMgr.Instance.getSkillUpgrade( skillInfo.skillid , skillInfo.level);
			Configs.SkillUpgrade next = CardMgr.Instance.getSkillUpgrade( skillInfo.skillid , skillInfo.level + 1 );

			m_preDamege.text = string.Empty + pre.addDamage;
			if( next != null ){
				m_nextDamege.text = string.Empty + next.addDamage;
				m_levelupDescParent.SetActive(true);
				m_levelupMaxParent.SetActive(false);

				// A next-level damage of 0 means the upgrade is described by buff text, so both
				// labels switch to getBuffDesc at level and level + 1.
				if( next.addDamage == 0 ){
					m_preDamege.text = string.Empty + getBuffDesc( skill , skillInfo.level);
					m_nextDamege.text = string.Empty + getBuffDesc( skill , skillInfo.level + 1);
				}
				
			}
			else{
				m_levelupDescParent.SetActive(false);
				m_nextDamege.text = string.Empty;
				m_levelupMaxParent.SetActive(true);
				if( pre.addDamage == 0 ){
					m_maxDamege.text = string.Empty + getBuffDesc( skill , skillInfo.level);
				}
				else{
					m_maxDamege.text = pre.addDamage.ToString();
				}

			}
		}
		else{
			m_levelupParent.SetActive(false);
			m_activeParent.SetActive(true);

			// With Points 30 and a player at level 25, the unlock label is shown and the activate
			// button is hidden.
			if( MainRole.Instance.level < curRecord.Points ){

				m_activeConditionLabel.text = string.Format("主公等级{0}级解锁",curRecord.Points);
				m_activeConditionLabel.gameObject.SetActive(true);
				m_activeButton.gameObject.SetActive(false);
			}
			else{
				m_activeButton.gameObject.SetActive(true);
				m_activeConditionLabel.text = string.Empty;
				m_activeConditionLabel.gameObject.SetActive(false);
			}

			m_SkillJoinAtkStar = null;
		}

		m_ange.text = skill.rage.ToString();
		m_desc.text = skill.desc;

		// curSkillLevel stays 0 for an inactive skill, so the buff text is built with a level
		// index of -1.
		string addDesc = getBuffDescDetail( skill , curSkillLevel );
		if( addDesc.Length < 1 ){
			m_addDesc.gameObject.SetActive(false);
		}
		else{
			m_addDesc.text = addDesc;
			m_addDesc.gameObject.SetActive(true);
		}

		m_castHeroPoint.text = curRecord.Points.ToString();
		m_haveHeroPoint.text = MainRole.Instance.heropoints.ToString();

		m_haveHeroPoint.text = MainRole.Instance.heropoints.ToString();
	}

	/// <summary>
	/// Only the first effect of the owner buff and of the target buff is read, at level index
	/// curSkillLevel - 1. A detailDesc shorter than 3 characters counts as empty. The owner buff
	/// wins, and the target buff is used only when the owner buff gave no text.
	/// </summary>
	private string getBuffDescDetail(Configs.SkillDesc skill , int curSkillLevel){
		string desc = string.Empty;
		
		Configs.skillBuff buff1Record = CsvLoader.GetRecordskillBuff( skill.OwnerBuffID );
		Configs.skillBuff buff2Record = CsvLoader.GetRecordskillBuff( skill.TargetBuffID );
		
		skillBuffEffect buffEffect = null;
		if( buff1Record != null ){
			buffEffect = BuffEffect.CreateBuffEffectDesc( buff1Record.buffeffect[0] , curSkillLevel - 1 );
		}
		skillBuffEffect buffEffect2 = null;
		if( buff2Record != null ){
			buffEffect2 = BuffEffect.CreateBuffEffectDesc( buff2Record.buffeffect[0] , curSkillLevel - 1 );
		}
		
		if( buffEffect == null || buffEffect.detailDesc.Length < 3){
		}
		else{
			desc = DialogSkillInfo.MakeBuffEffectDetailStr( buffEffect );
		}
		
		if( buffEffect2 == null || buffEffect2.detailDesc.Length < 3){
		}
		else if( desc.Length == 0 ){
			desc = DialogSkillInfo.MakeBuffEffectDetailStr( buffEffect2 );
		}
		
		return desc;
	}

	/// <summary>
	/// Follows the same owner-first rule as getBuffDescDetail, but tests skillLevelAdd and formats
	/// with MakeBuffEffectStr. It returns an empty string when neither buff qualifies.
	/// </summary>
	private string getBuffDesc(Configs.SkillDesc skill , int curSkillLevel){
		string desc = string.Empty;
		
		Configs.skillBuff buff1Record = CsvLoader.GetRecordskillBuff( skill.OwnerBuffID );
		Configs.skillBuff buff2Record = CsvLoader.GetRecordskillBuff( skill.TargetBuffID );
		
		skillBuffEffect buffEffect = null;
		if( buff1Record != null ){
			buffEffect = BuffEffect.CreateBuffEffectDesc( buff1Record.buffeffect[0] , curSkillLevel - 1 );
		}
		skillBuffEffect buffEffect2 = null;
		if( buff2Record != null ){
			buffEffect2 = BuffEffect.CreateBuffEffectDesc( buff2Record.buffeffect[0] , curSkillLevel - 1 );
		}
		
		if( buffEffect == null || buffEffect.skillLevelAdd.Length < 3){
		}
		else{
			desc = DialogSkillInfo.MakeBuffEffectStr( buffEffect );
		}
		
		if( buffEffect2 == null || buffEffect2.skillLevelAdd.Length < 3){
		}
		else if( desc.Length == 0 ){
			desc = DialogSkillInfo.MakeBuffEffectStr( buffEffect2 );
		}
		
		return desc;
	}

}
