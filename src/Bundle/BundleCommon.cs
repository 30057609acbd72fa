namespace Bundle
{
    /// <summary>
    /// Shared bundle settings. RootUrl is the address of the bundle server, read from the client
    /// setting "bundleRootUrl" (empty when unset).
    /// </summary>
    public static class BundleCommon
    {
        public static string RootUrl
        {
            get { return ClientSetting.Instance.GetStringValue("bundleRootUrl"); }
        }
    }
}
