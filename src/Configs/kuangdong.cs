/*
 * Holds one seat row with scalar fields and two fixed four-slot int arrays; CopyData assigns the
 * scalars and then copies each array element into arrays the new instance allocated itself, so the
 * copy shares no array with the source.
 */
using System;
namespace Configs
{
    [System.Serializable]
    public class kuangdong
    {
        /* id */
		public int Id;
		
		/* 第几页 */
		public int Page;
		
		/* 席位产物类型 */
		public int Type;
		
		/* 席位品质 */
		public int Qualiy;
		
		/* 邻居公会/私人公会加成类型 */
		public int GuildAdd;
		
		/* 是否能够使用公会加成 */
		public int IsGuild;
		
		/* 席位ID */
		public int seatID;
		
		/* 席位等级 */
		public int TypeLevel;
		
		/* rowNum */
		public string robotID;
		
		/* 席位名称 */
		public string seatName;
		
		/* 开出物icon */
		public string ItemID_0Icon;
		
		/* 开出物数量 */
		public int[] ItemID = new int[4];
		
		/* 各种品质的概率 */
		public int[] Num = new int[4];
		
		public kuangdong() {}
		public kuangdong CopyData()
		{
		    kuangdong result = new kuangdong();
		    result.Id = this.Id;
		    result.Page = this.Page;
		    result.Type = this.Type;
		    result.Qualiy = this.Qualiy;
		    result.GuildAdd = this.GuildAdd;
		    result.IsGuild = this.IsGuild;
		    result.seatID = this.seatID;
		    result.TypeLevel = this.TypeLevel;
		    result.robotID = this.robotID;
		    result.seatName = this.seatName;
		    result.ItemID_0Icon = this.ItemID_0Icon;
		    // The loop runs to the source length but writes into the copy's length-4 array, so a
		    // source array longer than four would throw IndexOutOfRangeException, and a shorter
		    // one leaves the extra slots zero.
		    for(int counter1 = 0;counter1 < this.ItemID.Length;++counter1)
		    {
		        result.ItemID[counter1] = this.ItemID[counter1];
		    }
		    
		    for(int counter2 = 0;counter2 < this.Num.Length;++counter2)
		    {
		        result.Num[counter2] = this.Num[counter2];
		    }
		    return result;
		}
    }
}
