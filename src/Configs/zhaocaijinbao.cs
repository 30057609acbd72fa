/*
 * Holds one purchase row: a purchase cap, a cost in yuanbao, and three multiplier ranges, each
 * with a min, a max and a weight glv. CopyData returns a new instance with all fourteen values
 * copied.
 */
using System;
namespace Configs
{
    [System.Serializable]
    public class zhaocaijinbao
    {
        /* 收益ID，不可重复 */
		public int id;
		
		/* 活动类型ID */
		public int acitiveid;
		
		/* 最多可购买次数 */
		public int count;
		
		/* 花费的元宝数 */
		public int cost;
		
		/* 倍数区间1最小值 */
		public int region1_min;
		
		/* 倍数区间1最大值 */
		public int region1_max;
		
		/* 倍数区间1的概率权重 */
		public int glv1;
		
		/* 倍数区间2最小值 */
		public int region2_min;
		
		/* 倍数区间2最大值 */
		public int region2_max;
		
		/* 倍数区间2的概率权重 */
		public int glv2;
		
		/* 倍数区间3最小值 */
		public int region3_min;
		
		/* 倍数区间3最大值 */
		public int region3_max;
		
		/* 倍数区间3的概率权重 */
		public int glv3;
		
		/* 备注 */
		public string decs;
		
		public zhaocaijinbao() {}
		public zhaocaijinbao CopyData()
		{
		    zhaocaijinbao result = new zhaocaijinbao();
		    result.id = this.id;
		    result.acitiveid = this.acitiveid;
		    result.count = this.count;
		    result.cost = this.cost;
		    result.region1_min = this.region1_min;
		    result.region1_max = this.region1_max;
		    // The field comments call glv1 to glv3 weights, so values 1, 1 and 2 give the third
		    // range 2 of a total 4, or half.
		    result.glv1 = this.glv1;
		    result.region2_min = this.region2_min;
		    result.region2_max = this.region2_max;
		    result.glv2 = this.glv2;
		    result.region3_min = this.region3_min;
		    result.region3_max = this.region3_max;
		    result.glv3 = this.glv3;
		    result.decs = this.decs;
		    return result;
		}
    }
}
