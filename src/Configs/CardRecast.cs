/*
 * Holds a card_level and a yuanbao amount as one serializable record, and CopyData returns a new
 * instance with both values copied.
 */
using UnityEngine;
using System;

namespace Configs
{
	[System.Serializable]
	public class CardRecast
	{
		public int card_level;
		public int yuanbao;
		public CardRecast ()
		{}
		
		public CardRecast CopyData (){
			CardRecast model = new CardRecast ();
			model.card_level = this.card_level;
			model.yuanbao = this.yuanbao;
			return model;
		}
	}
}
