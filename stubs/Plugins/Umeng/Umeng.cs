// Stand-in for the Umeng analytics SDK (Umeng.Analytics, Umeng.GA): takes the calls and sends nothing.
using System.Collections.Generic;

namespace Umeng
{
	public class Analytics
	{
		public static void StartWithAppKeyAndChannelId(string appKey, string channelId) {}
		public static void SetLogEnabled(bool value) {}
		public static void Event(string eventId, Dictionary<string, string> attributes) {}
	}

	public class GA : Analytics
	{
		public static void StartLevel(string level) {}
		public static void FinishLevel(string level) {}
	}
}
