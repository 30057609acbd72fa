/*
 * Holds an id, jifenmin, jifenmax and two five-entry int arrays. CopyData assigns the scalars and
 * copies itemcnt and itemid entry by entry into a new instance.
 */
using System;

namespace Configs
{
	[Serializable]
	public class GuildFightprize
	{
		public int id;
		public int jifenmin;
		public int jifenmax;
		public int[] itemcnt = new int[5];
		public int[] itemid = new int[5];

		public GuildFightprize()
		{
		}

		public GuildFightprize CopyData()
		{
			GuildFightprize pDst = new GuildFightprize();

			pDst.id = this.id;
			pDst.jifenmin = this.jifenmin;
			pDst.jifenmax = this.jifenmax;

			for (int i = 0; i < itemcnt.Length; i++)
			{
				pDst.itemcnt[i] = this.itemcnt[i];
			}

			for (int i = 0; i < itemid.Length; i++)
			{
				pDst.itemid[i] = this.itemid[i];
			}

			return pDst;
		}

	}

}
