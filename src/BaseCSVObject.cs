/// <summary>
/// Base of config rows that code handles without knowing their table (PKPanel and HuoDong sort the
/// PK and Activity rows as BaseCSVObject).
/// </summary>
public class BaseCSVObject
{
}
