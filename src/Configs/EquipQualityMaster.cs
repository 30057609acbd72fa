/*
 * Holds one record with a header of id, masterlevel, levelUp and cardtype, followed by 27 stat
 * fields. The stat fields are mostly floats, many as a flat value paired with a Percent variant,
 * but speed and atkSpeed are ints. EquipStrongMaster and EquipUpMaster declare exactly the same
 * fields. Nothing in code links the three classes, so a field added to one does not appear in the
 * others.
 */
namespace Configs
{

	[System.SerializableAttribute]
	public class EquipQualityMaster
	{
		public int id;
		public int masterlevel;
		public int levelUp;
		public int cardtype;
		public float maxHP;
		public float maxHpPercent;
		public float pAtk;
		public float pAtkPercent;
		public float pDef;
		public float pDefPercent;
		public float mAtk;
		public float maTkPercent;
		public float mDef;
		public float mDefPercent;
		/// <summary>
		/// speed is an int while speedPercent and most other stats are float, so storing a float
		/// result here needs an explicit cast.
		/// </summary>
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
		public EquipQualityMaster(){
		}
		/// <summary>
		/// Assigns all 31 fields in declaration order; since each is an int or float, the copy
		/// shares nothing with the source, and any field missed here comes back as 0.
		/// </summary>
		public EquipQualityMaster CopyData(){
			EquipQualityMaster obj = new EquipQualityMaster();
			obj.id = this.id;
			obj.masterlevel = this.masterlevel;
			obj.levelUp = this.levelUp;
			obj.cardtype = this.cardtype;
			obj.maxHP = this.maxHP;
			obj.maxHpPercent = this.maxHpPercent;
			obj.pAtk = this.pAtk;
			obj.pAtkPercent = this.pAtkPercent;
			obj.pDef = this.pDef;
			obj.pDefPercent = this.pDefPercent;
			obj.mAtk = this.mAtk;
			obj.maTkPercent = this.maTkPercent;
			obj.mDef = this.mDef;
			obj.mDefPercent = this.mDefPercent;
			obj.speed = this.speed;
			obj.speedPercent = this.speedPercent;
			obj.cRIRate = this.cRIRate;
			obj.freeCRIRate = this.freeCRIRate;
			obj.cRIDmgRate = this.cRIDmgRate;
			obj.dmgRatePercent = this.dmgRatePercent;
			obj.dmgResistRatePercent = this.dmgResistRatePercent;
			obj.atkSpeed = this.atkSpeed;
			obj.atkSpeedPercent = this.atkSpeedPercent;
			obj.suckPercent = this.suckPercent;
			obj.pBouncePercent = this.pBouncePercent;
			obj.mBouncePercent = this.mBouncePercent;
			obj.heal = this.heal;
			obj.hit = this.hit;
			obj.evade = this.evade;
			obj.evadeRecover = this.evadeRecover;
			obj.ignore = this.ignore;
			return obj;
		}
	}
}
