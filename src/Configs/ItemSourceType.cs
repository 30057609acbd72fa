/*
 * Holds one source-type row: an int key and five display strings. CopyData assigns each field, and
 * because strings are immutable, the shared references cannot let one copy change the other.
 */
using System;
namespace Configs
{
	[System.Serializable]
	public class ItemSourceType
	{
		public int sourceType;
		public string title;
		public string describe;
		public string iconName;
		public string systemIcon;
		public string systemWord;
		public ItemSourceType() {}
		public ItemSourceType CopyData(){
			ItemSourceType vo = new ItemSourceType();
			vo.sourceType = this.sourceType;
			vo.title = this.title;
			vo.describe = this.describe;
			vo.iconName = this.iconName;
			vo.systemIcon = this.systemIcon;
			vo.systemWord = this.systemWord;
			return vo;
		}
	}
}
