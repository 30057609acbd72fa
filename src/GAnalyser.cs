/*
 * Connects the game's third-party SDK interface to GSDK. Requests go out through GSDK.instance,
 * and the callback methods turn the SDK's replies into events on CoreEntry.gEventMgr. A successful
 * login reply stores the sessionKey that Pay later passes to GSDK.pay, so a payment made before
 * that login sends a null key. Pay also records the recharge id so that a cancel reply can find
 * the same record and report its USD price. GSDK.isLogin is set by the login and logout callbacks
 * and read by IsLogin.
 */
using System.Collections.Generic;
using UnityEngine;
using LitJson;

using RENNOTIA;
using Configs;

public class GAnalyser : MonoBehaviour, IThirdPartySDK
{
    private string sdkGameObject;
    private string sessionKey;
    /// <summary>
    /// Set only by Pay once a recharge record is found. payCallback reads it, so a cancel is always
    /// matched to the most recent Pay call.
    /// </summary>
    private int mPayID;   //购买的ID

    #region IThirdPartySDK Members

    public void Init(string gameObject)
    {
        sdkGameObject = gameObject;
        // The gameObject name is passed to doInit, along with debug off and both Facebook flags
        // on.
        GSDK.instance.init(sdkGameObject,false, true, true, "YOUR_APP_ID", "YOUR_APP_KEY", "1000");
    }

    public void Login(string customParams)
    {
        GSDK.instance.login();
    }

    public void Logout(string customParams)
    {

        GSDK.instance.logout();
    }

    public void Pay(int amount, int id)
    {
        Recharge re = CsvLoader.GetRecordRecharge(id);
        // An unknown recharge id sends nothing and leaves mPayID unchanged.
        if (re == null)
            return;
        mPayID = id;
        // The extension string joins server, actor id, recharge id and a trailing 1 with
        // semicolons. For example, server "3", actor 1001 and id 5 give "3;1001;5;1".
        GSDK.instance.pay(DataAnalyser.instance.ServerId, MainRole.Instance.actorid.ToString(), MainRole.Instance.name, re.google_IAP_ID, re.usdprice, sessionKey, DataAnalyser.instance.ServerId + ";" + MainRole.Instance.actorid + ";" + id + ";1");
    }

    public void Exit()
    {
        GSDK.instance.exit();
    }

    public void SetExtData(Dictionary<string, string> data)
    {

    }

    public void ReleaseResource()
    {
    }

    public string GetExtName(ThirdParty_ExtNameType type)
    {
        return string.Empty;
    }

    public bool IsLogin()
    {
        return GSDK.isLogin;
    }

    #endregion
    //-------call back----------------------------------

    private void initCallback(string result)
    {
        Debug.Log("initCallback:" + result);
        JsonData json = JsonMapper.ToObject(result);
        // The reply must be a JSON object whose resultCode is an integer. Every code other than
        // INIT_SUCESS is reported as failure (intParameter 0).
        int resultCode = (int)json["resultCode"];
        EventParameter paramter = new EventParameter();
        if (resultCode == GSDK.INIT_SUCESS)
        {
            paramter.intParameter = 1;
        }
        else
        {
            paramter.intParameter = 0;
        }
        CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_THIRDPARTY_INIT, paramter);
    }

    private void loginCallback(string result)
    {
        Debug.Log("loginCallback:" + result);
        JsonData json = JsonMapper.ToObject(result);
        int resultCode = (int)json["resultCode"];
        // Codes other than LOGIN_SUCESS and LOGIN_FAIL raise no event and leave isLogin as it was.
        if (resultCode == GSDK.LOGIN_SUCESS)
        {
            GSDK.isLogin = true;
            ThirdPartyLoginMessage paramter = new ThirdPartyLoginMessage();
            paramter.uid = (string)json["userId"];
            // The SDK user id is used as the user name as well.
            paramter.userName = paramter.uid;
            sessionKey = (string)json["sessionKey"];
            paramter.intParameter = 1;
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_THIRDPARTY_LOGIN, paramter);
        }
        else if (resultCode == GSDK.LOGIN_FAIL)
        {
            GSDK.isLogin = false;
            ThirdPartyLoginMessage paramter = new ThirdPartyLoginMessage();
            paramter.intParameter = 0;
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_THIRDPARTY_LOGIN, paramter);
        }


    }

    private void logoutCallback(string result)
    {
        Debug.Log("logoutCallback:" + result);
        JsonData json = JsonMapper.ToObject(result);
        int resultCode = (int)json["resultCode"];
        // Only the LOGOUT code clears isLogin. The event is sent with a null parameter.
        if (resultCode == GSDK.LOGOUT)
        {
            GSDK.isLogin = false;
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_THIRDPARTY_LOGOUT, null);
        }
    }

    private void payCallback(string result)
    {
        Debug.Log("payCallback:" + result);
        JsonData json = JsonMapper.ToObject(result);
        int resultCode = (int)json["resultCode"];
        // Only a cancel is handled here. Its price comes from the record of the last Pay call, and
        // nothing is reported if that record is gone.
        if (resultCode == GSDK.PAY_CANCEL)
        {
            
            Recharge re = CsvLoader.GetRecordRecharge(mPayID);
            if (re == null) return;
            DataAnalyser.instance.PayCancel(re.usdprice);
        }
    }

    private void exitCallback(string result)
    {
        Debug.Log("extiCallback:" + result);
        JsonData json = JsonMapper.ToObject(result);
        int resultCode = (int)json["resultCode"];
        // Only EXIT_SELF raises the exit event, with intParameter 0.
        if (resultCode == GSDK.EXIT_SELF)
        {
            EventParameter paramter = new EventParameter();
            paramter.intParameter = 0;
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_THIRDPARTY_EXIT, paramter);
        }
    }

    private void deepLinkCallback(string url)
    {
        Debug.Log("deepLinkCallback:" + url);
    }

    void gpIdCallback(string id)
    {
        if (string.IsNullOrEmpty(id))
        {
            return;
        }
    }
}
