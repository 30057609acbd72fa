/*
 * Maps each IAnalyser call onto one call of the DC* static SDK classes, so the wrapper keeps no
 * state of its own. Init sets the upload interval, debug mode and report mode before registering
 * the app and channel. Where a DC* call has no slot for a parameter, the value is dropped, as with
 * item prices on coin gains and task types on completion or failure. Enum arguments are converted
 * to the SDK's enums by numeric cast.
 */
using UnityEngine;
using System.Collections.Generic;
public class DataEyeAnalyser : IAnalyser
{
	public DataEyeAnalyser(){}

    public void Init(string channelId)
    {
        // 90 is in the same unit as the second argument of Agent_SetUploadInterval, which can
        // override it later.
        DCAgent.setUploadInterval(90);
        DCAgent.setDebugMode(false);
        // The report mode is set before initialisation, along with the interval and debug
        // settings.
        DCAgent.setReportMode(DCReportMode.DC_AFTER_LOGIN);
        //AppID
        string gameAppID = "YOUR_DATAEYE_APP_ID";
        // channelId comes from DataAnalyser.Init, so every channel registers under the same app id
        // here.
        DCAgent.getInstance().initWithAppIdAndChannelId(gameAppID, channelId);
    }
    /// <summary>
    /// Only age and gender are recorded; the gender passed in is forwarded as given. The
    /// account, server and role name are not sent.
    /// </summary>
    public void CreateAccount(string accountId, string accountType, DAGender gender, int age, string serverId, string roleName)
    {
        DCAccount.setAge(age);
        DCAccount.setGender((DCGender)gender);
    }
	/// <summary>
	/// Only accountId reaches the SDK. Gender, age, server, level and role name are ignored, so the
	/// fixed values DataAnalyser.Login passes have no effect here.
	/// </summary>
	public void Login(string accountId, DAGender genders, string age, string serverId, int level, string rolename)
	{
		DCAccount.login(accountId);
	}
	public void Logout()
	{
		DCAccount.logout();
	}
	/// <summary>
	/// This five-argument overload maps to the in-level consume call, exactly as Item_UseInLevel
	/// does.
	/// </summary>
	public void Item_Use(string itemId, string itemType, int itemCount, string reason, string levelId)
	{
		DCItem.consumeInLevel(itemId, itemType, itemCount, reason, levelId);
	}
	/// <summary>
	/// Maps to the in-level get call, exactly as Item_GetInLevel does.
	/// </summary>
	public void Item_Get(string itemId, string itemType, int itemCount, string reason, string levelId)
	{
		DCItem.getInLevel(itemId, itemType, itemCount, reason, levelId);
	}
	public void Coin_SetCoinNum(long coinNum, string coinType)
	{
		DCCoin.setCoinNum(coinNum, coinType);
	}
	public void Coin_Use(string reason, string coinType, long lost, long left, string levelId)
	{
		DCCoin.lostInLevel(reason, coinType, lost, left, levelId);
	}
	/// <summary>
	/// itemTotalPrice is accepted but not sent; the in-level gain records only the amounts and the
	/// level.
	/// </summary>
	public void Coin_Get(string reason, string coinType, long gain, long left, float itemTotalPrice, string levelId)
	{
		DCCoin.gainInLevel(reason, coinType, gain, left, levelId);
	}

	/// <summary>
	/// A null levelId selects the plain success call; any other value, including an empty string,
	/// selects the in-level call. iapAmount is not sent in either case.
	/// </summary>
	public void VirtualCurrency_PaymentSuccess(string orderId, string iapId, int iapAmount, double currencyAmount, string currencyType, string paymentType, string levelId)
	{
		if(levelId == null)
		{
			DCVirtualCurrency.paymentSuccess(orderId, iapId, currencyAmount, currencyType, paymentType);
		}
		else
		{
			DCVirtualCurrency.paymentSuccessInLevel(orderId, iapId, currencyAmount, currencyType, paymentType, levelId);
		}
	}

	public void OnEvent(string eventId, Dictionary<string, string> map)
	{
        DCEvent.onEvent(eventId,map);
	}
	public void OnEventCount(string eventId, int count)
	{
        DCEvent.onEventCount(eventId, count);
	}
	
	public void OnEventDuration(string eventId, long duration)
	{
        DCEvent.onEventDuration(eventId, duration);
	}

	public void Agent_SetVersion(string version)
	{
        DCAgent.setVersion(version);
	}

	public void Agent_SetUploadInterval(uint second)
	{
        DCAgent.setUploadInterval(second);
	}
	public void Agent_UploadNow()
	{
        DCAgent.uploadNow();
	}
	public void Agent_GetUID()
	{
        DCAgent.getUID();
	}
	/// <summary>
	/// Tells the SDK the process is ending. DataAnalyser.Quit calls this before the third-party SDK
	/// exit.
	/// </summary>
	public void Quit()
	{
        DCAgent.onKillProcessOrExit();
	}

	public void ReportError(string title, string error)
	{
        DCAgent.reportError(title, error);
	}

	public void Tracking_SetEffectPoint(string pointId, Dictionary<string, string> dictionary)
	{
        DCTracking.setEffectPoint(pointId, dictionary);
	}

	public void SetLevel(int level)
	{
		DCAccount.setLevel(level);
	}
	/// <summary>
	/// Numeric cast, so DAAccountType and DCAccountType must list matching underlying values.
	/// </summary>
	public void SetAccountType(DAAccountType type)
	{
		DCAccount.setAccountType((DCAccountType)type);
	}

