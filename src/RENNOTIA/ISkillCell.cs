using UnityEngine;

namespace RENNOTIA
{
    /// <summary>A step of a cast skill, added to the skill's object and given its data and the skill (SkillBase) it belongs to.</summary>
    public abstract class ISkillCell : MonoBehaviour
    {
        public abstract void Init(ISkillCellData cellData, SkillBase skillBase);
    }
}
