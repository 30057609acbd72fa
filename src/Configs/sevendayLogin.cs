/*
 * Holds one login-reward row of four fields; CopyData returns a new instance with the same id,
 * name, class_type and reward values.
 */
using System;
namespace Configs
{
    [System.Serializable]
    public class sevendayLogin
    {
        /* 编号 */
		public int id;
		
		/* 名字 */
		public string name;
		
		/* 活动类型 */
		public int class_type;
		
		/* 奖励 */
		public int reward;
		
		public sevendayLogin() {}
		public sevendayLogin CopyData()
		{
		    sevendayLogin result = new sevendayLogin();
		    result.id = this.id;
		    result.name = this.name;
		    result.class_type = this.class_type;
		    result.reward = this.reward;
		    return result;
		}
    }
}
