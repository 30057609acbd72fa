/*
 * Holds one row of display strings, ordering numbers and five small int arrays, and CopyData
 * produces an independent copy of it. Strings are shared by reference, while the four two-entry
 * arrays and the seven-entry week array become new objects filled index by index.
 */
using System;

namespace Configs
{
	[Serializable]
	public class GongChengZhan
	{
		public int id;
		public string name;
		public string desc;
		public string iconClose;
		public string icon;
		public string panelName;
		public int level;
		public int order;
		public int parentID;
		public int tobe;
		public int[] closeMin = new int[2];
		public int[] startMin = new int[2];
		public int[] startHour = new int[2];
		public int[] closeHour = new int[2];
		public int[] week = new int[7];

		public GongChengZhan()
		{
		}

		public GongChengZhan CopyData()
		{
			GongChengZhan pDst = new GongChengZhan();

			pDst.id = this.id;
			pDst.name = this.name;
			pDst.desc = this.desc;
			pDst.iconClose = this.iconClose;
			pDst.icon = this.icon;
			pDst.panelName = this.panelName;
			pDst.level = this.level;
			pDst.order = this.order;
			pDst.parentID = this.parentID;
			pDst.tobe = this.tobe;

			// The four two-entry arrays are copied in a different order from their declaration,
			// which has no effect because each loop touches only its own array.
			for (int i = 0; i < closeMin.Length; i++)
			{
				pDst.closeMin[i] = this.closeMin[i];
			}

			for (int i = 0; i < startMin.Length; i++)
			{
				pDst.startMin[i] = this.startMin[i];
			}

			for (int i = 0; i < startHour.Length; i++)
			{
				pDst.startHour[i] = this.startHour[i];
			}

			for (int i = 0; i < closeHour.Length; i++)
			{
				pDst.closeHour[i] = this.closeHour[i];
			}

			for (int i = 0; i < week.Length; i++)
			{
				pDst.week[i] = this.week[i];
			}

			return pDst;
		}

	}

}
