/*
 * Adds the skill, skill-combo, navigation, team and challenge-team managers to the given object.
 * Each is added only while its static field on CoreEntry is still null, so a second call keeps the
 * existing instances. Once InitFight has run, the fields can be read as CoreEntry.gSkillMgr and so
 * on.
 */
using UnityEngine;

namespace RENNOTIA
{
    public partial class CoreEntry
    {
        public static TeamMgr gTeamMgr;
        public static ChallengeTeamManager gChallengeTeamMgr;
        public static SkillMgr gSkillMgr;
        public static SkillComboMgr gSkillComboMgr;
        public static NavManger gNavManger;

        static partial void InitFight(GameObject go)
        {
            if (gSkillMgr == null)
            {
                gSkillMgr = AddOnce<SkillMgr>(go);
            }
            if (gSkillComboMgr == null)
            {
                gSkillComboMgr = AddOnce<SkillComboMgr>(go);
            }
            if (gNavManger == null)
            {
                gNavManger = AddOnce<NavManger>(go);
            }
            if (gTeamMgr == null)
            {
                gTeamMgr = AddOnce<TeamMgr>(go);
            }
            if (gChallengeTeamMgr == null)
            {
                gChallengeTeamMgr = AddOnce<ChallengeTeamManager>(go);
            }
        }
    }
}
