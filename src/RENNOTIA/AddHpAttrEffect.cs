/*
 * Adds to one of the owner's attributes an amount scaled from one of the giver's attributes, with
 * both attribute keys and both numbers taken from the effect's config.
 */
using Configs;
using UnityEngine;

namespace RENNOTIA
{
    public class AddHpAttrEffect : ChangeAttrEffect
    {
        public override void ChangeAttribteFortran()
        {
            ChangeAttrType changeTo = GetChangeAttrType(effectDesc.stringParam1);
            ChangeAttrType baseOnAttr = GetChangeAttrType(effectDesc.stringParam2);

            // An unknown key is only logged, and the calculation still runs.
            if (changeTo == ChangeAttrType.None)
                LogMgr.UnityLog(string.Format("skillBuffEffect id = {0} 找不到对应的Key={1}", effectDesc.id, effectDesc.stringParam1));

            if (baseOnAttr == ChangeAttrType.None)
                LogMgr.UnityLog(string.Format("skillBuffEffect id = {0} 找不到对应的Key={1}", effectDesc.id, effectDesc.stringParam2));

            float add = GetAttribteValue(owner, changeTo);
            float coefficient = GetAttribteValue(giver, baseOnAttr);
            float beforeValue = 0.0f;

            float attackValue = GetAttribteValue(owner, changeTo);
            float defValue = GetAttribteValue(owner, baseOnAttr);

            // Percent scaling plus a flat bonus, e.g. owner value 100, giver value 200, fParam 50
            // and 10: 100 + (200 * 0.5 + 10) = 210.
            beforeValue = add  + (coefficient * (effectDesc.fParam[0] * 0.01f) + effectDesc.fParam[1]);

            SetAttribteValue(owner, changeTo, beforeValue);

        }
    }
}	// namespace RENNOTIA
