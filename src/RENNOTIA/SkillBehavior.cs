/*
 * Chooses a skill for an event and stores it in the parent's nSkillID.
 */
using System;
using UnityEngine;
using Configs;


namespace RENNOTIA
{
    public class SkillBehavior : AIBehaviorObj
    {
        public SkillBehavior()
        {

        }

        public override void DoWork(AIEventObj eventObj)
        {

            int skillID = -1;
            AIEvent parentObj = eventObj.parent;
            CreatureDesc info = parentObj.owner.actorCreatureInfo;
            // A nonzero beParInt[0] picks one of the four normal attacks at random; zero uses
            // beParInt[1] as the skill ID.
            if (eventObj.desc.beParInt[0] != 0)
            {
                skillID = info.normalAttID1;
                // Range(0, 4) with ints returns 0 to 3, so each normal attack has a one-in-four
                // chance; 0 keeps normalAttID1.
                int Radom = UnityEngine.Random.Range(0, 4);
                if (Radom == 1)
                {
                    skillID = info.normalAttID2;
                }
                else if (Radom == 2)
                {
                    skillID = info.normalAttID3;
                }
                else if (Radom == 3)
                {
                    skillID = info.normalAttID4;
                }
            }
            else
            {
                skillID = eventObj.desc.beParInt[1];
            }


            if (skillID != 0 && skillID != -1)
            {
                parentObj.nSkillID = skillID;
            }

        }
    }
}
