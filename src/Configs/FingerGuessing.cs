/*
 * Holds twelve int settings, npcicon and npcname, and two five-slot arrays, dialogue strings and
 * dialogSpeechID ints. CopyData copies the scalars and fills the copy's own arrays.
 */
namespace Configs
{

	[System.SerializableAttribute]
	public class FingerGuessing
	{
		public int id;
		public int win;
		public int tie;
		public int fail;
		public int always_wins;
		public int gemaward;
		public int numb;
		public int tieward;
		public int mincount;
		public int minprobability;
		public int maxcount;
		public int maxprobability;
		public System.String npcicon;
		public System.String npcname;
		/// <summary>
		/// Both arrays get five slots per instance; dialogue starts as five null references until
		/// filled.
		/// </summary>
		public System.String[] dialogue = new System.String[5];
		public int[] dialogSpeechID = new int[5];
		public FingerGuessing(){
		}
		public FingerGuessing CopyData(){
			FingerGuessing obj = new FingerGuessing();
			obj.id = this.id;
			obj.win = this.win;
			obj.tie = this.tie;
			obj.fail = this.fail;
			obj.always_wins = this.always_wins;
			obj.gemaward = this.gemaward;
			obj.numb = this.numb;
			obj.tieward = this.tieward;
			obj.mincount = this.mincount;
			obj.minprobability = this.minprobability;
			obj.maxcount = this.maxcount;
			obj.maxprobability = this.maxprobability;
			obj.npcicon = this.npcicon;
			obj.npcname = this.npcname;
			// The copy gets a distinct array whose elements reference the same immutable strings;
			// a source array longer than five would throw here.
			for(int i = 0; i < this.dialogue.Length; i++)
			{
				obj.dialogue[i] = this.dialogue[i];
			}
			for(int i = 0; i < this.dialogSpeechID.Length; i++)
			{
				obj.dialogSpeechID[i] = this.dialogSpeechID[i];
			}
			return obj;
		}
	}
}
