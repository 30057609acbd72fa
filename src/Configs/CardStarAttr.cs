/*
 * Holds one serializable record of star-related stat values keyed by a string id. Its fields come
 * in three groups: int values ending in Add, int values ending in rate, and base stats that pair
 * an int amount with a float percent. The base stats are followed by float rates of the same kind
 * as the other stat records. CopyData returns a new instance with every field assigned from this
 * one.
 */
using UnityEngine;
using System;

namespace Configs
{
	[System.Serializable]
	public class CardStarAttr
	{
		/// <summary>
		/// This key is a string, unlike the int keys of the other records here. CopyData shares the
		/// reference, and assigning a new id to the source later does not change the copy.
		/// </summary>
		public string id;
		public int maxHPAdd;
		public int pAtkAdd;
		public int pDefAdd;
		public int mAtkAdd;
		public int mDefAdd;
		/// <summary>
		/// cRIRateAdd is an int, while cRIRate further down is a float. They are separate fields,
		/// and CopyData copies each of them on its own.
		/// </summary>
		public int cRIRateAdd;
		public int maxHPrate;
		public int pAtkrate;
		public int defrate;
		public int mAtkrate;
		public int speedrate;
		public int baseMaxHP;
		public float baseMaxHPPercent;
		public int basePAtk;
		public float basePAtkPercent;
		public int basePDef;
		public float basePDefPercent;
		public int baseMAtk;
		public float baseMAtkPercent;
		public int baseMDef;
		public float baseMDefPercent;
		public int baseSpeed;
		/// <summary>
		/// The name is speedPercent, not base-prefixed, even though it follows baseSpeed the way
		/// each percent follows its base field. Use it as it stands when reading or copying.
		/// </summary>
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
		public CardStarAttr ()
		{}
		
		/// <summary>
		/// Assigns every field one by one in declaration order. A field added to the class must be
		/// added here too, or the copy gets that type's default value.
		/// </summary>
		public CardStarAttr CopyData (){
			CardStarAttr model = new CardStarAttr ();
			model.id = this.id;
			model.maxHPAdd = this.maxHPAdd;
			model.pAtkAdd = this.pAtkAdd;
			model.pDefAdd = this.pDefAdd;
			model.mAtkAdd = this.mAtkAdd;
			model.mDefAdd = this.mDefAdd;
			model.cRIRateAdd = this.cRIRateAdd;
			model.maxHPrate = this.maxHPrate;
			model.pAtkrate = this.pAtkrate;
			model.defrate = this.defrate;
			model.mAtkrate = this.mAtkrate;
			model.speedrate = this.speedrate;
			model.baseMaxHP = this.baseMaxHP;
			model.baseMaxHPPercent = this.baseMaxHPPercent;
			model.basePAtk = this.basePAtk;
			model.basePAtkPercent = this.basePAtkPercent;
			model.basePDef = this.basePDef;
			model.basePDefPercent = this.basePDefPercent;
			model.baseMAtk = this.baseMAtk;
			model.baseMAtkPercent = this.baseMAtkPercent;
			model.baseMDef = this.baseMDef;
			model.baseMDefPercent = this.baseMDefPercent;
			model.baseSpeed = this.baseSpeed;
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
