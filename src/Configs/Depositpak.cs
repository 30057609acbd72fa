/*
 * Holds scalar ints, a name and two five-slot int arrays; CopyData copies the scalars and fills
 * the new object's own arrays element by element.
 */
namespace Configs
{

	[System.SerializableAttribute]
	public class Depositpak
	{
		public int id;
		public int index;
		public int acitiveid;
		public System.String name;
		public int show;
		public int num;
		public int depositnum;
		public int[] itemcnt = new int[5];
		public int[] itemid = new int[5];
		public Depositpak(){
		}
		public Depositpak CopyData(){
			Depositpak obj = new Depositpak();
			obj.id = this.id;
			obj.index = this.index;
			obj.acitiveid = this.acitiveid;
			obj.name = this.name;
			obj.show = this.show;
			obj.num = this.num;
			obj.depositnum = this.depositnum;
			// The loop is bounded by the source length but writes into the copy's five-slot array,
			// so a longer source array throws IndexOutOfRangeException and a shorter one leaves
			// trailing zeros.
			for(int i = 0; i < this.itemcnt.Length; i++)
			{
				obj.itemcnt[i] = this.itemcnt[i];
			}
			for(int i = 0; i < this.itemid.Length; i++)
			{
				obj.itemid[i] = this.itemid[i];
			}
			return obj;
		}
	}
}
