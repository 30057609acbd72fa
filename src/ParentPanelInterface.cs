/// <summary>
/// Lets a parent panel receive calls from a generic sub-panel with any arguments.
/// </summary>
public interface ParentPanelInterface
{
    void OnSubPanelCall<T>(BaseSubPanel<T> subPanel, params object[] parame);
}
