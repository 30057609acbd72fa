using System;
namespace Configs
{
	/// <summary>
	/// Level bracket row; itemid and itemcnt pair by index across four slots.
	/// </summary>
	[System.Serializable]
	public class Nanmanruqin
	{
	    /// <summary>
		/// desc : ID
		/// </summary>
		public int id;
	    /// <summary>
		/// desc : 等级下限
		/// </summary>
		public int levelmin;
	    /// <summary>
		/// desc : 等级上限
		/// </summary>
		public int levelmax;
	    /// <summary>
		/// desc : 关卡ID
		/// </summary>
		public int mapid;
	    /// <summary>
		/// desc : 获得道具数量
		/// </summary>
		public int[] itemcnt = new int[4];
	    /// <summary>
		/// desc : 道具ID
		/// </summary>
		public int[] itemid = new int[4];

		public Nanmanruqin() {}
		/// <summary>
		/// Copies the bracket bounds, then both four-slot arrays.
		/// </summary>
		public Nanmanruqin CopyData(){
			Nanmanruqin vo = new Nanmanruqin();
			vo.id = this.id;
			vo.levelmin = this.levelmin;
			vo.levelmax = this.levelmax;
			vo.mapid = this.mapid;
			for(int i = 0; i < itemcnt.Length; i++){
				vo.itemcnt[i] = this.itemcnt[i];
			}
			for(int i = 0; i < itemid.Length; i++){
				vo.itemid[i] = this.itemid[i];
			}
			return vo;
		}
	}
}