	public void SetGender(DAGender gender)
	{
		// Same numeric-cast rule as the account type: DAGender values must match DCGender.
		DCAccount.setGender((DCGender)gender);
	}

	public void SetAge(int age)
	{
		DCAccount.setAge(age);
	}

	public void SetGameServer(string gameServer)
	{
		DCAccount.setGameServer(gameServer);
	}

	public void AddTag(string tag, string subTag)
	{
		DCAccount.addTag(tag, subTag);
	}

	public void RemoveTag(string tag, string subTag)
	{
		DCAccount.removeTag(tag, subTag);
	}

	public void Level_Begin(string levelId)
	{
		DCLevels.begin(levelId);
	}

	public void Level_Complete(string levelId)
	{
		DCLevels.complete(levelId);
	}

	public void Level_Fail(string levelId, string reason)
	{
		DCLevels.fail(levelId, reason);
	}

	public void Task_Begin(string taskId, DATaskType type)
	{
		// The task type is sent only here at begin, via the same numeric-cast rule.
		DCTask.begin(taskId, (DCTaskType)(type));
	}

	public void Task_Complete(string taskId, DATaskType type)
	{
		// The type argument is not sent on completion or failure.
		DCTask.complete(taskId);
	}

	public void Task_Fail(string taskId, string reason, DATaskType type)
	{
		DCTask.fail(taskId, reason);
	}

	public void Item_Buy(string itemId, string itemType, int itemCnt, int vituralCurrency, string currencyType, string consumePoint)
	{
		DCItem.buy(itemId, itemType, itemCnt, vituralCurrency, currencyType, consumePoint);
	}

	public void Item_Get(string itemId, string itemType, int itemCount, string reason)
	{
        DCItem.get(itemId, itemType, itemCount, reason);
	}

	public void Item_Use(string itemId, string itemType, int itemCount, string reason)
	{
        DCItem.consume(itemId, itemType, itemCount, reason);
	}

	public void Coin_Use(string reason, string coinType, long lost, long left)
	{
        DCCoin.lost(reason, coinType, lost, left);
	}

	public void Coin_Get(string reason, string coinType, long gain, long left, float itemTotalPrice)
	{
        // itemTotalPrice is dropped, as in the in-level overload.
        DCCoin.gain(reason, coinType, gain, left);
	}

	public void Item_BuyInLevel(string itemId, string itemType, int itemCnt, int vituralCurrency, string currencyType, string consumePoint, string levelId)
	{
		DCItem.buyInLevel(itemId, itemType, itemCnt, vituralCurrency, currencyType, consumePoint,levelId);
	}

	public void Item_GetInLevel(string itemId, string itemType, int itemCnt, string reason, string levelId)
	{
		DCItem.getInLevel(itemId, itemType, itemCnt, reason, levelId);    
    }

	public void Item_UseInLevel(string itemId, string itemType, int itemCnt, string reason, string levelId)
	{
		DCItem.consumeInLevel(itemId, itemType, itemCnt, reason, levelId);
    }

	public void OnEvent(string eventId)
	{
		DCEvent.onEvent(eventId);
	}

	public void OnEvent(string eventId, string label)
	{
		DCEvent.onEvent(eventId, label);
	}

	public void OnEventDuration(string eventId, string label, long duration)
	{
		DCEvent.onEventDuration(eventId, label, duration);
	}

	public void OnEventDuration(string eventId, Dictionary<string, string> map, long duration)
	{
		DCEvent.onEventDuration(eventId, map, duration);
	}

	public void OnEventBegin(string eventId)
	{
		DCEvent.onEventBegin(eventId);
	}

	public void OnEventBegin(string eventId, Dictionary<string, string> map)
	{
		DCEvent.onEventBegin(eventId, map);
    }

    public void OnEventBegin(string eventId, Dictionary<string, string> map, string flag)
	{
		DCEvent.onEventBegin(eventId, map, flag);
	}

	public void OnEventEnd(string eventId)
	{
		DCEvent.onEventEnd(eventId);
	}

	public void OnEventEnd(string eventId, string flag)
	{
		DCEvent.onEventEnd(eventId, flag);
	}

	public void OnEventBeforeLogin(string eventId, Dictionary<string,string> dic, long duration)
	{
        DCEvent.onEventBeforeLogin(eventId, dic, duration);
	}

	public void ConfigParams_SetUpdateCallBack(string obj, string functionName)
	{
		DCConfigParams.setUpdateCallBack(obj, functionName);
	}

	public void ConfigParams_Update()
	{
		DCConfigParams.update();
	}

	public void ConfigParams_GetParameterString(string key, string defaultValue)
	{
		DCConfigParams.getParameterString(key, defaultValue);
	}

	public void ConfigParams_GetParameterInt(string key, int defaultValue)
	{
		DCConfigParams.getParameterInt(key, defaultValue);
	}

	public void ConfigParams_GetParameterLong(string key, long defaultValue)
	{
		DCConfigParams.getParameterLong(key, defaultValue);
	}

	public void ConfigParams_GetParameterBoolean(string key, bool defaultValue)
	{
		DCConfigParams.getParameterBoolean(key, defaultValue);
	}

	public void Agent_OpenAdTracking()
	{
		DCAgent.openAdTracking();
	}

	public void VirtualCurrency_PaymentStart(string orderId, string iapId, int iapAmount, double currencyAmount, string currencyType, string paymentType)
	{

	}
}
