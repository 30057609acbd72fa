/*
 * Builds a card character's combat stats from config tables and then layers bonuses on top in a
 * fixed order inside refreshAttrs: breakthrough, awakening, wing, beauty, equipment, three
 * equipment master sets, book suits, gem suits, bonds and guild skills, then percentage
 * multipliers, then a power score. Each setter stores its input and usually calls refreshAttrs, so
 * the stats always come from one full recomputation and are never patched in place. The
 * canNotRefresh flag holds back refreshes from setResID, SetStarLevel, SetLevel and
 * SetWakeupLevel, so the constructor and reset can set id, star and level together before
 * computing. Each finished refresh raises GE_UI_CARD_REFRESH_OVER with the resource id and server
 * id.
 */
using UnityEngine;
using System.Collections.Generic;

using Configs;

namespace RENNOTIA
{
	public class PlayerAttr : BaseAttr
	{
		/// <summary>
		/// Snapshots of max HP and the four attack and defence stats, taken after each refresh
		/// stage and zeroed again by PrintAndResetTempValue.
		/// </summary>
		private int m_TempMaxHp = 0;
		private int m_TempPAtk = 0;
		private int m_TempMAtk = 0;
		private int m_TempPDef = 0;
		private int m_TempMDef = 0;
		private int m_JewelJingJieLevel = 0;
		/// <summary>
		/// While true, setResID, SetStarLevel, SetLevel and SetWakeupLevel store their value
		/// without recomputing; the list and info setters further down refresh regardless of this
		/// flag.
		/// </summary>
		private bool canNotRefresh = true;
		
		/// <summary>
		/// Filled by readSkillList with every skill bound to a button for this card's creature;
		/// CopyTo appends to it on the target.
		/// </summary>
		public  List<int> m_skillIdList = new List<int>();


        /// <summary>
        /// Refreshing is held back until id, star and level are all set, so no pass runs on partial
        /// state; nothing here calls refreshAttrs afterwards, so stats stay uncomputed until a
        /// later setter or an explicit refreshAttrs call.
        /// </summary>
        public PlayerAttr( int resID)
		{
			canNotRefresh = true;
			
			setResID( resID);
			
            SetStarLevel(mCardRecord.baseStarLevel);
            SetLevel(1);
			
			canNotRefresh = false;
		}
		
		/// <summary>
		/// Leaves the card record unset, so refreshAttrs returns at once until one is loaded; clone
		/// uses this before filling the object through CopyTo.
		/// </summary>
		public PlayerAttr ()
		{
		}		
		
		
		/// <summary>
		/// Runs after each refresh stage: for the card whose record id is 12 it recomputes
		/// mPowerCount from the current stats with the same weights used at the end of
		/// refreshAttrs, and for every card it clears the five snapshot fields.
		/// </summary>
		void PrintAndResetTempValue(string step)
		{
			if( CardRecord.id == 12)
			{
				int mainAttr = mPAtk;
				if( mCardRecord.cardJob == (int)JOB_TYPE.JOB_3)
				{	mainAttr = mMAtk;
				}
				
				GlobalConfigure config = CsvMgr.GetGlobalConfig();
				mPowerCount = Mathf.FloorToInt( mMaxHP * config.power_blood + mainAttr * config.power_atk + (mPDef + mMDef) * config.power_def);
			}
			
			m_TempMaxHp = 0;
			m_TempPAtk = 0;
			m_TempMAtk = 0;
			m_TempPDef = 0;
			m_TempMDef = 0;	
			
			
		}
		
		/// <summary>
		/// Returns the card to its starting state and ends with one full refresh.
		/// </summary>
		public void reset()
		{
			// Slots from 4 upward are unbound: the item's role id is cleared and the slot emptied,
			// but a slot whose item is not found in the bag keeps its index.
			for (int i = 4; i < EquipArray.Length; i++)
			{
				ulong index = EquipArray[i];
				if (index == 0)
					continue;
				
				var item = BagMgr.Instance.GetItemByIndex(index);
				if (item != null)
				{
					item.ItemEquipAttr.mRoleID = 0;
					EquipArray[i] = 0;
				}
			}
			
			canNotRefresh = true;
			
			// Star goes back to the record's base star and level to 1 while refreshing is held
			// back, so only the final refreshAttrs recomputes.
			setResID( m_resId);
			
            SetStarLevel(mCardRecord.baseStarLevel);
            SetLevel(1);
			
			WakeupLevel = 0;
			TuPoLevel = 0;
			
			canNotRefresh = false;
			exp = 0;
			
			// Slots 0 to 3 stay equipped but are rebuilt as the record's initial equipment, each
			// with a fresh EquipAttr bound to this card's server id.
			for(int i = 0;i < 4;i++)
			{
				ulong index = EquipArray[i];
				if (index == 0)
					continue;
				
				ItemDataInfo item = null;
				BagMgr.Instance.GetItemByIndex(index, out item);
				if (item == null)
					continue;
				
				item.ItemConfig = Configs.CsvLoader.GetRecordItemDesc(mCardRecord.initequip[i]);
				item.ItemEquipAttr = new ItemDataInfo.EquipAttr();
				item.ItemEquipAttr.mRoleID = this.ServerID;
			}
			
			// Keys are copied out first because assigning through the indexer while enumerating
			// the dictionary's Keys throws InvalidOperationException.
			var keys = new int[m_skillLevelDict.Count];
			m_skillLevelDict.Keys.CopyTo(keys,0);
			foreach( int key in keys)
			{
				m_skillLevelDict[key] = 1;
			}
			
			refreshAttrs();
		}
		
