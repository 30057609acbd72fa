/*
 * Holds an id, baowuID, defaultShow and a six-slot part array; CopyData copies the scalars and
 * each part element into a fresh instance.
 */
namespace Configs
{

	[System.SerializableAttribute]
	public class Duobao
	{
		public int id;
		public int baowuID;
		public int defaultShow;
		public int[] part = new int[6];
		public Duobao(){
		}
		public Duobao CopyData(){
			Duobao obj = new Duobao();
			obj.id = this.id;
			obj.baowuID = this.baowuID;
			obj.defaultShow = this.defaultShow;
			for(int i = 0; i < this.part.Length; i++)
			{
				obj.part[i] = this.part[i];
			}
			return obj;
		}
	}
}
