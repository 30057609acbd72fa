using System;
namespace Configs
{
	/// <summary>
	/// desc : 主线小任务表
	/// </summary>
	[System.Serializable]
	public class Message
	{
	    /// <summary>
		/// desc : 序号
		/// </summary>
		public int id;
	    /// <summary>
		/// desc : 等级：	1	     人物等级小于
		/// </summary>
		public int type;
		/// <summary>
		/// What param1 and param2 mean depends on type.
		/// </summary>
		public int param1;
		public int param2;
	    /// <summary>
		/// desc : 描述
		/// </summary>
		public string description;
		public Message() {}
		/// <summary>
		/// Flat copy of the five fields.
		/// </summary>
		public Message CopyData(){
			Message vo = new Message();
			vo.id = this.id;
			vo.type = this.type;
			vo.param1 = this.param1;
			vo.param2 = this.param2;
			vo.description = this.description;
			return vo;
		}
	}
}
