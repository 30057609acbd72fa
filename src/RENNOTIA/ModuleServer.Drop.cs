/*
 * Adds to ModuleServer a public field holding its DropMgr.
 */
namespace RENNOTIA
{
    public partial class ModuleServer
    {
        public DropMgr GDropMgr;
    }
}
