/*
 * Holds itemid, jinjieitemid, rolelevel, gold and two four-slot arrays, needitemnum and
 * needitemid; CopyData copies the scalars and fills the new arrays.
 */
namespace Configs
{

	[System.SerializableAttribute]
	public class EquipJinjie
	{
		public int itemid;
		public int jinjieitemid;
		public int rolelevel;
		public int gold;
		public int[] needitemnum = new int[4];
		public int[] needitemid = new int[4];
		public EquipJinjie(){
		}
		public EquipJinjie CopyData(){
			EquipJinjie obj = new EquipJinjie();
			obj.itemid = this.itemid;
			obj.jinjieitemid = this.jinjieitemid;
			obj.rolelevel = this.rolelevel;
			obj.gold = this.gold;
			// The bound is the source length, while the target keeps its constructor length of 4,
			// so the two must agree.
			for(int i = 0; i < this.needitemnum.Length; i++)
			{
				obj.needitemnum[i] = this.needitemnum[i];
			}
			for(int i = 0; i < this.needitemid.Length; i++)
			{
				obj.needitemid[i] = this.needitemid[i];
			}
			return obj;
		}
	}
}