		/// <summary>
		/// Setting the current level again is a no-op and does not refresh.
		/// </summary>
		public void SetLevel(int value)
		{	
			if( value == mLevel)
			{	return;
			}
			mLevel = value;
			 
            if(!canNotRefresh)
            {
                refreshAttrs();
            }
            foreach (int key in m_skillLevelDict.Keys)
            {
            }
		}
		
		/// <summary>
		/// Lets callers hold back refreshes while calling several setters, then clear the flag and
		/// call refreshAttrs once.
		/// </summary>
		public bool CanNotRefresh
		{
			get
			{
				return canNotRefresh;
			}
			set
			{
				canNotRefresh = value;				
			}
		}
		
		/// <summary>
		/// The equality check runs before the range check, so an out-of-range value is stored, then
		/// forced to 1 and logged; for example 0 on a card at star 3 becomes star 1 and refreshes.
		/// </summary>
		public void SetStarLevel(int value)
		{
			if( value == mStarLevel)
			{	return;
			}
			mStarLevel = value;
			if( mStarLevel < 1 || mStarLevel > CardMgr.MAX_STAR_LEVEL)
			{	mStarLevel = 1;

                LogMgr.UnityLog("Error!  starLevel  超出范围:" + value);
            }			
			 if(!canNotRefresh)
            {
                refreshAttrs();
            }
		}
		
		/// <summary>
		/// Loads the chain of records: card record, then creature and display records by its
		/// creatureID, then the numeric record by the creature's numericID, so the order of these
		/// lines matters. readSkillList must come after, since it reads the new card record.
		/// </summary>
		public void setResID(int value)
		{
			if( m_resId == value)
			{	return;
			}
			mCardRecord = Configs.CsvLoader.GetRecordCard( value);
			mCreatureDesc = Configs.CsvLoader.GetRecordCreatureDesc(mCardRecord.creatureID);
			mCreatureDisplayDesc = Configs.CsvLoader.GetRecordCreatureDisplayDesc(mCardRecord.creatureID);
			mCreatureDescNum = Configs.CsvLoader.GetRecordCreatureDescNum(mCreatureDesc.numericID);
			m_resId = value;
			readSkillList();
			if(!canNotRefresh)
			{
				refreshAttrs();
			}
		}
		
		/// <summary>
		/// Only stores the value; no refresh.
		/// </summary>
		public void setExp(uint _exp)
		{
			exp = _exp;
		}
		
		public void setServerID( int _serverID)
		{
			serverID = _serverID;			
		}
		
		
		/// <summary>
		/// Has no equality check, so it refreshes even when the level does not change, unless
		/// refreshing is held back.
		/// </summary>
		public void SetWakeupLevel( int level)
		{
			m_WakeupLevel = level;
			if(!canNotRefresh)
			{
				refreshAttrs();
			}
		}
		
		/// <summary>
		/// Unity's integer Random.Range excludes its upper bound, so level lands in 5 to 9 and star
		/// in 2 to 4.
		/// </summary>
		public void initTestData()
		{
			SetLevel( Random.Range(5,10));
            SetStarLevel(Random.Range(2, 5));
			exp = 10;
			serverID = 10086;
		}
		
		/// <summary>
		/// This and the following info setters refresh even while canNotRefresh is true.
		/// </summary>
		public void setAllEquipInfo( List<ItemDataInfo> list)
		{
			m_EquipList = list;
			refreshAttrs();
		}
		
		/// <summary>
		/// The heroes are copied into a new list, so later changes to the caller's list do not
		/// reach this card; the hero objects themselves are shared.
		/// </summary>
		public void SetQingYuanHeroes(List<PlayerAttr> heroes)
		{
			m_qinYanCardList = new List<BaseAttr>();
			foreach( PlayerAttr hero in heroes)
			{
				m_qinYanCardList.Add(hero);
			}
			refreshAttrs();
		}
		
		public void SetWakeupBuffList( List<int> list)
		{
			m_WakeupBuffList = list;
			refreshAttrs();
		}
		
		/// <summary>
		/// Stored without a refresh, unlike the other info setters.
		/// </summary>
		public void SetZhuZhan( ZhuZhanData data)
		{
			m_zhuZhanData = data;
		}
		
		
		public void SetGirlInfo(MsgData_sRetBeautyInfo_HideMemory info)
		{
			m_GirlInfo = info;
			refreshAttrs();
		}
		
		public void SetGuildSkillInfo( List<MsgData_stGuildSkillInfo> info)
		{
			m_GuildSkillInfo = info;
			refreshAttrs();
		}
		
