/*
 * Turns a text list of restrictions into a bit mask and applies it to the owning actor. Init scans
 * stringParam1 for keywords. OnEnter either stuns the actor or sends the whole mask as a limit,
 * OnExit sends a cleared limit, and ReplaceBuff re-sends the state when the buff is refreshed.
 */
using UnityEngine;

using Configs;

namespace RENNOTIA
{
    public class LimitControlEffect : TimerBasedBuffEffect
    {
        /// <summary>
        /// Bit mask built in Init, with one bit per keyword and values from 1 through 1024.
        /// </summary>
        protected int type;

        public LimitControlEffect() { }

        public override void Init(skillBuffEffect desc, ActorBase _owner, ActorBase _giver)
        {
            base.Init(desc, _owner, _giver);
            RelativeState = ACTOR_STATE.AS_LIMIT;

            // Each keyword found anywhere in stringParam1 ORs in its bit, and several may match; a
            // string holding the first and third keywords yields 1 | 4 = 5.
            type = 0;
            type |= (desc.stringParam1.IndexOf("眩晕") == -1) ? 0 : 1;
            type |= (desc.stringParam1.IndexOf("冰冻") == -1) ? 0 : 2;
            type |= (desc.stringParam1.IndexOf("移动") == -1) ? 0 : 4;
            type |= (desc.stringParam1.IndexOf("全攻击") == -1) ? 0 : 8;
            type |= (desc.stringParam1.IndexOf("睡眠") == -1) ? 0 : 16;
            type |= (desc.stringParam1.IndexOf("全技能") == -1) ? 0 : 32;
            type |= (desc.stringParam1.IndexOf("浮空") == -1) ? 0 : 64;
            type |= (desc.stringParam1.IndexOf("物理攻击") == -1) ? 0 : 128;
            type |= (desc.stringParam1.IndexOf("物理技能") == -1) ? 0 : 256;
            type |= (desc.stringParam1.IndexOf("魔法攻击") == -1) ? 0 : 512;
            type |= (desc.stringParam1.IndexOf("魔法技能") == -1) ? 0 : 1024;
        }

        public override void OnEnter(Buff _ownerBuff)
        {
            base.OnEnter(_ownerBuff);

            // Bit 1 takes precedence: when it is set, the rest of the mask is never sent to the
            // owner.
            if ((type & 1) != 0)    //第1位
            {
                DizzyParam param = new DizzyParam();
                param.keepTime = ownerBuff.fRestTime;
                owner.OnEnterDizzy(param);
                RelativeState = ACTOR_STATE.AS_DIZZY;
            }
            else if (type > 1)
            {
                // Reached only when bit 1 is clear and at least one other bit is set.
                LimitParam param = new LimitParam();
                param.keepTime = ownerBuff.fRestTime;
                param.bStopActor = false;
                param.iState = type;
                if ((type & 16) != 0)    //第5位
                {
                    param.buffid = ownerBuff.buffId;
                }
                // Bit 2 also asks the owner to stop the actor.
                if ((type & 2) != 0)
                {
                    param.bStopActor = true;
                }
                owner.OnEnterLimit(param);
            }
        }

        public override void OnExit()
        {
            base.OnExit();
            // A mask of 0 or 1 sends no reset. Any higher mask sends iState 0, including one that
            // took the stun path in OnEnter.
            if (type > 1)
            {
                LimitParam param = new LimitParam();
                param.keepTime = 0.0f;
                param.bStopActor = false;
                param.iState = 0;
                owner.OnEnterLimit(param);
            }
        }

        //重写替换属性
        public override void ReplaceBuff()
        {
            base.ReplaceBuff();
            // Re-applies the effect so the owner receives the buff's refreshed remaining time.
            OnEnter(ownerBuff);
        }
    }
}
