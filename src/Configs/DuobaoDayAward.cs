/*
 * Holds an id, a rank and three numbered dayitemid/dayitemcount fields, all ints.
 */
namespace Configs
{

	[System.SerializableAttribute]
	public class DuobaoDayAward
	{
		public int id;
		public int rank;
		public int dayitemid1;
		public int dayitemcount1;
		public int dayitemid2;
		public int dayitemcount2;
		public int dayitemid3;
		public int dayitemcount3;
		public DuobaoDayAward(){
		}
		/// <summary>
		/// Because every field is an int, these plain assignments give the same fully independent
		/// result as a memberwise clone.
		/// </summary>
		public DuobaoDayAward CopyData(){
			DuobaoDayAward obj = new DuobaoDayAward();
			obj.id = this.id;
			obj.rank = this.rank;
			obj.dayitemid1 = this.dayitemid1;
			obj.dayitemcount1 = this.dayitemcount1;
			obj.dayitemid2 = this.dayitemid2;
			obj.dayitemcount2 = this.dayitemcount2;
			obj.dayitemid3 = this.dayitemid3;
			obj.dayitemcount3 = this.dayitemcount3;
			return obj;
		}
	}
}
