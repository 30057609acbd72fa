/// <summary>
/// Lazily created singleton holding the shared equipment-screen selection: the static tab index
/// (EquipOperateType), the static equipment slot index (SelIndex) and the per-instance ID of the
/// card being edited.
/// </summary>
public class EquipDataMgr
{
    static EquipDataMgr s_Instance = null;

    public static EquipDataMgr Instance
    {
        get
        {
            if (s_Instance == null) s_Instance = new EquipDataMgr();
            return s_Instance;
        }
    }
    public static int EquipOperateType = 0;

    private static int nSelIndex = 0;
    public static int SelIndex
    {
        get { return nSelIndex; }
        set { nSelIndex = value; }
    }

    private int nCurCardItemID = 0;
    public int CurCardItemID
    {
        get { return nCurCardItemID;}
        set { nCurCardItemID = value; }
    }
}
