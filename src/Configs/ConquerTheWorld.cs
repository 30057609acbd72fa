/*
 * Holds one serializable record with an iD, a name, an OpenLevel and five int arrays. CopyData
 * clones the record, giving the clone its own arrays.
 */
using UnityEngine;
using System;

namespace Configs
{
	[System.Serializable]
	public class ConquerTheWorld
	{
		public int iD;
		public string name;
		public int OpenLevel;
		/// <summary>
		/// time, libao, map and win have eight slots each, and item has five. CopyData copies each
		/// array over its own length into the clone's arrays of the same initial sizes.
		/// </summary>
		public int[] time = new int[8];
		public int[] item = new int[5];
		public int[] libao = new int[8];
		public int[] map = new int[8];
		public int[] win = new int[8];
		public ConquerTheWorld ()
		{}
		
		public ConquerTheWorld CopyData (){
			ConquerTheWorld model = new ConquerTheWorld ();
			model.iD = this.iD;
			model.name = this.name;
			model.OpenLevel = this.OpenLevel;
			for(int i = 0; i < time.Length; i++)
			model.time[i] = this.time[i];
			for(int i = 0; i < item.Length; i++)
			model.item[i] = this.item[i];
			for(int i = 0; i < libao.Length; i++)
			model.libao[i] = this.libao[i];
			for(int i = 0; i < map.Length; i++)
			model.map[i] = this.map[i];
			for(int i = 0; i < win.Length; i++)
			model.win[i] = this.win[i];
			return model;
		}
	}
}
