/*
 * Holds a groupid and a 20-slot dropid array, and CopyData fills a fresh array so the duplicate
 * shares no storage.
 */
namespace Configs
{

	[System.SerializableAttribute]
	public class DropGroup
	{
		public int groupid;
		public int[] dropid = new int[20];
		public DropGroup(){
		}
		public DropGroup CopyData(){
			DropGroup obj = new DropGroup();
			obj.groupid = this.groupid;
			for(int i = 0; i < this.dropid.Length; i++)
			{
				obj.dropid[i] = this.dropid[i];
			}
			return obj;
		}
	}
}
