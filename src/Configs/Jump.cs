using System;
namespace Configs
{
	/// <summary>
	/// Pairs two store web paths with a MapDesc id.
	/// </summary>
	[System.Serializable]
	public class Jump
	{
	    /// <summary>
		/// desc : ID
		/// </summary>
		public int id;
	    /// <summary>
		/// desc : 跳转国外网页路径
		/// </summary>
		public string GooglePayURL;
	    /// <summary>
		/// desc : 跳转国内网页路径
		/// </summary>
		public string AppStoreURL;
	    /// <summary>
		/// desc : 副本名
		/// </summary>
		public int MapDesc_id;
		public Jump() {}
		/// <summary>
		/// Flat copy of the id, both paths and the map id.
		/// </summary>
		public Jump CopyData(){
			Jump vo = new Jump();
			vo.id = this.id;
			vo.GooglePayURL = this.GooglePayURL;
			vo.AppStoreURL = this.AppStoreURL;
			vo.MapDesc_id = this.MapDesc_id;
			return vo;
		}
	}
}
