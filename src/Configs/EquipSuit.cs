/*
 * Holds id, type, atkType and levelRequire plus the 27-field stat block, with maxHP, pAtk, pDef,
 * mAtk and mDef as ints. It has no Serializable attribute and no CopyData, so callers needing a
 * separate instance must copy the fields themselves.
 */
namespace Configs
{

	public class EquipSuit
	{
		public int id;
		public int type;
		public int atkType;
		public int levelRequire;
		/// <summary>
		/// An int here, where the other Equip classes use float, so assigning a float result to it
		/// needs a cast that truncates.
		/// </summary>
		public int maxHP;
		public float maxHpPercent;
		public int pAtk;
		public float pAtkPercent;
		public int pDef;
		public float pDefPercent;
		public int mAtk;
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
		public EquipSuit(){
		}
	}
}
