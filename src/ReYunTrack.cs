/*
 * Wraps a Java analytics class for Android through JNI: each Track_ method opens the Java class,
 * calls one static method with its own arguments, and disposes the class handle when done. A
 * single component is reached through Instance and is kept across scene loads. Track_Init also
 * passes the application context, which it reads from the current Unity player activity.
 */
using UnityEngine;
public class ReYunTrack : MonoBehaviour {
	/// <summary>
	/// Cached component. The ! tests use Unity's object truth check, so a destroyed component
	/// counts as missing and is looked up again.
	/// </summary>
	private static ReYunTrack _instance;

	public static ReYunTrack Instance
	{   
		get
		{
			if(!_instance)
			{
				// Searches the loaded scenes for an existing component before creating a new
				// GameObject to host one.
				_instance = FindObjectOfType(typeof(ReYunTrack)) as ReYunTrack;
				if(!_instance)
				{
					GameObject obj = new GameObject("ReYunTrack");
					
					_instance = obj.AddComponent(typeof(ReYunTrack))as ReYunTrack;
				}
			}
			
			return _instance;
		}
	}

	void Awake () {
		// Without this the host object would be destroyed on the next scene load, and Instance
		// would then build a second one.
		DontDestroyOnLoad(this);
	}

	public static AndroidJavaObject getApplicationContext()
	{
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				// Both Java handles are disposed by the using blocks once the context reference is
				// returned.
				return jo.Call<AndroidJavaObject>("getApplicationContext");
			}
		}
	}



	//初始化
	// appKey ： App Key
	// channelId: Channel ID
	public void Track_Init(string appKey, string channelId)
	{
		using (AndroidJavaClass jc = new AndroidJavaClass("com.reyun.sdk.ReYunTrack"))
		{
			jc.CallStatic ("initWithKeyAndChannelId",getApplicationContext(),appKey,channelId);
		}
	}

	//注册
	//account : 注册账户
	public void Track_Register(string account)
	{
		using (AndroidJavaClass jc = new AndroidJavaClass("com.reyun.sdk.ReYunTrack"))
		{
			jc.CallStatic("setRegisterWithAccountID", account);
		}

	}

	// 登录
	// account : 登陆账户

	public void Track_Login(string account)
	{
		using (AndroidJavaClass jc = new AndroidJavaClass("com.reyun.sdk.ReYunTrack"))
		{
			jc.CallStatic("setLoginSuccessBusiness",account);
		}
	}
	// 交易开始事件
	// transactionId : 交易id
	// paymentType : 交易类型
	// currencyType :  消费币种
	// currencyAmount : 交易金额
	public void Track_SetPaymentStart(string transactionId ,string paymentType , string currencyType ,float currencyAmount)
	{
		using (AndroidJavaClass jc = new AndroidJavaClass("com.reyun.sdk.ReYunTrack"))
		{
			jc.CallStatic("setPaymentStart",transactionId ,paymentType ,currencyType ,currencyAmount);
		}
	}

	//交易成功事件
	// transactionId : 交易id
	// paymentType : 交易类型
	// currencyType :  消费币种
	// currencyAmount : 交易金额
	public void Track_SetPayment(string transactionId ,string paymentType , string currencyType ,float currencyAmount)
	{
		using (AndroidJavaClass jc = new AndroidJavaClass("com.reyun.sdk.ReYunTrack"))
		{
			jc.CallStatic("setPayment",transactionId ,paymentType ,currencyType ,currencyAmount);
		}
	}
	//用户自定义事件
	public void Track_SetEvent(string eventName)
	{
		using (AndroidJavaClass jc = new AndroidJavaClass("com.reyun.sdk.ReYunTrack"))
		{
			jc.CallStatic("setEvent",eventName);
		}
	}

    // Get Device ID
    public string Track_getDeviceId()
    {
        string ret = "unkonow";
        using (AndroidJavaClass jc = new AndroidJavaClass("com.reyun.sdk.ReYunTrack"))
        {
            // The call's result replaces the default. If the call throws, the exception propagates
            // and the default is never returned.
            ret = jc.CallStatic<string>("getDeviceId");
        }
        return ret;
    }

	// Set Log Print
	public void Track_setPrintLog(bool print)
	{
	}
}
