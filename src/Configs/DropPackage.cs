/*
 * Holds an id and two ten-slot int arrays, scale and itemid, which CopyData copies slot by slot
 * into the new instance's own arrays.
 */
namespace Configs
{

	[System.SerializableAttribute]
	public class DropPackage
	{
		public int id;
		public int[] scale = new int[10];
		public int[] itemid = new int[10];
		public DropPackage(){
		}
		public DropPackage CopyData(){
			DropPackage obj = new DropPackage();
			obj.id = this.id;
			for(int i = 0; i < this.scale.Length; i++)
			{
				obj.scale[i] = this.scale[i];
			}
			for(int i = 0; i < this.itemid.Length; i++)
			{
				obj.itemid[i] = this.itemid[i];
			}
			return obj;
		}
	}
}
