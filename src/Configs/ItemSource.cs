/*
 * Holds an id, a source id and two ten-slot int arrays. CopyData gives the copy fresh arrays and
 * fills them element by element, so the two instances never share an array.
 */
using System;
namespace Configs
{
	[System.Serializable]
	public class ItemSource
	{
		public int id;
		public int sourceId;
		public int[] sourceType = new int[10];
		public int[] param = new int[10];

		public ItemSource() {}
		public ItemSource CopyData(){
			ItemSource vo = new ItemSource();
			vo.id = this.id;
			vo.sourceId = this.sourceId;
			for(int i = 0; i < sourceType.Length; i++){
				vo.sourceType[i] = this.sourceType[i];
			}
			for(int i = 0; i < param.Length; i++){
				vo.param[i] = this.param[i];
			}
			return vo;
		}
	}
}
