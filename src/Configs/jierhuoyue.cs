using System;
namespace Configs
{
    /// <summary>
    /// One activity step row. param means something different for each eventid, so edit the two
    /// together.
    /// </summary>
    [System.Serializable]
    public class jierhuoyue
    {
        /* 整数编号，活动流程（一行）ID */
		public int id;
		
		/* 活动类型ID（clientActivity.tsv中）的id值 */
		public int activityid;
		
		/* 活动事件：1:每日微点反馈
2:每日抽奖
3:每日悬赏
4:跨服战
5:天界之战
6:每日赠送元宝
7:每日答题
8:聚仙宴
9:世界Boss
10:远古战场
11:雷泽
12:通天塔
13:每日元宝投桃 */
		public int eventid;
		
		/* 指定参数，对于不同的事件，参数不同
微点反馈：无参数
每日抽奖：无参数
每日悬赏：无参数
跨服战：跨服战的阶数。从1开始，小车法师为1阶，法帝为2阶
天界之战：排名按时间段奖励的key
每日赠送元宝：领取方式，0为普通，1为VIp
每日答题：无参数
聚仙宴：巡游积分每多少点发奖
世界Boss：点击量需求
远古战场：无参数
雷泽：无参数
通天塔：无参数
每日元宝投桃：无参数 */
		public int param;
		
		/* 奖励列表，格式为：奖励类型:数值,奖励类型:数值 */
		public string reward;
		
		public jierhuoyue() {}
		/// <summary>
		/// Field-by-field copy. Sharing the reward string is harmless because strings are
		/// immutable.
		/// </summary>
		public jierhuoyue CopyData()
		{
		    jierhuoyue result = new jierhuoyue();
		    result.id = this.id;
		    result.activityid = this.activityid;
		    result.eventid = this.eventid;
		    result.param = this.param;
		    result.reward = this.reward;
		    return result;
		}
    }
}
