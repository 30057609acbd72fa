using UnityEngine;

namespace RENNOTIA
{
    /// <summary>The data of one step of a skill (a hit, a move, a frame stop ...), read by the step's ISkillCell.</summary>
    public class ISkillCellData
    {
    }

    /// <summary>A rectangle in front of the caster: length along its facing, width across, moved offDistance forward.</summary>
    [System.Serializable]
    public struct RectDamageNode
    {
        public float length;
        public float width;
        public float offDistance;
    }

    /// <summary>The area of a hit: a fan (funDamage) or a rectangle (rectDamage), as OneDamageInfo.type says.</summary>
    [System.Serializable]
    public struct DamageNode
    {
        public FunDamageNode funDamage;
        public RectDamageNode rectDamage;
    }

    /// <summary>One damage step of a skill: its area and the time (seconds after the cast starts) at which it hits.</summary>
    public class OneDamageInfo : ISkillCellData
    {
        public DamageTypeID type = DamageTypeID.DTID_FUN;
        public DamageNode damageNode;
        public float hitTime;
    }

    /// <summary>A short freeze of the picture at a skill's hit.</summary>
    public class FrameStopCellDesc : ISkillCellData
    {
    }

    /// <summary>A skill step that moves the caster while it attacks.</summary>
    public class MovePosAttackDesc : ISkillCellData
    {
    }
}
