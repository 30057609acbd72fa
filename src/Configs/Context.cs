/*
 * Holds an ID, a Type and two description strings as one serializable record, and CopyData returns
 * a field-by-field copy.
 */
using UnityEngine;
using System;

namespace Configs
{
	[System.Serializable]
	public class Context
	{
		public int ID;
		public int Type;
		public string Desc;
		public string ContextDesc;
		public Context ()
		{}
		
		public Context CopyData (){
			Context model = new Context ();
			model.ID = this.ID;
			model.Type = this.Type;
			model.Desc = this.Desc;
			model.ContextDesc = this.ContextDesc;
			return model;
		}
	}
}
