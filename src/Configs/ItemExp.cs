/*
 * Pairs an item id with an exp value and int category codes. ItemDesc's same-named fields are
 * sbyte, so assigning these across needs an explicit cast.
 */
using System;
namespace Configs
{
	[System.Serializable]
	public class ItemExp
	{
		public int itemid;
		public int exp;
		public int category;
		public int smallCategory;
		public ItemExp() {}
		public ItemExp CopyData(){
			ItemExp vo = new ItemExp();
			vo.itemid = this.itemid;
			vo.exp = this.exp;
			vo.category = this.category;
			vo.smallCategory = this.smallCategory;
			return vo;
		}
	}
}
