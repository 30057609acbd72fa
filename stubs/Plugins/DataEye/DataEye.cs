// Stand-in for the DataEye analytics SDK (DC* classes): takes the calls and sends nothing.
// The SDK's enums (DCGender, DCAccountType, DCTaskType, DCReportMode) live in the game's
// AnalyticsEnums.cs, so they are taken here as System.Enum.
using System;
using System.Collections.Generic;

public class DCAgent
{
	private static DCAgent instance;

	public static DCAgent getInstance()
	{
		if (instance == null)
			instance = new DCAgent();
		return instance;
	}

	public void initWithAppIdAndChannelId(string appId, string channelId) {}
	public static void setUploadInterval(uint second) {}
	public static void setDebugMode(bool debug) {}
	public static void setReportMode(Enum mode) {}
	public static void setVersion(string version) {}
	public static void uploadNow() {}
	/// <summary>No device id is known without the SDK.</summary>
	public static string getUID() { return string.Empty; }
	public static void onKillProcessOrExit() {}
	public static void reportError(string title, string error) {}
	public static void openAdTracking() {}
}

public static class DCAccount
{
	public static void login(string accountId) {}
	public static void logout() {}
	public static void setAge(int age) {}
	public static void setGender(Enum gender) {}
	public static void setLevel(int level) {}
	public static void setAccountType(Enum type) {}
	public static void setGameServer(string gameServer) {}
	public static void addTag(string tag, string subTag) {}
	public static void removeTag(string tag, string subTag) {}
}

public static class DCItem
{
	public static void buy(string itemId, string itemType, int itemCount, long virtualCurrency, string currencyType, string consumePoint) {}
	public static void buyInLevel(string itemId, string itemType, int itemCount, long virtualCurrency, string currencyType, string consumePoint, string levelId) {}
	public static void get(string itemId, string itemType, int itemCount, string reason) {}
	public static void getInLevel(string itemId, string itemType, int itemCount, string reason, string levelId) {}
	public static void consume(string itemId, string itemType, int itemCount, string reason) {}
	public static void consumeInLevel(string itemId, string itemType, int itemCount, string reason, string levelId) {}
}

public static class DCCoin
{
	public static void setCoinNum(long coinNum, string coinType) {}
	public static void lost(string reason, string coinType, long lost, long left) {}
	public static void lostInLevel(string reason, string coinType, long lost, long left, string levelId) {}
	public static void gain(string reason, string coinType, long gain, long left) {}
	public static void gainInLevel(string reason, string coinType, long gain, long left, string levelId) {}
}

public static class DCVirtualCurrency
{
	public static void paymentSuccess(string orderId, string iapId, double currencyAmount, string currencyType, string paymentType) {}
	public static void paymentSuccessInLevel(string orderId, string iapId, double currencyAmount, string currencyType, string paymentType, string levelId) {}
}

public static class DCEvent
{
	public static void onEvent(string eventId) {}
	public static void onEvent(string eventId, string label) {}
	public static void onEvent(string eventId, Dictionary<string, string> map) {}
	public static void onEventCount(string eventId, int count) {}
	public static void onEventDuration(string eventId, long duration) {}
	public static void onEventDuration(string eventId, string label, long duration) {}
	public static void onEventDuration(string eventId, Dictionary<string, string> map, long duration) {}
	public static void onEventBegin(string eventId) {}
	public static void onEventBegin(string eventId, Dictionary<string, string> map) {}
	public static void onEventBegin(string eventId, Dictionary<string, string> map, string flag) {}
	public static void onEventEnd(string eventId) {}
	public static void onEventEnd(string eventId, string flag) {}
	public static void onEventBeforeLogin(string eventId, Dictionary<string, string> map, long duration) {}
}

public static class DCTracking
{
	public static void setEffectPoint(string pointId, Dictionary<string, string> map) {}
}

public static class DCLevels
{
	public static void begin(string levelId) {}
	public static void complete(string levelId) {}
	public static void fail(string levelId, string reason) {}
}

public static class DCTask
{
	public static void begin(string taskId, Enum type) {}
	public static void complete(string taskId) {}
	public static void fail(string taskId, string reason) {}
}

/// <summary>No parameters come from a server here, so every lookup answers its default.</summary>
public static class DCConfigParams
{
	/// <summary>
	/// The object and method names are dropped and update fetches nothing, so no callback ever
	/// fires here; the SDK calls the named method back once new parameters arrive.
	/// </summary>
	public static void setUpdateCallBack(string obj, string functionName) {}
	public static void update() {}
	public static string getParameterString(string key, string defaultValue) { return defaultValue; }
	public static int getParameterInt(string key, int defaultValue) { return defaultValue; }
	public static long getParameterLong(string key, long defaultValue) { return defaultValue; }
	public static bool getParameterBoolean(string key, bool defaultValue) { return defaultValue; }
}
