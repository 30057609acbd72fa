/*
 * Starts health recovery on the owner when the buff begins and resets it when the buff ends. The
 * duration comes from fParam[0], or from the buff's remaining time if that value is zero.
 */
using UnityEngine;

using Configs;

namespace RENNOTIA
{
    public class RecoverBuffEffect : BuffEffect
    {
        protected float keepTime;
        #region BuffEffect members
        public RecoverBuffEffect () { }

        public override void Init (skillBuffEffect desc, ActorBase _owner, ActorBase _giver)
        {
            base.Init (desc, _owner, _giver);
            keepTime = desc.fParam[0];
        }

        public override void OnEnter (Buff _ownerBuff)
        {
            base.OnEnter (_ownerBuff);
            if(keepTime == 0)
            {
                // A zero fParam[0] means the buff's remaining time is used instead; for example, 0
                // with 4.5 left passes 4.5.
                keepTime = ownerBuff.fRestTime;
            }

            owner.RecoverHealth(keepTime);
        }

        public override void Update (float fElapsed)
        {
        }

        public override void OnExit ()
        {
            owner.ResetRecoverHealth();
        }

        public override void ReplaceBuff()
        {
            // The value is re-read from the descriptor because OnEnter may have overwritten a zero
            // with the old remaining time.
            keepTime = effectDesc.fParam[0];
            if (keepTime == 0)
            {
                keepTime = ownerBuff.fRestTime;
            }
            owner.RecoverHealth(keepTime);
        }
        #endregion BuffEffect members
    }
}//namespace RENNOTIA
