/*
 * Holds one serializable record with an id, three ints star_0 to star_2, and, for each star index,
 * a three-slot item id array and a three-slot item count array. CopyData clones the record with
 * separate arrays.
 */
using UnityEngine;
using System;

namespace Configs
{
	[System.Serializable]
	public class ChapterAward
	{
		public int id;
		public int star_0;
		public int star_1;
		public int star_2;
		public int[] star0itemid = new int[3];
		public int[] star0itemcnt = new int[3];
		public int[] star1itemid = new int[3];
		/// <summary>
		/// The arrays are declared out of star order, with star2itemcnt placed before star2itemid
		/// and star1itemcnt. Match them by name, not by position.
		/// </summary>
		public int[] star2itemcnt = new int[3];
		public int[] star2itemid = new int[3];
		public int[] star1itemcnt = new int[3];
		public ChapterAward ()
		{}
		
		public ChapterAward CopyData (){
			ChapterAward model = new ChapterAward ();
			model.id = this.id;
			model.star_0 = this.star_0;
			model.star_1 = this.star_1;
			model.star_2 = this.star_2;
			// Each loop copies all three slots into the clone's own arrays, so editing one
			// instance's array elements leaves the other unchanged.
			for(int i = 0; i < star0itemid.Length; i++)
			model.star0itemid[i] = this.star0itemid[i];
			for(int i = 0; i < star0itemcnt.Length; i++)
			model.star0itemcnt[i] = this.star0itemcnt[i];
			for(int i = 0; i < star1itemid.Length; i++)
			model.star1itemid[i] = this.star1itemid[i];
			for(int i = 0; i < star2itemcnt.Length; i++)
			model.star2itemcnt[i] = this.star2itemcnt[i];
			for(int i = 0; i < star2itemid.Length; i++)
			model.star2itemid[i] = this.star2itemid[i];
			for(int i = 0; i < star1itemcnt.Length; i++)
			model.star1itemcnt[i] = this.star1itemcnt[i];
			return model;
		}
	}
}
