/*
 * Adds to ModuleServer a public field holding its BloodMgr.
 */
namespace RENNOTIA
{
    public partial class ModuleServer
    {
        public BloodMgr GBloodMgr;
    }
}
