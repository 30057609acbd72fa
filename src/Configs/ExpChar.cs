/*
 * Holds one record that starts with Level and Exp, then tiliAdd, huoliAdd and two map experience
 * values. It then has two families of item id/count fields, GongChengWin and xuezhanWin, and
 * CopyData duplicates all 22 ints by value.
 */
namespace Configs
{

	[System.SerializableAttribute]
	public class ExpChar
	{
		public int Level;
		public int Exp;
		public int tiliAdd;
		public int huoliAdd;
		public int MapCharExp;
		public int EliteMapChardExp;
		/// <summary>
		/// Each family has four id/count pairs, one unsuffixed and three suffixed _0, _1 and _2;
		/// they are separate fields, not an array, so code walking them must name each one.
		/// </summary>
		public int GongChengWinItemID;
		public int GongChengWinItemNum;
		public int GongChengWinItemID_0;
		public int GongChengWinItemNum_0;
		public int GongChengWinItemID_1;
		public int GongChengWinItemNum_1;
		public int GongChengWinItemID_2;
		public int GongChengWinItemNum_2;
		public int xuezhanWinItemID_0;
		public int xuezhanWinItemNum_0;
		public int xuezhanWinItemID_1;
		public int xuezhanWinItemNum_1;
		public int xuezhanWinItemID_2;
		public int xuezhanWinItemNum_2;
		public int xuezhanWinItemID;
		public int xuezhanWinItemNum;
		public ExpChar(){
		}
		/// <summary>
		/// Every field is an int, so the copy is fully independent; a newly added field must be
		/// assigned here too, or copies will hold 0.
		/// </summary>
		public ExpChar CopyData(){
			ExpChar obj = new ExpChar();
			obj.Level = this.Level;
			obj.Exp = this.Exp;
			obj.tiliAdd = this.tiliAdd;
			obj.huoliAdd = this.huoliAdd;
			obj.MapCharExp = this.MapCharExp;
			obj.EliteMapChardExp = this.EliteMapChardExp;
			obj.GongChengWinItemID = this.GongChengWinItemID;
			obj.GongChengWinItemNum = this.GongChengWinItemNum;
			obj.GongChengWinItemID_0 = this.GongChengWinItemID_0;
			obj.GongChengWinItemNum_0 = this.GongChengWinItemNum_0;
			obj.GongChengWinItemID_1 = this.GongChengWinItemID_1;
			obj.GongChengWinItemNum_1 = this.GongChengWinItemNum_1;
			obj.GongChengWinItemID_2 = this.GongChengWinItemID_2;
			obj.GongChengWinItemNum_2 = this.GongChengWinItemNum_2;
			obj.xuezhanWinItemID_0 = this.xuezhanWinItemID_0;
			obj.xuezhanWinItemNum_0 = this.xuezhanWinItemNum_0;
			obj.xuezhanWinItemID_1 = this.xuezhanWinItemID_1;
			obj.xuezhanWinItemNum_1 = this.xuezhanWinItemNum_1;
			obj.xuezhanWinItemID_2 = this.xuezhanWinItemID_2;
			obj.xuezhanWinItemNum_2 = this.xuezhanWinItemNum_2;
			obj.xuezhanWinItemID = this.xuezhanWinItemID;
			obj.xuezhanWinItemNum = this.xuezhanWinItemNum;
			return obj;
		}
	}
}
