/*
 * Holds only an id; CopyData returns a new instance carrying it.
 */
using System;
namespace Configs
{
	[System.Serializable]
	public class OpenBoxBroadcast
	{
		public int id;
		public OpenBoxBroadcast() {}
		public OpenBoxBroadcast CopyData(){
			OpenBoxBroadcast vo = new OpenBoxBroadcast();
			vo.id = this.id;
			return vo;
		}
	}
}
