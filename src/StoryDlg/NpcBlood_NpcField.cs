/*
 * Pairs a game event with an event parameter as a data holder with no behavior.
 */
using UnityEngine;
using RENNOTIA;
namespace StoryDlg
{
	public class NpcBlood_NpcField
	{
		public GameEvent ge;
		public EventParameter paramter;
	}
}
