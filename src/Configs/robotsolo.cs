/*
 * Holds one robot row like the robot class but without score, solo or carddisplaylev, keeping
 * three three-slot int arrays; CopyData returns a new instance with its own arrays filled element
 * by element.
 */
using System;
namespace Configs
{
    [System.Serializable]
    public class robotsolo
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
		
		/* cardId */
		public int[] cardId = new int[3];
		
		/* starlevel */
		public int[] starlevel = new int[3];
		
		/* cardlev */
		public int[] cardlev = new int[3];
		
		public robotsolo() {}
		public robotsolo CopyData()
		{
		    robotsolo result = new robotsolo();
		    result.robotId = this.robotId;
		    result.rankingId = this.rankingId;
		    result.name = this.name;
		    result.robotLevel = this.robotLevel;
		    result.equiplevel = this.equiplevel;
		    // Copying elements instead of assigning the array reference keeps the arrays separate,
		    // so writing result.cardId[0] later leaves this.cardId[0] unchanged.
		    for(int counter1 = 0;counter1 < this.cardId.Length;++counter1)
		    {
		        result.cardId[counter1] = this.cardId[counter1];
		    }
		    
		    for(int counter2 = 0;counter2 < this.starlevel.Length;++counter2)
		    {
		        result.starlevel[counter2] = this.starlevel[counter2];
		    }
		    
		    for(int counter3 = 0;counter3 < this.cardlev.Length;++counter3)
		    {
		        result.cardlev[counter3] = this.cardlev[counter3];
		    }
		    
		    return result;
		}
    }
}
