using System;
namespace Configs
{
	/// <summary>
	/// desc : 联赛奖励
	/// </summary>
	[System.Serializable]
	public class LeagueAward
	{
		/// <summary>
		/// League reward row. Each single reward id is paired with a count field that follows it.
		/// </summary>
		public int id;
	    /// <summary>
		/// desc : 海选赛奖励
		/// </summary>
		public int AuditionReward;
	    /// <summary>
		/// desc : 奖励数量
		/// </summary>
		public int ARcount;
	    /// <summary>
		/// desc : 海选赛胜利奖励
		/// </summary>
		public int AuditionWinReward;
	    /// <summary>
		/// desc : 奖励数量
		/// </summary>
		public int Awcont;
	    /// <summary>
		/// desc : 16强奖励
		/// </summary>
		public int ShootOutReward;
	    /// <summary>
		/// desc : 奖励数量
		/// </summary>
		public int SOcount;
	    /// <summary>
		/// desc : 4强奖励
		/// </summary>
		public int TopTwoReward;
	    /// <summary>
		/// desc : 奖励数量
		/// </summary>
		public int TTcount;
	    /// <summary>
		/// desc : 冠亚军奖励
		/// </summary>
		public int TopOneReward;
	    /// <summary>
		/// desc : 奖励数量
		/// </summary>
		public int TOcount;
	    /// <summary>
		/// desc : 预测冠军奖励
		/// </summary>
		public int TopOneBonusBase;
	    /// <summary>
		/// desc : 预测胜利奖励
		/// </summary>
		public int WonAddBonus;
	    /// <summary>
		/// desc : 终结冠军奖励
		/// </summary>
		public int TerminatorRatio;
	    /// <summary>
		/// desc : 冠军奖励
		/// </summary>
		public int TopOneBonus;
	    /// <summary>
		/// desc : 下注奖励
		/// </summary>
		public int BetTopOne;
	    /// <summary>
		/// desc : 下注奖励数量
		/// </summary>
		public int BTcount;
	    /// <summary>
		/// desc : 膜拜道具奖励
		/// </summary>
		public int mobaiitem;
	    /// <summary>
		/// desc : 膜拜道具数量
		/// </summary>
		public int mobaicount;
	    /// <summary>
		/// desc : 群雄榜解锁条件
		/// </summary>
		public int heroleve;
	    /// <summary>
		/// desc : 联赛炼金地图
		/// </summary>
		public int liansaimap;
	    /// <summary>
		/// desc : 炼金地图
		/// </summary>
		public int luxiangmap;
	    /// <summary>
		/// desc : 16强淘汰下架
		/// </summary>
		public int[] Win4item = new int[2];
		/// <summary>
		/// The Win*item and Win*count arrays are paired by index and all fixed at two slots,
		/// matching the copies in CopyData.
		/// </summary>
		public int[] Win16count = new int[2];
		public int[] Win8item = new int[2];
		public int[] Win16item = new int[2];
		public int[] Win32item = new int[2];
		public int[] Win4count = new int[2];
		public int[] Win8count = new int[2];
		/// <summary>
		/// Bcount and Bet are two-slot arrays as well; any longer array throws in CopyData.
		/// </summary>
		public int[] Bcount = new int[2];
		public int[] Win32count = new int[2];
		public int[] Bet = new int[2];
		public LeagueAward() {}
		/// <summary>
		/// Scalars are copied first, then each two-slot array element by element into the fresh
		/// arrays of the new instance. A null array throws NullReferenceException.
		/// </summary>
		public LeagueAward CopyData(){
			LeagueAward vo = new LeagueAward();
			vo.id = this.id;
			vo.AuditionReward = this.AuditionReward;
			vo.ARcount = this.ARcount;
			vo.AuditionWinReward = this.AuditionWinReward;
			vo.Awcont = this.Awcont;
			vo.ShootOutReward = this.ShootOutReward;
			vo.SOcount = this.SOcount;
			vo.TopTwoReward = this.TopTwoReward;
			vo.TTcount = this.TTcount;
			vo.TopOneReward = this.TopOneReward;
			vo.TOcount = this.TOcount;
			vo.TopOneBonusBase = this.TopOneBonusBase;
			vo.WonAddBonus = this.WonAddBonus;
			vo.TerminatorRatio = this.TerminatorRatio;
			vo.TopOneBonus = this.TopOneBonus;
			vo.BetTopOne = this.BetTopOne;
			vo.BTcount = this.BTcount;
			vo.mobaiitem = this.mobaiitem;
			vo.mobaicount = this.mobaicount;
			vo.heroleve = this.heroleve;
			vo.liansaimap = this.liansaimap;
			vo.luxiangmap = this.luxiangmap;
			// The ten loops are independent. Adding an array field needs its own loop here, or the
			// copy keeps zeros.
			for(int i = 0; i < Win4item.Length; i++){
				vo.Win4item[i] = this.Win4item[i];
			}
			for(int i = 0; i < Win16count.Length; i++){
				vo.Win16count[i] = this.Win16count[i];
			}
			for(int i = 0; i < Win8item.Length; i++){
				vo.Win8item[i] = this.Win8item[i];
			}
			for(int i = 0; i < Win16item.Length; i++){
				vo.Win16item[i] = this.Win16item[i];
			}
			for(int i = 0; i < Win32item.Length; i++){
				vo.Win32item[i] = this.Win32item[i];
			}
			for(int i = 0; i < Win4count.Length; i++){
				vo.Win4count[i] = this.Win4count[i];
			}
			for(int i = 0; i < Win8count.Length; i++){
				vo.Win8count[i] = this.Win8count[i];
			}
			for(int i = 0; i < Bcount.Length; i++){
				vo.Bcount[i] = this.Bcount[i];
			}
			for(int i = 0; i < Win32count.Length; i++){
				vo.Win32count[i] = this.Win32count[i];
			}
			for(int i = 0; i < Bet.Length; i++){
				vo.Bet[i] = this.Bet[i];
			}
			return vo;
		}
	}
}
