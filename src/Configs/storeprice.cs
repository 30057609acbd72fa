/*
 * Holds one price entry for a store item over an interval bounded by leftinterval and
 * rightinterval; CopyData returns a new instance with the same five values.
 */
using System;
namespace Configs
{
    [System.Serializable]
    public class storeprice
    {
        /* 唯一id */
		public int id;
		
		/* 商品ID */
		public int storeid;
		
		/* 价格区间左值 */
		public int leftinterval;
		
		/* 价格区间右值 */
		public int rightinterval;
		
		/* 价格 */
		public int price;
		
		public storeprice() {}
		public storeprice CopyData()
		{
		    storeprice result = new storeprice();
		    result.id = this.id;
		    result.storeid = this.storeid;
		    result.leftinterval = this.leftinterval;
		    result.rightinterval = this.rightinterval;
		    result.price = this.price;
		    return result;
		}
    }
}
