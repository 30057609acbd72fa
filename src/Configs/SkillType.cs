namespace Configs
{
    /// <summary>
    /// SkillDesc.skilltype codes. A universal skill cast by a boss has its damage scaled by the
    /// scene's boss skill number; rows mark one with 1, so a row without the column is not one.
    /// </summary>
    public enum SkillType
    {
        USIVERSAL_SKILL = 1,
    }
}
