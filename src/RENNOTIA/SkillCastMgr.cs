namespace RENNOTIA
{
    /// <summary>
    /// The module (ModuleServer.MS.GSkillCastMgr) through which the fight screen casts the
    /// team's skills: a cast is the main hero's, and after a change of main hero the skill
    /// buttons show its skills and their cooldowns.
    /// </summary>
    public class SkillCastMgr : IModule
    {
        public override bool LoadSrv(IModuleServer IModuleSrv)
        {
            ModuleServer mgr = (ModuleServer)IModuleSrv;
            mgr.GSkillCastMgr = this;
            return true;
        }

        public static IModule Newer(UnityEngine.GameObject go)
        {
            return go.AddComponent<SkillCastMgr>();
        }

        /// <summary>The main hero casts the skill (a team skill: whether its card has it or not).</summary>
        public void CastSkill(int skillID)
        {
            PlayerObject player = CoreEntry.gTeamMgr != null ? CoreEntry.gTeamMgr.MainPlayerObject : null;
            if (player != null && player.actorBase != null)
            {
                player.actorBase.CastAnySkill(skillID);
            }
        }

        /// <summary>The skill buttons take the (new) main hero's skills and cooldowns.</summary>
        public void UpdateSkillCD()
        {
            PlayerObject player = CoreEntry.gTeamMgr != null ? CoreEntry.gTeamMgr.MainPlayerObject : null;
            if (player != null)
            {
                player.RebindSkillButton();
            }
        }
    }
}
