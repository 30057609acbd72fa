/*
 * Holds an id, an activepoints value and four numbered itemid/itemcnt fields; CopyData returns a
 * field-by-field duplicate.
 */
namespace Configs
{

	[System.SerializableAttribute]
	public class DailyTaskActive
	{
		public int id;
		public int activepoints;
		public int itemid1;
		public int itemcnt1;
		public int itemid2;
		public int itemcnt2;
		public int itemid3;
		public int itemcnt3;
		public int itemid4;
		public int itemcnt4;
		public DailyTaskActive(){
		}
		/// <summary>
		/// All ten fields are ints copied by value, so the returned object shares nothing with this
		/// one.
		/// </summary>
		public DailyTaskActive CopyData(){
			DailyTaskActive obj = new DailyTaskActive();
			obj.id = this.id;
			obj.activepoints = this.activepoints;
			obj.itemid1 = this.itemid1;
			obj.itemcnt1 = this.itemcnt1;
			obj.itemid2 = this.itemid2;
			obj.itemcnt2 = this.itemcnt2;
			obj.itemid3 = this.itemid3;
			obj.itemcnt3 = this.itemcnt3;
			obj.itemid4 = this.itemid4;
			obj.itemcnt4 = this.itemcnt4;
			return obj;
		}
	}
}
