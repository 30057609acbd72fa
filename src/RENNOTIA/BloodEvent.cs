/*
 * Fires its behavior when the owner's health falls to a configured percentage of max HP or below a
 * fixed HP value.
 */
using UnityEngine;
using Configs;

namespace RENNOTIA
{
public class BloodEvent : AIEventObj
{
    private float bloodper;
    private float bloodvalue;

    public BloodEvent()
    {

    }

    public override void Init(AIBehaviorDesc _desc, AIEvent _parent)
    {
        fCoolTime = 0;
        bloodper = _desc.evParInt[0];
        bloodvalue = _desc.evParInt[1];
    }

    public override void Update(float fElapsed)
    {
        if (CheckCool(fElapsed) == false)
        {
            return;
        }


        // Example: MaxHP 1000, bloodper 30, curHp 250 gives 0.25 ≤ 0.3 and fires; the cooldown is
        // set before DoWork.
        if (parent.owner.curHp / (float)parent.owner.CardAttr.MaxHP <= bloodper / 100.0f
            || parent.owner.curHp < bloodvalue)
        {
            fCoolTime = desc.evCoolTime;

            behaviorObj.DoWork(this);
        }


    }
}
}
