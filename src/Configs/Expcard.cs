/*
 * Holds a Level and an Exp int and duplicates them by value through CopyData.
 */
namespace Configs
{

	[System.SerializableAttribute]
	public class Expcard
	{
		public int Level;
		public int Exp;
		public Expcard(){
		}
		public Expcard CopyData(){
			Expcard obj = new Expcard();
			obj.Level = this.Level;
			obj.Exp = this.Exp;
			return obj;
		}
	}
}