		/// <summary>
		/// Set by refreshAttrs to the id of the last gem suit returned by JewelMgr, or 0 when none
		/// applies.
		/// </summary>
		public int JewelJingJieLevel
		{
			get{return m_JewelJingJieLevel;}
		}
		
		
		/// <summary>
		/// Recomputes every stat from scratch; each guard below logs and returns, leaving the
		/// previous values untouched.
		/// </summary>
		public void refreshAttrs()
		{	
			if( mCardRecord == null)
			{	return;
			}
				
			if( StarLevel <= 0 || StarLevel > CardMgr.MAX_STAR_LEVEL)
			{	
				LogMgr.UnityError(mCardRecord.name + "  星级非法 " + StarLevel);
				return;
			}
				
			if( (int)mLevel <= 0)
			{	LogMgr.UnityError(mCardRecord.name + "  等级非法 " + mLevel);
				return;
			}
			CardBase = CardMgr.Instance.getCardBase(ResID, StarLevel);
			CardUpgrade cardLevel = CardMgr.Instance.getCardUpgrade( mCardRecord.cardJob, Level);
			if( m_cardBase == null)
			{	LogMgr.UnityError(" cardBase表  找不到  cardID" + ResID + "         StarLevel:" + StarLevel);
				return;
			}
			if( cardLevel == null)
			{	LogMgr.UnityError(" CardUpgrade 表  找不到  cardJob:" + mCardRecord.cardJob + "         Level:" + Level);
				return;
			}
			// 数值计算公式参考策划文档的  Combat System
			mMaxHP = Mathf.FloorToInt( m_cardBase.baseMaxHP + mCardRecord.maxHPPara * cardLevel.maxHP * m_cardBase.attr );
			mPAtk = Mathf.FloorToInt( m_cardBase.basePAtk + mCardRecord.basePAtkPara * cardLevel.pAtk * m_cardBase.attr );
			mPDef = Mathf.FloorToInt( m_cardBase.basePDef + mCardRecord.basePDefPara * cardLevel.pDef * m_cardBase.attr );
			mMAtk = Mathf.FloorToInt( m_cardBase.baseMAtk + mCardRecord.baseMAtkPara * cardLevel.mAtk * m_cardBase.attr );
			mMDef = Mathf.FloorToInt( m_cardBase.baseMDef + mCardRecord.baseMDefPara * cardLevel.mDef * m_cardBase.attr );
			mSpeed = Mathf.FloorToInt( m_cardBase.baseSpeed + mCardRecord.baseSpeedPara * cardLevel.speed * m_cardBase.attr );
			
			mCRIRate = Mathf.FloorToInt( m_cardBase.cRIRate + mCardRecord.cRIRatePara * cardLevel.cRIRate * m_cardBase.attr );
			mFreeCRIRate = Mathf.FloorToInt( m_cardBase.freeCRIRate + mCardRecord.freeCRIRatePara * cardLevel.freeCRIRate * m_cardBase.attr );
			mCRIDmgRate = Mathf.FloorToInt( m_cardBase.cRIDmgRate + mCardRecord.cRIDmgRatePara * cardLevel.cRIDmgRate * m_cardBase.attr );

			DmgRatePercent = Mathf.FloorToInt( m_cardBase.dmgRatePercent + mCardRecord.dmgRatePercentPara * cardLevel.dmgRatePercent * m_cardBase.attr );
			DmgResistRatePercent = Mathf.FloorToInt( m_cardBase.dmgResistRatePercent + mCardRecord.dmgResistRatePercentPara * cardLevel.dmgResistRatePercent * m_cardBase.attr );
           
			mAtkSpeed = Mathf.FloorToInt( m_cardBase.atkSpeed + mCardRecord.atkSpeedPara * cardLevel.atkSpeed * m_cardBase.attr );
			mAtkSpeedPercent = Mathf.FloorToInt( m_cardBase.atkSpeedPercent + mCardRecord.atkSpeedPercentPara * cardLevel.atkSpeedPercent * m_cardBase.attr );


            SuckPercent = Mathf.FloorToInt(m_cardBase.suckPercent + mCardRecord.suckPercentPara * cardLevel.suckPercent * m_cardBase.attr);
			mPBouncePercent = Mathf.FloorToInt( m_cardBase.pBouncePercent + mCardRecord.pBouncePercentPara * cardLevel.pBouncePercent * m_cardBase.attr );
			mMBouncePercent = Mathf.FloorToInt( m_cardBase.mBouncePercent + mCardRecord.mBouncePercentPara * cardLevel.mBouncePercent * m_cardBase.attr );
            
			m_heal = Mathf.FloorToInt(m_cardBase.heal + mCardRecord.healPara * cardLevel.heal * m_cardBase.attr);
			m_evade = Mathf.FloorToInt(m_cardBase.evade + mCardRecord.evadePara * cardLevel.evade * m_cardBase.attr);
			m_hit = Mathf.FloorToInt(m_cardBase.hit + mCardRecord.hitPara * cardLevel.hit * m_cardBase.attr);
			m_evadeRecover = Mathf.FloorToInt(m_cardBase.evadeRecover + mCardRecord.evadeRecoverPara * cardLevel.evadeRecover * m_cardBase.attr);
			
			m_ignore = Mathf.FloorToInt(m_cardBase.ignore + mCardRecord.ignorePara * cardLevel.ignore * m_cardBase.attr);
			
			// 百分比加成
			m_MaxHpPercent = m_cardBase.baseMaxHPPercent + mCardRecord.maxHPPercentPara   * cardLevel.maxHpPercent * m_cardBase.attr;
			// Percentage terms stay fractional and are not floored; like the flat stats they are
			// assigned fresh here, so every later += builds on this pass only.
			m_PAtkPercent = m_cardBase.basePAtkPercent + mCardRecord.basePAtkPercentPara   * cardLevel.pAtkPercent * m_cardBase.attr;
			m_PDefPercent = m_cardBase.basePDefPercent + mCardRecord.basePDefPercentPara   * cardLevel.pDefPercent * m_cardBase.attr;
			m_MaTkPercent = m_cardBase.baseMAtkPercent + mCardRecord.baseMAtkPercentPara   * cardLevel.maTkPercent * m_cardBase.attr;
			m_MDefPercent = m_cardBase.baseMDefPercent + mCardRecord.baseMDefPercentPara   * cardLevel.mDefPercent * m_cardBase.attr;
			m_SpeedPercent = m_cardBase.speedPercent + mCardRecord.speedPercentPara      * cardLevel.speedPercent * m_cardBase.attr;
		    m_AtkSpeedPercent = m_cardBase.atkSpeedPercent + mCardRecord.atkSpeedPercentPara   * cardLevel.atkSpeedPercent * m_cardBase.attr;
            
			
			
			// Each stage ends this way: copy the five main stats into the snapshots and hand off
			// to PrintAndResetTempValue.
			m_TempMaxHp = mMaxHP;
			m_TempPAtk = mPAtk;
			m_TempPDef = mPDef;
			m_TempMAtk = mMAtk;
			m_TempMDef = mMDef;
			
			PrintAndResetTempValue(CardRecord.name + "初始化");
			
			
			// 做完初始化计算
			// 开始计算  影响数值的其他因素
			
			// 突破
			CardBreakthroughSpecial special = new CardBreakthroughSpecial();
			// Special breakthrough bonuses add up for every level from 1 to TuPoLevel, while the
			// job-wide breakthrough record is added only for the current level; the sum is applied
			// to this object once.
			for(int i=1;i<=TuPoLevel;i++)
			{
				CardBreakthroughSpecial desc = CardMgr.Instance.getCardBreakthroughSpecial( ResID, i);
				AttrUtil.AddCardBreakthroughSpecial( special, desc );
			}
			
			if( TuPoLevel > 0){
				CardBreakthrough desc = CardMgr.Instance.getCardBreakthrough( CardRecord.cardJob, TuPoLevel );
				AttrUtil.AddCardBreakthrough( special, desc );
			}
			
			AttrUtil.AddToPlaerAttr(this, special);
			
			m_TempMaxHp = mMaxHP;
			m_TempPAtk = mPAtk;
			m_TempPDef = mPDef;
			m_TempMAtk = mMAtk;
			m_TempMDef = mMDef;
			PrintAndResetTempValue(CardRecord.name + "突破");
			
			// 觉醒
			if( m_WakeupLevel > 0)
			{
				// Only the even entries 0, 2, 4, 6 and 8 of WakeupPropPercentList are read, as
				// percentages: base HP 200 with an entry of 50 adds 100. The int cast truncates
				// toward zero.
				Awakenlevel cl = CsvLoader.GetRecordAwakenlevel( m_WakeupLevel);
				
				mMaxHP += (int) (cl.baseMaxHP * WakeupPropPercentList[0]/100.0f);
				mPAtk += (int) (cl.basePAtk * WakeupPropPercentList[2]/100.0f);
				mPDef += (int) (cl.basePDef * WakeupPropPercentList[4]/100.0f);
				mMAtk += (int) (cl.baseMAtk * WakeupPropPercentList[6]/100.0f);
				mMDef += (int) (cl.baseMDef * WakeupPropPercentList[8]/100.0f);
			}
			
			m_TempMaxHp = mMaxHP;
			m_TempPAtk = mPAtk;
			m_TempPDef = mPDef;
			m_TempMAtk = mMAtk;
			m_TempMDef = mMDef;
			PrintAndResetTempValue(CardRecord.name + "觉醒");
			
			// 翅膀
			if( EquipArray[14] != 0)
			{
				// The wing record key is SmallCategory × 1000 + item level, so category 3 at level
				// 7 looks up 3007; a missing item or record adds nothing.
				ItemDataInfo wingItem = BagMgr.Instance.GetItemByIndex( EquipArray[14]);
				Wing desc = null;
				if( wingItem != null)
				{	desc = Configs.CsvLoader.GetRecordWing( wingItem.SmallCategory*1000 +  wingItem.ItemEquipAttr.mLevel);						
				}
				if( desc != null)
				{
					mMaxHP += desc.maxHP;
					mPAtk += desc.pAtk;
					mMAtk += desc.mAtk;
					mPDef += desc.pDef;
					mMDef += desc.mDef;
				}
			}
			
			
			m_TempMaxHp = mMaxHP;
			m_TempPAtk = mPAtk;
			m_TempPDef = mPDef;
			m_TempMAtk = mMAtk;
			m_TempMDef = mMDef;
			PrintAndResetTempValue(CardRecord.name + "翅膀");
			
			// 美女
			if( m_GirlInfo != null && m_GirlInfo.beautyid.Count > 0)
			{
				// Every beauty id adds its own record, and ids with no record are skipped; the
				// level and skill records below are added once each, and only the skill adds crit,
				// free crit, hit and evade.
				for(int i=0;i<m_GirlInfo.beautyid.Count;i++)
				{
					Harem girlDesc = Configs.CsvLoader.GetRecordHarem((int)m_GirlInfo.beautyid[i]);
					if( girlDesc == null)
					{
						continue;
					}
					mMaxHP += girlDesc.hp;
					mPAtk += girlDesc.phy_atk;
					mPDef += girlDesc.phy_def;
					mMAtk += girlDesc.mgc_atk;
					mMDef += girlDesc.mgc_def;
				}
				
				HaremExp levelDesc = Configs.CsvLoader.GetRecordHaremExp(m_GirlInfo.level);
				
				if( levelDesc != null)
				{
					mMaxHP += levelDesc.hp;
					mPAtk += levelDesc.phy_atk;
					mPDef += levelDesc.phy_def;
					mMAtk += levelDesc.mgc_atk;
					mMDef += levelDesc.mgc_def;					
				}
				
				HaremSkill skillDesc = Configs.CsvLoader.GetRecordHaremSkill( m_GirlInfo.skillindex);
				if( skillDesc != null)
				{
					mMaxHP += skillDesc.hp;
					mPAtk += skillDesc.phy_atk;
					mPDef += skillDesc.phy_def;
					mMAtk += skillDesc.mgc_atk;
					mMDef += skillDesc.mgc_def;
					
					mCRIRate += skillDesc.cRIRate;
					mFreeCRIRate += skillDesc.freeCRIRate;
					m_hit += skillDesc.hit;
					m_evade += skillDesc.evade;
				}
			}
			m_TempMaxHp = mMaxHP;
			m_TempPAtk = mPAtk;
			m_TempPDef = mPDef;
			m_TempMAtk = mMAtk;
			m_TempMDef = mMDef;
			PrintAndResetTempValue(CardRecord.name + "美女");
			
			
			// 装备加持
			for( int i=0;i<AllEquipInfo.Count;i++)
			{	ItemDataInfo item = AllEquipInfo[i];
				// Item percentages only add up here; they are applied to the flat totals all at
				// once near the end of refreshAttrs.
				m_MaxHpPercent   += item.MaxHpPercent;
				m_PAtkPercent    += item.PAtkPercent;
				m_PDefPercent    += item.PDefPercent;
				m_MaTkPercent    += item.MaTkPercent;
				m_MDefPercent    += item.MDefPercent;
				m_SpeedPercent   += item.SpeedPercent;
				m_AtkSpeedPercent += item.AtkSpeedPercent;
				
				mMaxHP += item.MaxHP;
				mPAtk += item.PAtk;
				mPDef += item.PDef;
				mMAtk += item.MAtk;
				mMDef += item.MDef;
				mSpeed += item.Speed;
				mAtkSpeed += item.AtkSpeed;
				mCRIRate += item.CRIRate;
				mFreeCRIRate += item.FreeCRIRate;
				mCRIDmgRate += item.CRIDmgRate;
				DmgRatePercent += item.DmgRatePercent;
				DmgResistRatePercent += item.DmgResistRatePercent;
				mPBouncePercent += item.PBouncePercent;
				mMBouncePercent += item.MBouncePercent;
				SuckPercent += item.SuckPercent;
				
				m_heal += item.Heal;
				m_evade += item.Evade;
				m_hit += item.Hit;
				m_evadeRecover += item.EvadeRecover;
				m_ignore += item.Ignore;
			}
			m_TempMaxHp = mMaxHP;
			m_TempPAtk = mPAtk;
			m_TempPDef = mPDef;
			m_TempMAtk = mMAtk;
			m_TempMDef = mMDef;
			PrintAndResetTempValue(CardRecord.name + "装备与宝石");
			// 品质大师
			EquipQualityMaster pinzhiMaster = new EquipQualityMaster();
			// The result of the manager call replaces the placeholder, and a null result skips the
			// stage; float flat values are rounded to the nearest integer before adding. The two
			// master stages below follow the same rule.
			pinzhiMaster = EquipSuitMgr.Instance.getNetQualityMasterProperty( this);
			if(pinzhiMaster != null)
			{
				m_MaxHpPercent   += pinzhiMaster.maxHpPercent;
				m_PAtkPercent    += pinzhiMaster.pAtkPercent;
				m_PDefPercent    += pinzhiMaster.pDefPercent;
				m_MaTkPercent    += pinzhiMaster.maTkPercent;
				m_MDefPercent    += pinzhiMaster.mDefPercent;
				m_SpeedPercent   += pinzhiMaster.speedPercent;
				m_AtkSpeedPercent += pinzhiMaster.atkSpeedPercent;
				
				mMaxHP += Mathf.RoundToInt( pinzhiMaster.maxHP);
				mPAtk += Mathf.RoundToInt( pinzhiMaster.pAtk);
				mPDef += Mathf.RoundToInt( pinzhiMaster.pDef);
				mMAtk += Mathf.RoundToInt( pinzhiMaster.mAtk);
				mMDef += Mathf.RoundToInt( pinzhiMaster.mDef);
				mSpeed += pinzhiMaster.speed;
				mAtkSpeed += Mathf.RoundToInt( pinzhiMaster.atkSpeed);
				mCRIRate += pinzhiMaster.cRIRate;
				mFreeCRIRate += pinzhiMaster.freeCRIRate;
				mCRIDmgRate += pinzhiMaster.cRIDmgRate;
				DmgRatePercent += pinzhiMaster.dmgRatePercent;
				DmgResistRatePercent += pinzhiMaster.dmgResistRatePercent;
				mPBouncePercent += pinzhiMaster.pBouncePercent;
				mMBouncePercent += pinzhiMaster.mBouncePercent;

				m_heal += pinzhiMaster.heal;
				m_evade += pinzhiMaster.evade;
				m_hit += pinzhiMaster.hit;
				m_evadeRecover += pinzhiMaster.evadeRecover;
				m_ignore += pinzhiMaster.ignore;
			}
			
			m_TempMaxHp = mMaxHP;
			m_TempPAtk = mPAtk;
			m_TempPDef = mPDef;
			m_TempMAtk = mMAtk;
			m_TempMDef = mMDef;
			PrintAndResetTempValue(CardRecord.name + "品质大师");
			
			// 强化大师
			EquipStrongMaster qianghuaMaster = new EquipStrongMaster();
			qianghuaMaster = EquipSuitMgr.Instance.getNetStrongMasterProperty( this);
			if( qianghuaMaster != null)
			{
				m_MaxHpPercent   += qianghuaMaster.maxHpPercent;
				m_PAtkPercent    += qianghuaMaster.pAtkPercent;
				m_PDefPercent    += qianghuaMaster.pDefPercent;
				m_MaTkPercent    += qianghuaMaster.maTkPercent;
				m_MDefPercent    += qianghuaMaster.mDefPercent;
				m_SpeedPercent   += qianghuaMaster.speedPercent;
				m_AtkSpeedPercent += qianghuaMaster.atkSpeedPercent;
				
				mMaxHP += Mathf.RoundToInt( qianghuaMaster.maxHP);
				mPAtk += Mathf.RoundToInt( qianghuaMaster.pAtk);
				mPDef += Mathf.RoundToInt( qianghuaMaster.pDef);
				mMAtk += Mathf.RoundToInt( qianghuaMaster.mAtk);
				mMDef += Mathf.RoundToInt( qianghuaMaster.mDef);
				mSpeed += qianghuaMaster.speed;
				mAtkSpeed += Mathf.RoundToInt( qianghuaMaster.atkSpeed);
				mCRIRate += qianghuaMaster.cRIRate;
				mFreeCRIRate += qianghuaMaster.freeCRIRate;
				mCRIDmgRate += qianghuaMaster.cRIDmgRate;
				DmgRatePercent += qianghuaMaster.dmgRatePercent;
				DmgResistRatePercent += qianghuaMaster.dmgResistRatePercent;
				mPBouncePercent += qianghuaMaster.pBouncePercent;
				mMBouncePercent += qianghuaMaster.mBouncePercent;
				
				m_heal += qianghuaMaster.heal;
				m_evade += qianghuaMaster.evade;
				m_hit += qianghuaMaster.hit;
				m_evadeRecover += qianghuaMaster.evadeRecover;
				m_ignore += qianghuaMaster.ignore;
			}
			m_TempMaxHp = mMaxHP;
			m_TempPAtk = mPAtk;
			m_TempPDef = mPDef;
			m_TempMAtk = mMAtk;
			m_TempMDef = mMDef;
			PrintAndResetTempValue(CardRecord.name + "强化大师");
			
			// 升级大师
			EquipUpMaster upMaster = new EquipUpMaster();
			upMaster = EquipSuitMgr.Instance.getNetUpMasterProperty( this);
			
			if( upMaster != null)
			{
				m_MaxHpPercent   += upMaster.maxHpPercent;
				m_PAtkPercent    += upMaster.pAtkPercent;
				m_PDefPercent    += upMaster.pDefPercent;
				m_MaTkPercent    += upMaster.maTkPercent;
				m_MDefPercent    += upMaster.mDefPercent;
				m_SpeedPercent   += upMaster.speedPercent;
				m_AtkSpeedPercent += upMaster.atkSpeedPercent;
				
				mMaxHP += Mathf.RoundToInt( upMaster.maxHP);
				mPAtk += Mathf.RoundToInt( upMaster.pAtk);
				mPDef += Mathf.RoundToInt( upMaster.pDef);
				mMAtk += Mathf.RoundToInt( upMaster.mAtk);
				mMDef += Mathf.RoundToInt( upMaster.mDef);
				mSpeed += upMaster.speed;
				mAtkSpeed += Mathf.RoundToInt( upMaster.atkSpeed);
				mCRIRate += upMaster.cRIRate;
				mFreeCRIRate += upMaster.freeCRIRate;
				mCRIDmgRate += upMaster.cRIDmgRate;
				DmgRatePercent += upMaster.dmgRatePercent;
				DmgResistRatePercent += upMaster.dmgResistRatePercent;
				mPBouncePercent += upMaster.pBouncePercent;
				mMBouncePercent += upMaster.mBouncePercent;

				m_heal += upMaster.heal;
				m_evade += upMaster.evade;
				m_hit += upMaster.hit;
				m_evadeRecover += upMaster.evadeRecover;
				m_ignore += upMaster.ignore;
			}
			
			m_TempMaxHp = mMaxHP;
			m_TempPAtk = mPAtk;
			m_TempPDef = mPDef;
			m_TempMAtk = mMAtk;
			m_TempMDef = mMDef;
			PrintAndResetTempValue(CardRecord.name + "升级大师");
			
			
			
			// 兵书套装
			List<suit> list = BingshuSuitMgr.Instance.getChangeProperty(this);
			for( int i=0;i<list.Count;i++)
			{
				suit desc = list[i];
				m_MaxHpPercent   += desc.maxHpPercent;
				m_PAtkPercent    += desc.pAtkPercent;
				m_PDefPercent    += desc.pDefPercent;
				m_MaTkPercent    += desc.maTkPercent;
				m_MDefPercent    += desc.mDefPercent;
				m_SpeedPercent   += desc.speedPercent;
				m_AtkSpeedPercent += desc.atkSpeedPercent;
				
				mMaxHP += Mathf.RoundToInt( desc.maxHP);
				mPAtk += Mathf.RoundToInt( desc.pAtk);
				mPDef += Mathf.RoundToInt( desc.pDef);
				mMAtk += Mathf.RoundToInt( desc.mAtk);
				mMDef += Mathf.RoundToInt( desc.mDef);
				mSpeed += desc.speed;
				mAtkSpeed += Mathf.RoundToInt( desc.atkSpeed);
				mCRIRate += desc.cRIRate;
				mFreeCRIRate += desc.freeCRIRate;
				mCRIDmgRate += desc.cRIDmgRate;
				DmgRatePercent += desc.dmgRatePercent;
				DmgResistRatePercent += desc.dmgResistRatePercent;
				mPBouncePercent += desc.pBouncePercent;
				mMBouncePercent += desc.mBouncePercent;
				m_heal += desc.heal;
				m_evade += desc.evade;
				m_hit += desc.hit;
				m_evadeRecover += desc.evadeRecover;
				m_ignore += desc.ignore;
			}
			
			m_TempMaxHp = mMaxHP;
			m_TempPAtk = mPAtk;
			m_TempPDef = mPDef;
			m_TempMAtk = mMAtk;
			m_TempMDef = mMDef;
			PrintAndResetTempValue(CardRecord.name + "兵书套装");
			
			// 宝石境界
			m_JewelJingJieLevel = 0;
			List<gemsuit> jewelDescList = JewelMgr.Instance.GetSuitDesc( AllEquipInfo);
			for( int i=0;i<jewelDescList.Count;i++)
			{
				m_JewelJingJieLevel = jewelDescList[i].id;
				gemsuit desc = jewelDescList[i];
				m_MaxHpPercent   += desc.maxHpPercent;
				m_PAtkPercent    += desc.pAtkPercent;
				m_PDefPercent    += desc.pDefPercent;
				m_MaTkPercent    += desc.maTkPercent;
				m_MDefPercent    += desc.mDefPercent;
				m_SpeedPercent   += desc.speedPercent;
				m_AtkSpeedPercent += desc.atkSpeedPercent;
				
				mMaxHP += desc.maxHP;	
				mPAtk += desc.pAtk;
				mPDef += desc.pDef;
				mMAtk += desc.mAtk;
				mMDef += desc.mDef;
				mSpeed += desc.speed;
				mAtkSpeed += desc.atkSpeed;
				mCRIRate += desc.cRIRate;
				mFreeCRIRate += desc.freeCRIRate;
				mCRIDmgRate += desc.cRIDmgRate;
				DmgRatePercent += desc.dmgRatePercent;
				DmgResistRatePercent += desc.dmgResistRatePercent;
				mPBouncePercent += desc.pBouncePercent;
				mMBouncePercent += desc.mBouncePercent;
				SuckPercent += desc.suckPercent;
				
				m_heal += desc.heal;
				m_evade += desc.evade;
				m_hit += desc.hit;
				m_evadeRecover += desc.evadeRecover;
				m_ignore += desc.ignore;	
			}
			
			m_TempMaxHp = mMaxHP;
			m_TempPAtk = mPAtk;
			m_TempPDef = mPDef;
			m_TempMAtk = mMAtk;
			m_TempMDef = mMDef;
			PrintAndResetTempValue(CardRecord.name + "宝石境界");
			
			// 情缘
			AttrUtil.AddQinYuan( this);
			
			m_TempMaxHp = mMaxHP;
			m_TempPAtk = mPAtk;
			m_TempPDef = mPDef;
			m_TempMAtk = mMAtk;
			m_TempMDef = mMDef;
			PrintAndResetTempValue(CardRecord.name + "情缘");
			
			// 公会技能
			if( m_GuildSkillInfo != null)
			{	for( int i=0;i<m_GuildSkillInfo.Count;i++)
				{	int skillID = (int)m_GuildSkillInfo[i].skillid;
					int skillLevel = (int)m_GuildSkillInfo[i].level;
					juntuanskill desc = GuildDataMgr.Instance.GetSkillDesc( skillID, skillLevel);
					if( desc == null)
					{	continue;
					}					
					
					m_MaxHpPercent   += desc.maxHpPercent;
					m_PAtkPercent    += desc.pAtkPercent;
					m_PDefPercent    += desc.pDefPercent;
					m_MaTkPercent    += desc.maTkPercent;
					m_MDefPercent    += desc.mDefPercent;
					m_SpeedPercent   += desc.speedPercent;
					m_AtkSpeedPercent += desc.atkSpeedPercent;
					
					mMaxHP += desc.maxHP;	
					mPAtk += desc.pAtk;
					mPDef += desc.pDef;
					mMAtk += desc.mAtk;
					mMDef += desc.mDef;
					mSpeed += desc.speed;
					mAtkSpeed += desc.atkSpeed;
					mCRIRate += desc.cRIRate;
					mFreeCRIRate += desc.freeCRIRate;
					mCRIDmgRate += desc.cRIDmgRate;
					DmgRatePercent += desc.dmgRatePercent;
					DmgResistRatePercent += desc.dmgResistRatePercent;
					mPBouncePercent += desc.pBouncePercent;
					mMBouncePercent += desc.mBouncePercent;
					SuckPercent += desc.suckPercent;
					
					m_heal += desc.heal;
					m_evade += desc.evade;
					m_hit += desc.hit;
					m_evadeRecover += desc.evadeRecover;
					m_ignore += desc.ignore;
				}
			}
			
			
			// All the percentage sums act as fractions on the flat totals: HP 1000 with 0.25
			// becomes floor(1000 × 1.25) = 1250. Only these seven stats are scaled; crit, damage
			// and the other rates keep their flat sums.
			mMaxHP = Mathf.FloorToInt( mMaxHP * (1+m_MaxHpPercent));
			mPAtk = Mathf.FloorToInt( mPAtk * (1+m_PAtkPercent));
			mPDef = Mathf.FloorToInt( mPDef * (1+m_PDefPercent));
			mMAtk = Mathf.FloorToInt( mMAtk * (1+m_MaTkPercent));
			mMDef = Mathf.FloorToInt( mMDef * (1+m_MDefPercent));
			mSpeed = Mathf.FloorToInt( mSpeed * (1+m_SpeedPercent));
			mAtkSpeed = Mathf.FloorToInt( mAtkSpeed * (1+m_AtkSpeedPercent));
			m_TempMaxHp = mMaxHP;
			m_TempPAtk = mPAtk;
			m_TempPDef = mPDef;
			m_TempMAtk = mMAtk;
			m_TempMDef = mMDef;
			PrintAndResetTempValue(CardRecord.name + "百分比加成");
			
			
			// Physical attack is the main stat unless the card's job is JOB_3, then magic attack
			// is used.
			int mainAttr = mPAtk;
			if( mCardRecord.cardJob == (int)JOB_TYPE.JOB_3)
			{	mainAttr = mMAtk;
			}
			
			GlobalConfigure config = CsvMgr.GetGlobalConfig();
			mPowerCount = Mathf.FloorToInt( mMaxHP * config.power_blood + mainAttr * config.power_atk + (mPDef + mMDef) * config.power_def);
				
			// Each book skill that BSSkillMgr returns as effective adds its configured power to
			// the score.
			List<bingshuSkill> listSkill = BSSkillMgr.Instance.GetEffectiveSkill(this);
			for( int i=0;i<listSkill.Count;i++)
			{	skillpower power = Configs.CsvLoader.GetRecordskillpower(listSkill[i].skillid);	
				mPowerCount += power.power;
			}
			
			// 宝物战斗力
			ulong treasureIndex = EquipArray[14];
			if( treasureIndex != 0)
			{
				ItemDataInfo treasurePlanItem = BagMgr.Instance.GetItemByIndex( treasureIndex);
				if( treasurePlanItem != null)
				{	
					for( int i=0;i<6;i++)
					{
						ulong treasureGridIndex = treasurePlanItem.ItemArray[i];
						if( treasureGridIndex != 0)
						{
							ItemDataInfo gridItem = BagMgr.Instance.GetItemByIndex( treasureGridIndex);
							if( gridItem != null && gridItem.ItemEquipAttr.mRefineExp != 0)
							{	
								skillpower desc = CsvLoader.GetRecordskillpower( gridItem.ItemEquipAttr.mRefineExp);
								mPowerCount += desc.power;
							}
						}
					}
					
				}
			}
			
			
			
			// 其他战力就不加了
			PhyResist = 1.0f;
			MagResist = 1.0f;
			
			
			EventParameter parameter = new EventParameter();
			parameter.intParameter = this.ResID;
			parameter.intParameter1 = this.ServerID;
			// The event is only raised when the event manager exists.
			if( CoreEntry.gEventMgr != null)
			{
				CoreEntry.gEventMgr.TriggerEvent( GameEvent.GE_UI_CARD_REFRESH_OVER, parameter);
			}
			
		}

		
		public int GetPower()
		{
			return PowerCount;
		}
		
