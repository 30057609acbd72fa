/*
 * Holds a level reward row: id, name, show value, icon and level, plus five-slot itemcnt and
 * itemid arrays. CopyData copies both arrays element-wise into the copy's own arrays, so editing
 * one instance's slots leaves the other untouched.
 */
using System;
namespace Configs
{
	[System.Serializable]
	public class Levelprize
	{
		public int id;
		public string name;
		public int show;
		public string icon;
		public int level;
		public int[] itemcnt = new int[5];
		public int[] itemid = new int[5];

		public Levelprize() {}
		public Levelprize CopyData(){
			Levelprize vo = new Levelprize();
			vo.id = this.id;
			vo.name = this.name;
			vo.show = this.show;
			vo.icon = this.icon;
			vo.level = this.level;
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
