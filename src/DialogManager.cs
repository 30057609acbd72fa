/// <summary>
/// Dialog settings that PanelManager.ShowDialog takes with a dialog's name.
/// </summary>
public class DialogManager
{
    /// <summary>
    /// The depth argument of ShowDialog: DW_DEFAULT keeps the depth the dialog's prefab has, as the
    /// 0 that most callers pass does.
    /// </summary>
    public static class DIALOG_WIN
    {
        public const int DW_DEFAULT = 0;
    }
}
