namespace Configs
{
    /// <summary>Base of config rows that are not marked Serializable, such as SkillJoinAtkUpgrade.</summary>
    public class CsvData : BaseCSVObject
    {
    }
}
