/*
 * Holds one row of level data as ints and strings with no arrays, so CopyData is a straight
 * field-by-field assignment into a new instance. The copy's string fields point at the same text
 * as the source's, and that text cannot change in place.
 */
using System;

namespace Configs
{
	[Serializable]
	public class GuildLevel
	{
		public int level;
		public int maxmember;
		public int contribute;
		public string icon;
		public int bossId;
		public string prize;
		public int bossHP;
		public int bossMapId;
		public string bossName;
		public string bossIcon;
		public string bossEffect;

		public GuildLevel()
		{
		}

		public GuildLevel CopyData()
		{
			GuildLevel pDst = new GuildLevel();

			pDst.level = this.level;
			pDst.maxmember = this.maxmember;
			pDst.contribute = this.contribute;
			pDst.icon = this.icon;
			pDst.bossId = this.bossId;
			pDst.prize = this.prize;
			pDst.bossHP = this.bossHP;
			pDst.bossMapId = this.bossMapId;
			pDst.bossName = this.bossName;
			pDst.bossIcon = this.bossIcon;
			pDst.bossEffect = this.bossEffect;

			return pDst;
		}

	}

}
