/*
 * Holds one robot row: ranking, level and score scalars plus four three-slot int arrays. CopyData
 * assigns the scalars, then copies every array element by element into the fresh arrays of a new
 * instance, giving a copy whose arrays can change without touching the source.
 */
using System;
namespace Configs
{
    [System.Serializable]
    public class robot
    {
        /* int */
		public int robotId;
		
		/* 排名 */
		public int rankingId;
		
		/* 名字 */
		public string name;
		
		/* robotLevel */
		public int robotLevel;
		
		/* equiplevel */
		public int equiplevel;
		
		/* score */
		public int score;
		
		/* solo */
		public int solo;
		
		/* cardId */
		public int[] cardId = new int[3];
		
		/* carddisplaylev */
		public int[] carddisplaylev = new int[3];
		
		/* starlevel */
		public int[] starlevel = new int[3];
		
		/* cardlev */
		public int[] cardlev = new int[3];
		
		public robot() {}
		public robot CopyData()
		{
		    robot result = new robot();
		    result.robotId = this.robotId;
		    result.rankingId = this.rankingId;
		    result.name = this.name;
		    result.robotLevel = this.robotLevel;
		    result.equiplevel = this.equiplevel;
		    result.score = this.score;
		    result.solo = this.solo;
		    // Each loop is bounded by the source array's length while the target was created with
		    // length three, so the source arrays must not grow past three elements; shorter ones
		    // leave trailing zeros in the copy.
		    for(int counter1 = 0;counter1 < this.cardId.Length;++counter1)
		    {
		        result.cardId[counter1] = this.cardId[counter1];
		    }
		    
		    for(int counter2 = 0;counter2 < this.carddisplaylev.Length;++counter2)
		    {
		        result.carddisplaylev[counter2] = this.carddisplaylev[counter2];
		    }
		    
		    for(int counter3 = 0;counter3 < this.starlevel.Length;++counter3)
		    {
		        result.starlevel[counter3] = this.starlevel[counter3];
		    }
		    
		    for(int counter4 = 0;counter4 < this.cardlev.Length;++counter4)
		    {
		        result.cardlev[counter4] = this.cardlev[counter4];
		    }
		    
		    return result;
		}
    }
}
