/*
 * Holds a bundle row: five min/max integer pairs, a function name string, an autoopen value and
 * five-slot itemcnt and itemid arrays. CopyData assigns the scalars by name and fills new arrays
 * slot by slot.
 */
using System;
namespace Configs
{
	[System.Serializable]
	public class Libao
	{
		public int id;
		/// <summary>
		/// These pairs are separate fields suffixed 0 to 4 rather than an array. Adding a sixth
		/// pair therefore needs a new field pair plus matching lines in CopyData.
		/// </summary>
		public int itemmin0;
		public int itemmax0;
		public int itemmin1;
		public int itemmax1;
		public int itemmin2;
		public int itemmax2;
		public int itemmin3;
		public int itemmax3;
		public int itemmin4;
		public int itemmax4;
		public string functionname;
		public int autoopen;
		public int[] itemcnt = new int[5];
		public int[] itemid = new int[5];

		public Libao() {}
		public Libao CopyData(){
			Libao vo = new Libao();
			vo.id = this.id;
			vo.itemmin0 = this.itemmin0;
			vo.itemmax0 = this.itemmax0;
			vo.itemmin1 = this.itemmin1;
			vo.itemmax1 = this.itemmax1;
			vo.itemmin2 = this.itemmin2;
			vo.itemmax2 = this.itemmax2;
			vo.itemmin3 = this.itemmin3;
			vo.itemmax3 = this.itemmax3;
			vo.itemmin4 = this.itemmin4;
			vo.itemmax4 = this.itemmax4;
			vo.functionname = this.functionname;
			vo.autoopen = this.autoopen;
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
