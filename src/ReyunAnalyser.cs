/*
 * Maps six IAnalyser calls onto ReYunTrack.Instance and gives every other member an empty body. On
 * register and login, only the account id reaches Reyun. Payments pass the order id, payment type,
 * currency type and amount. Events pass only their id.
 */
using System.Collections.Generic;

/// <summary>
/// Reports to Reyun through ReYunTrack: the account's register and login, payments and plain
/// events. Reyun has no counterpart for the other calls, which are accepted and dropped.
/// </summary>
public class ReyunAnalyser : IAnalyser
{
	public void Init(string channelId)
	{
		// The app key is the literal on this line; only the channel id varies with the caller.
		string appKey = "YOUR_REYUN_APP_KEY";
		ReYunTrack.Instance.Track_Init(appKey, channelId);
	}
	public void CreateAccount(string accountId, string accountType, DAGender gender, int age, string serverId, string roleName)
	{
		// Only the account id is registered; account type, gender, age, server and role name are
		// dropped.
		ReYunTrack.Instance.Track_Register(accountId);
	}
	public void Login(string accountId, DAGender gender, string age, string serverId, int level, string roleName)
	{
		// The account id goes alone; level, server and role name are not reported.
		ReYunTrack.Instance.Track_Login(accountId);
	}
	public void VirtualCurrency_PaymentStart(string orderId, string iapId, int iapAmount, double currencyAmount, string currencyType, string paymentType)
	{
		// currencyAmount is narrowed from double to float. For example, 1234567.89 becomes
		// 1234567.875, since floats above 2^20 step by 0.125. iapId and iapAmount are not sent.
		ReYunTrack.Instance.Track_SetPaymentStart(orderId, paymentType, currencyType, (float)currencyAmount);
	}
	public void VirtualCurrency_PaymentSuccess(string orderId, string iapId, int iapAmount, double currencyAmount, string currencyType, string paymentType, string levelId)
	{
		// Same mapping and float narrowing as PaymentStart; iapId, iapAmount and levelId are
		// dropped.
		ReYunTrack.Instance.Track_SetPayment(orderId, paymentType, currencyType, (float)currencyAmount);
	}
	public void OnEvent(string eventId)
	{
		// Only this overload of OnEvent reaches Reyun.
		ReYunTrack.Instance.Track_SetEvent(eventId);
	}

	public void Quit() {}
	public void Logout() {}
	public void Agent_SetVersion(string version) {}
	public void SetLevel(int level) {}
	/// <summary>
	/// The label and map overloads do not fall back to Track_SetEvent, so an event sent with a
	/// label or parameters never reaches Reyun.
	/// </summary>
	public void OnEvent(string eventId, string label) {}
	public void OnEvent(string eventId, Dictionary<string, string> map) {}
	public void OnEventCount(string eventId, int count) {}
	public void OnEventDuration(string eventId, long duration) {}
	public void OnEventDuration(string eventId, string label, long duration) {}
	public void OnEventDuration(string eventId, Dictionary<string, string> map, long duration) {}
	public void OnEventBegin(string eventId) {}
	public void OnEventBegin(string eventId, Dictionary<string, string> map) {}
	public void OnEventBegin(string eventId, Dictionary<string, string> map, string flag) {}
	public void OnEventEnd(string eventId) {}
	public void OnEventEnd(string eventId, string flag) {}
	public void OnEventBeforeLogin(string eventId, Dictionary<string, string> dic, long duration) {}
	public void SetAccountType(DAAccountType type) {}
	public void SetGender(DAGender gender) {}
	public void SetAge(int age) {}
	public void SetGameServer(string gameServer) {}
	public void AddTag(string tag, string subTag) {}
	public void RemoveTag(string tag, string subTag) {}
	public void Level_Begin(string levelId) {}
	public void Level_Complete(string levelId) {}
	public void Level_Fail(string levelId, string reason) {}
	public void Task_Begin(string taskId, DATaskType type) {}
	public void Task_Complete(string taskId, DATaskType type) {}
	public void Task_Fail(string taskId, string reason, DATaskType type) {}
	public void Item_Buy(string itemId, string itemType, int itemCnt, int vituralCurrency, string currencyType, string consumePoint) {}
	public void Item_Get(string itemId, string itemType, int itemCount, string reason) {}
	public void Item_Use(string itemId, string itemType, int itemCount, string reason) {}
	public void Item_BuyInLevel(string itemId, string itemType, int itemCnt, int vituralCurrency, string currencyType, string consumePoint, string levelId) {}
	public void Item_GetInLevel(string itemId, string itemType, int itemCnt, string reason, string levelId) {}
	public void Item_UseInLevel(string itemId, string itemType, int itemCnt, string reason, string levelId) {}
	public void Coin_Use(string reason, string coinType, long lost, long left) {}
	public void Coin_Get(string reason, string coinType, long gain, long left, float itemTotalPrice) {}
	public void Coin_SetCoinNum(long coinNum, string coinType) {}
	public void Coin_Use(string reason, string coinType, long lost, long left, string levelId) {}
	public void Coin_Get(string reason, string coinType, long gain, long left, float itemTotalPrice, string levelId) {}
	/// <summary>
	/// Nothing is registered or fetched here, so no config update callback is set up through this
	/// analyser.
	/// </summary>
	public void ConfigParams_SetUpdateCallBack(string obj, string functionName) {}
	public void ConfigParams_Update() {}
	public void ConfigParams_GetParameterString(string key, string defaultValue) {}
	public void ConfigParams_GetParameterInt(string key, int defaultValue) {}
	public void ConfigParams_GetParameterLong(string key, long defaultValue) {}
	public void ConfigParams_GetParameterBoolean(string key, bool defaultValue) {}
	public void Agent_OpenAdTracking() {}
	public void Agent_SetUploadInterval(uint second) {}
	public void Agent_UploadNow() {}
	public void Agent_GetUID() {}
}
