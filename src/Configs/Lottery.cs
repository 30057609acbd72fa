/*
 * Holds one lottery row: id, group, name and description text, dropid and dropcnt, and scale and
 * broadcast integers. CopyData copies these one field at a time.
 */
using System;
namespace Configs
{
	[System.Serializable]
	public class Lottery
	{
		public int id;
		public int group;
		public string name;
		public string desc;
		public int dropid;
		public int dropcnt;
		public int scale;
		public int broadcast;
		public Lottery() {}
		public Lottery CopyData(){
			Lottery vo = new Lottery();
			vo.id = this.id;
			vo.group = this.group;
			vo.name = this.name;
			vo.desc = this.desc;
			vo.dropid = this.dropid;
			vo.dropcnt = this.dropcnt;
			vo.scale = this.scale;
			vo.broadcast = this.broadcast;
			return vo;
		}
	}
}
