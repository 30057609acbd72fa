/*
 * Holds id, name, level and number, and CopyData returns a new instance with the same values and a
 * shared name string.
 */
namespace Configs
{

	[System.SerializableAttribute]
	public class Fund
	{
		public int id;
		public System.String name;
		public int level;
		public int number;
		public Fund(){
		}
		public Fund CopyData(){
			Fund obj = new Fund();
			obj.id = this.id;
			obj.name = this.name;
			obj.level = this.level;
			obj.number = this.number;
			return obj;
		}
	}
}
