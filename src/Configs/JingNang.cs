/*
 * Holds a row of id, name, skill id, icon names, group id and quality. All fields are scalars or
 * strings, so CopyData's assignments yield an independent copy.
 */
using System;
namespace Configs
{
	[System.Serializable]
	public class JingNang
	{
		public int id;
		public string name;
		public int skillId;
		public string icon;
		public int groupid;
		public int quality;
		public string circleIcon;
		public JingNang() {}
		public JingNang CopyData(){
			JingNang vo = new JingNang();
			vo.id = this.id;
			vo.name = this.name;
			vo.skillId = this.skillId;
			vo.icon = this.icon;
			vo.groupid = this.groupid;
			vo.quality = this.quality;
			vo.circleIcon = this.circleIcon;
			return vo;
		}
	}
}
