/*
 * Holds one row of breakthrough configuration. A row has a breakthrough level, a card type and a
 * required level. Its cost is made of two typed item amounts plus money, and it grants stat
 * bonuses, with fixed values as ints and percentages and rates as floats. CopyData returns a new
 * instance with each field assigned from this one. Since all fields are ints or floats, the copy
 * is independent of the source.
 */
using System;

namespace Configs{

    /// <summary>
    /// Marked serializable so formatters honouring the attribute can persist its public fields.
    /// </summary>
    [Serializable]
    public class CardBreakthrough{
        /// <summary>任务id</summary>
        public int id;
        /// <summary>突破等级</summary>
        public int breakthroughLevel;
        /// <summary>武将类型</summary>
        public int cardtype;
        /// <summary>需求等级</summary>
        public int requireLevel;
        /// <summary>消耗类型1</summary>
        public int costType1;
        /// <summary>消耗数量1</summary>
        public int costNum;
        /// <summary>消耗类型2</summary>
        public int costType2;
        /// <summary>消耗数量2</summary>
        public int costNum2;
        /// <summary>消耗铜币</summary>
        public int costMoney;
        /// <summary>生命上限（固定值加成）</summary>
        public int maxHP;
        /// <summary>生命上限（百分比数值加成）</summary>
        public float maxHpPercent;
        /// <summary>物攻</summary>
        public int pAtk;
        /// <summary>物攻（百分比数值加成）</summary>
        public float pAtkPercent;
        /// <summary>物防</summary>
        public int pDef;
        /// <summary>物防（百分比数值加成）</summary>
        public float pDefPercent;
        /// <summary>魔攻</summary>
        public int mAtk;
        /// <summary>魔攻（百分比数值加成）</summary>
        public float maTkPercent;
        /// <summary>魔防</summary>
        public int mDef;
        /// <summary>魔防（百分比数值加成）</summary>
        public float mDefPercent;
        /// <summary>速度</summary>
        public int speed;
        /// <summary>速度（百分比数值加成）</summary>
        public float speedPercent;
        /// <summary>暴击率</summary>
        public float cRIRate;
        /// <summary>无视暴击率</summary>
        public float freeCRIRate;
        /// <summary>暴击时伤害提升的百分比</summary>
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
        /// <summary>反射法术</summary>
        public float mBouncePercent;
        /// <summary>治疗效果</summary>
        public float heal;
        /// <summary>命中</summary>
        public float hit;
        /// <summary>闪避</summary>
        public float evade;
        /// <summary>闪避恢复</summary>
        public float evadeRecover;
        /// <summary>无视格挡</summary>
        public float ignore;
        /// <summary>浅拷贝</summary>
        public CardBreakthrough CopyData()
        {
            // Every field starts at zero in the new instance and is then overwritten below; a
            // field left out of this list would stay zero in the copy.
            CardBreakthrough copy = new CardBreakthrough();
            copy.id = this.id;
            copy.breakthroughLevel = this.breakthroughLevel;
            copy.cardtype = this.cardtype;
            copy.requireLevel = this.requireLevel;
            // The cost pairs are costType1 with costNum and costType2 with costNum2; the names are
            // not symmetric, so each must be matched by name when editing this list.
            copy.costType1 = this.costType1;
            copy.costNum = this.costNum;
            copy.costType2 = this.costType2;
            copy.costNum2 = this.costNum2;
            // costMoney is an int separate from the two item costs and is copied on its own.
            copy.costMoney = this.costMoney;
            // From here on the fields are stat bonuses; ints such as maxHP and floats such as
            // maxHpPercent are assigned to fields of the same type, so no rounding occurs.
            copy.maxHP = this.maxHP;
            copy.maxHpPercent = this.maxHpPercent;
            copy.pAtk = this.pAtk;
            copy.pAtkPercent = this.pAtkPercent;
            copy.pDef = this.pDef;
            copy.pDefPercent = this.pDefPercent;
            copy.mAtk = this.mAtk;
            // maTkPercent keeps the same spelling on both sides of the assignment, so renaming the
            // field means changing both.
            copy.maTkPercent = this.maTkPercent;
            copy.mDef = this.mDef;
            copy.mDefPercent = this.mDefPercent;
            copy.speed = this.speed;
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
             // The returned object belongs to the caller; edits to it do not reach this row.
             return copy;
        }

    }
}
