/*
 * Drives the login screen: it prepares MapMgr on start, and both a button handler and an event
 * handler switch the game to the GAME page. The plain data classes after it hold server entries
 * and the characters stored locally for each server.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace RENNOTIA
{
    /// <summary>
    /// 登录界面总管理
    /// </summary>
    public class LoginMgr : MonoBehaviour
    {
        void Start()
        {
            MapMgr.Instance.init();
        }

        // Update is called once per frame
        void Update()
        {

        }

        public void onLoginGame(GameEvent ge, EventParameter parameter)
        {
            CoreEntry.SetGamePage(CoreEntry.GAME_PAGE.GAME);
        }
        IEnumerator LoadLevel(string levelName)
        {
            // Waits one frame before asking the resource loader to load the level.
            yield return null;
            CoreEntry.gResLoader.LoadLevel(levelName, 8f);
        }
        public void Login()
        {
            LogMgr.UnityLog("Login btn click!");
            CoreEntry.SetGamePage(CoreEntry.GAME_PAGE.GAME);
        }
    }
}


public class ServerInfo
{
    public int AreaID;
    public int DisplayerId;	
    public string name;
    public string ServerStatus;
    public string Recommend;
    public string ip;
    public int port;
    public string version;

    public int cardid;       //玩家武将ID (只有在获取角色信息的时候才用到)
    public int level;        //玩家等级（只有在获取角色信息时候才用到）
}

public class LocalCharInfo
{
    /// <summary>
    /// These fields start at -1 until they are assigned.
    /// </summary>
    public int serverId = -1;//服务器id
    public int cardId = -1;//主卡
    public int level = -1;//等级
}

public class LocalServerInfo
{
    public string username = null;
    public List<LocalCharInfo> serverList = new List<LocalCharInfo>();
}
