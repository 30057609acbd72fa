using System;
namespace Configs
{
    /// <summary>
    /// Task activity row with the same layout as jierhuoyue. The meaning of param depends on
    /// eventid.
    /// </summary>
    [System.Serializable]
    public class renwuhuodong
    {
        /* 整数编号，活动流程（一行）ID */
		public int id;
		
		/* 活动类型ID（clientActivity.tsv中）的id值 */
		public int activityid;
		
		/* 活动事件：1:升等渡劫 2:龙岗修为 3:穴道秘境 4:装备副本 5:伏魔塔 6:夺宝矿点 7:充值返利 8:购买体力 9:本服首冲 10:连续登陆*/
		public int eventid;
		
		/* 指定参数，对于不同的事件，参数不同 */
		public int param;
		
		/* 奖励列表，格式为：奖励类型:数值,奖励类型:数值 */
		public string reward;
		
		public renwuhuodong() {}
		public renwuhuodong CopyData()
		{
		    renwuhuodong result = new renwuhuodong();
		    result.id = this.id;
		    result.activityid = this.activityid;
		    result.eventid = this.eventid;
		    result.param = this.param;
		    result.reward = this.reward;
		    return result;
		}
    }
}
