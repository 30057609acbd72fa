/*
 * Fans analytics calls from one lazily created instance out to two lists of backends: general
 * analysers (DataEyeAnalyser, then ReyunAnalyser) and three event analysers, skipping null
 * entries. Most methods forward their arguments unchanged to one list or both. Login is split:
 * Login reaches only the DataEyeAnalyser, with fixed age, server, level and role values, while
 * OnLoginCallback later reaches only the ReyunAnalyser, with the zone and level it receives.
 * Gender, AccountId, RoleId and CurLevel are cached here and read by later calls, so SetGender and
 * the AccountId setter need to run before the logins that read them. An optional third-party SDK
 * component created by InitThirdParty handles payment, login, logout and exit; without it, exit
 * and logout are raised as game events instead and payment does nothing.
 */
using UnityEngine;
using System.Collections.Generic;
public class DataAnalyser
{
	/// <summary>
	/// Kept alongside its list entry because Login sends the account login to this analyser alone.
	/// </summary>
	private IAnalyser analyser;
	/// <summary>
	/// Referenced separately so OnLoginCallback can send the role-level login to this analyser
	/// only.
	/// </summary>
	private IAnalyser reyunAnlyser;
    /// <summary>
    /// Null until InitThirdParty runs with needLoginFromThirdParty true; every SDK-dependent method
    /// checks it and then either skips the call or raises a game event instead.
    /// </summary>
    private IThirdPartySDK thirdPartySDK;
	private static DataAnalyser _instance=null;
	/// <summary>
	/// General analysers in call order. Each fan-out method loops over this list and skips null
	/// entries; an exception from one entry stops the entries after it.
	/// </summary>
	private List<IAnalyser> analyserList = new List<IAnalyser>();
    /// <summary>
    /// Event analysers get a narrower set of calls: login, role creation, level, VIP, recharge and
    /// Google Play id. The list is exposed through EAList.
    /// </summary>
    private List<IEventAnalyser> eventAnalyserList = new List<IEventAnalyser>();
	/// <summary>
	/// Runs once, on first access to instance. The level-up subscription means SetLevel is also
	/// driven by game events, not only by direct calls.
	/// </summary>
	private DataAnalyser()
	{
		analyser = new DataEyeAnalyser();
         reyunAnlyser = new ReyunAnalyser();
        analyserList.Clear();
        analyserList.Add(analyser);
        analyserList.Add(reyunAnlyser);
        
        eventAnalyserList.Add(new FBEventAnalyser());
		eventAnalyserList.Add(new AFEventAnalyser());
		eventAnalyserList.Add(new UMEventAnalyser());
		RENNOTIA.CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_MAINROLE_LEVELUP, OnMainRoleLevel);
	}
	/// <summary>
	/// Builds the instance on first read, which also creates the backends and subscribes to
	/// level-up events; later reads return the same object.
	/// </summary>
	public static DataAnalyser instance
	{
		get {
			if(_instance==null)
			{
				_instance = new DataAnalyser();
			}
			return _instance;
		}
	}
	public string AccountId
	{
		set;
		get;
	}
	private string serverName=string.Empty;
	public string ServerName
	{
		set{
			serverName = value;
			// Null is stored as empty, so the getter never returns null. Every assignment, even of
			// an unchanged value, is pushed to all analysers through SetGameServer.
			if(serverName == null)
			{
				serverName = string.Empty;
			}
			SetGameServer(serverName);
		}
		get{
			return serverName;
		}
	}
	public string ServerZoneId
	{
		set;
		get;
	}
	public string ServerId
	{
		set;
		get;
	}
	public string UserName
	{
		set;
		get;
	}

    public string RoleId
    {
        set;
        get;
    }

    /// <summary>
    /// Only SetRoleName can assign this property.
    /// </summary>
    public string RoleName
    {
        get;
        private set;
    }

	public string VipLevel
	{
		set;
		get;
	}
    public bool NeedCreateAccount
    {
        set;
        get;
    }

    public void SetRoleName(string v)
    {
        this.RoleName = v;
    }

    public DAGender Gender
    {
        set;
        get;
    }

    /// <summary>
    /// Returns the live list, so a caller that adds or removes entries changes which event
    /// analysers later calls reach.
    /// </summary>
    public List<IEventAnalyser> EAList
    {
        get { return eventAnalyserList; }
    }

	/// <summary>
	/// General analysers receive channelId, while event analysers initialise without arguments.
	/// Null entries are skipped in both lists.
	/// </summary>
	public void Init(string channelId)
	{
        for (int i = 0; i < analyserList.Count; i++)
        {
            if (analyserList[i] != null)
                analyserList[i].Init(channelId);
        }

        for (int i = 0; i < eventAnalyserList.Count; i++)
        {
            if (eventAnalyserList[i] != null)
            {
                eventAnalyserList[i].Init();
            }
        }
	}
    

    /// <summary>
    /// Does nothing if an SDK component already exists or needLoginFromThirdParty is false; in the
    /// false case this instance keeps working with no SDK. Otherwise the component is added to obj
    /// and initialised with obj's name, then push registration follows. A null obj throws when the
    /// flag is true.
    /// </summary>
    public void InitThirdParty(GameObject obj, bool needLoginFromThirdParty)
    {
        if (thirdPartySDK == null)
        {
            if (needLoginFromThirdParty)
            {
                thirdPartySDK = obj.AddComponent<GAnalyser>();
                if (thirdPartySDK != null)
                {
                    thirdPartySDK.Init(obj.name);
                }
                XingePush.Instance.registerPush();
            }
        }
    }

	/// <summary>
	/// General analysers quit first. Then the SDK's Exit runs, or, when there is no SDK,
	/// GE_THIRDPARTY_EXIT is raised on the game's event manager. Event analysers are not told.
	/// </summary>
	public void Quit()
	{
        for (int i = 0; i < analyserList.Count; i++)
        {
            if (analyserList[i] != null)
                analyserList[i].Quit();
        }
        if (thirdPartySDK != null)
            thirdPartySDK.Exit();
        else
            RENNOTIA.CoreEntry.gEventMgr.TriggerEvent(RENNOTIA.GameEvent.GE_THIRDPARTY_EXIT, null);
	}

    /// <summary>
    /// The param argument is not used: the SDK's Login always receives an empty string, and without
    /// an SDK the call does nothing.
    /// </summary>
    public void SwitchToThirdPartyLogin(string param)
    {
        if(thirdPartySDK != null)
            thirdPartySDK.Login("");
    }

    public void RealThirdPartyLogout()
    {
        if (thirdPartySDK != null)
            thirdPartySDK.Logout("");
    }

    /// <summary>
    /// Unlike RealThirdPartyLogout, this always produces a result: an SDK logout when an SDK
    /// exists, otherwise the GE_THIRDPARTY_LOGOUT event.
    /// </summary>
    public void ThirdPartyLogout()
    {
        if (thirdPartySDK != null)
            RealThirdPartyLogout();
        else
            RENNOTIA.CoreEntry.gEventMgr.TriggerEvent(RENNOTIA.GameEvent.GE_THIRDPARTY_LOGOUT, null);
    }

	public void Login(string accountId)
	{
        if (analyser != null)
        {
			Debug.LogWarning("login:Name--" + accountId);
       
            // Only the DataEyeAnalyser is logged in here, with the cached Gender and fixed age,
            // server, level and role values. The ReyunAnalyser login happens in OnLoginCallback
            // once role data is known.
            analyser.Login(accountId, Gender, "-1", "1", -1, "none");
        }
        // Every event analyser receives the account id, unlike the general list.
        for (int i = 0; i < eventAnalyserList.Count; i++)
        {
            if (eventAnalyserList[i] != null)
            {
                eventAnalyserList[i].Login(accountId);
            }
        }
    }

    /// <summary>
    /// Takes role data as strings and overwrites RoleId and VipLevel first. Push registration needs
    /// an SDK and an id other than "0"; because the SDK check comes first, id is only dereferenced
    /// when an SDK exists.
    /// </summary>
    public void OnLoginCallback(string id, string name, string level, string zone_id, string zone_name, string vipLevel)
    {
        this.RoleId = id;
        this.VipLevel = vipLevel;
        if (this.thirdPartySDK != null && !id.Equals("0"))
            XingePush.Instance.registerAccount(id);

        int lv;
        // Level text that does not parse becomes -1. For example, "35" gives 35, while "" or
        // "Lv35" gives -1.
        if (!int.TryParse(level, out lv))
        {
            lv = -1;
        }
        // Assigned directly rather than through SetLevel, so no analyser receives this level
        // except through the ReyunAnalyser login below.
        CurLevel = lv;
        if (reyunAnlyser != null)
        {
            // Sends AccountId, which must already be assigned, along with the cached Gender,
            // zone_id as the server and the parsed level.
            reyunAnlyser.Login(this.AccountId, Gender, "-1", zone_id, lv, name);
        }
       

    }
	
	/// <summary>
	/// Logs out only the general analysers; event analysers and the third-party SDK are left as
	/// they are.
	/// </summary>
	public void Logout()
	{
         for (int i = 0; i < analyserList.Count; i++)
        {
            if (analyserList[i] != null)
                analyserList[i].Logout();
        }
	}
    /// <summary>
    /// Stores the level as text, so 3 becomes "3", and forwards the int only to event analysers.
    /// </summary>
    public void SetVipLevel(int vipLevel)
    {
        this.VipLevel = vipLevel.ToString();
        for (int i = 0; i < eventAnalyserList.Count; i++)
        {
            if (eventAnalyserList[i] != null)
            {
                eventAnalyserList[i].VipLevel(vipLevel);
            }
        }
    }

    public void CreateAccount(string accountId, string accountType, DAGender gender, int age, string userId, string roleName)
	{
         // General analysers get the ServerId property in the serverId slot, not the userId
         // argument; userId is used only for RoleId and push registration below.
         for (int i = 0; i < analyserList.Count; i++)
        {
            if (analyserList[i] != null)
                analyserList[i].CreateAccount(accountId, accountType, gender, age, ServerId, roleName);
        }

        // Event analysers record role creation keyed by the account id.
        for (int i = 0; i < eventAnalyserList.Count; i++)
        {
            if (eventAnalyserList[i] != null)
            {
                eventAnalyserList[i].CreateRole(accountId);
            }
        }

        // RoleId is replaced only when an SDK exists; otherwise it keeps its earlier value.
        if (this.thirdPartySDK != null)
        {
            RoleId = userId;
            XingePush.Instance.registerAccount(userId);
        }

	}

	public void SetVersion(string version)
	{
        for (int i = 0; i < analyserList.Count; i++)
        {
            if (analyserList[i] != null)
                analyserList[i].Agent_SetVersion(version);
        }
	}

	/// <summary>
	/// Last known role level, written by SetLevel and by OnLoginCallback. It is -1 after a login
	/// level that fails to parse.
	/// </summary>
	public int CurLevel
	{
		set;
		get;
	}


    /// <summary>
    /// Caches the level, then forwards it to both lists. Level-up game events also arrive here
    /// through OnMainRoleLevel.
    /// </summary>
    public void SetLevel(int level)
    {
        CurLevel = level;
        for (int i = 0; i < analyserList.Count; i++)
        {
            if (analyserList[i] != null)
                analyserList[i].SetLevel(level);
        }

        for (int i = 0; i < eventAnalyserList.Count; i++)
        {
            if (eventAnalyserList[i] != null)
            {
                eventAnalyserList[i].RoleLevel(level);
            }
        }
    }

	/// <summary>
	/// Payment is handled only by the SDK; without one the call does nothing and no event is
	/// raised.
	/// </summary>
	public void Pay(int amount, int id)
    {
        if (thirdPartySDK != null)
            thirdPartySDK.Pay(amount,id);
    }

	public void VirtualCurrency_PaymentSuccess(string orderId, string iapId, int iapAmount, double currencyAmount, string currencyType, string paymentType, string levelId)
	{
         for (int i = 0; i < analyserList.Count; i++)
        {
            if (analyserList[i] != null)
                analyserList[i].VirtualCurrency_PaymentSuccess(orderId, iapId, iapAmount, currencyAmount, currencyType, paymentType, levelId);
        }

        for (int i = 0; i < eventAnalyserList.Count; i++)
        {
            if (eventAnalyserList[i] != null)
            {
                // Event analysers get currencyAmount narrowed to float plus iapAmount. Large
                // amounts can lose digits in the narrowing: 16777217.0 becomes 16777216.
                eventAnalyserList[i].RechargeSuccess((float)currencyAmount, iapAmount);
            }
        }

	}

    /// <summary>
    /// Cancellations go only to event analysers.
    /// </summary>
    public void PayCancel(float money)
    {
        for (int i = 0; i < eventAnalyserList.Count; i++)
        {
            if (eventAnalyserList[i] != null)
            {
                eventAnalyserList[i].RechargeCancel(money);
            }
        }

    }


    /// <summary>
    /// Payment starts go only to the general analysers; event analysers hear only of success or
    /// cancellation.
    /// </summary>
    public void VirtualCurrency_PaymentStart(string orderId, string iapId, int iapAmount, double currencyAmount, string currencyType, string paymentType)
	{
         for (int i = 0; i < analyserList.Count; i++)
        {
            if (analyserList[i] != null)
                analyserList[i].VirtualCurrency_PaymentStart(orderId, iapId, iapAmount, currencyAmount, currencyType, paymentType);
        }
	}

	/// <summary>
	/// Like most forwarders below, this calls the same method on each non-null general analyser in
	/// list order, with the arguments unchanged.
	/// </summary>
	public void OnEvent(string eventId)
	{
		for(int i=0;i<analyserList.Count;i++)
		{
			if(analyserList[i]!=null)
				analyserList[i].OnEvent(eventId);
		}
	}

	public void OnEvent(string eventId, string label)
	{
		for(int i=0;i<analyserList.Count;i++)
		{
			if(analyserList[i]!=null)
				analyserList[i].OnEvent(eventId, label);
		}
	}

	public void OnEvent(string eventId, Dictionary<string, string> map)
	{
		for(int i=0;i<analyserList.Count;i++)
		{
			if(analyserList[i]!=null)
				analyserList[i].OnEvent(eventId, map);
		}
	}

	public void OnEventCount(string eventId, int count)
	{
		for(int i=0;i<analyserList.Count;i++)
		{
			if(analyserList[i]!=null)
				analyserList[i].OnEventCount(eventId, count);
		}
	}

	public void OnEventDuration(string eventId, long duration)
	{
		for(int i=0;i<analyserList.Count;i++)
		{
			if(analyserList[i]!=null)
				analyserList[i].OnEventDuration(eventId, duration);
		}
	}

	public void OnEventDuration(string eventId, string label, long duration)
	{
		for(int i=0;i<analyserList.Count;i++)
		{
			if(analyserList[i]!=null)
				analyserList[i].OnEventDuration(eventId, label, duration);
		}
	}

	public void OnEventDuration(string eventId, Dictionary<string, string> map, long duration)
	{
		for(int i=0;i<analyserList.Count;i++)
		{
			if(analyserList[i]!=null)
				analyserList[i].OnEventDuration(eventId, map, duration);
		}
	}

	public void OnEventBegin(string eventId)
	{
		for(int i=0;i<analyserList.Count;i++)
		{
			if(analyserList[i]!=null)
				analyserList[i].OnEventBegin(eventId);
		}
	}

	public void OnEventBegin(string eventId, Dictionary<string, string> map)
	{
		for(int i=0;i<analyserList.Count;i++)
		{
			if(analyserList[i]!=null)
				analyserList[i].OnEventBegin(eventId, map);
		}
	}

	public void OnEventBegin(string eventId, Dictionary<string, string> map, string flag)
	{
		for(int i=0;i<analyserList.Count;i++)
		{
			if(analyserList[i]!=null)
				analyserList[i].OnEventBegin(eventId, map, flag);
		}
	}

	public void OnEventEnd(string eventId)
	{
		for(int i=0;i<analyserList.Count;i++)
		{
			if(analyserList[i]!=null)
				analyserList[i].OnEventEnd(eventId);
		}
	}

	public void OnEventEnd(string eventId, string flag)
	{
		for(int i=0;i<analyserList.Count;i++)
		{
			if(analyserList[i]!=null)
				analyserList[i].OnEventEnd(eventId, flag);
		}
	}

	public void OnEventBeforeLogin(string eventId, Dictionary<string,string> dic, long duration)
	{
		for(int i=0;i<analyserList.Count;i++)
		{
			if(analyserList[i]!=null)
				analyserList[i].OnEventBeforeLogin(eventId, dic, duration);
		}
	}

	public void SetAccountType(DAAccountType type)
	{
		for(int i=0;i<analyserList.Count;i++)
		{
			if(analyserList[i]!=null)
				analyserList[i].SetAccountType(type);
		}
	}

	public void SetGender(DAGender gender)
	{
        // Cached so that Login and OnLoginCallback can send it, then forwarded to the general
        // analysers.
        Gender = gender;
		for(int i=0;i<analyserList.Count;i++)
		{
			if(analyserList[i]!=null)
				analyserList[i].SetGender(gender);
		}
	}

	/// <summary>
	/// Age is forwarded but not cached, so later logins still send age "-1".
	/// </summary>
	public void SetAge(int age)
	{
		for(int i=0;i<analyserList.Count;i++)
		{
			if(analyserList[i]!=null)
				analyserList[i].SetAge(age);
		}
	}


	public void SetGameServer(string gameServer)
	{
		// A null server name is ignored; the ServerName setter never passes null.
		if(gameServer!=null)
		{
			for(int i=0;i<analyserList.Count;i++)
			{
				if(analyserList[i]!=null)
					analyserList[i].SetGameServer(gameServer);
			}
		}
	}

	public void AddTag(string tag, string subTag)
	{
		for(int i=0;i<analyserList.Count;i++)
		{
			if(analyserList[i]!=null)
				analyserList[i].AddTag(tag, subTag);
		}
	}

	public void RemoveTag(string tag, string subTag)
	{
		for(int i=0;i<analyserList.Count;i++)
		{
			if(analyserList[i]!=null)
				analyserList[i].RemoveTag(tag, subTag);
		}
	}

	public void Level_Begin(string levelId)
	{
		for(int i=0;i<analyserList.Count;i++)
		{
			if(analyserList[i]!=null)
				analyserList[i].Level_Begin(levelId);
		}
	}

	public void Level_Complete(string levelId)
	{
		for(int i=0;i<analyserList.Count;i++)
		{
			if(analyserList[i]!=null)
				analyserList[i].Level_Complete(levelId);
		}
	}

	public void Level_Fail(string levelId, string reason)
	{
		for(int i=0;i<analyserList.Count;i++)
		{
			if(analyserList[i]!=null)
				analyserList[i].Level_Fail(levelId, reason);
		}
	}

	public void Task_Begin(string taskId, DATaskType type)
	{
		for(int i=0;i<analyserList.Count;i++)
		{
			if(analyserList[i]!=null)
				analyserList[i].Task_Begin(taskId, type);
		}
	}

	public void Task_Complete(string taskId, DATaskType type)
	{
		for(int i=0;i<analyserList.Count;i++)
		{
			if(analyserList[i]!=null)
				analyserList[i].Task_Complete(taskId, type);
		}
	}

	public void Task_Fail(string taskId, string reason, DATaskType type)
	{
		for(int i=0;i<analyserList.Count;i++)
		{
			if(analyserList[i]!=null)
				analyserList[i].Task_Fail(taskId, reason, type);
		}
	}

	public void Item_Buy(string itemId, string itemType, int itemCnt, int vituralCurrency, string currencyType, string consumePoint)
	{
		for(int i=0;i<analyserList.Count;i++)
		{
			if(analyserList[i]!=null)
				analyserList[i].Item_Buy(itemId, itemType, itemCnt, vituralCurrency, currencyType, consumePoint);
		}
	}

	public void Item_Get(string itemId, string itemType, int itemCount, string reason)
	{
		for(int i=0;i<analyserList.Count;i++)
		{
			if(analyserList[i]!=null)
				analyserList[i].Item_Get(itemId, itemType, itemCount, reason);
		}
	}

	public void Item_Use(string itemId, string itemType, int itemCount, string reason)
	{
		for(int i=0;i<analyserList.Count;i++)
		{
			if(analyserList[i]!=null)
				analyserList[i].Item_Use(itemId, itemType, itemCount, reason);
		}
	}

	public void Item_BuyInLevel(string itemId, string itemType, int itemCnt, int vituralCurrency, string currencyType, string consumePoint, string levelId)
	{
		for(int i=0;i<analyserList.Count;i++)
		{
			if(analyserList[i]!=null)
				analyserList[i].Item_BuyInLevel(itemId, itemType, itemCnt, vituralCurrency, currencyType, consumePoint,levelId);
		}
	}

	public void Item_GetInLevel(string itemId, string itemType, int itemCnt, string reason, string levelId)
	{
		for(int i=0;i<analyserList.Count;i++)
		{
			if(analyserList[i]!=null)
				analyserList[i].Item_GetInLevel(itemId, itemType, itemCnt, reason, levelId);
		}
	}

	public void Item_UseInLevel(string itemId, string itemType, int itemCnt, string reason, string levelId)
	{
		for(int i=0;i<analyserList.Count;i++)
		{
			if(analyserList[i]!=null)
				analyserList[i].Item_UseInLevel(itemId, itemType, itemCnt, reason, levelId);
		}
	}

	public void Coin_Use(string reason, string coinType, long lost, long left)
	{
		for(int i=0;i<analyserList.Count;i++)
		{
			if(analyserList[i]!=null)
				analyserList[i].Coin_Use(reason, coinType, lost, left);
		}
	}

	public void Coin_Get(string reason, string coinType, long gain, float itemTotalPrice, long left)
	{
		for(int i=0;i<analyserList.Count;i++)
		{
			// Parameters arrive as gain, itemTotalPrice, left, but are forwarded as gain, left,
			// itemTotalPrice to match the analysers' Coin_Get.
			if(analyserList[i]!=null)
				analyserList[i].Coin_Get(reason, coinType, gain,  left, itemTotalPrice);
		}
	}

	public void Coin_SetCoinNum(long coinNum, string coinType)
	{
		for(int i=0;i<analyserList.Count;i++)
		{
			if(analyserList[i]!=null)
				analyserList[i].Coin_SetCoinNum(coinNum, coinType);
		}
	}

	public void Coin_Use(string reason, string coinType, long lost, long left, string levelId)
	{
		for(int i=0;i<analyserList.Count;i++)
		{
			if(analyserList[i]!=null)
				analyserList[i].Coin_Use(reason, coinType, lost, left, levelId);
		}
	}

	/// <summary>
	/// Unlike the overload above, this one already takes left before itemTotalPrice and forwards
	/// them in that same order.
	/// </summary>
	public void Coin_Get(string reason, string coinType, long gain, long left, float itemTotalPrice, string levelId)
	{
		for(int i=0;i<analyserList.Count;i++)
		{
			if(analyserList[i]!=null)
				analyserList[i].Coin_Get(reason, coinType, gain, left, itemTotalPrice, levelId);
		}
	}
	
	public void ConfigParams_SetUpdateCallBack(string obj, string functionName)
	{
		for(int i=0;i<analyserList.Count;i++)
		{
			if(analyserList[i]!=null)
				analyserList[i].ConfigParams_SetUpdateCallBack(obj, functionName);
		}
	}

	public void ConfigParams_Update()
	{
		for(int i=0;i<analyserList.Count;i++)
		{
			if(analyserList[i]!=null)
				analyserList[i].ConfigParams_Update();
		}

	}

	public void ConfigParams_GetParameterString(string key, string defaultValue)
	{
		for(int i=0;i<analyserList.Count;i++)
		{
			if(analyserList[i]!=null)
				analyserList[i].ConfigParams_GetParameterString(key, defaultValue);
		}

	}

	public void ConfigParams_GetParameterInt(string key, int defaultValue)
	{
		for(int i=0;i<analyserList.Count;i++)
		{
			if(analyserList[i]!=null)
				analyserList[i].ConfigParams_GetParameterInt(key, defaultValue);
		}

	}

	public void ConfigParams_GetParameterLong(string key, long defaultValue)
	{
		for(int i=0;i<analyserList.Count;i++)
		{
			if(analyserList[i]!=null)
				analyserList[i].ConfigParams_GetParameterLong(key, defaultValue);
		}

	}

	public void ConfigParams_GetParameterBoolean(string key, bool defaultValue)
	{
		for(int i=0;i<analyserList.Count;i++)
		{
			if(analyserList[i]!=null)
				analyserList[i].ConfigParams_GetParameterBoolean(key, defaultValue);
		}

	}

	public void Agent_OpenAdTracking()
	{
		for(int i=0;i<analyserList.Count;i++)
		{
			if(analyserList[i]!=null)
				analyserList[i].Agent_OpenAdTracking();
		}

	}


	public void Agent_SetUploadInterval(uint second)
	{
		for(int i=0;i<analyserList.Count;i++)
		{
			if(analyserList[i]!=null)
				analyserList[i].Agent_SetUploadInterval(second);
		}

	}

	public void Agent_UploadNow()
	{
		for(int i=0;i<analyserList.Count;i++)
		{
			if(analyserList[i]!=null)
				analyserList[i].Agent_UploadNow();
		}

	}

	public void Agent_GetUID()
	{
		for(int i=0;i<analyserList.Count;i++)
		{
			if(analyserList[i]!=null)
				analyserList[i].Agent_GetUID();
		}
	}

    /// <summary>
    /// Handles the level-up game event: the new level is read from intParameter2, and a null
    /// parameter is ignored.
    /// </summary>
    public void OnMainRoleLevel(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter parameter)
    {
        if (parameter != null)
        {
            SetLevel(parameter.intParameter2);
        }
    }

    /// <summary>
    /// Goes only to event analysers.
    /// </summary>
    public void OnGooglePlayID(string id)
    {
        for (int i = 0; i < eventAnalyserList.Count; i++)
        {
            if (eventAnalyserList[i] != null)
            {
                eventAnalyserList[i].GooglePlayID(id);
            }
        }
    }
    public bool IsLogin
    {
        get
        {
            // False whenever no SDK exists, whatever login state the analysers hold.
            return this.thirdPartySDK != null && this.thirdPartySDK.IsLogin();
        }
    }
	/// <summary>
	/// True once InitThirdParty has created the SDK component, and it stays true because nothing
	/// here clears the field.
	/// </summary>
	public bool IsUsingThirdPartySDK()
	{	
		if(thirdPartySDK != null)
			return true;
		return false;
    }
}
