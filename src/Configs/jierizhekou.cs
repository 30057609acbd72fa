/*
 * Holds one discount row as public fields, with the item list kept as one unparsed string;
 * CopyData returns a new object carrying the same six values and sharing the immutable iteminfo
 * string.
 */
using System;
namespace Configs
{
    [System.Serializable]
    public class jierizhekou
    {
        /* 折扣ID */
		public int id;
		
		/* 商品，物品ID|物品类型*数量,物品ID|物品类型*数量,物品ID|物品类型*数量 */
		public string iteminfo;
		
		/* 商品价格 */
		public int cost_price;
		
		/* 折扣值 */
		public int discount;
		
		/* 限购次数 */
		public int times;
		
		/* 活动类型ID */
		public int activityid;
		
		public jierizhekou() {}
		public jierizhekou CopyData()
		{
		    jierizhekou result = new jierizhekou();
		    result.id = this.id;
		    result.iteminfo = this.iteminfo;
		    result.cost_price = this.cost_price;
		    result.discount = this.discount;
		    result.times = this.times;
		    result.activityid = this.activityid;
		    return result;
		}
    }
}
