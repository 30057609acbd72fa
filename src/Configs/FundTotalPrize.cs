/*
 * Holds an id, desc, count, itemid, itemcnt and note; CopyData assigns all six to a new instance,
 * ints by value and strings by reference.
 */
namespace Configs
{

	[System.SerializableAttribute]
	public class FundTotalPrize
	{
		public int id;
		public System.String desc;
		public int count;
		public int itemid;
		public int itemcnt;
		public System.String note;
		public FundTotalPrize(){
		}
		public FundTotalPrize CopyData(){
			FundTotalPrize obj = new FundTotalPrize();
			obj.id = this.id;
			obj.desc = this.desc;
			obj.count = this.count;
			obj.itemid = this.itemid;
			obj.itemcnt = this.itemcnt;
			obj.note = this.note;
			return obj;
		}
	}
}
