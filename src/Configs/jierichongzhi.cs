/*
 * Holds one row of a config table as public fields; CopyData builds a fresh instance and assigns
 * every field from this one, so later edits to the copy leave the source row untouched.
 */
using System;
namespace Configs
{
    [System.Serializable]
    public class jierichongzhi
    {
        /* 档次 */
		public int id;
		
		/* 活动类型ID */
		public int activityid;
		
		/* 描述 */
		public string desc;
		
		/* 货币类型*/
		public int tp;
		
		/* 元宝数 */
		public int yuanbao;
		
		/* 礼包物品 */
		public int libaoitem;
		
		public jierichongzhi() {}
		public jierichongzhi CopyData()
		{
		    jierichongzhi result = new jierichongzhi();
		    result.id = this.id;
		    result.activityid = this.activityid;
		    result.desc = this.desc;
		    result.tp = this.tp;
		    result.yuanbao = this.yuanbao;
		    result.libaoitem = this.libaoitem;
		    return result;
		}
    }
}
