/*
 * Holds one record whose header has id, levelStrong, cardtype, position, itemid, itemNum,
 * succesrate and moneyConsumption. The header is followed by the same 27-field stat block used by
 * the other Equip classes. Every field is an int or float, so CopyData's straight assignments
 * produce a duplicate with no shared state.
 */
namespace Configs
{

	[System.SerializableAttribute]
	public class EquipStrong
	{
		public int id;
		public int levelStrong;
		public int cardtype;
		public int position;
		public int itemid;
		public int itemNum;
		/// <summary>
		/// Stored as a plain int; this class applies no scale or range check to it.
		/// </summary>
		public int succesrate;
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
		/// <summary>
		/// atkSpeed, like speed, is an int among float stats, so it cannot take fractional values
		/// without a cast that truncates them.
		/// </summary>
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
		public EquipStrong(){
		}
		/// <summary>
		/// Copies 35 fields, eight header values then the 27 stats; keep this list in step with the
		/// declarations, since an omitted field comes back as 0 in the copy.
		/// </summary>
		public EquipStrong CopyData(){
			EquipStrong obj = new EquipStrong();
			obj.id = this.id;
			obj.levelStrong = this.levelStrong;
			obj.cardtype = this.cardtype;
			obj.position = this.position;
			obj.itemid = this.itemid;
			obj.itemNum = this.itemNum;
			obj.succesrate = this.succesrate;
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
