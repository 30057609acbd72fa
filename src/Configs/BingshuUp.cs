/*
 * Describes one row of a data table for equipment upgrades. A row holds an id with a level and a
 * quality, the cost of the step as an item id, an item count and gold, and a set of stat bonuses.
 * Most bonuses come as a fixed amount paired with a percentage. CopyData is the only method; it
 * creates a new instance and assigns each field from this one. Every field is an int or a float,
 * so the copy shares nothing with the source and either object can be edited alone.
 */
using System;

namespace Configs{

    /// <summary>
    /// The attribute lets formatters that honour SerializableAttribute write and read all the
    /// public fields; there is no custom serialization logic here.
    /// </summary>
    [Serializable]
    public class BingshuUp{
        /// <summary>任务id</summary>
        public int id;
        /// <summary>装备等级</summary>
        public int levelUp;
        /// <summary>装备品质</summary>
        public int quality;
        /// <summary>所需物品id</summary>
        public int itemid;
        /// <summary>所需物品数量</summary>
        public int itemcnt;
        /// <summary>金币</summary>
        public int gold;
        /// <summary>生命上限（固定值加成）</summary>
        public float maxHP;
        /// <summary>生命上限（百分比数值加成）</summary>
        public float maxHpPercent;
        /// <summary>物攻</summary>
        public float pAtk;
        /// <summary>物攻（百分比数值加成）</summary>
        public float pAtkPercent;
        /// <summary>物防</summary>
        public float pDef;
        /// <summary>物防（百分比数值加成）</summary>
        public float pDefPercent;
        /// <summary>魔攻</summary>
        public float mAtk;
        /// <summary>魔攻（百分比数值加成）</summary>
        public float maTkPercent;
        /// <summary>魔防</summary>
        public float mDef;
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
        /// <summary>暴击**伤害百分比</summary>
        public float cRIDmgRate;
        /// <summary>伤害**（百分比数值加成）</summary>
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
        /// <summary>闪避</summary>
        public float evade;
        /// <summary>闪避恢复</summary>
        public float evadeRecover;
        /// <summary>无视格挡</summary>
        public float ignore;
        /// <summary>浅拷贝</summary>
        public BingshuUp CopyData()
        {
            // A fresh instance starts with every numeric field at zero, so a field not assigned
            // below would read as zero in the copy; a field added to the class needs its own line
            // here.
            BingshuUp copy = new BingshuUp();
            copy.id = this.id;
            copy.levelUp = this.levelUp;
            copy.quality = this.quality;
            copy.itemid = this.itemid;
            copy.itemcnt = this.itemcnt;
            copy.gold = this.gold;
            // Fixed and percentage bonuses are separate fields (maxHP and maxHpPercent, and so on)
            // and are copied as stored, with no combining or rounding.
            copy.maxHP = this.maxHP;
            copy.maxHpPercent = this.maxHpPercent;
            copy.pAtk = this.pAtk;
            copy.pAtkPercent = this.pAtkPercent;
            copy.pDef = this.pDef;
            copy.pDefPercent = this.pDefPercent;
            copy.mAtk = this.mAtk;
            copy.maTkPercent = this.maTkPercent;
            copy.mDef = this.mDef;
            copy.mDefPercent = this.mDefPercent;
            // speed and atkSpeed are ints while their percentage partners are floats; each
            // assignment keeps its own type, so no conversion happens.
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
             // The caller owns the returned object; changing it leaves this row unchanged.
             return copy;
        }

    }
}
