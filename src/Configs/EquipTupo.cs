/*
 * Holds one record with a header of id, tupolevel, quality, gold, returngold, yuanbao, succesrate
 * and showrate, then the shared 27-field stat block and three two-slot int arrays. CopyData
 * assigns the scalars directly and copies each array slot by slot into the fresh arrays the
 * constructor creates, so the duplicate shares no storage with the source.
 */
namespace Configs
{

	[System.SerializableAttribute]
	public class EquipTupo
	{
		public int id;
		public int tupolevel;
		public int quality;
		public int gold;
		public int returngold;
		public int yuanbao;
		public int succesrate;
		public int showrate;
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
		/// <summary>
		/// Each instance allocates all three arrays with length 2; CopyData writes into these, so
		/// their length caps what a copy can hold.
		/// </summary>
		public int[] returnitemnum = new int[2];
		public int[] itemnum = new int[2];
		public int[] itemid = new int[2];
		public EquipTupo(){
		}
		/// <summary>
		/// Scalars come first and arrays after, but no step reads a value another step writes, so
		/// the order does not change the result.
		/// </summary>
		public EquipTupo CopyData(){
			EquipTupo obj = new EquipTupo();
			obj.id = this.id;
			obj.tupolevel = this.tupolevel;
			obj.quality = this.quality;
			obj.gold = this.gold;
			obj.returngold = this.returngold;
			obj.yuanbao = this.yuanbao;
			obj.succesrate = this.succesrate;
			obj.showrate = this.showrate;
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
			// Each loop runs to the source array's length: with two slots, i takes 0 then 1. A
			// source array longer than two would throw on the copy's index, and a shorter one
			// leaves the copy's trailing slots at 0.
			for(int i = 0; i < this.returnitemnum.Length; i++)
			{
				obj.returnitemnum[i] = this.returnitemnum[i];
			}
			for(int i = 0; i < this.itemnum.Length; i++)
			{
				obj.itemnum[i] = this.itemnum[i];
			}
			for(int i = 0; i < this.itemid.Length; i++)
			{
				obj.itemid[i] = this.itemid[i];
			}
			return obj;
		}
	}
}
