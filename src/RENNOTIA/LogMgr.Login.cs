namespace RENNOTIA
{
    public partial class LogMgr
    {
        /// <summary>
        /// Run when the login window opens: reads the debug switches from the client settings, so
        /// a missing key leaves the switch off.
        /// </summary>
        public static void LoginInit()
        {
            GMSwitch = ClientSetting.Instance.GetBoolValue("GMSwitch");
            isDebug = ClientSetting.Instance.GetBoolValue("isDebug");
            isDebugActivity = ClientSetting.Instance.GetBoolValue("isDebugActivity");
        }
    }
}
