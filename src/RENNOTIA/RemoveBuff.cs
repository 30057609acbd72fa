/*
 * On entering, removes buffs from the owner that match a type and a state read from fParam[0] and
 * fParam[1]. This happens once, and nothing is undone on exit.
 */
using UnityEngine;
using System;
using Configs;

namespace RENNOTIA
{
    public class RemoveBuff : BuffEffect
    {   //取消buff
        public RemoveBuff () {}

        public override void Init (skillBuffEffect desc, ActorBase _owner, ActorBase _giver)
        {
            base.Init (desc, _owner, _giver);
        }

        public override void OnEnter (Buff _ownerBuff)
        {
            base.OnEnter (_ownerBuff);
            int type = Convert.ToInt32(effectDesc.fParam[0]);
            int state = Convert.ToInt32(effectDesc.fParam[1]);

            owner.RemoveBuff(type,state);

        }
        
    }
}//namespace RENNOTIA
