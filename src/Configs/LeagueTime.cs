using System;
namespace Configs
{
	/// <summary>
	/// desc : 活动日期表
	/// </summary>
	[System.Serializable]
	public class LeagueTime
	{
	    /// <summary>
		/// desc : 序号ID
		/// </summary>
		public int ID;
	    /// <summary>
		/// desc : 阶段类型
		/// </summary>
		public int stage;
	    /// <summary>
		/// desc : 阶段描述
		/// </summary>
		public string desc;
	    /// <summary>
		/// desc : 开始时间（小时）
		/// </summary>
		public int startHour;
	    /// <summary>
		/// desc : 开始时间（分钟）
		/// </summary>
		public int startMin;
	    /// <summary>
		/// desc : 结束时间（小时）
		/// </summary>
		public int closeHour;
	    /// <summary>
		/// desc : 结束时间（分钟）
		/// </summary>
		public int closeMin;
	    /// <summary>
		/// desc : 开始结束阶段
		/// </summary>
		public int[] week = new int[2];

		/// <summary>
		/// Stage schedule row. Start and close are kept as separate hour and minute ints, so a time
		/// like 20:30 is stored as 20 and 30.
		/// </summary>
		public LeagueTime() {}
		/// <summary>
		/// Copies the schedule fields and the two-slot week array.
		/// </summary>
		public LeagueTime CopyData(){
			LeagueTime vo = new LeagueTime();
			vo.ID = this.ID;
			vo.stage = this.stage;
			vo.desc = this.desc;
			vo.startHour = this.startHour;
			vo.startMin = this.startMin;
			vo.closeHour = this.closeHour;
			vo.closeMin = this.closeMin;
			// week must stay at two elements or this loop throws.
			for(int i = 0; i < week.Length; i++){
				vo.week[i] = this.week[i];
			}
			return vo;
		}
	}
}
