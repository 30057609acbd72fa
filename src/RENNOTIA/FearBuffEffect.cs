/*
 * Puts the owning actor into fear for as long as the buff has left to run. Init tags the effect
 * with the fear state, and OnEnter passes the buff's remaining time to the owner.
 */
using UnityEngine;

using Configs;

namespace RENNOTIA
{
    public class FearBuffEffect : TimerBasedBuffEffect
    {
        #region BuffEffect members
        public FearBuffEffect () { }

        public override void Init (skillBuffEffect desc, ActorBase _owner, ActorBase _giver)
        {
            base.Init (desc, _owner ,_giver);
            RelativeState = ACTOR_STATE.AS_FEAR;
        }

        public override void OnEnter (Buff _ownerBuff)
        {
            base.OnEnter (_ownerBuff);

            FearParam param = new FearParam();
            param.keepTime = _ownerBuff.fRestTime;
            // iState is always 1 here, and OnExit sends no matching call to leave the state.
            param.iState = 1;
            owner.OnEnterFear(param);
        }

        public override void OnExit ()
        {
            base.OnExit ();
        }
        #endregion BuffEffect members
    }
}//namespace RENNOTIA
