// Stand-in for the AppsFlyer SDK: takes the calls and sends nothing.
using System.Collections.Generic;

public class AppsFlyer
{
	public static void trackRichEvent(string eventName, Dictionary<string, string> eventValues) {}
}
