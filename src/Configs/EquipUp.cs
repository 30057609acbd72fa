/*
 * Holds one record of id, levelUp, cardtype and moneyConsumption, followed by the shared 27-field
 * stat block of float stats, with speed and atkSpeed as ints. The header lacks the masterlevel
 * field of EquipUpMaster and has moneyConsumption instead. CopyData duplicates all 31 fields by
 * value, giving an instance whose later edits never reach the source.
 */
namespace Configs
{

	[System.SerializableAttribute]
	public class EquipUp
	{
		public int id;
		public int levelUp;
		public int cardtype;
		public int moneyConsumption;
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
		public EquipUp(){
		}
		/// <summary>
		/// Every assignment copies a value type, so no array or object is shared; a new field must
		/// be added here or copies lose it as 0.
		/// </summary>
		public EquipUp CopyData(){
			EquipUp obj = new EquipUp();
			obj.id = this.id;
			obj.levelUp = this.levelUp;
			obj.cardtype = this.cardtype;
			obj.moneyConsumption = this.moneyConsumption;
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
