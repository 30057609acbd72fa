/*
 * Holds four int fields, id, itemid, itemcnt and scale, and CopyData returns a new instance with
 * each assigned by value.
 */
namespace Configs
{

	[System.SerializableAttribute]
	public class DuobaoFanpai
	{
		public int id;
		public int itemid;
		public int itemcnt;
		public int scale;
		public DuobaoFanpai(){
		}
		public DuobaoFanpai CopyData(){
			DuobaoFanpai obj = new DuobaoFanpai();
			obj.id = this.id;
			obj.itemid = this.itemid;
			obj.itemcnt = this.itemcnt;
			obj.scale = this.scale;
			return obj;
		}
	}
}
