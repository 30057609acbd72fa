/*
 * Holds fourteen fields, the DailyTask columns without icon, activepoints, systemIcon, systemWord
 * and taskDesc, and CopyData duplicates them.
 */
namespace Configs
{

	[System.SerializableAttribute]
	public class DateTask
	{
		public int id;
		public System.String name;
		public System.String desc;
		public int level;
		public int ntype;
		public int param;
		public int exp;
		public int gold;
		public int yuanbao;
		public int itemid;
		public int itemcnt;
		public System.String gotopage;
		public int rank;
		public int displaytype;
		public DateTask(){
		}
		/// <summary>
		/// A field added to the class must also be assigned here, or copies will carry its default
		/// value instead.
		/// </summary>
		public DateTask CopyData(){
			DateTask obj = new DateTask();
			obj.id = this.id;
			obj.name = this.name;
			obj.desc = this.desc;
			obj.level = this.level;
			obj.ntype = this.ntype;
			obj.param = this.param;
			obj.exp = this.exp;
			obj.gold = this.gold;
			obj.yuanbao = this.yuanbao;
			obj.itemid = this.itemid;
			obj.itemcnt = this.itemcnt;
			obj.gotopage = this.gotopage;
			obj.rank = this.rank;
			obj.displaytype = this.displaytype;
			return obj;
		}
	}
}
