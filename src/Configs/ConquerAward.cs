/*
 * Holds one serializable record with an id, rank1 and rank2, a float peryuanbao, two numbered item
 * id and count pairs, and a ConquerHonor string. CopyData returns a field-by-field copy.
 */
using UnityEngine;
using System;

namespace Configs
{
	[System.Serializable]
	public class ConquerAward
	{
		public int id;
		public int rank1;
		public int rank2;
		public float peryuanbao;
		/// <summary>
		/// The numbered pairs are plain fields, not arrays, so a third pair would need two new
		/// fields and two new lines in CopyData.
		/// </summary>
		public int weekitemid1;
		public int weekitemcount1;
		public int weekitemid2;
		public int weekitemcount2;
		public string ConquerHonor;
		public ConquerAward ()
		{}
		
		public ConquerAward CopyData (){
			ConquerAward model = new ConquerAward ();
			model.id = this.id;
			model.rank1 = this.rank1;
			model.rank2 = this.rank2;
			model.peryuanbao = this.peryuanbao;
			model.weekitemid1 = this.weekitemid1;
			model.weekitemcount1 = this.weekitemcount1;
			model.weekitemid2 = this.weekitemid2;
			model.weekitemcount2 = this.weekitemcount2;
			model.ConquerHonor = this.ConquerHonor;
			return model;
		}
	}
}
