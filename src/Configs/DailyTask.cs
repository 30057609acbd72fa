/*
 * Holds one daily task record as nineteen public int and string fields, and CopyData builds an
 * independent duplicate by assigning each field in turn.
 */
namespace Configs
{

	/// <summary>
	/// The attribute lets .NET serializers that require it, such as BinaryFormatter, process this
	/// type; they read and write its public fields.
	/// </summary>
	[System.SerializableAttribute]
	public class DailyTask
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
		public System.String icon;
		public System.String gotopage;
		public int activepoints;
		public int rank;
		public int displaytype;
		public System.String systemIcon;
		public System.String systemWord;
		public System.String taskDesc;
		public DailyTask(){
		}
		/// <summary>
		/// Builds the copy with the parameterless constructor, then assigns every field; strings
		/// share references with the source, which is harmless because .NET strings are immutable.
		/// </summary>
		public DailyTask CopyData(){
			DailyTask obj = new DailyTask();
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
			obj.icon = this.icon;
			obj.gotopage = this.gotopage;
			obj.activepoints = this.activepoints;
			obj.rank = this.rank;
			obj.displaytype = this.displaytype;
			obj.systemIcon = this.systemIcon;
			obj.systemWord = this.systemWord;
			obj.taskDesc = this.taskDesc;
			return obj;
		}
	}
}
