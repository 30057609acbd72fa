using UnityEngine;

namespace RENNOTIA
{
	/// <summary>
	/// Floating Point 轉為 Long 的小數點轉換
	/// </summary>
	public partial class SGMath
	{
		/// <summary>
		/// Fractions are stored scaled by 10000, so 1.5 becomes 15000.
		/// </summary>
		public const int iPointUnit = 10000;	// 小數點轉換
		/// <summary>
		/// Must stay equal to iPointUnit; long form avoids int overflow.
		/// </summary>
		public const long lPointUnit = 10000L;	// 小數點轉換
		public const int iFramesPerSecond = 17;	//每秒17frame
		const int iSqrtInit = 100000;			// 開根號初值
	}
}
