/*
 * Maps an id to a drop group id; CopyData returns a new instance with both values.
 */
using System;
namespace Configs
{
	[System.Serializable]
	public class OpenBoxAccDrop
	{
		public int id;
		public int dropgroupid;
		public OpenBoxAccDrop() {}
		public OpenBoxAccDrop CopyData(){
			OpenBoxAccDrop vo = new OpenBoxAccDrop();
			vo.id = this.id;
			vo.dropgroupid = this.dropgroupid;
			return vo;
		}
	}
}
