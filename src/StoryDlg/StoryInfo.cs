/*
 * Holds data for one story dialog: its ID, name, dialog type, default interval and ordered list of
 * items. Each item carries a speaker, left and right portrait image names with atlases, the spoken
 * words and its own interval.
 */
using System.Collections.Generic;
namespace StoryDlg
{
	public class StoryDlgInfo
	{
		public int ID;

		public string StoryName = string.Empty;

		public StoryDlgPanel.StoryDlgType DlgType;

		public float IntervalTime = 1f;

		/// <summary>
		/// Starts empty and is never null unless replaced, so callers can iterate without a check.
		/// </summary>
		public List<StoryDlgItem> StoryItems = new List<StoryDlgItem>();
	}
	public class StoryDlgItem
	{
		public int Number;

		public string SpeakerName;

		public string ImageLeftAtlas;

		public string ImageLeft;

		public string ImageLeftBig;

		public string ImageLeftSmall;

		public string ImageRightAtlas;

		public string ImageRight;

		public string ImageRightBig;

		public string ImageRightSmall;

		public string Words;

		public float IntervalTime = 1f;
	}
}
