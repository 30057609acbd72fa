/*
 * Declares every tracking call one analytics backend must accept: sessions, account and role data,
 * payments, plain and timed events, levels, tasks, items, coins, remote config and upload control.
 * Every member returns void. That holds even for the ConfigParams getters and Agent_GetUID, so no
 * value comes back to the caller through this interface. An implementation may accept a call and
 * do nothing, as ReyunAnalyser does with most members.
 */
using System.Collections.Generic;

/// <summary>
/// One analytics service as DataAnalyser drives it: DataEyeAnalyser and ReyunAnalyser implement it.
/// </summary>
public interface IAnalyser
{
	void Init(string channelId);
	void Quit();
	/// <summary>
	/// Age arrives here as a string, but as an int in CreateAccount and SetAge.
	/// </summary>
	void Login(string accountId, DAGender gender, string age, string serverId, int level, string roleName);
	void Logout();
	void CreateAccount(string accountId, string accountType, DAGender gender, int age, string serverId, string roleName);
	void Agent_SetVersion(string version);
	void SetLevel(int level);
	/// <summary>
	/// Takes the same values as VirtualCurrency_PaymentStart plus a level id; ReyunAnalyser narrows
	/// currencyAmount from double to float in both.
	/// </summary>
	void VirtualCurrency_PaymentSuccess(string orderId, string iapId, int iapAmount, double currencyAmount, string currencyType, string paymentType, string levelId);
	void VirtualCurrency_PaymentStart(string orderId, string iapId, int iapAmount, double currencyAmount, string currencyType, string paymentType);
	void OnEvent(string eventId);
	void OnEvent(string eventId, string label);
	void OnEvent(string eventId, Dictionary<string, string> map);
	void OnEventCount(string eventId, int count);
	void OnEventDuration(string eventId, long duration);
	void OnEventDuration(string eventId, string label, long duration);
	void OnEventDuration(string eventId, Dictionary<string, string> map, long duration);
	void OnEventBegin(string eventId);
	void OnEventBegin(string eventId, Dictionary<string, string> map);
	/// <summary>
	/// The three OnEventBegin overloads differ only in how much extra data they take; OnEventEnd
	/// has matching plain and flag forms.
	/// </summary>
	void OnEventBegin(string eventId, Dictionary<string, string> map, string flag);
	void OnEventEnd(string eventId);
	void OnEventEnd(string eventId, string flag);
	void OnEventBeforeLogin(string eventId, Dictionary<string, string> dic, long duration);
	void SetAccountType(DAAccountType type);
	void SetGender(DAGender gender);
	void SetAge(int age);
	void SetGameServer(string gameServer);
	void AddTag(string tag, string subTag);
	void RemoveTag(string tag, string subTag);
	void Level_Begin(string levelId);
	void Level_Complete(string levelId);
	void Level_Fail(string levelId, string reason);
	void Task_Begin(string taskId, DATaskType type);
	void Task_Complete(string taskId, DATaskType type);
	void Task_Fail(string taskId, string reason, DATaskType type);
	void Item_Buy(string itemId, string itemType, int itemCnt, int vituralCurrency, string currencyType, string consumePoint);
	void Item_Get(string itemId, string itemType, int itemCount, string reason);
	void Item_Use(string itemId, string itemType, int itemCount, string reason);
	void Item_BuyInLevel(string itemId, string itemType, int itemCnt, int vituralCurrency, string currencyType, string consumePoint, string levelId);
	void Item_GetInLevel(string itemId, string itemType, int itemCnt, string reason, string levelId);
	void Item_UseInLevel(string itemId, string itemType, int itemCnt, string reason, string levelId);
	void Coin_Use(string reason, string coinType, long lost, long left);
	void Coin_Get(string reason, string coinType, long gain, long left, float itemTotalPrice);
	void Coin_SetCoinNum(long coinNum, string coinType);
	/// <summary>
	/// These Coin_Use and Coin_Get overloads add a level id to the forms above them; the amounts
	/// are longs, the total price a float.
	/// </summary>
	void Coin_Use(string reason, string coinType, long lost, long left, string levelId);
	void Coin_Get(string reason, string coinType, long gain, long left, float itemTotalPrice, string levelId);
	void ConfigParams_SetUpdateCallBack(string obj, string functionName);
	void ConfigParams_Update();
	/// <summary>
	/// These getters return void, so the default value passed in cannot come back to the caller
	/// through this interface.
	/// </summary>
	void ConfigParams_GetParameterString(string key, string defaultValue);
	void ConfigParams_GetParameterInt(string key, int defaultValue);
	void ConfigParams_GetParameterLong(string key, long defaultValue);
	void ConfigParams_GetParameterBoolean(string key, bool defaultValue);
	void Agent_OpenAdTracking();
	/// <summary>
	/// The interval is an unsigned count of seconds, so a negative interval cannot be passed.
	/// </summary>
	void Agent_SetUploadInterval(uint second);
	void Agent_UploadNow();
	void Agent_GetUID();
}
