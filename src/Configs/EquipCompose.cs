/*
 * Holds four ints, itemId, opType, itemNum and dropId, and CopyData returns a separate instance
 * carrying the same values.
 */
namespace Configs
{

	[System.SerializableAttribute]
	public class EquipCompose
	{
		public int itemId;
		public int opType;
		public int itemNum;
		public int dropId;
		public EquipCompose(){
		}
		public EquipCompose CopyData(){
			EquipCompose obj = new EquipCompose();
			obj.itemId = this.itemId;
			obj.opType = this.opType;
			obj.itemNum = this.itemNum;
			obj.dropId = this.dropId;
			return obj;
		}
	}
}
