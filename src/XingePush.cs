/*
 * Exposes push registration, account binding and tag calls to C# code through one lazily created
 * instance. Each method fetches the Android application context from Unity's current activity and
 * passes it as the first argument to a static method on a Java class.
 */
using UnityEngine;

public class XingePush 
{
	private static XingePush _instance;
	private XingePush()
	{
	}
	
	public static XingePush Instance 
	{
		get 
		{
			// The instance is built on first access; the private constructor leaves this getter as
			// the only way to create one.
			if ( _instance == null)
			{
				_instance = new XingePush();
			}
			return _instance;
		}
	}
	
	public static AndroidJavaObject getApplicationContext() 
	{
		// The using blocks dispose the UnityPlayer class and activity wrappers, but the returned
		// context object is not disposed here.
		using (var actClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) 
		{
			using (var actObj = actClass.GetStatic<AndroidJavaObject>("currentActivity")) 
			{        
				return actObj.Call<AndroidJavaObject>("getApplicationContext");
			}
		}
	}

	public AndroidJavaClass androidContext()
	{
		return new AndroidJavaClass("com.example.xinge.XingePushStatic");
	}
	
	public void registerPush()
	{
		androidContext().CallStatic("doRegisterPush", getApplicationContext());
	}
	
	public void unRegisterPush()
	{
		androidContext().CallStatic("doUnRegisterPush", getApplicationContext());
	}
	
	public void registerAccount(string account)
	{
		// The account string follows the context as the Java method's second argument.
		androidContext().CallStatic("doRegisterAccount", getApplicationContext(), account);
	}
	
	public void unRegisterAccount()
	{
		androidContext().CallStatic("doUnregisterAccount", getApplicationContext());
	}
	
	
	
	public void setTag(string tag)
	{
		androidContext().CallStatic("doSetTag", getApplicationContext(), tag);
	}
	
	public void delTag(string tag)
	{
		androidContext().CallStatic("doDelTag", getApplicationContext(), tag);
	}
}
