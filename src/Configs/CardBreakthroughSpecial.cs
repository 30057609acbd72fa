/*
 * Holds one record of stat bonuses, keyed by id, cardID and breakthroughLevel, as public fields
 * that Unity can serialize. Most stats pair an int flat amount with a float percent field, and the
 * rest are float rates, followed by a buffid and a desc string. CopyData returns a new instance
 * with every field assigned from this one, so changing the copy's fields leaves the source
 * unchanged.
 */
using UnityEngine;
using System;

namespace Configs
{
	/// <summary>
	/// System.Serializable lets Unity serialize the public fields of this class and show them in
	/// the inspector.
	/// </summary>
	[System.Serializable]
	public class CardBreakthroughSpecial
	{
		public int id;
		public int cardID;
		public int breakthroughLevel;
		public string name;
		public int maxHP;
		public float maxHpPercent;
		public int pAtk;
		public float pAtkPercent;
		public int pDef;
		public float pDefPercent;
		public int mAtk;
		/// <summary>
		/// The name is spelled maTkPercent here and in CopyData, so a rename has to change both
		/// places or the copy stops compiling.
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
		public int buffid;
		public string desc;
		public CardBreakthroughSpecial ()
		{}
		
		/// <summary>
		/// Creates the copy through the empty constructor and assigns each field in declaration
		/// order. The two strings end up shared between source and copy, which causes no problem
		/// because C# strings are immutable. Any field added to the class must also be assigned
		/// here; otherwise the copy keeps the type's default, 0 or null.
		/// </summary>
		public CardBreakthroughSpecial CopyData (){
			CardBreakthroughSpecial model = new CardBreakthroughSpecial ();
			model.id = this.id;
			model.cardID = this.cardID;
			model.breakthroughLevel = this.breakthroughLevel;
			model.name = this.name;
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
			model.buffid = this.buffid;
			model.desc = this.desc;
			return model;
		}
	}
}
