using System;
namespace Configs
{
	/// <summary>
	/// Starting values per profession. All rates are stored as integers, unlike the float rates on
	/// ItemDesc and HaremSkill.
	/// </summary>
	[System.Serializable]
	public class InitDesc
	{
	    /// <summary>
		/// desc : 职业ID
		/// </summary>
		public int professionID;
	    /// <summary>
		/// desc : 游戏开始默认有的金币量
		/// </summary>
		public int Goldbegin;
	    /// <summary>
		/// desc : 默认钻石量
		/// </summary>
		public int Diamondbegin;
	    /// <summary>
		/// desc : 暴击率
		/// </summary>
		public int cRIRate;
	    /// <summary>
		/// desc : 暴击时额外暴击率
		/// </summary>
		public int freeCRIRate;
	    /// <summary>
		/// desc : 暴击伤害倍率
		/// </summary>
		public int cRIDmgRate;
	    /// <summary>
		/// desc : 普通攻击伤害
		/// </summary>
		public int bscDmgRate;
	    /// <summary>
		/// desc : 普通攻击命中率
		/// </summary>
		public int bschitrate;
	    /// <summary>
		/// desc : 普通攻击闪避
		/// </summary>
		public int bscjumprate;
	    /// <summary>
		/// desc : 非暴击额外暴击伤害
		/// </summary>
		public int freebscdmgrate;
		public InitDesc() {}
		/// <summary>
		/// Flat copy of the profession defaults, with no arrays involved.
		/// </summary>
		public InitDesc CopyData(){
			InitDesc vo = new InitDesc();
			vo.professionID = this.professionID;
			vo.Goldbegin = this.Goldbegin;
			vo.Diamondbegin = this.Diamondbegin;
			vo.cRIRate = this.cRIRate;
			vo.freeCRIRate = this.freeCRIRate;
			vo.cRIDmgRate = this.cRIDmgRate;
			vo.bscDmgRate = this.bscDmgRate;
			vo.bschitrate = this.bschitrate;
			vo.bscjumprate = this.bscjumprate;
			vo.freebscdmgrate = this.freebscdmgrate;
			return vo;
		}
	}
}
