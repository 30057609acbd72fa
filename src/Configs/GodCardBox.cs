/*
 * Holds one row of ids, a score and two six-entry int arrays. CopyData rebuilds it field by field
 * into a new instance whose arrays are new objects filled by index.
 */
using System;

namespace Configs
{
	[Serializable]
	public class GodCardBox
	{
		public int index;
		public int id;
		public int activityid;
		public int score;
		public int[] itemID = new int[6];
		public int[] number = new int[6];

		public GodCardBox()
		{
		}

		public GodCardBox CopyData()
		{
			GodCardBox pDst = new GodCardBox();

			pDst.index = this.index;
			pDst.id = this.id;
			pDst.activityid = this.activityid;
			pDst.score = this.score;

			for (int i = 0; i < itemID.Length; i++)
			{
				pDst.itemID[i] = this.itemID[i];
			}

			for (int i = 0; i < number.Length; i++)
			{
				pDst.number[i] = this.number[i];
			}

			return pDst;
		}

	}

}
