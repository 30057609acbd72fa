namespace RENNOTIA
{
    /// <summary>What a skill's damage is (SkillDesc.skillAttrib, as SkillAttribEnum numbers it).</summary>
    public enum CSkillProperty
    {
        PHYSICAL = 0,
        MAGIC = 1,
        PHYSICAL_MAGIC = 2,
    }

    /// <summary>
    /// The skill buttons of the fight screen as SkillComboDesc.bindSkillButtonID numbers them;
    /// a skill's place among its card's skills is its button less the first one.
    /// </summary>
    public enum skillButtonIndex
    {
        SKILL_BUTTON_INDEX_COMBO_0 = 1,
    }
}
