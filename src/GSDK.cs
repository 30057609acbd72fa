using UnityEngine;

/// <summary>
/// Every call looks up the current Unity activity again and invokes a Java method on it by name.
/// The names and argument orders must match that activity's methods.
/// </summary>
public class GSDK
{
    #region statusCode
    //初始化回调CODE：失败
    public const int INIT_FAIL = 1;

    //初始化回调CODE：成功
    public const int INIT_SUCESS = 2;

    //登录回调CODE:失败 
    public const int LOGIN_FAIL = 3;

    //登录回调CODE:成功 
    public const int LOGIN_SUCESS = 4;

    //登出回调CODE
    public const int LOGOUT = 5;

    //支付回调CODE：支付取消 
    public const int PAY_CANCEL = 6;

    //支付回调CODE：支付成功 
    public const int PAY_SUCESS = 7;

    //退出回调CODE：退出SDK
    public const int EXIT_SELF = 9;

    #endregion

    private static GSDK _instance;

    /// <summary>
    /// Static flag set by GAnalyser's callbacks. logout reaches native code only while it is true.
    /// </summary>
    public static bool isLogin = false;

    private GSDK()
    {

    }

    /// <summary>
    /// The instance is created on first access and reused after that.
    /// </summary>
    public static GSDK instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new GSDK();
            }
            return _instance;
        }
    }

    /// <summary>
    /// AndroidJavaClass only works on an Android player.
    /// </summary>
    public AndroidJavaObject androidContext()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        return jc.GetStatic<AndroidJavaObject>("currentActivity");
    }

    /// <summary>
    /// SDK初始化
    /// </summary>
    /// <param name="gameObject">GameObject名称</param> 
    /// <param name="isDebug">是否打开调试</param> 
    /// <param name="isFB">是否用facebook登陆</param> 
    /// <param name="isFBWeb">是否用facebook网页绑定</param> 
    /// <param name="appId">AppId</param>  
    /// <param name="appKey">AppKey</param>  
    /// <param name="channelId">ChannelId</param>  
    public void init(string gameObject, bool isDebug, bool isFB, bool isFBWeb, string appId, string appKey, string channelId)
    {
        // The argument order must match the Java doInit parameters.
        androidContext().Call("doInit", gameObject, isDebug, isFB, isFBWeb, appId, appKey, channelId);
    }

    /// <summary>
    /// GSDK登陆
    /// </summary>  
    public void login()
    {
        androidContext().Call("doLogin");
    }

    /// <summary>
    /// GSDK退出登陆
    /// </summary> 
    public void logout()
    {
        // When not logged in, no native logout is made, so no logout callback follows.
        if (isLogin)
        {
            androidContext().Call("doLogout");
        }
    }

    /// <summary>
    /// GSDK退出
    /// </summary> 
    public void exit()
    {
        androidContext().Call("doExit");
    }

    /// <summary>
    /// GSDK支付
    /// </summary> 
    /// <param name="serverID">ServerID</param>  
    /// <param name="roleId">当前角色的ID</param>  
    /// <param name="roleName">当前角色名称</param>  
    /// <param name="productId">商品ID</param>  
    /// <param name="price">商品价格</param>  
    /// <param name="sessionKey">登陆返回的sessionKey</param>  
    /// <param name="extentsion">扩展数据</param> 
    public void pay(string serverID, string roleId, string roleName, string productId, float price, string sessionKey, string extentsion)
    {
        // price is passed as a Java float, after productId and before sessionKey.
        androidContext().Call("doPay", serverID, roleId, roleName, productId, price, sessionKey, extentsion);
    }

    /// <summary>
    /// 应用汇支付(仅限于中国运营商)
    /// </summary> 
    /// <param name="serverID">ServerID</param>
    /// <param name="roleId">当前角色ID</param> 
    /// <param name="productId">商品ID</param> 
    /// <param name="price">商品价格</param>  
    /// <param name="extentsion">扩展数据</param> 
    public void iappay(string serverID, string roleId, string productId, float price, string extentsion)
    {
    }

    public void FBEvent(string eventName,string key,string param)
    {
        androidContext().Call("doFBEvent",eventName,key,param);
    }
}
