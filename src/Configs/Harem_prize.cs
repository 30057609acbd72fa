using System;
namespace Configs
{
	/// <summary>
	/// desc : 伙伴战斗后获取
	/// </summary>
	[System.Serializable]
	public class Harem_prize
	{
		/// <summary>
		/// Reward row given after a companion battle; prize1 and prize2 stay as raw strings and are
		/// parsed elsewhere.
		/// </summary>
		public int ID;
	    /// <summary>
		/// desc : 奖励伙伴组
		/// </summary>
		public string prize1;
	    /// <summary>
		/// desc : 标记位置
		/// </summary>
		public string prize2;
		public Harem_prize() {}
		/// <summary>
		/// Shallow copy of three fields.
		/// </summary>
		public Harem_prize CopyData(){
			Harem_prize vo = new Harem_prize();
			vo.ID = this.ID;
			vo.prize1 = this.prize1;
			vo.prize2 = this.prize2;
			return vo;
		}
	}
}
