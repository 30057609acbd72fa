/*
 * Holds one adjustment row tied to a partner by haremID, with integer stat values, skill and cost
 * fields, and four float rates. Every field is a scalar, so CopyData's straight assignments
 * produce a fully independent copy.
 */
using System;
namespace Configs
{
	[System.Serializable]
	public class HaremSkill
	{
	    /// <summary>
		/// desc : 序号
		/// </summary>
		public int id;
	    /// <summary>
		/// desc : 伙伴表ID
		/// </summary>
		public int haremID;
	    /// <summary>
		/// desc : 调整点
		/// </summary>
		public int point;
		public int phy_atk;
		public int hp;
		public int phy_def;
		public int mgc_def;
		public int skillid;
		public int skilllevel;
		public int cost;
		public int rank;
		public int mgc_atk;
		/// <summary>
		/// These four fields are float while every other number here is int, so they keep
		/// fractional values such as 0.15 that an int field could not hold.
		/// </summary>
		public float cRIRate;
		public float freeCRIRate;
		public float hit;
		public float evade;
		public HaremSkill() {}
		public HaremSkill CopyData(){
			HaremSkill vo = new HaremSkill();
			vo.id = this.id;
			vo.haremID = this.haremID;
			vo.point = this.point;
			vo.phy_atk = this.phy_atk;
			vo.hp = this.hp;
			vo.phy_def = this.phy_def;
			vo.mgc_def = this.mgc_def;
			vo.skillid = this.skillid;
			vo.skilllevel = this.skilllevel;
			vo.cost = this.cost;
			vo.rank = this.rank;
			vo.mgc_atk = this.mgc_atk;
			vo.cRIRate = this.cRIRate;
			vo.freeCRIRate = this.freeCRIRate;
			vo.hit = this.hit;
			vo.evade = this.evade;
			return vo;
		}
	}
}
