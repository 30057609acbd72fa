/*
 * Contract for a third-party SDK bridge that covers init, login, logout, payment, exit, resource
 * release and a login check. GetExtName returns a string for each ThirdParty_ExtNameType member,
 * and SetExtData accepts string key and value pairs.
 */
using System.Collections.Generic;

public interface IThirdPartySDK
{
    void Init(string gameObject);

    void Login(string customParams);

    void Logout(string customParams);

    void Pay(int amount, int id);

    void Exit();

    void SetExtData(Dictionary<string, string> data);

    void ReleaseResource();

    string GetExtName(ThirdParty_ExtNameType type);

    bool IsLogin();
}

public enum ThirdParty_ExtNameType
{
    ACTION_ENTER_SERVER = 0,
    ACTION_LEVEL_UP = 1,
    ACTION_CREATE_ROLE = 2,
    ACTION = 3,
    ROLE_ID = 4,
    ROLE_NAME = 5,
    ROLE_LEVEL = 6,
    ZONE_ID = 7,
    ZONE_NAME = 8,
    BALANCE = 9,
    VIP = 10,
    PARTYNAME = 11,
    APP_VERSION = 12,
    APP_RES_VERSION = 13,
}
