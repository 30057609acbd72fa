/*
 * Holds one discount activity as five six-slot arrays of limits, prices, item strings, pieces and
 * discount values; CopyData builds a new instance and copies each array element by element into
 * arrays it allocated itself.
 */
using System;
namespace Configs
{
    [System.Serializable]
    public class zhekouhuodong
    {
        /* 活动类型ID */
		public int acitiveid;
		
		/* 对应商品的最大购买次数 */
		public int[] times = new int[6];
		
		/* 价格 */
		public int[] costprice = new int[6];
		
		/* 商品id|type*count格式如下：物品ID|物品类型*数量，强烈注意，不要改 */
		public string[] iteminfo = new string[6];
		
		/* 碎片 */
		public int[] piece = new int[6];
		
		/* 折扣值 */
		public int[] discount = new int[6];
		
		public zhekouhuodong() {}
		public zhekouhuodong CopyData()
		{
		    zhekouhuodong result = new zhekouhuodong();
		    result.acitiveid = this.acitiveid;
		    for(int counter1 = 0;counter1 < this.times.Length;++counter1)
		    {
		        result.times[counter1] = this.times[counter1];
		    }
		    
		    for(int counter2 = 0;counter2 < this.costprice.Length;++counter2)
		    {
		        result.costprice[counter2] = this.costprice[counter2];
		    }
		    
		    // Copying iteminfo elements gives the copy its own string array, though each slot
		    // still refers to the same immutable string; the loop assumes the source array has at
		    // most six entries.
		    for(int counter3 = 0;counter3 < this.iteminfo.Length;++counter3)
		    {
		        result.iteminfo[counter3] = this.iteminfo[counter3];
		    }
		    
		    for(int counter4 = 0;counter4 < this.piece.Length;++counter4)
		    {
		        result.piece[counter4] = this.piece[counter4];
		    }
		    
		    for(int counter5 = 0;counter5 < this.discount.Length;++counter5)
		    {
		        result.discount[counter5] = this.discount[counter5];
		    }
		    
		    return result;
		}
    }
}
