/*
 * Adds to ModuleServer a public field holding its JiesuanMgr.
 */
namespace RENNOTIA
{
    public partial class ModuleServer
    {
        public JiesuanMgr GJiesuanMgr;
    }
}
