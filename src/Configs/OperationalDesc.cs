/*
 * Holds one activity row of id, activity type, a parameter, description text and a page string.
 * CopyData assigns all five into a new instance.
 */
using System;
namespace Configs
{
	/// <summary>
	/// desc : 运营活动表
	/// </summary>
	[System.Serializable]
	public class OperationalDesc
	{
		public int id;
		public int activitytype;
		public int param1;
		public string desc;
	    /// <summary>
		/// desc : 点击跳转到此活动
		/// </summary>
		public string gotopage;

		public OperationalDesc() {}
		public OperationalDesc CopyData(){
			OperationalDesc vo = new OperationalDesc();
			vo.id = this.id;
			vo.activitytype = this.activitytype;
			vo.param1 = this.param1;
			vo.desc = this.desc;
			vo.gotopage = this.gotopage;
			return vo;
		}
	}
}
