/*
 * Holds one serializable record with an id, a type, a title, three five-slot int arrays and two
 * five-slot string arrays. CopyData clones the record, giving the clone its own arrays.
 */
using UnityEngine;
using System;

namespace Configs
{
	[System.Serializable]
	public class ChooseCard
	{
		public int id;
		public int type;
		public string title;
		/// <summary>
		/// The three int arrays are declared in the order 3, 2, 1, and CopyData follows the same
		/// order.
		/// </summary>
		public int[] TuijainCard3 = new int[5];
		public int[] TuijainCard2 = new int[5];
		public int[] TuijainCard1 = new int[5];
		public string[] DescOne = new string[5];
		public string[] DescSecond = new string[5];
		public ChooseCard ()
		{}
		
		public ChooseCard CopyData (){
			ChooseCard model = new ChooseCard ();
			model.id = this.id;
			model.type = this.type;
			model.title = this.title;
			for(int i = 0; i < TuijainCard3.Length; i++)
			model.TuijainCard3[i] = this.TuijainCard3[i];
			for(int i = 0; i < TuijainCard2.Length; i++)
			model.TuijainCard2[i] = this.TuijainCard2[i];
			for(int i = 0; i < TuijainCard1.Length; i++)
			model.TuijainCard1[i] = this.TuijainCard1[i];
			// The arrays are separate in the clone, but their elements refer to the same strings.
			// That is harmless because strings are immutable.
			for(int i = 0; i < DescOne.Length; i++)
			model.DescOne[i] = this.DescOne[i];
			for(int i = 0; i < DescSecond.Length; i++)
			model.DescSecond[i] = this.DescSecond[i];
			return model;
		}
	}
}
