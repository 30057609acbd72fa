/*
 * Holds an index, an activity id and a 26-entry int array. CopyData copies the two scalars and
 * then the array entry by entry into a fresh instance.
 */
using System;

namespace Configs
{
	[Serializable]
	public class GodCardBoxBrowseAward
	{
		public int index;
		public int activityid;
		public int[] itemID = new int[26];

		public GodCardBoxBrowseAward()
		{
		}

		public GodCardBoxBrowseAward CopyData()
		{
			GodCardBoxBrowseAward pDst = new GodCardBoxBrowseAward();

			pDst.index = this.index;
			pDst.activityid = this.activityid;

			for (int i = 0; i < itemID.Length; i++)
			{
				pDst.itemID[i] = this.itemID[i];
			}

			return pDst;
		}

	}

}
