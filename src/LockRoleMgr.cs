/// <summary>
/// Reports whether the fixed map id has been passed, and returns that map's configured name.
/// </summary>
public class LockRoleMgr
{
	static int mapid = 9;

	public static bool LockRoleFubenPass()
	{
		return RENNOTIA.FbPassMgr.Instance.IsPass(mapid);
	}

	public static string GetLockFubenPassDesc()
	{
		Configs.MapDesc desc = Configs.CsvLoader.GetRecordMapDesc(mapid);
		return desc.name;
	}
}
