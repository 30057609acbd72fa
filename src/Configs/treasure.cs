/*
 * Holds one map and difficulty entry with a time limit in seconds and four three-slot int arrays
 * for boxes, buffs and times; CopyData gives a new instance whose arrays are separate copies
 * filled element by element.
 */
using System;
namespace Configs
{
    [System.Serializable]
    public class treasure
    {
        /* mapid */
		public int mapid;
		
		/* 难度 */
		public int dif_id;
		
		/* 限时，单位为秒 */
		public int timeLimit;
		
		/* box */
		public int[] boxvalue = new int[3];
		
		/* 宝箱buff */
		public int[] enterBuff = new int[3];
		
		/* enterTimeInSeconds */
		public int[] beTime = new int[3];
		
		/* boxid */
		public int[] boxid = new int[3];
		
		public treasure() {}
		public treasure CopyData()
		{
		    treasure result = new treasure();
		    result.mapid = this.mapid;
		    result.dif_id = this.dif_id;
		    result.timeLimit = this.timeLimit;
		    // Each loop copies up to the source length into a three-slot target, so source arrays
		    // must stay at three or fewer elements.
		    for(int counter1 = 0;counter1 < this.boxvalue.Length;++counter1)
		    {
		        result.boxvalue[counter1] = this.boxvalue[counter1];
		    }
		    
		    for(int counter2 = 0;counter2 < this.enterBuff.Length;++counter2)
		    {
		        result.enterBuff[counter2] = this.enterBuff[counter2];
		    }
		    
		    for(int counter3 = 0;counter3 < this.beTime.Length;++counter3)
		    {
		        result.beTime[counter3] = this.beTime[counter3];
		    }
		    
		    for(int counter4 = 0;counter4 < this.boxid.Length;++counter4)
		    {
		        result.boxid[counter4] = this.boxid[counter4];
		    }
		    
		    return result;
		}
    }
}
