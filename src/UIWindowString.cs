/// <summary>
/// Names under which MainPanelMgr.Init registers windows, for ShowDialog and ShowPanel.
/// </summary>
public static class UIWindowString
{
    public const string ItemDetailDynamicTips = "ItemDetailDynamicTips";
}
