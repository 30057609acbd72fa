using Configs;

namespace RENNOTIA
{
    /// <summary>
    /// Skill attribute (SkillDesc.skillAttrib) under the names DialogSkillInfo uses: water skills
    /// deal magic damage, ground skills physical damage.
    /// </summary>
    public enum E_SKILL_ATTRIB
    {
        E_SKILL_ATTRIB_GRAND = (int)SkillDesc.SkillAttribEnum.PHYDMG,
        E_SKILL_ATTRIB_WATER = (int)SkillDesc.SkillAttribEnum.MAGDMG,
        E_SKILL_ATTRIB_END_BEAUTY = (int)SkillDesc.SkillAttribEnum.ALL,
    }
}
