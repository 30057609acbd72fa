using System;
namespace Configs
{
	/// <summary>
	/// desc : 运营活动配置表
	/// </summary>
	[System.Serializable]
	public class OperationalSort
	{
	    /// <summary>
		/// desc : ID
		/// </summary>
		public int id;
	    /// <summary>
		/// desc : 活动名称(按钮UI)
		/// </summary>
		public string buttonName;
	    /// <summary>
		/// desc : 开放类型：1一直开放,2累计天数,3签到开放,4活动开放
		/// </summary>
		public int openType;
	    /// <summary>
		/// desc : 签页类型：1基金，2签到，3登录，...
		/// </summary>
		public int tabsType;
	    /// <summary>
		/// desc : 签页名称(语言)
		/// </summary>
		public string tabsName;
	    /// <summary>
		/// desc : 排序(根据开放类型排序)
		/// </summary>
		public int sortIndex;
	    /// <summary>
		/// desc : 开放需要等级
		/// </summary>
		public int level;
	    /// <summary>
		/// desc : 累计开始天数
		/// </summary>
		public int startDay;
	    /// <summary>
		/// desc : 累计结束天数
		/// </summary>
		public int endDay;
	    /// <summary>
		/// desc : 循环时间0只显示一次
		/// </summary>
		public int loop_time;
	    /// <summary>
		/// desc : 类名
		/// </summary>
		public string className;
	    /// <summary>
		/// desc : 窗口名称
		/// </summary>
		public string classWndName;

		/// <summary>
		/// Configuration row for an activity tab; className and classWndName are plain strings.
		/// </summary>
		public OperationalSort() {}
		/// <summary>
		/// Flat copy; there are no arrays, so strings are shared with the original.
		/// </summary>
		public OperationalSort CopyData(){
			OperationalSort vo = new OperationalSort();
			vo.id = this.id;
			vo.buttonName = this.buttonName;
			vo.openType = this.openType;
			vo.tabsType = this.tabsType;
			vo.tabsName = this.tabsName;
			vo.sortIndex = this.sortIndex;
			vo.level = this.level;
			vo.startDay = this.startDay;
			vo.endDay = this.endDay;
			vo.loop_time = this.loop_time;
			vo.className = this.className;
			vo.classWndName = this.classWndName;
			return vo;
		}
	}
}
