/*
 * Buff effect that passes Init and OnEnter straight to EventBuffEffect and adds no behavior of its
 * own.
 */
using Configs;
using UnityEngine;

namespace RENNOTIA
{
    public class AddNewBuff : EventBuffEffect
    {
        public override void Init(Configs.skillBuffEffect desc, ActorBase _owner, ActorBase _giver)
        {
            base.Init(desc, _owner, _giver);
        }

        public override void OnEnter(Buff _ownerBuff)
        {
            base.OnEnter(_ownerBuff);
        }
    }  // class
}	// namespace RENNOTIA
