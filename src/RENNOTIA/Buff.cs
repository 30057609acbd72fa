using System.Collections.Generic;
using Configs;

namespace RENNOTIA
{
    /// <summary>
    /// A buff on an actor (a skillBuff row): it lasts buffTime seconds (0 or less: until it is
    /// removed) and runs its effects (the row's buffeffect ids, at the giving skill's level) from
    /// OnEnter to OnExit. Adding the same buff again refreshes its time (Replace).
    /// </summary>
    public class Buff
    {
        public int buffId;
        public skillBuff buffDesc;
        public ActorBase owner;
        public ActorBase giver;
        public int skillID;
        /// <summary>Seconds left; a buff without a time keeps it at its start value.</summary>
        public float fRestTime;
        public bool bForever;

        private List<BuffEffect> m_effects = new List<BuffEffect>();

        /// <summary>False for an unknown buff id.</summary>
        public bool Init(int id, ActorBase _owner, ActorBase _giver, int _skillID)
        {
            buffDesc = CsvLoader.GetRecordskillBuff(id);
            if (buffDesc == null)
            {
                return false;
            }
            buffId = id;
            owner = _owner;
            giver = _giver;
            skillID = _skillID;
            bForever = buffDesc.buffTime <= 0;
            fRestTime = buffDesc.buffTime;
            int levelIndex = 0;
            if (giver != null && giver.CardAttr != null && skillID > 0)
            {
                levelIndex = System.Math.Max(0, giver.CardAttr.GetSkillLevel(skillID) - 1);
            }
            for (int i = 0; i < buffDesc.buffeffect.Length; i++)
            {
                if (buffDesc.buffeffect[i] <= 0)
                {
                    continue;
                }
                skillBuffEffect desc = BuffEffect.CreateBuffEffectDesc(buffDesc.buffeffect[i], levelIndex);
                if (desc == null)
                {
                    continue;
                }
                BuffEffect effect = BuffEffect.CreateBuffEffect(desc);
                effect.Init(desc, owner, giver);
                m_effects.Add(effect);
            }
            return true;
        }

        public void OnEnter()
        {
            for (int i = 0; i < m_effects.Count; i++)
            {
                m_effects[i].OnEnter(this);
            }
        }

        /// <summary>Counts the time down and runs the effects; false once the buff is over.</summary>
        public bool Update(float fElapsed)
        {
            if (!bForever)
            {
                fRestTime -= fElapsed;
            }
            for (int i = 0; i < m_effects.Count; i++)
            {
                m_effects[i].Update(fElapsed);
            }
            return bForever || fRestTime > 0;
        }

        /// <summary>The same buff again: its time starts over and each effect renews itself.</summary>
        public void Replace(ActorBase _giver, int _skillID)
        {
            giver = _giver;
            skillID = _skillID;
            fRestTime = buffDesc.buffTime;
            for (int i = 0; i < m_effects.Count; i++)
            {
                m_effects[i].ReplaceBuff();
            }
        }

        public void OnExit()
        {
            for (int i = 0; i < m_effects.Count; i++)
            {
                m_effects[i].OnExit();
            }
        }
    }
}
