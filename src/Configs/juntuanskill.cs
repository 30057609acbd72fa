/*
 * Holds one level of a skill as public fields: a cost, a required guild level and a set of stat
 * bonuses, most split into a fixed amount and a fractional percent. CopyData makes an independent
 * instance by assigning each field in turn; because every field is a value type or a string, the
 * copy shares no mutable state with the source.
 */
using System;
namespace Configs
{
    /// <summary>
    /// Serializable marks the class for serializers that honor the attribute, such as Unity's,
    /// which store its public fields by name.
    /// </summary>
    [System.Serializable]
    public class juntuanskill
    {
        /* 技能的ID */
		public int id;
		
		/* 技能所属分组ID */
		public int group;
		
		/* 技能消耗的政绩 */
		public int cast;
		
		/* 技能描述 */
		public string describe;
		
		/* skillIcon */
		public string skillIcon;
		
		/* 技能等级 */
		public int level;
		
		/* guildlevel */
		public int guildlevel;
		
		/* 技能最大HP属性加成（固定数值） */
		public int maxHP;
		
		/* 技能最大HP属性加成（百分比数值，为一个小数） */
		public float maxHpPercent;
		
		/* 技能物理攻击属性加成（固定数值） */
		public int pAtk;
		
		/* 技能物理攻击属性加成（百分比数值，为一个小数） */
		public float pAtkPercent;
		
		/* 技能物理防御属性加成（固定数值） */
		public int pDef;
		
		/* 技能物理防御属性加成（百分比数值，为一个小数） */
		public float pDefPercent;
		
		/* 技能魔法攻击属性加成（固定数值） */
		public int mAtk;
		
		/* 技能魔法攻击属性加成（百分比数值，为一个小数） */
		public float maTkPercent;
		
		/* 技能魔法防御属性加成（固定数值） */
		public int mDef;
		
		/* 技能魔法防御属性加成（百分比数值，为一个小数） */
		public float mDefPercent;
		
		/* 技能命中属性加成（固定数值） */
		public int speed;
		
		/* 技能命中属性加成（百分比数值，为一个小数） */
		public float speedPercent;
		
		/* 技能暴击率属性加成（固定数值） */
		public float cRIRate;
		
		/* 技能无视暴击率属性加成（固定数值） */
		public float freeCRIRate;
		
		/* 技能暴击伤害属性加成（固定数值） */
		public float cRIDmgRate;
		
		/* 技能伤害加成属性加成（百分比数值，为一个小数） */
		public float dmgRatePercent;
		
		/* 技能伤害减免属性加成（百分比数值，为一个小数） */
		public float dmgResistRatePercent;
		
		/* 技能攻击速度属性加成（固定数值） */
		public int atkSpeed;
		
		/* 技能攻击速度属性加成（百分比数值，为一个小数） */
		public float atkSpeedPercent;
		
		/* 技能吸血属性加成（百分比数值，为一个小数） */
		public float suckPercent;
		
		/* 技能物反属性加成（百分比数值，为一个小数） */
		public float pBouncePercent;
		
		/* 技能法反属性加成（百分比数值，为一个小数） */
		public float mBouncePercent;
		
		/* 技能治疗加成属性加成（固定数值） */
		public float heal;
		
		/* 命中属性加成 */
		public float hit;
		
		/* 闪避属性加成 */
		public float evade;
		
		/* 技能回避值属性加成（固定数值） */
		public float evadeRecover;
		
		/* 穿透属性加成 */
		public float ignore;
		
		/// <summary>
		/// The parameterless constructor leaves every number at zero and each string null until a
		/// loader or caller sets them.
		/// </summary>
		public juntuanskill() {}
		/// <summary>
		/// Copies field by field rather than through MemberwiseClone, so any field added to the
		/// class must also be added here, or the copy keeps that field's default value.
		/// </summary>
		public juntuanskill CopyData()
		{
		    juntuanskill result = new juntuanskill();
		    result.id = this.id;
		    result.group = this.group;
		    result.cast = this.cast;
		    result.describe = this.describe;
		    result.skillIcon = this.skillIcon;
		    result.level = this.level;
		    result.guildlevel = this.guildlevel;
		    result.maxHP = this.maxHP;
		    // Percent fields hold fractions, so a value of 0.1 means ten percent; they are floats
		    // while most matching fixed bonuses are ints.
		    result.maxHpPercent = this.maxHpPercent;
		    result.pAtk = this.pAtk;
		    result.pAtkPercent = this.pAtkPercent;
		    result.pDef = this.pDef;
		    result.pDefPercent = this.pDefPercent;
		    result.mAtk = this.mAtk;
		    result.maTkPercent = this.maTkPercent;
		    result.mDef = this.mDef;
		    result.mDefPercent = this.mDefPercent;
		    result.speed = this.speed;
		    result.speedPercent = this.speedPercent;
		    result.cRIRate = this.cRIRate;
		    result.freeCRIRate = this.freeCRIRate;
		    result.cRIDmgRate = this.cRIDmgRate;
		    result.dmgRatePercent = this.dmgRatePercent;
		    result.dmgResistRatePercent = this.dmgResistRatePercent;
		    result.atkSpeed = this.atkSpeed;
		    result.atkSpeedPercent = this.atkSpeedPercent;
		    result.suckPercent = this.suckPercent;
		    result.pBouncePercent = this.pBouncePercent;
		    result.mBouncePercent = this.mBouncePercent;
		    result.heal = this.heal;
		    result.hit = this.hit;
		    result.evade = this.evade;
		    result.evadeRecover = this.evadeRecover;
		    result.ignore = this.ignore;
		    return result;
		}
    }
}
