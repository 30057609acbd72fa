/*
 * Holds a record that starts with quality rather than an id and pairs three int rate fields with
 * three description strings.
 */
namespace Configs
{

	[System.SerializableAttribute]
	public class DuobaoRate
	{
		public int quality;
		public int fakerate;
		public System.String desc1;
		public int playerrate;
		public System.String desc2;
		public int playerrate_high;
		public System.String desc3;
		public DuobaoRate(){
		}
		/// <summary>
		/// Copies the ints by value and shares the immutable string references.
		/// </summary>
		public DuobaoRate CopyData(){
			DuobaoRate obj = new DuobaoRate();
			obj.quality = this.quality;
			obj.fakerate = this.fakerate;
			obj.desc1 = this.desc1;
			obj.playerrate = this.playerrate;
			obj.desc2 = this.desc2;
			obj.playerrate_high = this.playerrate_high;
			obj.desc3 = this.desc3;
			return obj;
		}
	}
}
