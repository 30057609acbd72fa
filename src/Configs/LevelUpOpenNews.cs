using System;
namespace Configs
{
	/// <summary>
	/// desc : 此表用于系统开启位置-》提示
	/// </summary>
	[System.Serializable]
	public class LevelUpOpenNews
	{
		/// <summary>
		/// Row tying an opening level to the prompt shown when a feature unlocks.
		/// </summary>
		public int id;
	    /// <summary>
		/// desc : 开启等级
		/// </summary>
		public int level;
	    /// <summary>
		/// desc : 名称底图
		/// </summary>
		public string NameIcon;
	    /// <summary>
		/// desc : 小图标
		/// </summary>
		public string icon;
	    /// <summary>
		/// desc : 名称
		/// </summary>
		public string name;
	    /// <summary>
		/// desc : 描述
		/// </summary>
		public string info;
	    /// <summary>
		/// desc : 功能开启跳转主界面
		/// </summary>
		public int GuideToMainUI;
	    /// <summary>
		/// desc : 等级提升弹框预制体名
		/// </summary>
		public string PanelName;
		public LevelUpOpenNews() {}
		/// <summary>
		/// Flat copy; PanelName is only a string and no prefab is referenced.
		/// </summary>
		public LevelUpOpenNews CopyData(){
			LevelUpOpenNews vo = new LevelUpOpenNews();
			vo.id = this.id;
			vo.level = this.level;
			vo.NameIcon = this.NameIcon;
			vo.icon = this.icon;
			vo.name = this.name;
			vo.info = this.info;
			vo.GuideToMainUI = this.GuideToMainUI;
			vo.PanelName = this.PanelName;
			return vo;
		}
	}
}
