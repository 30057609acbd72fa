/*
 * Holds an itemId, an opType and a four-slot param array; CopyData copies the two ints and each
 * param slot into a fresh instance.
 */
namespace Configs
{

	[System.SerializableAttribute]
	public class FunctionItemConfig
	{
		public int itemId;
		public int opType;
		public int[] param = new int[4];
		public FunctionItemConfig(){
		}
		public FunctionItemConfig CopyData(){
			FunctionItemConfig obj = new FunctionItemConfig();
			obj.itemId = this.itemId;
			obj.opType = this.opType;
			for(int i = 0; i < this.param.Length; i++)
			{
				obj.param[i] = this.param[i];
			}
			return obj;
		}
	}
}
