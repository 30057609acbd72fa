/*
 * Holds one tip message row: a module and three type strings, a name, the content text and three
 * int content parameters; CopyData returns a new instance with all ten values, sharing the
 * immutable strings with the source.
 */
using System;
namespace Configs
{
    [System.Serializable]
    public class tipmsg
    {
        /* 唯一ID */
		public int tipId;
		
		/* module */
		public string module;
		
		/* type1 */
		public string type1;
		
		/* type2 */
		public string type2;
		
		/* type3 */
		public string type3;
		
		/* 信息名字 */
		public string name;
		
		/* 提示内容 */
		public string content;
		
		/* content_param1 */
		public int param1;
		
		/* content_param2 */
		public int param2;
		
		/* content_param3 */
		public int param3;
		
		/// <summary>
		/// Every string stays null until set, so a fresh instance has no content.
		/// </summary>
		public tipmsg() {}
		public tipmsg CopyData()
		{
		    tipmsg result = new tipmsg();
		    result.tipId = this.tipId;
		    result.module = this.module;
		    result.type1 = this.type1;
		    result.type2 = this.type2;
		    result.type3 = this.type3;
		    result.name = this.name;
		    result.content = this.content;
		    result.param1 = this.param1;
		    result.param2 = this.param2;
		    result.param3 = this.param3;
		    return result;
		}
    }
}
