/*
 * Holds one map reward row: first-clear and normal drop ids, several four-slot item arrays, money,
 * experience and score integers, a float skillTimes, and sweep drop fields. CopyData interleaves
 * scalar assignments with slot-by-slot array copies in declaration order, giving the copy its own
 * arrays.
 */
using System;
namespace Configs
{
	[System.Serializable]
	public class MapDescNum
	{
		public int iD;
		public int firstdropID;
		/// <summary>
		/// firstitem, itemcount, firstitemcount, item and itemPercent each start with four slots,
		/// which bounds how many entries CopyData can write.
		/// </summary>
		public int[] firstitem = new int[4];
		public int[] itemcount = new int[4];
		public int[] firstitemcount = new int[4];
		public int dropID;
		public int sweepdropID;
		public int[] item = new int[4];
		public int[] itemPercent = new int[4];
		public int itemMoney;
		public int cardExp;
		public int roleExp;
		public int recommendationScore;
		public int blockScore;
		public float skillTimes;
		public int sweepdropItem;
		public int sweepdropItemNum;

		public MapDescNum() {}
		/// <summary>
		/// For example, an item array of {101,102,0,0} becomes a separate array in vo, so later
		/// writes to either instance's item array stay local to that instance.
		/// </summary>
		public MapDescNum CopyData(){
			MapDescNum vo = new MapDescNum();
			vo.iD = this.iD;
			vo.firstdropID = this.firstdropID;
			for(int i = 0; i < firstitem.Length; i++){
				vo.firstitem[i] = this.firstitem[i];
			}
			for(int i = 0; i < itemcount.Length; i++){
				vo.itemcount[i] = this.itemcount[i];
			}
			for(int i = 0; i < firstitemcount.Length; i++){
				vo.firstitemcount[i] = this.firstitemcount[i];
			}
			vo.dropID = this.dropID;
			vo.sweepdropID = this.sweepdropID;
			for(int i = 0; i < item.Length; i++){
				vo.item[i] = this.item[i];
			}
			for(int i = 0; i < itemPercent.Length; i++){
				vo.itemPercent[i] = this.itemPercent[i];
			}
			vo.itemMoney = this.itemMoney;
			vo.cardExp = this.cardExp;
			vo.roleExp = this.roleExp;
			vo.recommendationScore = this.recommendationScore;
			vo.blockScore = this.blockScore;
			vo.skillTimes = this.skillTimes;
			vo.sweepdropItem = this.sweepdropItem;
			vo.sweepdropItemNum = this.sweepdropItemNum;
			return vo;
		}
	}
}
