/*
 * Holds six int fields for one row. CopyData returns a new instance carrying the same six values,
 * and nothing is shared because every field is a value type.
 */
using System;

namespace Configs
{
	[Serializable]
	public class GuildDonate
	{
		public int id;
		public int consumetype;
		public int donatecount;
		public int maxmember;
		public int contribute;
		public int icon;

		public GuildDonate()
		{
		}

		public GuildDonate CopyData()
		{
			GuildDonate pDst = new GuildDonate();

			pDst.id = this.id;
			pDst.consumetype = this.consumetype;
			pDst.donatecount = this.donatecount;
			pDst.maxmember = this.maxmember;
			pDst.contribute = this.contribute;
			pDst.icon = this.icon;

			return pDst;
		}

	}

}
