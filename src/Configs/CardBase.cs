/*
 * Holds one row of base stats for a card at a given star level, linked to a card by cardID. A row
 * has an attr value and fixed bonuses stored as ints for HP, attacks, defences, speed and attack
 * speed. The remaining percentages and rates are floats. CopyData creates a new instance and
 * assigns each field from this one. Every field is an int or a float, so the copy shares no state
 * with the source.
 */
using System;

namespace Configs{

    /// <summary>
    /// Marked serializable so formatters honouring the attribute can persist its public fields.
    /// </summary>
    [Serializable]
    public class CardBase{
        /// <summary>ID</summary>
        public int id;
        /// <summary>武将ID</summary>
        public int cardID;
        /// <summary>星级</summary>
        public int starLevel;
        /// <summary>升星属性：</summary>
        public float attr;
        /// <summary>生命上限（固定值加成）</summary>
        public int baseMaxHP;
        /// <summary>生命上限（百分比数值加成）</summary>
        public float baseMaxHPPercent;
        /// <summary>物攻</summary>
        public int basePAtk;
        /// <summary>物攻（百分比数值加成）</summary>
        public float basePAtkPercent;
        /// <summary>物防</summary>
        public int basePDef;
        /// <summary>物防（百分比数值加成）</summary>
        public float basePDefPercent;
        /// <summary>魔攻</summary>
        public int baseMAtk;
        /// <summary>魔攻（百分比数值加成）</summary>
        public float baseMAtkPercent;
        /// <summary>魔防</summary>
        public int baseMDef;
        /// <summary>魔防（百分比数值加成）</summary>
        public float baseMDefPercent;
        /// <summary>速度</summary>
        public int baseSpeed;
        /// <summary>速度（百分比数值加成）</summary>
        public float speedPercent;
        /// <summary>暴击率</summary>
        public float cRIRate;
        /// <summary>无视暴击率</summary>
        public float freeCRIRate;
        /// <summary>暴击**伤害百分比</summary>
        public float cRIDmgRate;
        /// <summary>伤害加成（百分比数值加成）</summary>
        public float dmgRatePercent;
        /// <summary>伤害减免（百分比数值加成）</summary>
        public float dmgResistRatePercent;
        /// <summary>攻速</summary>
        public int atkSpeed;
        /// <summary>攻速加成（百分比加成）</summary>
        public float atkSpeedPercent;
        /// <summary>吸血</summary>
        public float suckPercent;
        /// <summary>反射物理伤害</summary>
        public float pBouncePercent;
        /// <summary>反射法术伤害</summary>
        public float mBouncePercent;
        /// <summary>治疗效果</summary>
        public float heal;
        /// <summary>命中</summary>
        public float hit;
        /// <summary>闪避值</summary>
        public float evade;
        /// <summary>闪避恢复</summary>
        public float evadeRecover;
        /// <summary>无视格挡</summary>
        public float ignore;
        /// <summary>浅拷贝</summary>
        public CardBase CopyData()
        {
            // A new instance starts with all fields at zero; each field must be listed below or
            // the copy will read zero for it.
            CardBase copy = new CardBase();
            copy.id = this.id;
            copy.cardID = this.cardID;
            // cardID and starLevel are copied as plain ints, with no check that they refer to an
            // existing card or a valid level.
            copy.starLevel = this.starLevel;
            copy.attr = this.attr;
            // Fixed values such as baseMaxHP are ints while the matching percentages such as
            // baseMaxHPPercent are floats; each is assigned to the field of the same type, so
            // nothing is rounded.
            copy.baseMaxHP = this.baseMaxHP;
            copy.baseMaxHPPercent = this.baseMaxHPPercent;
            copy.basePAtk = this.basePAtk;
            copy.basePAtkPercent = this.basePAtkPercent;
            copy.basePDef = this.basePDef;
            copy.basePDefPercent = this.basePDefPercent;
            copy.baseMAtk = this.baseMAtk;
            copy.baseMAtkPercent = this.baseMAtkPercent;
            copy.baseMDef = this.baseMDef;
            copy.baseMDefPercent = this.baseMDefPercent;
            copy.baseSpeed = this.baseSpeed;
            copy.speedPercent = this.speedPercent;
            copy.cRIRate = this.cRIRate;
            copy.freeCRIRate = this.freeCRIRate;
            copy.cRIDmgRate = this.cRIDmgRate;
            copy.dmgRatePercent = this.dmgRatePercent;
            copy.dmgResistRatePercent = this.dmgResistRatePercent;
            copy.atkSpeed = this.atkSpeed;
            copy.atkSpeedPercent = this.atkSpeedPercent;
            copy.suckPercent = this.suckPercent;
            copy.pBouncePercent = this.pBouncePercent;
            copy.mBouncePercent = this.mBouncePercent;
            copy.heal = this.heal;
            copy.hit = this.hit;
            copy.evade = this.evade;
            copy.evadeRecover = this.evadeRecover;
            copy.ignore = this.ignore;
             // The caller owns the returned row and may change it without affecting this one.
             return copy;
        }

    }
}
