namespace RENNOTIA
{
    /// <summary>
    /// What the game does when its connection is lost or too slow: a waiting mark, and a window
    /// that offers to connect again to the same server or to go back to the login screen.
    /// </summary>
    public class NetReconnect
    {
        /// <summary>
        /// The connection open at the time NetMgr.Reconnect was read; null when none is.
        /// </summary>
        public NetClientThread netClientThread;

        private NetMgr mNetMgr;

        public NetReconnect(NetMgr netMgr)
        {
            mNetMgr = netMgr;
        }

        public void ShowWaiting()
        {
            MainPanelMgr.Instance.ShowDialog("WaitDialog");
        }

        public void HideWaiting()
        {
            MainPanelMgr.Instance.HideDialog("WaitDialog");
        }

        public void CallReconnectWindow()
        {
            CallReconnectWindow("发生网络异常，已断开连接!");
        }

        private void CallReconnectWindow(string text)
        {
            HideWaiting();
            TipsDialog.SetTipsText(text, "重新连接", "返回登陆", new TipsDialog.OnDelegateClick(onBtnReconnect), new TipsDialog.OnDelegateClick(onBtnGotoLogin));
        }

        /// <summary>
        /// Drops the connection and asks the player what to do, with text as the reason.
        /// </summary>
        public void ForceToReconnect(string text)
        {
            mNetMgr.disconnect();
            CallReconnectWindow(text);
        }

        public void ForceToReconnectWhenUsingWeaklyNet()
        {
            ForceToReconnect("网络不稳定，已断开连接!");
        }

        /// <summary>
        /// Connects again to the last server; its connect callback binds the handlers and logs in
        /// again.
        /// </summary>
        public void onBtnReconnect()
        {
            ShowWaiting();
            mNetMgr.reconnect();
        }

        public void onBtnGotoLogin()
        {
            mNetMgr.disconnect();
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_CLEANUP_USER_DATA, null);
            MainPanelMgr.gotoPanel("LoginPanel");
            MainRole.Instance.handle = 0;
            MapMgr.BEnterGame = false;
            MainPanelMgr.Instance.Release();
            CoreEntry.gResLoader.LoadLevel("LoginUI", 8.0f);
        }
    }
}
