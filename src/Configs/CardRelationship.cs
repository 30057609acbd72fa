/*
 * Holds a serializable record with an id, a cardId, a name, a type and two fixed-size arrays.
 * CopyData clones the record, giving the clone its own arrays.
 */
using UnityEngine;
using System;

namespace Configs
{
	[System.Serializable]
	public class CardRelationship
	{
		public int id;
		public int cardId;
		public string name;
		public int type;
		public int[] connectionID = new int[1];
		public float[] attr = new float[15];
		public CardRelationship ()
		{}
		
		public CardRelationship CopyData (){
			CardRelationship model = new CardRelationship ();
			model.id = this.id;
			model.cardId = this.cardId;
			model.name = this.name;
			model.type = this.type;
			// Copies element by element, so the clone owns separate arrays. Each loop runs over
			// this instance's lengths, while the clone's arrays have the initializer sizes of 1
			// and 15, so those lengths must match.
			for(int i = 0; i < connectionID.Length; i++)
			model.connectionID[i] = this.connectionID[i];
			for(int i = 0; i < attr.Length; i++)
			model.attr[i] = this.attr[i];
			return model;
		}
	}
}
