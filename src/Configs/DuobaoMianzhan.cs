/*
 * Holds an id, itemID, notwarTime and price as ints; CopyData returns an independent instance
 * since every field is a value type.
 */
namespace Configs
{

	[System.SerializableAttribute]
	public class DuobaoMianzhan
	{
		public int id;
		public int itemID;
		public int notwarTime;
		public int price;
		public DuobaoMianzhan(){
		}
		public DuobaoMianzhan CopyData(){
			DuobaoMianzhan obj = new DuobaoMianzhan();
			obj.id = this.id;
			obj.itemID = this.itemID;
			obj.notwarTime = this.notwarTime;
			obj.price = this.price;
			return obj;
		}
	}
}
