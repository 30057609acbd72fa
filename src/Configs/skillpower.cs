/*
 * Pairs a skill id with the power a standard cast adds; CopyData returns a new instance with both
 * values.
 */
using System;
namespace Configs
{
    [System.Serializable]
    public class skillpower
    {
        /* skillid */
		public int skillid;
		
		/* 标准施法添加能量 */
		public int power;
		
		public skillpower() {}
		public skillpower CopyData()
		{
		    skillpower result = new skillpower();
		    result.skillid = this.skillid;
		    result.power = this.power;
		    return result;
		}
    }
}
