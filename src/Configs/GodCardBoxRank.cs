/*
 * Holds a row with index, id, activity id, start and end values plus paired six-entry itemID and
 * number arrays. CopyData returns a new instance with equal scalars and its own arrays filled
 * index by index.
 */
using System;

namespace Configs
{
	[Serializable]
	public class GodCardBoxRank
	{
		public int index;
		public int id;
		public int activityid;
		public int start;
		public int end;
		public int[] itemID = new int[6];
		public int[] number = new int[6];

		public GodCardBoxRank()
		{
		}

		public GodCardBoxRank CopyData()
		{
			GodCardBoxRank pDst = new GodCardBoxRank();

			pDst.index = this.index;
			pDst.id = this.id;
			pDst.activityid = this.activityid;
			pDst.start = this.start;
			pDst.end = this.end;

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
