using System;
namespace Configs
{
	/// <summary>
	/// desc : 开宝箱物品产出表
	/// </summary>
	[System.Serializable]
	public class OpenBoxDrop
	{
	    /// <summary>
		/// desc : ID
		/// </summary>
		public int id;
	    /// <summary>
		/// desc : 掉落物包组
		/// </summary>
		public int dropgroupid;
		/// <summary>
		/// Each row names the drop group a box id uses.
		/// </summary>
		public OpenBoxDrop() {}
		public OpenBoxDrop CopyData(){
			OpenBoxDrop vo = new OpenBoxDrop();
			vo.id = this.id;
			vo.dropgroupid = this.dropgroupid;
			return vo;
		}
	}
}