		/// <summary>
		/// targetObj must be a PlayerAttr: the as-cast yields null otherwise, and a non-empty skill
		/// list then throws. Ids are appended, so ids already in the target's list stay.
		/// </summary>
		public override void CopyTo(BaseAttr targetObj)
		{
			base.CopyTo(targetObj);
			PlayerAttr player = targetObj as PlayerAttr;
			for (int i=0;i<m_skillIdList.Count;i++)
			{
				player.m_skillIdList.Add(m_skillIdList[i]);
			}

		}
		
		/// <summary>
		/// Builds an empty object with the parameterless constructor and fills it through CopyTo.
		/// </summary>
		public override BaseAttr clone()
		{
			PlayerAttr temp = new PlayerAttr();
			CopyTo(temp);
			return temp;
		}
		
		
		/// <summary>
		/// Reads the full SkillComboDesc table and keeps rows whose roleID matches the card's
		/// creatureID.
		/// </summary>
		public void readSkillList()
		{
			this.m_bigSkillIdArray = new int[4];
			this.m_giftsSkillIdArray = new int[5];
			m_skillIdList.Clear();
			CsvTable table = CsvMgr.Instance.loadFile("SkillComboDesc");
			for (int i = 0;i < table.mList.Count;i++)
			{
				object record = table.mList[i];
				SkillComboDesc resRecord = record as SkillComboDesc;
				if (resRecord.roleID == CardRecord.creatureID)
				{
					// Any button id above 0 puts the skill in the list, but only ids 2 to 4 fill
					// the big-skill array at id − 1 (button 3 goes to index 2), so index 0 is
					// never written here and stays 0.
					if (resRecord.bindSkillButtonID > 0)
					{
						m_skillIdList.Add(resRecord.skillID);
					}
					if (resRecord.bindSkillButtonID > 1 && resRecord.bindSkillButtonID <= m_bigSkillIdArray.Length)
					{
						m_bigSkillIdArray[resRecord.bindSkillButtonID - 1] = resRecord.skillID;
					}
				}
			}
			
			// The five talent slots are copied from the first five entries of the card record's
			// countryTalent.
			for (int i = 0;i < m_giftsSkillIdArray.Length;i++)
			{
				m_giftsSkillIdArray[i] = mCardRecord.countryTalent[i];
			}
		}

        private void PrintLog(string log)
        {
        }
	}
}
