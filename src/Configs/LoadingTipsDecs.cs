/*
 * Holds an id and a text string; CopyData returns a new instance with both assigned.
 */
using System;
namespace Configs
{
	[System.Serializable]
	public class LoadingTipsDecs
	{
		public int id;
		public string desc;
		public LoadingTipsDecs() {}
		public LoadingTipsDecs CopyData(){
			LoadingTipsDecs vo = new LoadingTipsDecs();
			vo.id = this.id;
			vo.desc = this.desc;
			return vo;
		}
	}
}
