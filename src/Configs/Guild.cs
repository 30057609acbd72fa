/*
 * Holds one row of guild settings: scalar ints, a string and six three-entry int arrays. CopyData
 * assigns the scalars and the string, then fills the new instance's arrays index by index, so the
 * copy shares no array with the source.
 */
using System;

namespace Configs
{
	[Serializable]
	public class Guild
	{
		public int id;
		public int createuseyuanbao;
		public int maxlogcount;
		public int joinlevel;
		public int createlevel;
		public int initialboom;
		public int maxlevel;
		public int minboom;
		public int leftcd;
		public int boss_resetday;
		public string GuildGuizhe;
		/// <summary>
		/// Six arrays of three entries each; they are declared together but copied in separate
		/// loops, so changing one initializer length changes only that array's copy.
		/// </summary>
		public int[] icon = new int[3];
		public int[] bossPrice = new int[3];
		public int[] consumetype = new int[3];
		public int[] maxmember = new int[3];
		public int[] type = new int[3];
		public int[] donatecount = new int[3];
		public int bossCd;
		public int bossLastPrice;
		public int clearCdMoney;
		public int GuildBossLevel;
		public int bossmaxmember;
		public int bossicon;

		public Guild()
		{
		}

		public Guild CopyData()
		{
			Guild pDst = new Guild();

			pDst.id = this.id;
			pDst.createuseyuanbao = this.createuseyuanbao;
			pDst.maxlogcount = this.maxlogcount;
			pDst.joinlevel = this.joinlevel;
			pDst.createlevel = this.createlevel;
			pDst.initialboom = this.initialboom;
			pDst.maxlevel = this.maxlevel;
			pDst.minboom = this.minboom;
			pDst.leftcd = this.leftcd;
			pDst.boss_resetday = this.boss_resetday;
			pDst.GuildGuizhe = this.GuildGuizhe;
			pDst.bossCd = this.bossCd;
			pDst.bossLastPrice = this.bossLastPrice;
			pDst.clearCdMoney = this.clearCdMoney;
			pDst.GuildBossLevel = this.GuildBossLevel;
			pDst.bossmaxmember = this.bossmaxmember;
			pDst.bossicon = this.bossicon;

			// Each loop runs to the source array's length, so a source array longer than three
			// entries would make the write into the copy's three-entry array throw
			// IndexOutOfRangeException.
			for (int i = 0; i < icon.Length; i++)
			{
				pDst.icon[i] = this.icon[i];
			}

			for (int i = 0; i < bossPrice.Length; i++)
			{
				pDst.bossPrice[i] = this.bossPrice[i];
			}

			for (int i = 0; i < consumetype.Length; i++)
			{
				pDst.consumetype[i] = this.consumetype[i];
			}

			for (int i = 0; i < maxmember.Length; i++)
			{
				pDst.maxmember[i] = this.maxmember[i];
			}

			for (int i = 0; i < type.Length; i++)
			{
				pDst.type[i] = this.type[i];
			}

			for (int i = 0; i < donatecount.Length; i++)
			{
				pDst.donatecount[i] = this.donatecount[i];
			}

			return pDst;
		}

	}

}
