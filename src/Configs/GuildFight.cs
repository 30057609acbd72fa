/*
 * Holds one row with a name, an icon, coordinates and two three-entry int arrays. CopyData assigns
 * the scalars and strings, then copies PrizeID and PrizeNum index by index so the new instance
 * owns its arrays.
 */
using System;

namespace Configs
{
	[Serializable]
	public class GuildFight
	{
		public int ID;
		public int CityLevel;
		public string CityName;
		public string CityIcon;
		public int Level;
		public int Xaxis;
		public int Yaxis;
		public int[] PrizeID = new int[3];
		public int[] PrizeNum = new int[3];

		public GuildFight()
		{
		}

		public GuildFight CopyData()
		{
			GuildFight pDst = new GuildFight();

			pDst.ID = this.ID;
			pDst.CityLevel = this.CityLevel;
			pDst.CityName = this.CityName;
			pDst.CityIcon = this.CityIcon;
			pDst.Level = this.Level;
			pDst.Xaxis = this.Xaxis;
			pDst.Yaxis = this.Yaxis;

			for (int i = 0; i < PrizeID.Length; i++)
			{
				pDst.PrizeID[i] = this.PrizeID[i];
			}

			for (int i = 0; i < PrizeNum.Length; i++)
			{
				pDst.PrizeNum[i] = this.PrizeNum[i];
			}

			return pDst;
		}

	}

}
