/*
 * Holds one row linking a skill id to an item id, with six int values skill_0 to skill_5; CopyData
 * makes a new instance carrying all eight values, so changes to the copy do not reach the source.
 */
using System;
namespace Configs
{
    [System.Serializable]
    public class skillitem
    {
        /* 技能id */
		public int id;
		
		/* 物品id */
		public int itemid;
		
		/* 一线技能是否忽略颜色判断：0不忽略，1忽略 */
		public int skill_0;
		
		/* 商品2技能：限定 */
		public int skill_1;
		
		/* 商品3技能：蓝 */
		public int skill_2;
		
		/* 商品4技能：紫 */
		public int skill_3;
		
		/* 商品5技能：金 */
		public int skill_4;
		
		/* 商品6技能：橙 */
		public int skill_5;
		
		public skillitem() {}
		public skillitem CopyData()
		{
		    skillitem result = new skillitem();
		    result.id = this.id;
		    result.itemid = this.itemid;
		    result.skill_0 = this.skill_0;
		    result.skill_1 = this.skill_1;
		    result.skill_2 = this.skill_2;
		    result.skill_3 = this.skill_3;
		    result.skill_4 = this.skill_4;
		    result.skill_5 = this.skill_5;
		    return result;
		}
    }
}
