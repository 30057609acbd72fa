/*
 * A BaseDragChild row that shows one entry's rank, name, guild name, power and score. Init and
 * UpdateData both cast the supplied object to CorpsBattlePointItemData and copy its five strings
 * into the matching labels.
 */
using UnityEngine;
using RENNOTIA;
using Configs;

namespace RENNOTIA
{
	public class CorpsBattlePointItem : BaseDragChild {

		/// <summary>
		/// All fields are already strings, so the caller does any number formatting before building
		/// the row data.
		/// </summary>
		public class CorpsBattlePointItemData
		{
			public string Rank;
			public string Name;
			public string GuildName;
			public string Power;
			public string score;
		}

		public UILabel Rank;
		public UILabel Name;
		public UILabel GuildName;
		public UILabel Power;
		public UILabel score;
		// Use this for initialization
		void Awake () {
		
		}
		
		void Start() {
		
		}
		
		public override void Init(System.Object obj)
		{
			// The direct cast throws if obj is another type. A null obj passes the cast and then
			// fails when InitData reads its fields.
			CorpsBattlePointItemData data = (CorpsBattlePointItemData)obj;
			InitData(data);
		}
		
		
		public override void UpdateData(System.Object data)
		{
			// A refresh goes through the same path as the first fill.
			Init(data);
		}
		
		public void InitData(CorpsBattlePointItemData data)
		{
			Rank.text = data.Rank;
			Name.text = data.Name;
			GuildName.text = data.GuildName;
			Power.text = data.Power;
			score.text = data.score;
				
		}
	}
}
