/*
 * Adds to ModuleServer a public field holding its SkillCastMgr.
 */
namespace RENNOTIA
{
    public partial class ModuleServer
    {
        public SkillCastMgr GSkillCastMgr;
    }
}
