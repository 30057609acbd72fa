/*
 * Holds one suit bonus tier: the suit id, how many pieces activate it, stat bonuses split into
 * fixed and fractional percent amounts, an effect string and four equipment IDs. CopyData assigns
 * every scalar and copies the four-slot precious array element by element into the new instance's
 * own array, so the copy can be edited freely.
 */
using System;
namespace Configs
{
    [System.Serializable]
    public class suit
    {
        /* 唯一ID */
		public int id;
		
		/* 该套装id */
		public int suitid;
		
		/* 激活所需装备数量 */
		public int activate;
		
		/* HP（固定数值加成） */
		public float maxHP;
		
		/* HP（百分比加成，小数，下同） */
		public float maxHpPercent;
		
		/* 物攻（固定数值） */
		public float pAtk;
		
		/* 物攻（百分比） */
		public float pAtkPercent;
		
		/* 物防（固定数值） */
		public float pDef;
		
		/* 物防（百分比） */
		public float pDefPercent;
		
		/* 法攻（固定数值） */
		public float mAtk;
		
		/* 法攻（百分比） */
		public float maTkPercent;
		
		/* 法防（固定数值） */
		public float mDef;
		
		/* 法防（百分比） */
		public float mDefPercent;
		
		/* 命中（固定数值） */
		public int speed;
		
		/* 命中（百分比） */
		public float speedPercent;
		
		/* 暴击率（固定数值） */
		public float cRIRate;
		
		/* 无视暴击率（固定数值） */
		public float freeCRIRate;
		
		/* 暴击伤害（固定数值） */
		public float cRIDmgRate;
		
		/* 伤害加成（百分比） */
		public float dmgRatePercent;
		
		/* 伤害减免（百分比） */
		public float dmgResistRatePercent;
		
		/* 攻击速度（固定数值） */
		public int atkSpeed;
		
		/* 攻击速度（百分比） */
		public float atkSpeedPercent;
		
		/* 吸血（百分比） */
		public float suckPercent;
		
		/* 物反（百分比） */
		public float pBouncePercent;
		
		/* 法反（百分比） */
		public float mBouncePercent;
		
		/* 治疗加成（固定数值） */
		public float heal;
		
		/* 命中属性 */
		public float hit;
		
		/* 闪避属性 */
		public float evade;
		
		/* 回避值（固定数值） */
		public float evadeRecover;
		
		/* 穿透属性 */
		public float ignore;
		
		/* 特效 */
		public string effect;
		
		/* 装备ID */
		public int[] precious = new int[4];
		
		public suit() {}
		/// <summary>
		/// Every field is listed by hand, so a field added to the class needs its own line here;
		/// otherwise the copy carries that field's default value.
		/// </summary>
		public suit CopyData()
		{
		    suit result = new suit();
		    result.id = this.id;
		    result.suitid = this.suitid;
		    result.activate = this.activate;
		    result.maxHP = this.maxHP;
		    result.maxHpPercent = this.maxHpPercent;
		    result.pAtk = this.pAtk;
		    result.pAtkPercent = this.pAtkPercent;
		    result.pDef = this.pDef;
		    result.pDefPercent = this.pDefPercent;
		    result.mAtk = this.mAtk;
		    result.maTkPercent = this.maTkPercent;
		    result.mDef = this.mDef;
		    result.mDefPercent = this.mDefPercent;
		    // speed and atkSpeed are ints while the other stat amounts here are floats, and each
		    // is assigned to the field of the same type.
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
		    result.effect = this.effect;
		    // The loop is bounded by the source length against a four-slot target: with the
		    // default arrays it copies all four IDs, a longer source would throw, and a shorter
		    // one leaves the remaining IDs zero.
		    for(int counter1 = 0;counter1 < this.precious.Length;++counter1)
		    {
		        result.precious[counter1] = this.precious[counter1];
		    }
		    
		    return result;
		}
    }
}
