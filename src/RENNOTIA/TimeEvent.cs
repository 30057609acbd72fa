/*
 * Fires its behaviour repeatedly on a timer: counts down from evParInt[0], calls DoWork on expiry,
 * then restarts both the countdown and the cool time.
 */
using UnityEngine;

namespace RENNOTIA
{
    public class TimeEvent : AIEventObj
    {
        private float fEventTime;

        public override void Init( Configs.AIBehaviorDesc _desc, AIEvent _parent )
        {
            fEventTime = _desc.evParInt[0];
        }
        public override void Update( float fElapsed )
        {
            if(!CheckCool(fElapsed))
            {
                return;
            }

            fEventTime -= fElapsed;
            // Overshoot is dropped: with evParInt[0] = 5 and steps of 2, it fires on the third
            // update and restarts at 5, not 4.
            if(fEventTime <= float.Epsilon)
            {
                fEventTime = desc.evParInt[0];
                fCoolTime = desc.evCoolTime;
                behaviorObj.DoWork(this);
            }
        }
    }
}
