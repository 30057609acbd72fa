using System;
using Configs;

namespace RENNOTIA
{
    /// <summary>
    /// An effect that changes an attribute of its owner while the buff lasts: on enter it saves
    /// the attribute that stringParam1 names and works out the new value (ChangeAttribteFortran),
    /// on exit it puts the saved value back. The plain effect adds fParam[0] percent of the value
    /// and fParam[1] to it. Attribute keys are ChangeAttrType names; each is read on the card
    /// attributes (BaseAttr) through the AttrEnum of the same name.
    /// </summary>
    public class ChangeAttrEffect : BuffEffect
    {
        private ChangeAttrType m_changed = ChangeAttrType.None;
        private float m_savedValue;

        public override void OnEnter(Buff _ownerBuff)
        {
            base.OnEnter(_ownerBuff);
            m_changed = GetChangeAttrType(effectDesc.stringParam1);
            m_savedValue = GetAttribteValue(owner, m_changed);
            ChangeAttribteFortran();
        }

        public override void OnExit()
        {
            base.OnExit();
            if (m_changed != ChangeAttrType.None)
            {
                SetAttribteValue(owner, m_changed, m_savedValue);
            }
        }

        public virtual void ChangeAttribteFortran()
        {
            ChangeAttrType changeTo = GetChangeAttrType(effectDesc.stringParam1);
            if (changeTo == ChangeAttrType.None)
            {
                return;
            }
            float value = GetAttribteValue(owner, changeTo);
            SetAttribteValue(owner, changeTo, value + value * effectDesc.fParam[0] * 0.01f + effectDesc.fParam[1]);
        }

        /// <summary>The attribute a key names; None for a key that names none.</summary>
        public static ChangeAttrType GetChangeAttrType(string key)
        {
            ChangeAttrType type;
            if (string.IsNullOrEmpty(key) || !Enum.TryParse(key.Trim(), true, out type))
            {
                return ChangeAttrType.None;
            }
            return type;
        }

        public static float GetAttribteValue(ActorBase actor, ChangeAttrType type)
        {
            BaseAttr attr = actor != null ? actor.CardAttr : null;
            AttrEnum key;
            if (attr == null || !Enum.TryParse(type.ToString(), true, out key))
            {
                return 0f;
            }
            switch (key)
            {
                case AttrEnum.maxHP: return attr.MaxHP;
                case AttrEnum.pAtk: return attr.PAtk;
                case AttrEnum.pDef: return attr.PDef;
                case AttrEnum.mAtk: return attr.MAtk;
                case AttrEnum.mDef: return attr.MDef;
                case AttrEnum.speed: return attr.Speed;
                case AttrEnum.cRIRate: return attr.CRIRate;
                case AttrEnum.freeCRIRate: return attr.FreeCRIRate;
                case AttrEnum.cRIDmgRate: return attr.CRIDmgRate;
                case AttrEnum.dmgRatePercent: return attr.DmgRatePercent;
                case AttrEnum.dmgResistRatePercent: return attr.DmgResistRatePercent;
                case AttrEnum.atkSpeed: return attr.AtkSpeed;
                case AttrEnum.suckPercent: return attr.SuckPercent;
                default: return 0f;
            }
        }

        public static void SetAttribteValue(ActorBase actor, ChangeAttrType type, float value)
        {
            BaseAttr attr = actor != null ? actor.CardAttr : null;
            AttrEnum key;
            if (attr == null || !Enum.TryParse(type.ToString(), true, out key))
            {
                return;
            }
            switch (key)
            {
                case AttrEnum.maxHP: attr.MaxHP = (int)value; break;
                case AttrEnum.pAtk: attr.PAtk = (int)value; break;
                case AttrEnum.pDef: attr.PDef = (int)value; break;
                case AttrEnum.mAtk: attr.MAtk = (int)value; break;
                case AttrEnum.mDef: attr.MDef = (int)value; break;
                case AttrEnum.speed: attr.Speed = value; actor.mainActorObject.SetSpeed(value); break;
                case AttrEnum.cRIRate: attr.CRIRate = value; break;
                case AttrEnum.freeCRIRate: attr.FreeCRIRate = value; break;
                case AttrEnum.cRIDmgRate: attr.CRIDmgRate = value; break;
                case AttrEnum.dmgRatePercent: attr.DmgRatePercent = value; break;
                case AttrEnum.dmgResistRatePercent: attr.DmgResistRatePercent = value; break;
                case AttrEnum.atkSpeed: attr.AtkSpeed = (int)value; break;
                case AttrEnum.suckPercent: attr.SuckPercent = value; break;
            }
        }
    }
}
