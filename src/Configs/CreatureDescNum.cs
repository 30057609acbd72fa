/*
 * Holds one serializable record of stat values keyed by numericID and level, with flat int stats,
 * float rates, two resist floats and a type code. The nested TypeEnum names the values 0 to 2,
 * while type itself is stored as an sbyte. CopyData returns a copy with every field assigned from
 * this one.
 */
using UnityEngine;
using System;

namespace Configs
{
	[System.Serializable]
	public class CreatureDescNum
	{
		/// <summary>
		/// (TypeEnum)type maps 0 to PHYRESIST, 1 to MAGRESIST and 2 to NORMAL, and any other sbyte
		/// value casts to an unnamed member.
		/// </summary>
		public enum  TypeEnum{
			PHYRESIST = 0,
			MAGRESIST = 1,
			NORMAL = 2
		}
		public int numericID;
		public int level;
		public string name;
		/// <summary>
		/// Here only speed and atkSpeed have percent companions. maxHP, pAtk, pDef, mAtk and mDef
		/// are flat ints with no percent field.
		/// </summary>
		public int maxHP;
		public int pAtk;
		public int pDef;
		public int mAtk;
		public int mDef;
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
		public float phyResist;
		public float magResist;
		public sbyte type;
		public CreatureDescNum ()
		{}
		
		/// <summary>
		/// All fields are value types apart from name, an immutable string, so the copy can be
		/// changed without affecting the source. Any new field needs a line here.
		/// </summary>
		public CreatureDescNum CopyData (){
			CreatureDescNum model = new CreatureDescNum ();
			model.numericID = this.numericID;
			model.level = this.level;
			model.name = this.name;
			model.maxHP = this.maxHP;
			model.pAtk = this.pAtk;
			model.pDef = this.pDef;
			model.mAtk = this.mAtk;
			model.mDef = this.mDef;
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
			model.phyResist = this.phyResist;
			model.magResist = this.magResist;
			model.type = this.type;
			return model;
		}
	}
}
