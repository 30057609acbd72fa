namespace Configs
{
    /// <summary>
    /// SkillDesc.skillAttrib under the names the damage formula uses: physical, magic, and both
    /// (a buff-type skill that adds both attacks).
    /// </summary>
    public enum DegreeType
    {
        DEGREE_PHY = SkillDesc.SkillAttribEnum.PHYDMG,
        DEGREE_MAGIC = SkillDesc.SkillAttribEnum.MAGDMG,
        DEGREE_BUFF = SkillDesc.SkillAttribEnum.ALL,
    }
}
