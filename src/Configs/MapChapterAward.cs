/*
 * Holds one chapter award row of chapter id, type, id and description. All fields are scalars or a
 * string, so CopyData returns an independent copy by plain assignment.
 */
using System;
namespace Configs
{
	/// <summary>
	/// desc : 奖励0时(最后一个)，type为开启图片
	/// </summary>
	[System.Serializable]
	public class MapChapterAward
	{
		public int Chapter_id;
		public int type;
		public int id;
		public string desc;
		public MapChapterAward() {}
		public MapChapterAward CopyData(){
			MapChapterAward vo = new MapChapterAward();
			vo.Chapter_id = this.Chapter_id;
			vo.type = this.type;
			vo.id = this.id;
			vo.desc = this.desc;
			return vo;
		}
	}
}
