/*
 * Holds an id with a five-slot awarditem array and a twenty-slot mapid array; CopyData copies both
 * element by element into the new instance's own arrays, so a source array longer than its default
 * size would throw.
 */
using System;
namespace Configs
{
    [System.Serializable]
    public class zhengzhantianxia
    {
        /* ID */
		public int id;
		
		/* airti */
		public int[] awarditem = new int[5];
		
		/* mapid */
		public int[] mapid = new int[20];
		
		public zhengzhantianxia() {}
		public zhengzhantianxia CopyData()
		{
		    zhengzhantianxia result = new zhengzhantianxia();
		    result.id = this.id;
		    for(int counter1 = 0;counter1 < this.awarditem.Length;++counter1)
		    {
		        result.awarditem[counter1] = this.awarditem[counter1];
		    }
		    
		    for(int counter2 = 0;counter2 < this.mapid.Length;++counter2)
		    {
		        result.mapid[counter2] = this.mapid[counter2];
		    }
		    
		    return result;
		}
    }
}
