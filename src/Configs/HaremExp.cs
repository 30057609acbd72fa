/*
 * Holds one level row: two integer keys, five integer stats and a text string. Every field is a
 * scalar or an immutable string, so CopyData's field-by-field assignment gives a copy that shares
 * nothing changeable with the source.
 */
using System;
namespace Configs
{
	[System.Serializable]
	public class HaremExp
	{
	    /// <summary>
		/// desc : 道具伙伴等级
		/// </summary>
		public int level;
	    /// <summary>
		/// desc : 下一等级需要经验（0为最大等级）
		/// </summary>
		public int exp;
		public int phy_atk;
		public int hp;
		public int phy_def;
		public int mgc_def;
	    /// <summary>
		/// desc : 描述
		/// </summary>
		public string describe;
		public int mgc_atk;
		public HaremExp() {}
		public HaremExp CopyData(){
			HaremExp vo = new HaremExp();
			vo.level = this.level;
			vo.exp = this.exp;
			vo.phy_atk = this.phy_atk;
			vo.hp = this.hp;
			vo.phy_def = this.phy_def;
			vo.mgc_def = this.mgc_def;
			vo.describe = this.describe;
			vo.mgc_atk = this.mgc_atk;
			return vo;
		}
	}
}
