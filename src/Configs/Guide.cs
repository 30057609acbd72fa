/*
 * Holds one row of step data as numbers and strings, plus three nested two-value enums. CopyData
 * copies the eighteen fields into a new instance by plain assignment.
 */
using System;

namespace Configs
{
	[Serializable]
	public class Guide
	{
		/// <summary>
		/// Members get the implicit values 0 and 1; nothing in this class converts between these
		/// enums and the sbyte fields below, which are copied as raw numbers.
		/// </summary>
		public enum WndTypeEnum
		{
			DIALOG,
			PANEL,
			
		}

		public enum CanShowPicEnum
		{
			YES,
			NO,
			
		}

		public enum PicPositonEnum
		{
			LEFT,
			RIGHT,
			
		}

		public int id;
		public int Level;
		public int Step;
		public sbyte WndType;
		public string Wnd;
		public string Control;
		public int OpenNewID;
		public int MapId;
		public string Animation;
		public sbyte CanShowPic;
		public sbyte PicPositon;
		public string Text;
		public int GuideId;
		public string desc;
		public int FrontStoryId;
		public int BehindStoryId;
		public int AgainId;
		public int speechID;

		public Guide()
		{
		}

		public Guide CopyData()
		{
			Guide pDst = new Guide();

			pDst.id = this.id;
			pDst.Level = this.Level;
			pDst.Step = this.Step;
			pDst.WndType = this.WndType;
			pDst.Wnd = this.Wnd;
			pDst.Control = this.Control;
			pDst.OpenNewID = this.OpenNewID;
			pDst.MapId = this.MapId;
			pDst.Animation = this.Animation;
			pDst.CanShowPic = this.CanShowPic;
			pDst.PicPositon = this.PicPositon;
			pDst.Text = this.Text;
			pDst.GuideId = this.GuideId;
			pDst.desc = this.desc;
			pDst.FrontStoryId = this.FrontStoryId;
			pDst.BehindStoryId = this.BehindStoryId;
			pDst.AgainId = this.AgainId;
			pDst.speechID = this.speechID;

			return pDst;
		}

	}

}
