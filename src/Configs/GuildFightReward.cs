/*
 * Holds an ID, a Process value and two three-entry int arrays; CopyData returns a new instance
 * with the same values and freshly filled arrays.
 */
using System;

namespace Configs
{
	[Serializable]
	public class GuildFightReward
	{
		public int ID;
		public int Process;
		public int[] item = new int[3];
		public int[] itemcnt = new int[3];

		public GuildFightReward()
		{
		}

		public GuildFightReward CopyData()
		{
			GuildFightReward pDst = new GuildFightReward();

			pDst.ID = this.ID;
			pDst.Process = this.Process;

			for (int i = 0; i < item.Length; i++)
			{
				pDst.item[i] = this.item[i];
			}

			for (int i = 0; i < itemcnt.Length; i++)
			{
				pDst.itemcnt[i] = this.itemcnt[i];
			}

			return pDst;
		}

	}

}
