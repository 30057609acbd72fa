namespace RENNOTIA
{
    /// <summary>
    /// The servers that connect opens. A node's number is also the system (group) byte of the
    /// messages that the login server sends and receives; these numbers lie above every system
    /// byte of NetMsgDef that the game uses, so the two tables never share a key.
    /// </summary>
    public enum eNetNode
    {
        LoginServer = 200,
        GameServer = 201,
    }

    /// <summary>
    /// The node of the actor (role) server.
    /// </summary>
    public enum NetConnect
    {
        NetWork = 202,
    }

    /// <summary>
    /// Messages of the login server (group eNetNode.LoginServer). LM_LOGIN is answered by
    /// LM_USERLOGIN; the other two are answered under their own number.
    /// </summary>
    public enum LoginMsgType
    {
        LM_LOGIN = 1,
        LM_USERLOGIN = 2,
        LM_SELECTSERVER = 3,
        LM_CREATEACCOUNT = 4,
    }

    /// <summary>
    /// The system byte of the actor server's messages.
    /// </summary>
    public enum MsgGroup
    {
        MsgGroup_User = 203,
    }

    /// <summary>
    /// Messages of the actor server. As in NetMsgDef, names starting with "c" are sent by the
    /// client and names starting with "s" by the server, and both count from 0x01.
    /// </summary>
    public enum MsgUserId
    {
        cActorList = 0x01,
        cCreateActor = 0x02,
        cRandomName = 0x03,
        cEnterGame = 0x04,

        sActorList = 0x01,
        sCreateActor = 0x02,
        sRandomName = 0x03,
        sEnterGame = 0x04,
    }

    /// <summary>
    /// GE_CONNECTINFO steps of the actor server: 4 while the role list is asked for, 5 once it
    /// has come.
    /// </summary>
    public class HostServerType
    {
        public const int ACTOR = 4;
        public const int WORLD = 5;
    }

    /// <summary>
    /// GE_CONNECTINFO steps raised outside the login code.
    /// </summary>
    public enum ConnectType
    {
        EnterSceneGame = 7,
    }
}
