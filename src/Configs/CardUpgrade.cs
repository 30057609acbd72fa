/*
 * Holds one serializable record of stat values for an id, a level and a type. The stat fields
 * match those of CardBreakthroughSpecial, but there is no name, buffid or desc. CopyData returns a
 * field-by-field copy.
 */
using UnityEngine;
using System;

namespace Configs
{
	[System.Serializable]
	public class CardUpgrade
	{
		public int id;
		public int level;
		public int type;
		public int maxHP;
		public float maxHpPercent;
		public int pAtk;
		public float pAtkPercent;
		public int pDef;
		public float pDefPercent;
		public int mAtk;
		/// <summary>
		/// The name is spelled maTkPercent, the same as in CardBreakthroughSpecial, and CopyData
		/// refers to it by that spelling.
		/// </summary>
		public float maTkPercent;
		public int mDef;
		public float mDefPercent;
		public int speed;
		public float speedPercent;
		public float cRIRate;
		public float freeCRIRate;
		public float cRIDmgRate;
		public float dmgRatePercent;
		public float dmgResistRatePercent;
		public int atkSpeed;
		public float atkSpeedPercent;
		public float suckPercent;
		public float pBouncePercent;
		public float mBouncePercent;
		public float heal;
		public float hit;
		public float evade;
		public float evadeRecover;
		public float ignore;
		public CardUpgrade ()
		{}
		
		/// <summary>
		/// Every field is a value type, so the copy shares no state with the source. A new field
		/// needs its own assignment here, or the copy gets 0.
		/// </summary>
		public CardUpgrade CopyData (){
			CardUpgrade model = new CardUpgrade ();
			model.id = this.id;
			model.level = this.level;
			model.type = this.type;
			model.maxHP = this.maxHP;
			model.maxHpPercent = this.maxHpPercent;
			model.pAtk = this.pAtk;
			model.pAtkPercent = this.pAtkPercent;
			model.pDef = this.pDef;
			model.pDefPercent = this.pDefPercent;
			model.mAtk = this.mAtk;
			model.maTkPercent = this.maTkPercent;
			model.mDef = this.mDef;
			model.mDefPercent = this.mDefPercent;
			model.speed = this.speed;
			model.speedPercent = this.speedPercent;
			model.cRIRate = this.cRIRate;
			model.freeCRIRate = this.freeCRIRate;
			model.cRIDmgRate = this.cRIDmgRate;
			model.dmgRatePercent = this.dmgRatePercent;
			model.dmgResistRatePercent = this.dmgResistRatePercent;
			model.atkSpeed = this.atkSpeed;
			model.atkSpeedPercent = this.atkSpeedPercent;
			model.suckPercent = this.suckPercent;
			model.pBouncePercent = this.pBouncePercent;
			model.mBouncePercent = this.mBouncePercent;
			model.heal = this.heal;
			model.hit = this.hit;
			model.evade = this.evade;
			model.evadeRecover = this.evadeRecover;
			model.ignore = this.ignore;
			return model;
		}
	}
}
