/*
 * Holds one notice row: id, text, font size, a title string, an sbyte type code, and int
 * startYear, startMonth, startDay and limitedDay fields. All fields are scalars or strings, so
 * CopyData's assignments yield an independent copy.
 */
using System;
namespace Configs
{
	[System.Serializable]
	public class Notice
	{
		public int noticeID;
		public string noticeDesc;
		public int fontSize;
		public string belongTitle;
		public sbyte belongType;
		public int startYear;
		public int startMonth;
		public int startDay;
		public int limitedDay;

		public Notice() {}
		public Notice CopyData(){
			Notice vo = new Notice();
			vo.noticeID = this.noticeID;
			vo.noticeDesc = this.noticeDesc;
			vo.fontSize = this.fontSize;
			vo.belongTitle = this.belongTitle;
			vo.belongType = this.belongType;
			vo.startYear = this.startYear;
			vo.startMonth = this.startMonth;
			vo.startDay = this.startDay;
			vo.limitedDay = this.limitedDay;
			return vo;
		}
	}
}
