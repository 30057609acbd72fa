using UnityEngine;
using Configs;

namespace RENNOTIA
{
    /// <summary>
    /// One effect of a buff (a skillBuffEffect row) on its owner, given by giver: Init binds it,
    /// OnEnter starts it when the buff is added, Update runs each frame of the buff, ReplaceBuff
    /// when the same buff is added again, and OnExit when the buff ends.
    /// </summary>
    public class BuffEffect
    {
        public skillBuffEffect effectDesc;
        public ActorBase owner;
        public ActorBase giver;
        public Buff ownerBuff;

        public BuffEffect() { }

        public virtual void Init(skillBuffEffect desc, ActorBase _owner, ActorBase _giver)
        {
            effectDesc = desc;
            owner = _owner;
            giver = _giver;
        }

        public virtual void OnEnter(Buff _ownerBuff)
        {
            ownerBuff = _ownerBuff;
        }

        public virtual void Update(float fElapsed)
        {
        }

        public virtual void OnExit()
        {
        }

        public virtual void ReplaceBuff()
        {
        }

        /// <summary>
        /// The effect row for a skill level: a copy of the row with each fParam raised by its
        /// skillLevelAdd once per level above the first (levelIndex is the level less one). Null
        /// for an unknown row.
        /// </summary>
        public static skillBuffEffect CreateBuffEffectDesc(int effectID, int levelIndex)
        {
            skillBuffEffect record = CsvLoader.GetRecordskillBuffEffect(effectID);
            if (record == null)
            {
                return null;
            }
            skillBuffEffect desc = record.CopyData();
            if (levelIndex > 0 && desc.skillLevelAdd != null && desc.fParam != null)
            {
                for (int i = 0; i < desc.fParam.Length && i < desc.skillLevelAdd.Length; i++)
                {
                    desc.fParam[i] += desc.skillLevelAdd[i] * levelIndex;
                }
            }
            return desc;
        }

        /// <summary>The effect that a row's btype names; a plain effect (that does nothing) for the others.</summary>
        public static BuffEffect CreateBuffEffect(skillBuffEffect desc)
        {
            switch ((skillBuffEffect.BtypeEnum)desc.btype)
            {
                case skillBuffEffect.BtypeEnum.LIMIT:
                    return new LimitControlEffect();
                case skillBuffEffect.BtypeEnum.RECOVER:
                    return new RecoverBuffEffect();
                case skillBuffEffect.BtypeEnum.EVENT:
                    return new AddNewBuff();
                case skillBuffEffect.BtypeEnum.MAT:
                    return new MaterialBuffEffect();
                case skillBuffEffect.BtypeEnum.FEAR:
                    return new FearBuffEffect();
                case skillBuffEffect.BtypeEnum.DEL:
                    return new RemoveBuff();
                case skillBuffEffect.BtypeEnum.ATTR_HP:
                    return new AddHpAttrEffect();
                case skillBuffEffect.BtypeEnum.ATTR_FIX:
                case skillBuffEffect.BtypeEnum.ATTR_SUS:
                    return new ChangeAttrEffect();
                case skillBuffEffect.BtypeEnum.ATTR_DAM:
                    return new TimerBasedBuffEffect();
                default:
                    return new BuffEffect();
            }
        }
    }

    /// <summary>
    /// An effect that works over the buff's time: one that holds its owner in a state
    /// (RelativeState: dizzy, limit, fear) lets it stand again when it ends; a damage effect
    /// (btype ATTR_DAM) hurts the owner once a second through SkillMgr.OnBuffDamage, as the
    /// giving skill would (fParam[0], fParam[1] the physical and magic shares).
    /// </summary>
    public class TimerBasedBuffEffect : BuffEffect
    {
        public ACTOR_STATE RelativeState = ACTOR_STATE.AS_NONE;

        private const float DamageInterval = 1f;
        private float m_fTickTime;

        public override void Update(float fElapsed)
        {
            base.Update(fElapsed);
            if ((skillBuffEffect.BtypeEnum)effectDesc.btype != skillBuffEffect.BtypeEnum.ATTR_DAM || ownerBuff == null)
            {
                return;
            }
            m_fTickTime += fElapsed;
            while (m_fTickTime >= DamageInterval && !owner.IsDeath())
            {
                m_fTickTime -= DamageInterval;
                ActorBase attacker = giver != null ? giver : owner;
                if (attacker.GetCurSkillDesc(ownerBuff.skillID) == null)
                {
                    return;
                }
                DamageParam damageParam = new DamageParam();
                damageParam.skillID = ownerBuff.skillID;
                damageParam.attackActorBase = attacker;
                damageParam.behitActorBase = owner;
                CoreEntry.gSkillMgr.OnBuffDamage(damageParam, effectDesc.fParam[0], effectDesc.fParam[1], 0f, 0);
            }
        }

        public override void OnExit()
        {
            base.OnExit();
            if (owner != null && !owner.IsDeath() && RelativeState != ACTOR_STATE.AS_NONE && owner.curActorState == RelativeState)
            {
                owner.ChangeState(ACTOR_STATE.AS_STAND);
            }
        }
    }

    /// <summary>
    /// An effect that, when it comes about, adds another buff (fParam[0]) from the giver to the
    /// owner, by the row's probability (a fraction, or a percent above 1; 0 or less: always).
    /// </summary>
    public class EventBuffEffect : BuffEffect
    {
        public override void OnEnter(Buff _ownerBuff)
        {
            base.OnEnter(_ownerBuff);
            int buffID = (int)effectDesc.fParam[0];
            if (buffID <= 0 || buffID == _ownerBuff.buffId)
            {
                return;
            }
            float chance = effectDesc.probability > 1 ? effectDesc.probability / 100f : effectDesc.probability;
            if (chance > 0 && Random.value >= chance)
            {
                return;
            }
            owner.Addbuff(buffID, giver != null ? giver : owner, _ownerBuff.skillID);
        }
    }
}
