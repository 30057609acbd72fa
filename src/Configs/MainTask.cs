/*
 * Holds one task row: identity and text, a nextid link, a page string, event and parameter
 * integers, exp, gold and yuanbao rewards, two judge values and four-slot item arrays. CopyData
 * copies the scalars by assignment and the arrays slot by slot into the copy's own arrays.
 */
using System;
namespace Configs
{
	[System.Serializable]
	public class MainTask
	{
		public int id;
		public string name;
		public string desc;
		public int nextid;
		public string icon;
		public string gotopage;
		public int eventid;
		public int param1;
		public int param2;
		public int handleparam;
		public int exp;
		public int gold;
		public int yuanbao;
		public int gotojudge;
		public int runtojudge;
		/// <summary>
		/// Both arrays start with four slots. CopyData's loops index them by the source length, so
		/// source arrays must not hold more than four entries.
		/// </summary>
		public int[] itemcnt = new int[4];
		public int[] itemid = new int[4];

		public MainTask() {}
		public MainTask CopyData(){
			MainTask vo = new MainTask();
			vo.id = this.id;
			vo.name = this.name;
			vo.desc = this.desc;
			vo.nextid = this.nextid;
			vo.icon = this.icon;
			vo.gotopage = this.gotopage;
			vo.eventid = this.eventid;
			vo.param1 = this.param1;
			vo.param2 = this.param2;
			vo.handleparam = this.handleparam;
			vo.exp = this.exp;
			vo.gold = this.gold;
			vo.yuanbao = this.yuanbao;
			vo.gotojudge = this.gotojudge;
			vo.runtojudge = this.runtojudge;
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
