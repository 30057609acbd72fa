/*
 * Holds an id and four 25-slot int arrays; CopyData gives the duplicate its own arrays, so editing
 * one object's slots leaves the other unchanged.
 */
namespace Configs
{

	[System.SerializableAttribute]
	public class DropBox
	{
		public int id;
		public int[] packid = new int[25];
		public int[] scale = new int[25];
		public int[] upper = new int[25];
		public int[] lower = new int[25];
		public DropBox(){
		}
		public DropBox CopyData(){
			DropBox obj = new DropBox();
			obj.id = this.id;
			// Each array gets its own loop bounded by its source length; a source array longer
			// than 25 would overrun the copy's array.
			for(int i = 0; i < this.packid.Length; i++)
			{
				obj.packid[i] = this.packid[i];
			}
			for(int i = 0; i < this.scale.Length; i++)
			{
				obj.scale[i] = this.scale[i];
			}
			for(int i = 0; i < this.upper.Length; i++)
			{
				obj.upper[i] = this.upper[i];
			}
			for(int i = 0; i < this.lower.Length; i++)
			{
				obj.lower[i] = this.lower[i];
			}
			return obj;
		}
	}
}
