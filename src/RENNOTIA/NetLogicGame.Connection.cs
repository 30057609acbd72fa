/*
 * Opens the game-server connection and raises GE_CONNECT_CLOSE when that connection closes or
 * fails.
 */
#region Header
using System.Net.Sockets;
#endregion
namespace RENNOTIA
{
    public partial class NetLogicGame
    {
        public void onConnectedCloseGame()
        {
            LogMgr.UnityWarning("connection close! please reconnect!");
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_CONNECT_CLOSE, null);
        }

        /// <summary>
        /// errorCode is not read. An error raises the same GE_CONNECT_CLOSE event as a close, so
        /// listeners handle both the same way.
        /// </summary>
        public void onConnectedError(int errorCode)
        {
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_CONNECT_CLOSE, null);
        }

        /// <summary>
        /// Raises GE_CONNECTINFO, starts the connection through the net manager, and then binds the
        /// success, close and error callbacks.
        /// </summary>
        public void connectGame(string host, short port)
        {
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_CONNECTINFO, new EventParameter(6));
            LogMgr.UnityLog("connectGame...");
            CoreEntry.netMgr.connect(eNetNode.GameServer, host, port);
            CoreEntry.netMgr.bindConnect(onConnectedGame);
            CoreEntry.netMgr.bindConnectClose(onConnectedCloseGame);
            CoreEntry.netMgr.bindConnectError(onConnectedError);
        }
    }
}
