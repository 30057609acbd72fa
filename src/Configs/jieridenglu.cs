using System;
namespace Configs
{
    /// <summary>
    /// Login reward row. itemid is read only for types 1, 2 and 6, and count may then be only 1 or
    /// 10.
    /// </summary>
    [System.Serializable]
    public class jieridenglu
    {
        /* 整数编号 */
		public int id;
		
		/* 活动类型 */
		public int activityid;
		
		/* 奖励物品的类型：
1:元宝数
2:物品数
3:武将精魄数
4:筋骨丹
5:真气丹
6:神魂丹 */
		public int type;
		
		/* 领取条件描述 */
		public string decs;
		
		/* 当type为1，2，6时的 奖励ID
注意：数量只支持1与10 */
		public int itemid;
		
		/* 元宝数/物品数量 */
		public int count;
		
		public jieridenglu() {}
		public jieridenglu CopyData()
		{
		    jieridenglu result = new jieridenglu();
		    result.id = this.id;
		    result.activityid = this.activityid;
		    result.type = this.type;
		    result.decs = this.decs;
		    result.itemid = this.itemid;
		    result.count = this.count;
		    return result;
		}
    }
}
