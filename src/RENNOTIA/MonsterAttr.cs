/*
 * Builds a monster's combat attributes from CSV tables in two independent ways. The constructor
 * picks a numeric record by the creature's matching mode (fixed id, or id offset by the main
 * role's level) and copies its stats. Later, SetLevel, SetStarLevel and setResID feed
 * refreshAttrs, which recomputes the main stats from a card record, its star-level base and its
 * job upgrade row, then applies gift skills. refreshAttrs does nothing until setResID has supplied
 * a card record.
 */
using UnityEngine;
using Configs;


namespace RENNOTIA
{
    // 怪物属性
    public class MonsterAttr : BaseAttr
    {
        public MonsterAttr(int creatureID)
        {
            mCreatureDesc = CsvLoader.GetRecordCreatureDesc(creatureID);
            mCreatureDisplayDesc = CsvLoader.GetRecordCreatureDisplayDesc(creatureID);


            // Matching 1 scales with the player: numericID 1000 and main role level 25 select
            // record 1025.
            if (mCreatureDesc.matching == 0)
            {
                mCreatureDescNum = CsvLoader.GetRecordCreatureDescNum(mCreatureDesc.numericID);
            }
            else if (mCreatureDesc.matching == 1)
            {
                mCreatureDescNum = CsvLoader.GetRecordCreatureDescNum((mCreatureDesc.numericID + MainRole.Instance.level));
                if (null == mCreatureDescNum)
                {
                    LogMgr.UnityError("CreatureDesc  matching 配置错误 找不到主公等级对应的 数值ID:" + mCreatureDesc.numericID + MainRole.Instance.level);
                }
            }
            else
            {
                LogMgr.UnityError("CreatureDesc  matching 配置错误:" + mCreatureDesc.matching);
            }

            MaxHP = mCreatureDescNum.maxHP;
            PAtk = mCreatureDescNum.pAtk;
            PDef = mCreatureDescNum.pDef;
            MAtk = mCreatureDescNum.mAtk;
            MDef = mCreatureDescNum.mDef;
            // Speed comes from the creature description's battleSpeed, not from the numeric record
            // like the other stats.
            Speed = mCreatureDesc.battleSpeed;
            SpeedPercent = mCreatureDescNum.speedPercent;
            CRIRate = mCreatureDescNum.cRIRate;
            FreeCRIRate = mCreatureDescNum.freeCRIRate;
            CRIDmgRate = mCreatureDescNum.cRIDmgRate;
            DmgRatePercent = mCreatureDescNum.dmgRatePercent;
            AtkSpeed = mCreatureDescNum.atkSpeed;
            AtkSpeedPercent = mCreatureDescNum.atkSpeedPercent;
            SuckPercent = mCreatureDescNum.suckPercent;
            PBouncePercent = mCreatureDescNum.pBouncePercent;
            MBouncePercent = mCreatureDescNum.mBouncePercent;
            m_heal = mCreatureDescNum.heal;
            m_evade = mCreatureDescNum.evade;
            m_hit = mCreatureDescNum.hit;
            m_evadeRecover = mCreatureDescNum.evadeRecover;
            m_ignore = mCreatureDescNum.ignore;
            PhyResist = mCreatureDescNum.phyResist;
            MagResist = mCreatureDescNum.magResist;
        }

        public void SetLevel(int value)
        {
            // Skipping an unchanged level avoids a needless refreshAttrs; SetStarLevel uses the
            // same guard.
            if (value == mLevel)
            {
                return;
            }
            mLevel = value;

            refreshAttrs();
        }

        public void SetStarLevel(int value)
        {
            if (value == mStarLevel)
            {
                return;
            }

            mStarLevel = value;
            refreshAttrs();
        }

        public void setResID(int value)
        {
            // Unlike the level setters there is no equality check, so every call reloads the card
            // record and recomputes.
            mCardRecord = CsvLoader.GetRecordCard(value);
            m_resId = value;
            refreshAttrs();
        }

        public void initTestData()
        {
            // The integer Range excludes its upper bound, giving level 5 to 9 and star level 2 to
            // 4.
            SetLevel(UnityEngine.Random.Range(5, 10));
            SetStarLevel(UnityEngine.Random.Range(2, 5));
            exp = 10008;
            serverID = 10086;
        }

        public void refreshAttrs()
        {
            if (mCardRecord == null)
            {
                return;
            }

            // StarLevel indexes the card's starAttr table directly, so it must be within that
            // table's bounds.
            string starAttr = mCardRecord.starAttr[StarLevel];

            m_cardBase = CardMgr.Instance.getCardBase(ResID, StarLevel);

            CardUpgrade cardUpGrade = CardMgr.Instance.getCardUpgrade(mCardRecord.cardJob, Level);


            // Each stat is base + para * upgrade * attr, truncated by the int cast: base 100, para
            // 2, upgrade 10 and attr 1.5 give 100 + 30 = 130.
            mMaxHP = (int)(m_cardBase.baseMaxHP + mCardRecord.maxHPPara * cardUpGrade.maxHP * m_cardBase.attr);
            mPAtk = (int)(m_cardBase.basePAtk     + mCardRecord.basePAtkPara * cardUpGrade.pAtk * m_cardBase.attr);
            mPDef = (int)(m_cardBase.basePDef   + mCardRecord.basePDefPara * cardUpGrade.pDef * m_cardBase.attr);
            mMAtk = (int)(m_cardBase.baseMAtk     + mCardRecord.baseMAtkPara * cardUpGrade.mAtk * m_cardBase.attr);
            mMDef = (int)(m_cardBase.baseMDef    + mCardRecord.baseMDefPara * cardUpGrade.mDef * m_cardBase.attr);
            mSpeed = (int)(m_cardBase.baseSpeed  + mCardRecord.baseSpeedPara * cardUpGrade.speed * m_cardBase.attr);

            // Gift slot 0 always takes the creature's monster gift skill before SkillGifts applies
            // the gift effects to these attributes.
            m_giftsSkillIdArray[0] = mCreatureDesc.monsterGiftsSkill;
            SkillGifts.RefreshAttrs(this, true);
        }
    }
}
