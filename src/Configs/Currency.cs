/*
 * Holds one currency record in three public fields and duplicates it field by field through
 * CopyData.
 */
namespace Configs
{

	[System.SerializableAttribute]
	public class Currency
	{
		public int ID;
		public System.String ValueName;
		public int StoreID;
		public Currency(){
		}
		public Currency CopyData(){
			Currency obj = new Currency();
			obj.ID = this.ID;
			obj.ValueName = this.ValueName;
			obj.StoreID = this.StoreID;
			return obj;
		}
	}
}
